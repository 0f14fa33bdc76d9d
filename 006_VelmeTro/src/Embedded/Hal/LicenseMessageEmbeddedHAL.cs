/*
 * Builds a display and a microscope object on top of the shared hardware model singleton once the
 * hardware is reachable. Load creates the display first, polls the connection while alternating
 * status texts, then fetches the root unit and only then creates and initializes the microscope.
 * Reset resets the model, unloads the microscope and clears every field, so Microscope and Display
 * return null until Load runs again. Dispose disposes the shared model, not the instance fields.
 */
using System;

namespace VelmeTro.Embedded.Hal
{
  public class EmbeddedHALClass : IDisposable
  {
    private RootUnit _theRootUnit = null;
    private EHALMicroscope _theMicroscope = null;
    private EHALDisplay _theDisplay = null;
    /// <summary>
    /// Survives across Load calls until ResetInstance and picks which status text the wait loop
    /// shows.
    /// </summary>
    private int _iLoadMsgCounter = 0;
    public void ResetInstance ()
    {
      _theRootUnit = null;
      _theMicroscope = null;
      _theDisplay = null;
      _iLoadMsgCounter = 0;
    }

    public EHALMicroscope Microscope
    {
      get
      {
        return _theMicroscope;
      }
    }

    public EHALDisplay Display
    {
      get
      {
        return _theDisplay;
      }
    }

    public EmbeddedHALClass ()
    {
    }

    public void Dispose ()
    {
      VelmeTro.HardwareModel.HardwareModel.Instance.Dispose();
      GC.SuppressFinalize(this);
    }

    public bool Load (string sStatusMsg1, string sStatusMsg2, string sStatusError, string sStatusLock)
    {
      VelmeTro.HardwareModel.HardwareModel theModel =
        VelmeTro.HardwareModel.HardwareModel.Instance;

      if (_theDisplay == null)
        _theDisplay = new EHALDisplay(theModel);

      /* check if the hardware connects */
      /* needed because the view of the microscope might be started */
      /* before the startup of the hardware */
      while (!theModel.Connected)
      {
        System.Threading.Thread.Sleep (1500);
        // Text appears only once the counter passes 2, then alternates by parity: 3 shows
        // sStatusMsg1, 4 shows "#" plus sStatusMsg2, 5 shows sStatusMsg1 again.
        if (_iLoadMsgCounter > 2) 
        {
          if (_iLoadMsgCounter % 2 > 0)
            VelmeTro.WinCE.HelperClasses.Global.theInitStatus.SetStatusText(sStatusMsg1);
          else
            VelmeTro.WinCE.HelperClasses.Global.theInitStatus.SetStatusText("#" + sStatusMsg2);
        }

        /* the user has pressed the reboot button */
        if (VelmeTro.WinCE.HelperClasses.Global.theInitStatus.CancelWaitForHardware)
          return false;

        _iLoadMsgCounter++;
        System.Threading.Thread.Sleep(1500);
        // Wraps to 1 so the counter stays bounded; after wrapping it must pass 2 again before text
        // shows.
        if (_iLoadMsgCounter > 30000)
          _iLoadMsgCounter = 1;
      }

      do
      {
        try
        {
          theModel.InitializeProgress += (VelmeTro.HardwareModel.HardwareModel.InitStatus status) =>
          {
            // Only LockRoot and ConnectedSystem change the status text; any other status returns
            // without effect.
            switch (status)
            {
              default: return;

              case VelmeTro.HardwareModel.HardwareModel.InitStatus.LockRoot:
                VelmeTro.WinCE.HelperClasses.Global.theInitStatus.SetStatusText("#" + sStatusLock);
                break;
              case VelmeTro.HardwareModel.HardwareModel.InitStatus.ConnectedSystem:
                VelmeTro.WinCE.HelperClasses.Global.theInitStatus.SetStatusText(sStatusMsg1);
                break;
            }
          } ;

          // Reading RootUnit can throw; both catches only log, leaving _theRootUnit null for the
          // error path below.
          _theRootUnit = theModel.RootUnit;
        }
        catch (World.CommunicationException cex)
        {
          VelmeTro.WinCE.HelperClasses.Global.Log.WriteLine(cex, "catch CommunicationException");
        }
        catch (Exception ex)
        {
          VelmeTro.WinCE.HelperClasses.Global.Log.WriteLine(ex, "catch Exception");
        }

        // The inner wait pumps the message loop so the cancel button stays responsive, and it ends
        // only when cancel is set, which also ends the outer loop, so a failed fetch is not
        // retried.
        if (_theRootUnit == null)
        {
          VelmeTro.WinCE.HelperClasses.Global.theInitStatus.SetServiceCode("70998");
          VelmeTro.WinCE.HelperClasses.Global.theInitStatus.SetStatusText("#" + sStatusError);
          while (!VelmeTro.WinCE.HelperClasses.Global.theInitStatus.CancelWaitForHardware)
          {
            System.Threading.Thread.Sleep(200);
            System.Windows.Forms.Application.DoEvents();
          }
        }
      } while (!VelmeTro.WinCE.HelperClasses.Global.theInitStatus.CancelWaitForHardware && _theRootUnit == null);

      // Reached on cancel as well, so a microscope is created and initialized even when the method
      // then returns false.
      if (_theMicroscope == null)
        _theMicroscope = new EHALMicroscope();
      _theMicroscope.Initialize ();

      return (_theRootUnit != null && _theMicroscope != null);
    }

    public void Reset()
    {
      VelmeTro.HardwareModel.HardwareModel theModel =
        VelmeTro.HardwareModel.HardwareModel.Instance;

      theModel.Reset();
      // The model is reset before the microscope is uninitialized and disposed; ResetInstance then
      // also drops the display and the counter.
      Unload();

      ResetInstance();
    }

    public void Unload()
    {
      if (_theMicroscope == null)
        return;

      _theMicroscope.Uninitialize ();
      _theMicroscope.Dispose ();
      _theMicroscope = null;
    }
  }

  public class EHALDisplay
  {
    private VelmeTro.HardwareModel.HardwareModel _hwmodel = null;

    public EHALDisplay (VelmeTro.HardwareModel.HardwareModel hwmodel)
    {
      _hwmodel = hwmodel;
      // Pushes the stored brightness setting into the model as soon as the display exists.
      this.Brightness = VelmeTro.WinCE.HelperClasses.AppSettings.DisplayBrightnes;
    }

    public int Brightness
    {
      get
      {
        if (_hwmodel != null)
          return _hwmodel.DisplayBrightness;
        // -1 stands for no model to read from.
        return -1;
      }
      set
      {
        if (_hwmodel != null)
          _hwmodel.DisplayBrightness = value;
      }
    }
  }
}
