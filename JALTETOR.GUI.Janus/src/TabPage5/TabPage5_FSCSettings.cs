/*
 * Provides a settings tab page whose buttons start initialisation of the left and right stages and
 * Z drives, move the diaphragm to its middle position and switch the Parzentrizitaet value of the
 * microscope. The constructor creates the designer controls and moves them for the old style.
 * BuildGUILayout must then run to load localized texts and icons, read the hardware references
 * from Global.theHAL, show only the controls whose hardware exists and subscribe to culture
 * changes. The button handlers act on the cached references and log CommunicationExceptions
 * instead of letting them propagate. Global.DemoMode shows every control even when hardware is
 * missing.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;
using VelmeTro.WinCE.QVGACompactGUI;
using VelmeTro.WinCE.HelperClasses;
using VelmeTro.WinCE.Interfaces.GUI;
using VelmeTro.Embedded;
using VelmeTro.Embedded.Hal;
using VelmeTro.QVGACompactGUI;
namespace JALTETOR.GUI.Janus.TabPage5
{
    /// <summary>
	/// Summary description for TabPage5_FSCSettings.
	/// </summary>
	public class TabPage5_FSCSettings : LASSubControlClass 
    {
         #region DataMembers

		// Localized Strings
        private string _slabelStage = string.Empty;
        private string _slabelZDrive = string.Empty;
        private string _slabelDiaphragm = string.Empty;
        private string _stextButtonInitStage = string.Empty;
        private string _stextButtonInitZDrive = string.Empty;
        private string _stextButtonDiaphragm = string.Empty;

        private IMainForm _theMainForm;
        /// <summary>
        /// Hardware references cached by InternalMapMicroscopeComponents. Each stays null when the
        /// microscope or that component is absent, and every handler checks for null before using
        /// it.
        /// </summary>
        private JanusDiaphragm _theDiaphragm;
        private ZDrive _theZDriveLeft;
        private ZDrive _theZDriveRight;
        private Stage _theStageLeft;
        private Stage _theStageRight;
        private EHALMicroscope _theMicroscope;
        private System.ComponentModel.IContainer components;
        private Label labelSaveDiaphragm;
        private Label labelInitZ;
        private Label labelInitXY;
        private BRAVOZASmallButton InitXYButton;
        private BRAVOZASmallButton InitZButton;
        private BRAVOZASmallButton DiaphragmButtonSet;
        /// <summary>
        /// Localized texts for the Parzentrizitaet label and its on and off buttons, filled by
        /// LoadLocalizedStrings.
        /// </summary>
        private string _labelParzentrizitaet;
        private Label labelActivateParzentrizitaet;
        private BRAVOZASmallButton ButtonActivateParzentrizitaet;
        private string _labelParzentrizitaetButtonDeactive;
        private string _labelParzentrizitaetButtonActive;
        private BRAVOZASmallButton ButtonDeactivateParzentrizitaet;
        private Panel panel1;
        private Panel panel2;
		#endregion

		#region METHODS

        /// <summary>
        /// Sets up the designer generated components, moves them 
        /// for the old style and stores the main form.
        /// </summary>
        public TabPage5_FSCSettings(IMainForm mainForm)
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // The designer positions are for the new style. The old style shifts the controls down
            // and right, for example InitXYButton moves from (26, 142) to (46, 203), and it
            // recolours the two separator panels.
            if (!CurrentStyleAssemblyName.IsNewStyle)
            {
                this.labelSaveDiaphragm.Location = new System.Drawing.Point(26, 288);
                this.labelInitZ.Location = new System.Drawing.Point(302, 163);
                this.labelInitXY.Location = new System.Drawing.Point(26, 163);
                this.InitXYButton.Location = new System.Drawing.Point(46, 203);
                this.InitZButton.Location = new System.Drawing.Point(322, 203);
                this.DiaphragmButtonSet.Location = new System.Drawing.Point(46, 333);
                this.labelActivateParzentrizitaet.Location = new System.Drawing.Point(26, 31);
                this.ButtonActivateParzentrizitaet.Location = new System.Drawing.Point(46, 73);
                this.ButtonDeactivateParzentrizitaet.Location = new System.Drawing.Point(239, 73);
                this.panel1.Location = new System.Drawing.Point(11, 138);
                this.panel2.Location = new System.Drawing.Point(11, 268);
                this.panel1.BackColor = CurrentStyleAssemblyName.LineBackColor;
                this.panel2.BackColor = CurrentStyleAssemblyName.LineBackColor;
            }

            _theMainForm = mainForm;

        }

        /// <summary>
        /// Order matters: strings and icons come first, then the hardware references are mapped,
        /// because BuildGUIFSCSettings and UpdateParzentrizitaet read the cached fields. The
        /// culture handler is attached last.
        /// </summary>
        public override void BuildGUILayout()
        {
            // LOCALIZED STRINGS
            this.LoadLocalizedStrings();
            this.SetLocalizedStrings();

            // ICONS
            this.LoadIcons();

            this.InternalMapMicroscopeComponents();
            this.BuildGUIFSCSettings();
            this.UpdateParzentrizitaet();
            SubscribeEventhandlers();
        }

        /// <summary>
        /// Hides and disables every control first, then shows each group only if its hardware is
        /// present. A group whose hardware is missing stays hidden unless Global.DemoMode is set.
        /// </summary>
        private void BuildGUIFSCSettings()
        {
            this.labelInitXY.Visible = false;
            this.labelSaveDiaphragm.Visible = false;
            this.InitXYButton.Visible = false;
            this.InitXYButton.Enabled = false;
            this.labelInitZ.Visible = false;
            this.InitZButton.Visible = false;
            this.InitZButton.Enabled = false;
            this.DiaphragmButtonSet.Visible = false;
            this.DiaphragmButtonSet.Enabled = false;
            this.labelActivateParzentrizitaet.Visible = false;
            this.ButtonDeactivateParzentrizitaet.Enabled = false;
            this.ButtonDeactivateParzentrizitaet.Visible = false;
            this.ButtonActivateParzentrizitaet.Enabled = false;
            this.ButtonActivateParzentrizitaet.Visible = false;
            // && binds tighter than ||, so this reads (left stage and right stage present) ||
            // DemoMode: both stages are needed, or demo mode alone is enough.
            if (_theStageLeft != null && _theStageRight != null || Global.DemoMode)
            {
                this.labelInitXY.Visible = true;
                this.InitXYButton.Visible = true;
                this.InitXYButton.Enabled = true;
            }

            if (_theZDriveRight != null && _theZDriveLeft != null || Global.DemoMode)
            {
                this.labelInitZ.Visible = true;
                this.InitZButton.Visible = true;
                this.InitZButton.Enabled = true;
            }
            if (_theDiaphragm != null || Global.DemoMode)
            {
                this.labelSaveDiaphragm.Visible = true;
                this.DiaphragmButtonSet.Visible = true;
                this.DiaphragmButtonSet.Enabled = true;
            }
            
            // The Parzentrizitaet controls require the Janus microscope object, which is the same
            // check the Parzentrizitaet click handlers make before writing the value.
            if (_theMicroscope != null && _theMicroscope.MicroscopeJanus != null || Global.DemoMode)
            {
                this.labelActivateParzentrizitaet.Visible = true;
                this.ButtonDeactivateParzentrizitaet.Enabled = true;
                this.ButtonDeactivateParzentrizitaet.Visible = true;
                this.ButtonActivateParzentrizitaet.Enabled = true;
                this.ButtonActivateParzentrizitaet.Visible = true;
            }
        }

        /// <summary>
        /// Empty: the Parzentrizitaet buttons are refreshed only in BuildGUILayout and by their own
        /// click handlers.
        /// </summary>
        public override void UpdateData()
        {
        }


        private void SubscribeEventhandlers()
        {
            // The DemoMode is used in the GUI only to use the WinCE-simulator
            // The DemoMode can be set in the DemoMode Tab
            if (Global.DemoMode)
            {
                // Both branches attach the same handler, so language switches update the texts in
                // demo mode and with real hardware alike.
                ResourceManager.Instance.CultureChanged += new System.EventHandler(this.Instance_CultureChanged);
            }
            else
            {
	            ResourceManager.Instance.CultureChanged += new System.EventHandler(this.Instance_CultureChanged);
            }
        }
        
        /// <summary>
        /// Reads every reference from Global.theHAL.Microscope. If that is null, all cached fields
        /// keep their previous values, which are null on the first call.
        /// </summary>
        private void InternalMapMicroscopeComponents()
        {
            _theMicroscope = Global.theHAL.Microscope;
            if (_theMicroscope != null)
            {
                _theStageLeft = _theMicroscope.Stage;
                _theStageRight = _theMicroscope.StageRight;
                
                // The right Z drive comes from ZDriveRight and the left from ZDrive. Likewise, the
                // left stage is Stage and the right one is StageRight.
                _theZDriveRight = _theMicroscope.ZDriveRight;
                _theZDriveLeft = _theMicroscope.ZDrive;
                
                _theDiaphragm = _theMicroscope.JanusDiaphragm;
                
            } // microscope != null
            
        }
        
        		#region LocalizedStrings and Icons
		/// <summary>
		/// Copies the cached strings onto the controls. LoadLocalizedStrings must run first, or the
		/// controls receive the fields' initial values.
		/// </summary>
		private void SetLocalizedStrings()
		{
            this.labelInitXY.Text = _slabelStage;
            this.labelInitZ.Text = _slabelZDrive;
            this.labelSaveDiaphragm.Text = _slabelDiaphragm;
            this.InitXYButton.Text = _stextButtonInitStage;
            this.InitZButton.Text = _stextButtonInitZDrive;
            this.DiaphragmButtonSet.Text = _stextButtonDiaphragm;
            this.labelActivateParzentrizitaet.Text = _labelParzentrizitaet;
            this.ButtonActivateParzentrizitaet.Text = _labelParzentrizitaetButtonActive;
            this.ButtonDeactivateParzentrizitaet.Text = _labelParzentrizitaetButtonDeactive;

		}

		/// <summary>
		/// Fetches the caption and all control texts by fixed resource keys from
		/// ResourceManager.Instance. It is called at build time and again on every CultureChanged
		/// event.
		/// </summary>
		private void LoadLocalizedStrings()
		{
            this.Caption = ResourceManager.Instance.GetString("TabPage5_FSCSettings");

            this._slabelStage = ResourceManager.Instance.GetString("TabPage5_FSCSettings_LabelStage");
            this._slabelZDrive = ResourceManager.Instance.GetString("TabPage5_FSCSettings_LabelZDrive");
            this._slabelDiaphragm = ResourceManager.Instance.GetString("TabPage5_FSCSettings_LabelDiaphragm");
            this._stextButtonInitStage = ResourceManager.Instance.GetString("TabPage5_FSCSettings_TextButtonInitStage");
            this._stextButtonInitZDrive = ResourceManager.Instance.GetString("TabPage5_FSCSettings_TextButtonInitZDrive");
            this._stextButtonDiaphragm = ResourceManager.Instance.GetString("TabPage5_FSCSettings_TextButtonDiaphragm");
            this._labelParzentrizitaet = ResourceManager.Instance.GetString("TabPage5_FSCSettings_LabelParzentrizitaet");
            this._labelParzentrizitaetButtonActive = ResourceManager.Instance.GetString("TabPage5_FSCSettings_ButtonParzentrizitaetOn");
            this._labelParzentrizitaetButtonDeactive = ResourceManager.Instance.GetString("TabPage5_FSCSettings_ButtonParzentrizitaetOff");
		}

        /// <summary>
        /// The images are read from the style assembly that contains BRAVOZA2TextLinesButton, using
        /// the current style's name as the resource prefix. The same bitmap serves as both the
        /// disabled and the standard caption image.
        /// </summary>
        private void LoadIcons()
        {
            // The style assembly is located through a type it defines, so its embedded images load
            // regardless of which assembly runs this code.
            System.Reflection.Assembly assembly = typeof(BRAVOZA2TextLinesButton).Module.Assembly;

            System.Drawing.Image bitmap;
            // The resource name is the style assembly name plus the file name, so a different
            // CurrentAssemblyName picks that style's image set.
            bitmap = new Bitmap(assembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".Setup_Config_BG.png"));
            this.CaptionImages.DisabledImage = bitmap;
            this.CaptionImages.StandardImage = bitmap;

            bitmap = new Bitmap(assembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".Setup_Config_BG_a.png"));
            this.CaptionImages.SelectedImage = bitmap;
        }
        #endregion LocalizedStrings and Icons
		
		#region Helper Methods
        /// <summary>
        /// Returns without touching the buttons when there is no Janus microscope, which leaves
        /// both unchecked as the designer set them.
        /// </summary>
        private void UpdateParzentrizitaet()
        {
            if (_theMicroscope == null || _theMicroscope.MicroscopeJanus == null)
            {
                return;
            }

            ShowParzentrizitaet(_theMicroscope.MicroscopeJanus.Parzentrizitaet);
        }

        /// <summary>
        /// Maps the hardware value to the two mutually exclusive buttons. 0 checks Deactivate and 1
        /// checks Activate; any other value, for example 2 or -1, clears both.
        /// </summary>
        private void ShowParzentrizitaet(int idx)
        {

            switch (idx)
            {
                case 0:
                    this.ButtonDeactivateParzentrizitaet.Checked = true;
                    this.ButtonActivateParzentrizitaet.Checked = false;
                    break;
                case 1:
                    this.ButtonDeactivateParzentrizitaet.Checked = false;
                    this.ButtonActivateParzentrizitaet.Checked = true;
                    break;
                default:
                    this.ButtonDeactivateParzentrizitaet.Checked = false;
                    this.ButtonActivateParzentrizitaet.Checked = false;
                    break;
            }
        }
		#endregion
		#endregion

		#region EVENTHANDLERS

		/// <summary>
		/// event: change language
		/// handles the event CultureChanged from ResourceManager
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Instance_CultureChanged(object sender, System.EventArgs e)
		{
            // Reloads first, then applies; applying alone would reassign the texts of the previous
            // language.
            this.LoadLocalizedStrings();
            this.SetLocalizedStrings();
		}

       


        #region Button Event Handlers
        
        //***********************************
        //  BUTTON INIT STAGE
        //***********************************
        private void InitXYButton_MouseDown(object sender, MouseEventArgs e)
        {
            // Needs both stages; with only one present, nothing is initialised.
            if (_theStageLeft == null || _theStageRight == null)
                return;

            // The calls run in sequence. A CommunicationException from, say, the left Y init skips
            // both right-stage calls and is only logged.
            try
            {
                _theStageLeft.InitXAsyc();
                _theStageLeft.InitYAsync();
                 _theStageRight.InitXAsyc();
                 _theStageRight.InitYAsync();
            }
            catch (VelmeTro.Embedded.CommunicationException ceEx)
            {
                Global.Log.WriteLine(ceEx, "catch CommunicationException");
            }
        }

        private void InitXYButton_MouseUp(object sender, MouseEventArgs e)
        {
            // Clears Checked on release so this AutoCheck check button does not remain selected
            // after the press.
            this.InitXYButton.Checked = false;
        }
        
        //***********************************
        //  BUTTON INIT ZDRIVE
        //***********************************
        private void InitZButton_MouseDown(object sender, MouseEventArgs e)
        {
            // Both Z drives must be present, and a CommunicationException from the left drive's
            // init skips the right one.
            if ((_theZDriveLeft == null) || (_theZDriveRight == null))
                return;

            try
            {
                _theZDriveLeft.InitZDriveAsync();
                _theZDriveRight.InitZDriveAsync();

            }
            catch (VelmeTro.Embedded.CommunicationException ceEx)
            {
                Global.Log.WriteLine(ceEx, "catch CommunicationException");
            }
        }

        private void InitZButton_MouseUp(object sender, MouseEventArgs e)
        {
            // Same release reset as for InitXYButton.
            this.InitZButton.Checked = false;
        }


        //***********************************
        //  BUTTON Diaphragm
        //***********************************
        private void DiaphragmButtonSet_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                if (_theDiaphragm == null)
                    return;

                // Only a CommunicationException is caught and logged; any other exception from
                // SetMiddlePosition leaves this handler.
                _theDiaphragm.SetMiddlePosition();
            }
            catch (VelmeTro.Embedded.CommunicationException ceEx)
            {
                Global.Log.WriteLine(ceEx, "catch CommunicationException");
            }

        }

        private void DiaphragmButtonSet_MouseUp(object sender, MouseEventArgs e)
        {
            // Same release reset as for the init buttons.
            this.DiaphragmButtonSet.Checked = false;
        }

        /// <summary>
        /// Writes 1 to the microscope and then mirrors it in the buttons, so the displayed state
        /// follows the value sent rather than a value read back.
        /// </summary>
        private void ButtonActivateParzentrizitaet_Click(object sender, EventArgs e)
        {
            if (_theMicroscope != null && _theMicroscope.MicroscopeJanus != null)
            {
                _theMicroscope.MicroscopeJanus.Parzentrizitaet = 1;
                ShowParzentrizitaet(1);
            }
        }

        /// <summary>
        /// Counterpart that writes 0. Without the Janus microscope, the click changes nothing here.
        /// </summary>
        private void ButtonDeactivateParzentrizitaet_Click(object sender, EventArgs e)
        {
            if (_theMicroscope != null && _theMicroscope.MicroscopeJanus != null)
            {
                _theMicroscope.MicroscopeJanus.Parzentrizitaet = 0;
                ShowParzentrizitaet(0);
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Disposes the designer container when disposing is true, then lets the base class release
        /// the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls at their new-style positions and wires the mouse and click
        /// handlers. The Text values here are overwritten by SetLocalizedStrings, and afterwards
        /// the constructor moves the controls for the old style.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelSaveDiaphragm = new System.Windows.Forms.Label();
            this.labelInitZ = new System.Windows.Forms.Label();
            this.labelInitXY = new System.Windows.Forms.Label();
            this.InitXYButton = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZASmallButton();
            this.InitZButton = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZASmallButton();
            this.DiaphragmButtonSet = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZASmallButton();
            this.labelActivateParzentrizitaet = new System.Windows.Forms.Label();
            this.ButtonActivateParzentrizitaet = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZASmallButton();
            this.ButtonDeactivateParzentrizitaet = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZASmallButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // labelSaveDiaphragm
            // 
            this.labelSaveDiaphragm.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.labelSaveDiaphragm.Location = new System.Drawing.Point(33, 213);
            this.labelSaveDiaphragm.Name = "labelSaveDiaphragm";
            this.labelSaveDiaphragm.Size = new System.Drawing.Size(450, 28);
            this.labelSaveDiaphragm.Text = "Diaphragm";
            // 
            // labelInitZ
            // 
            this.labelInitZ.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.labelInitZ.Location = new System.Drawing.Point(353, 113);
            this.labelInitZ.Name = "labelInitZ";
            this.labelInitZ.Size = new System.Drawing.Size(166, 28);
            this.labelInitZ.Tag = "";
            this.labelInitZ.Text = "InitZ";
            // 
            // labelInitXY
            // 
            this.labelInitXY.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.labelInitXY.Location = new System.Drawing.Point(33, 113);
            this.labelInitXY.Name = "labelInitXY";
            this.labelInitXY.Size = new System.Drawing.Size(166, 28);
            this.labelInitXY.Text = "InitXY";
            // 
            // InitXYButton
            // 
            this.InitXYButton.AutoCheck = true;
            this.InitXYButton.BlackSelectedBackground = false;
            this.InitXYButton.Blinking = false;
            this.InitXYButton.ButtonType = VelmeTro.WinCE.QVGACompactGUI.ButtonType.CheckButton;
            this.InitXYButton.Checked = false;
            this.InitXYButton.iLeftImageIndex = -1;
            this.InitXYButton.ImageIndex = -1;
            this.InitXYButton.ImageIndexDisabled = -1;
            this.InitXYButton.ImageIndexSelected = -1;
            this.InitXYButton.ImageList = null;
            this.InitXYButton.iRightImageIndex = -1;
            this.InitXYButton.Location = new System.Drawing.Point(26, 142);
            this.InitXYButton.Name = "InitXYButton";
            this.InitXYButton.Size = new System.Drawing.Size(169, 44);
            this.InitXYButton.TabIndex = 18;
            this.InitXYButton.Text = "bravozaSmallButton1";
            this.InitXYButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.InitXYButton_MouseDown);
            this.InitXYButton.MouseUp += new System.Windows.Forms.MouseEventHandler(this.InitXYButton_MouseUp);
            // 
            // InitZButton
            // 
            this.InitZButton.AutoCheck = true;
            this.InitZButton.BlackSelectedBackground = false;
            this.InitZButton.Blinking = false;
            this.InitZButton.ButtonType = VelmeTro.WinCE.QVGACompactGUI.ButtonType.CheckButton;
            this.InitZButton.Checked = false;
            this.InitZButton.iLeftImageIndex = -1;
            this.InitZButton.ImageIndex = -1;
            this.InitZButton.ImageIndexDisabled = -1;
            this.InitZButton.ImageIndexSelected = -1;
            this.InitZButton.ImageList = null;
            this.InitZButton.iRightImageIndex = -1;
            this.InitZButton.Location = new System.Drawing.Point(347, 142);
            this.InitZButton.Name = "InitZButton";
            this.InitZButton.Size = new System.Drawing.Size(169, 44);
            this.InitZButton.TabIndex = 19;
            this.InitZButton.Text = "bravozaSmallButton1";
            this.InitZButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.InitZButton_MouseDown);
            this.InitZButton.MouseUp += new System.Windows.Forms.MouseEventHandler(this.InitZButton_MouseUp);
            // 
            // DiaphragmButtonSet
            // 
            this.DiaphragmButtonSet.AutoCheck = true;
            this.DiaphragmButtonSet.BlackSelectedBackground = false;
            this.DiaphragmButtonSet.Blinking = false;
            this.DiaphragmButtonSet.ButtonType = VelmeTro.WinCE.QVGACompactGUI.ButtonType.CheckButton;
            this.DiaphragmButtonSet.Checked = false;
            this.DiaphragmButtonSet.iLeftImageIndex = -1;
            this.DiaphragmButtonSet.ImageIndex = -1;
            this.DiaphragmButtonSet.ImageIndexDisabled = -1;
            this.DiaphragmButtonSet.ImageIndexSelected = -1;
            this.DiaphragmButtonSet.ImageList = null;
            this.DiaphragmButtonSet.iRightImageIndex = -1;
            this.DiaphragmButtonSet.Location = new System.Drawing.Point(26, 242);
            this.DiaphragmButtonSet.Name = "DiaphragmButtonSet";
            this.DiaphragmButtonSet.Size = new System.Drawing.Size(169, 44);
            this.DiaphragmButtonSet.TabIndex = 20;
            this.DiaphragmButtonSet.Text = "bravozaSmallButton1";
            this.DiaphragmButtonSet.MouseDown += new System.Windows.Forms.MouseEventHandler(this.DiaphragmButtonSet_MouseDown);
            this.DiaphragmButtonSet.MouseUp += new System.Windows.Forms.MouseEventHandler(this.DiaphragmButtonSet_MouseUp);
            // 
            // labelActivateParzentrizitaet
            // 
            this.labelActivateParzentrizitaet.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.labelActivateParzentrizitaet.Location = new System.Drawing.Point(32, 16);
            this.labelActivateParzentrizitaet.Name = "labelActivateParzentrizitaet";
            this.labelActivateParzentrizitaet.Size = new System.Drawing.Size(298, 28);
            this.labelActivateParzentrizitaet.Text = "Parzentrizitaet";
            // 
            // ButtonActivateParzentrizitaet
            // 
            this.ButtonActivateParzentrizitaet.AutoCheck = true;
            this.ButtonActivateParzentrizitaet.BlackSelectedBackground = false;
            this.ButtonActivateParzentrizitaet.Blinking = false;
            this.ButtonActivateParzentrizitaet.ButtonType = VelmeTro.WinCE.QVGACompactGUI.ButtonType.CheckButton;
            this.ButtonActivateParzentrizitaet.Checked = false;
            this.ButtonActivateParzentrizitaet.iLeftImageIndex = -1;
            this.ButtonActivateParzentrizitaet.ImageIndex = -1;
            this.ButtonActivateParzentrizitaet.ImageIndexDisabled = -1;
            this.ButtonActivateParzentrizitaet.ImageIndexSelected = -1;
            this.ButtonActivateParzentrizitaet.ImageList = null;
            this.ButtonActivateParzentrizitaet.iRightImageIndex = -1;
            this.ButtonActivateParzentrizitaet.Location = new System.Drawing.Point(26, 45);
            this.ButtonActivateParzentrizitaet.Name = "ButtonActivateParzentrizitaet";
            this.ButtonActivateParzentrizitaet.Size = new System.Drawing.Size(169, 44);
            this.ButtonActivateParzentrizitaet.TabIndex = 26;
            this.ButtonActivateParzentrizitaet.Text = "bravozaSmallButton1";
            this.ButtonActivateParzentrizitaet.Click += new System.EventHandler(this.ButtonActivateParzentrizitaet_Click);
            // 
            // ButtonDeactivateParzentrizitaet
            // 
            this.ButtonDeactivateParzentrizitaet.AutoCheck = true;
            this.ButtonDeactivateParzentrizitaet.BlackSelectedBackground = false;
            this.ButtonDeactivateParzentrizitaet.Blinking = false;
            this.ButtonDeactivateParzentrizitaet.ButtonType = VelmeTro.WinCE.QVGACompactGUI.ButtonType.CheckButton;
            this.ButtonDeactivateParzentrizitaet.Checked = false;
            this.ButtonDeactivateParzentrizitaet.iLeftImageIndex = -1;
            this.ButtonDeactivateParzentrizitaet.ImageIndex = -1;
            this.ButtonDeactivateParzentrizitaet.ImageIndexDisabled = -1;
            this.ButtonDeactivateParzentrizitaet.ImageIndexSelected = -1;
            this.ButtonDeactivateParzentrizitaet.ImageList = null;
            this.ButtonDeactivateParzentrizitaet.iRightImageIndex = -1;
            this.ButtonDeactivateParzentrizitaet.Location = new System.Drawing.Point(200, 45);
            this.ButtonDeactivateParzentrizitaet.Name = "ButtonDeactivateParzentrizitaet";
            this.ButtonDeactivateParzentrizitaet.Size = new System.Drawing.Size(169, 44);
            this.ButtonDeactivateParzentrizitaet.TabIndex = 27;
            this.ButtonDeactivateParzentrizitaet.Text = "bravozaSmallButton1";
            this.ButtonDeactivateParzentrizitaet.Click += new System.EventHandler(this.ButtonDeactivateParzentrizitaet_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Black;
            this.panel1.Location = new System.Drawing.Point(11, 94);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(518, 2);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Black;
            this.panel2.Location = new System.Drawing.Point(11, 194);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(518, 2);
            // 
            // TabPage5_FSCSettings
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.ButtonDeactivateParzentrizitaet);
            this.Controls.Add(this.ButtonActivateParzentrizitaet);
            this.Controls.Add(this.labelActivateParzentrizitaet);
            this.Controls.Add(this.DiaphragmButtonSet);
            this.Controls.Add(this.InitZButton);
            this.Controls.Add(this.InitXYButton);
            this.Controls.Add(this.labelInitXY);
            this.Controls.Add(this.labelInitZ);
            this.Controls.Add(this.labelSaveDiaphragm);
            this.Name = "TabPage5_FSCSettings";
            this.Size = new System.Drawing.Size(540, 405);
            this.ResumeLayout(false);

        }
    }
}
