using DeviceApplication1;
namespace VelmeTro.Embedded
{
    partial class STP6000TestForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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



        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.labelX = new System.Windows.Forms.Label();
            this.labelY = new System.Windows.Forms.Label();
            this.labelZfine = new System.Windows.Forms.Label();
            this.labelZCoarse = new System.Windows.Forms.Label();
            this.checkBoxX = new System.Windows.Forms.CheckBox();
            this.checkBoxY = new System.Windows.Forms.CheckBox();
            this.checkBoxZfine = new System.Windows.Forms.CheckBox();
            this.checkBoxZCoarse = new System.Windows.Forms.CheckBox();
            this.labelMicLinkVersion = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.labelTouchTest = new System.Windows.Forms.Label();
            this.checkBoxTouchTest = new System.Windows.Forms.CheckBox();
            this.labelCaption = new System.Windows.Forms.Label();
            this.textBox2 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.buttonTouchTest = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZASmallButton();
            this.TouchCalibrate = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZASmallButton();
            this.buttonLogDialog = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZASmallButton();
            this.progressBarZC = new DeviceApplication1.Slider(this.components);
            this.progressBarZF = new DeviceApplication1.Slider(this.components);
            this.progressBarY = new DeviceApplication1.Slider(this.components);
            this.progressBarX = new DeviceApplication1.Slider(this.components);
            this.SuspendLayout();
            // 
            // checkBox1
            // 
            this.checkBox1.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Regular);
            this.checkBox1.Location = new System.Drawing.Point(448, 441);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(147, 22);
            this.checkBox1.TabIndex = 5;
            this.checkBox1.Text = "checkBox1";
            // 
            // labelX
            // 
            this.labelX.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.labelX.Location = new System.Drawing.Point(9, 227);
            this.labelX.Name = "labelX";
            this.labelX.Size = new System.Drawing.Size(19, 29);
            this.labelX.Text = "X";
            // 
            // labelY
            // 
            this.labelY.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.labelY.Location = new System.Drawing.Point(9, 276);
            this.labelY.Name = "labelY";
            this.labelY.Size = new System.Drawing.Size(20, 27);
            this.labelY.Text = "Y";
            // 
            // labelZfine
            // 
            this.labelZfine.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.labelZfine.Location = new System.Drawing.Point(9, 323);
            this.labelZfine.Name = "labelZfine";
            this.labelZfine.Size = new System.Drawing.Size(39, 31);
            this.labelZfine.Text = "ZF";
            // 
            // labelZCoarse
            // 
            this.labelZCoarse.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.labelZCoarse.Location = new System.Drawing.Point(9, 369);
            this.labelZCoarse.Name = "labelZCoarse";
            this.labelZCoarse.Size = new System.Drawing.Size(39, 26);
            this.labelZCoarse.Text = "ZC";
            // 
            // checkBoxX
            // 
            this.checkBoxX.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Regular);
            this.checkBoxX.ForeColor = System.Drawing.Color.Black;
            this.checkBoxX.Location = new System.Drawing.Point(448, 227);
            this.checkBoxX.Name = "checkBoxX";
            this.checkBoxX.Size = new System.Drawing.Size(145, 22);
            this.checkBoxX.TabIndex = 13;
            this.checkBoxX.Text = "checkBox2";
            // 
            // checkBoxY
            // 
            this.checkBoxY.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Regular);
            this.checkBoxY.Location = new System.Drawing.Point(448, 277);
            this.checkBoxY.Name = "checkBoxY";
            this.checkBoxY.Size = new System.Drawing.Size(145, 22);
            this.checkBoxY.TabIndex = 14;
            this.checkBoxY.Text = "checkBox3";
            // 
            // checkBoxZfine
            // 
            this.checkBoxZfine.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Regular);
            this.checkBoxZfine.Location = new System.Drawing.Point(448, 323);
            this.checkBoxZfine.Name = "checkBoxZfine";
            this.checkBoxZfine.Size = new System.Drawing.Size(145, 22);
            this.checkBoxZfine.TabIndex = 15;
            this.checkBoxZfine.Text = "checkBox4";
            // 
            // checkBoxZCoarse
            // 
            this.checkBoxZCoarse.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Regular);
            this.checkBoxZCoarse.Location = new System.Drawing.Point(448, 369);
            this.checkBoxZCoarse.Name = "checkBoxZCoarse";
            this.checkBoxZCoarse.Size = new System.Drawing.Size(145, 22);
            this.checkBoxZCoarse.TabIndex = 16;
            this.checkBoxZCoarse.Text = "checkBox5";
            // 
            // labelMicLinkVersion
            // 
            this.labelMicLinkVersion.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.labelMicLinkVersion.Location = new System.Drawing.Point(3, 35);
            this.labelMicLinkVersion.Name = "labelMicLinkVersion";
            this.labelMicLinkVersion.Size = new System.Drawing.Size(262, 24);
            this.labelMicLinkVersion.Text = "MicLinkVersion";
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.label2.Location = new System.Drawing.Point(16, 102);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(95, 26);
            this.label2.Text = "Calibrate";
            // 
            // labelTouchTest
            // 
            this.labelTouchTest.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.labelTouchTest.Location = new System.Drawing.Point(237, 102);
            this.labelTouchTest.Name = "labelTouchTest";
            this.labelTouchTest.Size = new System.Drawing.Size(110, 26);
            this.labelTouchTest.Text = "TouchTest";
            // 
            // checkBoxTouchTest
            // 
            this.checkBoxTouchTest.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Regular);
            this.checkBoxTouchTest.Location = new System.Drawing.Point(448, 155);
            this.checkBoxTouchTest.Name = "checkBoxTouchTest";
            this.checkBoxTouchTest.Size = new System.Drawing.Size(145, 22);
            this.checkBoxTouchTest.TabIndex = 75;
            this.checkBoxTouchTest.Text = "checkBox2";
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
            // textBox2
            // 
            this.textBox2.BackColor = System.Drawing.Color.White;
            this.textBox2.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.textBox2.Location = new System.Drawing.Point(56, 441);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(326, 26);
            this.textBox2.Text = "label4";
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.label4.Location = new System.Drawing.Point(9, 441);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(41, 26);
            this.label4.Text = "FK";
            // 
            // buttonTouchTest
            // 
            this.buttonTouchTest.AutoCheck = true;
            this.buttonTouchTest.BlackSelectedBackground = false;
            this.buttonTouchTest.Blinking = false;
            this.buttonTouchTest.ButtonType = VelmeTro.WinCE.QVGACompactGUI.ButtonType.CheckButton;
            this.buttonTouchTest.Checked = false;
            this.buttonTouchTest.iLeftImageIndex = -1;
            this.buttonTouchTest.ImageIndex = -1;
            this.buttonTouchTest.ImageIndexDisabled = -1;
            this.buttonTouchTest.ImageIndexSelected = -1;
            this.buttonTouchTest.ImageList = null;
            this.buttonTouchTest.iRightImageIndex = -1;
            this.buttonTouchTest.Location = new System.Drawing.Point(230, 146);
            this.buttonTouchTest.Name = "buttonTouchTest";
            this.buttonTouchTest.Size = new System.Drawing.Size(152, 44);
            this.buttonTouchTest.TabIndex = 99;
            this.buttonTouchTest.Text = "bravozaSmallButton2";
            this.buttonTouchTest.Click += new System.EventHandler(this.buttonTouchTest_Click);
            // 
            // TouchCalibrate
            // 
            this.TouchCalibrate.AutoCheck = true;
            this.TouchCalibrate.BlackSelectedBackground = false;
            this.TouchCalibrate.Blinking = false;
            this.TouchCalibrate.ButtonType = VelmeTro.WinCE.QVGACompactGUI.ButtonType.CheckButton;
            this.TouchCalibrate.Checked = false;
            this.TouchCalibrate.iLeftImageIndex = -1;
            this.TouchCalibrate.ImageIndex = -1;
            this.TouchCalibrate.ImageIndexDisabled = -1;
            this.TouchCalibrate.ImageIndexSelected = -1;
            this.TouchCalibrate.ImageList = null;
            this.TouchCalibrate.iRightImageIndex = -1;
            this.TouchCalibrate.Location = new System.Drawing.Point(9, 146);
            this.TouchCalibrate.Name = "TouchCalibrate";
            this.TouchCalibrate.Size = new System.Drawing.Size(152, 44);
            this.TouchCalibrate.TabIndex = 100;
            this.TouchCalibrate.Text = "bravozaSmallButton2";
            this.TouchCalibrate.Click += new System.EventHandler(this.TouchCalibrate_Click);
            // 
            // buttonLogDialog
            // 
            this.buttonLogDialog.AutoCheck = true;
            this.buttonLogDialog.BlackSelectedBackground = false;
            this.buttonLogDialog.Blinking = false;
            this.buttonLogDialog.ButtonType = VelmeTro.WinCE.QVGACompactGUI.ButtonType.CheckButton;
            this.buttonLogDialog.Checked = false;
            this.buttonLogDialog.iLeftImageIndex = -1;
            this.buttonLogDialog.ImageIndex = -1;
            this.buttonLogDialog.ImageIndexDisabled = -1;
            this.buttonLogDialog.ImageIndexSelected = -1;
            this.buttonLogDialog.ImageList = null;
            this.buttonLogDialog.iRightImageIndex = -1;
            this.buttonLogDialog.Location = new System.Drawing.Point(468, 45);
            this.buttonLogDialog.Name = "buttonLogDialog";
            this.buttonLogDialog.Size = new System.Drawing.Size(152, 44);
            this.buttonLogDialog.TabIndex = 101;
            this.buttonLogDialog.Text = "bravozaSmallButton2";
            this.buttonLogDialog.Click += new System.EventHandler(this.buttonLogDialog_Click);
            // 
            // progressBarZC
            // 
            this.progressBarZC.Location = new System.Drawing.Point(56, 369);
            this.progressBarZC.Maximum = 400;
            this.progressBarZC.Minimum = 0;
            this.progressBarZC.Name = "progressBarZC";
            this.progressBarZC.Size = new System.Drawing.Size(326, 26);
            this.progressBarZC.TabIndex = 52;
            this.progressBarZC.Text = "slider1";
            this.progressBarZC.Value = 200;
            // 
            // progressBarZF
            // 
            this.progressBarZF.Location = new System.Drawing.Point(56, 323);
            this.progressBarZF.Maximum = 400;
            this.progressBarZF.Minimum = 0;
            this.progressBarZF.Name = "progressBarZF";
            this.progressBarZF.Size = new System.Drawing.Size(326, 26);
            this.progressBarZF.TabIndex = 51;
            this.progressBarZF.Text = "slider1";
            this.progressBarZF.Value = 200;
            // 
            // progressBarY
            // 
            this.progressBarY.Location = new System.Drawing.Point(56, 277);
            this.progressBarY.Maximum = 400;
            this.progressBarY.Minimum = 0;
            this.progressBarY.Name = "progressBarY";
            this.progressBarY.Size = new System.Drawing.Size(326, 26);
            this.progressBarY.TabIndex = 50;
            this.progressBarY.Text = "slider1";
            this.progressBarY.Value = 200;
            // 
            // progressBarX
            // 
            this.progressBarX.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Regular);
            this.progressBarX.Location = new System.Drawing.Point(56, 227);
            this.progressBarX.Maximum = 400;
            this.progressBarX.Minimum = 0;
            this.progressBarX.Name = "progressBarX";
            this.progressBarX.Size = new System.Drawing.Size(326, 26);
            this.progressBarX.TabIndex = 37;
            this.progressBarX.Text = "slider1";
            this.progressBarX.Value = 200;
            // 
            // STP6000TestForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
            this.ClientSize = new System.Drawing.Size(640, 480);
            this.ControlBox = false;
            this.Controls.Add(this.buttonLogDialog);
            this.Controls.Add(this.TouchCalibrate);
            this.Controls.Add(this.buttonTouchTest);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.textBox2);
            this.Controls.Add(this.labelCaption);
            this.Controls.Add(this.checkBoxTouchTest);
            this.Controls.Add(this.labelTouchTest);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.progressBarZC);
            this.Controls.Add(this.progressBarZF);
            this.Controls.Add(this.progressBarY);
            this.Controls.Add(this.progressBarX);
            this.Controls.Add(this.labelMicLinkVersion);
            this.Controls.Add(this.checkBoxZCoarse);
            this.Controls.Add(this.checkBoxZfine);
            this.Controls.Add(this.checkBoxY);
            this.Controls.Add(this.checkBoxX);
            this.Controls.Add(this.labelZCoarse);
            this.Controls.Add(this.labelZfine);
            this.Controls.Add(this.labelY);
            this.Controls.Add(this.labelX);
            this.Controls.Add(this.checkBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "STP6000TestForm";
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.Label labelX;
        private System.Windows.Forms.Label labelY;
        private System.Windows.Forms.Label labelZfine;
        private System.Windows.Forms.Label labelZCoarse;
        private System.Windows.Forms.CheckBox checkBoxX;
        private System.Windows.Forms.CheckBox checkBoxY;
        private System.Windows.Forms.CheckBox checkBoxZfine;
        private System.Windows.Forms.CheckBox checkBoxZCoarse;
        private System.Windows.Forms.Label labelMicLinkVersion;
        private Slider progressBarX;
        private Slider progressBarY;
        private Slider progressBarZF;
        private Slider progressBarZC;
        private VelmeTro.WinCE.QVGACompactGUI.BRAVOZASmallButton TouchCalibrate;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label labelTouchTest;
        private System.Windows.Forms.CheckBox checkBoxTouchTest;
        private System.Windows.Forms.Label labelCaption;
        private System.Windows.Forms.Label textBox2;
        private System.Windows.Forms.Label label4;
        private VelmeTro.WinCE.QVGACompactGUI.BRAVOZASmallButton buttonTouchTest;
        private VelmeTro.WinCE.QVGACompactGUI.BRAVOZASmallButton buttonLogDialog;

        }
}
