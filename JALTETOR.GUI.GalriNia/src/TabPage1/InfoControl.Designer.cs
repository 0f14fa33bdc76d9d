using VelmeTro.WinCE.QVGACompactGUI;

namespace JALTETOR.GUI.GalriNia.TabPage1
{
	partial class InfoControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
    private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			if( disposing && ( components != null ) )
				components.Dispose();
			base.Dispose( disposing );
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.labelInfo = new BRAVOZALabel();
			this.AFC_StatusControl1 = new Controls.AFC_StatusControl();
			this.ZValue_StatusControl1 = new Controls.Z_Value_StatusControl();
			this.SuspendLayout();
			// 
			// labelInfo
			// 
			this.labelInfo.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
			this.labelInfo.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
			this.labelInfo.LargeRoundings = true;
			this.labelInfo.Location = new System.Drawing.Point(0, 0);
			this.labelInfo.Name = "labelInfo";
			this.labelInfo.Size = new System.Drawing.Size(344, 156);
			this.labelInfo.TabIndex = 1;
			this.labelInfo.TextAlignHorizontal = System.Drawing.StringAlignment.Near;
			this.labelInfo.TextAlignVertical = System.Drawing.StringAlignment.Near;
			// 
			// AFC_StatusControl1
			// 
			this.AFC_StatusControl1.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
			this.AFC_StatusControl1.Caption = "";
			this.AFC_StatusControl1.Location = new System.Drawing.Point(350, 66);
			this.AFC_StatusControl1.Name = "AFC_StatusControl1";
			this.AFC_StatusControl1.Size = new System.Drawing.Size(163, 90);
			this.AFC_StatusControl1.TabIndex = 2;
			// 
			// z_Value_StatusControl1
			// 
			this.ZValue_StatusControl1.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
			this.ZValue_StatusControl1.Caption = "";
			this.ZValue_StatusControl1.Location = new System.Drawing.Point(350, 0);
			this.ZValue_StatusControl1.Name = "z_Value_StatusControl1";
			this.ZValue_StatusControl1.Size = new System.Drawing.Size(163, 60);
			this.ZValue_StatusControl1.TabIndex = 3;
			// 
			// InfoControl
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.LightGray;
			this.Controls.Add(this.ZValue_StatusControl1);
			this.Controls.Add(this.AFC_StatusControl1);
			this.Controls.Add(this.labelInfo);
			this.Name = "InfoControl";
			this.Size = new System.Drawing.Size(513, 156);
			this.ResumeLayout(false);

		}
		#endregion

		private BRAVOZALabel labelInfo;
    private Controls.AFC_StatusControl AFC_StatusControl1;
    private Controls.Z_Value_StatusControl ZValue_StatusControl1;
	}
}
