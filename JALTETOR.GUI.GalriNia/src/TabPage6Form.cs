/*
 * Builds the settings tab page of a touch-panel interface, where the user picks the UI language,
 * sets display brightness or turns the backlight off, starts touch calibration, views firmware
 * versions, and backs up or restores microscope settings as an XML file under "\Hard Disk". The
 * constructor only creates and places controls, and BuildGUILayout must run before the page is
 * used: it creates the fullscreen form, subscribes handlers, loads icons and localized strings,
 * and selects the current language. A 1000 ms timer runs only while the sub controls are active
 * and re-checks the drive and backup file so the Save and Restore buttons stay current.
 * DisplayOff_Click and the fullscreen touch handler share _bDisplayBacklightEnabled so a touch
 * after switching off turns the backlight back on. SaveSettings and LoadSettings block the UI
 * thread behind the global splash, with fixed sleeps so status texts stay readable.
 */
using System;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.ComponentModel;
using System.Windows.Forms.Layout;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;

using VelmeTro.WinCE;
using VelmeTro.WinCE.Interfaces.GUI;
using VelmeTro.WinCE.HelperClasses;
using VelmeTro.WinCE.QVGACompactGUI;

using VelmeTro.Embedded.Hal;
using VelmeTro.Embedded;

using VelmeTro.QVGACompactGUI;

namespace JALTETOR.GUI.GalriNia
{
	/// <summary>
    /// Summary of TabPage6Form.
	/// </summary>
    public class TabPage6Form : LASSubControlClass, ITabPageForm
	{
		#region Local fields
        /// <summary>
        /// Cached from Global.theHAL.Microscope in InternalMapMicroscopeComponents during
        /// BuildGUILayout and not re-read afterwards. LoadSettings uses this cached reference, not
        /// the live HAL value, to call SetConfigurationMode after a restore; it stays null until
        /// BuildGUILayout has run.
        /// </summary>
        private EHALMicroscope _theMicroscope;
		private IMainForm _theMainForm;
		/// <summary>
		/// Created in BuildGUILayout. DisplayOff_Click shows it in Touchhandler mode so the next
		/// touch anywhere raises OnScreenTouchedEvent and brings the backlight back.
		/// </summary>
		private TabPage6_FullScreenForm _theFullscreenForm;
        /// <summary>
        /// True while the backlight is on as far as this page knows. DisplayOff_Click acts only
        /// while it is true and sets it false; the fullscreen touch handler sets it back to true,
        /// so a second press on Switch off while dark does nothing.
        /// </summary>
        private bool _bDisplayBacklightEnabled = true;

        /// <summary>
        /// Caption and text of the confirmation box that Calibrate_Click shows before starting
        /// calibration; filled by LoadLocalizedStrings.
        /// </summary>
        private string _sLabelConfimationBoxCaption;
        private string _sLabelConfirmationBox;

        /// <summary>
        /// Caption and text of the box that asks whether to launch the service-mode programs after
        /// the version dialog.
        /// </summary>
        private string _slabelSTP6000TestCaption;
        private string _slabelSTP6000TestText;

        /// <summary>
        /// Message shown when the style flag was changed in the version dialog; its "{0}"
        /// placeholder is replaced with "New Style" or "Old Style".
        /// </summary>
        private string _sStyleMessageText;
        private string _sStyleMessageCaption;

        #region Locanized Strings

        /// <summary>
        /// Language names shown in labelLanguage by ShowSelectedLangText, indexed in the same order
        /// as the toolbar buttons. They stay empty until LoadLocalizedStrings runs.
        /// </summary>
        private string _sLangEnglish = "";
        private string _sLangGerman = "";
        private string _sLangFrench = "";
        private string _sLangSpanish = "";
        private string _sLangItalian = "";

        /// <summary>
        /// Texts copied onto the labels and buttons by SetLocalizedStrings, reloaded on every
        /// culture change.
        /// </summary>
        private string _slabelMicSettings = "";
        private string _slabelDisplay = "";
        private string _slabelBrightness = "";
        private string _slabelCalibrate = "";
        private string _slabelVersion = "";

        private string _sbuttonSave = "";
        private string _sbuttonRestore = "";
        private string _sbuttonDisplayOff = "";

        private string _sTextVersions = "";

        /// <summary>
        /// File name is built per microscope so backups of different stands on one disk do not
        /// overwrite each other, e.g. name "DM" and serial "123" give "\Hard
        /// Disk\JALTETORUserSettings-DM (SN 123).xml". Any missing or empty part falls back to the plain
        /// file name.
        /// </summary>
        private string _settingsFile
        {
            // Evaluated anew on each access, so CanLoad and LoadSettings always follow the
            // microscope currently attached. The checks run in order, and the first missing link
            // returns the plain name.
            get
            {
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
                if (Global.theHAL.Microscope.Microscope == null)
                {
                    return "\\Hard Disk\\JALTETORUserSettings.xml";
                }
                string serial = Global.theHAL.Microscope.Microscope.SerialNumber;
                string name = Global.theHAL.Microscope.Name;
                // SerialNumber is not checked. String.Format renders a null argument as an empty
                // string, so a null serial with name "DM" gives "\Hard
                // Disk\JALTETORUserSettings-DM (SN ).xml".
                return String.Format("{0}-{1} (SN {2}).xml", "\\Hard Disk\\JALTETORUserSettings", name, serial);
            }
        }

        
        /// <summary>
        /// CanSave tests only whether this directory exists, so the Save button is enabled whenever
        /// the drive is present, whether or not a backup file is there yet.
        /// </summary>
        private string _settingsDrive = "\\Hard Disk";

        /// <summary>
        /// Status texts that SaveSettings and LoadSettings push to Global.theInitStatus while the
        /// splash is open. _sTextUnknown also fills version lines whose component is absent.
        /// </summary>
        private string _sTextErrorLoadSettings = "";
        private string _sTextPrepareSettings = "";
        private string _sTextLoadingDone = "";
        private string _sTextLoadSettings = "";
        private string _sTextErrorSaveSettings = "";
        private string _sTextSaveSettings = "";
        private string _sTextUnknown = "";
        #endregion
		#endregion

