using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;

using System.Reflection;
using Graphics = System.Drawing.Graphics;

namespace VelmeTro.WinCE.QVGACompactGUI
{
	/// <summary>
	/// Listbox for the QVGA compact display
	/// </summary>
	public class BRAVOZAListbox : UIControl
	{
		public delegate void InvalidateControlHandler();

		private System.Drawing.Image _image;
		private System.Drawing.Image _TLimage;
		private System.Drawing.Image _TRimage;
		private System.Drawing.Image _BLimage;
		private System.Drawing.Image _BRimage;
		private System.Drawing.Image _UPIcon_standard;
		private System.Drawing.Image _UPIcon_disabled;
		private System.Drawing.Image _DOWNIcon_standard;
		private System.Drawing.Image _DOWNIcon_disabled;


		private Bitmap				m_bmpOffscreen;		/// offscreen bitmap for doublebuffering
		private Graphics			_gxOff;				/// offscreen Graphics for drawing in the background

		private Brush				_backBrush;			/// brush for the control background
		private Brush				_midBrush;			/// brush for the control background

		private Pen					_blackPen;		
		private Pen					_darkgrayPen;
		private Pen					_grayPen;

		private Font				_ftItemsFont;
		private Brush				_brItemBrush;
		private Brush				_brSelectedItemBrush;
		private Brush				_brWhiteBrush;
		private Color						_midColor = Color.Silver;
		private Rectangle		_imgRectDest;		/// rectangle where to paint the image (destination rect)
		private Rectangle		_imgRectSource;		/// rectangle for the image part to paint (source rect)

		private Rectangle		_imgRectDestTL;		/// rectangle where to paint the image (destination rect)
		private Rectangle		_imgRectSourceTL;	/// rectangle for the image part to paint (source rect)

		private Rectangle		_imgRectDestTR;		/// rectangle where to paint the image (destination rect)
		private Rectangle		_imgRectSourceTR;	/// rectangle for the image part to paint (source rect)

		private Rectangle		_imgRectDestBL;		/// rectangle where to paint the image (destination rect)
		private Rectangle		_imgRectSourceBL;	/// rectangle for the image part to paint (source rect)

		private Rectangle		_imgRectDestBR;		/// rectangle where to paint the image (destination rect)
		private Rectangle		_imgRectSourceBR;	/// rectangle for the image part to paint (source rect)

		private Rectangle					_rcIR;
		private System.Drawing.Imaging.ImageAttributes _imageAttr;
		private bool						_bEnabled = true;

		private static int					_iHeaderLineOffset = 22;
		private static int					_iFooterLineOffset = 24;
		private static int					_iRowHeight = 26;

		private BRAVOZAListBoxItemsCollection	_Items = new BRAVOZAListBoxItemsCollection();
		private int							_iCurSelItem = -1;
		private int							_iCurMaxItems;

		private int							_iCurScrollPos;

		private Rectangle					_rcButtonUP;
		private Rectangle					_rcButtonDOWN;
		private System.Threading.Timer				_timer;
		private int									_iTimerInterval = 250;
		private InvalidateControlHandler			_theInvalidateHandler;
		private int									_iScrollDir;							


		public BRAVOZAListBoxItemsCollection Items
		{
			get { return this._Items; }
		}

		public override System.Drawing.Color BackColor
		{
			get { return base.BackColor; }
			set
			{ 
				base.BackColor = value; 
				// The old brush is disposed before it is replaced, so repeatedly setting the
				// colour does not leak GDI handles.
				if(_backBrush != null)
					_backBrush.Dispose();
				_backBrush = new System.Drawing.SolidBrush(value);
			}
		}

		public System.Drawing.Color MiddleColor
		{
			get { return this._midColor; }
			set
			{ 
				_midColor = value; 
				if(_midBrush != null)
					_midBrush.Dispose();
				_midBrush = new System.Drawing.SolidBrush(value);
			}
		}


		public bool Enabled 
		{ 
			get { return _bEnabled; }
			set 
			{
				_bEnabled = value;
				Invalidate();
			}
		}


		public int SelectedIndex
		{
			get { return _iCurSelItem; }
			set { 
				_iCurSelItem = value; 
				// Setting the index also scrolls, so the selected row becomes visible.
				ScrollTo(_iCurSelItem); 
				Invalidate(); 
			}
		}

