using System;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using VelmeTro.WinCE.QVGACompactGUI;
using VelmeTro.QVGACompactGUI;
using System.ComponentModel;
using System.Drawing;



namespace JALTETOR.GUI.Janus.TabPage5
{
    partial class TabPage5_FSCParzentrizitaet
    {


        #region local variables

        // Buttons
        private BRAVOZASmallButton ButtonParzentrizitaetOk;
        private BRAVOZASmallButton ButtonParzentrizitaetStartLeft;
        private BRAVOZASmallButton ButtonParzentrizitaetCancel;
        private BRAVOZASmallButton ButtonParzentrizitartStartRight;

        private Label labelParzentrizitaet;
        private Label labelObjectiveMag;
        private BRAVOZAPanel bravozaPanel1;
        PictureBox pictureBox1;
        #endregion local variables

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if ( disposing && (components != null) ) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TabPage5_FSCParzentrizitaet));
            this.bravozaPanel1 = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZAPanel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.labelObjectiveMag = new System.Windows.Forms.Label();
            this.labelParzentrizitaet = new System.Windows.Forms.Label();
            this.ButtonParzentrizitaetOk = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZASmallButton();
            this.ButtonParzentrizitaetStartLeft = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZASmallButton();
            this.ButtonParzentrizitaetCancel = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZASmallButton();
            this.ButtonParzentrizitartStartRight = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZASmallButton();
            this.bravozaPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // bravozaPanel1
            // 
            this.bravozaPanel1.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            this.bravozaPanel1.Controls.Add(this.pictureBox1);
            this.bravozaPanel1.Controls.Add(this.labelObjectiveMag);
            this.bravozaPanel1.Controls.Add(this.labelParzentrizitaet);
            this.bravozaPanel1.ImageAlignment = VelmeTro.WinCE.QVGACompactGUI.eAlignment.Left;
            this.bravozaPanel1.ImageOrientation = VelmeTro.WinCE.QVGACompactGUI.eOrientation.Horizontal;
            this.bravozaPanel1.LargeRoundings = true;
            this.bravozaPanel1.Location = new System.Drawing.Point(11, 80);
            this.bravozaPanel1.Name = "bravozaPanel1";
            this.bravozaPanel1.NoOfPanelItems = 0;
            this.bravozaPanel1.Size = new System.Drawing.Size(518, 163);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(27, 46);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(48, 55);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            // 
            // labelObjectiveMag
            // 
            this.labelObjectiveMag.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            this.labelObjectiveMag.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.labelObjectiveMag.Location = new System.Drawing.Point(102, 80);
            this.labelObjectiveMag.Name = "labelObjectiveMag";
            this.labelObjectiveMag.Size = new System.Drawing.Size(401, 75);
            this.labelObjectiveMag.Text = "label2";
            // 
            // labelParzentrizitaet
            // 
            this.labelParzentrizitaet.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            this.labelParzentrizitaet.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.labelParzentrizitaet.Location = new System.Drawing.Point(102, 7);
            this.labelParzentrizitaet.Name = "labelParzentrizitaet";
            this.labelParzentrizitaet.Size = new System.Drawing.Size(401, 75);
            this.labelParzentrizitaet.Text = "label1";
            // 
            // ButtonParzentrizitaetOk
            // 
            this.ButtonParzentrizitaetOk.AutoCheck = true;
            this.ButtonParzentrizitaetOk.BlackSelectedBackground = false;
            this.ButtonParzentrizitaetOk.Blinking = false;
            this.ButtonParzentrizitaetOk.ButtonType = VelmeTro.WinCE.QVGACompactGUI.ButtonType.PushButton;
            this.ButtonParzentrizitaetOk.Checked = false;
            this.ButtonParzentrizitaetOk.iLeftImageIndex = -1;
            this.ButtonParzentrizitaetOk.ImageIndex = -1;
            this.ButtonParzentrizitaetOk.ImageIndexDisabled = -1;
            this.ButtonParzentrizitaetOk.ImageIndexSelected = -1;
            this.ButtonParzentrizitaetOk.ImageList = null;
            this.ButtonParzentrizitaetOk.iRightImageIndex = -1;
            this.ButtonParzentrizitaetOk.Location = new System.Drawing.Point(197, 262);
            this.ButtonParzentrizitaetOk.Name = "ButtonParzentrizitaetOk";
            this.ButtonParzentrizitaetOk.Size = new System.Drawing.Size(169, 44);
            this.ButtonParzentrizitaetOk.TabIndex = 0;
            this.ButtonParzentrizitaetOk.Text = "OK";
            this.ButtonParzentrizitaetOk.Click += new System.EventHandler(this.ButtonParzentrizitaetOk_Click);
            // 
            // ButtonParzentrizitaetStartLeft
            // 
            this.ButtonParzentrizitaetStartLeft.AutoCheck = true;
            this.ButtonParzentrizitaetStartLeft.BlackSelectedBackground = false;
            this.ButtonParzentrizitaetStartLeft.Blinking = false;
            this.ButtonParzentrizitaetStartLeft.ButtonType = VelmeTro.WinCE.QVGACompactGUI.ButtonType.PushButton;
            this.ButtonParzentrizitaetStartLeft.Checked = false;
            this.ButtonParzentrizitaetStartLeft.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.ButtonParzentrizitaetStartLeft.iLeftImageIndex = -1;
            this.ButtonParzentrizitaetStartLeft.ImageIndex = -1;
            this.ButtonParzentrizitaetStartLeft.ImageIndexDisabled = -1;
            this.ButtonParzentrizitaetStartLeft.ImageIndexSelected = -1;
            this.ButtonParzentrizitaetStartLeft.ImageList = null;
            this.ButtonParzentrizitaetStartLeft.iRightImageIndex = -1;
            this.ButtonParzentrizitaetStartLeft.Location = new System.Drawing.Point(8, 20);
            this.ButtonParzentrizitaetStartLeft.Name = "ButtonParzentrizitaetStartLeft";
            this.ButtonParzentrizitaetStartLeft.Size = new System.Drawing.Size(169, 44);
            this.ButtonParzentrizitaetStartLeft.TabIndex = 1;
            this.ButtonParzentrizitaetStartLeft.Text = "StartLeft";
            this.ButtonParzentrizitaetStartLeft.Click += new System.EventHandler(this.ButtonParzentrizitaetStartLeft_Click);
            // 
            // ButtonParzentrizitaetCancel
            // 
            this.ButtonParzentrizitaetCancel.AutoCheck = true;
            this.ButtonParzentrizitaetCancel.BlackSelectedBackground = false;
            this.ButtonParzentrizitaetCancel.Blinking = false;
            this.ButtonParzentrizitaetCancel.ButtonType = VelmeTro.WinCE.QVGACompactGUI.ButtonType.PushButton;
            this.ButtonParzentrizitaetCancel.Checked = false;
            this.ButtonParzentrizitaetCancel.iLeftImageIndex = -1;
            this.ButtonParzentrizitaetCancel.ImageIndex = -1;
            this.ButtonParzentrizitaetCancel.ImageIndexDisabled = -1;
            this.ButtonParzentrizitaetCancel.ImageIndexSelected = -1;
            this.ButtonParzentrizitaetCancel.ImageList = null;
            this.ButtonParzentrizitaetCancel.iRightImageIndex = -1;
            this.ButtonParzentrizitaetCancel.Location = new System.Drawing.Point(363, 262);
            this.ButtonParzentrizitaetCancel.Name = "ButtonParzentrizitaetCancel";
            this.ButtonParzentrizitaetCancel.Size = new System.Drawing.Size(169, 44);
            this.ButtonParzentrizitaetCancel.TabIndex = 2;
            this.ButtonParzentrizitaetCancel.Text = "Cancel";
            this.ButtonParzentrizitaetCancel.Click += new System.EventHandler(this.ButtonParzentrizitaetCancel_Click);
            // 
            // ButtonParzentrizitartStartRight
            // 
            this.ButtonParzentrizitartStartRight.AutoCheck = true;
            this.ButtonParzentrizitartStartRight.BlackSelectedBackground = false;
            this.ButtonParzentrizitartStartRight.Blinking = false;
            this.ButtonParzentrizitartStartRight.ButtonType = VelmeTro.WinCE.QVGACompactGUI.ButtonType.PushButton;
            this.ButtonParzentrizitartStartRight.Checked = false;
            this.ButtonParzentrizitartStartRight.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.ButtonParzentrizitartStartRight.iLeftImageIndex = -1;
            this.ButtonParzentrizitartStartRight.ImageIndex = -1;
            this.ButtonParzentrizitartStartRight.ImageIndexDisabled = -1;
            this.ButtonParzentrizitartStartRight.ImageIndexSelected = -1;
            this.ButtonParzentrizitartStartRight.ImageList = null;
            this.ButtonParzentrizitartStartRight.iRightImageIndex = -1;
            this.ButtonParzentrizitartStartRight.Location = new System.Drawing.Point(363, 20);
            this.ButtonParzentrizitartStartRight.Name = "ButtonParzentrizitartStartRight";
            this.ButtonParzentrizitartStartRight.Size = new System.Drawing.Size(169, 44);
            this.ButtonParzentrizitartStartRight.TabIndex = 4;
            this.ButtonParzentrizitartStartRight.Text = "StartRight";
            this.ButtonParzentrizitartStartRight.Click += new System.EventHandler(this.ButtonParzentrizitartStartRight_Click);
            // 
            // TabPage5_FSCParzentrizitaet
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            this.Controls.Add(this.ButtonParzentrizitartStartRight);
            this.Controls.Add(this.ButtonParzentrizitaetCancel);
            this.Controls.Add(this.ButtonParzentrizitaetStartLeft);
            this.Controls.Add(this.ButtonParzentrizitaetOk);
            this.Controls.Add(this.bravozaPanel1);
            this.Name = "TabPage5_FSCParzentrizitaet";
            this.Size = new System.Drawing.Size(540, 405);
            this.bravozaPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }


        #endregion

        
    }
}
