using System;
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.QVGACompactGUI;

namespace JALTETOR.GUI.Janus.TabPage3
{
	/// <summary>
	/// Displays focus position
	/// </summary>
	public class FocusPositionDisplay : System.Windows.Forms.Control
	{
		#region . Member variables .

		//- Display: Min/Max Objekt Focus. (external)
		private int _iZMax = -1;
		private int _iZMin = -1;
		private int _iZThresholdUpper = -1;
		private int _iZThresholdLower = -1;

		//- Display: current Focus (external)
		private int _iZCurrent = -1;

		//- internal:
		private int _iZHeight = -1;

		//- internal: points for current position:
		private Point _ptStart = new Point(-1,-1);
		private Point _ptEnd = new Point(-1,-1);

		//- internal: points for threshold position:
		private Point _ptThresholdUpper = new Point(-1,-1);
		private Point _ptThresholdLower = new Point(-1,-1);

		//- Background image
		private Image _image;

		private int _iLowMicroIcon = -1;
		private int _iUpMicroIcon = -1; 

		#endregion

		#region . Access methods .
		/// <summary>
		/// Gets/Sets Focus value (external)
		/// </summary>
		public int ZMax
		{
			get
			{
				return _iZMax;
			}
			set
			{
				_iZMax = value;
				// Setting either bound recomputes the span; it stays -1 until both bounds are set,
				// and the marker is hidden until then.
				CalcZHeight();
			}
		}

		/// <summary>
		/// Gets/Sets Focus value (external)
		/// </summary>
		public int ZMin
		{
			get
			{
				return _iZMin;
			}
			set
			{
				_iZMin = value;
				CalcZHeight();
			}
		}
		
		/// <summary>
		/// Gets/Sets Focus threshold value (external)
		/// This value activates the thresholds.
		/// So the value must be set to activate the threshold
		/// </summary>
		public int ZThresholdUpper
		{
			get
			{
				return _iZThresholdUpper;
			}
			set
			{
				_iZThresholdUpper = value;
				// Thresholds are converted to pixels at set time, so ZMax, ZMin and DrawPosInvers
				// must be set first.
				CalcThresholdImagePos(); 
				Invalidate();
			}
		}

		/// <summary>
		/// Gets/Sets Focus threshold value (external)
		/// This value activates the thresholds.
		/// So the value must be set to activate the threshold
		/// </summary>
		public int ZThresholdLower
		{
			get
			{
				return _iZThresholdLower;
			}
			set
			{
				_iZThresholdLower = value;
				CalcThresholdImagePos();
				Invalidate();
			}
		}