		/// <summary>
		/// constructor
		/// </summary>
		public BRAVOZAListbox()
		{
			base.BackColor = System.Drawing.Color.FromArgb(60, 52, 46); // panel color
			_brSelectedItemBrush = new SolidBrush(System.Drawing.Color.FromArgb(166, 68, 41));
			_brItemBrush = new System.Drawing.SolidBrush(System.Drawing.Color.Black);
			_brWhiteBrush = new System.Drawing.SolidBrush(System.Drawing.Color.White);
			_ftItemsFont = new System.Drawing.Font(FontFamily.GenericSansSerif, 9, FontStyle.Regular);

			_backBrush = new SolidBrush( base.BackColor );
			_midBrush = new SolidBrush( _midColor );

			_blackPen = new System.Drawing.Pen(Color.White);
			_darkgrayPen = new System.Drawing.Pen(Color.FromArgb(72, 72, 70));
			_grayPen = new System.Drawing.Pen(Color.FromArgb(176, 176, 169));

			Size = new Size(100,70);

			// load images
			System.Reflection.Assembly a;
			a = System.Reflection.Assembly.GetExecutingAssembly();

			_UPIcon_standard		= new System.Drawing.Bitmap(a.GetManifestResourceStream("VelmeTro.QVGACompactGUI.Res.LB_UPIcon_standard.bmp"));
			_UPIcon_disabled		= new System.Drawing.Bitmap(a.GetManifestResourceStream("VelmeTro.QVGACompactGUI.Res.LB_UPIcon_disabled.bmp"));
			_DOWNIcon_standard		= new System.Drawing.Bitmap(a.GetManifestResourceStream("VelmeTro.QVGACompactGUI.Res.LB_DOWNIcon_standard.bmp"));
			_DOWNIcon_disabled		= new System.Drawing.Bitmap(a.GetManifestResourceStream("VelmeTro.QVGACompactGUI.Res.LB_DOWNIcon_disabled.bmp"));

			_TLimage				= new System.Drawing.Bitmap(a.GetManifestResourceStream("VelmeTro.QVGACompactGUI.Res.LB_TopLeft.bmp"));
			_TRimage				= new System.Drawing.Bitmap(a.GetManifestResourceStream("VelmeTro.QVGACompactGUI.Res.LB_TopRight.bmp"));

			_BLimage				= new System.Drawing.Bitmap(a.GetManifestResourceStream("VelmeTro.QVGACompactGUI.Res.LB_BottomLeft.bmp"));
			_BRimage				= new System.Drawing.Bitmap(a.GetManifestResourceStream("VelmeTro.QVGACompactGUI.Res.LB_BottomRight.bmp"));

			_imageAttr = new System.Drawing.Imaging.ImageAttributes();
			// Magenta pixels in the bitmaps are keyed out, so the rounded corners and icons show
			// the background through them.
			_imageAttr.SetColorKey(this.BackgroundImageColor(_TLimage), this.BackgroundImageColor(_TLimage));

			RecalcDimensions();

			// add some items for testing
			_Items.Add(0, "0");
			_Items.Add(1, "1");
			_Items.Add(2, "2");
			_Items.Add(3, "3");
			_Items.Add(4, "4");
			_Items.Add(5, "5");
			// The timer is created stopped (due time Infinite); OnMouseDown starts it with a 250
			// ms period and OnMouseUp stops it, which gives repeat scrolling while an arrow zone
			// is held.
			_timer = new System.Threading.Timer(new TimerCallback(TimerProc), this, Timeout.Infinite, _iTimerInterval);
			_theInvalidateHandler = new InvalidateControlHandler(AutoScrollItems);

		}// end of constructor //


		/// <summary>
		/// Clear the image if there is one loaded
		/// </summary>
		public void Clear()
		{
			if(_image != null)
			{
				_image.Dispose();
				_image = null;
			}
		} 

		/// <summary>
		/// this will set the listbox items view at the top of the list
		/// </summary>
		public void ScrollToTop()
		{
			this._iCurScrollPos = 0;
			Invalidate();
		}
		
