/*
 * A fixed-size 100x80 toggle tab for a vertical tab strip that draws itself through an offscreen
 * bitmap. The constructor loads the background and corner bitmaps from embedded resources named
 * after CurrentStyleAssemblyName.CurrentAssemblyName, and precomputes the centered background
 * rectangle and the corner source rectangle. Each paint picks the standard or selected background
 * from the checked state, picks a symbol from the ImageList by one of three stored indexes, and
 * then overlays a corner piece on an unchecked top or bottom button. A mouse press flips the
 * checked state and raises Click.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;
using System.Windows.Forms;
using VelmeTro.QVGACompactGUI;

using ButtonState = System.Windows.Forms.ButtonState;

namespace VelmeTro.WinCE.QVGACompactGUI
{
	public class BRAVOZAVerticalTabButton : UIControl
	{

        /// <summary>
        /// Starts as an empty list, so GetImage returns null for every index until a populated list
        /// is assigned.
        /// </summary>
        private ImageList _imgList = new ImageList() ;
        /// <summary>
        /// The background for the current paint, reassigned in OnPaint from the checked state.
        /// </summary>
        private Image   image ;
        private Image   _imgButtonStandard;
		private Image   _imgButtonSelected ;
        private Image   _imgButtonCornerTop;
        private Image   _imgButtonCornerBottom;

        private Image   _imgSymbol ;
		private bool    _bPushed ;
        /// <summary>
        /// Created on the first paint at the client size and then reused; OnResize pins the size,
        /// so the bitmap keeps matching the control.
        /// </summary>
        private Bitmap  m_bmpOffscreen;
		private Graphics _gxOff ;
		private Brush   _backBrush ;
		private Rectangle _imgRect ;
		private Rectangle _imgSymbolRect ;
        /// <summary>
        /// The part of a corner bitmap copied onto the button: 7x7 in the new style, 10x10
        /// otherwise.
        /// </summary>
        private Rectangle _rcCornerSource;

		private ImageAttributes _imageAttr;

		/// <summary>
		/// -1 means no symbol; GetImage also treats any index outside the list as no symbol.
		/// </summary>
		private int      _iImageIndexStandard = -1 ;
		private int      _iImageIndexSelected = -1 ;
		private int      _iTabButtonIndex = -1 ;
		private int      _iImageIndexDisabled = -1 ;
        private bool     _bTopButton = false;
        private bool     _bBottomButton = false;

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
                    _backBrush.Dispose();

                // The previous brush is disposed first, so each colour change leaves one live
                // brush.
                _backBrush = new SolidBrush( value);
            }
        }

        public ImageList ImageList
		{
			get
			{
				return _imgList;
			}
			set
			{
                // The control owns its list: the previous one is disposed when it is replaced.
                if( _imgList != null)
                    _imgList.Dispose();

				_imgList = value;
			}
		}

		public int ImageIndexDisabled
		{
			get
			{
				return _iImageIndexDisabled;
			}
			set
			{
                _iImageIndexDisabled = value;
				SetImageIndex( value);
			}
		}

        public int ImageIndexStandard
        {
            get
            {
                return _iImageIndexStandard;
            }
            set
            {
                _iImageIndexStandard = value;
                SetImageIndex( value);
            }
        }

		public int ImageIndexSelected
		{
			get
			{
				return _iImageIndexSelected;
			}
			set
			{
				_iImageIndexSelected = value;
                SetImageIndex( value);
			}
		}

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


		/// <summary>
		/// True when the tab is selected; OnPaint then uses the selected background and symbol.
		/// </summary>
		public bool Checked
		{
			get
			{
				return _bPushed;
			}
			set
			{
				_bPushed = value;
				Invalidate ();
			}
		}

        public bool ButtonOnTop
        {
            get
            {
                return _bTopButton;
            }
            set
            {
                _bTopButton = value;
                Invalidate ();
            }
        }

        public bool ButtonOnBottom
        {
            get
            {
                return _bBottomButton;
            }
            set
            {
                _bBottomButton = value;
                Invalidate ();
            }
        }

        public BRAVOZAVerticalTabButton()
        {
            _bPushed = false ;
            _backBrush = new SolidBrush( BackColor);

            Assembly a = Assembly.GetExecutingAssembly() ;

            // The size is set before the rectangles below so the background is centered in 100x80;
            // for example, a 90x70 image would sit at (5,5).
            base.Size = new Size( 100, 80) ;
            _imgButtonCornerTop = new Bitmap( a.GetManifestResourceStream( CurrentStyleAssemblyName.CurrentAssemblyName + ".VerticalTabButton_TopCorner.png")) ;
            _imgButtonCornerBottom = new Bitmap( a.GetManifestResourceStream( CurrentStyleAssemblyName.CurrentAssemblyName + ".VerticalTabButton_BottomCorner.png")) ;
            image = _imgButtonStandard = new Bitmap( a.GetManifestResourceStream( CurrentStyleAssemblyName.CurrentAssemblyName + ".VerticalTabButton_standard.png")) ;
            _imgButtonSelected = new Bitmap( a.GetManifestResourceStream( CurrentStyleAssemblyName.CurrentAssemblyName + ".VerticalTabButton_selected.png")) ;
            if( image != null)
            {
                int iXPos = ( base.Width - image.Width) / 2 ;
                int iYPos = ( base.Height - image.Height) / 2 ;
                _imgRect = new Rectangle( iXPos, iYPos, image.Width, image.Height) ;

                _imageAttr = new ImageAttributes();
                // Key-coloured pixels of the background are not drawn, so the cleared BackColor
                // shows through them.
                _imageAttr.SetColorKey( BackgroundImageColor(image), BackgroundImageColor(image) ) ;
                
                if( CurrentStyleAssemblyName.IsNewStyle == true)
                    _rcCornerSource = new Rectangle( 0,0, 7, 7);
                else
                    _rcCornerSource = new Rectangle( 0,0, 10, 10);
            }
            
            
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if( m_bmpOffscreen == null)
            {
                // Sized once from ClientSize; later size changes are undone by OnResize.
                m_bmpOffscreen = new Bitmap( ClientSize.Width, ClientSize.Height);
                _gxOff = Graphics.FromImage( m_bmpOffscreen);
            }

            // The bitmap is reused, so clearing it first removes the previous frame.
            _gxOff.Clear( BackColor);

            // The background follows Checked alone, while the symbol follows both states: the
            // disabled index is used whenever the control is disabled, checked or not.
            if( (!_bPushed) && (!Enabled))
            {
                image = _imgButtonStandard;
				_imgSymbol = GetImage(_iImageIndexDisabled);
			}
            else if( (!_bPushed) && (Enabled))
            {
                image = _imgButtonStandard;
				_imgSymbol = GetImage(_iImageIndexStandard);
			}
            else if( (_bPushed) && (!Enabled))
            {
                image = _imgButtonSelected;
				_imgSymbol = GetImage(_iImageIndexDisabled);
			}
            else if( (_bPushed) && (Enabled))
            {
                image = _imgButtonSelected;
				_imgSymbol = GetImage(_iImageIndexSelected);
            }

            
            if( image != null)
            {
                _gxOff.DrawImage( image, _imgRect,
                    0, 0, image.Width, image.Height, GraphicsUnit.Pixel,
                    _imageAttr);
            }

            if( _imgSymbol != null)
            {
                Rectangle rc = ClientRectangle;
                int iXPos = ( rc.Width - _imgSymbol.Width) / 2;
                int iYPos = ( ClientRectangle.Height - _imgSymbol.Height) / 2;

                // The symbol is centered and shifted 3 pixels right; for example, a 32x32 symbol
                // in 100x80 gives (100-32)/2+3 = 37 and (80-32)/2 = 24.
                Rectangle destRect = new Rectangle(iXPos + 3, iYPos,
					_imgSymbol.Width, _imgSymbol.Height);

				_imgSymbolRect = new Rectangle(0, 0,
					_imgSymbol.Width, _imgSymbol.Height);

				_gxOff.DrawImage( _imgSymbol, destRect, _imgSymbolRect, GraphicsUnit.Pixel);
            }

            // Corners are drawn only on unchecked tabs, and a button marked both top and bottom
            // gets only the top corner.
            if( _bPushed == false)
            {
                Rectangle rcDest;
                if( _bTopButton == true)
                {
                    if (CurrentStyleAssemblyName.IsNewStyle == true)
                        rcDest = new Rectangle( 8, 0, 7, 7);
                    else
                        rcDest = new Rectangle( 12, 2, 10, 10);

                    _gxOff.DrawImage( _imgButtonCornerTop, rcDest, _rcCornerSource, GraphicsUnit.Pixel);
                }
                else if( _bBottomButton == true)
                {
                    // 73+7 reaches the 80-pixel bottom edge in the new style; otherwise 68+10
                    // stops at 78.
                    if (CurrentStyleAssemblyName.IsNewStyle == true)
                        rcDest = new Rectangle( 8, 73, 7, 7);
                    else
                        rcDest = new Rectangle( 12, 68, 10, 10);

                    _gxOff.DrawImage( _imgButtonCornerBottom, rcDest, _rcCornerSource, GraphicsUnit.Pixel);
                }

            }

            // The finished frame is copied to the screen in one call, so partial drawing is never
            // shown.
            e.Graphics.DrawImage( m_bmpOffscreen, 0, 0);
        }

        /// <summary>
        /// Left empty because OnPaint covers the whole client area, so erasing first would only add
        /// flicker.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            
        }

        protected override void OnResize(EventArgs e)
        {
           // Any resize is reset to 100x80, which the fixed corner positions and the offscreen
           // bitmap rely on.
           Size = new Size( 100, 80);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // While the inherited counter is above zero, presses are ignored entirely: there is no
            // toggle and no Click.
            if( _DisableMouseEvents > 0)
                return;

            if( _bPushed == false)
                    _bPushed = true;
			else
                    _bPushed = false;
                
            Invalidate ();
            // Click is raised here through the base class because the OnClick override below is
            // empty.
            base.OnClick( e);
        }

        /// <summary>
        /// Empty, so the framework's own click path raises no Click; only OnMouseDown does, once
        /// per accepted press.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            
        }

        private Color BackgroundImageColor( Image image)
        {
            // Returns pure magenta whatever image is passed.
            return Color.FromArgb(255, 0, 255);
        }

        private Image GetImage(int iIndex)
        {
            // Checks the index against the current list, so -1 and out-of-range indexes yield null
            // and no symbol is drawn.
            if( ( _imgList != null) && ( ( iIndex > -1) && ( iIndex < _imgList.Images.Count)))
            {
                return _imgList.Images[ iIndex];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// OnPaint picks the symbol again from the stored indexes, so the main effect here is the
        /// repaint request; with a null list, no repaint is requested.
        /// </summary>
        private void SetImageIndex( int iIndex)
        {
            if( _imgList != null)
            {
                if( ( iIndex > -1) && ( iIndex < _imgList.Images.Count))
                {
                       _imgSymbol = _imgList.Images[ iIndex];
                }
                else if( _imgSymbol != null)
                {
                    _imgSymbol.Dispose();
                    _imgSymbol = null;
                }
                Invalidate ();
            }

        }

	}
}
