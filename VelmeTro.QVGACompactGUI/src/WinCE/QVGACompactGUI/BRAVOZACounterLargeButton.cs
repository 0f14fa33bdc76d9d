/*
 * Implements an integer counter button for touch screens. A press on the 64-pixel strip at the
 * left or right edge steps the value down or up between a minimum and a maximum, and a press in
 * the middle asks for a switch between fine and coarse steps. Holding a strip arms a
 * System.Threading.Timer whose callback runs off the UI thread: it reads the pointer and the
 * control state through Invoke and repeats the step, optionally with a factor that grows every few
 * ticks. Mouse-up, leaving the strip, or disabling or hiding the control stops the timer and
 * resets the factor to 1. Painting composes a state image, an optional image-list icon and the
 * value text in a cached offscreen bitmap, with magenta drawn as transparent.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Threading;
using System.Reflection;
using System.ComponentModel;
using VelmeTro.QVGACompactGUI;

namespace VelmeTro.WinCE.QVGACompactGUI
{
	
	public class BRAVOZACounterLargeButton : UIControl
	{
		#region Delegates and Events
		/// <summary>
		/// Receives the acceleration multiplier. Timer ticks raise it through Invoke, and mouse-up
		/// raises it directly on the UI thread.
		/// </summary>
		public delegate void CounterAccelerationFactorChangeHandler(int Factor);
		public event CounterAccelerationFactorChangeHandler OnAccelerationFactorChanged;
		/// <summary>
		/// Carries the proposed new mode. ToggleDataStepMode does not store that mode, so a handler
		/// must assign DataStepMode for the step size to change.
		/// </summary>
		public delegate void DataStepModeChangedHandler(eDataStepMode enumMode);
		public event DataStepModeChangedHandler OnDataStepModeChanged;
		/// <summary>
		/// Lets the timer callback pass Invalidate to Invoke as a delegate.
		/// </summary>
		public delegate void InvalidateControlHandler();

		/// <summary>
		/// Raised after every positive or negative step, with null arguments. It fires even when
		/// the value is clamped, already at the limit, or left unchanged because
		/// AutomaticallyChangeDataValue is false.
		/// </summary>
		public event EventHandler DataValueIncreased;
		public event EventHandler DataValueDecreased;
		#endregion		

		#region private variables
		/// <summary>
		/// -1 means the left strip, 1 the right strip, 0 the middle or no press, and 2 a point
		/// outside the client area. The UI thread and the timer callback both read and write this
		/// field.
		/// </summary>
		private int _iSelectedAreaID = 0;
		/// <summary>
		/// Created at the client size on the first paint and reused afterwards.
		/// </summary>
		private Bitmap _bmpOffscreen = null;
		private readonly Image _imgButtonDisabled;
		private readonly Image _imgButtonStandard;
		private readonly Image _imgButtonSelectedL;
		private readonly Image _imgButtonSelectedR;
		/// <summary>
		/// Holds the image for the current state. While it is null, painting, sizing and resize
		/// enforcement are all skipped.
		/// </summary>
		private Image image = null; // current bitmap

		private ImageList _imgList = new ImageList();
		private int _iImageIndex = -1;
		private Font _ftCaption;
		private readonly Brush _brushCaptionWhite;

		private readonly int _iSelectorWidth = 64;
		private Rectangle _imgRect;
		private readonly ImageAttributes _imageAttr;
		private Graphics _gxOff;
		private Brush _backBrush;

		private string _sDisplayValue = "";
		private int _iDataCurrentValue = 0;
		private int _iDataMinValue = 0;
		private int _iDataMaxValue = 1;
		private int _iDataSmallStep = 1;
		private int _iDataLargeStep = 10;		
		private eDataStepMode _enmDataStepMode;
		private bool _bEnableDataStepModeSwitching;

		/// <summary>
		/// Created stopped. OnMouseDown arms it, and OnMouseUp or TimerProc stops it again.
		/// </summary>
		private readonly System.Threading.Timer _timer;
		private int _iTimerInterval = 300;
		private string _sUnits = "";

		private readonly InvalidateControlHandler _theInvalidateHandler;

		private int _CounterTickAccelerationThreshold = 4;
		private int _CounterTickAccelerationFactor = 2;
		private int _CounterOffsetFactor = 1;
		private bool _CounterTickAccelerationEnable;
		/// <summary>
		/// Counts timer ticks since the last change of the acceleration factor.
		/// </summary>
		private int _CounterTickAcceleration;
		private bool _CounterTickAccelerationNoLinear;
		private int _CounterTickAccelerationMax = 255;

		/// <summary>
		/// When false, presses still raise the increase and decrease events but leave the value
		/// unchanged, so the owner can set DataValue itself.
		/// </summary>
		private bool _bAutomaticallyChangeDataValue = true;
		#endregion

		#region Eigenschaften
		/// <summary>
		/// Returns the multiplier applied to each step. It is 1 whenever no strip is held.
		/// </summary>
		public int CurrentAccelerationFactor
		{
			get
			{
				return _CounterOffsetFactor;
			}
		}

		[DefaultValue(4)]
		public int CounterTickAccelerationThreshold
		{
			get
			{
				return _CounterTickAccelerationThreshold;
			}
			set
			{
				_CounterTickAccelerationThreshold = value;
			}
		}
		
		[DefaultValue(2)]
		public int CounterTickAccelerationIncrease
		{
			get
			{
				return _CounterTickAccelerationFactor;
			}
			set
			{
				_CounterTickAccelerationFactor = value;
			}
		}
		
		[DefaultValue(false)]
		public bool CounterTickAccelerationEnable
		{
			get
			{
				return _CounterTickAccelerationEnable;
			}
			set
			{
				_CounterTickAccelerationEnable = value;
			}
		}

		[DefaultValue(false)]
		public bool CounterTickAccelerationNoLinear
		{
			get
			{
				return _CounterTickAccelerationNoLinear;
			}
			set
			{
				_CounterTickAccelerationNoLinear = value;
			}
		}

		[DefaultValue(255)]
		public int CounterTickAccelerationMax
		{
			get
			{
				return _CounterTickAccelerationMax;
			}
			set
			{
				_CounterTickAccelerationMax = value;
			}
		}

		public string DisplayOverlayText
		{
			get
			{
				return _sDisplayValue;
			}
			set
			{
				_sDisplayValue = value;
			}
		}

		public int DataValue
		{
			get
			{
				return _iDataCurrentValue;
			}
			set
			{
				// Values outside min..max inclusive are ignored silently. With min 0 and max 1,
				// the value 1 is stored and 2 is dropped.
				if (value >= _iDataMinValue && value < _iDataMaxValue + 1)
				{
					_iDataCurrentValue = value;
					Invalidate();
				}
			}
		}

		public override Font Font
		{
			get
			{
				return _ftCaption;
			}
			set
			{
				_ftCaption = value;
			}
		}

		public int DataMax
		{
			get
			{
				return _iDataMaxValue;
			}
			set
			{
				// A maximum that is not above DataMin is ignored. A current value above the new
				// maximum is clamped down, without a repaint.
				if (value > _iDataMinValue)
				{
					_iDataMaxValue = value;
					if (_iDataCurrentValue > value)
					{
						_iDataCurrentValue = value;
					}
				}
			}
		}

		public int DataMin
		{
			get
			{
				return _iDataMinValue;
			}
			set
			{
				// A minimum that is not below DataMax is ignored, and a current value below the
				// new minimum is raised to it. From the defaults 0..1, set DataMax before raising
				// DataMin.
				if (value < _iDataMaxValue)
				{
					_iDataMinValue = value;
					if (_iDataCurrentValue < value)
					{
						_iDataCurrentValue = value;
					}
				}
			}
		}

		public int DataSmallStep
		{
			get
			{
				return _iDataSmallStep;
			}
			set
			{
				// The small step must stay below the large step. With the defaults 1 and 10,
				// setting DataSmallStep to 20 is ignored unless DataLargeStep is raised first.
				if (value < _iDataLargeStep)
				{
					_iDataSmallStep = value;
				}
			}
		}

		public int DataLargeStep
		{
			get
			{
				return _iDataLargeStep;
			}
			set
			{
				if (value > _iDataSmallStep)
				{
					_iDataLargeStep = value;
				}
			}
		}

		public eDataStepMode DataStepMode
		{
			get
			{
				return _enmDataStepMode;
			}
			set
			{
				_enmDataStepMode = value;
				Invalidate();
			}
		}

		public bool EnableDataStepModeSwitching
		{
			get
			{
				return _bEnableDataStepModeSwitching;
			}
			set
			{
				// Turning switching off forces Fine and reports it. Turning it on keeps the
				// current mode.
				if (!value)
				{
					_enmDataStepMode = eDataStepMode.Fine;
					if (OnDataStepModeChanged!=null)
					{
						OnDataStepModeChanged(_enmDataStepMode);
					}
				}
				_bEnableDataStepModeSwitching = value;
				Invalidate();
			}
		}

		public override Color BackColor
		{
			get
			{
				return base.BackColor;
			}
			set
			{
				base.BackColor = value;
				// Replaces the brush that OnPaint uses to clear the offscreen bitmap.
				if (_backBrush != null)
				{
					_backBrush.Dispose();
				}
				_backBrush = new SolidBrush(value);
			}
		}

		public ImageList UserImageList
		{
			get
			{
				return _imgList;
			}
			set
			{
				// The previous list is disposed before the new one is stored.
				if (_imgList != null)
				{
					_imgList.Dispose();
				}
				_imgList = value;
			}
		}

		public int UserImageIndex
		{
			get
			{
				return _iImageIndex;
			}
			set
			{
				_iImageIndex = value;
			}
		}

		/// <summary>
		/// The new interval takes effect on the next press, when OnMouseDown rearms the timer with
		/// it.
		/// </summary>
		public int TimerInterval
		{
			get
			{
				return _iTimerInterval; 
			}
			set
			{
				_iTimerInterval = value;
			}
		}

		public string Units
		{
			get
			{
				return _sUnits;
			}
			set
			{
				_sUnits = value;
			}
		}

		public bool AutomaticallyChangeDataValue
		{
			get
			{
				return _bAutomaticallyChangeDataValue;
			}
			set
			{
				_bAutomaticallyChangeDataValue = value;
			}
		}
		#endregion Eigenschaften

		#region Konstruktor
		public BRAVOZACounterLargeButton()
		{
			// A due time of -1 keeps the timer stopped until a press. The control itself is passed
			// as the callback state.
			_timer = new System.Threading.Timer(TimerProc, this, -1, _iTimerInterval);
			_theInvalidateHandler = Invalidate;
			_brushCaptionWhite = new SolidBrush(Color.White);

			_ftCaption =  new System.Drawing.Font(FontFamily.GenericSansSerif, 17, System.Drawing.FontStyle.Regular);
			_backBrush = new SolidBrush(base.BackColor);

			_imgButtonDisabled = LoadBitmap("CounterLargeButton_disabled.png");
			_imgButtonStandard = LoadBitmap("CounterLargeButton_standard.png");
			_imgButtonSelectedL = LoadBitmap("CounterLargeButton_selectedL.png");
			_imgButtonSelectedR = LoadBitmap("CounterLargeButton_selectedR.png");
			image = _imgButtonStandard;
			// dem Control die Größe geben.
			if (image != null)
			{
				// Sizing the control to the image makes the centring offsets below come out as 0,
				// so the image rectangle sits at the origin.
				Size = new System.Drawing.Size(image.Width, image.Height);
				int x = (Width - image.Width) / 2;
				int y = (Height - image.Height) / 2;
				_imgRect = new Rectangle(x, y, image.Width, image.Height);
				_imageAttr = new ImageAttributes();
				// Pixels of the key colour are skipped when the state images and icons are drawn.
				_imageAttr.SetColorKey(BackgroundImageColor(image), BackgroundImageColor(image));
			}
		}

		public BRAVOZACounterLargeButton(bool _isDVTabPage2)
		{
			// With false, nothing here runs. The image, the brushes and the timer stay null, so
			// the control paints nothing and presses never auto-repeat.
			if (_isDVTabPage2)
			{
				_timer = new System.Threading.Timer(TimerProc, this, -1, _iTimerInterval);
				_theInvalidateHandler = Invalidate;
				_brushCaptionWhite = new SolidBrush(Color.White);

				// The new style uses a smaller, bold caption font.
				if (CurrentStyleAssemblyName.IsNewStyle == true)
				{
					_ftCaption = new System.Drawing.Font(FontFamily.GenericSansSerif, 10, System.Drawing.FontStyle.Bold);
				}
				else
				{
					_ftCaption = new System.Drawing.Font(FontFamily.GenericSansSerif, 15, System.Drawing.FontStyle.Regular);
				}

				_backBrush = new SolidBrush(base.BackColor);

				_imgButtonDisabled = LoadBitmap("CounterLargeButton_disabled.png");
				_imgButtonStandard = LoadBitmap("CounterLargeButton_standard.png");
				_imgButtonSelectedL = LoadBitmap("CounterLargeButton_selectedL.png");
				_imgButtonSelectedR = LoadBitmap("CounterLargeButton_selectedR.png");
				image = _imgButtonStandard;
				// dem Control die Größe geben.
				if (image != null)
				{
					Size = new System.Drawing.Size(image.Width, image.Height);
					int x = (Width - image.Width) / 2;
					int y = (Height - image.Height) / 2;
					_imgRect = new Rectangle(x, y, image.Width, image.Height);
					_imageAttr = new ImageAttributes();
					_imageAttr.SetColorKey(BackgroundImageColor(image), BackgroundImageColor(image));
				}
			}
		}
		#endregion Konstruktor

		#region Hilfsfunktionen
		/// <summary>
		/// The resource name is the style assembly name, a dot, and the file name.
		/// </summary>
		private Bitmap LoadBitmap(string name)
		{
			string mName = CurrentStyleAssemblyName.CurrentAssemblyName;
			// Resources are looked up in the assembly that contains BRAVOZA2TextLinesButton, under
			// the current style assembly name as a prefix.
			Assembly _assembly =  typeof( BRAVOZA2TextLinesButton ).Module.Assembly;
			return new Bitmap( _assembly.GetManifestResourceStream( mName +"."+ name ) );  
		}

		/// <summary>
		/// The order of the tests matters: the left strip is checked before the right bound. For a
		/// width of 200, x from 0 to 64 gives -1, 65 to 136 gives 0, 137 to 200 gives 1, and
		/// anything beyond gives 2.
		/// </summary>
		private int GetSelectedAreaID(MouseEventArgs e)
		{
			int iMouseYPos = e.Y;
			int iMouseXPos = e.X;
			if (iMouseYPos < ClientRectangle.Top) { return 2; }
			if (iMouseYPos > ClientRectangle.Bottom) { return 2; }
			if (iMouseXPos < ClientRectangle.Left) { return 2; }
			if (iMouseXPos <= (ClientRectangle.Left + _iSelectorWidth)) { return -1; }
			if (iMouseXPos > ClientRectangle.Right) { return 2; }
			if (iMouseXPos > (ClientRectangle.Right - _iSelectorWidth)) { return 1; }
			return 0;
		}

		/// <summary>
		/// The sign follows the area ID, and the size follows the step mode. Any positive ID,
		/// including 2, gives a positive step.
		/// </summary>
		private int CalculateOffset(int iSelectedAreaID)
		{
			if (iSelectedAreaID > 0)
			{
				if (_enmDataStepMode == eDataStepMode.Fine)
				{
					return _iDataSmallStep;
				}
				else
				{
					return _iDataLargeStep;
				}
			}
			if (iSelectedAreaID < 0)
			{
				if (_enmDataStepMode == eDataStepMode.Fine)
				{
					return -_iDataSmallStep;
				}
				else
				{
					return -_iDataLargeStep;
				}
			}
			return 0;
		}

		/// <summary>
		/// Applies the acceleration factor only when acceleration is enabled, then clamps. From 95
		/// with max 100, an offset of 10 times a factor of 1 lands on 100.
		/// </summary>
		private void ChangeCurentValue(int iOffset)
		{
			if (_CounterTickAccelerationEnable)
			{
				iOffset *= _CounterOffsetFactor;
			}
			if (iOffset > 0) // increment value
			{
				if (_iDataCurrentValue + iOffset <= _iDataMaxValue)
				{
					if(_bAutomaticallyChangeDataValue == true)
						_iDataCurrentValue += iOffset;
				}
				else
				{
					if(_bAutomaticallyChangeDataValue == true)
						_iDataCurrentValue = _iDataMaxValue;
				}

				if(DataValueIncreased != null)
				{
					DataValueIncreased(this, null);
				}
			}
			else if (iOffset < 0) //decrement value
			{
				if (_iDataCurrentValue + iOffset >= _iDataMinValue)
				{
					if(_bAutomaticallyChangeDataValue == true)
						_iDataCurrentValue += iOffset;
				}
				else
				{
					if(_bAutomaticallyChangeDataValue == true)
						_iDataCurrentValue = _iDataMinValue;
				}

				if(DataValueDecreased != null)
				{
					DataValueDecreased(this, null);
				}
			}
		}

		/// <summary>
		/// Works out the opposite mode and only reports it through the event.
		/// </summary>
		private void ToggleDataStepMode()
		{
			if (_bEnableDataStepModeSwitching)
			{
				eDataStepMode enumMode;
				if (_enmDataStepMode == eDataStepMode.Fine)
				{
					enumMode = eDataStepMode.Coarse;
				}
				else
				{
					enumMode = eDataStepMode.Fine;
				}
				if (OnDataStepModeChanged!=null)
				{
					OnDataStepModeChanged(enumMode);
				}	
			}
		}

		private Color BackgroundImageColor(Image image)
		{
			// Returns magenta whatever image is passed.
			return Color.FromArgb(255, 0, 255);
		}
		#endregion Hilfsfunktionen

		/// <summary>
		/// Runs on a pool thread. The pointer position and the Enabled and Visible flags are read
		/// inside Invoke because Control members belong to the UI thread.
		/// </summary>
		private void TimerProc(object state)
		{
			BRAVOZACounterLargeButton _theControl = (BRAVOZACounterLargeButton) state;
			
			int _currArea = _iSelectedAreaID;
			bool _enab=false, _visi=false;

			base.Invoke(new System.Threading.ThreadStart( 
					delegate
					{
						Point _MousePoint = Control.MousePosition;
						_MousePoint = new Point(_MousePoint.X, Control.MousePosition.Y);
						_MousePoint = PointToClient(_MousePoint);
						_currArea = GetSelectedAreaID(new MouseEventArgs(System.Windows.Forms.Control.MouseButtons,
							1,_MousePoint.X, _MousePoint.Y,0));
						_enab=base.Enabled;
						_visi=base.Visible;
					}
				));
				
			// Repetition stops when the pointer has moved to another area, the area is not one of
			// the two strips, or the control is disabled or hidden.
			if (_iSelectedAreaID != _currArea ||
				((_currArea!=-1 && _currArea!=1) || (!_enab || !_visi)) )
			{
				_timer.Change(-1, _iTimerInterval);
				_iSelectedAreaID = 0;

				_CounterOffsetFactor = 1;
				if (OnAccelerationFactorChanged != null)
				{
					base.Invoke(new System.Threading.ThreadStart(delegate { OnAccelerationFactorChanged(_CounterOffsetFactor); }));
				}
				_CounterTickAcceleration = 0;
			}
			else 
			{
				if (this._iSelectedAreaID != 0)
				{
					// The base offset is taken here, and ChangeCurentValue applies the factor,
					// which includes any increase made on this same tick.
					int iOffset = _theControl.CalculateOffset(_iSelectedAreaID);

					if (_CounterTickAccelerationEnable)
					{
						// The counter is compared before it is incremented, so with a threshold of
						// 4 the factor changes on every fifth tick. With an increase of 2, linear
						// mode gives 1, 3, 5 and so on, and non-linear mode gives 1, 2, 4, 8,
						// capped at CounterTickAccelerationMax.
						if (_CounterTickAcceleration == _CounterTickAccelerationThreshold)
						{
							_CounterTickAcceleration = 0;
							if (_CounterTickAccelerationNoLinear)
							{
								_CounterOffsetFactor *= _CounterTickAccelerationFactor;
							}
							else
							{
								_CounterOffsetFactor += _CounterTickAccelerationFactor;
							}
							if (_CounterOffsetFactor > _CounterTickAccelerationMax)
							{
								_CounterOffsetFactor = _CounterTickAccelerationMax;
							}
							if (OnAccelerationFactorChanged != null)
							{
								base.Invoke(new System.Threading.ThreadStart(delegate { OnAccelerationFactorChanged(_CounterOffsetFactor); }));
							}
						}
						else
						{
							_CounterTickAcceleration++;
						}
					}

					// The value change, with its events, and the redraw are marshalled to the
					// UI thread.
					_theControl.Invoke(new System.Threading.ThreadStart(
						delegate
						{
							_theControl.ChangeCurentValue(iOffset);
						}
					));
					_theControl.Invoke(_theControl._theInvalidateHandler);
				}		
			}
		}

		#region Eventhandlers Override
		/// <summary>
		/// Repaints so that the disabled image is shown or removed.
		/// </summary>
		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged(e);
			Invalidate();
		}	

		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			if (image == null) return;
			// The buffer keeps the size from the first paint, which is fixed because OnResize pins
			// the control to the image size.
			if (_bmpOffscreen == null)
			{
				_bmpOffscreen = new Bitmap(ClientSize.Width, ClientSize.Height);
				_gxOff = Graphics.FromImage(_bmpOffscreen);
			}
			_gxOff.FillRectangle(_backBrush, ClientRectangle);
			// An area ID of 2 matches none of these branches, so the previous image is kept.
			if (!Enabled)
			{
				image = _imgButtonDisabled;
			}
			else if (_iSelectedAreaID == -1 && _imgButtonSelectedL != null)
			{
				image = _imgButtonSelectedL;
			}
			else if (_iSelectedAreaID == 1 && _imgButtonSelectedR != null)
			{
				image = _imgButtonSelectedR;
			}
			else if (_iSelectedAreaID == 0 && _imgButtonStandard != null)
			{
				image = _imgButtonStandard;
			}
			_gxOff.DrawImage(image, _imgRect, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, _imageAttr);
			if (_iImageIndex > -1 && _iImageIndex < _imgList.Images.Count)
			{
				Image imgBitmap =  _imgList.Images[_iImageIndex];
				// The icon sits 8 pixels left of the right strip and 10 pixels from the top. With
				// a width of 200 and a 32-pixel icon, x = 200 - (64 + 32 + 8) = 96.
				Rectangle rectImageRect = new Rectangle(Width - (_iSelectorWidth + imgBitmap.Width + 8),
					10,
					imgBitmap.Width,
					imgBitmap.Height);
				_gxOff.DrawImage(imgBitmap, rectImageRect, 0, 0, imgBitmap.Width, imgBitmap.Height,
						GraphicsUnit.Pixel, _imageAttr);
			}
			string strDisplayValue;
			// Non-empty overlay text replaces the number. Units are appended after a space in both
			// cases.
			if (_sDisplayValue != "")
			{
				if (_sUnits != "")
				{
					strDisplayValue = _sDisplayValue + " " + _sUnits;
				}
				else
				{
					strDisplayValue = _sDisplayValue;
				}
			}
			else
			{
				if (_sUnits != "")
				{
					strDisplayValue = _iDataCurrentValue + " " + _sUnits;
				}
				else
				{
					strDisplayValue = _iDataCurrentValue.ToString();
				}
			}
			SizeF size = _gxOff.MeasureString(strDisplayValue, _ftCaption);
			// Centres the text in the image rectangle. A text 40 wide on a 200-wide image starts
			// at x = 80.
			float xText = (_imgRect.Width - size.Width)/2;
			float yText = (_imgRect.Height - size.Height)/2;
			_gxOff.DrawString(strDisplayValue, _ftCaption, _brushCaptionWhite ,xText, yText);
			e.Graphics.DrawImage(_bmpOffscreen, 0, 0);
		}

		/// <summary>
		/// Left empty because OnPaint fills the background into the offscreen bitmap instead.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}
		
	
		/// <summary>
		/// Pins the control back to the image size, so external resizing has no lasting effect. The
		/// base handler is not called.
		/// </summary>
		protected override void OnResize(System.EventArgs e)
		{
			if (image != null)
			{
				Size = image.Size;
			}
		}

		/// <summary>
		/// A strip press steps the value at once, and the timer repeats the step after one
		/// interval. A middle press requests a mode toggle instead. Both rearm the timer, and
		/// TimerProc then stops it if no strip is held.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			_iSelectedAreaID = GetSelectedAreaID(e);
			if (_iSelectedAreaID != 0)
			{
				int iOffset = CalculateOffset(_iSelectedAreaID);
				ChangeCurentValue(iOffset);
			}
			else
			{
				ToggleDataStepMode();
			}
			
			Invalidate();
			if (_timer != null)
			{
				_timer.Change(_iTimerInterval, _iTimerInterval);
			}
			base.OnMouseDown(e);
		}

		/// <summary>
		/// Stops repetition, clears the selection and resets the acceleration state before
		/// repainting.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			if (_timer != null)
			{
				_timer.Change(-1, _iTimerInterval);
			}
			_iSelectedAreaID = 0;

			_CounterOffsetFactor = 1;
			if (OnAccelerationFactorChanged != null)
			{
				OnAccelerationFactorChanged(_CounterOffsetFactor);
			}
			_CounterTickAcceleration = 0;

			Invalidate();
			base.OnMouseUp(e);
		}
		#endregion Eventhandler
	}
}
