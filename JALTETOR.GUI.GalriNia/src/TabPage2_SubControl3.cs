/*
 * Shows an extended filter panel whose label and toolbar button count follow the panel caption,
 * plus a mini button that raises OnReturnFromExtended. BuildGUILayout loads the return icon and
 * preselects the second toolbar button. Activate then sets the label and button count each time
 * the panel is shown. UpdateData is empty, and this class attaches no handler to the toolbar.
 */
using System;
using System.Reflection;
using System.Drawing;
using VelmeTro.WinCE.HelperClasses;
using VelmeTro.WinCE.QVGACompactGUI;
using System.Windows.Forms;
using VelmeTro.Embedded;
using Brush = System.Drawing.Brush;
using System.ComponentModel;
using VelmeTro.QVGACompactGUI;

namespace JALTETOR.GUI.GalriNia
{
	/// <summary>
	/// Extended filter selection panel with a button that returns to the cube panel.
	/// </summary>
	public class TabPage2_SubControl3 : LASSubControlClass
	{
		/// <summary>
		/// Raised with null EventArgs when the mini button is clicked. This class never subscribes
		/// to it itself.
		/// </summary>
		public event EventHandler OnReturnFromExtended;

		private BRAVOZAMiniButton bravozaMiniButton1;


		private BRAVOZAHorizontalToolbar bravozaHorizontalToolbar2;
		private System.Windows.Forms.Label labelFCube;
		private System.ComponentModel.IContainer components;

		public TabPage2_SubControl3() : base()
		{
			InitializeComponent();

			// The old style makes both controls 70 pixels high instead of the designer's 60. It
			// also moves the toolbar from y 40 to 30 and the button from y 38 to 30.
			if (!CurrentStyleAssemblyName.IsNewStyle)
			{
				this.bravozaHorizontalToolbar2.Location=new Point(3,30);
				this.bravozaHorizontalToolbar2.Size=new Size(302,70);
				this.bravozaMiniButton1.Size=new Size(78,70);
				this.bravozaMiniButton1.Location=new Point(350,30);
			}
		}

		#region Overrides 

		/// <summary>
		/// init the GUI-Layout
		/// </summary>
		public override void BuildGUILayout()
		{
			Assembly currentAssembly = typeof(BRAVOZA2TextLinesButton).Module.Assembly;
			Image iconImage = null;

			// Each layout build creates a new ImageList sized to the style's square icon size, so
			// the loaded icon always lands at index 0.
			bravozaMiniButton1.ImageList = new System.Windows.Forms.ImageList();
			bravozaMiniButton1.ImageList.ImageSize = new System.Drawing.Size(CurrentStyleAssemblyName.IconSize, CurrentStyleAssemblyName.IconSize);
			// Loads the return icon from the assembly that defines BRAVOZA2TextLinesButton, named
			// after the current style assembly.
			iconImage = new Bitmap(currentAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName+".MiniButton_ReturnIcon.png"));
            
			if (iconImage != null)
			{
				bravozaMiniButton1.ImageList.Images.Add(iconImage);
				bravozaMiniButton1.ImageIndex=0;
			}
			// needs to be defined here:
			this.bravozaHorizontalToolbar2.SelectedButtonIndex= 1;
		}

		#region Overrides

		public override void Activate()
		{
			// The base activation runs before the caption check, so the label and button count are
			// set on top of whatever it does.
			base.Activate ();
			// The caption picks the label and button count: "QUA" gives 4 buttons and "TRI" gives
			// 3. Any other caption keeps the designer defaults.
			if (this.Caption == "QUA")
			{
				this.labelFCube.Text="QUAD";
				this.bravozaHorizontalToolbar2.NoOfButtons=4;
				this.bravozaHorizontalToolbar2.Refresh();
			}
			else if (this.Caption == "TRI")
			{
				this.labelFCube.Text="TRIPLE";
				this.bravozaHorizontalToolbar2.NoOfButtons=3;
				this.bravozaHorizontalToolbar2.Refresh();
			}
		}
		#endregion

