using System;
using VelmeTro.QVGACompactGUI;
using VelmeTro.WinCE.QVGACompactGUI;
using System.Reflection;
using VelmeTro.WinCE.HelperClasses;


namespace JALTETOR.GUI.GalriNia.TabPage5
{
    public class TabPage5_LED_AF : LASSubControlClass
    {
        #region private members

        private VelmeTro.WinCE.Interfaces.GUI.IMainForm _theMainForm;
        private VelmeTro.Embedded.LEDAutofocus _theLEDAF;
        private VelmeTro.Embedded.Hal.EHALMicroscope _theMicroscope;
        private string _sLabelCalibration;
        private string _sTextButton;
        private System.ComponentModel.IContainer components;
        private VelmeTro.WinCE.QVGACompactGUI.BRAVOZAMediumButton ButtonCalibrate;
        private VelmeTro.WinCE.QVGACompactGUI.BRAVOZALabel LabelCalibrate;
        #endregion
        #region constructor and destructor

        public TabPage5_LED_AF(VelmeTro.WinCE.Interfaces.GUI.IMainForm mainForm)
        {
            InitializeComponent();
            if(!CurrentStyleAssemblyName.IsNewStyle)
            {
                ButtonCalibrate.Location = new System.Drawing.Point(310, 365);
            }
            _theMainForm = mainForm;

        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region public methods

        /// <summary>
        /// Method for building the GUI layout.
        /// </summary>
        public override void BuildGUILayout()
        {
            LoadIcons();
            LoadLocalizedStrings();
            SetLocalizedStrings();
            SubscribeEventhandlers();
            InternalMapMicroscopeComponents();
        }

       
        /// <summary>
        /// Method for updating data, e.g. page is activated, but an update is necessary
        /// </summary>
        public override void UpdateData()
        {
           
        }
        #endregion

        #region private methods
        /// <summary>
        /// Helper method for supporting changing language during run time
        /// </summary>
        void SetLocalizedStrings()
        {
            LabelCalibrate.Text = _sLabelCalibration;
            ButtonCalibrate.Text = _sTextButton;
        }

        /// <summary>
        /// Internal method for loading localized strings
        /// </summary>
        void LoadLocalizedStrings()
        {
            Caption = ResourceManager.Instance.GetString("TabPage4_SubcontrolFocusManager");
            _sLabelCalibration = ResourceManager.Instance.GetString("TabPage5_LEDAF_LabelCalibration");
            _sTextButton = ResourceManager.Instance.GetString("TabPage5_LEDAF_TextCalibrationButton");
        }


        /// <summary>
        /// Internal method for loading icons from ImageBank
        /// </summary>
        void LoadIcons()
        {
            Assembly assembly = typeof(BRAVOZA2TextLinesButton).Module.Assembly;
            System.Drawing.Image img = new System.Drawing.Bitmap(assembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".SetupToolbar_Icon4.png"));

            CaptionImages.DisabledImage = img;
            CaptionImages.StandardImage = img;
            img = new System.Drawing.Bitmap(assembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".SetupToolbar_Icon4_selected.png"));
            CaptionImages.SelectedImage = img;
        }


        /// <summary>
        /// Internal method for mapping microscope components
        /// </summary>
        private void InternalMapMicroscopeComponents()
        {
            _theMicroscope = Global.theHAL.Microscope;
            if (_theMicroscope != null && _theMicroscope.Microscope != null)
            {
                _theLEDAF = _theMicroscope.LEDAutofocus;
            }
        }

        /// <summary>
        /// Internal method for subscribing events
        /// </summary>
        void SubscribeEventhandlers()
        {
            if (Global.DemoMode)
            {
                ResourceManager.Instance.CultureChanged += new EventHandler(Instance_CultureChanged);
            }
            else
            {
                ResourceManager.Instance.CultureChanged += new EventHandler(Instance_CultureChanged);

            }
        }
        #endregion

        #region eventhandlers
        void ButtonCalibrate_Click(object sender, EventArgs e)
        {
            ButtonCalibrate.Checked = false;
            if (_theLEDAF == null)
                return;
            _theLEDAF.CalibrateObjektive();
                 
        }
        
        void Instance_CultureChanged(object sender, EventArgs e)
        {
            LoadLocalizedStrings();
            SetLocalizedStrings();
        }
        #endregion
        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ButtonCalibrate = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZAMediumButton();
            this.LabelCalibrate = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZALabel();
            this.SuspendLayout();
            // 
            // ButtonCalibrate
            // 
            this.ButtonCalibrate.AutoCheck = true;
            this.ButtonCalibrate.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
            this.ButtonCalibrate.BlackSelectedBackground = false;
            this.ButtonCalibrate.Blinking = false;
            this.ButtonCalibrate.ButtonType = VelmeTro.WinCE.QVGACompactGUI.ButtonType.CheckButton;
            this.ButtonCalibrate.Checked = false;
            this.ButtonCalibrate.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F);
            this.ButtonCalibrate.ImageIndex = -1;
            this.ButtonCalibrate.ImageIndexDisabled = -1;
            this.ButtonCalibrate.ImageIndexSelected = -1;
            this.ButtonCalibrate.ImageList = null;
            this.ButtonCalibrate.Location = new System.Drawing.Point(323, 365);
            this.ButtonCalibrate.Name = "ButtonCalibrate";
            this.ButtonCalibrate.Size = new System.Drawing.Size(207, 44);
            this.ButtonCalibrate.TabIndex = 0;
            this.ButtonCalibrate.Text = "Calibrate";
            this.ButtonCalibrate.Click += new System.EventHandler(this.ButtonCalibrate_Click);
            // 
            // LabelCalibrate
            // 
            this.LabelCalibrate.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
            this.LabelCalibrate.Font = new System.Drawing.Font("Tahoma", 16F);
            this.LabelCalibrate.LargeRoundings = false;
            this.LabelCalibrate.Location = new System.Drawing.Point(11, 22);
            this.LabelCalibrate.Name = "LabelCalibrate";
            this.LabelCalibrate.Size = new System.Drawing.Size(350, 25);
            this.LabelCalibrate.TabIndex = 1;
            this.LabelCalibrate.TextAlignHorizontal = System.Drawing.StringAlignment.Near;
            this.LabelCalibrate.TextAlignVertical = System.Drawing.StringAlignment.Center;
            // 
            // TabPage5_LED_AF
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
            this.Controls.Add(this.LabelCalibrate);
            this.Controls.Add(this.ButtonCalibrate);
            this.Name = "TabPage5_LED_AF";
            this.Size = new System.Drawing.Size(540, 420);
            this.ResumeLayout(false);

        }
        #endregion


    }
}