		/// <summary>
		/// this will set the listbox items view at the end of the list
		/// </summary>
		public void ScrollToBottom()
		{
			this._iCurScrollPos = Math.Max(0, this._Items.Count - this._iCurMaxItems);
			Invalidate();
		}

		/// <summary>
		/// scroll the listbox items view one page up
		/// </summary>
		public void ScrollPageUp()
		{
			int iDir = 4;
		
			if (((_iCurScrollPos - iDir) >= 0))
			{
				_iCurScrollPos -= iDir;
				Invalidate();
			}// end of if
			else
				ScrollToTop();

		}// end of ScrollPageUp //
	    
		/// <summary>
		/// scroll the listbox items view one page down
		/// </summary>
		public void ScrollPageDown()
		{
			int iDir = 4;
		
			// Pages move 4 rows. With 10 items and 5 visible rows, position 0 goes to 4; from 4,
			// the sum 4 + 4 + 5 = 13 exceeds 10, so it falls back to ScrollToBottom and lands on
			// 5.
			if ((_iCurScrollPos + iDir + _iCurMaxItems <= _Items.Count))
			{
				_iCurScrollPos += iDir;
				Invalidate();
			}// end of if
			else
				ScrollToBottom();
 
		}// end of ScrollPageDown //


		/// <summary>
		/// recalculate all rectangles
		/// </summary>
		protected void RecalcDimensions()
		{
			CreateCornerRects();

			// The item area lies between the header line and the footer line and leaves out the 3
			// px shaded right edge drawn in OnPaint.
			_rcIR = new System.Drawing.Rectangle(0, ClientRectangle.Top + _iHeaderLineOffset+1, Width-3, Height - (_iHeaderLineOffset + _iFooterLineOffset));

			_rcButtonUP = new System.Drawing.Rectangle(ClientRectangle.Left,
													  ClientRectangle.Top,
													  ClientRectangle.Width,
													  _iHeaderLineOffset);
			_rcButtonDOWN = new System.Drawing.Rectangle(ClientRectangle.Left,
													  ClientRectangle.Bottom - _iHeaderLineOffset,
													  ClientRectangle.Width,
													  _iHeaderLineOffset);

			// Visible row count is the item area height divided by the row height, rounded down. A
			// 200 px high control gives (200 - 46) / 26 = 5 rows; the default 70 px height gives
			// 24 / 26 = 0 rows.
			this._iCurMaxItems = _rcIR.Height / _iRowHeight;
			// With an empty list the scroll position, row count and selection are all reset, so a
			// stale selection is never kept.
			if(_Items.Count <= 0)
			{
				this._iCurScrollPos = 0;
				this._iCurMaxItems = 0;
				_iCurSelItem = -1;
			}
		}// end of RecalcDimensions //


		/// <summary>
		/// paint the state, begin with the current scroll position
		/// </summary>
		private void PaintListboxItems(Graphics g)
		{
			string sItem  = "";
			System.Drawing.Rectangle rcDest;
			int i = 0;
			int iListPosY, iLineMarging;
			int iScrollPos;
			int iScrollPosEnd;
			int iCnt = 0;

			// Rectangles are rebuilt on every paint, so size changes and an emptied list take
			// effect without a separate notification.
			RecalcDimensions();
			iScrollPos = this._iCurScrollPos;
			iScrollPosEnd = this._iCurScrollPos + this._iCurMaxItems;
			iCnt = 0;
			for(i=iScrollPos; i < iScrollPosEnd; i++)
			{
				// Indices outside the list are skipped, so a scroll position past either end just
				// leaves blank rows. iCnt only counts drawn rows, so drawn rows stack from the
				// top.
				if((i < this._Items.Count) && (i > -1))
				{
					// setup the output for current row
					sItem = _Items[i].Text;

					iListPosY = _rcIR.Top + (iCnt * _iRowHeight);
					// A 9 pt font in a 26 px row gives (26 - 9) / 2 = 8, which is halved again to
					// 4 px when the text is drawn.
					iLineMarging = (_iRowHeight - (int)_ftItemsFont.Size) / 2;

					rcDest = new System.Drawing.Rectangle(_rcIR.Left + 3, iListPosY, _rcIR.Width, _iRowHeight);

					// A row is drawn only if its bottom-left corner lies inside the item area, so
					// a partly visible last row is left out.
					if(_rcIR.Contains(rcDest.Left, rcDest.Bottom ))
					{
						//paint the row
						System.Drawing.Rectangle recRow = new System.Drawing.Rectangle(this._rcIR.Left+1, iListPosY, this._rcIR.Width-1, _iRowHeight);
						if(_iCurSelItem == i)
						{
							g.FillRectangle(this._brSelectedItemBrush, recRow);
							g.DrawString( sItem, _ftItemsFont, _brWhiteBrush, rcDest.Left, iListPosY + iLineMarging / 2);
						}
						else
						{
							g.FillRectangle(this._midBrush, recRow);
							g.DrawString( sItem, _ftItemsFont, _brItemBrush, rcDest.Left, iListPosY + iLineMarging / 2);
						}

						// The separator line is drawn above every row except the first visible
						// one, because the header line already borders the first.
						if(iCnt > 0)
							g.DrawLine(this._grayPen, _rcIR.Left+1, iListPosY, _rcIR.Right - 1, iListPosY);

					}
					iCnt++;
				}
			} // rof
		}// end of PaintListboxItems //