        #region CTor, DTor, Init

        /// <summary>
        /// Calls InitializeComponent, which lays the page out for the new style. For the old style
        /// it then moves every control to another position and recolours the three separator
        /// panels. It does not load icons or strings, so BuildGUILayout must follow before the page
        /// is shown.
        /// </summary>
        public TabPage6Form(IMainForm mainForm)
        {
            InitializeComponent();

            if (!CurrentStyleAssemblyName.IsNewStyle)
            {
                LanguageToolbar.Location = new Point(10, 53);
                SaveButton.Location = new Point(38, 183);
                DisplayOffButton.Location = new Point(38, 295);
                RestoreButton.Location = new Point(280, 183);
                BrightnessUpDown.Location = new Point(280, 295);
                label1.Location = new Point(21, 259);
                label2.Location = new Point(21, 371);
                labelLanguage.Location = new Point(17, 10);
                labelMicSettings.Location = new Point(21, 145);
                CalibrateButton.Location = new Point(38, 404);
                label4.Location = new Point(262, 259);
                label5.Location = new Point(263, 371);
                VersionButton.Location = new Point(280, 404);
                bravozaMiniButton1.Location = new Point(445, 404);
                panel1.Location = new Point(11, 134);
                panel2.Location = new Point(11, 246);
                panel3.Location = new Point(11, 358);
                // The separator panels are black from InitializeComponent; only the old style
                // gives them the style's line colour.
                panel1.BackColor = CurrentStyleAssemblyName.LineBackColor;
                panel2.BackColor = CurrentStyleAssemblyName.LineBackColor;
                panel3.BackColor = CurrentStyleAssemblyName.LineBackColor;
            }
            
			// MainfForm
			_theMainForm = mainForm;
        }

        /// <summary>
        /// Creating and decorating GUI elements, subscribing to events
        /// </summary>
        public override void BuildGUILayout()
        {
			// Fullscreen Form
            _theFullscreenForm = new TabPage6_FullScreenForm();

            // Must run after _theFullscreenForm is created. SubscribeEventhandlers attaches the
            // touch handler only when that form is non-null.
            SubscribeEventhandlers();

            // Map every possibly needed microscope objects in advance
            InternalMapMicroscopeComponents();

            // LoadIcons raises the toolbar to five buttons, up from the two set in
            // InitializeComponent. This has to happen before PreSelectCurrentLanguage so that
            // indexes 0 to 4 exist.
            LoadIcons();

            // Strings must be loaded before they are applied, and before PreSelectCurrentLanguage,
            // which copies one of the _sLang* fields into labelLanguage.
            LoadLocalizedStrings();

            SetLocalizedStrings();

            PreSelectCurrentLanguage();
            BrightnessUpDown.Visible = true;
        }
        /// <summary>
        /// Starts the 1000 ms timer that refreshes Save and Restore availability while the page is
        /// active. DeactivateSubControls stops it again.
        /// </summary>
        protected override void ActivateSubControls()
        {
            base.ActivateSubControls();
            usbStickTimer.Enabled = true;
        }
        protected override void DeactivateSubControls()
        {
            base.DeactivateSubControls();
            usbStickTimer.Enabled = false;
        }

        #endregion

        #region Public Update Methods

        /// <summary>
        /// Copies the current hardware brightness into the counter so it matches the display, then
        /// refreshes the Save and Restore buttons. The counter is left unchanged when no display
        /// object exists.
        /// </summary>
        public override void UpdateData()
        {
            if (Global.theHAL.Display != null)
            {
                int br = Global.theHAL.Display.Brightness;
                BrightnessUpDown.DataValue = br;
            }
            ShowSaveRestoreCapabilities();
        }

        /// <summary>
        /// Restore requires both conditions. With the drive present and no backup file, Save is
        /// enabled and Restore disabled; without the drive both are disabled, even if CanLoad would
        /// be true.
        /// </summary>
        void ShowSaveRestoreCapabilities()
        {
            if (CanSave)
            {
                SaveButton.Enabled = true;

                RestoreButton.Enabled = false;
                
                if (CanLoad)
                {
                    RestoreButton.Enabled = true;
                }
            }
            else
            {
                SaveButton.Enabled = false;

                RestoreButton.Enabled = false;
            }
        }

        #endregion

        #region Private Initialization Methods
        
        private void SubscribeEventhandlers()
        {
            // Reloads and reapplies the localized texts whenever the shared ResourceManager
            // switches culture, including switches started by Language_Click.
            ResourceManager.Instance.CultureChanged += new EventHandler( Instance_CultureChanged );
			
			// Local event handler for full screen form events
            if (_theFullscreenForm != null)
            {
                // The only route by which a touch on the blank fullscreen form reaches this page.
                this._theFullscreenForm.OnScreenTouchedEvent += new System.EventHandler(_theFullscreenForm_OnScreenTouchedEvent);
            }
        }

        private void InternalMapMicroscopeComponents()
        {
            // Takes a snapshot of the HAL microscope reference for later use in LoadSettings.
            _theMicroscope = Global.theHAL.Microscope;
        }

        /// <summary>
        /// Set all Localized Strings to the GUI elements
        /// </summary>
        private void SetLocalizedStrings()
        {
            // labelLanguage is not set here. Its text comes only from ShowSelectedLangText, so it
            // changes only at preselection or on a toolbar click.
            labelMicSettings.Text = _slabelMicSettings;

            label1.Text = _slabelDisplay;
            label4.Text = _slabelBrightness;

            label2.Text = _slabelCalibrate;
            label5.Text = _slabelVersion;

            SaveButton.Text = _sbuttonSave;
            RestoreButton.Text = _sbuttonRestore;
            DisplayOffButton.Text = _sbuttonDisplayOff;
        }

