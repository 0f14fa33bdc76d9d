/*
 * Draws a toggle button from two bitmaps, standard and selected, with a white caption
 * right-aligned inside the image, painted through an offscreen bitmap to avoid flicker. Each mouse
 * press flips the checked state and raises Click at once. A push-button type releases the pressed
 * look again on mouse up. The control is held at the image's size.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;

using VelmeTro.WinCE.QVGACompactGUI;

namespace VelmeTro.WinCE.QVGACompactGUI
{
	/// <summary>
	/// Zusammmenfassung für BRAVOZAOptionIconButton.
	/// </summary>
	public class BRAVOZAOptionIconButton : UIControl
	{
#region Private Members
		// Images
		private Image image = null;
		/// <summary>
		/// Created lazily on the first paint at the client size, then reused; the OnResize lock to
		/// image size keeps that size valid.
		/// </summary>
		private Bitmap m_bmpOffscreen =null;
		private Image _imgButtonStandard = null;
		private Image _imgButtonSelected  = null;
		private Font		  _ftCaption = null;
		private Brush _brushCaptionWhite = null;
		private Graphics	  _gxOff = null;
		private Brush _backBrush = null;
#endregion

#region AutoCheck
		[DefaultValue(true)]
		public bool AutoCheck
		{
			get
			{
				return _autoCheck;
			}
			set
			{
				_autoCheck = value;
				
			}
		}
#endregion
#region BackColor
		/// <summary>
		/// Replaces the fill brush, disposing the old one, so the next paint uses the new colour.
		/// </summary>
		public override Color BackColor
		{
			get
			{
				return base.BackColor;
			}
			set
			{
				base.BackColor = value;
				
				if (_backBrush != null)
				{
					_backBrush.Dispose();
				}
				_backBrush = new SolidBrush(value);
			}
		}
#endregion
		#region Rectangle
		/// <summary>
		/// Drawing area of the bitmap; it stays 1x1 at the origin if no image was loaded.
		/// </summary>
		private Rectangle _imgRect = new Rectangle(0,0,1,1);
		private ImageAttributes _imageAttr = null;
		#endregion
		#region ButtonType
		private ButtonType _ButtonType;
		#endregion
#region Checked
		private bool _bPushed=false; // checked status of button
		public bool Checked
		{
			get
			{
				return _bPushed;
			}

			// Setting Checked repaints right away but raises no Click.
			set
			{
				_bPushed=value;
				Invalidate();
			}
		}
#endregion
#region AutoCheck
		private bool _autoCheck;
#endregion
#region IRightOffset
		/// <summary>
		/// Pixels kept between the caption's right end and the image's right edge.
		/// </summary>
		private int _iRightOffset = 30;
#endregion
#region Text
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
#endregion
		public BRAVOZAOptionIconButton()
		{

			// 
			// Create 'standard' pens
			// create 'standard' brushes
			_brushCaptionWhite = new SolidBrush(Color.White);
			_backBrush = new SolidBrush(BackColor);
			
			// create imagelist for control buttons
			Assembly curAssembly = Assembly.GetExecutingAssembly();

			_ftCaption = new Font(FontFamily.GenericSansSerif, 9, System.Drawing.FontStyle.Regular);

			image = _imgButtonStandard = new Bitmap(curAssembly.GetManifestResourceStream("VelmeTro.QVGACompactGUI.Res.OptionIconButton_standard.bmp"));
			_imgButtonSelected = new Bitmap(curAssembly.GetManifestResourceStream("VelmeTro.QVGACompactGUI.Res.OptionIconButton_selected.bmp"));

			if(image != null)
			{
				// Since the control is made exactly image-sized, the centring offsets are 0.
				this.Size = image.Size;
				int m_nPosX= (Width-image.Width)/2;
				int m_nPosY= (Height-image.Height)/2;

				_imgRect = new Rectangle(m_nPosX,m_nPosY,image.Width,image.Height);

				_imageAttr = new ImageAttributes();
				_imageAttr.SetColorKey(BackgroundImageColor(image),BackgroundImageColor(image));
			}
			else
			{
				// Fallback size; with no image OnPaint draws nothing.
				Size = new Size(110, 30);
			}
		}

		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			if(image != null)
			{
				// Offscreener now...
				if (m_bmpOffscreen == null) 
				{
					m_bmpOffscreen = new Bitmap(
						this.ClientSize.Width,
						this.ClientSize.Height);
					_gxOff = System.Drawing.Graphics.FromImage(m_bmpOffscreen);
				}
				// Clearing with the back colour first lets it show through the magenta-keyed
				// pixels of the bitmap.
				_gxOff.FillRectangle(_backBrush,ClientRectangle);

				// The bitmap is picked on every paint from the checked state, so changing Checked
				// alone changes the look.
				if(!_bPushed)
				{
					image = _imgButtonStandard;
				}
				else
				{
					image = _imgButtonSelected;
				}
				_gxOff.DrawImage(image, _imgRect, 0,0,image.Width,image.Height,GraphicsUnit.Pixel,_imageAttr);
				// Draw caption text
				if(this.Text!="")
				{
					// Example: with an image rectangle ending at x=110 and a 40 px wide caption,
					// xPos is 110-30-40 = 40; yPos centres the text vertically and is drawn 1 px
					// higher.
					SizeF size = _gxOff.MeasureString(this.Text,_ftCaption);
					float yPos = (_imgRect.Height-size.Height)/2;
					float xPos = _imgRect.Right-_iRightOffset-size.Width;
					_gxOff.DrawString(this.Text,_ftCaption,_brushCaptionWhite,xPos,yPos-1);
				}
				// Copy the double-buffered image to the control.
				e.Graphics.DrawImage(m_bmpOffscreen, 0, 0);
			}
		}
		#region Paint Background
		/// <summary>
		/// Left empty because OnPaint covers the whole client area from the offscreen bitmap.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}
		#endregion
		#region Resize handler
		protected override void OnResize(System.EventArgs e)
		{
			if(image != null)
			{
				// Any outside resize snaps back to the image size.
				this.Size = image.Size;
			}
		}
		#endregion
		/// <summary>
		/// Only PushButton releases on mouse up; other types keep the state toggled at mouse down.
		/// </summary>
		protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
		{
			if(_ButtonType == ButtonType.PushButton)
			{
				if(_bPushed == true)
				{
					_bPushed = false;
				}
				Invalidate();
			}
		}
		protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
		{
			// While the shared UIControl counter is above zero, presses are ignored entirely.
			if(UIControl._DisableMouseEvents>0)
				return;

			if (_bPushed == false)
			{
				_bPushed = true;
			}
			else
			{
				_bPushed = false;
			}
			Invalidate();
			// Calls the base OnClick directly, because this class's own OnClick is empty; Click
			// therefore fires once per press, and the framework's later click does nothing.
			base.OnClick(e);
		}
		protected override void OnClick(EventArgs e)
		{
		}

		/// <summary>
		/// The Graphics is disposed before the bitmap it draws on. The image field is only nulled,
		/// because it points to one of the two bitmaps already disposed.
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
		/// The argument is ignored; magenta is always the key colour.
		/// </summary>
		private Color BackgroundImageColor (Image image)
		{
			return Color.FromArgb(255,0,255);
		}
	}
}
