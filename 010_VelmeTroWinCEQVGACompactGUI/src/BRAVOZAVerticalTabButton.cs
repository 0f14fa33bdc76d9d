/*
 * Draws a fixed 50 by 40 vertical tab button that toggles a checked state on each accepted mouse
 * press and paints through an offscreen bitmap. The constructor loads the two corner bitmaps and
 * the standard and selected backgrounds from embedded resources, and sets up a color key that
 * makes one color transparent. On each paint, the background is chosen by the checked state and
 * the symbol is taken from the image list by the checked and enabled state together. The top or
 * bottom corner piece is added if that flag is set, and the finished buffer is copied to the
 * screen in one draw.
 */
namespace VelmeTro.WinCE.QVGACompactGUI{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Drawing.Imaging;

	public class BRAVOZAVerticalTabButton : UIControl
	{
		#region Component Designer generated code
		#endregion

		#region variables
		private Image image = null;
		
		/// <summary>
		/// Symbols come from this list by index. The control owns the list: assigning a new one
		/// disposes the old one.
		/// </summary>
		private ImageList _imgList = new ImageList();
		private Image     _imgButtonStandard = null;
		private Image     _imgButtonSelected = null;
		private Image     _imgButtonCornerTop = null;
		private Image     _imgButtonCornerBottom = null;
		private Image     _imgSymbol = null;
		
		/// <summary>
		/// Each state has its own index into the image list. A value of -1, or any index outside
		/// the list, means no symbol is drawn.
		/// </summary>
		private int     _iImageIndexStandard = -1;
		private int     _iImageIndexSelected = -1;
		private int     _iImageIndexDisabled = -1;
		
		private bool	_bPushed = false;
		private int     _iTabButtonIndex = -1;

		/// <summary>
		/// This buffer is built at the first paint with the client size and then reused. The fixed
		/// size forced in OnResize keeps it matching the control.
		/// </summary>
		private Bitmap  m_bmpOffscreen = null;
		Graphics		_gxOff = null;
		Brush			_backBrush = null;
		
		private Rectangle		_imgRect;
		private Rectangle		_imgSymbolRect;
		private Rectangle		_rcCornerSource;
		/// <summary>
		/// Created in the constructor with a color key, so pixels of the key color in the
		/// background bitmaps are not drawn.
		/// </summary>
		private ImageAttributes _imageAttr = null;
		
		private bool _bTopButton    = false;
		private bool _bBottomButton = false;