		/// <summary>
		/// this will set the new scroll position
		/// </summary>
		/// <param name="iDir"></param>
		private void ScrollItems(int iDir)
		{
			this._iScrollDir = iDir;
			if(iDir == 1)
			{
				// Scrolling down stops once the last item is on the last visible row. Scrolling up
				// stops at position 0.
				if(_iCurScrollPos + iDir + _iCurMaxItems <= _Items.Count)
				{
					_iCurScrollPos += iDir;
					Invalidate();
				}
			}
			else if(iDir == -1)
			{
				if(this._iCurScrollPos + iDir >= 0 )
				{
					this._iCurScrollPos += iDir;
					Invalidate();
				}
			}
		}// end of ScrollItems

		/// <summary>
		/// this will set the new scroll position
		/// </summary>
		private void AutoScrollItems()
		{
			if(_iScrollDir != 0)
				ScrollItems(_iScrollDir);
		}// end of AutoScrollItems

		/// <summary>
		/// give back the scroll direction, 0 means nothing to do...
		/// </summary>
		private int GetScrollDir(System.Windows.Forms.MouseEventArgs e)
		{
			// The up zone takes precedence over the down zone. A touch outside both returns 0,
			// which means it is treated as a possible row selection.
			if(_rcButtonUP.Contains(e.X, e.Y))
			{
				return -1;
			}
			else if(this._rcButtonDOWN.Contains(e.X, e.Y))
			{
				return 1;
			}
			return 0;

		}//end of GetScrollDir //


		/// <summary>
		/// this will evaluate the new selected item number
		/// </summary>
		private int GetSelectedItem(System.Windows.Forms.MouseEventArgs e)
		{
			int clickY = 0;
			int iCurItem = -1;

			if(_rcIR.Contains(e.X, e.Y))
			{
				// The result is a row number relative to the first visible row. For example, e.Y =
				// 75 gives (75 - 22) / 26 = 2; OnMouseDown adds the scroll position to get the
				// list index.
				clickY = e.Y - _iHeaderLineOffset;
				iCurItem = clickY / _iRowHeight;
			}
			return iCurItem;

		}//end of GetSelectedItem //

		/// <summary>
		/// This will find the correct colorkey
		/// </summary>
		private System.Drawing.Color BackgroundImageColor(Image image)
		{
			return Color.FromArgb(255, 0, 255);	// magenta
		}// end of BackgroundImageColor //


		/// <summary>
		///  set all values to make it visible
		/// </summary>
		/// <param name="iIndex"></param>
		private void ScrollTo(int iIndex)
		{
			if(iIndex > -1)
			{
				// The row count is still zero before the first layout, so it is computed here
				// before it is used.
				if(this._iCurMaxItems <= 0)
					RecalcDimensions();
				// With 10 items and 5 visible rows, index 3 is put on the top row (scroll position
				// 3), while index 7 scrolls to the bottom (position 5) and is selected there.
				if(iIndex < (_Items.Count - this._iCurMaxItems))
				{
					this._iCurScrollPos = iIndex;
					this._iCurSelItem = iIndex;
				}
				else if((iIndex - _iCurMaxItems) < 0)
				{
					_iCurSelItem = iIndex;
					this.ScrollToBottom();
				}
				else
				{
					_iCurSelItem = iIndex;
					this.ScrollToBottom();
				}
			}
		}// end of ScrollTo //

