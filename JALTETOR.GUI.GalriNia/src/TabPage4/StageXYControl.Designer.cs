using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using VelmeTro.WinCE.QVGACompactGUI;

namespace JALTETOR.GUI.GalriNia.TabPage4
{
  partial class StageXYControl
  {
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private IContainer components = null;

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

    private class PanelEx : System.Windows.Forms.Panel
    {
        public event PaintEventHandler Painting;

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (Painting != null)
            {
                Painting(this, e);
            }
        }
    }

    #region "Windows Forms Designer generated code"
    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.XPositionLabel = new System.Windows.Forms.Label();
        this.YPositionLabel = new System.Windows.Forms.Label();
        this.StagePanel = new PanelEx();
        this.labelHandwheelSpeed = new System.Windows.Forms.Label();
        this.SpeedCoarseButton = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZASmallButton();
        this.SpeedFineButton = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZASmallButton();
        this.StoredPositionControl = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZACounterLargeButton();
        this.panel1 = new System.Windows.Forms.Panel();
        this.labelSelectedLimit = new System.Windows.Forms.Label();
        this.panel2 = new System.Windows.Forms.Panel();
        this.GotoPositionButton = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZAMiniButton();
        this.StorePositionButton = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZAMiniButton();
        this.DeletePositionsButton = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZAMiniButton();
        this.bravozaPanel1 = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZAPanel();
        this.bravozaPanel1.SuspendLayout();
        this.SuspendLayout();
        // 
        // XPositionLabel
        // 
        this.XPositionLabel.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
        this.XPositionLabel.Location = new System.Drawing.Point(372, 20);
        this.XPositionLabel.Name = "XPositionLabel";
        this.XPositionLabel.Size = new System.Drawing.Size(160, 25);
        this.XPositionLabel.Text = "X: 00,000 mm";
        // 
        // YPositionLabel
        // 
        this.YPositionLabel.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
        this.YPositionLabel.Location = new System.Drawing.Point(372, 60);
        this.YPositionLabel.Name = "YPositionLabel";
        this.YPositionLabel.Size = new System.Drawing.Size(160, 25);
        this.YPositionLabel.Text = "Y: 00,000 mm";
        // 
        // StagePanel
        // 
        this.StagePanel.BackColor = Color.FromArgb(240, 240, 240);
        this.StagePanel.Location = new System.Drawing.Point(6, 7);
        this.StagePanel.Name = "StagePanel";
        this.StagePanel.Size = new System.Drawing.Size(332, 244);
        this.StagePanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.StagePanel_MouseDown);
        // 
        // labelHandwheelSpeed
        // 
        this.labelHandwheelSpeed.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
        this.labelHandwheelSpeed.Location = new System.Drawing.Point(363, 137);
        this.labelHandwheelSpeed.Name = "labelHandwheelSpeed";
        this.labelHandwheelSpeed.Size = new System.Drawing.Size(168, 25);
        this.labelHandwheelSpeed.Text = "Handwheel";
        this.labelHandwheelSpeed.TextAlign = System.Drawing.ContentAlignment.TopCenter;
        // 
        // SpeedCoarseButton
        // 
        this.SpeedCoarseButton.AutoCheck = true;
        this.SpeedCoarseButton.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
        this.SpeedCoarseButton.BlackSelectedBackground = false;
        this.SpeedCoarseButton.Blinking = false;
        this.SpeedCoarseButton.ButtonType = VelmeTro.WinCE.QVGACompactGUI.ButtonType.CheckButton;
        this.SpeedCoarseButton.Checked = false;
        this.SpeedCoarseButton.iLeftImageIndex = -1;
        this.SpeedCoarseButton.ImageIndex = -1;
        this.SpeedCoarseButton.ImageIndexDisabled = -1;
        this.SpeedCoarseButton.ImageIndexSelected = -1;
        this.SpeedCoarseButton.ImageList = null;
        this.SpeedCoarseButton.iRightImageIndex = -1;
        this.SpeedCoarseButton.Location = new System.Drawing.Point(363, 172);
        this.SpeedCoarseButton.Name = "SpeedCoarseButton";
        this.SpeedCoarseButton.Size = new System.Drawing.Size(169, 44);
        this.SpeedCoarseButton.TabIndex = 22;
        this.SpeedCoarseButton.Text = "Coarse";
        this.SpeedCoarseButton.Click += new System.EventHandler(this.SpeedCoarseButton_Click);
        // 
        // SpeedFineButton
        // 
        this.SpeedFineButton.AutoCheck = true;
        this.SpeedFineButton.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
        this.SpeedFineButton.BlackSelectedBackground = false;
        this.SpeedFineButton.Blinking = false;
        this.SpeedFineButton.ButtonType = VelmeTro.WinCE.QVGACompactGUI.ButtonType.CheckButton;
        this.SpeedFineButton.Checked = false;
        this.SpeedFineButton.iLeftImageIndex = -1;
        this.SpeedFineButton.ImageIndex = -1;
        this.SpeedFineButton.ImageIndexDisabled = -1;
        this.SpeedFineButton.ImageIndexSelected = -1;
        this.SpeedFineButton.ImageList = null;
        this.SpeedFineButton.iRightImageIndex = -1;
        this.SpeedFineButton.Location = new System.Drawing.Point(363, 225);
        this.SpeedFineButton.Name = "SpeedFineButton";
        this.SpeedFineButton.Size = new System.Drawing.Size(169, 44);
        this.SpeedFineButton.TabIndex = 21;
        this.SpeedFineButton.Text = "Fine";
        this.SpeedFineButton.Click += new System.EventHandler(this.SpeedFineButton_Click);
        // 
        // StoredPositionControl
        // 
        this.StoredPositionControl.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
        this.StoredPositionControl.CounterTickAccelerationEnable = false;
        this.StoredPositionControl.CounterTickAccelerationIncrease = ((byte)(2));
        this.StoredPositionControl.CounterTickAccelerationMax = ((byte)(255));
        this.StoredPositionControl.CounterTickAccelerationNoLinear = false;
        this.StoredPositionControl.CounterTickAccelerationThreshold = ((byte)(4));
        this.StoredPositionControl.DataLargeStep = 10;
        this.StoredPositionControl.DataMax = 5;
        this.StoredPositionControl.DataMin = 1;
        this.StoredPositionControl.DataSmallStep = 1;
        this.StoredPositionControl.DataStepMode = VelmeTro.WinCE.QVGACompactGUI.eDataStepMode.Fine;
        this.StoredPositionControl.DataValue = 1;
        this.StoredPositionControl.DisplayOverlayText = "";
        this.StoredPositionControl.EnableDataStepModeSwitching = false;
        this.StoredPositionControl.Location = new System.Drawing.Point(128, 336);
        this.StoredPositionControl.Name = "StoredPositionControl";
        this.StoredPositionControl.Size = new System.Drawing.Size(208, 44);
        this.StoredPositionControl.TabIndex = 23;
        this.StoredPositionControl.Text = "bravozaCounterLargeButton1";
        this.StoredPositionControl.TimerInterval = ((ushort)(300));
        this.StoredPositionControl.Units = "";
        this.StoredPositionControl.UserImageIndex = -1;
        this.StoredPositionControl.DataValueDecreased += new System.EventHandler(this.StoredPositionControl_DataValueChanged);
        this.StoredPositionControl.DataValueIncreased += new System.EventHandler(this.StoredPositionControl_DataValueChanged);
        // 
        // panel1
        // 
        this.panel1.BackColor = Color.Black;
        this.panel1.Location = new System.Drawing.Point(11, 282);
        this.panel1.Name = "panel1";
        this.panel1.Size = new System.Drawing.Size(518, 2);
        // 
        // labelSelectedLimit
        // 
        this.labelSelectedLimit.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
        this.labelSelectedLimit.Location = new System.Drawing.Point(135, 290);
        this.labelSelectedLimit.Name = "labelSelectedLimit";
        this.labelSelectedLimit.Size = new System.Drawing.Size(240, 28);
        this.labelSelectedLimit.Text = "Stored Positions";
        // 
        // panel2
        // 
        this.panel2.BackColor = Color.Black;
        this.panel2.Location = new System.Drawing.Point(366, 125);
        this.panel2.Name = "panel2";
        this.panel2.Size = new System.Drawing.Size(163, 2);
        // 
        // GotoPositionButton
        // 
        this.GotoPositionButton.AutoCheck = true;
        this.GotoPositionButton.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
        this.GotoPositionButton.BlackSelectedBackground = false;
        this.GotoPositionButton.Blinking = false;
        this.GotoPositionButton.ButtonType = VelmeTro.WinCE.QVGACompactGUI.ButtonType.PushButton;
        this.GotoPositionButton.Checked = false;
        this.GotoPositionButton.ImageIndex = -1;
        this.GotoPositionButton.ImageIndexDisabled = -1;
        this.GotoPositionButton.ImageIndexSelected = -1;
        this.GotoPositionButton.ImageList = null;
        this.GotoPositionButton.Location = new System.Drawing.Point(372, 326);
        this.GotoPositionButton.Name = "GotoPositionButton";
        this.GotoPositionButton.Size = new System.Drawing.Size(78, 60);
        this.GotoPositionButton.TabIndex = 33;
        this.GotoPositionButton.Text = "GoTo";
        this.GotoPositionButton.Click += new System.EventHandler(this.GotoPositionButton_Click);
        // 
        // StorePositionButton
        // 
        this.StorePositionButton.AutoCheck = true;
        this.StorePositionButton.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
        this.StorePositionButton.BlackSelectedBackground = false;
        this.StorePositionButton.Blinking = false;
        this.StorePositionButton.ButtonType = VelmeTro.WinCE.QVGACompactGUI.ButtonType.PushButton;
        this.StorePositionButton.Checked = false;
        this.StorePositionButton.ImageIndex = -1;
        this.StorePositionButton.ImageIndexDisabled = -1;
        this.StorePositionButton.ImageIndexSelected = -1;
        this.StorePositionButton.ImageList = null;
        this.StorePositionButton.Location = new System.Drawing.Point(454, 326);
        this.StorePositionButton.Name = "StorePositionButton";
        this.StorePositionButton.Size = new System.Drawing.Size(78, 60);
        this.StorePositionButton.TabIndex = 34;
        this.StorePositionButton.Text = "Store";
        this.StorePositionButton.Click += new System.EventHandler(this.StorePositionButton_Click);
        // 
        // DeletePositionsButton
        // 
        this.DeletePositionsButton.AutoCheck = true;
        this.DeletePositionsButton.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
        this.DeletePositionsButton.BlackSelectedBackground = false;
        this.DeletePositionsButton.Blinking = false;
        this.DeletePositionsButton.ButtonType = VelmeTro.WinCE.QVGACompactGUI.ButtonType.PushButton;
        this.DeletePositionsButton.Checked = false;
        this.DeletePositionsButton.ImageIndex = -1;
        this.DeletePositionsButton.ImageIndexDisabled = -1;
        this.DeletePositionsButton.ImageIndexSelected = -1;
        this.DeletePositionsButton.ImageList = null;
        this.DeletePositionsButton.Location = new System.Drawing.Point(8, 326);
        this.DeletePositionsButton.Name = "DeletePositionsButton";
        this.DeletePositionsButton.Size = new System.Drawing.Size(78, 60);
        this.DeletePositionsButton.TabIndex = 35;
        this.DeletePositionsButton.Text = "Reset. ";
        this.DeletePositionsButton.Click += new System.EventHandler(this.DeletePositionsButton_Click);
        // 
        // bravozaPanel1
        // 
        this.bravozaPanel1.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
        this.bravozaPanel1.Controls.Add(this.StagePanel);
        this.bravozaPanel1.ImageAlignment = VelmeTro.WinCE.QVGACompactGUI.eAlignment.Left;
        this.bravozaPanel1.ImageOrientation = VelmeTro.WinCE.QVGACompactGUI.eOrientation.Horizontal;
        this.bravozaPanel1.LargeRoundings = true;
        this.bravozaPanel1.Location = new System.Drawing.Point(11, 9);
        this.bravozaPanel1.Name = "bravozaPanel1";
        this.bravozaPanel1.NoOfPanelItems = ((ushort)(3));
        this.bravozaPanel1.Size = new System.Drawing.Size(345, 257);
        // 
        // StageXYControl
        // 
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
        this.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
        this.Controls.Add(this.DeletePositionsButton);
        this.Controls.Add(this.bravozaPanel1);
        this.Controls.Add(this.StorePositionButton);
        this.Controls.Add(this.GotoPositionButton);
        this.Controls.Add(this.YPositionLabel);
        this.Controls.Add(this.XPositionLabel);
        this.Controls.Add(this.panel2);
        this.Controls.Add(this.labelSelectedLimit);
        this.Controls.Add(this.panel1);
        this.Controls.Add(this.StoredPositionControl);
        this.Controls.Add(this.labelHandwheelSpeed);
        this.Controls.Add(this.SpeedCoarseButton);
        this.Controls.Add(this.SpeedFineButton);
        this.Name = "StageXYControl";
        this.Size = new System.Drawing.Size(540, 392);
        this.bravozaPanel1.ResumeLayout(false);
        this.ResumeLayout(false);
    }

    #endregion

    private System.Windows.Forms.Label XPositionLabel;
    private System.Windows.Forms.Label YPositionLabel;
    private PanelEx StagePanel;
    private System.Windows.Forms.Label labelHandwheelSpeed;
    private VelmeTro.WinCE.QVGACompactGUI.BRAVOZASmallButton SpeedCoarseButton;
    private VelmeTro.WinCE.QVGACompactGUI.BRAVOZASmallButton SpeedFineButton;
    private VelmeTro.WinCE.QVGACompactGUI.BRAVOZACounterLargeButton StoredPositionControl;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.Label labelSelectedLimit;
    private System.Windows.Forms.Panel panel2;
    private VelmeTro.WinCE.QVGACompactGUI.BRAVOZAMiniButton GotoPositionButton;
    private VelmeTro.WinCE.QVGACompactGUI.BRAVOZAMiniButton StorePositionButton;
    private VelmeTro.WinCE.QVGACompactGUI.BRAVOZAMiniButton DeletePositionsButton;
    private VelmeTro.WinCE.QVGACompactGUI.BRAVOZAPanel bravozaPanel1;
  }
}