		#endregion 
		#region Eigenschaften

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
				// Disposes the previous brush before creating one in the new color.
				_backBrush = new SolidBrush(value);
			}
		}
		// -----------------------------------------------

		public ImageList ImageList
		{
			get
			{
				return _imgList; 
			}
			set 
			{
				if (_imgList != null)
				{
					_imgList.Dispose();
				}		
				_imgList = value;
			}
		}
		// -----------------------------------------------

		public int ImageIndexDisabled
		{
			get
			{
				return _iImageIndexDisabled;
			}
			set 
			{
				_iImageIndexDisabled = value;
				// This sets the symbol at once, but OnPaint chooses the symbol again from the
				// current state on every paint.
				SetImageIndex(value);	
			}
		}
		// -----------------------------------------------

		public int ImageIndexStandard
		{
			get
			{
				return _iImageIndexStandard;
			}
			set 
			{
				_iImageIndexStandard = value;
				SetImageIndex(value);	
			}
		}
		// -----------------------------------------------

		public int ImageIndexSelected
		{
			get
			{
				return _iImageIndexSelected;
			}
			set 
			{
				_iImageIndexSelected = value;
				SetImageIndex(value);
			}
		}
		// -----------------------------------------------

		
		public int TabButtonID
		{
			get
			{
				return _iTabButtonIndex;
			}
			set
			{
				_iTabButtonIndex = value;
			}
		}
		// -----------------------------------------------

		public bool Checked
		{
			get
			{
				return _bPushed;
			}
			set 
			{
				_bPushed = value;
				// Repaints so the selected or standard background shows immediately.
				this.Invalidate();
			}
		}
		// -----------------------------------------------

		public bool ButtonOnTop
		{
			get
			{
				return _bTopButton;
			}
			set 
			{
				_bTopButton = value;
				this.Invalidate();
			}
		}
		// -----------------------------------------------
		
		public bool ButtonOnBottom
		{
			get
			{
				return _bBottomButton;
			}
			set 
			{
				_bBottomButton = value;
				this.Invalidate();
			}
		}
		// -----------------------------------------------

		#endregion

		#region Konstruktoren
		public BRAVOZAVerticalTabButton()
		{
			_bPushed = false;
			_backBrush = new SolidBrush(base.BackColor);
			
			System.Reflection.Assembly  Assem;
			Assem				= System.Reflection.Assembly.GetExecutingAssembly();
			// Size must be set first because the centered image rectangle below is computed from
			// Width and Height.
			Size = new Size(50,40);
			
			_imgButtonCornerTop    = new Bitmap(Assem.GetManifestResourceStream("VelmeTro.QVGACompactGUI.Res.VerticalTabButton_TopCorner.bmp"));
			_imgButtonCornerBottom = new Bitmap(Assem.GetManifestResourceStream("VelmeTro.QVGACompactGUI.Res.VerticalTabButton_BottomCorner.bmp"));
			
			image = _imgButtonStandard = new Bitmap(Assem.GetManifestResourceStream("VelmeTro.QVGACompactGUI.Res.VerticalTabButton_standard.bmp"));
			_imgButtonSelected		   = new Bitmap(Assem.GetManifestResourceStream("VelmeTro.QVGACompactGUI.Res.VerticalTabButton_selected.bmp"));
			
			if (image != null)
			{				
				// Centers the background bitmap. For example, a 40 by 30 bitmap gets left 5 and
				// top 5.
				int iLeft = (Width  - image.Width)  / 2;
				int iTop  = (Height - image.Height) / 2;
				_imgRect  = new Rectangle(iLeft, iTop, image.Width, image.Height);
				
				_imageAttr = new ImageAttributes();
				// The low and high key colors are the same, so only that exact color becomes
				// transparent.
				_imageAttr.SetColorKey(BackgroundImageColor(image), BackgroundImageColor(image));
				// Source area for both corner bitmaps: their top-left 5 by 5 pixels.
				_rcCornerSource = new Rectangle(0, 0, 5, 5);
			}
		}
		#endregion

		#region Task Handler
		#endregion
		#region Nachrichtenbehandlung
  		protected override void OnPaint(PaintEventArgs e) 
		{	
			if	(m_bmpOffscreen == null)
			{
				m_bmpOffscreen = new Bitmap(ClientSize.Width, ClientSize.Height);	
				_gxOff = Graphics.FromImage(m_bmpOffscreen);
			}

			//Update Graphic
			_gxOff.Clear(BackColor);
			
			// A disabled button shows the disabled symbol whether or not it is checked. Only the
			// background differs between those two cases.
			if (!_bPushed && !Enabled)
			{
				image     = _imgButtonStandard;
				_imgSymbol = GetImage(_iImageIndexDisabled);
			}
			else if(!_bPushed && Enabled)
			{
				image      = _imgButtonStandard;
				_imgSymbol = GetImage(_iImageIndexStandard);
			}
			else if(_bPushed && !Enabled)
			{
				image      = _imgButtonSelected;
				_imgSymbol = GetImage(_iImageIndexDisabled);
			}
			else if((_bPushed && Enabled))
			{
				image      = _imgButtonSelected;
				_imgSymbol = GetImage(_iImageIndexSelected);
			}
			
			if (image != null) { _gxOff.DrawImage(image, _imgRect, 0, 0 , image.Width, image.Height, GraphicsUnit.Pixel, _imageAttr); }
			
			if (_imgSymbol != null) 
			{
				Rectangle rcAllRect = ClientRectangle;
				// Centers the symbol, then shifts it 3 pixels to the right. A 24-pixel-wide symbol
				// in a 50-pixel client gets left 13, so it is drawn at x 16.
				int iLeft = (rcAllRect.Width  - _imgSymbol.Width)  / 2;
				int iTop  = (ClientRectangle.Height - _imgSymbol.Height) / 2;
				Rectangle rcImgSymbolRect = new Rectangle(iLeft+3, iTop, _imgSymbol.Width, _imgSymbol.Height);
				
				_imgSymbolRect  = new Rectangle(0, 0, _imgSymbol.Width, _imgSymbol.Height);				
				_gxOff.DrawImage(_imgSymbol, rcImgSymbolRect, _imgSymbolRect, GraphicsUnit.Pixel);
			}
			// Corners are drawn only on an unchecked button, at x 5, with y 1 for the top and y 34
			// for the bottom. If both flags are set, only the top corner is drawn.
			if (!_bPushed)
			{
				if ( _bTopButton)
				{
					Rectangle imgCornerTopRect    = new Rectangle(5, 1,5,5);
					_gxOff.DrawImage(_imgButtonCornerTop, imgCornerTopRect,_rcCornerSource, GraphicsUnit.Pixel );
				}
				else if (_bBottomButton)
				{
					Rectangle imgCornerBottomRect = new Rectangle(5,34,5,5);
					_gxOff.DrawImage(_imgButtonCornerBottom, imgCornerBottomRect,_rcCornerSource, GraphicsUnit.Pixel );
				}
			}
			
			//Paint Graphic
			e.Graphics.DrawImage(m_bmpOffscreen, 0, 0);
		}
		// -----------------------------------------------
		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}
		// -----------------------------------------------
		protected override void OnResize(EventArgs e) 
		{
			{
				// Forces the 50 by 40 size on every resize, which keeps the offscreen buffer and
				// the constructor's image rectangle valid.
				Size = new Size (50, 40);
			}
		}
		// -----------------------------------------------
		protected override void OnMouseDown(MouseEventArgs e)
		{
			// While the shared counter in UIControl is above zero, presses are ignored and the
			// state does not change.
			if (UIControl._DisableMouseEvents>0)
			{
				return;
			}
			// Each accepted press flips the checked state, so the button works as a toggle.
			if (!_bPushed)
			{
				_bPushed = true;
			}
			else
			{
				_bPushed = false;
			}
			Invalidate();
			// Raises Click through the base class on mouse down. The empty OnClick override below
			// stops the normal click path from raising it a second time.
			base.OnClick(e);
		}
		// -----------------------------------------------
		protected override void OnClick(EventArgs e)
		{
		}
		// -----------------------------------------------
		private Color BackgroundImageColor(Image image)
		{
			// Ignores its argument and returns magenta (255, 0, 255) as the transparency key for
			// every image.
			return Color.FromArgb(255, 0, 255);
		}
		// -----------------------------------------------
		private Image GetImage(int iIndex)
		{
			// Returns null when there is no list, or when the index is negative or past the end.
			// OnPaint then skips the symbol.
			if ((_imgList != null) && (iIndex > -1) && (iIndex < _imgList.Images.Count))
			{
				return (_imgList.Images[iIndex]);
			}
			return (null);
		}   
		// -----------------------------------------------
		private void SetImageIndex(int iIndex)
		{
			if (_imgList != null)
			{	
				if ((iIndex > -1) && (iIndex < _imgList.Images.Count))
				{
					_imgSymbol = _imgList.Images[iIndex];
				}
				else
				{
					// An out-of-range index disposes and clears the current symbol.
					if (_imgSymbol != null)
					{
						_imgSymbol.Dispose();
						_imgSymbol = null;
					}
				}
				// Repaints only when an image list is present.
				this.Invalidate();
		
			}
		}
		#endregion
	}
}
