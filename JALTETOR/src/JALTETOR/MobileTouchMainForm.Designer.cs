using VelmeTro.WinCE.HelperClasses;
using VelmeTro.WinCE.QVGACompactGUI;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace JALTETOR
{
    partial class MobileTouchMainForm
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            panelGroundLayer = new System.Windows.Forms.Panel();
            panel1 = new System.Windows.Forms.Panel();
            bravozaVerticalTabButton6 = new BRAVOZAVerticalTabButton();
            bravozaVerticalTabButton5 = new BRAVOZAVerticalTabButton();
            bravozaVerticalTabButton4 = new BRAVOZAVerticalTabButton();
            bravozaVerticalTabButton3 = new BRAVOZAVerticalTabButton();
            bravozaVerticalTabButton2 = new BRAVOZAVerticalTabButton();
            bravozaVerticalTabButton1 = new BRAVOZAVerticalTabButton();
            panelBackMain = new System.Windows.Forms.Panel();
            panelGroundLayer.SuspendLayout();
            panel1.SuspendLayout();
            SuspendLayout();

            //----------------------------------------
            // panelGroundLayer
            //----------------------------------------
            panelGroundLayer.BackColor = System.Drawing.Color.WhiteSmoke;
            panelGroundLayer.Controls.Add(panel1);
            panelGroundLayer.Controls.Add(panelBackMain);
            panelGroundLayer.Location = new System.Drawing.Point(0, 0);
            panelGroundLayer.Name = "panelGroundLayer";
            panelGroundLayer.Size = new System.Drawing.Size(640, 480);

            //----------------------------------------
            // panel1
            //----------------------------------------
            panel1.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
            panel1.Controls.Add(bravozaVerticalTabButton6);
            panel1.Controls.Add(bravozaVerticalTabButton5);
            panel1.Controls.Add(bravozaVerticalTabButton4);
            panel1.Controls.Add(bravozaVerticalTabButton3);
            panel1.Controls.Add(bravozaVerticalTabButton2);
            panel1.Controls.Add(bravozaVerticalTabButton1);
            panel1.Location = new System.Drawing.Point(0, 0);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(100, 480);

            //----------------------------------------
            // bravozaVerticalTabButton6
            //----------------------------------------
            bravozaVerticalTabButton6.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
            bravozaVerticalTabButton6.ButtonOnBottom = true;
            bravozaVerticalTabButton6.ButtonOnTop = false;
            bravozaVerticalTabButton6.Checked = false;
            bravozaVerticalTabButton6.ImageIndexDisabled = -1;
            bravozaVerticalTabButton6.ImageIndexSelected = -1;
            bravozaVerticalTabButton6.ImageIndexStandard = -1;
            bravozaVerticalTabButton6.ImageList = null;
            bravozaVerticalTabButton6.Location = new Point(0, 395);
            bravozaVerticalTabButton6.Name = "bravozaVerticalTabButton6";
            bravozaVerticalTabButton6.Size = new System.Drawing.Size(100, 80);
            bravozaVerticalTabButton6.TabButtonID = 5;
            bravozaVerticalTabButton6.TabIndex = 5;
            bravozaVerticalTabButton6.Text = "bravozaVerticalTabButton6";
            bravozaVerticalTabButton6.Click += new System.EventHandler(this.bravozaVerticalTabButton_Click);

            //----------------------------------------
            // bravozaVerticalTabButton5
            //----------------------------------------
            bravozaVerticalTabButton5.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
            bravozaVerticalTabButton5.ButtonOnBottom = false;
            bravozaVerticalTabButton5.ButtonOnTop = false;
            bravozaVerticalTabButton5.Checked = false;
            bravozaVerticalTabButton5.ImageIndexDisabled = -1;
            bravozaVerticalTabButton5.ImageIndexSelected = -1;
            bravozaVerticalTabButton5.ImageIndexStandard = -1;
            bravozaVerticalTabButton5.ImageList = null;
            bravozaVerticalTabButton5.Location = new Point(0, 317);
            bravozaVerticalTabButton5.Name = "bravozaVerticalTabButton5";
            bravozaVerticalTabButton5.Size = new System.Drawing.Size(100, 80);
            bravozaVerticalTabButton5.TabButtonID = 4;
            bravozaVerticalTabButton5.TabIndex = 4;
            bravozaVerticalTabButton5.Text = "bravozaVerticalTabButton5";
            bravozaVerticalTabButton5.Click += new System.EventHandler(this.bravozaVerticalTabButton_Click);

            //----------------------------------------
            // bravozaVerticalTabButton4
            //----------------------------------------
            bravozaVerticalTabButton4.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
            bravozaVerticalTabButton4.ButtonOnBottom = false;
            bravozaVerticalTabButton4.ButtonOnTop = false;
            bravozaVerticalTabButton4.Checked = false;
            bravozaVerticalTabButton4.ImageIndexDisabled = -1;
            bravozaVerticalTabButton4.ImageIndexSelected = -1;
            bravozaVerticalTabButton4.ImageIndexStandard = -1;
            bravozaVerticalTabButton4.ImageList = null;
            bravozaVerticalTabButton4.Location = new Point(0, 239);
            bravozaVerticalTabButton4.Name = "bravozaVerticalTabButton4";
            bravozaVerticalTabButton4.Size = new System.Drawing.Size(100, 80);
            bravozaVerticalTabButton4.TabButtonID = 3;
            bravozaVerticalTabButton4.TabIndex = 3;
            bravozaVerticalTabButton4.Text = "bravozaVerticalTabButton4";
            bravozaVerticalTabButton4.Click += new System.EventHandler(this.bravozaVerticalTabButton_Click);

            //----------------------------------------
            // bravozaVerticalTabButton3
            //----------------------------------------
            bravozaVerticalTabButton3.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
            bravozaVerticalTabButton3.ButtonOnBottom = false;
            bravozaVerticalTabButton3.ButtonOnTop = false;
            bravozaVerticalTabButton3.Checked = false;
            bravozaVerticalTabButton3.ImageIndexDisabled = -1;
            bravozaVerticalTabButton3.ImageIndexSelected = -1;
            bravozaVerticalTabButton3.ImageIndexStandard = -1;
            bravozaVerticalTabButton3.ImageList = null;
            bravozaVerticalTabButton3.Location = new Point(0, 161);
            bravozaVerticalTabButton3.Name = "bravozaVerticalTabButton3";
            bravozaVerticalTabButton3.Size = new System.Drawing.Size(100, 80);
            bravozaVerticalTabButton3.TabButtonID = 2;
            bravozaVerticalTabButton3.TabIndex = 2;
            bravozaVerticalTabButton3.Text = "bravozaVerticalTabButton3";
            bravozaVerticalTabButton3.Click += new System.EventHandler(this.bravozaVerticalTabButton_Click);

            //----------------------------------------
            // bravozaVerticalTabButton2
            //----------------------------------------
            bravozaVerticalTabButton2.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
            bravozaVerticalTabButton2.ButtonOnBottom = false;
            bravozaVerticalTabButton2.ButtonOnTop = false;
            bravozaVerticalTabButton2.Checked = false;
            bravozaVerticalTabButton2.ImageIndexDisabled = -1;
            bravozaVerticalTabButton2.ImageIndexSelected = -1;
            bravozaVerticalTabButton2.ImageIndexStandard = -1;
            bravozaVerticalTabButton2.ImageList = null;
            bravozaVerticalTabButton2.Location = new Point(0, 83);
            bravozaVerticalTabButton2.Name = "bravozaVerticalTabButton2";
            bravozaVerticalTabButton2.Size = new System.Drawing.Size(100, 80);
            bravozaVerticalTabButton2.TabButtonID = 1;
            bravozaVerticalTabButton2.TabIndex = 1;
            bravozaVerticalTabButton2.Text = "bravozaVerticalTabButton2";
            bravozaVerticalTabButton2.Click += new System.EventHandler(this.bravozaVerticalTabButton_Click);

            //----------------------------------------
            // bravozaVerticalTabButton1
            //----------------------------------------
            bravozaVerticalTabButton1.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
            bravozaVerticalTabButton1.ButtonOnBottom = false;
            bravozaVerticalTabButton1.ButtonOnTop = true;
            bravozaVerticalTabButton1.Checked = false;
            bravozaVerticalTabButton1.ImageIndexDisabled = -1;
            bravozaVerticalTabButton1.ImageIndexSelected = -1;
            bravozaVerticalTabButton1.ImageIndexStandard = -1;
            bravozaVerticalTabButton1.ImageList = null;
            bravozaVerticalTabButton1.Location = new Point(0, 5);
            bravozaVerticalTabButton1.Name = "bravozaVerticalTabButton1";
            bravozaVerticalTabButton1.Size = new System.Drawing.Size(100, 80);
            bravozaVerticalTabButton1.TabButtonID = 0;
            bravozaVerticalTabButton1.TabIndex = 0;
            bravozaVerticalTabButton1.Text = "bravozaVerticalTabButton1";
            bravozaVerticalTabButton1.Click += new System.EventHandler(this.bravozaVerticalTabButton_Click);

            //----------------------------------------
            // panelBackMain
            //----------------------------------------
            panelBackMain.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
            panelBackMain.Location = new System.Drawing.Point(100, 0);
            panelBackMain.Name = "panelBackMain";
            panelBackMain.Size = new System.Drawing.Size(540, 480);

            //----------------------------------------
            // MobileTouchMainForm
            //----------------------------------------
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
            ClientSize = new System.Drawing.Size(642, 485);
            Controls.Add(panelGroundLayer);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "MobileTouchMainForm";
            Text = "Alrinor STP6000";
            Load += new System.EventHandler(this.Form_Load);
            Closed += new System.EventHandler(this.Form_Closed);
            KeyDown += new System.Windows.Forms.KeyEventHandler(this.Form_KeyDown);
            panelGroundLayer.ResumeLayout(false);
            panel1.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// panelGroundLayer fills the 640x480 client area. panel1 is the 100-px button column, and
        /// panelBackMain is the 540-px page area to its right (100 + 540 = 640).
        /// </summary>
        private System.Windows.Forms.Panel panelGroundLayer;
        private System.Windows.Forms.Panel panelBackMain;
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// Buttons 1 to 6 carry TabButtonID 0 to 5, the page index used by CreateGUILayout,
        /// UncheckAllTabPages and the click handler.
        /// </summary>
        private BRAVOZAVerticalTabButton bravozaVerticalTabButton1;
        private BRAVOZAVerticalTabButton bravozaVerticalTabButton5;
        private BRAVOZAVerticalTabButton bravozaVerticalTabButton4;
        private BRAVOZAVerticalTabButton bravozaVerticalTabButton3;
        private BRAVOZAVerticalTabButton bravozaVerticalTabButton2;
        private BRAVOZAVerticalTabButton bravozaVerticalTabButton6;
    }
}