		/// <summary>
		/// Gets/Sets focus bar background color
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
				if(_backBrush != null)
				{
					_backBrush.Dispose();
				}
				// The brush is rebuilt here; OnPaint uses it on a full redraw and creates it from
				// BackColor if it was never set.
				_backBrush = new SolidBrush(BackColor);
			}
		}

		private Bitmap m_bmpOffscreen;
		private Graphics _gxOff;
		private Brush _backBrush;
		private Pen _penPosLine;
		private Pen _penClearPosLine;
		private Pen _penThresholdLine;

		private Rectangle _imgRectDestination;
		private Rectangle _imgRectSource;

		bool _bDrawCurPos;
		public bool DrawCurrentPos
		{
			get
			{
				return _bDrawCurPos;
			}
			set
			{
				_bDrawCurPos = value;
			}
		}

		bool _isInvers = false;
		/// <summary>
		/// Gets/Sets focus position drawing direction
		/// </summary>
		public bool DrawPosInvers
		{
			get
			{
				return _isInvers;
			}
			set
			{
				// Affects threshold ticks only on the next ZThresholdUpper or ZThresholdLower set,
				// while the marker picks it up on the next paint.
				_isInvers = value;
			}
		}

		private bool _bUpdatePosOnly = false;
		/// <summary>
		/// Gets / sets the Icon, which is show connected to the lower threshold
		/// -1 = No Icon con be shown
		/// </summary>
		public int LowMicroIconIndex
		{
			get
			{
				return _iLowMicroIcon;
			}
			set
			{
				_iLowMicroIcon = value;
				Invalidate();
			}
		}
        
		/// <summary>
		/// Gets / sets the Icon, which is show connected to the upper threshold
		/// -1 = No Icon con be shown
		/// </summary>
		public int UpMicroIconIndex
		{
			get
			{
				return _iUpMicroIcon;
			}
			set
			{
				_iUpMicroIcon = value;
				Invalidate();
			}
		}

		#endregion

		#region . Constructor .

		/// <summary>
		/// Constructor: initializes focus bar
		/// </summary>
		public FocusPositionDisplay()
		{
			LoadIcons();
			if(_image != null)
			{
				// The control takes the size of the background picture, and OnResize keeps it
				// there.
				Size = _image.Size;
				_imgRectDestination = new Rectangle(0, 0, _image.Width, _image.Height);
				_imgRectSource = new Rectangle(0, 0, _image.Width, _image.Height);
			
				//- colors
				_penPosLine = new Pen(System.Drawing.Color.FromArgb(166,68,41));
				_penClearPosLine = new Pen(VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.PanelBackColor);
				_penThresholdLine = new Pen(System.Drawing.Color.Gray);
			}

			// Icon rectangles sit 3 px from the right edge, at the top and at the bottom. _szIcon
			// is never assigned here, so it stays empty.
			_rcUpImageIconRect = new Rectangle(Size.Width - _szIcon.Width - 3, 1,
				_szIcon.Width, _szIcon.Height);

			_rcLowImageIconRect = new Rectangle(Size.Width - _szIcon.Width - 3, Size.Height - _szIcon.Height - 1,
				_szIcon.Width, _szIcon.Height);

			_imgRectIcon = new Rectangle(0, 0,
				_szIcon.Width, _szIcon.Height);
		}

		#endregion

		#region . Private methods .

		private Rectangle _rcLowImageIconRect;
		private Rectangle _rcUpImageIconRect;
		private Size _szIcon;
		private Rectangle _imgRectIcon;
		private void LoadIcons()
		{
            
			System.Reflection.Assembly assembly =
				typeof(VelmeTro.WinCE.QVGACompactGUI.BRAVOZA2TextLinesButton).Module.Assembly;
			_image = new Bitmap(assembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".Focusdisplay.png"));
		}
        
		/// <summary>
		/// Shows the focus position on the progress bar.
		/// </summary>
		/// <param name="iPos">Focus position</param>
		public void ShowFocusPos(int iPos)
		{
			_iZCurrent = iPos;
			// Marks the next paint as a marker-only update, so only the position line is redrawn
			// over the cached bitmap.
			_bUpdatePosOnly = true;
			Invalidate();
		}

		/// <summary>
		/// Calculates focus bar height
		/// </summary>
		private void CalcZHeight()
		{
			// check values
			if (_iZMax != -1 && _iZMin != -1)
			{
				_iZHeight =	_iZMax - _iZMin;
			}
			else
			{
				_iZHeight = -1;
			}
		}

		/// <summary>
		/// Calculates current object position in the current image
		/// </summary>
		/// <returns></returns>
		private int CalcZRelativeImagePos()
		{
			int iImageHeight = Height;
			// Pixel offset is _iZCurrent less _iZMin scaled by Height over _iZHeight; with a height
			// of 100 px and _iZHeight of 500, a position 250 above _iZMin maps to 50 px. A zero
			// _iZHeight throws here.
			int iPixelZPos = ((_iZCurrent - _iZMin) * iImageHeight) / _iZHeight;
			if (_isInvers)
			{
				return iPixelZPos;
			}
			else
			{
				// When not inverted, a larger Z lies nearer the top, so the offset is taken from
				// the bottom edge.
				return iImageHeight - iPixelZPos;
			}
		}

		/// <summary>
		/// Calculates threshold position in the current image
		/// </summary>
		private void CalcThresholdImagePos()
		{
			// adapted for position y mirror
			int iImageHeight = Height;
			// With no range set the threshold points keep their last Y, so a threshold set before
			// ZMax/ZMin is only placed once a threshold setter runs again.
			if (_iZHeight > -1)
			{
				if (_iZThresholdUpper > -1)
				{
					// Same scaling as the current position, so thresholds and the marker line up
					// on the same axis.
					int iPixelZPos = ((_iZThresholdUpper - _iZMin) * iImageHeight) / _iZHeight;
					if (_isInvers)
					{
						_ptThresholdUpper.Y = iPixelZPos;
					}
					else
					{
						_ptThresholdUpper.Y = iImageHeight - iPixelZPos;
					}
				}
				else
				{
					_ptThresholdUpper.Y = -1;
				}

				if (_iZThresholdLower > -1)
				{
					int iPixelZPos = ((_iZThresholdLower - _iZMin) * iImageHeight) / _iZHeight;
					if (_isInvers)
					{
						_ptThresholdLower.Y = iPixelZPos;
					}
					else
					{
						_ptThresholdLower.Y = iImageHeight - iPixelZPos;
					}
				}
				else
				{
					_ptThresholdLower.Y = -1;
				}
			}
		}

		/// <summary>
		/// Drawing implementation.
		/// </summary>
		/// <param name="e">Paint Event arguments</param>
		protected override void OnPaint(PaintEventArgs e)
		{
			if (_image != null)
			{
				// A full redraw of background and picture happens unless only the position changed
				// and the offscreen bitmap already exists; the first paint always builds it.
				if(!_bUpdatePosOnly || m_bmpOffscreen == null)
				{
					if(m_bmpOffscreen == null)
					{
						// The offscreen bitmap keeps the ClientSize of the first paint and is
						// reused from then on.
						m_bmpOffscreen = new Bitmap(ClientSize.Width, ClientSize.Height);
						_gxOff = Graphics.FromImage(m_bmpOffscreen);
						
					}

					if(_backBrush == null)
					{
						_backBrush = new SolidBrush(BackColor);
					}
					_gxOff.FillRectangle(_backBrush, ClientRectangle);
					_gxOff.DrawImage(_image, _imgRectDestination, _imgRectSource, GraphicsUnit.Pixel);
				}

				// draw pos curve

				if (_gxOff != null)
				{
					// position
					if (_bDrawCurPos)
					{
						if (_iZHeight != -1 && _iZCurrent != -1)
						{
							// clear old position
							if (_bUpdatePosOnly && _ptStart.X > -1 && _ptEnd.X > -1)
							{
								_gxOff.DrawLine(_penClearPosLine, _ptStart.X, _ptStart.Y - 1,  _ptEnd.X,	 _ptEnd.Y - 1);
								_gxOff.DrawLine(_penClearPosLine, _ptStart.X, _ptStart.Y + 1,  _ptEnd.X,	 _ptEnd.Y + 1);
							}
							// Old threshold ticks are cleared before the new ones are drawn, so a
							// moved threshold leaves no trace.
							_gxOff.DrawLine(_penClearPosLine, _ptThresholdUpperOld.X, _ptThresholdUpperOld.Y , _ptThresholdUpperOld.X + 5, _ptThresholdUpperOld.Y);
							_gxOff.DrawLine(_penClearPosLine, _ptThresholdLowerOld.X, _ptThresholdLowerOld.Y , _ptThresholdLowerOld.X + 5, _ptThresholdLowerOld.Y);

							// draw new position
							int iYPos = CalcZRelativeImagePos();
							_ptStart.X = 2;
							_ptStart.Y = iYPos;
							// The marker is two 7 px lines, one pixel above and one below the
							// position, leaving the centre row untouched.
							_ptEnd.X = _ptStart.X + 7 ;
							_ptEnd.Y = iYPos;
							_gxOff.DrawLine(_penPosLine, _ptStart.X, _ptStart.Y - 1,  _ptEnd.X,	 _ptEnd.Y - 1);
							_gxOff.DrawLine(_penPosLine, _ptStart.X, _ptStart.Y + 1,  _ptEnd.X,	 _ptEnd.Y + 1);
						}
					}

					// draw threshold

					if (_ptThresholdUpper.Y > 0)
					{
						_ptThresholdUpper.X = 17;
						_gxOff.DrawLine(_penThresholdLine, _ptThresholdUpper.X, _ptThresholdUpper.Y , _ptThresholdUpper.X + 5, _ptThresholdUpper.Y);
						// The drawn point is stored so the next paint can erase it.
						_ptThresholdUpperOld = _ptThresholdUpper;
					}
					if (_ptThresholdLower.Y > 0)
					{
						_ptThresholdLower.X = 17;
						_gxOff.DrawLine(_penThresholdLine, _ptThresholdLower.X, _ptThresholdLower.Y , _ptThresholdLower.X + 5, _ptThresholdLower.Y);
						_ptThresholdLowerOld = _ptThresholdLower;
					}
				}

				if(m_bmpOffscreen != null)
				{
					e.Graphics.DrawImage(m_bmpOffscreen, 0, 0);
				}
			}

			// Reset after every paint so that any other Invalidate gives a full redraw.
			_bUpdatePosOnly = false;
		}

		/// <summary>
		/// Overridden. I don't need a background
		/// </summary>
		/// <param name="e"></param>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}

		/// <summary>
		/// Overridden to garantee that the bitmap fits in the control.
		/// </summary>
		/// <param name="e">Event arguments</param>
		protected override void OnResize(EventArgs e)
		{
			if (_image != null)
			{
				// Any resize is undone, keeping the control exactly the size of the picture.
				Size = _image.Size; // strange things can happen
			}
		}

		private Point _ptThresholdUpperOld = new Point();
		private Point _ptThresholdLowerOld = new Point();

		#endregion 
	}
}
