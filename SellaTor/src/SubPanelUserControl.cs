/*
 * A settings panel that shows and drives four optical units of a microscope: a transmitted-light
 * mirror (Straight/Side), an infrared filter (In/Out), a port magnification changer and a tube
 * port-state selector. The constructor fetches the units from the EHALMicroscope and subscribes to
 * their change events. BuildGUILayout then applies localized text, loads the icons and hides the
 * controls of any unit that was not found. UpdateData polls the current positions, button clicks
 * write new positions back, and hardware callbacks redraw the buttons. A null microscope leaves
 * fixed demo values on the buttons, and most hardware calls catch CommunicationException and log
 * it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;

using VelmeTro.Embedded.Hal;

using VelmeTro.Embedded;
using VelmeTro.WinCE;
using VelmeTro.WinCE.QVGACompactGUI;
using VelmeTro.WinCE.HelperClasses;
using VelmeTro.QVGACompactGUI;

using static VelmeTro.Embedded.HardwareModel;



namespace SellaTor
{
  #region definition SubPanelUserControl

  public class SubPanelUserControl : LASSubControlClass
  {
    #region private class members
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Label label2;

    /// <summary>
    /// Offset between a normal port-state icon and its selected version in the toolbar image list.
    /// BuildGUILayout sets it to 3 because three normal icons come first, so icon 1 (camonly) has
    /// its selected form at 1 + 3 = 4 (camonly_selected).
    /// </summary>
    private int _iMaxStandardPortstateIcons; // maximum number of standard icons, other icons are created as a combination of these icons

    /// <summary>
    /// Unit references taken once from this microscope in LoadMicroscopeComponents; any of the four
    /// fields below may stay null, and each null check later in the class hides, disables or skips
    /// the matching controls.
    /// </summary>
    private EHALMicroscope _theMicroscope;
    private PortMagchanger _thePortMagChg;
    private TLCCICFilter _theIRFilter;
    private TLMirror _theMA4Mirror;
    private MicroscopePorts _thePorts;
    /// <summary>
    /// Filled in BuildGUILayout with one text per normal port-state icon, in the same order as the
    /// first three images of the image list.
    /// </summary>
    private List<string> _listPortstateInfo; // contains the labels for Eyepointstates derived from the standard labels

    // localized strings, loaded from the resources
    private string _sLabelMirror = "";
    /// <summary>
    /// All these strings start empty and get their values only in LoadLocalizedStrings, then reach
    /// the controls through SetLocalizedStrings.
    /// </summary>
    private string _sLabelInfrared = "";
    private string _sLabelPortMagchg = "";
    private string _sLabelTube = "";
    private string _sBtnMirrorStraight = "";
    private string _sBtnMirrorSide = "";
    private string _sBtnInfraredIn = "";
    private string _sBtnInfraredOut = "";
    #endregion

    #region public
    /// <summary>
    /// LoadMicroscopeComponents must run before SubscribeEventhandlers, because a subscription is
    /// skipped whenever its unit field is still null.
    /// </summary>
    public SubPanelUserControl(EHALMicroscope theMicroscope)
      : base()
    {
      InitializeComponent();
      // Older styles use 70-pixel-high toolbars instead of the designer's 65.
      if (!CurrentStyleAssemblyName.IsNewStyle)
      {
        bravozaPortstateToolbar.Size = new System.Drawing.Size(267, 70);
        bravozaHorizontalToolbar1.Size = new System.Drawing.Size(255, 70);
      }
      _theMicroscope = theMicroscope;

      LoadMicroscopeComponents();

      SubscribeEventhandlers();

      // The resource manager is a shared instance; pointing it at this assembly and the "en"
      // culture here decides which strings the later LoadLocalizedStrings call returns.
      ResourceManager.Instance.CallingAssembly = System.Reflection.Assembly.GetExecutingAssembly();
      ResourceManager.Instance.Culture = new System.Globalization.CultureInfo("en");
    }

    /// <summary>
    /// Builds the visible layout: applies text, fills the port-state image list, hides the infrared
    /// controls if that unit is absent, fills the magnification changer toolbar, and finally hides
    /// the port-state toolbar and its label.
    /// </summary>
    public override void BuildGUILayout()
    {
      LoadLocalizedStrings();
      SetLocalizedStrings();

      // Icons are embedded in the assembly that holds BRAVOZA2TextLinesButton. They are named
      // after the current style assembly, so each style has its own set.
      Assembly theAssembly = typeof(BRAVOZA2TextLinesButton).Module.Assembly;
      _listPortstateInfo = new List<string>();
      // add more PortStateInfos here if necessary!

      // port state (eyepoint state) bitmaps
      #region port state (eyepoint state) bitmaps
      bravozaPortstateToolbar.ToolbarImageList = new ImageList();
      // Icons are square, IconSize pixels on each side, as the current style defines.
      bravozaPortstateToolbar.ToolbarImageList.ImageSize = new System.Drawing.Size(CurrentStyleAssemblyName.IconSize, CurrentStyleAssemblyName.IconSize);
      // The order of the Add calls sets the image indices: 0 to 2 are eyepiece only, camera only
      // and both, and 3 to 5 are the same three as selected icons. Port-state items rely on this
      // order through _iMaxStandardPortstateIcons.
      Image img = (Image)new Bitmap(theAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".eyeonly.png"));
      bravozaPortstateToolbar.ToolbarImageList.Images.Add(img);
      _listPortstateInfo.Add("Eyepieces 100%");

      img = (Image)new Bitmap(theAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".camonly.png"));
      bravozaPortstateToolbar.ToolbarImageList.Images.Add(img);
      _listPortstateInfo.Add("Docum.Port 100%");

      // 3 equals the number of normal icons added before and after this line, so it works as the
      // normal-to-selected offset.
      _iMaxStandardPortstateIcons = 3; // should be used if there is a combination of standard and non-standard port-states possible

      img = (Image)new Bitmap(theAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".eye_cam.png"));
      bravozaPortstateToolbar.ToolbarImageList.Images.Add(img);
      _listPortstateInfo.Add("Eyepieces 50% - Docum.Port 50%");

      img = (Image)new Bitmap(theAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".eyeonly_selected.png"));
      bravozaPortstateToolbar.ToolbarImageList.Images.Add(img);

      img = (Image)new Bitmap(theAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".camonly_selected.png"));
      bravozaPortstateToolbar.ToolbarImageList.Images.Add(img);

      img = (Image)new Bitmap(theAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".eye_cam_selected.png"));
      bravozaPortstateToolbar.ToolbarImageList.Images.Add(img);
      #endregion


      BuildIRFilterControls();

      BuildPortMagChangerToolbar();

      // the port-state toolbar is not shown in this panel
      bravozaPortstateToolbar.Visible = false;
      // The tube label belongs to the port-state toolbar, so it is hidden along with it.
      lblTubeEP.Visible = false;
    }

    /// <summary>
    /// Periodic refresh: in demo mode, or with no microscope, the buttons keep whatever state they
    /// have.
    /// </summary>
    public override void UpdateData()
    {
      if (Global.DemoMode)
        return;

      if (_theMicroscope != null)
      {
        UpdateEPStatus();
        UpdatePortState();
      }
    }

    /// <summary>
    /// Initialize the visual text custom strings, for more set the current culture, see ResourceManager.Instance.Culture.
    /// </summary>
    /// <param name="ci">CultureInfo object representing the new culture</param>
    public void ChangeCulture(System.Globalization.CultureInfo ci)
    {
      // Changes only the text; icons and toolbar contents stay as they were built.
      ResourceManager.Instance.Culture = ci;
      LoadLocalizedStrings();
      SetLocalizedStrings();
    }

    internal string GetName()
    {
      return ResourceManager.Instance.GetString("PluginName");
    }
    #endregion

    #region private
    /// <summary>
    /// The four unit reads share one try block, so if one throws, the units read before it stay set
    /// and the rest stay null. For example, a failure on TLCCICFilter leaves _thePortMagChg set
    /// while _thePorts and _theMA4Mirror stay null.
    /// </summary>
    private void LoadMicroscopeComponents()
    {
      if (_theMicroscope != null)
      {
        try
        {
          _thePortMagChg = _theMicroscope.PortMagchanger;
          _theIRFilter = _theMicroscope.TLCCICFilter;
          _thePorts = _theMicroscope.MicroscopePorts;
          _theMA4Mirror = _theMicroscope.TLMirror;
        }
        catch (CommunicationException e)
        {
          Global.Log.WriteLine(e, "catch CommunicationException");
        }
      }
      else
      {
        // demo buttons
        bravozaSmallButtonIRIn.Checked = false;
        bravozaSmallButtonIROut.Checked = true;
        bravozaSmallButtonMirrorStraight.Checked = true;
        bravozaSmallButtonMirrorSide.Checked = false;
      }
    }
    /// <summary>
    /// The magnification changer, mirror and infrared filter subscribe through the microscope,
    /// while the tube ports subscribe on the ports object itself. All four go to the
    /// On...ControlChanged callbacks below.
    /// </summary>
    private void SubscribeEventhandlers()
    {
      if (_theMicroscope != null)
      {
        if (_thePortMagChg != null)
          _theMicroscope.SubscribePortMagchangerControlEvent(OnPortMagchangerControlChanged);

        if (_thePorts != null)
          _thePorts.Subscribe(OnTubePortsControlChanged);

        if (_theMA4Mirror != null)
          _theMicroscope.SubscribeTLMirrorControlEvent(OnTLMirrorControlChanged);

        if (_theIRFilter != null)
          _theMicroscope.SubscribeTLCCICControlEvent(OnTLCCICControlChanged);
      }
    }
    /// <summary>
    /// Reads every label and button text from the resource manager using its current culture.
    /// </summary>
    private void LoadLocalizedStrings()
    {
      _sLabelMirror = ResourceManager.Instance.GetString("LabelMirror");
      _sLabelInfrared = ResourceManager.Instance.GetString("LabelInfrared");
      _sLabelPortMagchg = ResourceManager.Instance.GetString("LabelPortMagchg");
      _sLabelTube = ResourceManager.Instance.GetString("LabelTube");

      _sBtnMirrorStraight = ResourceManager.Instance.GetString("sBtnMirrorStraight");
      _sBtnMirrorSide = ResourceManager.Instance.GetString("sBtnMirrorSide");
      _sBtnInfraredIn = ResourceManager.Instance.GetString("sBtnInfraredIn");
      _sBtnInfraredOut = ResourceManager.Instance.GetString("sBtnInfraredOut");
    }

    /// <summary>
    /// label2 is the mirror heading and label1 the port magnification changer heading, matching
    /// their designer texts.
    /// </summary>
    private void SetLocalizedStrings()
    {
      label2.Text = _sLabelMirror;
      lblIRFilter.Text = _sLabelInfrared;
      label1.Text = _sLabelPortMagchg;
      lblTubeEP.Text = _sLabelTube;

      bravozaSmallButtonMirrorStraight.Text = _sBtnMirrorStraight;
      bravozaSmallButtonMirrorSide.Text = _sBtnMirrorSide;
      bravozaSmallButtonIRIn.Text = _sBtnInfraredIn;
      bravozaSmallButtonIROut.Text = _sBtnInfraredOut;
    }

    /// <summary>
    /// Only acts when the filter is absent. A present filter keeps its designer state, and
    /// UpdateEPStatus and the click handlers drive it.
    /// </summary>
    private void BuildIRFilterControls()
    {
      // IR filter
      if (_theIRFilter == null)
      {
        lblIRFilter.Visible = false;

        bravozaSmallButtonIRIn.Visible = false;
        bravozaSmallButtonIRIn.Enabled = false;

        bravozaSmallButtonIROut.Visible = false;
        bravozaSmallButtonIROut.Enabled = false;
      }
    }
    
    /// <summary>
    /// Build Port Magn. Changer
    /// </summary>
    private void BuildPortMagChangerToolbar()
    {
      // One toolbar button is made for each changer position, 1 to Max, and labelled with that
      // item's Name. For example, Max = 3 gives three buttons at indices 0 to 2 for hardware
      // positions 1 to 3. With Max of 0 or less the toolbar is disabled and the loop adds no text.
      try
      {

        if (_theMicroscope != null)
        {
          if (_thePortMagChg != null)
          {
            int iPos;
            int iMax = _thePortMagChg.Control.Max;
            if (iMax > 0)
              bravozaHorizontalToolbar1.NoOfButtons = iMax;
            else
              bravozaHorizontalToolbar1.Enabled = false;

            for (iPos = 0; iPos < iMax; iPos++)
            {
              bravozaHorizontalToolbar1.Items[iPos].Text = _thePortMagChg.Items[iPos].Name;
            }
          }
          else
          {
            // Changer absent: its heading and toolbar are hidden.
            label1.Visible = false;
            bravozaHorizontalToolbar1.Visible = false;
          }
        }
        else
        {
          // demo buttons
          bravozaHorizontalToolbar1.NoOfButtons = 3;
          bravozaHorizontalToolbar1.Items[0].Text = "0.35";
          bravozaHorizontalToolbar1.Items[1].Text = "1";
          bravozaHorizontalToolbar1.Items[2].Text = "4";

          bravozaHorizontalToolbar1.SelectedButtonIndex = 1;
        }
      }
      catch (CommunicationException e)
      {
        Global.Log.WriteLine(e, "catch CommunicationException");
      }
    }
    /// <summary>
    /// Build Port-State toolbar
    /// </summary>
    private void BuildPortStateToolbar()
    {
      // Builds one button per entry in the ports dictionary. Button i gets Position i + 1,
      // ImageIndex i and ImageIndexSelected i + 3 when image i exists, otherwise its index as
      // caption. For example, two ports give positions 1 and 2 with images 0/3 and 1/4.
      int iIndex = 0;
      int iNumberOfValidPortstates = 0;
      int iValue = 0;
      ToolbarItem atbi = null;
      try
      {
        if (_theMicroscope != null && _thePorts != null)
        {
          // A Fluo stand whose FITPORT unit is motorized for camera only has no selectable port
          // state, so the toolbar and label are hidden and nothing is built.
          if (_theMicroscope.Microscope != null && _theMicroscope.Microscope.StandType == StandType.Fluo && _thePorts.Ports[VelmeTro.Embedded.HardwareModel.PortType.FITPORT].Parent.Motorization == MotorizationType.Motorized_CAM_only)
          {
            // port state StandType Fluo and not FLUOCOMBI
            bravozaPortstateToolbar.Visible = false;
            lblTubeEP.Visible = false;
            return;
          }

          if (_thePorts.Ports.ContainsKey(VelmeTro.Embedded.HardwareModel.PortType.FITPORT))
          {
            iNumberOfValidPortstates = _thePorts.Ports.Count;

            // With one port or none there is nothing to switch, so the toolbar is disabled.
            if (iNumberOfValidPortstates > 1)
            {
              bravozaPortstateToolbar.Enabled = true;
              bravozaPortstateToolbar.NoOfButtons = iNumberOfValidPortstates;

              // build portstate toolbar
              for (iIndex = 0; iIndex < iNumberOfValidPortstates; iIndex++)
              {
                iValue = iIndex + 1;
                string strCaption = iIndex.ToString();
                atbi = bravozaPortstateToolbar.Items[iIndex];
                atbi.Position = iValue;

                if (bravozaPortstateToolbar.ToolbarImageList != null)
                {
                  if (iIndex < bravozaPortstateToolbar.ToolbarImageList.Images.Count)
                  {
                    atbi.ImageIndex = iIndex;
                    atbi.ImageIndexSelected = iIndex + _iMaxStandardPortstateIcons;
                  }
                  else
                    atbi.Text = strCaption;
                }
                else
                {
                  atbi.Text = strCaption;
                }
              }
            }
            else
            {
              bravozaPortstateToolbar.Enabled = false;
            }
          }
        }
        else
        {
          // demo buttons
          bravozaPortstateToolbar.Items[0].ImageIndex = 0;
          bravozaPortstateToolbar.Items[0].ImageIndexSelected = 3;
          bravozaPortstateToolbar.Items[1].ImageIndex = 1;
          bravozaPortstateToolbar.Items[1].ImageIndexSelected = 4;
          bravozaPortstateToolbar.SelectedButtonIndex = 0;
        }
      }
      catch (CommunicationException e)
      {
        Global.Log.WriteLine(e, "catch CommunicationException");
      }
    }

    /// <summary>
    /// Update Epstatus of every visible control in the GUI
    /// </summary>
    private void UpdateEPStatus()
    {
      // Reads the current position of each unit and reflects it on the buttons. A unit that is
      // absent has its controls disabled instead.
      try
      {
        if (_theMicroscope != null)
        {
          if (_thePortMagChg != null)
            ShowPortMagchangerValue(_thePortMagChg.Control.Current);
          else
            EnablePortMagChangerControls(false);


          // IRFilter
          if (_theIRFilter != null)
          {
            // Position 1 means filter in; every other value, including 0, shows it as out.
            if (_theIRFilter.Control.Current == 1)
            {
              bravozaSmallButtonIRIn.Checked = true;
              bravozaSmallButtonIROut.Checked = false;
            }
            else
            {
              bravozaSmallButtonIRIn.Checked = false;
              bravozaSmallButtonIROut.Checked = true;
            }
          }
          else
            EnableIRFilterControls(false);


          if (_theMA4Mirror != null)
            ShowTLMirrorValue(_theMA4Mirror.Control.Current);
          else
            EnableMA4MirrorControls(false);
        }
      }
      catch (CommunicationException e)
      {
        Global.Log.WriteLine(e, "catch CommunicationException");
      }
    }

    /// <summary>
    /// Shows the position of the TL mirror on its buttons.
    /// </summary>
    /// <param name="iValue"></param>
    private void ShowTLMirrorValue(int iValue)
    {
      // Position 0 is Straight; every other value shows Side.
      if (iValue == 0)
      {
        bravozaSmallButtonMirrorStraight.Checked = true;
        bravozaSmallButtonMirrorSide.Checked = false;
      }
      else
      {
        bravozaSmallButtonMirrorStraight.Checked = false;
        bravozaSmallButtonMirrorSide.Checked = true;
      }
    }
    
    /// <summary>
    /// Shows the position of the IR filter on its buttons.
    /// </summary>
    /// <param name="iValue"></param>
    private void ShowTLCCICValue(int iValue)
    {
      // Same mapping as UpdateEPStatus: 1 is In, all else is Out.
      if (iValue == 1)
      {
        bravozaSmallButtonIRIn.Checked = true;
        bravozaSmallButtonIROut.Checked = false;
      }
      else
      {
        bravozaSmallButtonIRIn.Checked = false;
        bravozaSmallButtonIROut.Checked = true;
      }
    }
    
    private void ShowPortMagchangerValue(int iValue)
    {
      // Hardware positions start at 1 and toolbar indices at 0. Value 2 selects index 1, while 0
      // or a value above the button count leaves the selection unchanged.
      int Pos = iValue - 1;
      if (Pos >= 0 && Pos < bravozaHorizontalToolbar1.Items.Count)
        bravozaHorizontalToolbar1.SelectedButtonIndex = Pos;
    }

    /// <summary>
    /// Reads the FITPORT unit's current position, except on camera-only motorization, and shows it
    /// on the port-state toolbar.
    /// </summary>
    private void UpdatePortState()
    {
      try
      {
        // port state StandType nicht Fluo oder Fluocombi, (CAM only)
        if (_thePorts != null && _thePorts.Ports.ContainsKey(VelmeTro.Embedded.HardwareModel.PortType.FITPORT) && _thePorts.Ports[VelmeTro.Embedded.HardwareModel.PortType.FITPORT].Parent.Motorization != MotorizationType.Motorized_CAM_only)
        {
          int iPortState = _thePorts.Ports[VelmeTro.Embedded.HardwareModel.PortType.FITPORT].Parent.Current;
          ShowPortstate(iPortState);
        }
      }
      catch (CommunicationException e)
      {
        Global.Log.WriteLine(e, "catch CommunicationException");
      }
    }
    /// <summary>
    /// These three helpers enable or disable a unit's controls without hiding them.
    /// </summary>
    private void EnablePortMagChangerControls(bool bState)
    {
      bravozaHorizontalToolbar1.Enabled = bState;
    }
    private void EnableMA4MirrorControls(bool bState)
    {
      bravozaSmallButtonMirrorStraight.Enabled = bState;
      bravozaSmallButtonMirrorSide.Enabled = bState;
    }
    private void EnableIRFilterControls(bool bState)
    {
      bravozaSmallButtonIRIn.Enabled = bState;
      bravozaSmallButtonIROut.Enabled = bState;
    }

    /// <summary>
    /// Looks up the button whose Position equals the value rather than using the value as an index.
    /// If no button has it, FindPosition gives -1 and the selection stays.
    /// </summary>
    private void ShowPortstate(int iValue)
    {
      int iToolbarIndex = bravozaPortstateToolbar.Items.FindPosition(iValue);
      if (iToolbarIndex > -1)
        bravozaPortstateToolbar.SelectedButtonIndex = iToolbarIndex;
    }
    /// <summary>
    /// Positions of 0 or less are ignored. Otherwise the position is written to the FITPORT unit,
    /// which moves the hardware.
    /// </summary>
    private void SetPortState(int iPosition)
    {
      try
      {
        if (iPosition > 0 && _thePorts.Ports.ContainsKey(VelmeTro.Embedded.HardwareModel.PortType.FITPORT))
          _thePorts.Ports[VelmeTro.Embedded.HardwareModel.PortType.FITPORT].Parent.Current = iPosition;
      }
      catch (CommunicationException e)
      {
        Global.Log.WriteLine(e, "catch CommunicationException");
      }
    }

    /// <summary>
    /// Counts the FITPORT control properties whose value is a PropertyValueString with non-null
    /// Text. It returns -1 when communication fails and 0 when there is no FITPORT.
    /// </summary>
    private int GetNoOfValidPortstates()
    {
      int iValidPortstates = 0;
      int iIndex = 0;
      int iControlProperties = 0;
      PropertyValueString theProperty;

      try
      {
        if (_thePorts.Ports.ContainsKey(VelmeTro.Embedded.HardwareModel.PortType.FITPORT))
        {
          iControlProperties = _thePorts.Ports[VelmeTro.Embedded.HardwareModel.PortType.FITPORT].Parent.ControlProperties.Count;
          for (iIndex = 0; iIndex < iControlProperties; iIndex++)
          {
            theProperty = (PropertyValueString)_thePorts.Ports[VelmeTro.Embedded.HardwareModel.PortType.FITPORT].Parent.ControlProperties[iIndex].Value;
            if (theProperty != null && theProperty.Text != null) 
            {
              iValidPortstates++;
            }
          }
        }
      }
      catch (CommunicationException e)
      {
        Global.Log.WriteLine(e, "catch CommunicationException");
        return -1; // error
      }
      return iValidPortstates;
    }
    #endregion

    #region eventhandlers
    /// <summary>
    /// Turns the selected 0-based index into a 1-based position (index 2 becomes position 3) and
    /// writes it only when it does not exceed the changer's Max.
    /// </summary>
    private void bravozaHorizontalToolbar1_Click(object sender, EventArgs e)
    {
      try
      {
        int iControlValue = -1;
        if (_thePortMagChg != null)
        {
          iControlValue = bravozaHorizontalToolbar1.SelectedButtonIndex + 1; // add 1 because button-index starts at 0
          if (iControlValue <= _thePortMagChg.Control.Max)
            _thePortMagChg.Control.Current = iControlValue;
        }
      }
      catch (CommunicationException ex)
      {
        Global.Log.WriteLine(ex, "catch CommunicationException");
      }
    }

    /// <summary>
    /// The mirror is written first. If that write throws, control jumps to the catch and the check
    /// states below stay as they were. Without a mirror only the buttons change, as in demo mode.
    /// </summary>
    private void bravozaSmallButtonMirrorStraight_Click(object sender, EventArgs e)
    {
      try
      {
        if (_theMA4Mirror != null)
          _theMA4Mirror.Control.Current = 0;

        bravozaSmallButtonMirrorSide.Checked = false;
        bravozaSmallButtonMirrorStraight.Checked = true;
      }
      catch (CommunicationException ex)
      {
        Global.Log.WriteLine(ex, "catch CommunicationException");
      }
    }

    /// <summary>
    /// Position 1 is Side, the counterpart of 0 for Straight.
    /// </summary>
    private void bravozaSmallButtonMirrorSide_Click(object sender, EventArgs e)
    {
      try
      {
        if (_theMA4Mirror != null)
          _theMA4Mirror.Control.Current = 1;

        bravozaSmallButtonMirrorStraight.Checked = false;
        bravozaSmallButtonMirrorSide.Checked = true;
      }
      catch (CommunicationException ex)
      {
        Global.Log.WriteLine(ex, "catch CommunicationException");
      }
    }

    /// <summary>
    /// Position 1 moves the filter in, matching the 1 = In reading in ShowTLCCICValue.
    /// </summary>
    private void bravozaSmallButtonIRIn_Click(object sender, EventArgs e)
    {
      try
      {
        if (_theIRFilter != null)
          _theIRFilter.Control.Current = 1;

        bravozaSmallButtonIROut.Checked = false;
        bravozaSmallButtonIRIn.Checked = true;
      }
      catch (CommunicationException ex)
      {
        Global.Log.WriteLine(ex, "catch CommunicationException");
      }
    }

    /// <summary>
    /// Position 0 moves the filter out.
    /// </summary>
    private void bravozaSmallButtonIROut_Click(object sender, EventArgs e)
    {
      try
      {
        if (_theIRFilter != null)
          _theIRFilter.Control.Current = 0;

        bravozaSmallButtonIRIn.Checked = false;
        bravozaSmallButtonIROut.Checked = true;
      }
      catch (CommunicationException ex)
      {
        Global.Log.WriteLine(ex, "catch CommunicationException");
      }
    }
    /// <summary>
    /// Changes Portstate
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void bravozaPortstateToolbar_Click(object sender, EventArgs e)
    {
      // Sends the button's stored Position, which is 1-based from BuildPortStateToolbar, not its
      // index. An index of -1 means no selection and does nothing.
      int iInedx = bravozaPortstateToolbar.SelectedButtonIndex;
      if (iInedx > -1)
      {
        int iPortstate = bravozaPortstateToolbar.Items[iInedx].Position;
        SetPortState(iPortstate);
      }
    }

    /// <summary>
    /// Callback for the control changed event of a tube ports.
    /// </summary>
    /// <param name="theUnit">The unit whose event is triggered.</param>
    /// <param name="iValue">The new value of the unit.</param>
    private void OnTubePortsControlChanged(Unit theUnit, int iValue)
    {
      // Hardware callbacks are ignored while the panel is not activated. When InvokeSelf returns
      // true, this handler stops and leaves the update to the call it was given, which is this
      // same handler with the same arguments.
      if (this.Activated)
      {
        if (InvokeSelf(new VelmeTro.Embedded.HardwareModel.ControlChanged(OnTubePortsControlChanged), new object[] { theUnit, iValue }))
          return;

        // Port positions start at 1, so 0 or less is not shown.
        if (iValue > 0)
        {
          ShowPortstate(iValue);
        }
      }
    }

    /// <summary>
    /// Callback for the control changed event of a port magchanger.
    /// </summary>
    /// <param name="theUnit">The unit whose event is triggered.</param>
    /// <param name="iValue">The new value of the unit.</param>
    private void OnPortMagchangerControlChanged(Unit theUnit, int iValue)
    {
      if (this.Activated)
      {
        if (InvokeSelf(new VelmeTro.Embedded.HardwareModel.ControlChanged(OnPortMagchangerControlChanged), new object[] { theUnit, iValue }))
          return;

        // Magnification changer positions start at 1; ShowPortMagchangerValue also drops values
        // beyond the buttons.
        if (iValue > 0)
        {
          ShowPortMagchangerValue(iValue);
        }
      }
    }
    /// <summary>
    /// Callback for the control changed event of the TL mirror.
    /// </summary>
    /// <param name="theUnit">The unit whose event is triggered.</param>
    /// <param name="iValue">The new value of the unit.</param>
    private void OnTLMirrorControlChanged(Unit theUnit, int iValue)
    {
      if (this.Activated)
      {
        if (InvokeSelf(new VelmeTro.Embedded.HardwareModel.ControlChanged(OnTLMirrorControlChanged), new object[] { theUnit, iValue }))
          return;

        // 0 is a valid mirror position (Straight), so only negative values are dropped.
        if (iValue >= 0)
        {
          ShowTLMirrorValue(iValue);
        }
      }
    }
    /// <summary>
    /// Callback for the control changed event of the IR filter.
    /// </summary>
    /// <param name="theUnit">The unit whose event is triggered.</param>
    /// <param name="iValue">The new value of the unit.</param>
    private void OnTLCCICControlChanged(Unit theUnit, int iValue)
    {
      if (this.Activated)
      {
        if (InvokeSelf(new VelmeTro.Embedded.HardwareModel.ControlChanged(OnTLCCICControlChanged), new object[] { theUnit, iValue }))
          return;

        // 0 is a valid filter position (Out), so only negative values are dropped.
        if (iValue >= 0)
        {
          ShowTLCCICValue(iValue);
        }
      }
    }
    #endregion

    #region generated code
    /// <summary>
    /// Port magnification changer toolbar; the designer gives it two buttons and
    /// SelectedButtonIndex -2 until BuildPortMagChangerToolbar sets its real count.
    /// </summary>
    private BRAVOZAHorizontalToolbar bravozaHorizontalToolbar1;
    private Label lblIRFilter;
    private Label lblTubeEP;
    private BRAVOZASmallButton bravozaSmallButtonMirrorStraight;
    private BRAVOZASmallButton bravozaSmallButtonMirrorSide;
    private BRAVOZASmallButton bravozaSmallButtonIRIn;
    private BRAVOZASmallButton bravozaSmallButtonIROut;
    /// <summary>
    /// Port-state toolbar; BuildGUILayout fills its image list but then keeps it hidden.
    /// </summary>
    private BRAVOZAHorizontalToolbar bravozaPortstateToolbar;
    private System.ComponentModel.IContainer components;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      // The designer container is disposed only on an explicit dispose, before the base class
      // cleans up.
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.bravozaHorizontalToolbar1 = new BRAVOZAHorizontalToolbar();
      this.label1 = new System.Windows.Forms.Label();
      this.label2 = new System.Windows.Forms.Label();
      this.lblIRFilter = new System.Windows.Forms.Label();
      this.bravozaSmallButtonMirrorStraight = new BRAVOZASmallButton();
      this.bravozaSmallButtonMirrorSide = new BRAVOZASmallButton();
      this.bravozaSmallButtonIRIn = new BRAVOZASmallButton();
      this.bravozaSmallButtonIROut = new BRAVOZASmallButton();
      this.lblTubeEP = new System.Windows.Forms.Label();
      this.bravozaPortstateToolbar = new BRAVOZAHorizontalToolbar();
      this.SuspendLayout();
      // 
      // bravozaHorizontalToolbar1
      // 
      this.bravozaHorizontalToolbar1.AllowAllOff = false;
      this.bravozaHorizontalToolbar1.AutoSize = false;
      this.bravozaHorizontalToolbar1.BackColor = global::VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
      this.bravozaHorizontalToolbar1.ButtonAllignment = System.Windows.Forms.HorizontalAlignment.Left;
      this.bravozaHorizontalToolbar1.EnableRGBLine = false;
      this.bravozaHorizontalToolbar1.Location = new System.Drawing.Point(12, 344);
      this.bravozaHorizontalToolbar1.Name = "bravozaHorizontalToolbar1";
      this.bravozaHorizontalToolbar1.NoOfButtons = 2;
      this.bravozaHorizontalToolbar1.SelectedButtonIndex = -2;
      this.bravozaHorizontalToolbar1.Size = new System.Drawing.Size(267, 65);
      this.bravozaHorizontalToolbar1.TabIndex = 22;
      this.bravozaHorizontalToolbar1.Text = "bravozaHorizontalToolbar1";
      this.bravozaHorizontalToolbar1.Click += new System.EventHandler(this.bravozaHorizontalToolbar1_Click);
      // 
      // label1
      // 
      this.label1.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
      this.label1.Location = new System.Drawing.Point(12, 313);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(251, 28);
      this.label1.Text = "Port-Magn.Changer";
      // 
      // label2
      // 
      this.label2.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
      this.label2.Location = new System.Drawing.Point(12, 20);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(190, 28);
      this.label2.Text = "TL-Mirror";
      // 
      // lblIRFilter
      // 
      this.lblIRFilter.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
      this.lblIRFilter.Location = new System.Drawing.Point(12, 165);
      this.lblIRFilter.Name = "lblIRFilter";
      this.lblIRFilter.Size = new System.Drawing.Size(190, 28);
      this.lblIRFilter.Text = "Infrared-Filter";
      // 
      // bravozaSmallButtonMirrorStraight
      // 
      this.bravozaSmallButtonMirrorStraight.AutoCheck = true;
      this.bravozaSmallButtonMirrorStraight.BackColor = global::VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
      this.bravozaSmallButtonMirrorStraight.BlackSelectedBackground = false;
      this.bravozaSmallButtonMirrorStraight.Blinking = false;
      this.bravozaSmallButtonMirrorStraight.ButtonType = VelmeTro.WinCE.QVGACompactGUI.ButtonType.CheckButton;
      this.bravozaSmallButtonMirrorStraight.Checked = false;
      this.bravozaSmallButtonMirrorStraight.iLeftImageIndex = -1;
      this.bravozaSmallButtonMirrorStraight.ImageIndex = -1;
      this.bravozaSmallButtonMirrorStraight.ImageIndexDisabled = -1;
      this.bravozaSmallButtonMirrorStraight.ImageIndexSelected = -1;
      this.bravozaSmallButtonMirrorStraight.ImageList = null;
      this.bravozaSmallButtonMirrorStraight.iRightImageIndex = -1;
      this.bravozaSmallButtonMirrorStraight.Location = new System.Drawing.Point(12, 51);
      this.bravozaSmallButtonMirrorStraight.Name = "bravozaSmallButtonMirrorStraight";
      this.bravozaSmallButtonMirrorStraight.Size = new System.Drawing.Size(169, 44);
      this.bravozaSmallButtonMirrorStraight.TabIndex = 27;
      this.bravozaSmallButtonMirrorStraight.Text = "Straight";
      this.bravozaSmallButtonMirrorStraight.Click += new System.EventHandler(this.bravozaSmallButtonMirrorStraight_Click);
      // 
      // bravozaSmallButtonMirrorSide
      // 
      this.bravozaSmallButtonMirrorSide.AutoCheck = true;
      this.bravozaSmallButtonMirrorSide.BackColor = global::VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
      this.bravozaSmallButtonMirrorSide.BlackSelectedBackground = false;
      this.bravozaSmallButtonMirrorSide.Blinking = false;
      this.bravozaSmallButtonMirrorSide.ButtonType = VelmeTro.WinCE.QVGACompactGUI.ButtonType.CheckButton;
      this.bravozaSmallButtonMirrorSide.Checked = false;
      this.bravozaSmallButtonMirrorSide.iLeftImageIndex = -1;
      this.bravozaSmallButtonMirrorSide.ImageIndex = -1;
      this.bravozaSmallButtonMirrorSide.ImageIndexDisabled = -1;
      this.bravozaSmallButtonMirrorSide.ImageIndexSelected = -1;
      this.bravozaSmallButtonMirrorSide.ImageList = null;
      this.bravozaSmallButtonMirrorSide.iRightImageIndex = -1;
      this.bravozaSmallButtonMirrorSide.Location = new System.Drawing.Point(287, 51);
      this.bravozaSmallButtonMirrorSide.Name = "bravozaSmallButtonMirrorSide";
      this.bravozaSmallButtonMirrorSide.Size = new System.Drawing.Size(169, 44);
      this.bravozaSmallButtonMirrorSide.TabIndex = 28;
      this.bravozaSmallButtonMirrorSide.Text = "Side";
      this.bravozaSmallButtonMirrorSide.Click += new System.EventHandler(this.bravozaSmallButtonMirrorSide_Click);
      // 
      // bravozaSmallButtonIRIn
      // 
      this.bravozaSmallButtonIRIn.AutoCheck = true;
      this.bravozaSmallButtonIRIn.BackColor = global::VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
      this.bravozaSmallButtonIRIn.BlackSelectedBackground = false;
      this.bravozaSmallButtonIRIn.Blinking = false;
      this.bravozaSmallButtonIRIn.ButtonType = VelmeTro.WinCE.QVGACompactGUI.ButtonType.CheckButton;
      this.bravozaSmallButtonIRIn.Checked = false;
      this.bravozaSmallButtonIRIn.iLeftImageIndex = -1;
      this.bravozaSmallButtonIRIn.ImageIndex = -1;
      this.bravozaSmallButtonIRIn.ImageIndexDisabled = -1;
      this.bravozaSmallButtonIRIn.ImageIndexSelected = -1;
      this.bravozaSmallButtonIRIn.ImageList = null;
      this.bravozaSmallButtonIRIn.iRightImageIndex = -1;
      this.bravozaSmallButtonIRIn.Location = new System.Drawing.Point(12, 196);
      this.bravozaSmallButtonIRIn.Name = "bravozaSmallButtonIRIn";
      this.bravozaSmallButtonIRIn.Size = new System.Drawing.Size(169, 44);
      this.bravozaSmallButtonIRIn.TabIndex = 29;
      this.bravozaSmallButtonIRIn.Text = "In";
      this.bravozaSmallButtonIRIn.Click += new System.EventHandler(this.bravozaSmallButtonIRIn_Click);
      // 
      // bravozaSmallButtonIROut
      // 
      this.bravozaSmallButtonIROut.AutoCheck = true;
      this.bravozaSmallButtonIROut.BackColor = global::VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
      this.bravozaSmallButtonIROut.BlackSelectedBackground = false;
      this.bravozaSmallButtonIROut.Blinking = false;
      this.bravozaSmallButtonIROut.ButtonType = VelmeTro.WinCE.QVGACompactGUI.ButtonType.CheckButton;
      this.bravozaSmallButtonIROut.Checked = false;
      this.bravozaSmallButtonIROut.iLeftImageIndex = -1;
      this.bravozaSmallButtonIROut.ImageIndex = -1;
      this.bravozaSmallButtonIROut.ImageIndexDisabled = -1;
      this.bravozaSmallButtonIROut.ImageIndexSelected = -1;
      this.bravozaSmallButtonIROut.ImageList = null;
      this.bravozaSmallButtonIROut.iRightImageIndex = -1;
      this.bravozaSmallButtonIROut.Location = new System.Drawing.Point(287, 196);
      this.bravozaSmallButtonIROut.Name = "bravozaSmallButtonIROut";
      this.bravozaSmallButtonIROut.Size = new System.Drawing.Size(169, 44);
      this.bravozaSmallButtonIROut.TabIndex = 30;
      this.bravozaSmallButtonIROut.Text = "Out";
      this.bravozaSmallButtonIROut.Click += new System.EventHandler(this.bravozaSmallButtonIROut_Click);
      // 
      // lblTubeEP
      // 
      this.lblTubeEP.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
      this.lblTubeEP.Location = new System.Drawing.Point(287, 313);
      this.lblTubeEP.Name = "lblTubeEP";
      this.lblTubeEP.Size = new System.Drawing.Size(204, 28);
      this.lblTubeEP.Text = "Tube";
      // 
      // bravozaPortstateToolbar
      // 
      this.bravozaPortstateToolbar.AllowAllOff = false;
      this.bravozaPortstateToolbar.AutoSize = false;
      this.bravozaPortstateToolbar.BackColor = global::VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
      this.bravozaPortstateToolbar.ButtonAllignment = System.Windows.Forms.HorizontalAlignment.Left;
      this.bravozaPortstateToolbar.EnableRGBLine = false;
      this.bravozaPortstateToolbar.Location = new System.Drawing.Point(285, 344);
      this.bravozaPortstateToolbar.Name = "bravozaPortstateToolbar";
      this.bravozaPortstateToolbar.NoOfButtons = 2;
      this.bravozaPortstateToolbar.SelectedButtonIndex = -2;
      this.bravozaPortstateToolbar.Size = new System.Drawing.Size(255, 65);
      this.bravozaPortstateToolbar.TabIndex = 37;
      this.bravozaPortstateToolbar.Text = "bravozaHorizontalToolbar2";
      this.bravozaPortstateToolbar.Click += new System.EventHandler(this.bravozaPortstateToolbar_Click);
      // 
      // SubPanelUserControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.BackColor = global::VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
      this.Controls.Add(this.lblTubeEP);
      this.Controls.Add(this.bravozaPortstateToolbar);
      this.Controls.Add(this.bravozaSmallButtonIROut);
      this.Controls.Add(this.bravozaSmallButtonIRIn);
      this.Controls.Add(this.bravozaSmallButtonMirrorSide);
      this.Controls.Add(this.bravozaSmallButtonMirrorStraight);
      this.Controls.Add(this.lblIRFilter);
      this.Controls.Add(this.label2);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.bravozaHorizontalToolbar1);
      this.Name = "SubPanelUserControl";
      this.Size = new System.Drawing.Size(540, 420);
      this.ResumeLayout(false);

    }
    #endregion

    #endregion


  }
  #endregion
}
