namespace JALTETOR.GUI.Janus
{
    partial class TabPage1FormJ
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;




        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }





        #region Vom Komponenten-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.DiaphragmToolbar = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZAHorizontalToolbar();
            this.labelDiaphragm = new System.Windows.Forms.Label();
            this.labelMagnificationCalibration = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.SplitLineWidthToolbar = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZAHorizontalToolbar();
            this.SliderDiaphragm = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZAHorizontalSlidebar();
            this.labelSplitLineWidthControl = new System.Windows.Forms.Label();
            this.labelSplitLinePosControl = new System.Windows.Forms.Label();
            this.MagControlPanel = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZAControlPanel();
            this.CounterDiaphragmSpeed = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZACounterLargeButton();
            this.labelDiaphragmSpeed = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // DiaphragmToolbar
            // 
            this.DiaphragmToolbar.AllowAllOff = false;
            this.DiaphragmToolbar.AutoSize = false;
            this.DiaphragmToolbar.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(166)))), ((int)(((byte)(161)))));
            this.DiaphragmToolbar.ButtonAllignment = System.Windows.Forms.HorizontalAlignment.Left;
            this.DiaphragmToolbar.EnableRGBLine = false;
            this.DiaphragmToolbar.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F, System.Drawing.FontStyle.Regular);
            this.DiaphragmToolbar.Location = new System.Drawing.Point(234, 13);
            this.DiaphragmToolbar.Name = "DiaphragmToolbar";
            this.DiaphragmToolbar.NoOfButtons = 4;
            this.DiaphragmToolbar.SelectedButtonIndex = -1;
            this.DiaphragmToolbar.Size = new System.Drawing.Size(300, 70);
            this.DiaphragmToolbar.TabIndex = 11;
            this.DiaphragmToolbar.Click += new System.EventHandler(this.DiaphragmToolbar_Click);
            // 
            // labelDiaphragm
            // 
            this.labelDiaphragm.Font = new System.Drawing.Font("Tahoma", 16F);
            this.labelDiaphragm.ForeColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.LineBackColor;
            this.labelDiaphragm.Location = new System.Drawing.Point(15, 29);
            this.labelDiaphragm.Name = "labelDiaphragm";
            this.labelDiaphragm.Size = new System.Drawing.Size(202, 28);
            this.labelDiaphragm.Text = "FixPos";
            this.labelDiaphragm.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelMagnificationCalibration
            // 
            this.labelMagnificationCalibration.BackColor = System.Drawing.Color.White;
            this.labelMagnificationCalibration.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F, System.Drawing.FontStyle.Regular);
            this.labelMagnificationCalibration.Location = new System.Drawing.Point(237, 412);
            this.labelMagnificationCalibration.Name = "labelMagnificationCalibration";
            this.labelMagnificationCalibration.Size = new System.Drawing.Size(93, 28);
            this.labelMagnificationCalibration.Text = "Zoom";
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Black;
            this.panel2.Location = new System.Drawing.Point(11, 90);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(518, 2);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Black;
            this.panel1.Location = new System.Drawing.Point(11, 343);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(518, 2);
            // 
            // SplitLineWidthToolbar
            // 
            this.SplitLineWidthToolbar.AllowAllOff = false;
            this.SplitLineWidthToolbar.AutoSize = false;
            this.SplitLineWidthToolbar.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
            this.SplitLineWidthToolbar.ButtonAllignment = System.Windows.Forms.HorizontalAlignment.Left;
            this.SplitLineWidthToolbar.EnableRGBLine = false;
            this.SplitLineWidthToolbar.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Regular);
            this.SplitLineWidthToolbar.Location = new System.Drawing.Point(8, 262);
            this.SplitLineWidthToolbar.Name = "SplitLineWidthToolbar";
            this.SplitLineWidthToolbar.NoOfButtons = 2;
            this.SplitLineWidthToolbar.SelectedButtonIndex = -1;
            this.SplitLineWidthToolbar.Size = new System.Drawing.Size(158, 70);
            this.SplitLineWidthToolbar.TabIndex = 28;
            this.SplitLineWidthToolbar.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SplitLineWidthToolbar_MouseDown);
            this.SplitLineWidthToolbar.MouseUp += new System.Windows.Forms.MouseEventHandler(this.SplitLineWidthToolbar_MouseUp);
            // 
            // SliderDiaphragm
            // 
            this.SliderDiaphragm.AllowAllOff = false;
            this.SliderDiaphragm.AutoSize = false;
            this.SliderDiaphragm.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
            this.SliderDiaphragm.ButtonAllignment = System.Windows.Forms.HorizontalAlignment.Left;
            this.SliderDiaphragm.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F, System.Drawing.FontStyle.Regular);
            this.SliderDiaphragm.Location = new System.Drawing.Point(8, 141);
            this.SliderDiaphragm.Max = 1;
            this.SliderDiaphragm.Min = -1;
            this.SliderDiaphragm.Name = "SliderDiaphragm";
            this.SliderDiaphragm.PositionSlidebar = 0;
            this.SliderDiaphragm.SelectedButtonIndex = -1;
            this.SliderDiaphragm.Size = new System.Drawing.Size(523, 70);
            this.SliderDiaphragm.TabIndex = 40;
            this.SliderDiaphragm.Text = "bravozaHorizontalSlidebar1";
            this.SliderDiaphragm.WidthSlideBar = 0;
            this.SliderDiaphragm.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SliderDiaphragm_MouseDown);
            this.SliderDiaphragm.MouseUp += new System.Windows.Forms.MouseEventHandler(this.SliderDiaphragm_MouseUp);
            // 
            // labelSplitLineWidthControl
            // 
            this.labelSplitLineWidthControl.Font = new System.Drawing.Font("Tahoma", 16F);
            this.labelSplitLineWidthControl.Location = new System.Drawing.Point(15, 222);
            this.labelSplitLineWidthControl.Name = "labelSplitLineWidthControl";
            this.labelSplitLineWidthControl.Size = new System.Drawing.Size(250, 28);
            this.labelSplitLineWidthControl.Text = "Width";
            // 
            // labelSplitLinePosControl
            // 
            this.labelSplitLinePosControl.Font = new System.Drawing.Font("Tahoma", 16F);
            this.labelSplitLinePosControl.Location = new System.Drawing.Point(15, 101);
            this.labelSplitLinePosControl.Name = "labelSplitLinePosControl";
            this.labelSplitLinePosControl.Size = new System.Drawing.Size(454, 28);
            this.labelSplitLinePosControl.Text = "Pos";
            // 
            // MagControlPanel
            // 
            this.MagControlPanel.AllowAllOff = true;
            this.MagControlPanel.AutoSize = false;
            this.MagControlPanel.BackColor = System.Drawing.Color.White;
            this.MagControlPanel.ButtonAllignment = System.Windows.Forms.HorizontalAlignment.Left;
            this.MagControlPanel.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F, System.Drawing.FontStyle.Regular);
            this.MagControlPanel.LargeRoundings = true;
            this.MagControlPanel.Location = new System.Drawing.Point(223, 386);
            this.MagControlPanel.Name = "MagControlPanel";
            this.MagControlPanel.NoOfButtons = 0;
            this.MagControlPanel.SelectedButtonIndex = -1;
            this.MagControlPanel.Size = new System.Drawing.Size(306, 78);
            this.MagControlPanel.TabIndex = 4;
            this.MagControlPanel.Text = "bravozaControlPanel1";
            // 
            // CounterDiaphragmSpeed
            // 
            this.CounterDiaphragmSpeed.CounterTickAccelerationEnable = false;
            this.CounterDiaphragmSpeed.CounterTickAccelerationIncrease = 2;
            this.CounterDiaphragmSpeed.CounterTickAccelerationMax = 255;
            this.CounterDiaphragmSpeed.CounterTickAccelerationNoLinear = false;
            this.CounterDiaphragmSpeed.CounterTickAccelerationThreshold = 4;
            this.CounterDiaphragmSpeed.DataLargeStep = 10;
            this.CounterDiaphragmSpeed.DataMax = 5;
            this.CounterDiaphragmSpeed.DataMin = 0;
            this.CounterDiaphragmSpeed.DataSmallStep = 1;
            this.CounterDiaphragmSpeed.DataStepMode = VelmeTro.WinCE.QVGACompactGUI.eDataStepMode.Fine;
            this.CounterDiaphragmSpeed.DataValue = 0;
            this.CounterDiaphragmSpeed.DisplayOverlayText = "";
            this.CounterDiaphragmSpeed.EnableDataStepModeSwitching = false;
            this.CounterDiaphragmSpeed.Location = new System.Drawing.Point(324, 270);
            this.CounterDiaphragmSpeed.Name = "CounterDiaphragmSpeed";
            this.CounterDiaphragmSpeed.Size = new System.Drawing.Size(208, 44);
            this.CounterDiaphragmSpeed.TabIndex = 46;
            this.CounterDiaphragmSpeed.Text = "bravozaCounterLargeButton1";
            this.CounterDiaphragmSpeed.TimerInterval = 300;
            this.CounterDiaphragmSpeed.Units = "";
            this.CounterDiaphragmSpeed.UserImageIndex = -1;
            this.CounterDiaphragmSpeed.DataValueDecreased += new System.EventHandler(this.bravozaCounterLargeButton1_DataValueDecreased);
            this.CounterDiaphragmSpeed.DataValueIncreased += new System.EventHandler(this.bravozaCounterLargeButton1_DataValueIncreased);
            // 
            // labelDiaphragmSpeed
            // 
            this.labelDiaphragmSpeed.Font = new System.Drawing.Font("Tahoma", 15.75F);
            this.labelDiaphragmSpeed.Location = new System.Drawing.Point(332, 222);
            this.labelDiaphragmSpeed.Name = "labelDiaphragmSpeed";
            this.labelDiaphragmSpeed.Size = new System.Drawing.Size(202, 28);
            this.labelDiaphragmSpeed.Text = "Width";
            // 
            // TabPage1FormJ
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
            this.Controls.Add(this.labelDiaphragmSpeed);
            this.Controls.Add(this.CounterDiaphragmSpeed);
            this.Controls.Add(this.labelSplitLinePosControl);
            this.Controls.Add(this.labelSplitLineWidthControl);
            this.Controls.Add(this.SliderDiaphragm);
            this.Controls.Add(this.SplitLineWidthToolbar);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.labelMagnificationCalibration);
            this.Controls.Add(this.labelDiaphragm);
            this.Controls.Add(this.DiaphragmToolbar);
            this.Controls.Add(this.MagControlPanel);
            this.Name = "TabPage1FormJ";
            this.Size = new System.Drawing.Size(540, 480);
            this.ResumeLayout(false);

        }

        #endregion

        private VelmeTro.WinCE.QVGACompactGUI.BRAVOZAHorizontalToolbar DiaphragmToolbar;
        private System.Windows.Forms.Label labelDiaphragm;
        private System.Windows.Forms.Label labelMagnificationCalibration;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel1;
        private VelmeTro.WinCE.QVGACompactGUI.BRAVOZAHorizontalToolbar SplitLineWidthToolbar;
        private VelmeTro.WinCE.QVGACompactGUI.BRAVOZAHorizontalSlidebar SliderDiaphragm;
        private System.Windows.Forms.Label labelSplitLineWidthControl;
        private System.Windows.Forms.Label labelSplitLinePosControl;
        private VelmeTro.WinCE.QVGACompactGUI.BRAVOZAControlPanel MagControlPanel;
        private VelmeTro.WinCE.QVGACompactGUI.BRAVOZACounterLargeButton CounterDiaphragmSpeed;
        private System.Windows.Forms.Label labelDiaphragmSpeed;
    }
}
