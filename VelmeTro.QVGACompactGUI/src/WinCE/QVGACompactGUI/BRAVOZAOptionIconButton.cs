/*
 * Implements a two-state icon button that paints itself through an offscreen bitmap. It shows the
 * standard or the selected embedded image according to its pushed state, with an optional white
 * caption on top. A mouse press flips the state, repaints and raises Click itself, because OnClick
 * is overridden to do nothing. A release sets the button back to unpushed only for the push-button
 * type. OnResize pins the size to the current image, which keeps the offscreen bitmap, created on
 * the first paint, matching the client area.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using System.Drawing.Imaging;
using VelmeTro.QVGACompactGUI;
using VelmeTro.WinCE.QVGACompactGUI;

namespace VelmeTro.WinCE.QVGACompactGUI
{
    public class BRAVOZAOptionIconButton : UIControl
    {
		#region Members
		Image image;
		bool _bPushed;

		System.Drawing.Bitmap m_bmpOffscreen;
		Image _imgButtonStandard;
		Image _imgButtonSelected;

		Font _ftCaption;
		Brush _brushCaptionWhite;

		Graphics _gxOff;
		Brush _backBrush;

		Rectangle _imgRect;
		ImageAttributes _imageAttr;


		#endregion

        /// <summary>
        /// This is the right margin used when centring the caption in OnPaint.
        /// </summary>
        int _iRightOffset = 30;
		
		ButtonType _ButtonType;    

		#region properties
		/// <summary>
		/// Gets or sets a value indicating whether the check state of the
		/// button will be changed automatically on the click event.
		/// </summary>
		[System.ComponentModel.DefaultValue(true)]
		public bool AutoCheck
		{
			get { return _autoCheck;	}
			set	{ _autoCheck = value; }
		}    

		bool _autoCheck;
		/// <summary>
		/// Each change replaces the background brush and disposes the old one, so the offscreen
		/// fill in OnPaint picks up the new colour.
		/// </summary>
		public override System.Drawing.Color BackColor
		{
			get
			{
				return base.BackColor;
			}
			set
			{
				base.BackColor = value;
				if (_backBrush != null)
					_backBrush.Dispose();

				_backBrush = new SolidBrush(value);
			}
		}

		/// <summary>
		/// Setting this repaints the button; true shows the selected image.
		/// </summary>
		public bool Checked
		{
			get { return _bPushed; }

			set	{ _bPushed = value; Invalidate(); }
		}

		public override string Text
		{
			get
			{
				return base.Text;
			}
			set
			{
				base.Text = value;
				Invalidate();
			}
		}
		#endregion // properties

		#region Construction / Destruction
		public BRAVOZAOptionIconButton	() : base()
		{
				_brushCaptionWhite = new SolidBrush(Color.White);
				_backBrush = new SolidBrush(this.BackColor);

				_ftCaption = new Font(FontFamily.GenericSansSerif, 16F,
					 FontStyle.Regular);

				Assembly _asm = Assembly.GetExecutingAssembly();
                
				image = _imgButtonStandard = new Bitmap(_asm.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName
                      + ".OptionIconButton_standard.png"));
				_imgButtonSelected = new Bitmap(_asm.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName
                      + ".OptionIconButton_selected.png"));
				if (image != null)
				{
					this.Size = image.Size;

					int iLeft = (this.Width - image.Width)/2;
					int iBottom = (this.Height - image.Height)/2;
					_imgRect = new Rectangle(iLeft, iBottom, image.Width, image.Height);

					_imageAttr = new ImageAttributes();
					_imageAttr.SetColorKey(this.BackgroundImageColor(image), this.BackgroundImageColor(image));
				}
				else
					this.Size = new Size(210, 40);
		}
		#endregion // construction / destruction

		#region UIControl Overrides
		protected override void OnPaint(PaintEventArgs e)
		{
			if (image != null)
			{
				// The bitmap is created once, at client size; OnResize keeps that size fixed, so
				// it is never rebuilt.
				if (m_bmpOffscreen == null)
				{
					m_bmpOffscreen = new Bitmap(this.ClientSize.Width, this.ClientSize.Height);
					_gxOff = Graphics.FromImage(m_bmpOffscreen);
					
				}
				// The whole client area is filled first, so transparent key pixels show the back
				// colour.
				_gxOff.FillRectangle(_backBrush, this.ClientRectangle);

				if (_bPushed == false)
				{
					image = _imgButtonStandard;
				}
				else
				{
					image = _imgButtonSelected;
				}

				_gxOff.DrawImage(image, _imgRect, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, _imageAttr);
                
                if (this.Text != "")
                {
                    // fX is the vertical offset, (image height − text height) / 2, drawn one pixel
                    // higher, and fY / 2 is the horizontal one; a 210 by 40 image with a 60 by 20
                    // string puts the caption at x 60, y 9.
                    SizeF stringSize = _gxOff.MeasureString(this.Text, _ftCaption);
                    float fX = (_imgRect.Height - stringSize.Height) / 2;
                    float fY = (float)_imgRect.Right - (float)_iRightOffset - stringSize.Width;
                    _gxOff.DrawString(this.Text, _ftCaption, _brushCaptionWhite, fY / 2, fX - 1);
                }

				// The finished frame is copied to the screen in one call, so no intermediate
				// drawing steps appear.
				e.Graphics.DrawImage(m_bmpOffscreen, 0, 0);
			}
		}

		/// <summary>
		/// Left empty so the background is not erased separately; OnPaint covers the whole client
		/// area itself.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{

		}

		protected override void OnResize(EventArgs e)
		{
			if (image != null)
			{
				this.Size = image.Size;
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			// Only the push-button type springs back on release; any other type keeps the state
			// set on press.
			if (this._ButtonType == ButtonType.PushButton)
			{
				if (_bPushed)
				{
					_bPushed = false;
				}

				Invalidate();
			}
		}
		protected override void OnMouseDown(MouseEventArgs e)
		{
			// Any positive value of this shared UIControl counter makes presses do nothing.
			if (UIControl._DisableMouseEvents > 0)
			{
				return;
			}

			_bPushed = !_bPushed;
			Invalidate();
			// base.OnClick is called directly because this class's own OnClick override does
			// nothing.
			base.OnClick(e);
		}
		protected override void OnClick(EventArgs e)
		{
		}
		#endregion

		#region Local Helper Functions



		/// <summary>
		/// The field image is only cleared, not disposed, because it always refers to one of the
		/// two images disposed just above.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (_gxOff != null) { _gxOff.Dispose(); _gxOff = null; }
				if (m_bmpOffscreen != null) { m_bmpOffscreen.Dispose(); m_bmpOffscreen = null; }
				if (_imgButtonStandard != null) { _imgButtonStandard.Dispose(); _imgButtonStandard = null; }
				if (_imgButtonSelected != null) { _imgButtonSelected.Dispose(); _imgButtonSelected = null; }
				image = null;
				if (_ftCaption != null) { _ftCaption.Dispose(); _ftCaption = null; }
				if (_brushCaptionWhite != null) { _brushCaptionWhite.Dispose(); _brushCaptionWhite = null; }
				if (_backBrush != null) { _backBrush.Dispose(); _backBrush = null; }
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The argument is ignored; every image uses the same key colour.
		/// </summary>
		private Color BackgroundImageColor(Image image)
		{
			return Color.FromArgb(255, 0, 255);
		}
		#endregion
	}
}
