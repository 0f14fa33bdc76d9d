/*
 * Draws a vertical zone selector: an up arrow at the top, a down arrow at the bottom and one
 * horizontal line per zone between them, with the current zone's line in red. Setting MaxZone
 * resizes the control height to fit the zone count, while the other setters only invalidate.
 * OnPaint renders into an offscreen bitmap kept between paints, drawing the arrows first and the
 * zone lines second, and then copies the bitmap to the screen. Arrow bitmaps come from embedded
 * resources, and their pixels of color 255,0,255 are drawn transparent.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Reflection;



namespace VelmeTro.WinCE.QVGACompactGUI
{
    public class LMSCLEDAFZoneDisplay : VelmeTro.WinCE.QVGACompactGUI.UIControl
	{
		Brush	_backBrush	= new SolidBrush(Color.FromArgb(212,211,204));
		Image	_imageUp;
		Image	_imageUpDisable;
		Image	_imageDown;
		Image	_imageDownDisable;
		
		int		_nMaxZone;
		int		_nMinZone;
		int		_nCurrentZone;

		Pen	_PenGrey		= new Pen(Color.Gray);
		Pen	_PenRed			= new Pen(Color.FromArgb(166,68,41));

		bool _bEnableUp		= true;
		bool _bEnableDown	= true;

		Bitmap m_bmpOffscreen ;                     // Offscreen bitmap for DoubleBuffering
		Graphics _gxOff ;                        // Offscreen Graphics
		
		Rectangle _rcLowImageIconRect;
		Rectangle _rcUpImageIconRect;
		Size	  _szIcon;
		Rectangle _imgRectIcon;

		bool	_EnabledChanged = false ;

		ImageAttributes _imageAttr ;

		// Properties
		public override Color BackColor
		{
			set
			{
                base.BackColor = value;

				if(_backBrush != null)
					_backBrush.Dispose();

				// The fill brush is rebuilt here because OnPaint fills with _backBrush, not with
				// BackColor directly.
				_backBrush = new SolidBrush(BackColor);
			}
			get
			{
                return base.BackColor;
            }
		}		        

		public int MaxZone
		{
			get 
			{
				return _nMaxZone;
			}
			set
			{
				_nMaxZone = value;
				// The resize comes before Invalidate so that the repaint uses the new height.
				ResizeControl();
				Invalidate();
			}
		}
		public int MinZone
		{
			get 
			{
				return _nMinZone;
			}
			set
			{
				_nMinZone =  value;
				Invalidate();
			}
		}
		public int CurrentZone
		{
			get
			{
				return _nCurrentZone;
			}
			set
			{
				_nCurrentZone = value;
				Invalidate();
			}
		}


		public LMSCLEDAFZoneDisplay()
		{
			LoadIcons();
			_imageAttr = new ImageAttributes(); 
			// The low and high keys are equal, so only pixels of exactly that color become
			// transparent.
			_imageAttr.SetColorKey(Color.FromArgb(255, 0, 255), Color.FromArgb(255, 0, 255)); 

			// The defaults put the current zone in the middle of three. ResizeControl is not
			// called here, so the height is not fitted to these defaults until MaxZone is
			// assigned.
			_nMaxZone		= 3;
			_nMinZone		= 1;
			_nCurrentZone	= 2;

			this.EnabledChanged += new EventHandler(Enabled_Changed);

			_rcUpImageIconRect	= new Rectangle( Size.Width-_szIcon.Width-3,			1, _szIcon.Width, _szIcon.Height);
			_rcLowImageIconRect = new Rectangle( Size.Width-_szIcon.Width-3,		Size.Height - _szIcon.Height-1, _szIcon.Width, _szIcon.Height);

			_imgRectIcon = new Rectangle(0,0, _szIcon.Width, _szIcon.Height);
		}
		private void Enabled_Changed(object sender, EventArgs e)
		{
			// When the event is raised off the UI thread, Invoke re-enters this handler on the UI
			// thread before the flag is set.
			if(InvokeRequired)
			{
				Invoke(new System.EventHandler(Enabled_Changed), new object[] { sender, e } );
				return;
			}
			
			_EnabledChanged = true;
		}

		private void LoadIcons()
		{
			// Icons need to read from Exe-Resources:
			Assembly curAssembly = Assembly.GetExecutingAssembly(); 
			_imageUp		= new Bitmap(curAssembly.GetManifestResourceStream("VelmeTro.QVGACompactGUI.Res.LB_UPIcon_standard.bmp"));
			_imageUpDisable	= new Bitmap(curAssembly.GetManifestResourceStream("VelmeTro.QVGACompactGUI.Res.LB_UPIcon_disabled.bmp"));
			_imageDown		= new Bitmap(curAssembly.GetManifestResourceStream("VelmeTro.QVGACompactGUI.Res.LB_DOWNIcon_standard.bmp"));
			_imageDownDisable	= new Bitmap(curAssembly.GetManifestResourceStream("VelmeTro.QVGACompactGUI.Res.LB_DOWNIcon_disabled.bmp"));
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// create private bitmap for doublebuffering
			if (m_bmpOffscreen == null || m_bmpOffscreen.Width!=ClientSize.Width || m_bmpOffscreen.Height!=ClientSize.Height)
			{
				m_bmpOffscreen = new Bitmap(this.ClientSize.Width, this.ClientSize.Height);
				_gxOff = Graphics.FromImage(m_bmpOffscreen);
			}
			if (_gxOff != null)
			{
				_gxOff.FillRectangle(_backBrush, ClientRectangle);
				DrawImage();
				DrawZoneLines();
			}
			_EnabledChanged = false;
			if (m_bmpOffscreen != null)
				 e.Graphics.DrawImage(m_bmpOffscreen, 0, 0);
		}

		private void DrawImage()
		{
			// If any of the four arrow bitmaps is missing, no arrows are drawn.
			if (_imageUp == null || _imageDown == null || _imageUpDisable == null || _imageDownDisable == null)
				return;
			// Both arrows are placed and sized from the up image, so the down images are drawn
			// into a rectangle of the up image's size.
			Rectangle imgSrcRcUpDown	= new Rectangle(0,0, _imageUp.Width, _imageUp.Height);
			Rectangle _rectImgPosUp		= new Rectangle(ClientSize.Width/2 - _imageUp.Width/2,	
								0,	_imageUp.Width, _imageUp.Height);
			Rectangle _rectImgPosDown	= new Rectangle(ClientSize.Width/2 - _imageUp.Width/2,	
								ClientSize.Height-_imageUp.Height,	_imageUp.Width, _imageUp.Height);
			// While enabled, each arrow is hidden once the current zone equals that end. While
			// disabled, both greyed arrows are shown whatever the zone.
			if(Enabled)
			{
				// zeichne bild
				if(_nCurrentZone != _nMaxZone) // es ist noch oben dran
				{
					_gxOff.DrawImage(_imageUp, _rectImgPosUp, imgSrcRcUpDown.Left, imgSrcRcUpDown.Top, imgSrcRcUpDown.Width, imgSrcRcUpDown.Height, GraphicsUnit.Pixel, _imageAttr);
				}
				if(_nCurrentZone != _nMinZone) // es ist noch unten dran
				{
					_gxOff.DrawImage(_imageDown, _rectImgPosDown, imgSrcRcUpDown.Left, imgSrcRcUpDown.Top, imgSrcRcUpDown.Width, imgSrcRcUpDown.Height, GraphicsUnit.Pixel, _imageAttr);
				}
			}
			else
			{
				_gxOff.DrawImage(_imageUpDisable, _rectImgPosUp, imgSrcRcUpDown.Left, imgSrcRcUpDown.Top, imgSrcRcUpDown.Width, imgSrcRcUpDown.Height, GraphicsUnit.Pixel, _imageAttr);
				_gxOff.DrawImage(_imageDownDisable, _rectImgPosDown, imgSrcRcUpDown.Left, imgSrcRcUpDown.Top, imgSrcRcUpDown.Width, imgSrcRcUpDown.Height, GraphicsUnit.Pixel, _imageAttr);
			}
		}

		private void DrawZoneLines()
		{
			if (_imageUp == null)
				return;
			int		nLenY		= 0;
			int		nLenYLines	= 0;	
			// With MaxZone 1 the single line sits at mid-height. With MaxZone 0 or below, the loop
			// draws nothing.
			if(_nMaxZone <= 1)
			{
				// Make Line in the centre
				nLenY = ClientSize.Height/2;
			}
			else
			{
				nLenY = _imageUp.Height + 2;
				// The spacing spreads the lines between the arrows using integer division. With
				// height 31, image height 8 and MaxZone 3, lines start at y 10 with spacing
				// (31-20)/2 = 5, which puts them at y 10, 15 and 20.
				nLenYLines = (ClientSize.Height - (_imageUp.Height + 2)*2) / (_nMaxZone - 1) ;
			}

			int nXLeft	= ClientSize.Width/2 - _imageUp.Width/2;
			int nXRight	= ClientSize.Width/2 + _imageUp.Width/2 ;

			// Zones run from MaxZone at the top down to 1 at the bottom. If CurrentZone lies
			// outside that range, no line is red.
			for(int i = _nMaxZone; i > 0 ; i--)
			{
				if(_nCurrentZone == i)	// elected
					_gxOff.DrawLine(_PenRed, nXLeft, nLenY, nXRight, nLenY);
				else
					_gxOff.DrawLine(_PenGrey, nXLeft, nLenY, nXRight, nLenY);

				nLenY += nLenYLines;
			}

		}
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			// do not paint background
		}

		protected void ResizeControl()
		{
			// The height is two arrow heights plus 5 pixels per zone, so an 8-pixel arrow with
			// MaxZone 3 gives 31. The width is kept.
			if(_imageUp != null)
				Size = new Size(Size.Width, (_imageUp.Height*2) + (_nMaxZone * 5));
		}
	}
}
