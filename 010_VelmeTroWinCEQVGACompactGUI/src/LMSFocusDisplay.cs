/*
 * Draws a vertical focus scale: a background bitmap (normal or disabled version) with a two-line
 * marker for the current Z value, upper and lower threshold ticks, and up to ten saved positions.
 * All values are mapped from the ZMin to ZMax range onto pixel rows. The background is drawn into
 * a persistent offscreen buffer only when the buffer is new or after Enabled changed. Otherwise
 * old marks are painted over in a fixed color and new ones drawn on top. ShowFocusPos stores a
 * value and flags the next paint to move the marker; every paint then clears that flag. Set ZMin
 * and ZMax before the thresholds, because thresholds are converted to rows when they are set.
 */
namespace VelmeTro.WinCE.QVGACompactGUI
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
		
	#region [Eventdefinitionen]
	#endregion	

	public class LMSFocusDisplay : UIControl	{
	
		#region [Component Designer generated code]
		#endregion [Component Designer generated code]
		#region [Variablen]
			//Bilder
		private Image		_image = null;
		private Image		_imageDisable = null;

			//Rahmenmasse
		private int _iZMax = -1;
		private int _iZMin = -1;
		private int _iZThresholdUpper = -1;
		private int _iZThresholdLower = -1;
		private int _iZCurrent = -1;
		/// <summary>
		/// Holds ZMax minus ZMin, or -1 when either bound is unset or the two are equal. A value of
		/// -1 suppresses the marker and threshold conversion.
		/// </summary>
		private int _iZHeight = -1;
		/// <summary>
		/// True when the next paint should move the current-position marker. It starts true so the
		/// first paint draws the marker.
		/// </summary>
		private bool _bUpdatePosOnly = true;

		private Point _ptStart = new Point(-1,-1);
		private Point _ptEnd = new Point(-1,-1);
		private Point _ptThresholdUpper = new Point(-1,-1);
		private Point _ptThresholdLower = new Point(-1,-1);
		/// <summary>
		/// Rows where the threshold ticks were last drawn, so the next marker update can paint over
		/// them.
		/// </summary>
		private Point _ptThresholdUpperOld;
		private Point _ptThresholdLowerOld;

		private int _iLowMicroIcon = -1;
		private int _iUpMicroIcon = -1;

		// Drawing
		Bitmap		m_bmpOffscreen = null;
		Graphics	_gxOff = null;

		// GDI objects
		Brush		_backBrush = null;
		Pen			_penPosLine = null;
		/// <summary>
		/// Paints over old marks in the fixed color (212, 211, 204) instead of redrawing the
		/// background bitmap.
		/// </summary>
		Pen			_penClearPosLine = null;
		Pen			_penThresholdLine = null;

		Rectangle	_imgRectDestination;
		Rectangle	_imgRectSource;
		
		bool		_isInvers;
		
		bool		_bDrawCurPos;

		/// <summary>
		/// Set by the EnabledChanged handler so the next paint redraws the background in the
		/// enabled or disabled version.
		/// </summary>
		bool		_EnabledChanged;

		Rectangle	_rcLowImageIconRect;
		Rectangle	_rcUpImageIconRect;
		Size		_szIcon;
		Rectangle	_imgRectIcon;

			//Focus gesicherte Positionen
		private int[] _nSavedPos = new int[10]{-1,-1,-1,-1,-1,-1,-1,-1,-1,-1};

		/// <summary>
		/// Saved positions are drawn as short lines from x 17 to x 22.
		/// </summary>
		private int _nSavedPosLineStart = 17;
		private int _nSavedPosLineEnd = 22;
		private bool _bShowSavedPos = false;
		#endregion [Variablen]
		
		#region [Eigenschaften]
		public int ZMax {
			get {
				return _iZMax;
			}
			set {
				_iZMax = value;
				CalcZHeight();
			}
		}
		
		// --------------------------------------------------------
		public int ZMin {
			get {
				return _iZMin;
			}
			set {
				_iZMin = value;
				CalcZHeight();
			}
		}
		
		// --------------------------------------------------------
		public int ZThresholdUpper {
			get {
				return _iZThresholdUpper;
			}
			set {
				_iZThresholdUpper = value;
				// Converted to a pixel row immediately, using the current range, height and
				// DrawPosInvers. If no valid range is set yet, the row is not updated.
				CalcThresholdImagePos();
				Invalidate();
			}
		}
		
		// --------------------------------------------------------
		public int ZThresholdLower {
			get {
				return _iZThresholdLower;
			}
			set {
				_iZThresholdLower = value;
				CalcThresholdImagePos();
				Invalidate();
			}
		}
		
		// --------------------------------------------------------
		/// <summary>
		/// Die Hintergrundfarbe wird gesetzt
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
				_backBrush = new SolidBrush(BackColor);
			}
		}

		// --------------------------------------------------------
		public bool DrawCurrentPos
		{
			get{ return _bDrawCurPos; }
			set{_bDrawCurPos = value;}
		}
		// --------------------------------------------------------
		public bool DrawPosInvers
		{
			get{ return _isInvers; }
			// Changing this does not recompute thresholds already set, and nothing is repainted
			// until something else invalidates the control.
			set{_isInvers = value;}
		}

		// --------------------------------------------------------
		public int LowMicroIconIndex
		{
			get{ return _iLowMicroIcon; }
			set{
				_iLowMicroIcon = value;
				Invalidate();
			}
		}

		// --------------------------------------------------------
		public int UpMicroIconIndex
		{
			get{ return _iUpMicroIcon; }
			set{
				_iUpMicroIcon = value;
				Invalidate();
			}
		}
		// --------------------------------------------------------
		public bool ShowSavedPos
		{
			get{ return _bShowSavedPos; }
			set{ 
				_bShowSavedPos = value; 
				Invalidate();
			}
		}



		#endregion [Eigenschaften]
		
		#region [Konstruktoren]
		public LMSFocusDisplay() {
			LoadIcons();

			if (_image != null)  {
				// The control takes the bitmap's size, and OnResize holds it there.
				Size = _image.Size;
				
				_imgRectDestination = new Rectangle(0 ,0, _image.Width, _image.Height);
				_imgRectSource      = new Rectangle(0 ,0, _image.Width, _image.Height);
				
				// The pens are created only if the background bitmap loaded.
				_penPosLine = new Pen(Color.FromArgb(166,68,41));
				_penClearPosLine = new Pen(Color.FromArgb(212,211,204));
				_penThresholdLine = new Pen(Color.Gray);
			}

			this.EnabledChanged+=new EventHandler(Enabled_Changed);

			// The icon areas sit 3 pixels from the right edge: one 1 pixel below the top, the
			// other 1 pixel above the bottom.
			_rcUpImageIconRect  = new Rectangle(Size.Width-(_szIcon.Width)-3,1,_szIcon.Width,_szIcon.Height);
			_rcLowImageIconRect = new Rectangle(Size.Width-(_szIcon.Width)-3,Size.Height-(_szIcon.Height)-1,_szIcon.Width,_szIcon.Height);
			_imgRectIcon        = new Rectangle(0,0,_szIcon.Width,_szIcon.Height);
		}

		private void Enabled_Changed(object sender, EventArgs e)
		{
			// Enabled can change from another thread, so the handler re-runs itself on the
			// control's thread through Invoke.
			if (InvokeRequired)
			{
				Invoke(new EventHandler(Enabled_Changed), new object[] {sender, e});
				return;
			}
			_EnabledChanged = true;
		}


		private void LoadIcons() {
			System.Reflection.Assembly  Assem;
			Assem = System.Reflection.Assembly.GetExecutingAssembly();
			
			_image = new Bitmap(Assem.GetManifestResourceStream("VelmeTro.QVGACompactGUI.Res.Focusdisplay.bmp"));
			_imageDisable = new Bitmap(Assem.GetManifestResourceStream("VelmeTro.QVGACompactGUI.Res.Focusdisplay_disabled.bmp"));
		}

		#endregion [Konstruktoren]

		#region [Delegates]
		#endregion [Delegates]		

		#region [Funktionen]
		public int GetSavedPos(int nIndex)
		{
			int retVal = -1;

			// An out-of-range index returns -1, the same value as an empty slot.
			if (nIndex>=0 && nIndex<_nSavedPos.Length)
			{
				retVal = _nSavedPos[nIndex];
			}

			return retVal;
		}
		// --------------------------------------------------------
		public bool SetSavedPos(int nIndex, int nPos)
		{
			bool retVal = false;

			// Returns false for indexes outside 0 to 9, but repaints in either case.
			if (nIndex>=0 && nIndex<_nSavedPos.Length)
			{
				_nSavedPos[nIndex] = nPos;
				retVal = true;
			}

			Invalidate();
			
			return retVal;
		}

		// --------------------------------------------------------
		/// <summary>
		/// ShowFocusPos
		/// </summary>
		public void ShowFocusPos(int iPos)
		{
			// Only stores the value. The marker moves on the next paint, and only if
			// DrawCurrentPos is set and the range is valid.
			_iZCurrent = iPos;
			_bUpdatePosOnly = true;
			Invalidate();
		}

		private void CalcZHeight() 
		{
			// Equal bounds would make the row calculation divide by zero, so they are treated like
			// unset bounds.
			if (_iZMax != -1 && _iZMin != -1 && _iZMax != _iZMin) {
				_iZHeight = _iZMax - _iZMin;
			}
			else {
				_iZHeight = -1;
			}
		}
		// --------------------------------------------------------
		private int CalcZRelativeImagePos(int nPos)
		{		
			int iHe    = Height;
			// Divides by _iZHeight, so a valid range must be set first. Example: ZMin 0, ZMax
			// 1000, height 200 and value 250 give 250 * 200 / 1000 = 50. Normally the row is 200 -
			// 50 = 150, so larger values sit higher; with DrawPosInvers set, the row is 50.
			int iValue = ((nPos - _iZMin) * iHe) / _iZHeight;
			
			if (_isInvers)
			{
				return iValue;
			}
			else
			{
				return iHe - iValue;	
			}
		}

		// --------------------------------------------------------
		private void CalcThresholdImagePos() 
		{
			int iHeight = Height;

			// Without a valid range, the stored rows keep their previous values.
			if (_iZHeight > -1) {
				//oberer Grenzwert
				if (_iZThresholdUpper > -1) {
					
					// Thresholds are scaled from ZMin, like the current position, so the two agree.
					int iValue = ((_iZThresholdUpper - _iZMin) * iHeight) / _iZHeight;
					
					if (_isInvers)
					{
						_ptThresholdUpper.Y = iValue;
					}
					else
					{
						_ptThresholdUpper.Y = iHeight - iValue;
					}
				}
				else {
					// -1 marks the threshold as off. The paint code draws only rows above 0.
					_ptThresholdUpper.Y = -1;
				}
				
				//unterer Grenzwert
				if (_iZThresholdLower > -1) {
					
					int iValue = ((_iZThresholdLower - _iZMin) * iHeight) / _iZHeight;


                    if (_isInvers)
					{
						_ptThresholdLower.Y = iValue;
					}
					else
					{
						_ptThresholdLower.Y = iHeight - iValue;
					}
				}
				else {
					_ptThresholdLower.Y = -1;
				}
			}
		}
		#endregion [Funktionen]

		#region [Nachrichtenbehandlung]
  		protected override void OnPaint(PaintEventArgs e) {
			if (_image != null) {
				// The background is rebuilt only for a new buffer or after Enabled changed.
				// Otherwise the marks are patched onto the existing buffer.
				if(m_bmpOffscreen == null || _EnabledChanged) 
					{
					if	(m_bmpOffscreen == null)
					{
						m_bmpOffscreen = new Bitmap(ClientSize.Width, ClientSize.Height);	
						_gxOff = Graphics.FromImage(m_bmpOffscreen);
					}
					
					// Erneuere Hintergrund
					_gxOff.FillRectangle(_backBrush, ClientRectangle);
					
					if (Enabled) {
						_gxOff.DrawImage(_image,          _imgRectDestination, _imgRectSource, GraphicsUnit.Pixel);
					} else {
						_gxOff.DrawImage(_imageDisable,   _imgRectDestination, _imgRectSource, GraphicsUnit.Pixel);
					}

					_EnabledChanged = false;
				}
				
				if (_gxOff != null) {
					
					// Erneuere Position
					if (_bUpdatePosOnly)
					{
						// Lösche letzte Position
						if (_ptStart.X > -1 && _ptEnd.X > -1)
						{
							// Erases the previous marker by redrawing its two lines, one row above
							// and one row below its position, in the clear color.
							_gxOff.DrawLine(_penClearPosLine, _ptStart.X, _ptStart.Y - 1, _ptEnd.X, _ptEnd.Y - 1);				
							_gxOff.DrawLine(_penClearPosLine, _ptStart.X, _ptStart.Y + 1, _ptEnd.X, _ptEnd.Y + 1);				
						}
						
						// The marker and thresholds are drawn only when the range is valid, a
						// current value is set and DrawCurrentPos is true.
						if (_iZHeight != -1 && _iZCurrent != -1 && _bDrawCurPos)
						{
							// lösche Schwellen
							_gxOff.DrawLine(_penClearPosLine, _ptThresholdUpperOld.X, _ptThresholdUpperOld.Y, _ptThresholdUpperOld.X + 5, _ptThresholdUpperOld.Y);				
							_gxOff.DrawLine(_penClearPosLine, _ptThresholdLowerOld.X, _ptThresholdLowerOld.Y, _ptThresholdLowerOld.X + 5, _ptThresholdLowerOld.Y);				
						
							int iValue = CalcZRelativeImagePos(_iZCurrent);
							
							// aktueller Fokus
							_ptStart.X = 2;
							// The marker spans x 2 to 9. The row at the value itself is left
							// undrawn between the two lines.
							_ptStart.Y = iValue;
							_ptEnd.X   = 9;
							_ptEnd.Y   = iValue;
							
							
							_gxOff.DrawLine(_penPosLine, _ptStart.X, _ptStart.Y - 1, _ptEnd.X, _ptEnd.Y - 1);				
							_gxOff.DrawLine(_penPosLine, _ptStart.X, _ptStart.Y + 1, _ptEnd.X, _ptEnd.Y + 1);				
							
							// Zeichne obere Schwelle
							if (_ptThresholdUpper.Y > 0) {
								_ptThresholdUpper.X = 17;
								_gxOff.DrawLine(_penThresholdLine, _ptThresholdUpper.X, _ptThresholdUpper.Y, _ptThresholdUpper.X + 5, _ptThresholdUpper.Y);								
								_ptThresholdUpperOld = _ptThresholdUpper;
							}

							// Zeichne untere Schwelle
							if (_ptThresholdLower.Y > 0) {
								_ptThresholdLower.X = 17;
								_gxOff.DrawLine(_penThresholdLine, _ptThresholdLower.X, _ptThresholdLower.Y, _ptThresholdLower.X + 5, _ptThresholdLower.Y);								
								_ptThresholdLowerOld = _ptThresholdLower;
							}
						}	
					
					}

					// Saved positions are drawn on every paint, not only on marker updates.
					if (_bShowSavedPos)
					{
						for (int i=0;i<_nSavedPos.Length; i++)
						{
							if (_nSavedPos[i]>=0)
							{
								int nTempPos = CalcZRelativeImagePos(_nSavedPos[i]);
								_gxOff.DrawLine(_penThresholdLine, _nSavedPosLineStart, nTempPos, _nSavedPosLineEnd, nTempPos);
							}
						}
					}
				}

				if (m_bmpOffscreen != null) {
					e.Graphics.DrawImage(m_bmpOffscreen, 0, 0);
				}
			}
			// Cleared on every paint, so a repaint triggered elsewhere leaves the marker where it
			// was in the buffer.
			_bUpdatePosOnly = false;
		}
		// --------------------------------------------------------
		protected override void OnPaintBackground(PaintEventArgs e)	{
		}
		// --------------------------------------------------------
		protected override void OnResize(EventArgs e)  {
			
			// Holds the control at the bitmap's size, matching the buffer created at the first
			// paint.
			if (_image != null) {
				Size = _image.Size;
			}
		}
		
		#endregion [Nachrichtenbehandlung]	
}
}
