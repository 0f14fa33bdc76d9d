/*
 * Drives a focus (Z-drive) page for a microscope: it shows the drive position relative to a stored
 * focus limit, lets the user set or clear a focus limit and a lower (or home) limit, moves to
 * those limits while an arrow button is held, chooses coarse or fine handwheel steps and dips the
 * objective. BuildGUILayout must run first, because it loads the twelve icons, the localized texts
 * and the hardware references that every other method reads, and then subscribes to drive events.
 * UpdateData reads thresholds, position and step mode back from the drive. Hardware callbacks go
 * through InvokeSelf before they touch controls. The stand type, cached in _isEPStand, decides
 * which limit each arrow button targets and which icons it shows.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using JALTETOR.GUI.GalriNia;
using VelmeTro.Embedded;
using VelmeTro.Embedded.Hal;
using static VelmeTro.Embedded.HardwareModel;
using VelmeTro.QVGACompactGUI;
using VelmeTro.WinCE.HelperClasses;
using VelmeTro.WinCE.QVGACompactGUI;
using VelmeTro.WinCE.Interfaces.GUI;
using Assembly = System.Reflection.Assembly;

namespace JALTETOR.GUI.GalriNia.TabPage4
{
    /// <summary>
    /// The page receives IMainForm in its constructor and uses it only as the owner window of the
    /// error message boxes raised when a new limit is refused.
    /// </summary>
    public class TabPage4_SubControl1 : LASSubControlClass
    {
        #region local fields
        // the main form object
        private readonly IMainForm _theMainForm;

        /// <summary>
        /// Focus limit in drive steps, as last read from the drive or reported by its event; -1
        /// means no limit is set. ShowControlValue measures the displayed position from this value,
        /// and the arrow buttons move the drive to it.
        /// </summary>
        private int _iFocusThreshold = -1;
        /// <summary>
        /// Lower limit in drive steps, -1 when cleared; on stands where _isEPStand is true, the
        /// toolbar label presents this same value as the home position.
        /// </summary>
        private int _iLowerThreshold = -1;
        /// <summary>
        /// Upper limit, read only in UpdateThresholds and passed to the focus display; it stays -1
        /// when reading it from the drive throws a CommunicationException.
        /// </summary>
        private int _iUpperThreshold = -1;

        /// <summary>
        /// Last known step mode. When there is no drive it stays Coarse, which matches the Coarse
        /// button being checked in the designer.
        /// </summary>
        private StepMode _StepMode = StepMode.Coarse;

        /// <summary>
        /// Microns converter taken from the drive. While it is null, ShowControlValue leaves the
        /// position text alone and only moves the marker on the display.
        /// </summary>
        private MetricsConverter _mconv = null;
        /// <summary>
        /// Holds a message box only while that box is shown, so a second limit error cannot open
        /// another box on top of it.
        /// </summary>
        private BRAVOZAMessageBox _box = null;

        //hardware
        private EHALMicroscope _theMicroscope;
        /// <summary>
        /// _theZDrive and _theNosepiece stay null when the HAL has no microscope or its inner
        /// Microscope object is null; most methods check for this and then do nothing.
        /// </summary>
        private ZDrive _theZDrive;
        private Nosepiece _theNosepiece;
        /// <summary>
        /// True for EPIPHOT and DMRE stands. It inverts the position display, swaps the targets of
        /// the arrow buttons, names limit 1 as home and shows the dip button instead of the speed
        /// buttons.
        /// </summary>
        private bool _isEPStand = false;

        //localization
        private String _locLabelHandwheel = "";
        /// <summary>
        /// LoadLocalizedStrings fills all of these before SetLocalizedStrings copies them into
        /// controls, and both run again whenever the culture changes.
        /// </summary>
        private String _locLabelCurrentPos = "";
        private String _locLabelSetClearLimits = "";
        private String _locLabelSetClear = "";
        private String _locTextFocusPos = "";
        private String _locTextHomePos = "";
        private String _locTextLowLimitPos = "";
        private String _locButtonSet = "";
        private String _locButtonClear = "";
        private String _locButtonCoarse = "";
        private String _locButtonFine = "";
        /// <summary>
        /// Error texts used by SetLowerThreshold and SetFocusThreshold when a new limit would cross
        /// the other one; _locTextError is the box title for both.
        /// </summary>
        private String _locTextThresholdLower = "";
        private String _locTextThresholdFocus = "";
        private String _locTextError = "";

        #endregion

        #region constructor
        /// <summary>
        /// Only the designer setup and the old-style layout run here. Hardware, icons and texts are
        /// not touched until BuildGUILayout.
        /// </summary>
        public TabPage4_SubControl1(IMainForm theMainForm)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            //Due to location changes for new GUI, those things are in LASCmainForm.FormLoad not possible
            if (!CurrentStyleAssemblyName.IsNewStyle)
            {
                // For the old style, hard-coded positions replace the designer's. With the new
                // style, the designer values stay as they are.
                LimitsToolbar.Location = new System.Drawing.Point(16, 317);
                bravozaLargeIconButtonDown.Location = new System.Drawing.Point(253, 171);
                bravozaLargeIconButtonUp.Location = new System.Drawing.Point(253, 14);
                bravozaPanel1.Location = new System.Drawing.Point(13, 9);
                panelFocusDisplay.Location = new System.Drawing.Point(161, 5);
                HandwheelSpeedLabel.Location = new System.Drawing.Point(362, 9);
                HandwheelSpeedLabel.Size = new System.Drawing.Size(167, 28);
                SpeedCoarseButton.Location = new System.Drawing.Point(362, 45);
                SpeedFineButton.Location = new System.Drawing.Point(362, 108);
                bravozaSmallButtonDIP.Location = new System.Drawing.Point(362, 168);
                LimitsClearButton.Location = new System.Drawing.Point(362, 326);
                LimitsSetButton.Location = new System.Drawing.Point(194, 326);

                // Controls inside the rounded panel take the panel background so they blend with
                // it, and the 2-pixel-high panel1 takes the line colour.
                Color backColor = CurrentStyleAssemblyName.PanelBackColor;
                bravozaLargeIconButtonDown.BackColor = backColor;
                bravozaLargeIconButtonUp.BackColor = backColor;
                panelFocusDisplay.BackColor = backColor;

                CurrentPosLabel.BackColor = backColor;
                label4.BackColor = backColor;
                panel1.BackColor = CurrentStyleAssemblyName.LineBackColor;
            }

            // remember main form object
            _theMainForm = theMainForm;
        }
        #endregion

        #region build custom GUI

        /// <summary>build up the page, all data
        /// are set in the constructor</summary>
        public override void BuildGUILayout()
        {
            // Order matters here. Icons must be in the toolbar image list before
            // CreateConfigToolbar and SetMoveButtonsIcons pick indices from it. Strings must be
            // loaded before they are set on controls. The hardware mapping must come before every
            // step that reads _theZDrive or _isEPStand.
            LoadIcons();
            LoadLocalizedStrings();
            SetLocalizedStrings();
            InternalMapMicroscopeComponents();
            // The converter and the hardware subscriptions depend on the drive found in the
            // previous step and do nothing when it is null; only the culture-change subscription
            // is made in every case.
            SetMetricsConverter();
            SubscribeEventhandlers();
            SetPositionDisplayOptions();

            // add MIC-specific biospace components
            SetMicSpecificOptions();

            SetMoveButtonsIcons();
            CreateConfigToolbar();
            // Runs last, once the drive is known; see GetLMDInspMode.
            GetLMDInspMode();
        }

        /// <summary>update all the page data, e.g. on server reconnect</summary>
        public override void UpdateData()
        {
            // In demo mode no drive values are read, so every control keeps its current state.
            if (Global.DemoMode) return;

            // Thresholds are read first because UpdateThresholdButtons enables buttons from the
            // cached values and UpdateCurrentPosition measures the shown position from the focus
            // threshold.
            UpdateThresholds();
            UpdateThresholdButtons();
            UpdateCurrentPosition();
            UpdateStepMode();
        }
        #endregion

        #region local methods

        /// <summary> Load all Icons
        /// </summary>
        private void LoadIcons()
        {
            // Create an instance of the Assembly containing the Embedded User Interface for Biospace Show and Hide Methods
            Assembly lAssembly = Assembly.GetAssembly(typeof(BRAVOZA2TextLinesButton));
            // The twelve images are added in a fixed order that other methods index into: 0 focus,
            // 1 lower, 2 home, 3 upper, then the same four as selected at 4 to 7 and as disabled
            // at 8 to 11. A state icon is therefore the base index plus 4 or 8; for example, the
            // disabled lower-limit icon is 1 + 8 = 9.
            System.Drawing.Image lImageIcon = null;

            //Load Bitmaps for the Limit Toolbar 
            LimitsToolbar.ToolbarImageList.ImageSize = new System.Drawing.Size(CurrentStyleAssemblyName.IconSize, CurrentStyleAssemblyName.IconSize);
            // Resource names are built from the current style's assembly name, so the style
            // assembly needs all twelve files under exactly these names.
            lImageIcon = new Bitmap(lAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".LimitIcon_Focus.png"));
            LimitsToolbar.ToolbarImageList.Images.Add(lImageIcon);
            lImageIcon = new Bitmap(lAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".LimitIcon_Lower.png"));
            LimitsToolbar.ToolbarImageList.Images.Add(lImageIcon);
            lImageIcon = new Bitmap(lAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".LimitIcon_Home.png"));
            LimitsToolbar.ToolbarImageList.Images.Add(lImageIcon);
            lImageIcon = new Bitmap(lAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".LimitIcon_Upper.png"));
            LimitsToolbar.ToolbarImageList.Images.Add(lImageIcon);
            lImageIcon = new Bitmap(lAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".LimitIcon_Focus_selected.png"));
            LimitsToolbar.ToolbarImageList.Images.Add(lImageIcon);
            lImageIcon = new Bitmap(lAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".LimitIcon_Lower_selected.png"));
            LimitsToolbar.ToolbarImageList.Images.Add(lImageIcon);
            lImageIcon = new Bitmap(lAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".LimitIcon_Home_selected.png"));
            LimitsToolbar.ToolbarImageList.Images.Add(lImageIcon);
            lImageIcon = new Bitmap(lAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".LimitIcon_Upper_selected.png"));
            LimitsToolbar.ToolbarImageList.Images.Add(lImageIcon);
            lImageIcon = new Bitmap(lAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".LimitIcon_Focus_disabled.png"));
            LimitsToolbar.ToolbarImageList.Images.Add(lImageIcon);
            lImageIcon = new Bitmap(lAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".LimitIcon_Lower_disabled.png"));
            LimitsToolbar.ToolbarImageList.Images.Add(lImageIcon);
            lImageIcon = new Bitmap(lAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".LimitIcon_Home_disabled.png"));
            LimitsToolbar.ToolbarImageList.Images.Add(lImageIcon);
            lImageIcon = new Bitmap(lAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".LimitIcon_Upper_disabled.png"));
            LimitsToolbar.ToolbarImageList.Images.Add(lImageIcon);
        }

        /// <summary> Map the microscope components
        /// </summary>
        private void InternalMapMicroscopeComponents()
        {
            // The field is set only here, once per BuildGUILayout, from the global HAL.
            _theMicroscope = Global.theHAL.Microscope;

            if (_theMicroscope == null) return;
            if (_theMicroscope.Microscope == null) return;

            // The drive and nosepiece are taken only when the inner Microscope object exists,
            // because the stand-type test below reads it.
            _theZDrive = _theMicroscope.ZDrive;
            _theNosepiece = _theMicroscope.Nosepiece;

            // get the type of stand
            if ((_theMicroscope.Microscope.StandType == StandType.EPIPHOT) ||
                 (_theMicroscope.Microscope.StandType == StandType.DMRE))
            {
                // set the flag
                _isEPStand = true;
            }
        }

        /// <summary> Eventhandlers abonnieren
        /// </summary>
        private void SubscribeEventhandlers()
        {
            //culture changing event subscription
            ResourceManager.Instance.CultureChanged += new EventHandler(Instance_CultureChanged);


            // Hardware events are subscribed only outside demo mode and only with a drive present.
            // The culture subscription above is made in any case, so the texts still follow
            // language changes.
            if (Global.DemoMode) return;
            if (_theMicroscope == null) return;
            if (_theZDrive == null) return;

            // get the z-drive position and display it
            _theMicroscope.SubscribeZDriveEvent(new ControlChanged(ZDrive_PositionChanged));
            // Each call passes a new ControlChanged delegate to a handler below. The four Z-drive
            // handlers ignore events while the page is not Activated; the nosepiece and
            // inspection-mode handlers act at any time.
            _theMicroscope.SubscribeZDriveFocusThresholdEvent(new ControlChanged(ZDrive_FocusThresholdChanged));
            _theMicroscope.SubscribeZDriveLowerThresholdEvent(new ControlChanged(ZDrive_LowerThresholdChanged));
            _theMicroscope.SubscribeZDriveStepModeEvent(new ControlChanged(ZDrive_StepModeChanged));
            _theMicroscope.SubscribeNosepieceControlEvent(new ControlChanged(Nosepiece_Changed));
            _theMicroscope.SubscribeLMDInspModeChangedControlEvent(new ControlChanged(LMD_InspModeChanged));
        }

        /// <summary> If the scanmode (Inspection mode MINI) or the manual dissection mode (LMD Manual)
        /// is not set, we have to set it now!
        /// </summary>
        private void GetLMDInspMode()
        {
            // When the drive's GetLMDInspMode returns true, the decoder is put into LMD inspection
            // mode. On false nothing changes here, and later switches arrive through
            // LMD_InspModeChanged.
            if (_theZDrive == null) return;
            if (_theMicroscope == null) return;
            if (_theMicroscope.Microscope == null) return;

            if (_theZDrive.GetLMDInspMode())
            {
                // inspection mode is not set, we have to set it now!
                _theMicroscope.Microscope.SetDecoderLMDInspMode();
            }
        }

        /// <summary> Update localized strings
        /// </summary>
        private void SetLocalizedStrings()
        {
            // SelectedLimitLabel gets the bare set/clear prefix here; LimitsToolbar_Click appends
            // the name of the chosen limit to the same string.
            HandwheelSpeedLabel.Text = _locLabelHandwheel;
            CurrentPosLabel.Text = _locLabelCurrentPos;
            SelectedLimitLabel.Text = _locLabelSetClear;

            LimitsSetButton.Text = _locButtonSet;
            LimitsClearButton.Text = _locButtonClear;
            SpeedCoarseButton.Text = _locButtonCoarse;
            SpeedFineButton.Text = _locButtonFine;
        }

        /// <summary> Load localized strings
        /// </summary>
        private void LoadLocalizedStrings()
        {
            // Every lookup goes through the shared ResourceManager instance, so its current
            // culture decides the language of all fourteen strings.
            _locLabelHandwheel = ResourceManager.Instance.GetString("TabPage4_LabelHandwheel");
            _locLabelCurrentPos = ResourceManager.Instance.GetString("TabPage4_LabelCurPos");
            _locLabelSetClearLimits = ResourceManager.Instance.GetString("TabPage4_LabelSetClearLimits");
            _locLabelSetClear = ResourceManager.Instance.GetString("TabPage4_LabelSetClear");
            _locTextFocusPos = ResourceManager.Instance.GetString("TabPage4_TextFocusPos");
            _locTextHomePos = ResourceManager.Instance.GetString("TabPage4_TextHomePos");
            _locTextLowLimitPos = ResourceManager.Instance.GetString("TabPage4_LowLimitPos");
            _locButtonSet = ResourceManager.Instance.GetString("TabPage4_ButtonSet");
            _locButtonClear = ResourceManager.Instance.GetString("TabPage4_ButtonClear");
            _locButtonCoarse = ResourceManager.Instance.GetString("TabPage4_ButtonCoarse");
            _locButtonFine = ResourceManager.Instance.GetString("TabPage4_ButtonFine");
            _locTextThresholdLower = ResourceManager.Instance.GetString("TabPage4_ErrorLowerThreshold");
            _locTextThresholdFocus = ResourceManager.Instance.GetString("TabPage4_ErrorFocusThreshold");
            _locTextError = ResourceManager.Instance.GetString("General_Error");
        }

        /// <summary> (Re-)set the first two configuration toolbar buttons' icons according to the stand type
        /// </summary>
        private void CreateConfigToolbar()
        {
            // nX and nY are used only when the toolbar holds fewer than three items.
            int nX = 0;
            int nY = 0;

            // if EpiStand (EPIPHOT or DMRE)
            if (_isEPStand == true)
            {
                // use Focus and Home icons
                LimitsToolbar.Items[0].ImageIndex = 0;
                // Item 0 always shows the focus icon (0, selected 4). Item 1 shows home (2,
                // selected 6) on EP stands and lower (1, selected 5) elsewhere. All indices follow
                // the order built in LoadIcons.
                LimitsToolbar.Items[1].ImageIndex = 2;
                LimitsToolbar.Items[0].ImageIndexSelected = 4;
                LimitsToolbar.Items[1].ImageIndexSelected = 6;
            }
            else
            {
                // use Focus and Lower icons
                LimitsToolbar.Items[0].ImageIndex = 0;
                LimitsToolbar.Items[1].ImageIndex = 1;
                LimitsToolbar.Items[0].ImageIndexSelected = 4;
                LimitsToolbar.Items[1].ImageIndexSelected = 5;
            }

            // relocate the controls in case only two toolbar buttons are represented
            if (LimitsToolbar.Items.Count < 3)
            {
                // The toolbar keeps its own X and Y, and the label is placed 7 pixels right of the
                // toolbar's left edge; for example, the old-style toolbar X of 16 puts the label
                // at X 23.
                nX = LimitsToolbar.Location.X;
                nY = LimitsToolbar.Location.Y;

                // reposition the toolbar and the config label
                LimitsToolbar.Location = new System.Drawing.Point(nX, nY);
                SelectedLimitLabel.Location = new Point(nX + 7, SelectedLimitLabel.Location.Y);
            }
        }

        /// <summary> Move buttons' icons
        /// </summary>
        private void SetMoveButtonsIcons()
        {
            // The arrow buttons share the toolbar's image list, so their normal, selected and
            // disabled indices follow the base, +4, +8 pattern from LoadIcons: focus 0/4/8, lower
            // 1/5/9, home 2/6/10.
            if (_isEPStand == false)
            {
                // Move Up button must move PHL down -> downwards arrow
                bravozaLargeIconButtonUp.ImageList = LimitsToolbar.ToolbarImageList;
                bravozaLargeIconButtonUp.ImageIndex = 0;
                bravozaLargeIconButtonUp.ImageIndexSelected = 4;
                bravozaLargeIconButtonUp.ImageIndexDisabled = 8;

                // Move Down button must move to the PHL -> upwards arrow
                bravozaLargeIconButtonDown.ImageList = LimitsToolbar.ToolbarImageList;
                bravozaLargeIconButtonDown.ImageIndex = 1;
                bravozaLargeIconButtonDown.ImageIndexSelected = 5;
                bravozaLargeIconButtonDown.ImageIndexDisabled = 9;
            }
            else
            {
                // Move Up button must move to Home Position (to Z-Origin) -> home icon
                bravozaLargeIconButtonUp.ImageList = LimitsToolbar.ToolbarImageList;
                // On EP stands Up shows home and Down shows focus. This matches UpButton_MouseDown
                // and DownButton_MouseDown, which send Up to the lower (home) threshold and Down
                // to the focus threshold.
                bravozaLargeIconButtonUp.ImageIndex = 2;
                bravozaLargeIconButtonUp.ImageIndexSelected = 6;
                bravozaLargeIconButtonUp.ImageIndexDisabled = 10;

                // Move Down button must move to PFL -> downwards arrow
                bravozaLargeIconButtonDown.ImageList = LimitsToolbar.ToolbarImageList;
                bravozaLargeIconButtonDown.ImageIndex = 0;
                bravozaLargeIconButtonDown.ImageIndexSelected = 4;
                bravozaLargeIconButtonDown.ImageIndexDisabled = 8;
            }
        }

        /// <summary> Set optional settings according to the microscope type
        /// </summary>
        private void SetMicSpecificOptions()
        {
            // EP stands get the dip button and lose the handwheel speed controls. Other stands
            // keep the designer state: dip hidden and speed controls visible.
            if (_isEPStand)
            {
                bravozaSmallButtonDIP.Visible = true;
                HandwheelSpeedLabel.Visible = false;
                SpeedCoarseButton.Visible = false;
                SpeedFineButton.Visible = false;
            }
        }

        /// <summary> Update current position
        ///</summary>
        private void UpdateCurrentPosition()
        {
            // A CommunicationException while reading the position is logged, and the text and
            // marker keep their last values.
            try
            {
                // get the z-drive position and display it
                if (_theZDrive != null)
                {
                    Int32 nVal = _theZDrive.Current;
                    ShowControlValue(nVal);
                }
            }
            catch (VelmeTro.Embedded.CommunicationException ce)
            {
                Global.Log.WriteLine(ce, "catch CommunicationException");
            }
        }

        /// <summary> Update Focus/Lower Threshold
        /// </summary>
        private void UpdateThresholds()
        {
            if (_theMicroscope == null) return;
            if (_theZDrive == null) return;

            try
            {
                // Thresholds are read only for the two PlanApo motorization types. For other
                // drives the fields keep their previous values, which start at -1.
                if ((_theZDrive.Motorization == MotorizationType.PlanApoZDrive) ||
                    (_theZDrive.Motorization == MotorizationType.PlanApoZDrive_OneLines))
                {
                    _iFocusThreshold = _theZDrive.FocusThreshold;
                    _iLowerThreshold = _theZDrive.LowerThreshold;
                    // The field is reset before the read, so a drive that throws on UpperThreshold
                    // leaves -1 rather than an older value. The inner catch lets the focus and
                    // lower values still reach the display.
                    _iUpperThreshold = -1;
                    try
                    {
                        // only certain dev. supported this - that's why:
                        _iUpperThreshold = _theZDrive.UpperThreshold;
                    }
                    catch (VelmeTro.Embedded.CommunicationException ce)
                    {
                        Global.Log.WriteLine(ce, "catch CommunicationException");
                    }

                    panelFocusDisplay.ZThresholdFocus = _iFocusThreshold;
                    panelFocusDisplay.ZThresholdLower = _iLowerThreshold;
                    panelFocusDisplay.ZThresholdUpper = _iUpperThreshold;
                }
            }
            catch (VelmeTro.Embedded.CommunicationException ce)
            {
                Global.Log.WriteLine(ce, "catch CommunicationException");
            }
        }

        /// <summary> Update Stepmode
        /// </summary>
        private void UpdateStepMode()
        {
            try
            {
                // Without a drive, the cached _StepMode is shown; it is Coarse at start.
                if ((_theMicroscope != null) && (_theZDrive != null))
                {
                    _StepMode = _theZDrive.Stepmode;
                }

                ShowStepMode(_StepMode);
            }
            catch (VelmeTro.Embedded.CommunicationException ce)
            {
                Global.Log.WriteLine(ce, "catch CommunicationException");
            }
        }

        /// <summary> Update threshold buttons & icons on display widget
        /// </summary>
        private void UpdateThresholdButtons()
        {
            // A drive is required, but this method reads only the cached thresholds, so callers
            // must update those first.
            if (_theZDrive == null) return;

            // set state of the buttons according to the stand type
            if (_isEPStand)
            {
                // An arrow button is enabled only when its target limit is set (> -1). On EP
                // stands Down goes to the focus limit and Up to the lower/home limit; other stands
                // swap this, matching the move handlers.
                if (_iFocusThreshold > -1)
                {
                    bravozaLargeIconButtonDown.Enabled = true;
                }
                else
                {
                    bravozaLargeIconButtonDown.Enabled = false;
                }

                if (_iLowerThreshold > -1)
                {
                    bravozaLargeIconButtonUp.Enabled = true;
                }
                else
                {
                    bravozaLargeIconButtonUp.Enabled = false;
                }
            }
            else
            {
                if (_iFocusThreshold > -1)
                {
                    bravozaLargeIconButtonUp.Enabled = true;
                }
                else
                {
                    bravozaLargeIconButtonUp.Enabled = false;
                }

                if (_iLowerThreshold > -1)
                {
                    bravozaLargeIconButtonDown.Enabled = true;
                }
                else
                {
                    bravozaLargeIconButtonDown.Enabled = false;
                }
            }

            // draw Focus/Lower before Home!
            panelFocusDisplay.ZThresholdFocus = _iFocusThreshold;
            panelFocusDisplay.ZThresholdLower = _iLowerThreshold;

            // show the limit icons
            if (_isEPStand)
            {
                // Each marker index has one value for a set limit and another for -1. The two
                // stand types differ only in the lower marker: 2 or 5 on EP stands, 1 or 4
                // elsewhere.
                if (_iFocusThreshold > -1)
                {
                    panelFocusDisplay.UpMicroIconIndex = 0;     // pfl button
                }
                else
                {
                    panelFocusDisplay.UpMicroIconIndex = 3;
                }

                if (_iLowerThreshold > -1)
                {
                    panelFocusDisplay.LowMicroIconIndex = 2;    // phl-zorigin button
                }
                else
                {
                    panelFocusDisplay.LowMicroIconIndex = 5;
                }
            }
            else
            {
                if (_iFocusThreshold > -1)
                {
                    panelFocusDisplay.UpMicroIconIndex = 0;
                }
                else
                {
                    panelFocusDisplay.UpMicroIconIndex = 3;
                }

                if (_iLowerThreshold > -1)
                {
                    panelFocusDisplay.LowMicroIconIndex = 1;
                }
                else
                {
                    panelFocusDisplay.LowMicroIconIndex = 4;
                }
            }

            // Refresh repaints the display at once, so the new thresholds and markers appear
            // together.
            panelFocusDisplay.Refresh();
        }

        /// <summary> get zdrive's metric converter
        /// </summary>
        private void SetMetricsConverter()
        {
            // The microns converter found here lets ShowControlValue turn drive steps into µm. A
            // missing drive or a CommunicationException leaves _mconv null, and positions then
            // appear only as the display marker.
            try
            {
                if (_theMicroscope == null) return;
                if (_theZDrive == null) return;

                _mconv = _theZDrive.Converters.Find(Metrics.Microns);
            }
            catch (VelmeTro.Embedded.CommunicationException ce)
            {
                Global.Log.WriteLine(ce, "catch CommunicationException");
            }
        }

        /// <summary> set options for the position display
        /// </summary>
        private void SetPositionDisplayOptions()
        {
            try
            {
                if (_theZDrive != null)
                {
                    // The display range comes from the drive's Min and Max and is set only during
                    // BuildGUILayout.
                    panelFocusDisplay.ZMax = _theZDrive.Max;
                    panelFocusDisplay.ZMin = _theZDrive.Min;

                    // EPI needs inverted position display!
                    if (_isEPStand)
                    {
                        panelFocusDisplay.DrawPosInvers = true;
                    }
                    else
                    {
                        panelFocusDisplay.DrawPosInvers = false;
                    }

                    // Position drawing is switched on only here, after the range is known; the
                    // designer leaves it off.
                    panelFocusDisplay.DrawCurrentPos = true;
                }
            }
            catch (VelmeTro.Embedded.CommunicationException ce)
            {
                Global.Log.WriteLine(ce, "catch CommunicationException");
            }
        }

        /// <summary> check if limit buttons enabled
        /// </summary>
        /// <returns>true if enabled, false if not</returns>
        private bool LimitButtonsEnabled()
        {
            // EnableLimitButtons switches both buttons together, so their state works as the flag
            // that a limit is currently selected in the toolbar.
            if ((LimitsSetButton.Enabled == true) && (LimitsClearButton.Enabled == true))
            {
                // a limit is selected for changing
                return true;
            }

            return false;
        }

        /// <summary> enable/disable limit buttons
        /// </summary>
        /// <param name="bState">true to enable, false to disable</param>
        private void EnableLimitButtons(bool bState)
        {
            LimitsSetButton.Enabled = bState;
            LimitsClearButton.Enabled = bState;
        }

        /// <summary> uncheck limits toolbar
        /// </summary>
        private void UncheckLimitSelection()
        {
            // -1 leaves no toolbar button selected, which is also the designer's starting value.
            LimitsToolbar.SelectedButtonIndex = -1;
        }

        /// <summary> restore the set/clear limits button
        /// </summary>
        private void ResetAdjustLimitButtons()
        {
            // Called after each set or clear, so the next change needs a fresh selection in the
            // toolbar.
            UncheckLimitSelection();
            EnableLimitButtons(false);
            SelectedLimitLabel.Text = _locLabelSetClearLimits;
        }

        /// <summary> set focus threshold
        /// </summary>
        private void SetFocusThreshold()
        {
            // The new limit is the drive's present position, so the user first moves to the wanted
            // height and then presses Set.
            if (_theMicroscope == null) return;
            if (_theZDrive == null) return;

            try
            {
                if ((_theZDrive.Motorization == MotorizationType.PlanApoZDrive) ||
                    (_theZDrive.Motorization == MotorizationType.PlanApoZDrive_OneLines))
                {
                    // The overlap check reads LowerThreshold from the drive, not from the cached
                    // field. With a lower limit of 2000, a current position of 1800 or 2000 raises
                    // the error box and changes nothing, while 2500 is stored as the focus limit.
                    Int32 nVal = _theZDrive.Current;

                    // limits cannot overlap!
                    // so, FocusThreshold must be greater than LowerThreshold
                    if ((_theZDrive.LowerThreshold != -1) && (nVal <= _theZDrive.LowerThreshold))
                    {
                        // _box is non-null only while ShowDialog runs, because it is disposed and
                        // cleared right after.
                        if (_box == null)
                        {
                            _box = new BRAVOZAMessageBox(BRAVOZAMessageBox.eMessageboxType.Standard, _theMainForm.theForm, false);
                            _box.ShowDialog(_locTextError, _locTextThresholdFocus);
                            _box.Dispose();
                            _box = null;
                        }
                    }
                    else
                    {
                        // fine!
                        _theZDrive.FocusThreshold = nVal;
                    }
                }
            }
            catch (VelmeTro.Embedded.CommunicationException ce)
            {
                Global.Log.WriteLine(ce, "catch CommunicationException");
            }
        }

        /// <summary> set lower threshold
        /// </summary>
        private void SetLowerThreshold()
        {
            try
            {
                if ((_theMicroscope != null) && (_theZDrive != null))
                {
                    if ((_theZDrive.Motorization == MotorizationType.PlanApoZDrive) ||
                        (_theZDrive.Motorization == MotorizationType.PlanApoZDrive_OneLines))
                    {
                        // This mirrors SetFocusThreshold. With a focus limit of 3000, a current
                        // position of 3000 or more is refused and 2999 is accepted; a focus limit
                        // of -1 accepts any position.
                        Int32 nVal = _theZDrive.Current;

                        // limits cannot overlap!
                        // so, LowerThreshold must be smaller than FocusThreshold
                        if ((_theZDrive.FocusThreshold != -1) && (nVal >= _theZDrive.FocusThreshold))
                        {
                            if (_box == null)
                            {
                                _box = new BRAVOZAMessageBox(BRAVOZAMessageBox.eMessageboxType.Standard, _theMainForm.theForm, false);
                                _box.ShowDialog(_locTextError, _locTextThresholdLower);
                                _box.Dispose();
                                _box = null;

                            }
                        }
                        else
                        {
                            // fine!
                            _theZDrive.LowerThreshold = nVal;
                        }
                    }
                }
            }
            catch (VelmeTro.Embedded.CommunicationException ce)
            {
                Global.Log.WriteLine(ce, "catch CommunicationException");
            }
        }

        /// <summary> clear focus threshold
        /// </summary>
        private void ClearFocusThreshold()
        {
            try
            {
                if ((_theMicroscope != null) && (_theZDrive != null))
                {
                    if ((_theZDrive.Motorization == MotorizationType.PlanApoZDrive) ||
                        (_theZDrive.Motorization == MotorizationType.PlanApoZDrive_OneLines))
                    {
                        // -1 is the "no limit" value that the rest of the page tests with > -1;
                        // the caller's UpdateData then reads it back from the drive.
                        _theZDrive.FocusThreshold = -1;
                    }
                }
            }
            catch (VelmeTro.Embedded.CommunicationException ce)
            {
                Global.Log.WriteLine(ce, "catch CommunicationException");
            }
        }

        /// <summary> clear lower threshold
        /// </summary>
        private void ClearLowerThreshold()
        {
            try
            {
                if ((_theMicroscope != null) && (_theZDrive != null))
                {
                    if ((_theZDrive.Motorization == MotorizationType.PlanApoZDrive) ||
                        (_theZDrive.Motorization == MotorizationType.PlanApoZDrive_OneLines))
                    {
                        _theZDrive.LowerThreshold = -1;
                    }
                }
            }
            catch (VelmeTro.Embedded.CommunicationException ce)
            {
                Global.Log.WriteLine(ce, "catch CommunicationException");
            }
        }

        /// <summary> calculate and update FocusThreshold related position on the control
        /// </summary>
        /// <param name="iAbsPosition">current absolute position of the zdrive in steps</param>
        /// <returns></returns>
        private int CalcRelativePosition(int iAbsPosition)
        {
            // Example: an absolute position of 5000 with a focus limit of 3200 gives 1800, so the
            // focus position itself reads as 0. Without a focus limit (-1), 5000 is returned
            // unchanged.
            if (_iFocusThreshold > -1)
            {
                return iAbsPosition - _iFocusThreshold;
            }
            else
            {
                return iAbsPosition;
            }
        }

        /// <summary>calculate the relative position towards 
        /// the zdrive Focus position and
        /// show the current position in the GUI</summary>
        private void ShowControlValue(int iAbsPosition)
        {
            string sText = "";

            try
            {
                // adjust position with steps relative to FocusThreshold
                int iRelPosition = CalcRelativePosition(iAbsPosition);

                if (_mconv != null)
                {
                    // Values strictly between -1000 and 1000 µm are shown as whole µm, and all
                    // others in mm with three decimals. For example, 850.4 gives 850 µm, 1234.5678
                    // gives 1.235 mm, and exactly -1000 gives -1.000 mm. The decimal separator
                    // follows the current culture.
                    double dValue = _mconv.ToMetrics(iRelPosition);

                    // adapt text to distance
                    if ((dValue > -1000) && (dValue < 1000))
                    {
                        sText = dValue.ToString(@"f0") + " µm";
                    }
                    else
                    {
                        sText = (dValue / 1000).ToString(@"f3") + " mm";
                    }

                    label4.Text = sText;
                }

                // draw FocusPos Icon
                panelFocusDisplay.ShowFocusPos(iAbsPosition);

            }
            catch (Exception ex)
            {
                string sMessage = ex.Message;
            }
        }

        /// <summary> adjust stepmode & display accordingly
        /// </summary>
        /// <param name="mode">the zdrive's mode to display</param>
        private void ShowStepMode(StepMode mode)
        {
            // Only Coarse and Fine change the buttons; any other value leaves both as they were.
            switch (mode)
            {
                case StepMode.Coarse:
                    SpeedCoarseButton.Checked = true;
                    SpeedFineButton.Checked = false;
                    break;

                case StepMode.Fine:
                    SpeedCoarseButton.Checked = false;
                    SpeedFineButton.Checked = true;
                    break;
            }
        }

        /// <summary> set zdrive's stepmode
        /// </summary>
        /// <param name="mode">step mode to set</param>
        private void SetStepMode(StepMode mode)
        {
            try
            {
                if ((_theMicroscope != null) && (_theZDrive != null))
                {
                    _theZDrive.Stepmode = mode;
                }
            }
            catch (VelmeTro.Embedded.CommunicationException ce)
            {
                Global.Log.WriteLine(ce, "catch CommunicationException");
            }
        }

        /// <summary> toggle dip objective
        /// </summary>
        private void DipObjective()
        {
            try
            {
                if ((_theNosepiece != null) && (_theZDrive != null))
                {
                    // Dip is sent only for PlanApoZDrive, not for PlanApoZDrive_OneLines, whereas
                    // the threshold methods accept both types.
                    if (_theZDrive.Motorization == MotorizationType.PlanApoZDrive)
                    {
                        _theNosepiece.Dip();
                    }
                }
            }
            catch (VelmeTro.Embedded.CommunicationException ce)
            {
                Global.Log.WriteLine(ce, "catch CommunicationException");
            }
        }

        /// <summary> move to position
        /// </summary>
        /// <param name="iPosition">absolute position to move to</param>
        private void MoveZDriveAsyncTo(int iPosition)
        {
            try
            {
                if (_theZDrive != null)
                {
                    // The call starts a move and returns. The arrow buttons' MouseUp calls
                    // StopAsyncMovement, so releasing the button stops the drive.
                    _theZDrive.MoveToAsync(iPosition);
                }
            }
            catch (VelmeTro.Embedded.CommunicationException ce)
            {
                Global.Log.WriteLine(ce, "catch CommunicationException");
            }
        }

        /// <summary> stop moving
        /// </summary>
        private void StopAsyncMovement()
        {
            try
            {
                if (_theZDrive != null)
                {
                    _theZDrive.StopMoving();
                }
            }
            catch (VelmeTro.Embedded.CommunicationException ce)
            {
                Global.Log.WriteLine(ce, "catch CommunicationException");
            }
        }

        /// <summary>
        /// Instance_CultureChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Instance_CultureChanged(object sender, EventArgs e)
        {
            // Strings are reloaded and pushed into the controls. SelectedLimitLabel goes back to
            // the bare prefix even when a limit is selected.
            LoadLocalizedStrings();
            SetLocalizedStrings();
        }
        #endregion

        #region connection eventhandling
        /// <summary>
        /// ZDrive_PositionChanged
        /// </summary>
        /// <param name="theUnit"></param>
        /// <param name="iValue"></param>
        private void ZDrive_PositionChanged(Unit theUnit, Int32 iValue)
        {
            // Events come from the hardware layer and may arrive on another thread. InvokeSelf is
            // given this handler and its arguments, and when it returns true this call ends, so
            // the controls are changed only by the dispatched call.
            if (Activated == false) return;

            // aus anderem Thread mit Hauptthread kommunizieren
            if (InvokeSelf(new ControlChanged(ZDrive_PositionChanged),
                new Object[] { theUnit, iValue })) return;

            ShowControlValue(iValue);
        }

        /// <summary>
        /// ZDrive_FocusThresholdChanged
        /// </summary>
        /// <param name="theUnit"></param>
        /// <param name="iValue"></param>
        private void ZDrive_FocusThresholdChanged(Unit theUnit, Int32 iValue)
        {
            if (Activated == false) return;

            // aus anderem Thread mit Hauptthread kommunizieren
            if (InvokeSelf(new ControlChanged(ZDrive_FocusThresholdChanged),
                new Object[] { theUnit, iValue })) return;

            // The cached value is updated before the buttons and the position text because both
            // read it; a new focus limit also shifts the relative position shown.
            _iFocusThreshold = iValue;
            UpdateThresholdButtons();
            UpdateCurrentPosition();
        }

        /// <summary>
        /// ZDrive_LowerThresholdChanged
        /// </summary>
        /// <param name="theUnit"></param>
        /// <param name="iValue"></param>
        private void ZDrive_LowerThresholdChanged(Unit theUnit, Int32 iValue)
        {
            if (Activated == false) return;

            // aus anderem Thread mit Hauptthread kommunizieren
            if (InvokeSelf(new ControlChanged(ZDrive_LowerThresholdChanged),
                new Object[] { theUnit, iValue })) return;

            // The lower limit changes which arrow button is enabled and which lower marker is
            // drawn, so both are refreshed from the new cached value.
            _iLowerThreshold = iValue;
            UpdateThresholdButtons();
            UpdateCurrentPosition();
        }

        /// <summary>
        /// ZDrive_StepModeChanged
        /// </summary>
        /// <param name="theUnit"></param>
        /// <param name="iValue"></param>
        private void ZDrive_StepModeChanged(Unit theUnit, Int32 iValue)
        {
            if (Activated == false) return;

            // aus anderem Thread mit Hauptthread kommunizieren
            if (InvokeSelf(new ControlChanged(ZDrive_StepModeChanged),
                new Object[] { theUnit, iValue })) return;

            // The raw event value is cast to StepMode; only Coarse and Fine change the buttons.
            ShowStepMode((StepMode)iValue);
        }

        /// <summary>
        /// Nosepiece_Changed
        /// </summary>
        /// <param name="theUnit"></param>
        /// <param name="iValue"></param>
        private void Nosepiece_Changed(Unit theUnit, Int32 iValue)
        {
            // aus anderem Thread mit Hauptthread kommunizieren
            if (InvokeSelf(new ControlChanged(Nosepiece_Changed),
                new Object[] { theUnit, iValue })) return;

            // Like LMD_InspModeChanged, this runs while the page is hidden: the focus hand wheel's
            // speeds follow the step size of the objective now in the light path.
            if (_theMicroscope == null) return;
            if (_theMicroscope.Microscope == null) return;

            _theMicroscope.Microscope.SetDecoder(71);
        }

        /// <summary>
        /// LMD_InspModeChanged
        /// </summary>
        /// <param name="theUnit"></param>
        /// <param name="mode"></param>
        private void LMD_InspModeChanged(Unit theUnit, Int32 mode)
        {
            // aus anderem Thread mit Hauptthread kommunizieren
            if (InvokeSelf(new ControlChanged(LMD_InspModeChanged),
                new Object[] { theUnit, mode })) return;

            // Unlike the Z-drive handlers, there is no Activated check, so the decoder follows the
            // mode even while this page is hidden.
            if (_theMicroscope == null) return;
            if (_theMicroscope.Microscope == null) return;

            // Any value other than 1 takes the else branch, including values outside the expected
            // set.
            if (mode == 1)
            {
                _theMicroscope.Microscope.SetDecoderLMDInspMode();
            }
            else
            {
                _theMicroscope.Microscope.DisableLMDInspMode(); //a value of 71 means all LMD keys are disabled on the ShuntBox
                _theMicroscope.Microscope.SetDecoder(71);
            }
        }
        #endregion

        #region event handling

        /// <summary>
        /// Clicks toggle between choosing a limit and cancelling. With Set and Clear off, a
        /// selected item 0 or 1 names that limit in the label and turns them on. With them on, any
        /// click clears the selection and turns them off.
        /// </summary>
        private void LimitsToolbar_Click(object sender, EventArgs e)
        {
            // toggle button
            if (LimitButtonsEnabled() == false)
            {
                switch (LimitsToolbar.SelectedButtonIndex)
                {
                    case 0:
                        SelectedLimitLabel.Text = _locLabelSetClear + _locTextFocusPos;
                        break;

                    case 1:
                        if (_isEPStand)
                        {
                            SelectedLimitLabel.Text = _locLabelSetClear + _locTextHomePos;
                        }
                        else
                        {
                            SelectedLimitLabel.Text = _locLabelSetClear + _locTextLowLimitPos;
                        }
                        break;

                    // With no valid selection (for example -1), the method returns without
                    // enabling the set and clear buttons.
                    default:
                        return;
                }

                EnableLimitButtons(true);
            }
            else
            {
                SelectedLimitLabel.Text = _locLabelSetClear;
                UncheckLimitSelection();
                EnableLimitButtons(false);
            }
        }

        /// <summary>
        /// The buttons change at once and the drive is written afterwards. A CommunicationException
        /// is only logged, and the next UpdateData shows the drive's real mode again.
        /// </summary>
        private void SpeedCoarseButton_Click(object sender, EventArgs e)
        {
            ShowStepMode(StepMode.Coarse);
            SetStepMode(StepMode.Coarse);
        }

        private void SpeedFineButton_Click(object sender, EventArgs e)
        {
            ShowStepMode(StepMode.Fine);
            SetStepMode(StepMode.Fine);
        }

        /// <summary>
        /// This acts on MouseUp and only while a limit is selected: index 0 sets the focus limit
        /// and any other index the lower/home limit. UpdateData then reads the drive again, so the
        /// display and arrow buttons show the stored result, including a refused value.
        /// </summary>
        private void LimitsSetButton_MouseUp(object sender, MouseEventArgs e)
        {
            if (LimitButtonsEnabled() == true)
            {
                if (LimitsToolbar.SelectedButtonIndex == 0)
                {
                    SetFocusThreshold();
                }
                else
                {
                    SetLowerThreshold();
                }

                ResetAdjustLimitButtons();
                UpdateData();
            }
        }

        /// <summary>
        /// Same flow as Set: index 0 clears the focus limit and any other index the lower/home
        /// limit, then the page is reset and reread.
        /// </summary>
        private void LimitsClearButton_MouseUp(object sender, MouseEventArgs e)
        {
            if (LimitButtonsEnabled() == true)
            {
                if (LimitsToolbar.SelectedButtonIndex == 0)
                {
                    ClearFocusThreshold();
                }
                else
                {
                    ClearLowerThreshold();
                }

                ResetAdjustLimitButtons();
                UpdateData();
            }
        }

        /// <summary>
        /// Pressing starts an asynchronous move to a cached threshold: on EP stands Up goes to the
        /// lower/home limit, elsewhere to the focus limit. UpdateThresholdButtons disables this
        /// button while that limit is -1.
        /// </summary>
        private void UpButton_MouseDown(object sender, MouseEventArgs e)
        {
            if (_isEPStand)
            {
                MoveZDriveAsyncTo(_iLowerThreshold);
            }
            else
            {
                MoveZDriveAsyncTo(_iFocusThreshold);
            }
        }

        /// <summary>
        /// Releasing stops the move wherever the drive is at that moment.
        /// </summary>
        private void UpButton_MouseUp(object sender, MouseEventArgs e)
        {
            StopAsyncMovement();
        }

        /// <summary>
        /// Mirror of Up: the focus limit on EP stands, the lower limit elsewhere.
        /// </summary>
        private void DownButton_MouseDown(object sender, MouseEventArgs e)
        {
            if (_isEPStand)
            {
                MoveZDriveAsyncTo(_iFocusThreshold);
            }
            else
            {
                MoveZDriveAsyncTo(_iLowerThreshold);
            }
        }

        private void DownButton_MouseUp(object sender, MouseEventArgs e)
        {
            StopAsyncMovement();
        }

        /// <summary>
        /// The dip button is visible only on EP stands, as set by SetMicSpecificOptions.
        /// </summary>
        private void DIPButton_Click(object sender, EventArgs e)
        {
            DipObjective();
        }
        #endregion

        #region Designer generated code
        /// <summary>
        /// Disposed in Dispose when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// label4 shows the formatted position from ShowControlValue and starts with the designer
        /// text 0 mm.
        /// </summary>
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label CurrentPosLabel;
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// Set and Clear start disabled and act on MouseUp; LimitsToolbar_Click enables both
        /// together once a limit is picked.
        /// </summary>
        private BRAVOZASmallButton LimitsClearButton;
        private BRAVOZASmallButton LimitsSetButton;
        /// <summary>
        /// Fine and Coarse are check buttons, with Coarse checked at start; ShowStepMode keeps only
        /// one of them checked for Coarse or Fine.
        /// </summary>
        private BRAVOZASmallButton SpeedFineButton;
        private BRAVOZASmallButton SpeedCoarseButton;
        private System.Windows.Forms.Label HandwheelSpeedLabel;
        private System.Windows.Forms.Label SelectedLimitLabel;
        /// <summary>
        /// Its Z range, thresholds and marker indices start at -1 and DrawCurrentPos starts off;
        /// SetPositionDisplayOptions and UpdateThresholds fill them in.
        /// </summary>
        private LMSFocusDisplay panelFocusDisplay;

        /// <summary>
        /// The designer gives it two buttons and SelectedButtonIndex -1. CreateConfigToolbar
        /// assigns the icons, and LimitsToolbar_Click handles its clicks.
        /// </summary>
        private BRAVOZAHorizontalToolbar LimitsToolbar;
        /// <summary>
        /// Both arrow buttons are wired with MouseDown to start a move and MouseUp to stop it, so
        /// they work as hold-to-move controls.
        /// </summary>
        private BRAVOZAMiniButton bravozaLargeIconButtonUp;
        private BRAVOZAMiniButton bravozaLargeIconButtonDown;
        /// <summary>
        /// Hidden by the designer and shown by SetMicSpecificOptions on EP stands.
        /// </summary>
        private BRAVOZASmallButton bravozaSmallButtonDIP;
        /// <summary>
        /// Holds the position labels, the focus display and both arrow buttons; the old-style
        /// branch in the constructor moves it.
        /// </summary>
        private BRAVOZAPanel bravozaPanel1;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the components container is released here; base.Dispose then handles the child
            // controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label4 = new System.Windows.Forms.Label();
            this.CurrentPosLabel = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.LimitsClearButton = new BRAVOZASmallButton();
            this.LimitsSetButton = new BRAVOZASmallButton();
            this.SpeedFineButton = new BRAVOZASmallButton();
            this.SpeedCoarseButton = new BRAVOZASmallButton();
            this.HandwheelSpeedLabel = new System.Windows.Forms.Label();
            this.SelectedLimitLabel = new System.Windows.Forms.Label();
            this.panelFocusDisplay = new LMSFocusDisplay();
            this.LimitsToolbar = new BRAVOZAHorizontalToolbar();
            this.bravozaLargeIconButtonUp = new BRAVOZAMiniButton(true);
            this.bravozaLargeIconButtonDown = new BRAVOZAMiniButton(true);
            this.bravozaSmallButtonDIP = new BRAVOZASmallButton();
            this.bravozaPanel1 = new BRAVOZAPanel();
            this.bravozaPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label4
            // 
            this.label4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(216)))), ((int)(((byte)(216)))));
            this.label4.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.label4.Location = new System.Drawing.Point(20, 164);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(130, 31);
            this.label4.Text = "0 mm";
            this.label4.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // CurrentPosLabel
            // 
            this.CurrentPosLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(216)))), ((int)(((byte)(216)))));
            this.CurrentPosLabel.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.CurrentPosLabel.Location = new System.Drawing.Point(20, 102);
            this.CurrentPosLabel.Name = "CurrentPosLabel";
            this.CurrentPosLabel.Size = new System.Drawing.Size(130, 62);
            this.CurrentPosLabel.Text = "Current Position:";
            this.CurrentPosLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Black;
            this.panel1.Location = new System.Drawing.Point(11, 282);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(518, 2);
            // 
            // LimitsClearButton
            // 
            this.LimitsClearButton.AutoCheck = true;
            this.LimitsClearButton.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            this.LimitsClearButton.BlackSelectedBackground = false;
            this.LimitsClearButton.Blinking = false;
            this.LimitsClearButton.ButtonType = VelmeTro.WinCE.QVGACompactGUI.ButtonType.PushButton;
            this.LimitsClearButton.Checked = false;
            this.LimitsClearButton.Enabled = false;
            this.LimitsClearButton.iLeftImageIndex = -1;
            this.LimitsClearButton.ImageIndex = -1;
            this.LimitsClearButton.ImageIndexDisabled = -1;
            this.LimitsClearButton.ImageIndexSelected = -1;
            this.LimitsClearButton.ImageList = null;
            this.LimitsClearButton.iRightImageIndex = -1;
            this.LimitsClearButton.Location = new System.Drawing.Point(363, 334);
            this.LimitsClearButton.Name = "LimitsClearButton";
            this.LimitsClearButton.Size = new System.Drawing.Size(169, 44);
            this.LimitsClearButton.TabIndex = 13;
            this.LimitsClearButton.Text = "Clear";
            this.LimitsClearButton.MouseUp += new System.Windows.Forms.MouseEventHandler(this.LimitsClearButton_MouseUp);
            // 
            // LimitsSetButton
            // 
            this.LimitsSetButton.AutoCheck = true;
            this.LimitsSetButton.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            this.LimitsSetButton.BlackSelectedBackground = false;
            this.LimitsSetButton.Blinking = false;
            this.LimitsSetButton.ButtonType = VelmeTro.WinCE.QVGACompactGUI.ButtonType.PushButton;
            this.LimitsSetButton.Checked = false;
            this.LimitsSetButton.Enabled = false;
            this.LimitsSetButton.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.LimitsSetButton.iLeftImageIndex = -1;
            this.LimitsSetButton.ImageIndex = -1;
            this.LimitsSetButton.ImageIndexDisabled = -1;
            this.LimitsSetButton.ImageIndexSelected = -1;
            this.LimitsSetButton.ImageList = null;
            this.LimitsSetButton.iRightImageIndex = -1;
            this.LimitsSetButton.Location = new System.Drawing.Point(189, 334);
            this.LimitsSetButton.Name = "LimitsSetButton";
            this.LimitsSetButton.Size = new System.Drawing.Size(169, 44);
            this.LimitsSetButton.TabIndex = 12;
            this.LimitsSetButton.Text = "Set";
            this.LimitsSetButton.MouseUp += new System.Windows.Forms.MouseEventHandler(this.LimitsSetButton_MouseUp);
            // 
            // SpeedFineButton
            // 
            this.SpeedFineButton.AutoCheck = true;
            this.SpeedFineButton.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            this.SpeedFineButton.BlackSelectedBackground = false;
            this.SpeedFineButton.Blinking = false;
            this.SpeedFineButton.ButtonType = VelmeTro.WinCE.QVGACompactGUI.ButtonType.CheckButton;
            this.SpeedFineButton.Checked = false;
            this.SpeedFineButton.iLeftImageIndex = -1;
            this.SpeedFineButton.ImageIndex = -1;
            this.SpeedFineButton.ImageIndexDisabled = -1;
            this.SpeedFineButton.ImageIndexSelected = -1;
            this.SpeedFineButton.ImageList = null;
            this.SpeedFineButton.iRightImageIndex = -1;
            this.SpeedFineButton.Location = new System.Drawing.Point(363, 94);
            this.SpeedFineButton.Name = "SpeedFineButton";
            this.SpeedFineButton.Size = new System.Drawing.Size(169, 44);
            this.SpeedFineButton.TabIndex = 18;
            this.SpeedFineButton.Text = "Fine";
            this.SpeedFineButton.Click += new System.EventHandler(this.SpeedFineButton_Click);
            // 
            // SpeedCoarseButton
            // 
            this.SpeedCoarseButton.AutoCheck = true;
            this.SpeedCoarseButton.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            this.SpeedCoarseButton.BlackSelectedBackground = false;
            this.SpeedCoarseButton.Blinking = false;
            this.SpeedCoarseButton.ButtonType = VelmeTro.WinCE.QVGACompactGUI.ButtonType.CheckButton;
            this.SpeedCoarseButton.Checked = true;
            this.SpeedCoarseButton.iLeftImageIndex = -1;
            this.SpeedCoarseButton.ImageIndex = -1;
            this.SpeedCoarseButton.ImageIndexDisabled = -1;
            this.SpeedCoarseButton.ImageIndexSelected = -1;
            this.SpeedCoarseButton.ImageList = null;
            this.SpeedCoarseButton.iRightImageIndex = -1;
            this.SpeedCoarseButton.Location = new System.Drawing.Point(363, 48);
            this.SpeedCoarseButton.Name = "SpeedCoarseButton";
            this.SpeedCoarseButton.Size = new System.Drawing.Size(169, 44);
            this.SpeedCoarseButton.TabIndex = 19;
            this.SpeedCoarseButton.Text = "Coarse";
            this.SpeedCoarseButton.Click += new System.EventHandler(this.SpeedCoarseButton_Click);
            // 
            // HandwheelSpeedLabel
            // 
            this.HandwheelSpeedLabel.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.HandwheelSpeedLabel.Location = new System.Drawing.Point(363, 9);
            this.HandwheelSpeedLabel.Name = "HandwheelSpeedLabel";
            this.HandwheelSpeedLabel.Size = new System.Drawing.Size(169, 28);
            this.HandwheelSpeedLabel.Text = "Handwheel";
            this.HandwheelSpeedLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // SelectedLimitLabel
            // 
            this.SelectedLimitLabel.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.SelectedLimitLabel.Location = new System.Drawing.Point(11, 290);
            this.SelectedLimitLabel.Name = "SelectedLimitLabel";
            this.SelectedLimitLabel.Size = new System.Drawing.Size(485, 31);
            this.SelectedLimitLabel.Text = "Set/Clear Limits";
            // 
            // panelFocusDisplay
            // 
            this.panelFocusDisplay.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            this.panelFocusDisplay.DrawCurrentPos = false;
            this.panelFocusDisplay.DrawPosInvers = false;
            this.panelFocusDisplay.Location = new System.Drawing.Point(161, 7);
            this.panelFocusDisplay.LowMicroIconIndex = -1;
            this.panelFocusDisplay.Name = "panelFocusDisplay";
            this.panelFocusDisplay.ShowSavedPos = false;
            this.panelFocusDisplay.Size = new System.Drawing.Size(82, 206);
            this.panelFocusDisplay.TabIndex = 23;
            this.panelFocusDisplay.UpMicroIconIndex = -1;
            this.panelFocusDisplay.ZMax = -1;
            this.panelFocusDisplay.ZMin = -1;
            this.panelFocusDisplay.ZThresholdLower = -1;
            this.panelFocusDisplay.ZThresholdFocus = -1;
            this.panelFocusDisplay.ZThresholdUpper = -1;
            // 
            // LimitsToolbar
            // 
            this.LimitsToolbar.AllowAllOff = false;
            this.LimitsToolbar.AutoSize = false;
            this.LimitsToolbar.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            this.LimitsToolbar.ButtonAllignment = System.Windows.Forms.HorizontalAlignment.Left;
            this.LimitsToolbar.EnableRGBLine = false;
            this.LimitsToolbar.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.LimitsToolbar.Location = new System.Drawing.Point(8, 326);
            this.LimitsToolbar.Name = "LimitsToolbar";
            this.LimitsToolbar.NoOfButtons = 2;
            this.LimitsToolbar.SelectedButtonIndex = -1;
            this.LimitsToolbar.Size = new System.Drawing.Size(158, 72);
            this.LimitsToolbar.TabIndex = 22;
            this.LimitsToolbar.Text = "LimitsToolbar";
            this.LimitsToolbar.Click += new System.EventHandler(this.LimitsToolbar_Click);
            // 
            // bravozaLargeIconButtonUp
            // 
            this.bravozaLargeIconButtonUp.AutoCheck = true;
            this.bravozaLargeIconButtonUp.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            this.bravozaLargeIconButtonUp.BlackSelectedBackground = false;
            this.bravozaLargeIconButtonUp.Blinking = false;
            this.bravozaLargeIconButtonUp.ButtonType = VelmeTro.WinCE.QVGACompactGUI.ButtonType.PushButton;
            this.bravozaLargeIconButtonUp.Checked = false;
            this.bravozaLargeIconButtonUp.ImageIndex = -1;
            this.bravozaLargeIconButtonUp.ImageIndexDisabled = -1;
            this.bravozaLargeIconButtonUp.ImageIndexSelected = -1;
            this.bravozaLargeIconButtonUp.ImageList = null;
            this.bravozaLargeIconButtonUp.Location = new System.Drawing.Point(253, 13);
            this.bravozaLargeIconButtonUp.Name = "bravozaLargeIconButtonUp";
            this.bravozaLargeIconButtonUp.Size = new System.Drawing.Size(78, 60);
            this.bravozaLargeIconButtonUp.TabIndex = 29;
            this.bravozaLargeIconButtonUp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.UpButton_MouseDown);
            this.bravozaLargeIconButtonUp.MouseUp += new System.Windows.Forms.MouseEventHandler(this.UpButton_MouseUp);
            // 
            // bravozaLargeIconButtonDown
            // 
            this.bravozaLargeIconButtonDown.AutoCheck = true;
            this.bravozaLargeIconButtonDown.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            this.bravozaLargeIconButtonDown.BlackSelectedBackground = false;
            this.bravozaLargeIconButtonDown.Blinking = false;
            this.bravozaLargeIconButtonDown.ButtonType = VelmeTro.WinCE.QVGACompactGUI.ButtonType.PushButton;
            this.bravozaLargeIconButtonDown.Checked = false;
            this.bravozaLargeIconButtonDown.ImageIndex = -1;
            this.bravozaLargeIconButtonDown.ImageIndexDisabled = -1;
            this.bravozaLargeIconButtonDown.ImageIndexSelected = -1;
            this.bravozaLargeIconButtonDown.ImageList = null;
            this.bravozaLargeIconButtonDown.Location = new System.Drawing.Point(253, 183);
            this.bravozaLargeIconButtonDown.Name = "bravozaLargeIconButtonDown";
            this.bravozaLargeIconButtonDown.Size = new System.Drawing.Size(78, 60);
            this.bravozaLargeIconButtonDown.TabIndex = 30;
            this.bravozaLargeIconButtonDown.MouseDown += new System.Windows.Forms.MouseEventHandler(this.DownButton_MouseDown);
            this.bravozaLargeIconButtonDown.MouseUp += new System.Windows.Forms.MouseEventHandler(this.DownButton_MouseUp);
            // 
            // bravozaSmallButtonDIP
            // 
            this.bravozaSmallButtonDIP.AutoCheck = true;
            this.bravozaSmallButtonDIP.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            this.bravozaSmallButtonDIP.BlackSelectedBackground = false;
            this.bravozaSmallButtonDIP.Blinking = false;
            this.bravozaSmallButtonDIP.ButtonType = VelmeTro.WinCE.QVGACompactGUI.ButtonType.PushButton;
            this.bravozaSmallButtonDIP.Checked = false;
            this.bravozaSmallButtonDIP.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.bravozaSmallButtonDIP.iLeftImageIndex = -1;
            this.bravozaSmallButtonDIP.ImageIndex = -1;
            this.bravozaSmallButtonDIP.ImageIndexDisabled = -1;
            this.bravozaSmallButtonDIP.ImageIndexSelected = -1;
            this.bravozaSmallButtonDIP.ImageList = null;
            this.bravozaSmallButtonDIP.iRightImageIndex = -1;
            this.bravozaSmallButtonDIP.Location = new System.Drawing.Point(363, 140);
            this.bravozaSmallButtonDIP.Name = "bravozaSmallButtonDIP";
            this.bravozaSmallButtonDIP.Size = new System.Drawing.Size(169, 44);
            this.bravozaSmallButtonDIP.TabIndex = 36;
            this.bravozaSmallButtonDIP.Text = "Dip";
            this.bravozaSmallButtonDIP.Visible = false;
            this.bravozaSmallButtonDIP.Click += new System.EventHandler(this.DIPButton_Click);
            // 
            // bravozaPanel1
            // 
            this.bravozaPanel1.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            this.bravozaPanel1.Controls.Add(this.label4);
            this.bravozaPanel1.Controls.Add(this.panelFocusDisplay);
            this.bravozaPanel1.Controls.Add(this.CurrentPosLabel);
            this.bravozaPanel1.Controls.Add(this.bravozaLargeIconButtonUp);
            this.bravozaPanel1.Controls.Add(this.bravozaLargeIconButtonDown);
            this.bravozaPanel1.ImageAlignment = VelmeTro.WinCE.QVGACompactGUI.eAlignment.Left;
            this.bravozaPanel1.ImageOrientation = VelmeTro.WinCE.QVGACompactGUI.eOrientation.Verical;
            this.bravozaPanel1.LargeRoundings = true;
            this.bravozaPanel1.Location = new System.Drawing.Point(11, 9);
            this.bravozaPanel1.Name = "bravozaPanel1";
            this.bravozaPanel1.NoOfPanelItems = 3;
            this.bravozaPanel1.Size = new System.Drawing.Size(345, 257);
            // 
            // TabPage4_SubControl1
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            this.Controls.Add(this.bravozaPanel1);
            this.Controls.Add(this.bravozaSmallButtonDIP);
            this.Controls.Add(this.LimitsToolbar);
            this.Controls.Add(this.SelectedLimitLabel);
            this.Controls.Add(this.HandwheelSpeedLabel);
            this.Controls.Add(this.SpeedCoarseButton);
            this.Controls.Add(this.SpeedFineButton);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.LimitsClearButton);
            this.Controls.Add(this.LimitsSetButton);
            this.Name = "TabPage4_SubControl1";
            this.Size = new System.Drawing.Size(540, 392);
            this.bravozaPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        #endregion
    }
}
