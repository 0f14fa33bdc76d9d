namespace VelmeTro.Embedded
{
    partial class STP6000TestLog
    {
        /// <summary> 
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Nettoyage des ressources utilisées.
        /// </summary>
        /// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Composants Designer

        /// <summary> 
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas 
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelCaption = new System.Windows.Forms.Label();
            this.radioButtonJALTETOROn = new System.Windows.Forms.RadioButton();
            this.radioButtonHWOff = new System.Windows.Forms.RadioButton();
            this.radioButtonJALTETOROff = new System.Windows.Forms.RadioButton();
            this.radioButtonHWOn = new System.Windows.Forms.RadioButton();
            this.labelLogOff = new System.Windows.Forms.Label();
            this.labelLogOn = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.labelWarning = new System.Windows.Forms.Label();
            this.labelLogfiles = new System.Windows.Forms.Label();
            this.labelSaveLogfiles = new System.Windows.Forms.Label();
            this.labelSaveStatus = new System.Windows.Forms.Label();
            this.panelExit = new System.Windows.Forms.Panel();
            this.labelManualBit = new System.Windows.Forms.Label();
            this.panelManualBit = new System.Windows.Forms.Panel();
            this.radioButtonManualBitOn = new System.Windows.Forms.RadioButton();
            this.radioButtonManualBitOff = new System.Windows.Forms.RadioButton();
            this.buttonManualBit = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZASmallButton();
            this.buttonBack = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZASmallButton();
            this.buttonSaveLogfiles = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZASmallButton();
            this.buttonHWLog = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZASmallButton();
            this.buttonJALTETORLog = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZASmallButton();
            this.panel3 = new System.Windows.Forms.Panel();
            this.radioButtonNewLayout = new System.Windows.Forms.RadioButton();
            this.radioButtonOldLayout = new System.Windows.Forms.RadioButton();
            this.buttonLayout = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZASmallButton();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panelManualBit.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelCaption
            // 
            this.labelCaption.BackColor = System.Drawing.SystemColors.ControlLight;
            this.labelCaption.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.labelCaption.Location = new System.Drawing.Point(0, 0);
            this.labelCaption.Name = "labelCaption";
            this.labelCaption.Size = new System.Drawing.Size(640, 32);
            this.labelCaption.Text = "STP6000 Servie Mode";
            // 
            // radioButtonJALTETOROn
            // 
            this.radioButtonJALTETOROn.Location = new System.Drawing.Point(19, 12);
            this.radioButtonJALTETOROn.Name = "radioButtonJALTETOROn";
            this.radioButtonJALTETOROn.Size = new System.Drawing.Size(18, 20);
            this.radioButtonJALTETOROn.TabIndex = 4;
            this.radioButtonJALTETOROn.Text = "radioButton1";
            // 
            // radioButtonHWOff
            // 
            this.radioButtonHWOff.Location = new System.Drawing.Point(61, 12);
            this.radioButtonHWOff.Name = "radioButtonHWOff";
            this.radioButtonHWOff.Size = new System.Drawing.Size(18, 20);
            this.radioButtonHWOff.TabIndex = 5;
            this.radioButtonHWOff.Text = "radioButton2";
            // 
            // radioButtonJALTETOROff
            // 
            this.radioButtonJALTETOROff.Location = new System.Drawing.Point(59, 12);
            this.radioButtonJALTETOROff.Name = "radioButtonJALTETOROff";
            this.radioButtonJALTETOROff.Size = new System.Drawing.Size(18, 20);
            this.radioButtonJALTETOROff.TabIndex = 6;
            this.radioButtonJALTETOROff.Text = "radioButton3";
            // 
            // radioButtonHWOn
            // 
            this.radioButtonHWOn.Location = new System.Drawing.Point(21, 12);
            this.radioButtonHWOn.Name = "radioButtonHWOn";
            this.radioButtonHWOn.Size = new System.Drawing.Size(18, 20);
            this.radioButtonHWOn.TabIndex = 7;
            this.radioButtonHWOn.Text = "radioButton4";
            // 
            // labelLogOff
            // 
            this.labelLogOff.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.labelLogOff.Location = new System.Drawing.Point(233, 33);
            this.labelLogOff.Name = "labelLogOff";
            this.labelLogOff.Size = new System.Drawing.Size(45, 28);
            this.labelLogOff.Text = "Off";
            // 
            // labelLogOn
            // 
            this.labelLogOn.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.labelLogOn.Location = new System.Drawing.Point(192, 33);
            this.labelLogOn.Name = "labelLogOn";
            this.labelLogOn.Size = new System.Drawing.Size(37, 28);
            this.labelLogOn.Text = "On";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(216)))), ((int)(((byte)(216)))));
            this.panel1.Controls.Add(this.radioButtonJALTETOROn);
            this.panel1.Controls.Add(this.radioButtonJALTETOROff);
            this.panel1.Location = new System.Drawing.Point(186, 79);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(103, 44);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(216)))), ((int)(((byte)(216)))));
            this.panel2.Controls.Add(this.radioButtonHWOn);
            this.panel2.Controls.Add(this.radioButtonHWOff);
            this.panel2.Location = new System.Drawing.Point(186, 140);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(103, 44);
            // 
            // labelWarning
            // 
            this.labelWarning.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(216)))), ((int)(((byte)(216)))));
            this.labelWarning.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.labelWarning.Location = new System.Drawing.Point(295, 80);
            this.labelWarning.Name = "labelWarning";
            this.labelWarning.Size = new System.Drawing.Size(292, 122);
            this.labelWarning.Text = "WARNIG";
            // 
            // labelLogfiles
            // 
            this.labelLogfiles.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.labelLogfiles.Location = new System.Drawing.Point(22, 44);
            this.labelLogfiles.Name = "labelLogfiles";
            this.labelLogfiles.Size = new System.Drawing.Size(82, 28);
            this.labelLogfiles.Text = "Logfiles";
            // 
            // labelSaveLogfiles
            // 
            this.labelSaveLogfiles.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.labelSaveLogfiles.Location = new System.Drawing.Point(23, 193);
            this.labelSaveLogfiles.Name = "labelSaveLogfiles";
            this.labelSaveLogfiles.Size = new System.Drawing.Size(309, 30);
            this.labelSaveLogfiles.Text = "Save Logfiles";
            // 
            // labelSaveStatus
            // 
            this.labelSaveStatus.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(216)))), ((int)(((byte)(216)))));
            this.labelSaveStatus.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.labelSaveStatus.Location = new System.Drawing.Point(187, 235);
            this.labelSaveStatus.Name = "labelSaveStatus";
            this.labelSaveStatus.Size = new System.Drawing.Size(225, 38);
            this.labelSaveStatus.Text = "SaveStatus";
            // 
            // panelExit
            // 
            this.panelExit.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(216)))), ((int)(((byte)(216)))));
            this.panelExit.Location = new System.Drawing.Point(3, 439);
            this.panelExit.Name = "panelExit";
            this.panelExit.Size = new System.Drawing.Size(64, 38);
            this.panelExit.DoubleClick += new System.EventHandler(this.panelExit_DoubleClick);
            // 
            // labelManualBit
            // 
            this.labelManualBit.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.labelManualBit.Location = new System.Drawing.Point(175, 382);
            this.labelManualBit.Name = "labelManualBit";
            this.labelManualBit.Size = new System.Drawing.Size(103, 26);
            this.labelManualBit.Text = "ManualBit";
            // 
            // panelManualBit
            // 
            this.panelManualBit.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(216)))), ((int)(((byte)(216)))));
            this.panelManualBit.Controls.Add(this.radioButtonManualBitOn);
            this.panelManualBit.Controls.Add(this.radioButtonManualBitOff);
            this.panelManualBit.Location = new System.Drawing.Point(339, 416);
            this.panelManualBit.Name = "panelManualBit";
            this.panelManualBit.Size = new System.Drawing.Size(103, 44);
            // 
            // radioButtonManualBitOn
            // 
            this.radioButtonManualBitOn.Location = new System.Drawing.Point(21, 13);
            this.radioButtonManualBitOn.Name = "radioButtonManualBitOn";
            this.radioButtonManualBitOn.Size = new System.Drawing.Size(18, 20);
            this.radioButtonManualBitOn.TabIndex = 7;
            this.radioButtonManualBitOn.Text = "radioButton4";
            // 
            // radioButtonManualBitOff
            // 
            this.radioButtonManualBitOff.Location = new System.Drawing.Point(61, 13);
            this.radioButtonManualBitOff.Name = "radioButtonManualBitOff";
            this.radioButtonManualBitOff.Size = new System.Drawing.Size(18, 20);
            this.radioButtonManualBitOff.TabIndex = 5;
            this.radioButtonManualBitOff.Text = "radioButton2";
            // 
            // buttonManualBit
            // 
            this.buttonManualBit.AutoCheck = true;
            this.buttonManualBit.BlackSelectedBackground = false;
            this.buttonManualBit.Blinking = false;
            this.buttonManualBit.ButtonType = VelmeTro.WinCE.QVGACompactGUI.ButtonType.CheckButton;
            this.buttonManualBit.Checked = false;
            this.buttonManualBit.iLeftImageIndex = -1;
            this.buttonManualBit.ImageIndex = -1;
            this.buttonManualBit.ImageIndexDisabled = -1;
            this.buttonManualBit.ImageIndexSelected = -1;
            this.buttonManualBit.ImageList = null;
            this.buttonManualBit.iRightImageIndex = -1;
            this.buttonManualBit.Location = new System.Drawing.Point(169, 416);
            this.buttonManualBit.Name = "buttonManualBit";
            this.buttonManualBit.Size = new System.Drawing.Size(169, 44);
            this.buttonManualBit.TabIndex = 112;
            this.buttonManualBit.Text = "bravozaSmallButton2";
            this.buttonManualBit.Click += new System.EventHandler(this.buttonManualBit_Click);
            // 
            // buttonBack
            // 
            this.buttonBack.AutoCheck = true;
            this.buttonBack.BlackSelectedBackground = false;
            this.buttonBack.Blinking = false;
            this.buttonBack.ButtonType = VelmeTro.WinCE.QVGACompactGUI.ButtonType.CheckButton;
            this.buttonBack.Checked = false;
            this.buttonBack.iLeftImageIndex = -1;
            this.buttonBack.ImageIndex = -1;
            this.buttonBack.ImageIndexDisabled = -1;
            this.buttonBack.ImageIndexSelected = -1;
            this.buttonBack.ImageList = null;
            this.buttonBack.iRightImageIndex = -1;
            this.buttonBack.Location = new System.Drawing.Point(472, 417);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new System.Drawing.Size(169, 44);
            this.buttonBack.TabIndex = 100;
            this.buttonBack.Text = "bravozaSmallButton4";
            this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
            // 
            // buttonSaveLogfiles
            // 
            this.buttonSaveLogfiles.AutoCheck = true;
            this.buttonSaveLogfiles.BlackSelectedBackground = false;
            this.buttonSaveLogfiles.Blinking = false;
            this.buttonSaveLogfiles.ButtonType = VelmeTro.WinCE.QVGACompactGUI.ButtonType.CheckButton;
            this.buttonSaveLogfiles.Checked = false;
            this.buttonSaveLogfiles.iLeftImageIndex = -1;
            this.buttonSaveLogfiles.ImageIndex = -1;
            this.buttonSaveLogfiles.ImageIndexDisabled = -1;
            this.buttonSaveLogfiles.ImageIndexSelected = -1;
            this.buttonSaveLogfiles.ImageList = null;
            this.buttonSaveLogfiles.iRightImageIndex = -1;
            this.buttonSaveLogfiles.Location = new System.Drawing.Point(16, 228);
            this.buttonSaveLogfiles.Name = "buttonSaveLogfiles";
            this.buttonSaveLogfiles.Size = new System.Drawing.Size(169, 44);
            this.buttonSaveLogfiles.TabIndex = 99;
            this.buttonSaveLogfiles.Text = "bravozaSmallButton3";
            this.buttonSaveLogfiles.Click += new System.EventHandler(this.buttonSaveLogfiles_Click);
            // 
            // buttonHWLog
            // 
            this.buttonHWLog.AutoCheck = true;
            this.buttonHWLog.BlackSelectedBackground = false;
            this.buttonHWLog.Blinking = false;
            this.buttonHWLog.ButtonType = VelmeTro.WinCE.QVGACompactGUI.ButtonType.CheckButton;
            this.buttonHWLog.Checked = false;
            this.buttonHWLog.iLeftImageIndex = -1;
            this.buttonHWLog.ImageIndex = -1;
            this.buttonHWLog.ImageIndexDisabled = -1;
            this.buttonHWLog.ImageIndexSelected = -1;
            this.buttonHWLog.ImageList = null;
            this.buttonHWLog.iRightImageIndex = -1;
            this.buttonHWLog.Location = new System.Drawing.Point(16, 140);
            this.buttonHWLog.Name = "buttonHWLog";
            this.buttonHWLog.Size = new System.Drawing.Size(169, 44);
            this.buttonHWLog.TabIndex = 98;
            this.buttonHWLog.Text = "bravozaSmallButton2";
            this.buttonHWLog.Click += new System.EventHandler(this.buttonHWLog_Click);
            // 
            // buttonJALTETORLog
            // 
            this.buttonJALTETORLog.AutoCheck = true;
            this.buttonJALTETORLog.BlackSelectedBackground = false;
            this.buttonJALTETORLog.Blinking = false;
            this.buttonJALTETORLog.ButtonType = VelmeTro.WinCE.QVGACompactGUI.ButtonType.CheckButton;
            this.buttonJALTETORLog.Checked = false;
            this.buttonJALTETORLog.iLeftImageIndex = -1;
            this.buttonJALTETORLog.ImageIndex = -1;
            this.buttonJALTETORLog.ImageIndexDisabled = -1;
            this.buttonJALTETORLog.ImageIndexSelected = -1;
            this.buttonJALTETORLog.ImageList = null;
            this.buttonJALTETORLog.iRightImageIndex = -1;
            this.buttonJALTETORLog.Location = new System.Drawing.Point(16, 79);
            this.buttonJALTETORLog.Name = "buttonJALTETORLog";
            this.buttonJALTETORLog.Size = new System.Drawing.Size(169, 44);
            this.buttonJALTETORLog.TabIndex = 97;
            this.buttonJALTETORLog.Text = "bravozaSmallButton1";
            this.buttonJALTETORLog.Click += new System.EventHandler(this.buttonJALTETORLog_Click);
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(216)))), ((int)(((byte)(216)))));
            this.panel3.Controls.Add(this.radioButtonNewLayout);
            this.panel3.Controls.Add(this.radioButtonOldLayout);
            this.panel3.Location = new System.Drawing.Point(186, 313);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(103, 44);
            // 
            // radioButtonNewLayout
            // 
            this.radioButtonNewLayout.Location = new System.Drawing.Point(21, 12);
            this.radioButtonNewLayout.Name = "radioButtonNewLayout";
            this.radioButtonNewLayout.Size = new System.Drawing.Size(18, 20);
            this.radioButtonNewLayout.TabIndex = 7;
            this.radioButtonNewLayout.Text = "radioButton4";
            // 
            // radioButtonOldLayout
            // 
            this.radioButtonOldLayout.Location = new System.Drawing.Point(61, 12);
            this.radioButtonOldLayout.Name = "radioButtonOldLayout";
            this.radioButtonOldLayout.Size = new System.Drawing.Size(18, 20);
            this.radioButtonOldLayout.TabIndex = 5;
            this.radioButtonOldLayout.Text = "radioButton2";
            // 
            // buttonLayout
            // 
            this.buttonLayout.AutoCheck = true;
            this.buttonLayout.BlackSelectedBackground = false;
            this.buttonLayout.Blinking = false;
            this.buttonLayout.ButtonType = VelmeTro.WinCE.QVGACompactGUI.ButtonType.CheckButton;
            this.buttonLayout.Checked = false;
            this.buttonLayout.iLeftImageIndex = -1;
            this.buttonLayout.ImageIndex = -1;
            this.buttonLayout.ImageIndexDisabled = -1;
            this.buttonLayout.ImageIndexSelected = -1;
            this.buttonLayout.ImageList = null;
            this.buttonLayout.iRightImageIndex = -1;
            this.buttonLayout.Location = new System.Drawing.Point(16, 313);
            this.buttonLayout.Name = "buttonLayout";
            this.buttonLayout.Size = new System.Drawing.Size(169, 44);
            this.buttonLayout.TabIndex = 124;
            this.buttonLayout.Text = "bravozaSmallButton2";
            this.buttonLayout.Click += new System.EventHandler(this.buttonLayout_Click);
            // 
            // STP6000TestLog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
            this.Controls.Add(this.buttonLayout);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panelManualBit);
            this.Controls.Add(this.buttonManualBit);
            this.Controls.Add(this.labelManualBit);
            this.Controls.Add(this.panelExit);
            this.Controls.Add(this.buttonBack);
            this.Controls.Add(this.buttonSaveLogfiles);
            this.Controls.Add(this.buttonHWLog);
            this.Controls.Add(this.buttonJALTETORLog);
            this.Controls.Add(this.labelSaveStatus);
            this.Controls.Add(this.labelSaveLogfiles);
            this.Controls.Add(this.labelLogfiles);
            this.Controls.Add(this.labelWarning);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.labelLogOn);
            this.Controls.Add(this.labelLogOff);
            this.Controls.Add(this.labelCaption);
            this.Name = "STP6000TestLog";
            this.Size = new System.Drawing.Size(640, 480);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panelManualBit.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label labelCaption;
        private System.Windows.Forms.RadioButton radioButtonJALTETOROn;
        private System.Windows.Forms.RadioButton radioButtonHWOff;
        private System.Windows.Forms.RadioButton radioButtonJALTETOROff;
        private System.Windows.Forms.RadioButton radioButtonHWOn;
        private System.Windows.Forms.Label labelLogOff;
        private System.Windows.Forms.Label labelLogOn;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label labelWarning;
        private System.Windows.Forms.Label labelLogfiles;
        private System.Windows.Forms.Label labelSaveLogfiles;
        private System.Windows.Forms.Label labelSaveStatus;
        private VelmeTro.WinCE.QVGACompactGUI.BRAVOZASmallButton buttonJALTETORLog;
        private VelmeTro.WinCE.QVGACompactGUI.BRAVOZASmallButton buttonHWLog;
        private VelmeTro.WinCE.QVGACompactGUI.BRAVOZASmallButton buttonSaveLogfiles;
        private VelmeTro.WinCE.QVGACompactGUI.BRAVOZASmallButton buttonBack;
        private System.Windows.Forms.Panel panelExit;
        private System.Windows.Forms.Label labelManualBit;
        private VelmeTro.WinCE.QVGACompactGUI.BRAVOZASmallButton buttonManualBit;
        private System.Windows.Forms.Panel panelManualBit;
        private System.Windows.Forms.RadioButton radioButtonManualBitOn;
        private System.Windows.Forms.RadioButton radioButtonManualBitOff;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.RadioButton radioButtonNewLayout;
        private System.Windows.Forms.RadioButton radioButtonOldLayout;
        private VelmeTro.WinCE.QVGACompactGUI.BRAVOZASmallButton buttonLayout;

    }
}
