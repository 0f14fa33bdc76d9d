/*
 * Draws a static text label with a flat fill, optional rounded corners and aligned text, using
 * double buffering to avoid flicker. Each property setter stores its value, rebuilds any brush or
 * StringFormat that depends on it, then calls Invalidate, so all drawing happens in OnPaint.
 * OnPaint renders the background, corners and text into an offscreen bitmap that is kept between
 * paints and then copies it to the screen in one step. The four corner bitmaps are loaded once
 * from embedded resources in the constructor.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;



namespace VelmeTro.WinCE.QVGACompactGUI
{
	/// <summary>
	/// Summary description for BRAVOZALabel.
	/// </summary>
	public class BRAVOZALabel : VelmeTro.WinCE.QVGACompactGUI.UIControl
	{
		/// <summary>
		/// Color for the outermost corner pixels in the small-rounding style, so the corners blend
		/// into a surrounding area of that color.
		/// </summary>
		Pen _penParentBack = new Pen(Color.FromArgb(165,166,161), 1);
		Color _backColor = Color.FromArgb(212,211,204);
		Pen _BlackPen = new Pen(Color.Black);
		Color _foreColor = Color.Black;

		StringAlignment _TextAlignVertical = StringAlignment.Center;

		string _sText = "";

		// Offscreen bitmap and Graphics fpr double buffering
		Graphics _gxOff;                        // Offscreen Graphics
		/// <summary>
		/// Created at the first paint and recreated whenever the client size changes.
		/// </summary>
		Bitmap m_bmpOffscreen = null;	

		// Member Images
		Image _imgCorner1 = null;
		Image _imgCorner2 = null;
		Image _imgCorner3 = null;
		Image _imgCorner4 = null;

		// Brushes
		Brush _BackBrush ;
		Brush _TextBrush;

		StringFormat _strFormat;
    
		StringAlignment _TextAlignHorizontal = StringAlignment.Center;


		// Helpers to avoid (de)-allocation during painting
		Rectangle _imgRect;
		Rectangle _rectText;

		/// <summary>
		/// Selects the corner style: true draws a black border with the four corner bitmaps and a
		/// wider text inset, false only masks the corner pixels.
		/// </summary>
		bool	_bLargeRoundings = false;

		public string Text
		{
			get { return _sText; }
			set
			{
				_sText = value;
				Invalidate();
			}
		}
		public Color BackColor
		{
			get { return _backColor; }
			set
			{
				_backColor = value;
				CreateBackBrush();
				Invalidate();
			}
		}
		public Color ForeColor
		{
			get { return _foreColor; }
			set
			{
				_foreColor = value;
				CreateTextBrush();
				Invalidate();
			}
		}
		public bool LargeRoundings
		{
			get { return _bLargeRoundings; }
			set
			{
				_bLargeRoundings = value;
				Invalidate();
			}
		}
		public StringAlignment TextAlignHorizontal 
		{
			get { return _TextAlignHorizontal; }
			set
			{
				_TextAlignHorizontal = value;
				CreateStringFormat();
				Invalidate();
			}
		}
		public StringAlignment TextAlignVertical 
		{
			get { return _TextAlignVertical; }
			set
			{
				_TextAlignVertical = value;
				CreateStringFormat();
				Invalidate();
			}
		}

		public BRAVOZALabel()
		{
			_rectText = ClientRectangle;
			_rectText.X+=2;
			_rectText.Y+=2;
			_rectText.Width-=4;
			_rectText.Height-=4;

			
			Assembly curAssembly = Assembly.GetExecutingAssembly();
			// GetManifestResourceStream returns null when no embedded resource has exactly this
			// name.
			_imgCorner1 = new Bitmap(curAssembly.GetManifestResourceStream("VelmeTro.QVGACompactGUI.Res.PanelCorner1.bmp"));
			_imgCorner2 = new Bitmap(curAssembly.GetManifestResourceStream("VelmeTro.QVGACompactGUI.Res.PanelCorner2.bmp"));
			_imgCorner3 = new Bitmap(curAssembly.GetManifestResourceStream("VelmeTro.QVGACompactGUI.Res.PanelCorner3.bmp"));
			_imgCorner4 = new Bitmap(curAssembly.GetManifestResourceStream("VelmeTro.QVGACompactGUI.Res.PanelCorner4.bmp"));


			// The brushes and format must exist before the first paint, because OnPaint uses them
			// without null checks.
			CreateStringFormat();
			CreateBackBrush();
			CreateTextBrush();
			
		}
		/// <summary>
		/// The previous brush is disposed before it is replaced, so repeated color changes do not
		/// keep old brushes alive.
		/// </summary>
		private void CreateBackBrush()
		{
			if(_BackBrush != null)
				_BackBrush.Dispose();
			_BackBrush = new SolidBrush( _backColor );
		}
		private void CreateTextBrush()
		{
			if(_TextBrush != null)
				_TextBrush.Dispose();
			_TextBrush = new SolidBrush( _foreColor );
		}
		/// <summary>
		/// Rebuilt whenever either alignment changes, because both values are copied into the
		/// StringFormat instead of being read at paint time.
		/// </summary>
		private void CreateStringFormat()
		{
			if(_strFormat != null)
				_strFormat.Dispose();

			_strFormat	= new StringFormat();
			_strFormat.Alignment		= _TextAlignHorizontal;
			_strFormat.LineAlignment	= _TextAlignVertical;
		}


		protected override void OnPaint(PaintEventArgs e)
		{
			// create private bitmap for doublebuffering
			if (m_bmpOffscreen == null || m_bmpOffscreen.Width != this.ClientSize.Width || m_bmpOffscreen.Height != this.ClientSize.Height)
			{
				// The Graphics is disposed before the bitmap it draws into, and both are then
				// rebuilt at the new client size.
				if (_gxOff != null)
					_gxOff.Dispose();
				if (m_bmpOffscreen != null)
					m_bmpOffscreen.Dispose();
				m_bmpOffscreen = new Bitmap(this.ClientSize.Width, this.ClientSize.Height);
				_gxOff = Graphics.FromImage(m_bmpOffscreen);
			}

			// Filling the whole client area first is what allows OnPaintBackground to do nothing.
			_gxOff.FillRectangle(_BackBrush,ClientRectangle);

			if ( _bLargeRoundings )
			{
				Rectangle myRect = ClientRectangle;
				// The border rectangle is one pixel smaller than the client area, so that when it
				// is drawn from x to x+width its right and bottom edges fall on the last column
				// and row.
				_gxOff.DrawRectangle(_BlackPen,
					new Rectangle (myRect.Left, ClientRectangle.Top, ClientRectangle.Width-1,ClientRectangle.Height-1) );

				// All four corners use the width of the first corner bitmap as their square size,
				// and each source image is scaled into that square. With a 6-pixel corner on a
				// 100x20 label, the right squares start at x 94 and the bottom squares start at y
				// 14.
				int iCornerSize = _imgCorner1.Width;

				_imgRect = new Rectangle(ClientRectangle.Left, ClientRectangle.Top, iCornerSize, iCornerSize);
				_gxOff.DrawImage(_imgCorner1, _imgRect, new Rectangle(0,0,_imgCorner1.Width, _imgCorner1.Height), GraphicsUnit.Pixel);

				_imgRect = new Rectangle(ClientRectangle.Right - iCornerSize, ClientRectangle.Top, iCornerSize, iCornerSize);
				_gxOff.DrawImage(_imgCorner2, _imgRect, new Rectangle(0,0,_imgCorner2.Width, _imgCorner2.Height), GraphicsUnit.Pixel);

				_imgRect = new Rectangle(ClientRectangle.Right - iCornerSize, ClientRectangle.Bottom - iCornerSize, iCornerSize, iCornerSize);
				_gxOff.DrawImage(_imgCorner3, _imgRect, new Rectangle(0,0,_imgCorner3.Width, _imgCorner3.Height), GraphicsUnit.Pixel);

				_imgRect = new Rectangle(ClientRectangle.Left, ClientRectangle.Bottom - iCornerSize, iCornerSize, iCornerSize);
				_gxOff.DrawImage(_imgCorner4, _imgRect, new Rectangle(0,0,_imgCorner4.Width, _imgCorner4.Height), GraphicsUnit.Pixel);
			}
			else
			{
				// zuerst hintergrundfarbige EckPunkte malen:
				_gxOff.DrawLine(_penParentBack, ClientRectangle.Left, ClientRectangle.Top, ClientRectangle.Left+1, ClientRectangle.Top);
				_gxOff.DrawLine(_penParentBack, ClientRectangle.Left, ClientRectangle.Top, ClientRectangle.Left, ClientRectangle.Top+1);

				// Each corner gets a short horizontal stroke and a short vertical stroke over its
				// outermost pixels.
				_gxOff.DrawLine(_penParentBack, ClientRectangle.Right-2, ClientRectangle.Top, ClientRectangle.Right, ClientRectangle.Top);
				_gxOff.DrawLine(_penParentBack, ClientRectangle.Right-1, ClientRectangle.Top, ClientRectangle.Right-1, ClientRectangle.Top+1);

				_gxOff.DrawLine(_penParentBack, ClientRectangle.Right-2, ClientRectangle.Bottom-1, ClientRectangle.Right, ClientRectangle.Bottom-1);
				_gxOff.DrawLine(_penParentBack, ClientRectangle.Right-1, ClientRectangle.Bottom, ClientRectangle.Right-1, ClientRectangle.Bottom-2);

				_gxOff.DrawLine(_penParentBack, ClientRectangle.Left, ClientRectangle.Bottom-1, ClientRectangle.Left+1, ClientRectangle.Bottom-1);
				_gxOff.DrawLine(_penParentBack, ClientRectangle.Left, ClientRectangle.Bottom-1, ClientRectangle.Left, ClientRectangle.Bottom-2);
			}
			
			// The text area is rebuilt from the client rectangle on every paint, so size changes
			// are picked up. For a 100x20 label, large roundings give a box at (5,3) sized 90x14,
			// and the small style gives (2,2) sized 96x16.
			_rectText = ClientRectangle;
			if ( _bLargeRoundings )
			{
				_rectText.X+=5;
				_rectText.Y+=3;
				_rectText.Width-=10;
				_rectText.Height-=6;
			}
			else
			{
				_rectText.X+=2;
				_rectText.Y+=2;
				_rectText.Width-=4;
				_rectText.Height-=4;
			}
			_gxOff.DrawString(_sText, Font, _TextBrush, _rectText, _strFormat);
                
			// Copies the finished frame to the screen in a single call, so the partial drawing is
			// never visible.
			e.Graphics.DrawImage(m_bmpOffscreen, 0, 0);
		}
		/// <summary>
		/// Left empty so the base class does not erase the control before OnPaint, which would
		/// cause flicker.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			// do nothing here
		}
	}
}
