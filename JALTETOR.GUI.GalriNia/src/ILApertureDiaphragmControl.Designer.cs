using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.Embedded;
using VelmeTro.WinCE.QVGACompactGUI;
using JALTETOR.GUI.GalriNia.TabPage1;

namespace JALTETOR.GUI.GalriNia
{
    public partial class ILApertureDiaphragmControl : LASSubControlClass
    {
        private IContainer components;
        private BRAVOZAHorizontalToolbar ModeToolbar;
        private BRAVOZAHorizontalToolbar IFWToolbar;
        private Label labelExtMode;
        private Label labelFCube;
        private BRAVOZACounterLargeButton CounterButton;
        private Timer timer1;
        private FIMControl fimControl1;

        #region Windows Form Designer generated code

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ModeToolbar = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZAHorizontalToolbar();
            this.IFWToolbar = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZAHorizontalToolbar();
            this.labelExtMode = new System.Windows.Forms.Label();
            this.labelFCube = new System.Windows.Forms.Label();
            this.CounterButton = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZACounterLargeButton();
            this.timer1 = new System.Windows.Forms.Timer();
            this.fimControl1 = new JALTETOR.GUI.GalriNia.TabPage1.FIMControl();
            this.SuspendLayout();
            // 
            // ModeToolbar
            // 
            this.ModeToolbar.AllowAllOff = false;
            this.ModeToolbar.AutoSize = false;
            this.ModeToolbar.BackColor = System.Drawing.Color.LightGray;
            this.ModeToolbar.ButtonAllignment = System.Windows.Forms.HorizontalAlignment.Left;
            this.ModeToolbar.EnableRGBLine = false;
            this.ModeToolbar.Location = new System.Drawing.Point(11, 31);
            this.ModeToolbar.Name = "ModeToolbar";
            this.ModeToolbar.NoOfButtons = 3;
            this.ModeToolbar.SelectedButtonIndex = 8;
            this.ModeToolbar.Size = new System.Drawing.Size(234, 60);
            this.ModeToolbar.TabIndex = 0;
            this.ModeToolbar.Text = "bravozaHorizontalToolbar1";
            this.ModeToolbar.Click += new System.EventHandler(this.ModeToolbar_Click);
            // 
            // IFWToolbar
            // 
            this.IFWToolbar.AllowAllOff = false;
            this.IFWToolbar.AutoSize = false;
            this.IFWToolbar.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
            this.IFWToolbar.ButtonAllignment = System.Windows.Forms.HorizontalAlignment.Left;
            this.IFWToolbar.EnableRGBLine = false;
            this.IFWToolbar.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.IFWToolbar.Location = new System.Drawing.Point(306, 31);
            this.IFWToolbar.Name = "IFWToolbar";
            this.IFWToolbar.NoOfButtons = 3;
            this.IFWToolbar.SelectedButtonIndex = -1;
            this.IFWToolbar.Size = new System.Drawing.Size(247, 62);
            this.IFWToolbar.TabIndex = 1;
            this.IFWToolbar.Text = "bravozaHorizontalToolbar2";
            this.IFWToolbar.Click += new System.EventHandler(this.IFWToolbar_Click);
            // 
            // labelExtMode
            // 
            this.labelExtMode.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.labelExtMode.Location = new System.Drawing.Point(329, -2);
            this.labelExtMode.Name = "labelExtMode";
            this.labelExtMode.Size = new System.Drawing.Size(95, 28);
            this.labelExtMode.Text = "IFW";
            this.labelExtMode.SendToBack();
            // 
            // labelFCube
            // 
            this.labelFCube.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.labelFCube.Location = new System.Drawing.Point(16, -2);
            this.labelFCube.Name = "labelFCube";
            this.labelFCube.Size = new System.Drawing.Size(194, 24);
            this.labelFCube.Text = "Mode";
            // 
            // CounterButton
            // 
            this.CounterButton.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
            this.CounterButton.CounterTickAccelerationEnable = false;
            this.CounterButton.CounterTickAccelerationIncrease = 2;
            this.CounterButton.CounterTickAccelerationMax = 255;
            this.CounterButton.CounterTickAccelerationNoLinear = false;
            this.CounterButton.CounterTickAccelerationThreshold = 4;
            this.CounterButton.DataLargeStep = 10;
            this.CounterButton.DataMax = 1;
            this.CounterButton.DataMin = 0;
            this.CounterButton.DataSmallStep = 1;
            this.CounterButton.DataStepMode = VelmeTro.WinCE.QVGACompactGUI.eDataStepMode.Fine;
            this.CounterButton.DataValue = 0;
            this.CounterButton.DisplayOverlayText = "";
            this.CounterButton.EnableDataStepModeSwitching = false;
            this.CounterButton.Location = new System.Drawing.Point(322, 39);
            this.CounterButton.Name = "CounterButton";
            this.CounterButton.Size = new System.Drawing.Size(208, 44);
            this.CounterButton.TabIndex = 3;
            this.CounterButton.Text = "0";
            this.CounterButton.TimerInterval = 300;
            this.CounterButton.Units = "";
            this.CounterButton.UserImageIndex = -1;
            this.CounterButton.DataValueDecreased += new System.EventHandler(this.CounterButton_DataValueDecreased);
            this.CounterButton.DataValueIncreased += new System.EventHandler(this.CounterButton_DataValueIncreased);
            // 
            // timer1
            // 
            this.timer1.Interval = 4000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // fimControl1
            // 
            this.fimControl1.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
            this.fimControl1.Caption = "";
            this.fimControl1.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.fimControl1.Location = new System.Drawing.Point(317, 39);
            this.fimControl1.Name = "fimControl1";
            this.fimControl1.ShowCaption = false;
            this.fimControl1.Size = new System.Drawing.Size(225, 59);
            this.fimControl1.TabIndex = 6;
            this.fimControl1.Visible = false;
            // 
            // ILApertureDiaphragmControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
            this.Controls.Add(this.CounterButton);
            this.Controls.Add(this.labelFCube);
            this.Controls.Add(this.labelExtMode);
            this.Controls.Add(this.ModeToolbar);
            this.Controls.Add(this.fimControl1);
            this.Controls.Add(this.IFWToolbar);
            this.Name = "ILApertureDiaphragmControl";
            this.Size = new System.Drawing.Size(540, 100);
            this.ResumeLayout(false);

        }

        #endregion

        #endregion
    }
}
