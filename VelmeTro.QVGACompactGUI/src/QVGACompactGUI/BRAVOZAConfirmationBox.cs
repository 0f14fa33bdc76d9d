/*
 * Shows a confirmation prompt with a caption, a message and OK/Cancel buttons drawn over an image
 * loaded from an embedded resource named after the current style assembly. The constructor builds
 * the designer controls and loads the image. It then centers the image's rectangle in a 640x480
 * form, takes a transparent color from the image's top-left pixel, and positions the labels and
 * buttons relative to that rectangle. Painting draws the image into the rectangle, and each button
 * sets DialogResult and closes the form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using VelmeTro.WinCE.QVGACompactGUI;
using VelmeTro.QVGACompactGUI;
using System.Resources;
using System.Reflection;
using System.Drawing.Imaging;

namespace VelmeTro.QVGACompactGUI
{
#region	BRAVOZAConfirmationBox
/// <summary>
/// BRAVOZAConfirmationBox is a subclassed <see cref="System.Windows.Forms.Form"/> class which overloads the constructor 
/// accept for arguments the Caption and Label for the Form. There are two BRAVOZA Small butttons (OKButton and Cancel) which will exite
/// the Form with the apprpriate <see cref="System.Windows.Forms.DialogResult"/> value.
/// </summary>
public class BRAVOZAConfirmationBox : Form
{
	/// <summary>
	/// Its size fixes the centered rectangle that both painting and control layout use.
	/// </summary>
	private Bitmap _imgBackground;
	private Color _BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
	private ImageAttributes _imageAttr;
	private Rectangle _rcMsgBox;
#region Designer Generated Code

	private System.ComponentModel.IContainer components;
	private BRAVOZASmallButton OKButton;
	private BRAVOZASmallButton CancelButton1;
	private System.Windows.Forms.Label label1;
	private System.Windows.Forms.Label label2;
#endregion Designer Generated Code
#region Constructor and Destructor
	/// <summary>
	/// Overloaded Constructor for the BRAVOZAConfirmationBox which accepts the Caption and label arguments
	/// </summary>
	/// <param name="caption">Form Caption</param>
	/// <param name="label">Form Label</param>
	public BRAVOZAConfirmationBox(String caption, String label)
	{
		InitializeComponent();
		Assembly asm = Assembly.GetExecutingAssembly();			//Create the assembly class for this assembly
        _imgBackground = new Bitmap(
                            asm.GetManifestResourceStream(
                                CurrentStyleAssemblyName.CurrentAssemblyName + ".MsgBox_Medium.png"));

		// Replaces the 520x220 client size set by InitializeComponent; the rectangle below is
		// centered in this size, so it must come first.
		Size = new Size(640,480);
		// For a 520x220 image this gives the rectangle (60,130) to (580,350).
		_rcMsgBox = new Rectangle((Size.Width - _imgBackground.Width) / 2,
								  (Size.Height - _imgBackground.Height) / 2,
									_imgBackground.Width,
									_imgBackground.Height);
		_imageAttr = new ImageAttributes();
		// Low and high bounds are the same color, so only pixels that exactly match the top-left
		// pixel are skipped when drawing.
		_imageAttr.SetColorKey(BackgroundImageColor(_imgBackground,0,0),
							   BackgroundImageColor(_imgBackground,0,0));
		// Must follow the rectangle calculation, since every position is an offset from it.
		CreateLabels(caption,label);
	}
	private void CreateLabels(string caption, string label)
	{
		label2.Text = label;
		label1.Text = caption;
		label1.BackColor = _BackColor;
		label2.BackColor = _BackColor;
		label1.Location = new Point(_rcMsgBox.Left + 10, _rcMsgBox.Top + 9);
		label2.Location = new Point(_rcMsgBox.Left + 10, _rcMsgBox.Top + 50);
		// With a rectangle 520 wide at left 60, OK starts at 260-161-4+60=155 and Cancel at
		// 260+2+60=322, both 58 pixels above the bottom.
		OKButton.Location = new Point((_rcMsgBox.Width / 2) - OKButton.Width- 4 + _rcMsgBox.Left, _rcMsgBox.Bottom - 58);
		CancelButton1.Location = new Point((_rcMsgBox.Width / 2) + 2 + _rcMsgBox.Left, _rcMsgBox.Bottom - 58);
	}
	protected override void OnPaintBackground(PaintEventArgs e)
	{
		// Copies from the image's origin at its own size, so nothing is scaled.
		e.Graphics.DrawImage(_imgBackground,_rcMsgBox, 0,0, _rcMsgBox.Width, _rcMsgBox.Height,GraphicsUnit.Pixel,_imageAttr);
	}
	private static Color BackgroundImageColor(Bitmap image, int x,int y)
	{
		return image.GetPixel(x,y);
	}
	/// <summary>
	/// OK Button Event Handler, will set the DialogResult for the Form
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	void OKButton_Click(object sender, System.EventArgs e)
	{
		DialogResult = DialogResult.OK;
		Close();
	}
	/// <summary>
	/// Cancel Button Event Handler, will set the DialogResult for the Form
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	void CancelButton_Click(object sender, System.EventArgs e)
	{
		DialogResult = DialogResult.Cancel;
		Close();
	}
	protected override void Dispose( bool disposing )
	{
		if( disposing )
		{
			if (components != null) 
			{
				components.Dispose();
			}
		}
		base.Dispose( disposing );
	}
#endregion

	#region Windows Form Designer generated code
	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.CancelButton1 = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZASmallButton();
			this.OKButton = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZASmallButton();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
			this.label1.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
			this.label1.Location = new System.Drawing.Point(7, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(506, 25);
			this.label1.Text = "Alrinor Application Suite";
			// 
			// label2
			// 
			this.label2.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
			this.label2.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
			this.label2.Location = new System.Drawing.Point(7, 51);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(506, 111);
			this.label2.Text = "label2";
			this.label2.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
			// 
			// CancelButton1
			// 
			this.CancelButton1.AutoCheck = true;
			this.CancelButton1.Blinking = false;
			this.CancelButton1.ButtonType = VelmeTro.WinCE.QVGACompactGUI.ButtonType.PushButton;
			this.CancelButton1.Checked = false;
			this.CancelButton1.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F, System.Drawing.FontStyle.Regular);
			this.CancelButton1.iLeftImageIndex = -1;
			this.CancelButton1.ImageList = null;
			this.CancelButton1.iRightImageIndex = -1;
			this.CancelButton1.Location = new System.Drawing.Point(347, 176);
			this.CancelButton1.Name = "CancelButton1";
			this.CancelButton1.Size = new System.Drawing.Size(161, 39);
			this.CancelButton1.TabIndex = 3;
			this.CancelButton1.Text = "Cancel";
			this.CancelButton1.Click += new System.EventHandler(this.CancelButton_Click);
			// 
			// OKButton
			// 
			this.OKButton.ButtonType = VelmeTro.WinCE.QVGACompactGUI.ButtonType.PushButton;
			this.OKButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F, System.Drawing.FontStyle.Regular);
			this.OKButton.iLeftImageIndex = -1;
			this.OKButton.Checked = false;
			this.OKButton.ImageList = null;
			this.OKButton.iRightImageIndex = -1;
			this.OKButton.Location = new System.Drawing.Point(180, 176);
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new System.Drawing.Size(161, 39);
			this.OKButton.TabIndex = 2;
			this.OKButton.Tag = "";
			this.OKButton.Text = "OK";
			this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
			// 
			// BRAVOZAConfirmationBox
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
			this.ClientSize = new System.Drawing.Size(520, 220);
			this.ControlBox = false;
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.CancelButton1);
			this.Controls.Add(this.OKButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "BRAVOZAConfirmationBox";
			this.Text = "BRAVOZAConfirmationBox";
			this.ResumeLayout(false);
	}
#endregion // code generated from forms designer
}	//	BRAVOZAConfirmationBox
#endregion
}	//	namespace
