/*
 * Builds a medium-sized button by loading its standard, selected and disabled bitmaps from
 * embedded resources and sizing the control to the standard bitmap. It paints through an offscreen
 * bitmap: the background is cleared, then the base class's DrawButton and DrawText draw onto it,
 * and the finished image is copied to the screen in one step.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;

namespace VelmeTro.WinCE.QVGACompactGUI
{
	/// <summary>
	/// Control that implements a medium button for a QVGA compact display.
	/// </summary>
	public class BRAVOZAMediumButton : BRAVOZAButtonBase
	{
		/// <summary>
		/// constructor
		/// </summary>
		public BRAVOZAMediumButton()
		{
			_brushCaptionWhite = new System.Drawing.SolidBrush(System.Drawing.Color.White);
			_backBrush = new System.Drawing.SolidBrush(BackColor);
			_ftCaption = new System.Drawing.Font(FontFamily.GenericSansSerif, 9, FontStyle.Regular);

			System.Reflection.Assembly a;
			a = System.Reflection.Assembly.GetExecutingAssembly();

			// _image and _imgButtonStandard end up pointing to the same standard bitmap object.
			this._image				= this._imgButtonStandard = new System.Drawing.Bitmap(a.GetManifestResourceStream("VelmeTro.QVGACompactGUI.Res.MediumButton_standard.bmp"));
			this._imgButtonSelected	= new System.Drawing.Bitmap(a.GetManifestResourceStream("VelmeTro.QVGACompactGUI.Res.MediumButton_selected.bmp"));
			this._imgButtonDisabled	= new System.Drawing.Bitmap(a.GetManifestResourceStream("VelmeTro.QVGACompactGUI.Res.MediumButton_disabled.bmp"));
			
			if (_image != null)
			{
				Size = new System.Drawing.Size(_image.Width, _image.Height);

				// calculate offsets
				int offSetX = (Width - _image.Width) / 2;
				// Size was just set to the image size, so both offsets come out as zero, for
				// example (80 - 80) / 2 = 0.
				int offSetY = (Height - _image.Height) / 2;

				// setting r_rect for drawning
				this._imgRect = new System.Drawing.Rectangle(offSetX, offSetY, _image.Width , _image.Height );

				_imageAttr = new System.Drawing.Imaging.ImageAttributes();
				// Using the same color for the low and high key makes only that one exact color
				// transparent.
				_imageAttr.SetColorKey(this.BackgroundImageColor(_image), this.BackgroundImageColor(_image));
			}
		}//end of constructor //
			
		protected override void OnPaint(PaintEventArgs e)
		{
			// The offscreen buffer is created on the first paint at the client size at that
			// moment; nothing here recreates it later.
			if (m_bmpOffscreen == null) 
			{
				this.m_bmpOffscreen = new Bitmap (this.ClientSize.Width, this.ClientSize.Height);
				this._gxOff = Graphics.FromImage (this.m_bmpOffscreen);
			}
			// zuerst loeschen
			this._gxOff.FillRectangle(this._backBrush, this.ClientRectangle);
			// The text is drawn after the button so that it sits on top of the button image.
			DrawButton();
			DrawText();
			e.Graphics.DrawImage(this.m_bmpOffscreen, 0, 0);

		}//end of OnPaint //



	}//end of class BRAVOZAMediumButton //


}// end of namespace VelmeTro.WinCE.QVGACompactGUI //