		/// <summary>
		/// Empty: this panel reads no hardware state on refresh.
		/// </summary>
		public override void UpdateData()
		{

		}

		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		// Designer support

		private void InitializeComponent()
		{
			this.bravozaMiniButton1 = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZAMiniButton();
			this.labelFCube = new System.Windows.Forms.Label();
			this.bravozaHorizontalToolbar2 = new BRAVOZAHorizontalToolbar();
			this.SuspendLayout();
			// 
			// bravozaHorizontalToolbar2
			// 
			this.bravozaHorizontalToolbar2.AllowAllOff = false;
			this.bravozaHorizontalToolbar2.AutoSize = false;
			this.bravozaHorizontalToolbar2.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
			this.bravozaHorizontalToolbar2.ButtonAllignment = System.Windows.Forms.HorizontalAlignment.Left;
			this.bravozaHorizontalToolbar2.EnableRGBLine = false;
			this.bravozaHorizontalToolbar2.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
			this.bravozaHorizontalToolbar2.Location = new System.Drawing.Point(3, 40);
			this.bravozaHorizontalToolbar2.Name = "bravozaHorizontalToolbar2";
			this.bravozaHorizontalToolbar2.NoOfButtons = 4;
			this.bravozaHorizontalToolbar2.SelectedButtonIndex = -1;
			this.bravozaHorizontalToolbar2.Size = new System.Drawing.Size(302, 60);
			this.bravozaHorizontalToolbar2.TabIndex = 1;
			this.bravozaHorizontalToolbar2.Text = "bravozaHorizontalToolbar2";
			// 
			// bravozaMiniButton1
			// 
			this.bravozaMiniButton1.AutoCheck = true;
			this.bravozaMiniButton1.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
			this.bravozaMiniButton1.BlackSelectedBackground = false;
			this.bravozaMiniButton1.Blinking = false;
			this.bravozaMiniButton1.ButtonType = VelmeTro.WinCE.QVGACompactGUI.ButtonType.PushButton;
			this.bravozaMiniButton1.Checked = false;
			this.bravozaMiniButton1.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
			this.bravozaMiniButton1.ImageIndex = -1;
			this.bravozaMiniButton1.ImageIndexDisabled = -1;
			this.bravozaMiniButton1.ImageIndexSelected = -1;
			this.bravozaMiniButton1.ImageList = null;
			this.bravozaMiniButton1.Location = new System.Drawing.Point(350, 38);
			this.bravozaMiniButton1.Name = "bravozaMiniButton1";
			this.bravozaMiniButton1.Size = new System.Drawing.Size(78, 60);
			this.bravozaMiniButton1.TabIndex = 2;
			this.bravozaMiniButton1.Click += new System.EventHandler(this.bravozaMiniButton1_Click);
			// 
			// labelFCube
			// 
			this.labelFCube.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
			this.labelFCube.Location = new System.Drawing.Point(3, 2);
			this.labelFCube.Name = "labelFCube";
			this.labelFCube.Size = new System.Drawing.Size(288, 28);
			this.labelFCube.Text = "EFW";
			// 
			// TabPage2_SubControl3
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
			this.Controls.Add(this.labelFCube);
			this.Controls.Add(this.bravozaMiniButton1);
			this.Controls.Add(this.bravozaHorizontalToolbar2);
			this.Name = "TabPage2_SubControl3";
			this.Size = new System.Drawing.Size(540, 100);
			this.ResumeLayout(false);

		}
		#region Event handling

		private void bravozaMiniButton1_Click(object sender, System.EventArgs e)
		{
			// return to tabpage2
			if (OnReturnFromExtended != null)
			{
				// The null check means a click with no subscriber does nothing. EventArgs are
				// passed as null.
				OnReturnFromExtended(this, null);
			}
		}

		#endregion

	}
}