		/// <summary>
		/// set the corner rects for the listbox border
		/// </summary>
		private void CreateCornerRects()
		{
			if(_TLimage != null)
			{
				this._imgRectSourceTL	= new Rectangle(0, 0, _TLimage.Width , _TLimage.Height);
				this._imgRectDestTL		= new Rectangle(ClientRectangle.Left, ClientRectangle.Top, _TLimage.Width , _TLimage.Height);
			}

			if(_TRimage != null)
			{
				this._imgRectSourceTR	= new Rectangle(0, 0, _TRimage.Width , _TRimage.Height);
				this._imgRectDestTR		= new Rectangle(ClientRectangle.Right - _TRimage.Width, ClientRectangle.Top, _TRimage.Width , _TRimage.Height);
			}

			if(_BLimage != null)
			{
				this._imgRectSourceBL	= new Rectangle(0, 0, _BLimage.Width , _BLimage.Height);
				this._imgRectDestBL		= new Rectangle(ClientRectangle.Left, ClientRectangle.Bottom - _BLimage.Height, _BLimage.Width , _BLimage.Height);
			}

			if(_BRimage != null)
			{
				this._imgRectSourceBR	= new Rectangle(0, 0, _BRimage.Width , _BRimage.Height);
				this._imgRectDestBR		= new Rectangle(ClientRectangle.Right - _BRimage.Width, ClientRectangle.Bottom - _BRimage.Height, _BRimage.Width , _BRimage.Height);
			}

		}// end of CreateCornerRects //


		/// <summary>
		/// Raises the System.Windows.Forms.Control.Paint event.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			int x = 0;
			int y = 0;
	