        /// <summary>
        /// Load all possibly needed localized Strings
        /// </summary>
        private void LoadLocalizedStrings()
        {
            // Every value is read from the shared ResourceManager in its current culture. This
            // method runs once in BuildGUILayout and again on every CultureChanged event.
            _sLangEnglish       = ResourceManager.Instance.GetString("General_English");
            _sLangSpanish       = ResourceManager.Instance.GetString("General_Spanish");
            _sLangItalian       = ResourceManager.Instance.GetString("General_Italian");
            _sLangFrench        = ResourceManager.Instance.GetString("General_French");
            _sLangGerman        = ResourceManager.Instance.GetString("General_German");

            _slabelMicSettings  = ResourceManager.Instance.GetString("TabPage6_LabelMicSettings");
            _slabelDisplay      = ResourceManager.Instance.GetString("TabPage6_LabelDisplay");
            _slabelBrightness   = ResourceManager.Instance.GetString("TabPage6_LabelBrightness");
            _slabelCalibrate    = ResourceManager.Instance.GetString("TabPage6_LabelCalibrate");
            _slabelVersion      = ResourceManager.Instance.GetString("TabPage6_LabelMicVersion");

            _sbuttonSave        = ResourceManager.Instance.GetString("TabPage6_ButtonSave");
            _sbuttonRestore     = ResourceManager.Instance.GetString("TabPage6_ButtonRestore");
            _sbuttonDisplayOff  = ResourceManager.Instance.GetString("TabPage6_ButtonDisplayOff");
            
            _sTextVersions      = ResourceManager.Instance.GetString("General_Versions");

            _sLabelConfirmationBox = ResourceManager.Instance.GetString("TabPage6_LabelConfirmationBox");
            _sLabelConfimationBoxCaption = ResourceManager.Instance.GetString("TabPage6_LabelConfirmationBoxCaption");
            _slabelSTP6000TestCaption = ResourceManager.Instance.GetString("TabPage6_LabelSTP6000TestCaption");
            _slabelSTP6000TestText = ResourceManager.Instance.GetString("TabPage6_LabelSTP6000TestText");

            _sTextErrorLoadSettings = ResourceManager.Instance.GetString("TabPage6_ErrorLoadSettings");
            _sTextPrepareSettings   = ResourceManager.Instance.GetString("TabPage6_PrepareRestart");
            _sTextLoadingDone       = ResourceManager.Instance.GetString("TabPage6_LoadingDone");
            _sTextLoadSettings      = ResourceManager.Instance.GetString("TabPage6_LoadSettings");

            _sTextErrorSaveSettings  = ResourceManager.Instance.GetString("TabPage6_ErrorSaveSettings");
            _sTextSaveSettings       = ResourceManager.Instance.GetString("TabPage6SaveSettings");
            _sTextUnknown            = ResourceManager.Instance.GetString("General_Unknown");

            _sStyleMessageText      = ResourceManager.Instance.GetString("TabPage6_StyleMessageText");
            _sStyleMessageCaption   = ResourceManager.Instance.GetString("TabPage6_StyleMessageCaption");
        }

        /// <summary>
        /// Preselect the item of the toolbar, according to the current language
        /// </summary>
        private void PreSelectCurrentLanguage()
        {
             // Only these five exact native names select a button. A culture whose NativeName is,
             // for example, "English (United States)" leaves SelectedButtonIndex at its previous
             // value, which is -1 from InitializeComponent on first use, so the label then shows
             // the fixed "not yet supported" text.
             if (ResourceManager.Instance.Culture.NativeName == "English")
                 LanguageToolbar.SelectedButtonIndex = 0;
             else if (ResourceManager.Instance.Culture.NativeName == "Deutsch")
                 LanguageToolbar.SelectedButtonIndex = 1;
             else if (ResourceManager.Instance.Culture.NativeName == "français")
                 LanguageToolbar.SelectedButtonIndex = 2;
             else if (ResourceManager.Instance.Culture.NativeName == "español")
                 LanguageToolbar.SelectedButtonIndex = 3;
             else if (ResourceManager.Instance.Culture.NativeName == "italiano")
                 LanguageToolbar.SelectedButtonIndex = 4;

             // Shows the name of the selected language, or the fallback text for an unmatched
             // index.
             ShowSelectedLangText(LanguageToolbar.SelectedButtonIndex);
        }

