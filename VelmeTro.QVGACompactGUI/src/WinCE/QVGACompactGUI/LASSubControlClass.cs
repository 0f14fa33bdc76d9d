using System;
using System.Windows.Forms;
using System.ComponentModel;

using VelmeTro.QVGACompactGUI;

namespace VelmeTro.WinCE.QVGACompactGUI
{
  /// <summary>
  /// Common base class for all MDI QVGA subcontrols. Defines common interface 
  /// and implements common functions.
  /// </summary>
  public class LASSubControlClass: UserControl
  {
    /// <summary>
    /// Defines an event that is called when the main application is to be exited via the close button of sub-control
    /// </summary>
    public event EventHandler ExitMainApplication;

    /// <summary>
    /// Only Activate and Deactivate change this flag.
    /// </summary>
    bool _activated = false;
    private string _caption = "";

    private CaptionImage _captionImages = new CaptionImage();
    /// <summary>
    /// Property for getting images shown in the tabcontrol and involuntarily main menu.
    /// </summary>
    public CaptionImage  CaptionImages
    {
      get
      {
        return _captionImages;
      }
    }

    /// <summary>
    /// Text shown on caption  and main menu of sub-control
    /// </summary>
    public virtual string Caption
    {
      get
      {
        return _caption;
      }
      set
      {
        _caption = value;
      }
    }

    /// <summary>
    /// Property indicates whether sub-control is activated or not.
    /// </summary>
    [DefaultValue(false)]
    public virtual bool Activated
    {
      get
      {
        return _activated;
      }
    }

    public virtual bool IsApplicable
    {
      get
      {
        return true;
      }
    }

    /// <summary>
    /// By this function sub-control builds GUI layout.
    /// Derived class MUST override this method and provide sub-control layout building.
    /// </summary>
    public virtual void BuildGUILayout()
    {
    }

    /// <summary>
    /// By this function sub-control is activated.
    /// Derived class MUST override this method and provide initializations called by
    /// activation. It is Mendatory to call base class implementation too,
    /// </summary>
    public virtual void Activate()
    {
      // The flag is set before UpdateData and the child activation, so overrides called from here
      // already see Activated as true.
      _activated = true;

      UpdateData();
      // Only direct children that are LASSubControlClass are activated. Each of them recurses into
      // its own children, so nested panels activate together.
      ActivateSubControls();
    }

    /// <summary>
    /// Called by the designer on language change, abstract. see: PluginGUI.cs
    /// </summary>
    public virtual void CultureChangePlugin()
    {
    }

    /// <summary>
    /// By this function sub-control is deactivated.
    /// Derived class MUST override this method and provide discomissioning of
    /// sub-control. It is mendatory to call base class implementation too,
    /// </summary>
    public virtual void Deactivate()
    {
      _activated = false;

      // Deactivation recurses through the child sub-controls in the same way as activation.
      DeactivateSubControls();
    }

    protected virtual void ActivateSubControls()
    {
      foreach (Control ctrl in Controls)
      {
        if (ctrl is LASSubControlClass)
        {
          ((LASSubControlClass)ctrl).Activate();
        }
      }
    }

    protected virtual void DeactivateSubControls()
    {
      foreach (Control ctrl in Controls)
      {
        if (ctrl is LASSubControlClass)
        {
          ((LASSubControlClass)ctrl).Deactivate();
        }
      }
    }

    /// <summary>
    /// By this function the sub-control is updated with data available in 
    /// ACS-Client. This function is called by the main application on periodic base.
    /// Derived class MUST override this method to update the data contents.
    /// </summary>
    public virtual void UpdateData()
    {
    }

    protected void OnExitMainApplication(object sender, EventArgs e)
    {
      if (ExitMainApplication != null)
      {
        // The sender is passed on, but the event arguments are replaced by null, so handlers must
        // not use e.
        ExitMainApplication(sender, null);
      }
    }

    #region GUI thread handling
    /// <summary>
    /// Whether the caller is on another thread than the one the control belongs to. A control
    /// whose window is not made yet (one that has not been shown) belongs to the thread of the
    /// nearest parent that has a window, as on the device, where a control has its window from
    /// the start.
    /// </summary>
    private bool OwnerInvokeRequired
    {
      get
      {
        Control owner = this;
        while (!owner.IsHandleCreated && owner.Parent != null)
        {
          owner = owner.Parent;
        }
        return owner.InvokeRequired;
      }
    }

    /// <summary>
    /// If new GUI thread is created the GUI commands effecting 
    /// update the control visual appearance must be called in 
    /// the origin thread. Otherwise the GUI drawing is not 
    /// working properly.
    /// Returns true if new thread has been started and false otherwise.
    /// </summary>
    protected bool InvokeSelf(System.Threading.ThreadStart method)
    {
      // On the owning thread nothing is queued and false is returned, so the caller does the work
      // itself. Otherwise the work is queued and true tells the caller to stop.
      if (!OwnerInvokeRequired)
      {
        return false;
      }
      try
      {
        // BeginInvoke does not wait: the method runs later on the UI thread, and its exceptions
        // are not seen here.
        BeginInvoke(method);
      }
      catch (ObjectDisposedException)
      {
        // Could happen if the application is closed and we are called at the same time
      }
      // True is also returned when the control was already disposed and nothing was queued.
      return true;
    }

    /// <summary>
    /// If new GUI thread is created the GUI commands effecting 
    /// update the control visual appearance must be called in 
    /// the origin thread. Otherwise the GUI drawing is not 
    /// working properly.
    /// Returns true if new thread has been started and false otherwise.
    /// </summary>
    protected bool InvokeSelf(Delegate method, params object[] args)
    {
      if (!OwnerInvokeRequired)
      {
        return false;
      }
      try
      {
        // The arguments are passed unchanged to the delegate when it runs on the UI thread.
        BeginInvoke(method, args);
      }
      catch (ObjectDisposedException)
      {
        // Could happen if the application is closed and we are called at the same time
      }
      return true;
    }
    #endregion
  }
}
