/*
 * Builds a settings tab page for language, display backlight, brightness, touch calibration and
 * version information. The constructor creates and places the controls, moving them when the old
 * style is active. BuildGUILayout must run next: it creates the fullscreen overlay form, hooks the
 * culture-change and screen-touch events, loads icons, fetches and applies localized strings, and
 * preselects the current language. The click handlers then act through Global.theHAL, AppSettings,
 * the user manager and the main form's core object. The display-off handler and the overlay's
 * touch handler share the backlight flag, so the display is switched off once and back on once.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using VelmeTro.WinCE;
using VelmeTro.WinCE.HelperClasses;
using VelmeTro.WinCE.Interfaces.GUI;
using VelmeTro.WinCE.QVGACompactGUI;
using VelmeTro.QVGACompactGUI;

namespace JALTETOR.GUI.Dali.TabPage2
{
    /// <summary>
    /// A host constructs this page with the main form and must call BuildGUILayout before any click
    /// arrives, because the handlers use the overlay form and the strings that method sets up.
    /// </summary>
    public class TabPage2FormDali : LASSubControlClass, ITabPageForm
    {
        /// <summary>Reference to the main form</summary>
        private IMainForm _theMainForm;

        //fullscreen overlay form
        private GalriNia.TabPage6_FullScreenForm _theFullscreenForm;

        /// <summary>Localized String</summary>
        private string _sLabelConfimationBoxCaption;
        /// <summary>Localized String</summary>
        private string _sLabelConfirmationBox;
        /// <summary>
        /// Caption and text of the confirmation shown before the two service-mode programs are
        /// started from the version dialog.
        /// </summary>
        private string _slabelSTP6000TestCaption;
        private string _slabelSTP6000TestText;
        /// <summary>
        /// Template whose {0} is replaced with the chosen style name, plus its caption, for the
        /// prompt that saves a style change.
        /// </summary>
        private string _sStyleMessageText;
        private string _sStyleMessageCaption;

        /// <summary>
        /// Path of the user settings file
        /// </summary>
        private string _settingsFile
        {
            // Falls back to the generic file name when the HAL, microscope or its name is missing
            // or empty. Otherwise the name is built from the name and serial, e.g. name "DM6" and
            // SN "123" give "\Hard Disk\JALTETORUserSettings-DM6 (SN 123).xml".
            get
            {
                // The checks run from the outer object to the inner one, so each member access
                // below only happens on a non-null object.
                if (Global.theHAL == null)
                {
                    return "\\Hard Disk\\JALTETORUserSettings.xml";
                }

                if (Global.theHAL.Microscope == null)
                {
                    return "\\Hard Disk\\JALTETORUserSettings.xml";
                }

                if (Global.theHAL.Microscope.Name == null)
                {
                    return "\\Hard Disk\\JALTETORUserSettings.xml";
                }

                if (Global.theHAL.Microscope.Name.Length == 0)
                {
                    return "\\Hard Disk\\JALTETORUserSettings.xml";
                }

                // The wrapped Microscope object must be a BasicMicroscope for this cast to
                // succeed. A null serial number is written as empty by String.Format, giving a
                // name that ends in "(SN ).xml".
                string sMicSN  = ((VelmeTro.Embedded.BasicMicroscope)Global.theHAL.Microscope.Microscope).SerialNumber;
                string sMicrID = Global.theHAL.Microscope.Name;

                return String.Format("{0}-{1} (SN {2}).xml", "\\Hard Disk\\JALTETORUserSettings", sMicrID, sMicSN);
            }
        }


        #region Private Fields

        /// <summary>Display backlight enabled</summary>
        private bool                _bDisplayBacklightEnabled = true;
        /// <summary>Localized String</summary>
        private string _sLangEnglish = "";
        /// <summary>Localized String</summary>
        private string _sLangGerman = "";
        /// <summary>Localized String</summary>
        private string _sLangFrench = "";
        /// <summary>Localized String</summary>
        private string _sLangSpanish = "";
        /// <summary>Localized String</summary>
        private string _sLangItalian = "";
        /// <summary>Localized String</summary>
        private string _slabelDisplay = "";
        /// <summary>Localized String</summary>
        private string _slabelBrightness = "";
        /// <summary>Localized String</summary>
        private string _slabelCalibrate = "";
        /// <summary>Localized String</summary>
        private string _slabelVersion = "";
        /// <summary>Localized String</summary>
        private string _sbuttonDisplayOff = "";
        /// <summary>
        /// Caption of the version dialog, loaded together with the other localized strings.
        /// </summary>
        private string _sTextVersions = "";

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Created hidden by InitializeComponent and wired to Exit_Click; the old-style layout
        /// still moves it.
        /// </summary>
        private BRAVOZAMiniButton bravozaMiniButton1;
        private BRAVOZAHorizontalToolbar LanguageToolbar;
        private Label labelLanguage;
        private Label label3;
        private BRAVOZAMediumButton DisplayOffButton;
        private Panel panel1;
        private Panel panel2;
        private Panel panel3;
        private Label label1;
        private BRAVOZAMiniButton CalibrateButton;
        private Label label2;
        private BRAVOZAMiniButton VersionButton;
        /// <summary>
        /// InitializeComponent limits this counter to the range 1 to 17 with a step of 1. Each step
        /// it takes is written to the display and to AppSettings.
        /// </summary>
        private BRAVOZACounterLargeButton BrightnessUpDown;
        private Label label4;
        private Label label5;

        #endregion

        #region Constructor
        /// <summary>
        /// InitializeComponent places every control for the new style. For the old style, the code
        /// below replaces those positions and sizes and recolours the separator panels with the
        /// style's line colour.
        /// </summary>
        public TabPage2FormDali(IMainForm mainForm)
        {
            InitializeComponent();

            if( !CurrentStyleAssemblyName.IsNewStyle )
            {
                LanguageToolbar.Size = new Size(495, 70);
                LanguageToolbar.Location = new Point(12, 61);

                // The three panels are 2 pixels high and sit at y 142, 253 and 362. They draw
                // horizontal lines between the language row, the display/brightness row and the
                // calibrate/version row.
                panel2.BackColor = CurrentStyleAssemblyName.LineBackColor;
                panel2.Location = new Point(10, 142);
                panel2.Size = new Size(520, 2);

                panel1.BackColor = CurrentStyleAssemblyName.LineBackColor;
                panel1.Location = new Point(10, 253);
                panel1.Size = new Size(520, 2);

                panel3.BackColor = CurrentStyleAssemblyName.LineBackColor;
                panel3.Location = new Point(10, 362);
                panel3.Size = new Size(520, 2);

                label1.Location = new Point(24, 261);

                this.label4.Location = new Point(271, 261);

                label2.Location = new System.Drawing.Point(25, 371);

                this.labelLanguage.Location = new Point(19, 17);

                this.label5.Location = new System.Drawing.Point(272, 371);

                this.DisplayOffButton.Location = new Point(37, 299);

                this.BrightnessUpDown.Location = new Point(284, 299);

                this.CalibrateButton.Location = new System.Drawing.Point(37, 403);

                this.bravozaMiniButton1.Location = new System.Drawing.Point(430, 403);

                this.VersionButton.Location = new System.Drawing.Point(284, 403);  
            }

            // Stored for the backlight, calibration and version handlers; EnableBacklight and
            // Calibrate_Click check it for null before use.
            _theMainForm = mainForm;
        }
        #endregion

        #region public Functions

        #region ITabPage - Implemented functions

        /// -------------------------------------------------------------------------------
        /// <summary>
        /// Requests GUI control to build complete GUI
        /// </summary>
        /// -------------------------------------------------------------------------------
        public override void BuildGUILayout()
        {
            // fullscreen form for screensaver and ... and ... and ...
            _theFullscreenForm = new GalriNia.TabPage6_FullScreenForm();

            // init subscribed eventhandlers
            SubscribeEventhandlers();

            // Load button icons
            LoadIcons();

            // Get localized strings 
            LoadLocalizedStrings();

            // Change GUI strings
            SetLocalizedStrings();

            // Select current language
            PreSelectCurrentLanguage();

            // The counter's value is filled later by UpdateData from the display's current
            // brightness.
            this.BrightnessUpDown.Visible = true;
        }

        /// -------------------------------------------------------------------------------
        /// <summary>
        /// Activates the subcontrols (access to STP600 and other modules)
        /// Called when instance is ready after construction has been called
        /// </summary>
        /// -------------------------------------------------------------------------------
        protected override void ActivateSubControls()
        {
            // Only forwards to the base class.
            base.ActivateSubControls();
        }
        /// -------------------------------------------------------------------------------
        /// <summary>
        /// Deactivates the subcontrols (access to STP600 and other modules)
        /// Called when instance has been deactivated
        /// </summary>
        /// -------------------------------------------------------------------------------
        protected override void DeactivateSubControls()
        {
            // Only forwards to the base class.
            base.DeactivateSubControls();
        }

        /// -------------------------------------------------------------------------------
        /// <summary>
        /// Requests the control to refresh its current GUI data
        /// </summary>
        /// -------------------------------------------------------------------------------
        public override void UpdateData()
        {
            // The cast to object forces a reference comparison, so no overloaded == on the display
            // type runs. Without a display, the counter keeps its last value, which is 1 straight
            // after InitializeComponent. Global.theHAL itself is dereferenced unchecked and must
            // exist here.
            if ((object)Global.theHAL.Display != null)
            {
                //Setting display's brightness
                int brightness = Global.theHAL.Display.Brightness;
                // Mirrors the hardware brightness into the counter, so the next step starts from
                // the real value rather than the designer default.
                this.BrightnessUpDown.DataValue = brightness;
            }
        }

        #endregion


        #endregion

        #region Private Functions
        /// -------------------------------------------------------------------------------
        /// <summary>
        /// Init event subscription
        /// </summary>
        /// -------------------------------------------------------------------------------
        private void SubscribeEventhandlers()
        {
            // Lets a culture change reload and reapply this page's strings through
            // Instance_CultureChanged.
            ResourceManager.Instance.CultureChanged += new EventHandler(Instance_CultureChanged);
            // BuildGUILayout creates the overlay just before this call, so the check only matters
            // if this method runs without it.
            if( (object)_theFullscreenForm != null )
            {
                // A touch on the overlay either restores the backlight or ends the screensaver,
                // depending on the overlay's mode.
                _theFullscreenForm.OnScreenTouchedEvent += new EventHandler(_theFullscreenForm_OnScreenTouchedEvent);
            }
        }
        /// -------------------------------------------------------------------------------
        /// <summary>
        /// Set localized string
        /// </summary>
        /// -------------------------------------------------------------------------------
        private void SetLocalizedStrings()
        {
            // Only the four section labels and the display-off button are set here. labelLanguage
            // is set by ShowSelectedLangText, so after a culture change it keeps its previous text
            // until the next language selection.
            label1.Text = _slabelDisplay;

            this.label4.Text = _slabelBrightness;

            label2.Text = _slabelCalibrate;

            this.label5.Text = _slabelVersion;

            DisplayOffButton.Text = _sbuttonDisplayOff;
        }
        /// -------------------------------------------------------------------------------
        /// <summary>
        /// Gets localized string
        /// </summary>
        /// -------------------------------------------------------------------------------
        private void LoadLocalizedStrings()
        {
            // Get localized strings 
            _sLangEnglish   = ResourceManager.Instance.GetString("General_English");
            // The language names are looked up in the culture that is current at the time of the
            // call, like every other string here.
            _sLangGerman    = ResourceManager.Instance.GetString("General_German");
            _sLangSpanish   = ResourceManager.Instance.GetString("General_Spanish");
            _sLangItalian   = ResourceManager.Instance.GetString("General_Italian");
            _sLangFrench    = ResourceManager.Instance.GetString("General_French");
            _slabelDisplay			= ResourceManager.Instance.GetString("TabPage6_LabelDisplay");
            _slabelBrightness		= ResourceManager.Instance.GetString("TabPage6_LabelBrightness");
            _slabelCalibrate		= ResourceManager.Instance.GetString("TabPage6_LabelCalibrate");
            _slabelVersion		    = ResourceManager.Instance.GetString("TabPage6_LabelMicVersion");
            _sbuttonDisplayOff		= ResourceManager.Instance.GetString("TabPage6_ButtonDisplayOff");
            _sTextVersions          = ResourceManager.Instance.GetString("General_Versions");

            // These six strings are used only by the dialogs and are read when a dialog opens, so
            // a culture change applies to them from the next click on.
            _sLabelConfirmationBox = ResourceManager.Instance.GetString("TabPage6_LabelConfirmationBox");
            _sLabelConfimationBoxCaption = ResourceManager.Instance.GetString("TabPage6_LabelConfirmationBoxCaption");
            _slabelSTP6000TestCaption = ResourceManager.Instance.GetString("TabPage6_LabelSTP6000TestCaption");
            _slabelSTP6000TestText = ResourceManager.Instance.GetString("TabPage6_LabelSTP6000TestText");
            _sStyleMessageText = ResourceManager.Instance.GetString("TabPage6_StyleMessageText");
            _sStyleMessageCaption = ResourceManager.Instance.GetString("TabPage6_StyleMessageCaption");


        }
        /// -------------------------------------------------------------------------------
        /// <summary>
        /// Preselect current language setting
        /// </summary>
        /// -------------------------------------------------------------------------------
        private void PreSelectCurrentLanguage()
        {
            // The match is exact and case-sensitive on the culture's native name. The neutral
            // cultures set by Language_Click ("en", "de", "fr", "es", "it") have native names such
            // as "Deutsch", giving index 1. A culture whose native name carries a region suffix
            // matches no branch and leaves the index unchanged.
            if( ResourceManager.Instance.Culture.NativeName == "English")
            {
                LanguageToolbar.SelectedButtonIndex = 0;
            }
            else if (ResourceManager.Instance.Culture.NativeName == "Deutsch")
            {
                LanguageToolbar.SelectedButtonIndex = 1;
            }
            else if (ResourceManager.Instance.Culture.NativeName == "français")
            {
                LanguageToolbar.SelectedButtonIndex = 2;
            }
            else if (ResourceManager.Instance.Culture.NativeName == "español")
            {
                LanguageToolbar.SelectedButtonIndex = 3;
            }
            else if (ResourceManager.Instance.Culture.NativeName == "italiano")
            {
                LanguageToolbar.SelectedButtonIndex = 4;
            }
            // If nothing matched on the first build, SelectedButtonIndex is still -1 from
            // InitializeComponent, so the label shows the not-supported text.
            ShowSelectedLangText( LanguageToolbar.SelectedButtonIndex );
        } // PreSelectCurrentLanguage
        /// -------------------------------------------------------------------------------
        /// <summary>
        /// Loads button icons
        /// </summary>
        /// -------------------------------------------------------------------------------
        private void LoadIcons()
        {
            // assembly image resources
            Assembly			myAssembly = typeof(BRAVOZA2TextLinesButton).Module.Assembly;
            System.Drawing.Image theBmp = null;

            // The image size is set before any image is added, because an ImageList stores each
            // image at its ImageSize.
            LanguageToolbar.ToolbarImageList.ImageSize = new System.Drawing.Size(46, 28);
            // Five buttons match the five flags added below and the five cases in Language_Click
            // and ShowSelectedLangText.
            LanguageToolbar.NoOfButtons = 5;

            // Resource names are prefixed with the current style assembly name, so each style
            // supplies its own icon set. A missing resource makes GetManifestResourceStream return
            // null, and the Bitmap constructor then throws.
            theBmp = new Bitmap(myAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".flagicon_uk.png"));
            LanguageToolbar.ToolbarImageList.Images.Add(theBmp);
            
            theBmp = new Bitmap(myAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".flagicon_germany.png"));
            LanguageToolbar.ToolbarImageList.Images.Add(theBmp);

            theBmp = new Bitmap(myAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".flagicon_france.png"));
            LanguageToolbar.ToolbarImageList.Images.Add(theBmp);

            theBmp = new Bitmap(myAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".flagicon_spain.png"));
            LanguageToolbar.ToolbarImageList.Images.Add(theBmp);
            
            theBmp = new Bitmap(myAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".flagicon_italy.png"));
            LanguageToolbar.ToolbarImageList.Images.Add(theBmp);

            // Item i shows image i, so the item order equals the add order above: UK, Germany,
            // France, Spain, Italy. That order must match index 0 to 4 in the language switches.
            LanguageToolbar.Items[0].ImageIndex = 0;
            LanguageToolbar.Items[1].ImageIndex = 1;
            LanguageToolbar.Items[2].ImageIndex = 2;
            LanguageToolbar.Items[3].ImageIndex = 3;
            LanguageToolbar.Items[4].ImageIndex = 4;

            // Each button gets its own ImageList, holding the normal image at index 0 and the
            // selected image at index 1. ImageIndex and ImageIndexSelected below refer to those
            // two slots.
            CalibrateButton.ImageList = new ImageList();
            CalibrateButton.ImageList.ImageSize = new Size(CurrentStyleAssemblyName.IconSize, CurrentStyleAssemblyName.IconSize);

            theBmp = new Bitmap(myAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".CalibrateLarge_Icon.png"));
            CalibrateButton.ImageList.Images.Add(theBmp);

            theBmp = new Bitmap(myAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".CalibrateLarge_Icon_selected.png"));
            CalibrateButton.ImageList.Images.Add(theBmp);

            CalibrateButton.ImageIndex = 0;
            CalibrateButton.ImageIndexSelected = 1;

            VersionButton.ImageList = new ImageList();
            VersionButton.ImageList.ImageSize = new Size(CurrentStyleAssemblyName.IconSize, CurrentStyleAssemblyName.IconSize);

            theBmp = new Bitmap(myAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".VersionLarge_Icon.png"));
            VersionButton.ImageList.Images.Add(theBmp);

            theBmp = new Bitmap(myAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".VersionLarge_Icon_selected.png"));
            VersionButton.ImageList.Images.Add(theBmp);

            VersionButton.ImageIndex = 0;
            VersionButton.ImageIndexSelected = 1;
        } // LoadIcons
        /// -------------------------------------------------------------------------------
        /// <summary>
        /// Change current language name and set label in GUI
        /// </summary>
        /// <param name="idx">0=English, 1=German, 2=French, 3=Spanish, 4=Italian</param>
        /// -------------------------------------------------------------------------------
        private void ShowSelectedLangText(int idx)
        {
            // The index comes straight from the toolbar. So -1 (nothing selected), or any value
            // above 4, falls to the default text.
            switch(idx)
            {
                // No translations to be done for display names
                case 0  : labelLanguage.Text = _sLangEnglish; break;
                case 1  : labelLanguage.Text = _sLangGerman; break;
                case 2  : labelLanguage.Text = _sLangFrench; break;
                case 3  : labelLanguage.Text = _sLangSpanish; break;
                case 4  : labelLanguage.Text = _sLangItalian; break;
                // This fallback text is fixed English and is not taken from the resources.
                default : labelLanguage.Text = "This Language is not yet supported.";
                    break;
            }
        } // ShowSelectedLangText
        #endregion

        #region Private Helper Functions
        /// -------------------------------------------------------------------------------
        /// <summary>
        /// External interfaces to HAL.
        /// </summary>
        /// <param name="bState">Current display state</param>
        /// -------------------------------------------------------------------------------
        private void EnableBacklight(bool bState)
        {
            // If either the main form or its core object is absent, the hardware call is skipped
            // silently and only the caller's flag changes.
            if (_theMainForm != null)
            {
                if (_theMainForm.theWinCECoreObject != null)
                {
                    // The main form's window is passed along with the requested state.
                    _theMainForm.theWinCECoreObject.DisplayEnableBacklight(bState, _theMainForm.theForm);
                }
            }
        }
        /// -------------------------------------------------------------------------------
        /// <summary>
        /// Shows the Caption/Text messagebox
        /// </summary>
        /// -------------------------------------------------------------------------------
        private void ShowVersionInfoBox()
        {
            // The firmware version stays "unknown" when no microscope is present, but
            // Global.theHAL itself must exist for the check below.
            string sSTPVersion = Global.sVersion;
            string sMicFWVersion = "unknown";
            bool bTestStp6000Touch;
            bool isExternal = false;
               
            if (Global.theHAL.Microscope != null)
            {
                sMicFWVersion = Global.theHAL.Microscope.FirmwareVersion;
            }
            if( Helper.IsExternalDisplay() )
            {
                isExternal = true;
            }
            bool bIsNewStyle;
            // The using block disposes the message box before any follow-up dialog opens. The two
            // values it reports, the service-mode request and the style choice, are copied out
            // first.
            using (BRAVOZAMessageBox mb = new BRAVOZAMessageBox(BRAVOZAMessageBox.eMessageboxType.Standard, _theMainForm.theForm, isExternal))
            {
                // The box is seeded with the saved style, so the comparison after the dialog sees
                // a difference only if the user changed it in the box.
                mb.IsNewStyle = AppSettings.NewStyle;
                mb.ShowDialog( _sTextVersions, "STP:  " + sSTPVersion + "\nFirmware:  " + sMicFWVersion);
                bTestStp6000Touch = mb.StartSTP6000ServiceMode;
                bIsNewStyle = mb.IsNewStyle;
            }

            // Processes pending window messages five times, letting the screen repaint after the
            // box closes and before anything else is shown.
            for( int i=0; i<5; i++ )
            {
                Application.DoEvents();
            }

            if( bTestStp6000Touch )
            {
                // Any exception from the confirmation box or from starting either program is
                // caught and ignored, so, for example, a missing executable leaves the page as it
                // was.
                try
                {
                    BRAVOZAConfirmationBox cb = new BRAVOZAConfirmationBox(_slabelSTP6000TestCaption, _slabelSTP6000TestText);
                    cb.ShowDialog();
                    if (cb.DialogResult == DialogResult.OK)
                    {
                        Process proc = new Process();

                        // The same Process object is reused: StartInfo is replaced and Start is
                        // called again to launch the second program after the first.
                        proc.StartInfo = new ProcessStartInfo("\\FFSDisk\\SetAutostartSTP6000ServiceMode.exe", "");
                        proc.Start();

                        proc.StartInfo = new ProcessStartInfo("\\FFSDisk\\EnableMouseCursor.exe", "");
                        proc.Start();
                    }
                    cb.Dispose();
                }
                catch (Exception)
                {
                }
               
            }

            // A style picked in the version box is saved only after the user confirms. On cancel,
            // AppSettings keeps the old style and nothing is written.
            if( AppSettings.NewStyle != bIsNewStyle )
            {
                // With a template such as "Use {0}?" and the new style chosen, the message becomes
                // "Use New Style?".
                string SMessage = _sStyleMessageText.Replace( "{0}", bIsNewStyle ? "New Style" : "Old Style" );
                BRAVOZAConfirmationBox cb = new BRAVOZAConfirmationBox(_sStyleMessageCaption, SMessage);
                cb.ShowDialog();
                if (cb.DialogResult == DialogResult.OK)
                {
                    AppSettings.NewStyle = bIsNewStyle;
                    AppSettings.Save();
                }
            }
        }
        #endregion

        #region Local Eventhandler
        /// -------------------------------------------------------------------------------
        /// <summary>
        /// Load localized strings
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Data</param>
        /// -------------------------------------------------------------------------------
        private void Instance_CultureChanged(object sender, EventArgs e)
        {
            // The reload must come first, because SetLocalizedStrings only copies the cached
            // fields into the controls.
            LoadLocalizedStrings();
            SetLocalizedStrings();
        }
        /// -------------------------------------------------------------------------------
        /// <summary>
        /// Overlayform's screen touched eventhandler
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Data</param>
        /// -------------------------------------------------------------------------------
        private void _theFullscreenForm_OnScreenTouchedEvent(object sender, EventArgs e)
        {
            // The overlay is hidden on every touch, whatever its mode.
            _theFullscreenForm.Hide();
            if( _theFullscreenForm.FullscreenMode == GalriNia.TabPage6_FullScreenForm.eFullscreenMode.Touchhandler )
            {
                // The flag makes the switch-on happen once. A touch while the flag is already true
                // only hides the overlay.
                if ((!_bDisplayBacklightEnabled))
                {
                    _bDisplayBacklightEnabled = true;
                    EnableBacklight(_bDisplayBacklightEnabled);
                }
            }
            else if( _theFullscreenForm.FullscreenMode == GalriNia.TabPage6_FullScreenForm.eFullscreenMode.ScreenSaver ) 
            {
                // In screensaver mode, the backlight flag is left untouched.
                _theFullscreenForm.UnloadScreensaver();
            }
        }
        /// -------------------------------------------------------------------------------
        /// <summary>
        /// Exit button eventhandler
        /// </summary>
        /// <param name="sender">Sender objec</param>
        /// <param name="e">Data</param>
        /// -------------------------------------------------------------------------------
        private void Exit_Click(object sender, EventArgs e)
        {
        }
        /// -------------------------------------------------------------------------------
        /// <summary>
        /// Switches the display off
        /// </summary>
        /// <param name="sender">Sender objec</param>
        /// <param name="e">Data</param>
        /// -------------------------------------------------------------------------------
        private void DisplayOff_Click(object sender, EventArgs e)
        {
            // Does nothing while the flag says the backlight is already off.
            if (_bDisplayBacklightEnabled)
            {
                _bDisplayBacklightEnabled = false;
                // Switches off through both the HAL display and the core object, and
                // Global.theHAL.Display must be non-null here. Switching back on in the touch
                // handler goes only through EnableBacklight. The overlay shown next catches the
                // following touch to trigger it.
                Global.theHAL.Display.BacklightOff();
                EnableBacklight(_bDisplayBacklightEnabled);
                // show overlay form ...
                _theFullscreenForm.FullscreenMode = GalriNia.TabPage6_FullScreenForm.eFullscreenMode.Touchhandler;
                _theFullscreenForm.Show();
            }
        }


        /// -------------------------------------------------------------------------------
        /// <summary>
        /// Button is clicked, Calibrates the Touch Screen
        /// </summary>
        /// -------------------------------------------------------------------------------
        private void Calibrate_Click(object sender, EventArgs e)
        {
            // A new confirmation box is created for each click and disposed at the end of the
            // handler.
            BRAVOZAConfirmationBox cb = new BRAVOZAConfirmationBox(_sLabelConfimationBoxCaption, _sLabelConfirmationBox);
            cb.ShowDialog();
            if (cb.DialogResult == DialogResult.OK)
            {
                if (_theMainForm != null)
                {
                    if (_theMainForm.theWinCECoreObject != null)
                    {
                        // The core's calibration runs on a separate thread. Meanwhile this thread
                        // keeps handling window messages, and the handler does not return until
                        // calibration finishes.
                        ThreadedTouchCalibration myObj = new ThreadedTouchCalibration();
                           
                        Thread theCalibThread = new Thread(new ThreadStart(myObj.Calibrate));
                        theCalibThread.Name = "Calibrate";
                        // As a background thread, it does not keep the process alive if
                        // calibration never returns.
                        theCalibThread.IsBackground = true;
                        // theCore is assigned before Start, so the worker thread sees it. With a
                        // null core, Calibrate returns at once.
                        myObj.theCore = _theMainForm.theWinCECoreObject;
                        theCalibThread.Start();
                        // Join(500) waits up to 500 ms per pass and returns true once the thread
                        // has ended. DoEvents runs between waits, so a calibration of about 2
                        // seconds gives roughly four passes.
                        while (!theCalibThread.Join(500))
                        {
                            Application.DoEvents();
                        }
                        CalibrateButton.Checked = false;
                    }
                }
                }
                // The check button is reset whether the user confirmed or cancelled. The inner
                // reset covers the same on the calibration path.
                CalibrateButton.Checked = false;
                cb.Dispose();
            }

        /// <summary>
        ///  Handles locale updates
        /// </summary>
        private void Language_Click(object sender, EventArgs e)
        {
            // The toolbar index picks both the label text and the culture. Its order 0 to 4 must
            // match the flags in LoadIcons and the branches in PreSelectCurrentLanguage.
            int idx = LanguageToolbar.SelectedButtonIndex;
            ShowSelectedLangText(idx);

            switch(idx)
            {
                // Neutral culture names are used: for example, index 1 gives CultureInfo("de") and
                // stores "de" as the current user's favourite language.
                // Global.theUserManager.CurrentUser must be set.
                case 0  : Global.SetCultureChanged(this, new CultureInfo("en")); 
                    Global.theUserManager.CurrentUser.FavoriteLanguage = "en";
                    break;
                case 1  : Global.SetCultureChanged(this, new CultureInfo("de")); 
                    Global.theUserManager.CurrentUser.FavoriteLanguage = "de";
                    break;
                case 2  : Global.SetCultureChanged(this, new CultureInfo("fr")); 
                    Global.theUserManager.CurrentUser.FavoriteLanguage = "fr";
                    break;
                case 3  : Global.SetCultureChanged(this, new CultureInfo("es")); 
                    Global.theUserManager.CurrentUser.FavoriteLanguage = "es";
                    break;
                case 4  : Global.SetCultureChanged(this, new CultureInfo("it")); 
                    Global.theUserManager.CurrentUser.FavoriteLanguage = "it";
                    break;
                // An index outside 0 to 4, such as -1 when nothing is selected, changes neither
                // the culture nor the favourite language.
                default : break;
            }
        }

        /// <summary>
        /// Each step down writes the counter's new value to the display, stores it in AppSettings
        /// and saves the settings at once, so every step costs one save.
        /// </summary>
        private void Brightness_DataValueDecreased(object sender, System.EventArgs e)
        {
            if ((object)Global.theHAL.Display != null)
            {
                //Setting display's brightness
                int brightness = BrightnessUpDown.DataValue;
                Global.theHAL.Display.Brightness = brightness;
                AppSettings.DisplayBrightnes = brightness;
                AppSettings.Save();
            }    
        }

        /// <summary>
        /// Works the same way as the decrease handler; the counter's own limits keep the value
        /// between 1 and 17.
        /// </summary>
        private void Brightness_DataValueIncreased(object sender, System.EventArgs e)
        {
            if ((object)Global.theHAL.Display != null)
            {
                //Setting display's brightness
                int brightness = BrightnessUpDown.DataValue;
                Global.theHAL.Display.Brightness = brightness;
                AppSettings.DisplayBrightnes = brightness;
                AppSettings.Save();
            }          
        }

        /// -------------------------------------------------------------------------------
        /// <summary>
        /// Button is clicked, show Caption and Text Messagebox
        /// </summary>
        /// -------------------------------------------------------------------------------
        private void Version_Click(object sender, EventArgs e)
        {
            // The dialog chain runs to completion first, so the button is cleared only after every
            // follow-up box has closed.
            ShowVersionInfoBox();
            // VersionButton is a check button with AutoCheck off, and it is reset here after each
            // use.
            VersionButton.Checked = false;
        }
        #endregion

        private void This_MouseDown(object sender, MouseEventArgs e)
        {

        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Owned components are released only when disposing is true; base.Dispose runs in both
            // cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// This lays out the controls for the new style, and the constructor repositions many of
        /// them for the old style. So a layout change here may need a matching change there.
        /// </summary>
        private void InitializeComponent()
        {
            this.bravozaMiniButton1 = new BRAVOZAMiniButton();
            this.LanguageToolbar = new BRAVOZAHorizontalToolbar();
            this.labelLanguage = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.DisplayOffButton = new BRAVOZAMediumButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.CalibrateButton = new BRAVOZAMiniButton();
            this.label2 = new System.Windows.Forms.Label();
            this.VersionButton = new BRAVOZAMiniButton();
            this.BrightnessUpDown = new BRAVOZACounterLargeButton();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // bravozaMiniButton1
            // 
            this.bravozaMiniButton1.AutoCheck = true;
            this.bravozaMiniButton1.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            this.bravozaMiniButton1.BlackSelectedBackground = false;
            this.bravozaMiniButton1.Blinking = false;
            this.bravozaMiniButton1.ButtonType = ButtonType.CheckButton;
            this.bravozaMiniButton1.Checked = false;
            this.bravozaMiniButton1.ImageIndex = -1;
            this.bravozaMiniButton1.ImageIndexDisabled = -1;
            this.bravozaMiniButton1.ImageIndexSelected = -1;
            this.bravozaMiniButton1.ImageList = null;
            this.bravozaMiniButton1.Location = new System.Drawing.Point(451, 406);
            this.bravozaMiniButton1.Name = "bravozaMiniButton1";
            this.bravozaMiniButton1.Size = new System.Drawing.Size(78, 60);
            this.bravozaMiniButton1.TabIndex = 0;
            this.bravozaMiniButton1.Text = "X";
            this.bravozaMiniButton1.Visible = false;
            this.bravozaMiniButton1.Click += new System.EventHandler(this.Exit_Click);
            // 
            // LanguageToolbar
            // 
            this.LanguageToolbar.AllowAllOff = false;
            this.LanguageToolbar.AutoSize = false;
            this.LanguageToolbar.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            this.LanguageToolbar.ButtonAllignment = System.Windows.Forms.HorizontalAlignment.Left;
            this.LanguageToolbar.EnableRGBLine = false;
            this.LanguageToolbar.Location = new System.Drawing.Point(8, 67);
            this.LanguageToolbar.Name = "LanguageToolbar";
            this.LanguageToolbar.NoOfButtons = 5;
            this.LanguageToolbar.SelectedButtonIndex = -1;
            this.LanguageToolbar.Size = new System.Drawing.Size(495, 64);
            this.LanguageToolbar.TabIndex = 2;
            this.LanguageToolbar.Text = "bravozaHorizontalToolbar1";
            this.LanguageToolbar.Click += new System.EventHandler(this.Language_Click);
            // 
            // labelLanguage
            // 
            this.labelLanguage.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.labelLanguage.ForeColor = CurrentStyleAssemblyName.LineBackColor;
            this.labelLanguage.Location = new System.Drawing.Point(15, 30);
            this.labelLanguage.Name = "labelLanguage";
            this.labelLanguage.Size = new System.Drawing.Size(454, 28);
            this.labelLanguage.Text = "Language";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(17, 3);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(100, 16);
            this.label3.Text = "Language";
            // 
            // DisplayOffButton
            // 
            this.DisplayOffButton.AutoCheck = true;
            this.DisplayOffButton.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            this.DisplayOffButton.BlackSelectedBackground = false;
            this.DisplayOffButton.Blinking = false;
            this.DisplayOffButton.ButtonType = ButtonType.PushButton;
            this.DisplayOffButton.Checked = false;
            this.DisplayOffButton.ImageIndex = -1;
            this.DisplayOffButton.ImageIndexDisabled = -1;
            this.DisplayOffButton.ImageIndexSelected = -1;
            this.DisplayOffButton.ImageList = null;
            this.DisplayOffButton.Location = new System.Drawing.Point(8, 298);
            this.DisplayOffButton.Name = "DisplayOffButton";
            this.DisplayOffButton.Size = new System.Drawing.Size(207, 44);
            this.DisplayOffButton.TabIndex = 14;
            this.DisplayOffButton.Text = "Switch off";
            this.DisplayOffButton.Click += new System.EventHandler(this.DisplayOff_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Black;
            this.panel1.Location = new System.Drawing.Point(11, 248);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(514, 2);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Black;
            this.panel2.Location = new System.Drawing.Point(11, 142);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(514, 2);
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.Black;
            this.panel3.Location = new System.Drawing.Point(11, 353);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(514, 2);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(14, 261);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(107, 28);
            this.label1.Text = "Display";
            // 
            // CalibrateButton
            // 
            this.CalibrateButton.AutoCheck = true;
            this.CalibrateButton.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            this.CalibrateButton.BlackSelectedBackground = false;
            this.CalibrateButton.Blinking = false;
            this.CalibrateButton.ButtonType = ButtonType.CheckButton;
            this.CalibrateButton.Checked = false;
            this.CalibrateButton.ImageIndex = -1;
            this.CalibrateButton.ImageIndexDisabled = -1;
            this.CalibrateButton.ImageIndexSelected = -1;
            this.CalibrateButton.ImageList = null;
            this.CalibrateButton.Location = new System.Drawing.Point(8, 406);
            this.CalibrateButton.Name = "CalibrateButton";
            this.CalibrateButton.Size = new System.Drawing.Size(78, 60);
            this.CalibrateButton.TabIndex = 18;
            this.CalibrateButton.Click += new System.EventHandler(this.Calibrate_Click);
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.label2.Location = new System.Drawing.Point(15, 371);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(160, 28);
            this.label2.Text = "Calibrate";
            // 
            // VersionButton
            // 
            this.VersionButton.AutoCheck = false;
            this.VersionButton.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            this.VersionButton.BlackSelectedBackground = false;
            this.VersionButton.Blinking = false;
            this.VersionButton.ButtonType = ButtonType.CheckButton;
            this.VersionButton.Checked = false;
            this.VersionButton.ImageIndex = -1;
            this.VersionButton.ImageIndexDisabled = -1;
            this.VersionButton.ImageIndexSelected = -1;
            this.VersionButton.ImageList = null;
            this.VersionButton.Location = new System.Drawing.Point(320, 406);
            this.VersionButton.Name = "VersionButton";
            this.VersionButton.Size = new System.Drawing.Size(78, 60);
            this.VersionButton.TabIndex = 25;
            this.VersionButton.Click += new System.EventHandler(this.Version_Click);
            // 
            // BrightnessUpDown
            // 
            this.BrightnessUpDown.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            this.BrightnessUpDown.CounterTickAccelerationEnable = false;
            this.BrightnessUpDown.CounterTickAccelerationIncrease = 2;
            this.BrightnessUpDown.CounterTickAccelerationMax = 255;
            this.BrightnessUpDown.CounterTickAccelerationNoLinear = false;
            this.BrightnessUpDown.CounterTickAccelerationThreshold = 4;
            this.BrightnessUpDown.DataLargeStep = 10;
            this.BrightnessUpDown.DataMax = 17;
            this.BrightnessUpDown.DataMin = 1;
            this.BrightnessUpDown.DataSmallStep = 1;
            this.BrightnessUpDown.DataStepMode = eDataStepMode.Fine;
            this.BrightnessUpDown.DataValue = 1;
            this.BrightnessUpDown.DisplayOverlayText = "";
            this.BrightnessUpDown.EnableDataStepModeSwitching = false;
            this.BrightnessUpDown.Location = new System.Drawing.Point(320, 298);
            this.BrightnessUpDown.Name = "BrightnessUpDown";
            this.BrightnessUpDown.Size = new System.Drawing.Size(208, 44);
            this.BrightnessUpDown.TabIndex = 33;
            this.BrightnessUpDown.Text = "bravozaCounterLargeButton1";
            this.BrightnessUpDown.TimerInterval = 300;
            this.BrightnessUpDown.Units = "";
            this.BrightnessUpDown.UserImageIndex = -1;
            this.BrightnessUpDown.DataValueDecreased += new System.EventHandler(this.Brightness_DataValueDecreased);
            this.BrightnessUpDown.DataValueIncreased += new System.EventHandler(this.Brightness_DataValueIncreased);
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.label4.Location = new System.Drawing.Point(326, 261);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(117, 28);
            this.label4.Text = "Brightness";
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.label5.Location = new System.Drawing.Point(327, 371);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(110, 28);
            this.label5.Text = "Version";
            this.label5.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // TabPage2FormDali
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.BrightnessUpDown);
            this.Controls.Add(this.VersionButton);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.CalibrateButton);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.DisplayOffButton);
            this.Controls.Add(this.labelLanguage);
            this.Controls.Add(this.LanguageToolbar);
            this.Controls.Add(this.bravozaMiniButton1);
            this.Name = "TabPage2FormDali";
            this.Size = new System.Drawing.Size(540, 480);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.This_MouseDown);
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Support class for threaded calibration, because WinCE expects this to be running in different thread
        /// </summary>
        public class ThreadedTouchCalibration
        {
            /// <summary>
            /// Set by Calibrate_Click before the thread starts, and read by Calibrate on the worker
            /// thread.
            /// </summary>
            public CoreWrapperClass theCore;

            /// <summary>
            /// Function to be called in threading environment ...
            /// </summary>
            public void Calibrate()
            {
                // With no core assigned, the thread ends at once and the caller's Join loop exits
                // on its next pass.
                if (theCore != null)
                {
                    theCore.TouchCalibration();
                }
            }
        }
    }
}
