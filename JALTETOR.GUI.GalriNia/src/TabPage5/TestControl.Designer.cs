namespace JALTETOR.GUI.GalriNia.TabPage5
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using VelmeTro.QVGACompactGUI;
    using VelmeTro.WinCE.QVGACompactGUI;

    partial class TestControl
    {
        private IContainer components;
        private BRAVOZAMicroButton bravozaMicroButton1;
        private BRAVOZAMicroButton bravozaMicroButton2;
        private BRAVOZAMicroButton bravozaMicroButton3;
        private Label label1;
        private BRAVOZASmallButton RestartButton;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.bravozaMicroButton1 = new BRAVOZAMicroButton();
            this.bravozaMicroButton2 = new BRAVOZAMicroButton();
            this.bravozaMicroButton3 = new BRAVOZAMicroButton();
            this.label1 =new Label();
            this.RestartButton = new BRAVOZASmallButton();
            SuspendLayout();

            bravozaMicroButton1.AutoCheck = true;
            bravozaMicroButton1.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            bravozaMicroButton1.BlackSelectedBackground = false;
            bravozaMicroButton1.Blinking = false;
            bravozaMicroButton1.ButtonType = ButtonType.CheckButton;
            bravozaMicroButton1.Checked = false;
            bravozaMicroButton1.ImageIndex = -1;
            bravozaMicroButton1.ImageIndexDisabled = -1;
            bravozaMicroButton1.ImageIndexSelected = -1;
            bravozaMicroButton1.ImageList = null;
            bravozaMicroButton1.Location = new Point(170, 14);
            bravozaMicroButton1.Name = "bravozaMicroButton1";
            bravozaMicroButton1.Size = new Size(80, 44);
            bravozaMicroButton1.TabIndex = 0;
            bravozaMicroButton1.Text = "On";
            bravozaMicroButton1.Click += new System.EventHandler(this.ConfMode1Button_Click);

            bravozaMicroButton2.AutoCheck = true;
            bravozaMicroButton2.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            bravozaMicroButton2.BlackSelectedBackground = false;
            bravozaMicroButton2.Blinking = false;
            bravozaMicroButton2.ButtonType = ButtonType.CheckButton;
            bravozaMicroButton2.Checked = false;
            bravozaMicroButton2.ImageIndex = -1;
            bravozaMicroButton2.ImageIndexDisabled = -1;
            bravozaMicroButton2.ImageIndexSelected = -1;
            bravozaMicroButton2.ImageList = null;
            bravozaMicroButton2.Location = new Point(260, 14);
            bravozaMicroButton2.Name = "bravozaMicroButton2";
            bravozaMicroButton2.Size = new Size(80, 44);
            bravozaMicroButton2.TabIndex = 1;
            bravozaMicroButton2.Text = "Off";
            bravozaMicroButton2.Click += new System.EventHandler(this.ConfMode0Button_Click);

            bravozaMicroButton3.AutoCheck = true;
            bravozaMicroButton3.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            bravozaMicroButton3.BlackSelectedBackground = false;
            bravozaMicroButton3.Blinking = false;
            bravozaMicroButton3.ButtonType = ButtonType.CheckButton;
            bravozaMicroButton3.Checked = false;
            bravozaMicroButton3.ImageIndex = -1;
            bravozaMicroButton3.ImageIndexDisabled = -1;
            bravozaMicroButton3.ImageIndexSelected = -1;
            bravozaMicroButton3.ImageList = null;
            bravozaMicroButton3.Location = new Point(350, 14);
            bravozaMicroButton3.Name = "bravozaMicroButton3";
            bravozaMicroButton3.Size = new Size(80, 44);
            bravozaMicroButton3.TabIndex = 2;
            bravozaMicroButton3.Text = "Chg";
            bravozaMicroButton3.Click += new System.EventHandler(this.ConfMode2Button_Click);

            this.label1.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            this.label1.Font = new Font("Tahoma", 16F, FontStyle.Regular);
            this.label1.Location = new Point(3, 24);
            this.label1.Name = "label1";
            this.label1.Size = new Size(159, 25);
            this.label1.Text = "Configuration Mode:";

            RestartButton.AutoCheck = true;
            this.RestartButton.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            this.RestartButton.BlackSelectedBackground = false;
            this.RestartButton.Blinking = false;
            this.RestartButton.ButtonType = ButtonType.CheckButton;
            this.RestartButton.Checked = false;
            RestartButton.iLeftImageIndex = -1;
            RestartButton.ImageIndex = -1;
            RestartButton.ImageIndexDisabled = -1;
            RestartButton.ImageIndexSelected = -1;
            RestartButton.ImageList = null;
            RestartButton.iRightImageIndex = -1;
            this.RestartButton.Location = new Point(3, 378);
            this.RestartButton.Name = "RestartButton";
            this.RestartButton.Size = new Size(169, 44);
            this.RestartButton.TabIndex = 4;
            this.RestartButton.Text = "Restart";
            this.RestartButton.Click += new System.EventHandler(this.RestartButton_Click);

            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            BackColor = CurrentStyleAssemblyName.CurrentColorScheme;

            Controls.Add(RestartButton);
            Controls.Add(label1);
            Controls.Add(bravozaMicroButton3);
            Controls.Add(bravozaMicroButton2);
            Controls.Add(bravozaMicroButton1);

            Name = "TestControl";
            Size = new Size(540, 420);

            ResumeLayout(false);
        }
    }
}