        /// <summary>
        /// Load all needed icons from resources
        /// </summary>
        private void LoadIcons()
        {
			// get assembly to load
			Assembly assembly;
			
			// Get the assembly, that the LMSIconButton (somewhere) is contained in
			assembly = typeof(BRAVOZA2TextLinesButton).Module.Assembly;

            // Reused for every bitmap. Each new Bitmap is handed to an image list and is not
            // disposed here.
            Image imgIcon;

            // Language ToolBar
            LanguageToolbar.ToolbarImageList.ImageSize = new Size(46, 28);
			// Must precede the Items[0..4] assignments below. InitializeComponent creates the
			// toolbar with only two buttons.
			LanguageToolbar.NoOfButtons = 5;
            // Englisch
			imgIcon = new Bitmap(assembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".flagicon_uk.png"));
			LanguageToolbar.ToolbarImageList.Images.Add( imgIcon );
            // Deutsch
			imgIcon = new Bitmap(assembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".flagicon_germany.png"));
			LanguageToolbar.ToolbarImageList.Images.Add( imgIcon );
            // Frech
			imgIcon = new Bitmap(assembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".flagicon_france.png"));
			LanguageToolbar.ToolbarImageList.Images.Add( imgIcon );
            // Spanish
			imgIcon = new Bitmap(assembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName  + ".flagicon_spain.png"));
			LanguageToolbar.ToolbarImageList.Images.Add( imgIcon );
            // Italian
			imgIcon = new Bitmap(assembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName  + ".flagicon_italy.png"));
			LanguageToolbar.ToolbarImageList.Images.Add( imgIcon );

            
			// Button i shows image i, so button index, image index and language index are one and
			// the same.
			LanguageToolbar.Items[0].ImageIndex = 0;
			LanguageToolbar.Items[1].ImageIndex = 1;
			LanguageToolbar.Items[2].ImageIndex = 2;
			LanguageToolbar.Items[3].ImageIndex = 3;
			LanguageToolbar.Items[4].ImageIndex = 4;
        
            // CalibrateButton
			this.CalibrateButton.ImageList = new ImageList();
			this.CalibrateButton.ImageList.ImageSize = new Size(CurrentStyleAssemblyName.IconSize, CurrentStyleAssemblyName.IconSize);
			imgIcon = new Bitmap(assembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".CalibrateLarge_Icon.png"));
			this.CalibrateButton.ImageList.Images.Add(imgIcon);
			imgIcon = new Bitmap(assembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".CalibrateLarge_Icon_selected.png"));
			this.CalibrateButton.ImageList.Images.Add(imgIcon);
			this.CalibrateButton.ImageIndex = 0;
			this.CalibrateButton.ImageIndexSelected = 1;

            // VersionButton
			this.VersionButton.ImageList = new ImageList();
			this.VersionButton.ImageList.ImageSize = new Size(CurrentStyleAssemblyName.IconSize, CurrentStyleAssemblyName.IconSize);
			imgIcon = new Bitmap(assembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".VersionLarge_Icon.png"));
			this.VersionButton.ImageList.Images.Add(imgIcon);
			imgIcon = new Bitmap(assembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".VersionLarge_Icon_selected.png"));
			this.VersionButton.ImageList.Images.Add(imgIcon);
			this.VersionButton.ImageIndex = 0;
			this.VersionButton.ImageIndexSelected = 1;
        }

        /// <summary>
        /// Maps a toolbar index to a language name. Any index outside 0 to 4, such as -1 when
        /// nothing is selected, gets a fixed English sentence that is not localized.
        /// </summary>
        private void ShowSelectedLangText(int idx)
        {
            switch (idx)
            {
                case 0:
                    labelLanguage.Text = _sLangEnglish;
                    break;
                case 1:
                    labelLanguage.Text = _sLangGerman;
                    break;
                case 2:
                    labelLanguage.Text = _sLangFrench;
                    break;
                case 3:
                    labelLanguage.Text = _sLangSpanish;
                    break;
                case 4:
                    labelLanguage.Text = _sLangItalian;
                    break;
                default:
                    labelLanguage.Text = "This Language is not yet supported.";
                    break;
            }

        }

        #endregion

        #region Private Display Methods

        /// <summary>
        /// Calls into the core object with the main form's window. It does nothing when the main
        /// form or its core object is missing, so the fullscreen form may still show while the
        /// backlight state is unchanged.
        /// </summary>
        private void EnableBacklight(bool bState)
        {
            if(_theMainForm != null)
            {
                if (_theMainForm.theWinCECoreObject != null)
                {
                    _theMainForm.theWinCECoreObject.DisplayEnableBacklight(bState, _theMainForm.theForm);
                }
            }
        }

        #endregion

        #region Private Version and Calibration Methods

        /// <summary>
        /// Drops the last dot-separated part only when the dot and what follows are more than three
        /// characters long. Examples: "1.2.3.1234" has its last dot at 5 and length 10, 10 - 5 = 5
        /// &gt; 3, giving "1.2.3". "1.2.34" has its dot at 3 and length 6, 3 is not &gt; 3, so it
        /// stays. "1.2.345" gives "1.2". A dot at position 0 is ignored, and a null argument
        /// throws.
        /// </summary>
        private string RemoveBuildNr(string sVersion)
        {
            string sShortVersion = sVersion;
            int index = sVersion.LastIndexOf(".");
            if (index > 0)
            {
                if (sVersion.Length - index > 3)
                {
                    sShortVersion = sShortVersion.Remove(index, sVersion.Length - index);
                }
            }
            return sShortVersion;

        }
        /// <summary>
        /// Builds the version text from label and value pairs. Values default to the localized
        /// "unknown" text and are filled from the firmware versions of the components present. In
        /// the Pioneer branch the condenser and CTR lines start empty and appear, relabelled "AFC"
        /// and "XY Axes", only when the autofocus or stage object exists. In the other branch the
        /// labels stay fixed and missing parts read "unknown".
        /// </summary>
        private void ShowVersionInfoBox()
        {
            string sTouchVersion = "Touch Panel:  ";
            string sMasterVersion = "\nMaster:  ";
            string sConDenserVersion = "\nCondenser:  ";
            string sCTRVersion = "\nCTR:  ";
            string sMainGUIVersion = RemoveBuildNr(Global.sVersion);
            string sMasterText = _sTextUnknown;
            string sConDenserText = _sTextUnknown;
            string sCTRText = _sTextUnknown;
            // Passed into the dialog constructor as true and afterwards overwritten with the
            // dialog's StartSTP6000ServiceMode, so only the dialog's answer decides whether the
            // service-mode prompt follows.
            bool pressF12 = true;
            // Receives the style flag as the dialog leaves it. The dialog starts from
            // AppSettings.NewStyle, so a difference afterwards means the user toggled it inside
            // the dialog.
            bool m_oIsNewStyle;

            if (Global.theHAL.Microscope != null)
            {
                // Replaces the generic Master label with one prefixed by the microscope name.
                sMasterVersion = "\n" + Global.theHAL.Microscope.Name + " Master:  ";

                if (Helper.IsPioneer())
                {
                    sConDenserVersion = "";
                    sCTRVersion = "";
                    sConDenserText = "";
                    sCTRText = "";
                    sMasterText = RemoveBuildNr(Global.theHAL.Microscope.FirmwareVersion);
                    if (Global.theHAL.Microscope.Stage != null)
                    {
                        sCTRVersion = "\nXY Axes:  ";
                        sCTRText = RemoveBuildNr(Global.theHAL.Microscope.Stage.FirmwareVersion);
                    }
                    if (Global.theHAL.Microscope.LEDAutofocus != null)
                    {
                        sConDenserVersion = "\nAFC:  ";
                        sConDenserText = RemoveBuildNr(Global.theHAL.Microscope.LEDAutofocus.FirmwareVersion);
                    }
                }
                else
                {
                    sMasterText = RemoveBuildNr(Global.theHAL.Microscope.FirmwareVersion);
                    if (Global.theHAL.Microscope.CondenserTurret != null)
                    {
                        sConDenserText = RemoveBuildNr(Global.theHAL.Microscope.CondenserTurret.FirmwareVersion);
                    }
                    if (Global.theHAL.Microscope.Stage != null)
                    {
                        sCTRText = RemoveBuildNr(Global.theHAL.Microscope.Stage.FirmwareVersion);
                    }
                }
            }

            // Runs after both branches, and even when no microscope is mapped, so a Viper stand
            // shows only the touch panel and master lines.
            if (Helper.IsViperStative())
            {
                sCTRVersion = "";
                sCTRText = "";
                sConDenserText = "";
                sConDenserVersion = "";
            }

            StringBuilder sText = new StringBuilder();
            // Joins the eight pieces in order. Each label but the first begins with a newline, and
            // an emptied label/value pair simply vanishes, for example "Touch Panel:  1.2.3\nDM
            // Master:  4.5" when both other lines are cleared.
            sText.AppendFormat("{0}{1}{2}{3}{4}{5}{6}{7}", sTouchVersion, sMainGUIVersion, sMasterVersion,
                sMasterText, sConDenserVersion, sConDenserText, sCTRVersion, sCTRText);


            // Both results are read inside the using block, before the dialog is disposed.
            using (BRAVOZAMessageBox dlgVersion = new BRAVOZAMessageBox(BRAVOZAMessageBox.eMessageboxType.Standard, _theMainForm.theForm, pressF12))
            {
                dlgVersion.IsNewStyle = AppSettings.NewStyle;
                dlgVersion.ShowDialog(_sTextVersions, sText.ToString());
                pressF12 = dlgVersion.StartSTP6000ServiceMode;
                m_oIsNewStyle = dlgVersion.IsNewStyle;
            }

            // Lets queued window messages, such as repaints of the area the closed dialog covered,
            // be processed before the next dialog opens.
            for (int i = 0; i < 5; i++ )
            {
                Application.DoEvents();
            }

            // After confirmation, starts the two executables from "\FFSDisk" one after the other,
            // reusing the same Process object with new StartInfo. Any exception, such as a missing
            // executable, is swallowed so the style check below still runs.
            if (pressF12)
            {
                try
                {
                    BRAVOZAConfirmationBox dlgServiceMode =
                        new BRAVOZAConfirmationBox(_slabelSTP6000TestCaption, _slabelSTP6000TestText);
                    dlgServiceMode.ShowDialog();

                    if (dlgServiceMode.DialogResult == DialogResult.OK)
                    {
                        Process serviceProcess = new Process();
                        serviceProcess.StartInfo = new ProcessStartInfo("\\FFSDisk\\SetAutostartSTP6000ServiceMode.exe", "");
                        serviceProcess.Start();
                        serviceProcess.StartInfo = new ProcessStartInfo("\\FFSDisk\\EnableMouseCursor.exe", "");
                        serviceProcess.Start();
                    }
                    dlgServiceMode.Dispose();
                }
                catch (Exception)
                {
                }
            }

            // Acts only when the dialog changed the style flag. The new value is written to
            // AppSettings and saved only if the user confirms; on cancel the stored style stays as
            // it was.
            if (AppSettings.NewStyle != m_oIsNewStyle)
            {
                string sUserMsg = _sStyleMessageText.Replace("{0}", m_oIsNewStyle ? "New Style" : "Old Style");
                BRAVOZAConfirmationBox Dlg = 
                    new BRAVOZAConfirmationBox(_sStyleMessageCaption, sUserMsg);
                Dlg.ShowDialog();

                if (Dlg.DialogResult == DialogResult.OK)
                {
                    AppSettings.NewStyle = m_oIsNewStyle;
                    AppSettings.Save();
                }
            }
        }
        #endregion
        
        #region Internal Event Methods

        /// <summary>
        /// Refreshes the page's cached strings and control texts for the new culture.
        /// </summary>
        private void Instance_CultureChanged(object sender, EventArgs e)
        {
            LoadLocalizedStrings();
           
            SetLocalizedStrings();
        }

		#endregion
	
        #region Button Events

        /// <summary>
        /// The fullscreen form is hidden in every mode. In Touchhandler mode the backlight is
        /// turned back on only if this page had turned it off; in ScreenSaver mode the screensaver
        /// is unloaded and the backlight flag is left alone.
        /// </summary>
        private void _theFullscreenForm_OnScreenTouchedEvent(object sender, EventArgs e)
        {
			// Always hide the fullscreen form
			// and switch fullscreen mode dependend
            _theFullscreenForm.Hide();

			if ( _theFullscreenForm.FullscreenMode == TabPage6_FullScreenForm.eFullscreenMode.Touchhandler )
			{
				// Reset backlight switch off action
				if ( _bDisplayBacklightEnabled == false )
				{
					_bDisplayBacklightEnabled = true;
					EnableBacklight( _bDisplayBacklightEnabled );
				}
			} 
			else if ( _theFullscreenForm.FullscreenMode == TabPage6_FullScreenForm.eFullscreenMode.ScreenSaver )
			{
				// Reset screen save action
				_theFullscreenForm.UnloadScreensaver();
				return;
			}
		}

        private void Exit_Click(object sender, EventArgs e)
        {
            // The host closes the application on this page's ExitMainApplication.
            OnExitMainApplication(this, e);
        }
		
        /// <summary>
        /// Switches the light off in two ways, first through the HAL display and then through the
        /// core object via EnableBacklight(false). It then shows the fullscreen form in
        /// Touchhandler mode so that the next touch lands on it and restores the backlight.
        /// </summary>
        private void DisplayOff_Click(object sender, EventArgs e)
        {
            if (_bDisplayBacklightEnabled == true)
            {
                _bDisplayBacklightEnabled = false;
                Global.theHAL.Display.BacklightOff();
                
                EnableBacklight(_bDisplayBacklightEnabled);

                _theFullscreenForm.FullscreenMode = 
                    TabPage6_FullScreenForm.eFullscreenMode.Touchhandler;
                _theFullscreenForm.Show();
            }
        }
        
        /// <summary>
        /// Runs calibration only after the user confirms and only when the core object exists. The
        /// call runs on a background thread while the UI thread waits in 500 ms Join slices and
        /// pumps messages between them, so the window keeps repainting during the blocking call.
        /// </summary>
        private void Calibrate_Click(object sender, EventArgs e)
        {
			// Bring the message box up (as hard modal form)
			BRAVOZAConfirmationBox m_Cal = new BRAVOZAConfirmationBox( _sLabelConfimationBoxCaption,_sLabelConfirmationBox );
			m_Cal.ShowDialog();
			
			if ( m_Cal.DialogResult == DialogResult.OK )
			{
				if ( _theMainForm != null )
				{
					if ( _theMainForm.theWinCECoreObject != null )
					{
						ThreadedTouchCalibration threadedCalibration = new ThreadedTouchCalibration();
						Thread calibrateThread = new Thread( new ThreadStart(threadedCalibration.Calibrate) );
                        calibrateThread.Name = "Calibrate";
                        // A background thread does not keep the process alive if the application
                        // exits mid-calibration.
                        calibrateThread.IsBackground = true;
						// Must be set before Start, because Calibrate reads theCore on the new
						// thread and does nothing when it is null.
						threadedCalibration.theCore = _theMainForm.theWinCECoreObject;
						calibrateThread.Start();
                        // Join(500) returns false while the thread still runs, so the loop ends
                        // only when TouchCalibration has returned.
                        while (!calibrateThread.Join(500))
                        {
                            // Since this thread is a busy waiting thread, we have to Do something else (also a busy waiting thread:)
                            System.Windows.Forms.Application.DoEvents();
                        }
                        
						CalibrateButton.Checked = false;
					}
				    
				}
			}
			   
            // Reached on every path, whether cancelled, without a core, or after calibration, so
            // the check button never stays pressed.
            CalibrateButton.Checked = false;

			m_Cal.Dispose();
        }

        /// <summary>
        /// Takes the index of the clicked toolbar button, updates the language label, then switches
        /// the application culture and stores the matching two-letter code as the current user's
        /// favourite language. An index outside 0 to 4 changes only the label.
        /// </summary>
        private void Language_Click(object sender, EventArgs e)
        {
            int idx = LanguageToolbar.SelectedButtonIndex;

            ShowSelectedLangText(idx);

            switch (idx)
            {
                case 0:
                    Global.SetCultureChanged(this, new CultureInfo("en"));
                    Global.theUserManager.CurrentUser.FavoriteLanguage = "en";
                    break;
                case 1: 
                    Global.SetCultureChanged(this, new CultureInfo("de"));
                    Global.theUserManager.CurrentUser.FavoriteLanguage = "de";
                    break;
                case 2:
                    Global.SetCultureChanged(this, new CultureInfo("fr"));
                    Global.theUserManager.CurrentUser.FavoriteLanguage = "fr";
                    break;
                case 3:
                    Global.SetCultureChanged(this, new CultureInfo("es"));
                    Global.theUserManager.CurrentUser.FavoriteLanguage = "es";
                    break;
                case 4:
                    Global.SetCultureChanged(this, new CultureInfo("it"));
                    Global.theUserManager.CurrentUser.FavoriteLanguage = "it";
                    break;
                default:
                    break;
            }

        }

		/// <summary>
		/// Writes the counter value, ranged 1 to 17 by InitializeComponent, to the display hardware
		/// and saves it to AppSettings at once, on every step. The increase handler below is
		/// identical. Nothing happens when no display object exists.
		/// </summary>
		private void Brightness_DataValueDecreased(object sender, EventArgs e)
		{
			if (Global.theHAL.Display != null)
			{
				int br = BrightnessUpDown.DataValue;
                Global.theHAL.Display.Brightness = br;
                AppSettings.DisplayBrightnes = br;
                AppSettings.Save();
			}
		}

		private void Brightness_DataValueIncreased(object sender, EventArgs e)
		{
			if (Global.theHAL.Display != null)
			{
				int br = BrightnessUpDown.DataValue;
                Global.theHAL.Display.Brightness = br;
                AppSettings.DisplayBrightnes = br;
                AppSettings.Save();
			}
		}

        /// <summary>
        /// The version dialog and its follow-up prompts are all modal. The button is unchecked only
        /// after they close.
        /// </summary>
        private void Version_Click(object sender, EventArgs e)
        {
            ShowVersionInfoBox();
            VersionButton.Checked = false;
        }

        private void This_MouseDown(object sender, MouseEventArgs e)
        {
            
        }

        void SaveSettings_Click(object sender, EventArgs e)
        {
            SaveSettings();
        }
        void LoadSettings_Click(object sender, EventArgs e)
        {
            LoadSettings();
        }

        /// <summary>
        /// True whenever the settings drive directory exists; nothing about the file or free space
        /// is checked.
        /// </summary>
        bool CanSave
        {
            get
            {
                if (Directory.Exists(_settingsDrive))
                {
                    return (true);
                }
                return false;
            }
        }
        /// <summary>
        /// Looks for the per-microscope file name computed at this moment, so attaching a different
        /// stand changes the answer.
        /// </summary>
        bool CanLoad
        {
            get
            {
                 if (File.Exists(_settingsFile))
                 {
                     return true;
                 }
                 return false;
            }
        }


        /// <summary>
        /// Rechecks availability first and uses SaveButton.Enabled as the result, so a drive
        /// removed since the last timer tick aborts before the splash opens. In demo mode, or
        /// without a mapped microscope, no file is written but the splash still shows "Finish
        /// saving." for 2 s.
        /// </summary>
        void SaveSettings()
        {
            // Always verify if saving and restore is possible, this time is needed due to the hotswap capability of the FFS
            ShowSaveRestoreCapabilities();
            if (!SaveButton.Enabled)
            {
                return;
            }
            Global.theInitStatus.Splash.Open();

            Global.theInitStatus.Message = _sTextSaveSettings;

            if ((Global.DemoMode == false) 
                && (Global.theHAL != null)
                && (Global.theHAL.Microscope != null)
                && (Global.theHAL.Microscope.Microscope != null))
            {
                try
                {
                    UserSettings userSettings = new UserSettings();

                    userSettings.SerialNumber = Global.theHAL.Microscope.Microscope.SerialNumber;
                    userSettings.Microscope = Global.theHAL.Microscope.Microscope.Name;
                    if (Helper.IsPioneer())
                    {
                        userSettings.CustomerSettings = Global.theHAL.Microscope.Microscope.GetCustomerSettings();
                    }
                    else
                    {
                        // On stands other than Pioneer two snapshots are stored. The customer
                        // settings are read first; after CopySettings(5) and CopySettings(1), a
                        // second GetCustomerSettings call is stored as FactorySettings, and
                        // CopySettings(6) follows. Reordering these calls changes which data ends
                        // up in each field.
                        userSettings.CustomerSettings = Global.theHAL.Microscope.Microscope.GetCustomerSettings();
                        Global.theHAL.Microscope.Microscope.CopySettings(5);
                        Global.theHAL.Microscope.Microscope.CopySettings(1);
                        userSettings.FactorySettings = Global.theHAL.Microscope.Microscope.GetCustomerSettings();
                        Global.theHAL.Microscope.Microscope.CopySettings(6);
                    }

                    userSettings.SaveAs(_settingsFile);
                }
                catch (Exception ex)
                {
                    // On failure the error text and exception message stay on the splash for 4 s,
                    // the service code is cleared, and the method still continues to the finishing
                    // message and closes the splash.
                    Global.Log.WriteLine(ex, "catch Exception");
                    Global.theInitStatus.SetStatusText(_sTextErrorSaveSettings);
                    Global.theInitStatus.SetServiceCode(ex.Message);
                    Thread.Sleep(4000);
                    Global.theInitStatus.SetServiceCode("");
                }
            }
            SaveLogs();
            Global.theInitStatus.Message = "Finish saving.";
            Thread.Sleep(2000);
            Global.theInitStatus.Splash.Close();
        } // SaveSetttings


        void SaveLogs()
        {
        }
        /// <summary>
        /// Load settings file given by _settingsFile
        /// </summary>
        void LoadSettings()
        {
            // Always verify if saving and restore is possible, this time is needed due to the hotswap capability of the FFS
            ShowSaveRestoreCapabilities();
            // The gate reuses SaveButton, so it depends only on the drive being present. Whether
            // the file exists is checked inside the try block.
            if (!SaveButton.Enabled)
            {
                return;
            }
            // In demo mode, or without a mapped microscope, nothing happens and no splash is
            // opened.
            if ((Global.DemoMode == false) 
                && (Global.theHAL != null)
                && (Global.theHAL.Microscope != null)
                && (Global.theHAL.Microscope.Microscope != null)
                )
            {
                Global.theInitStatus.SetStatusText(_sTextLoadSettings);
                Global.theInitStatus.Splash.Open();

                try
                {
                    // The file is checked again because it may have disappeared since the last
                    // timer tick.
                    if (!File.Exists(_settingsFile))
                    {
                        return;
                    }
            
                    UserSettings userSettings = new UserSettings();
                    userSettings.Load(_settingsFile);                   
                    // Pioneer stands receive only the customer settings. Other stands first
                    // receive FactorySettings, which is then written with CopySettings(2), with
                    // 200 ms pauses around that call, and then receive CustomerSettings. This
                    // mirrors the two snapshots taken in SaveSettings.
                    if (Helper.IsPioneer())
                    {
                        Global.theHAL.Microscope.Microscope.SetCustomerSettings(userSettings.CustomerSettings);
                    }
                    else
                    {
                        Global.theHAL.Microscope.Microscope.SetCustomerSettings(userSettings.FactorySettings);
                        System.Threading.Thread.Sleep(200);
                        Global.theHAL.Microscope.Microscope.CopySettings(2);	// Save to flash
                        System.Threading.Thread.Sleep(200);
                        Global.theHAL.Microscope.Microscope.SetCustomerSettings(userSettings.CustomerSettings);
                    }

                    // Each status text stays visible for 1.5 s before the next step.
                    Global.theInitStatus.SetStatusText(_sTextLoadingDone);
                    System.Threading.Thread.Sleep(1500);

                    Global.theInitStatus.SetStatusText(_sTextPrepareSettings);
                    System.Threading.Thread.Sleep(1500);
                
                    if (_theMicroscope != null && _theMicroscope.Microscope != null)
                    {
                        // Uses the reference cached at BuildGUILayout. It is skipped when that
                        // reference or its inner microscope is null.
                        _theMicroscope.Microscope.SetConfigurationMode(false, true);
                    }
                    Global.theInitStatus.Splash.Close();
                }
                catch (Exception ex)
                {
                    // On failure the error text and exception message stay for 2 s before the
                    // splash closes. The service code is not cleared here.
                    Global.Log.WriteLine(ex, "catch Exception");
                    Global.theInitStatus.SetStatusText(_sTextErrorLoadSettings);
                    Global.theInitStatus.SetServiceCode(ex.Message);
                    System.Threading.Thread.Sleep(2000);
                    Global.theInitStatus.Splash.Close();
                }

            }
        }

        /// <summary>
        /// Fires every 1000 ms while the page is active, so plugging in or removing the drive shows
        /// up within about a second.
        /// </summary>
        private void usbStickTimer_Tick(object sender, EventArgs e)
        {
            ShowSaveRestoreCapabilities();
        }

        #endregion

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// An exit button hidden by InitializeComponent. If shown, its click reaches Exit_Click.
        /// </summary>
        private BRAVOZAMiniButton bravozaMiniButton1;
        private BRAVOZAHorizontalToolbar LanguageToolbar;
        private System.Windows.Forms.Label labelLanguage;
        private System.Windows.Forms.Label labelMicSettings;
        private System.Windows.Forms.Label label3;
        private BRAVOZAMediumButton SaveButton;
        private BRAVOZAMediumButton RestoreButton;
        private BRAVOZAMediumButton DisplayOffButton;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label label1;
        private BRAVOZAMiniButton CalibrateButton;
        private System.Windows.Forms.Label label2;
        private BRAVOZAMiniButton VersionButton;
        /// <summary>
        /// InitializeComponent limits the counter to 1 to 17 in steps of 1. Its two change events
        /// both push the value to the display.
        /// </summary>
        private BRAVOZACounterLargeButton BrightnessUpDown;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        /// <summary>
        /// Interval 1000 ms. It is enabled only between ActivateSubControls and
        /// DeactivateSubControls.
        /// </summary>
        private System.Windows.Forms.Timer usbStickTimer;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes only the components container. The controls themselves are released by the
            // base class through the Controls collection.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays the page out for the new style; the constructor moves the controls for the old
        /// style. Save and Restore start disabled until ShowSaveRestoreCapabilities runs. The
        /// language toolbar starts with two buttons and no selection, and LoadIcons later raises it
        /// to five.
        /// </summary>
        private void InitializeComponent()
        {
            this.bravozaMiniButton1 = new BRAVOZAMiniButton();
            this.LanguageToolbar = new BRAVOZAHorizontalToolbar();
            this.labelLanguage = new System.Windows.Forms.Label();
            this.labelMicSettings = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.SaveButton = new BRAVOZAMediumButton();
            this.RestoreButton = new BRAVOZAMediumButton();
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
            this.usbStickTimer = new System.Windows.Forms.Timer();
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
            this.LanguageToolbar.Location = new System.Drawing.Point(8, 54);
            this.LanguageToolbar.Name = "LanguageToolbar";
            this.LanguageToolbar.NoOfButtons = 2;
            this.LanguageToolbar.SelectedButtonIndex = -1;
            this.LanguageToolbar.Size = new System.Drawing.Size(495, 72);
            this.LanguageToolbar.TabIndex = 2;
            this.LanguageToolbar.Text = "bravozaHorizontalToolbar1";
            this.LanguageToolbar.Click += new System.EventHandler(this.Language_Click);
            // 
            // labelLanguage
            // 
            this.labelLanguage.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.labelLanguage.ForeColor = CurrentStyleAssemblyName.LineBackColor;
            this.labelLanguage.Location = new System.Drawing.Point(15, 15);
            this.labelLanguage.Name = "labelLanguage";
            this.labelLanguage.Size = new System.Drawing.Size(454, 28);
            this.labelLanguage.Text = "Language";
            // 
            // labelMicSettings
            // 
            this.labelMicSettings.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.labelMicSettings.Location = new System.Drawing.Point(14, 156);
            this.labelMicSettings.Name = "labelMicSettings";
            this.labelMicSettings.Size = new System.Drawing.Size(350, 28);
            this.labelMicSettings.Text = "Microscope settings";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(17, 3);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(100, 16);
            this.label3.Text = "Language";
            // 
            // SaveButton
            // 
            this.SaveButton.AutoCheck = true;
            this.SaveButton.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            this.SaveButton.BlackSelectedBackground = false;
            this.SaveButton.Blinking = false;
            this.SaveButton.ButtonType = ButtonType.PushButton;
            this.SaveButton.Checked = false;
            this.SaveButton.Enabled = false;
            this.SaveButton.ImageIndex = -1;
            this.SaveButton.ImageIndexDisabled = -1;
            this.SaveButton.ImageIndexSelected = -1;
            this.SaveButton.ImageList = null;
            this.SaveButton.Location = new System.Drawing.Point(8, 191);
            this.SaveButton.Name = "SaveButton";
            this.SaveButton.Size = new System.Drawing.Size(207, 44);
            this.SaveButton.TabIndex = 7;
            this.SaveButton.Text = "Save";
            this.SaveButton.Click += new System.EventHandler(this.SaveSettings_Click);
            // 
            // RestoreButton
            // 
            this.RestoreButton.AutoCheck = true;
            this.RestoreButton.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            this.RestoreButton.BlackSelectedBackground = false;
            this.RestoreButton.Blinking = false;
            this.RestoreButton.ButtonType = ButtonType.PushButton;
            this.RestoreButton.Checked = false;
            this.RestoreButton.Enabled = false;
            this.RestoreButton.ImageIndex = -1;
            this.RestoreButton.ImageIndexDisabled = -1;
            this.RestoreButton.ImageIndexSelected = -1;
            this.RestoreButton.ImageList = null;
            this.RestoreButton.Location = new System.Drawing.Point(320, 191);
            this.RestoreButton.Name = "RestoreButton";
            this.RestoreButton.Size = new System.Drawing.Size(207, 44);
            this.RestoreButton.TabIndex = 8;
            this.RestoreButton.Text = "Restore";
            this.RestoreButton.Click += new System.EventHandler(this.LoadSettings_Click);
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
            this.CalibrateButton.AutoCheck = false;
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
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopLeft;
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
            // usbStickTimer
            // 
            this.usbStickTimer.Interval = 1000;
            this.usbStickTimer.Tick += new System.EventHandler(this.usbStickTimer_Tick);
            // 
            // TabPage6Form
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
            this.Controls.Add(this.RestoreButton);
            this.Controls.Add(this.SaveButton);
            this.Controls.Add(this.labelMicSettings);
            this.Controls.Add(this.labelLanguage);
            this.Controls.Add(this.LanguageToolbar);
            this.Controls.Add(this.bravozaMiniButton1);
            this.Name = "TabPage6Form";
            this.Size = new System.Drawing.Size(540, 480);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.This_MouseDown);
            this.ResumeLayout(false);
        }

        #endregion

		/// <summary>
		/// Holds the core object so that the parameterless ThreadStart used by Calibrate_Click can
		/// reach it on the worker thread.
		/// </summary>
		public class ThreadedTouchCalibration
		{
			/// <summary>
			/// Assigned by Calibrate_Click before the thread starts.
			/// </summary>
			public CoreWrapperClass theCore = null;
			
			/// <summary>
			/// Runs on the worker thread and blocks it until TouchCalibration returns. It does
			/// nothing when no core was assigned.
			/// </summary>
			public void Calibrate() 
			{
				if ( theCore != null )
				{
					theCore.TouchCalibration();
				}
			}
		}
    }
}