			if (this.Visible) 
			{
				if (m_bmpOffscreen == null) 
				{
					// The offscreen bitmap is created lazily on first paint; OnResize replaces it
					// so it always matches the client size.
					this.m_bmpOffscreen = new Bitmap (this.ClientSize.Width, this.ClientSize.Height);
					this._gxOff = Graphics.FromImage (this.m_bmpOffscreen);
				}
				// zuerst loeschen
				this._gxOff.FillRectangle(this._backBrush, ClientRectangle);
				// paint corners
				_gxOff.DrawImage(_TLimage, _imgRectDestTL, _imgRectSourceTL, GraphicsUnit.Pixel);
				_gxOff.DrawImage(_TRimage, _imgRectDestTR, _imgRectSourceTR, GraphicsUnit.Pixel);
				_gxOff.DrawImage(_BLimage, _imgRectDestBL, _imgRectSourceBL, GraphicsUnit.Pixel);
				_gxOff.DrawImage(_BRimage, _imgRectDestBR, _imgRectSourceBR, GraphicsUnit.Pixel);

				// paint border
				_gxOff.DrawLine(this._blackPen, ClientRectangle.Left, ClientRectangle.Top + 10, ClientRectangle.Left, ClientRectangle.Bottom - 10);
				_gxOff.DrawLine(this._blackPen, ClientRectangle.Left + 9, ClientRectangle.Top, ClientRectangle.Right - 10, ClientRectangle.Top);

				_gxOff.DrawLine(this._blackPen, ClientRectangle.Right - 3, ClientRectangle.Top + 10, ClientRectangle.Right - 3, ClientRectangle.Bottom - 10);
				_gxOff.DrawLine(this._darkgrayPen, ClientRectangle.Right - 2, ClientRectangle.Top + 10, ClientRectangle.Right - 2, ClientRectangle.Bottom - 10);
				_gxOff.DrawLine(this._grayPen, ClientRectangle.Right - 1, ClientRectangle.Top + 10, ClientRectangle.Right - 1, ClientRectangle.Bottom - 10);
				_gxOff.DrawLine(this._blackPen, ClientRectangle.Left + 9, ClientRectangle.Bottom - 3, ClientRectangle.Right - 10, ClientRectangle.Bottom - 3);
				_gxOff.DrawLine(this._darkgrayPen, ClientRectangle.Left + 9, ClientRectangle.Bottom - 2, ClientRectangle.Right - 10, ClientRectangle.Bottom - 2);
				_gxOff.DrawLine(this._grayPen, ClientRectangle.Left + 9, ClientRectangle.Bottom - 1, ClientRectangle.Right - 10, ClientRectangle.Bottom - 1);

				// header and footer
				_gxOff.DrawLine(this._blackPen, ClientRectangle.Left , ClientRectangle.Top + _iHeaderLineOffset, ClientRectangle.Right - 3 , ClientRectangle.Top + _iHeaderLineOffset);
				_gxOff.DrawLine(this._blackPen, ClientRectangle.Left , ClientRectangle.Bottom - _iFooterLineOffset, ClientRectangle.Right - 3 , ClientRectangle.Bottom - _iFooterLineOffset);

				//---------------  upper and lower button images  ------------------

				this._imgRectSource	= new Rectangle(0, 0, _UPIcon_standard.Width, _UPIcon_standard.Height);
				x = (ClientRectangle.Width - _UPIcon_standard.Width) / 2;
				y = (_iHeaderLineOffset - _UPIcon_standard.Height) / 2;
				this._imgRectDest	= new Rectangle(ClientRectangle.Left + x, ClientRectangle.Top + y, _UPIcon_standard.Width , _UPIcon_standard.Height);
				if(_bEnabled)
					_gxOff.DrawImage(_UPIcon_standard, _imgRectDest, _imgRectSource.Left, _imgRectSource.Top, _imgRectSource.Width, _imgRectSource.Height, GraphicsUnit.Pixel, _imageAttr);
				else
					_gxOff.DrawImage(_UPIcon_disabled, _imgRectDest, _imgRectSource.Left, _imgRectSource.Top, _imgRectSource.Width, _imgRectSource.Height, GraphicsUnit.Pixel, _imageAttr);

				this._imgRectSource	= new Rectangle(0, 0, _DOWNIcon_standard.Width, _DOWNIcon_standard.Height);
				x = (ClientRectangle.Width - _DOWNIcon_standard.Width) / 2;
				y = (_iFooterLineOffset - _DOWNIcon_standard.Height) / 2;
				// The down icon is centred horizontally and vertically inside the footer strip,
				// measured up from the bottom edge.
				this._imgRectDest	= new Rectangle(ClientRectangle.Left + x, ClientRectangle.Bottom - (y + _DOWNIcon_standard.Height), _DOWNIcon_standard.Width , _DOWNIcon_standard.Height);
				if(_bEnabled)
					_gxOff.DrawImage(_DOWNIcon_standard, _imgRectDest, _imgRectSource.Left, _imgRectSource.Top, _imgRectSource.Width, _imgRectSource.Height, GraphicsUnit.Pixel, _imageAttr);
				else
					_gxOff.DrawImage(_DOWNIcon_disabled, _imgRectDest, _imgRectSource.Left, _imgRectSource.Top, _imgRectSource.Width, _imgRectSource.Height, GraphicsUnit.Pixel, _imageAttr);

				//-------------  paint items  ---------------------------
				if(_Items.Count > 0)
					this.PaintListboxItems(_gxOff);

				e.Graphics.DrawImage(this.m_bmpOffscreen, 0, 0);
			}

		}// end of OnPaint //

		/// <summary>
		/// Left empty on purpose: OnPaint covers the whole client area from the offscreen bitmap,
		/// and erasing first would cause flicker.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			// to avoide flicker...
		}// end of OnPaintBackground //


		protected override void OnResize(System.EventArgs e)
		{
			if(m_bmpOffscreen != null)
			{
				m_bmpOffscreen.Dispose();
				_gxOff.Dispose();
			}
			m_bmpOffscreen = new Bitmap (this.ClientSize.Width, this.ClientSize.Height);
			this._gxOff = Graphics.FromImage(this.m_bmpOffscreen);
			CreateCornerRects();
			Invalidate();
		}// end of OnResize


		/// <summary>
		/// Every move causes a full repaint from the offscreen bitmap.
		/// </summary>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			Invalidate();
		}// end of OnMouseMove

		protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
		{
			int iDirScroll = 0;
			int iSelItem = -1;
			if(!_bEnabled)
				return;
			iDirScroll = this.GetScrollDir(e);
			if(iDirScroll != 0)
			{
				ScrollItems(iDirScroll);
				_timer.Change(_iTimerInterval, _iTimerInterval);
			}
			else
			{
				iSelItem = GetSelectedItem(e);
				if(iSelItem > -1 && (_iCurScrollPos + iSelItem) < _Items.Count)
				{
					// eval current selected item position
					_iCurSelItem = _iCurScrollPos + iSelItem;
					Invalidate();
					// Click is raised from here through the base implementation only for a touch
					// on a row. The empty OnClick override stops the usual click path from raising
					// it a second time.
					base.OnClick(e);
				}
				else
					return;
			}
		}//end of OnMouseDown //


		protected override void OnClick(System.EventArgs e)
		{
		}//end of OnClick //


		protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
		{
			// Clearing the direction first makes a tick already queued through Invoke do nothing,
			// even if it arrives after the timer is stopped.
			_iScrollDir = 0;
			_timer.Change(Timeout.Infinite, _iTimerInterval);
		}//end of OnMouseUp //

		private void TimerProc(object state)
		{
			BRAVOZAListbox that = (BRAVOZAListbox)state;
			// The timer callback runs on a thread-pool thread, so Invoke moves AutoScrollItems
			// onto the UI thread, where Invalidate and the scroll state may be touched.
			that.Invoke(that._theInvalidateHandler);
		}//end of TimerProc //

	}// end of class BRAVOZAListbox 


	//****************************************************************************
	/// <summary>
	/// ListBox item class
	/// </summary>
	public class BRAVOZAListBoxItem 
	{
		/// <summary>
		/// item text
		/// </summary>
		public string Text = "";

		/// <summary>
		/// corresponding ID
		/// </summary>
		public int ID = -1;

		public BRAVOZAListBoxItem() 
		{
		}

		public BRAVOZAListBoxItem(int id, string sValue) 
		{
			Text = sValue;
			ID   = id;
		}

	}// end of class BRAVOZAListBoxItem //


	//****************************************************************************
	/// <summary>
	/// ListBox item collection class
	/// </summary>
	public class BRAVOZAListBoxItemsCollection 
	{
		/// <summary>
		/// main items storage
		/// </summary>
		private System.Collections.Generic.IList<BRAVOZAListBoxItem> _slItems;

		public BRAVOZAListBoxItemsCollection()
		{
			this._slItems = new System.Collections.Generic.List<BRAVOZAListBoxItem>();
		}

		/// <summary>
		/// give back the number of items
		/// </summary>
		public int Count
		{
			get { return this._slItems.Count; }
		}

		/// <summary>
		/// item accessor
		/// </summary>
		public BRAVOZAListBoxItem this[int idx] 
		{
			get
			{
				// An out-of-range index returns null instead of throwing; the setter quietly
				// ignores out-of-range writes.
				if (idx < 0 || idx >= this._slItems.Count)
					return null;
				else
					return (BRAVOZAListBoxItem)this._slItems[idx];
			}
			set
			{
				if ((idx >= 0) && (idx < this._slItems.Count))
					this._slItems[idx] = value;
			}
		}

		/// <summary>
		/// add a new item to the collection
		/// </summary>
		public void Add(int id, string sValue) 
		{
			BRAVOZAListBoxItem item = new BRAVOZAListBoxItem(id, sValue);
			this._slItems.Add(item);
		}

		/// <summary>
		/// clear the listbox
		/// </summary>
		public void Clear()
		{
			this._slItems.Clear();
		}//end of Clear //

		/// <summary>
		/// give index back
		/// </summary>
		public int FindIndexByID(int iID)
		{
			int i = 0;
			int cnt = 0;

			cnt = this._slItems.Count;
			for(i=0; i< cnt; i++)
			{
				// With duplicate IDs the first match wins. If no item has the ID, the result is
				// -1.
				if(this[i].ID == iID)
					return i;
			}// rof
			return -1;
		}//end of FindIndexByID //
			
	}// end of class BRAVOZAListBoxItemsCollection //


}// end of namespace VelmeTro.WinCE.QVGACompactGUI //
