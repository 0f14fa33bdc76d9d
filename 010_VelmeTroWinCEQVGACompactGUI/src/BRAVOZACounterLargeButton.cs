/*
 * Implements a numeric counter button. The 33-pixel strip at the left edge decreases a bounded
 * value, the strip at the right edge increases it, and a press in the middle asks for a switch
 * between fine and coarse step sizes. A press steps once, then starts a thread-pool timer whose
 * ticks run on the UI thread through Invoke: each tick reads the pointer position, keeps stepping
 * while the pointer stays in the pressed strip, and can scale the step by a growing acceleration
 * factor. Mouse-up, or a tick that finds the pointer elsewhere, stops the timer and resets the
 * acceleration state. Painting composes the face image, an optional user icon and the value text
 * in an offscreen bitmap, keying out magenta pixels as transparent.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Threading;
using System.Windows.Forms;
using System.Reflection;
using System.ComponentModel;
using Timer = System.Threading.Timer;

namespace VelmeTro.WinCE.QVGACompactGUI
{
    public class BRAVOZACounterLargeButton : UIControl
    {
        /// <summary>
        /// Handlers for this event receive the multiplier now applied to each step, including the
        /// reset value 1 when a press ends.
        /// </summary>
        public delegate void CounterAccelerationFactorChangeHandler(int Factor);
        public event CounterAccelerationFactorChangeHandler OnAccelerationFactorChanged;
        /// <summary>
        /// Handlers for this event receive the requested mode; pressing the middle area does not
        /// change the mode itself, so a handler has to assign DataStepMode for the switch to
        /// happen.
        /// </summary>
        public delegate void DataStepModeChangedHandler(eDataStepMode enumMode);
        public event DataStepModeChangedHandler OnDataStepModeChanged;
        public event EventHandler DataValueIncreased;
        public event EventHandler DataValueDecreased;
        /// <summary>
        /// Matches the signature of Invalidate() so the timer thread can pass a prebuilt instance
        /// of it to Invoke.
        /// </summary>
        public delegate void InvalidateControlHandler();

        /// <summary>
        /// Width in pixels of each side strip; GetSelectedAreaID and the user icon placement both
        /// measure from it.
        /// </summary>
        private readonly int _iSelectorWidth = 33;
        private ImageList _imgList = new ImageList();
        private int _iImageIndex = -1;
        private Image image;
        /// <summary>
        /// Pressed area: -1 left strip, 1 right strip, 0 middle or no press, 2 outside the control.
        /// </summary>
        private int _iSelectedAreaID = 0;
        /// <summary>
        /// When non-empty, this text is drawn in place of the numeric value.
        /// </summary>
        private string _sDisplayValue = "";
        private Bitmap _bmpOffscreen = null;
        private readonly Image _imgButtonDisabled;
        private readonly Image _imgButtonStandard;
        private readonly Image _imgButtonSelectedL;
        private readonly Image _imgButtonSelectedR;
        private readonly Font _ftCaption;
        private readonly Brush _brushCaptionWhite;
        private Rectangle _imgRect;
        private readonly ImageAttributes _imageAttr;
        private Graphics _gxOff = null;
        private Brush _backBrush;        
        private int _iDataCurrentValue = 0;
        /// <summary>
        /// The value stays in the range [_iDataMinValue, _iDataMaxValue], both ends inclusive;
        /// every setter and ChangeCurentValue clamp or reject input to keep it there.
        /// </summary>
        private int _iDataMaxValue = 1;
        private int _iDataMinValue = 0;        
        private int _iDataSmallStep = 1;
        private int _iDataLargeStep = 10;
        private eDataStepMode _enmDataStepMode = eDataStepMode.Fine;
        private bool _bEnableDataStepModeSwitching = false;
        private readonly Timer _timer;
        private readonly InvalidateControlHandler _theInvalidateHandler;        
        private int _iTimerInterval = 300;
        private string _sUnits = "";
        // Acceleration attributes
        private bool _CounterTickAccelerationEnable = false;
        private int _CounterTickAccelerationThreshold = 4;
        private int _CounterTickAccelerationFactor = 2; // linear factor increase / / non-linear multiplier increase
        /// <summary>
        /// Counts the timer ticks since the last factor increase; it is compared against
        /// _CounterTickAccelerationThreshold.
        /// </summary>
        private int _CounterTickAcceleration = 0; // current state
        private int _CounterOffsetFactor = 1; // current acceleration factor
        private bool _CounterTickAccelerationNoLinear = false;
        private int _CounterTickAccelerationMax = 255; // maximal factor


        public BRAVOZACounterLargeButton()
        {
            // The timer is created stopped (due time Infinite); OnMouseDown starts it and passes
            // the control itself as the callback state.
            _timer = new Timer(TimerProc, this, Timeout.Infinite, _iTimerInterval);
            _theInvalidateHandler = new InvalidateControlHandler(Invalidate);

            _brushCaptionWhite = new SolidBrush(Color.White);
            _ftCaption = new Font(FontFamily.GenericSansSerif, 10);

            _backBrush = new SolidBrush(base.BackColor);
            _imgButtonDisabled = LoadBitmap("VelmeTro.QVGACompactGUI.Res.CounterLargeButton_disabled.bmp");
            _imgButtonStandard = LoadBitmap("VelmeTro.QVGACompactGUI.Res.CounterLargeButton_standard.bmp");
            _imgButtonSelectedL = LoadBitmap("VelmeTro.QVGACompactGUI.Res.CounterLargeButton_selectedL.bmp");
            _imgButtonSelectedR = LoadBitmap("VelmeTro.QVGACompactGUI.Res.CounterLargeButton_selectedR.bmp");
            image = _imgButtonStandard;

            if (image != null)
            {
                Size = new Size(image.Width, image.Height);

                // Because Size was just set to the image size, both offsets come out as 0 when
                // that size is accepted as given, so the face fills the control.
                int x = (Width - image.Width) / 2;
                int y = (Height - image.Height) / 2;
                _imgRect = new Rectangle(x, y, image.Width, image.Height);

                _imageAttr = new ImageAttributes();
                // Pixels of the key color are skipped when drawing, for both the face and the user
                // icon, which makes them transparent.
                _imageAttr.SetColorKey(BackgroundImageColor(image), BackgroundImageColor(image));
            }
        }

        private Bitmap LoadBitmap(string name)
        {
            Assembly asm = Assembly.GetExecutingAssembly();
            return new Bitmap(asm.GetManifestResourceStream(name));
        }

        /// <summary>
        /// Classifies a point by testing the left edge before the right edge. For a control 120
        /// pixels wide, X from 0 to 33 gives -1, X from 88 to 120 gives 1, X from 34 to 87 gives 0,
        /// and any point outside the client rectangle gives 2.
        /// </summary>
        private int GetSelectedAreaID(MouseEventArgs e)
        {
            if (e.Y < (ClientRectangle.Top))
                return 2;
            if (e.Y > (ClientRectangle.Bottom))
                return 2;
            if (e.X < (ClientRectangle.Left))
                return 2;
            if (e.X <= (ClientRectangle.Left + _iSelectorWidth))
                return -1;
            if (e.X > (ClientRectangle.Right))
                return 2;
            if (e.X > (ClientRectangle.Right - _iSelectorWidth))
                return 1;
            return 0;
        }

        /// <summary>
        /// The sign comes from the area and the size comes from the step mode. With the default
        /// steps, area -1 in Coarse mode gives -10, area 1 in Fine mode gives 1, and area 0 gives
        /// 0.
        /// </summary>
        private int CalculateOffset(int iSelectedAreaID)
        {
            if (iSelectedAreaID > 0)
            {
                if (_enmDataStepMode == eDataStepMode.Fine)
                    return _iDataSmallStep;
                else
                    return _iDataLargeStep;
            }                

            if (iSelectedAreaID < 0)
            {
                if (_enmDataStepMode == eDataStepMode.Fine)
                    return -_iDataSmallStep;
                else
                    return -_iDataLargeStep;
            }
            
            return 0;
        }

        /// <summary>
        /// Applies the offset, multiplied by the acceleration factor when acceleration is enabled,
        /// and clamps the result to the range. For example, with value 95, maximum 100 and an
        /// offset of 10, the value becomes 100. The increase or decrease event is raised even when
        /// clamping leaves the value unchanged; an offset of 0 changes nothing and raises no event.
        /// </summary>
        private void ChangeCurentValue(int iOffset)
        {
            if (_CounterTickAccelerationEnable) iOffset = iOffset * _CounterOffsetFactor;
            if (iOffset > 0)
            {
                if (_iDataCurrentValue + iOffset <= _iDataMaxValue)
                   _iDataCurrentValue += iOffset;
                else
                   _iDataCurrentValue = _iDataMaxValue;
                
                if (DataValueIncreased != null)
                    DataValueIncreased(this, null);
            }
            else if (iOffset < 0)
            {
                if (_iDataCurrentValue + iOffset >= _iDataMinValue)
                   _iDataCurrentValue += iOffset;
                else
                   _iDataCurrentValue = _iDataMinValue;

                if (DataValueDecreased != null)
                    DataValueDecreased(this, null);
            }            
        }

        /// <summary>
        /// Only raises OnDataStepModeChanged with the opposite mode, and does so only while
        /// switching is enabled; _enmDataStepMode is left as it is.
        /// </summary>
        private void ToggleDataStepMode()
        {
            if (_bEnableDataStepModeSwitching == true)
            {
                eDataStepMode enmMode;

                if (_enmDataStepMode == eDataStepMode.Fine)
                    enmMode = eDataStepMode.Coarse;
                else
                    enmMode = eDataStepMode.Fine;

                if (OnDataStepModeChanged != null)
                    OnDataStepModeChanged(enmMode);                
            }
        }
        
        /// <summary>
        /// Returns the fixed color 255,0,255 whatever image is passed in.
        /// </summary>
        private Color BackgroundImageColor(Image image)
        {
            return Color.FromArgb(255, 0, 255);
        }

        /// <summary>
        /// Runs on a thread-pool thread. Every read of control state and every event or repaint
        /// goes through Invoke, which blocks this thread until the UI thread has run the delegate.
        /// </summary>
        private void TimerProc(object state)
        {
            BRAVOZACounterLargeButton btn = (BRAVOZACounterLargeButton)state;
            int currArea = _iSelectedAreaID;
            bool enab = false;
            bool visi = false;

            // Converts the screen pointer position to client coordinates and classifies it the
            // same way as a mouse press.
            Invoke(new ThreadStart(() =>
            {
                Point pt = Control.MousePosition;
                pt = new Point(pt.X, Control.MousePosition.Y);
                pt = PointToClient(pt);
                currArea = GetSelectedAreaID(new MouseEventArgs(Control.MouseButtons, 1, pt.X, pt.Y, 0));
                enab = Enabled;
                visi = Visible;
            }));

            // Stops repeating when the pointer has moved to another area, is not over a side
            // strip, or the control is disabled or hidden. A middle press therefore starts the
            // timer, and its first tick stops it again.
            if (_iSelectedAreaID != currArea
                || (((currArea != -1) && (currArea != 1)) || !enab || !visi))
            {
                _timer.Change(Timeout.Infinite, _iTimerInterval);
                _iSelectedAreaID = 0;
                _CounterOffsetFactor = 1;                
                // end acceleration indication
                Invoke(new ThreadStart(() =>
                {
                    if (OnAccelerationFactorChanged != null)
                        OnAccelerationFactorChanged(_CounterOffsetFactor);
                }));

                _CounterTickAcceleration = 0;
            }
            else
            {
                // Past the stop test, the area equals the current one and is -1 or 1, so a step is
                // always taken here.
                if (_iSelectedAreaID != 0)
                {
                    // data step and count new value
                    int iDataStep = btn.CalculateOffset(_iSelectedAreaID);
                    // acceleration machine
                    if (_CounterTickAccelerationEnable == true)
                    {
                        // The factor grows once every threshold + 1 ticks. With threshold 4 and
                        // increase 2 in linear mode, ticks 1 to 4 raise the counter to 4, and tick
                        // 5 resets it and lifts the factor from 1 to 3. Because the bump happens
                        // before ChangeCurentValue runs, tick 5 already steps three times as far.
                        if (_CounterTickAcceleration == _CounterTickAccelerationThreshold)
                        {
                            _CounterTickAcceleration = 0;
                            if (_CounterTickAccelerationNoLinear == false)
                                _CounterOffsetFactor += _CounterTickAccelerationFactor; // linear
                            else
                                _CounterOffsetFactor *= _CounterTickAccelerationFactor; // non-linear
                            // In non-linear mode with increase 2, the factor runs 2, 4, 8 and so
                            // on; the step from 128 would reach 256, so the cap sets it to the
                            // maximum of 255.
                            if (_CounterOffsetFactor > _CounterTickAccelerationMax)
                                _CounterOffsetFactor = _CounterTickAccelerationMax;
                            // invoke acceleration indication
                            Invoke(new ThreadStart(() =>
                            {
                                if (OnAccelerationFactorChanged != null)
                                    OnAccelerationFactorChanged(_CounterOffsetFactor);
                            }));
                        }
                        else
                            _CounterTickAcceleration++;
                    }

                    // The value change and the repaint are both marshalled to the UI thread.
                    btn.Invoke(new ThreadStart(() => btn.ChangeCurentValue(iDataStep)));
                    btn.Invoke(btn._theInvalidateHandler);
                }
            }
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (image == null)
                return;
            
            // The buffer is created once, at the client size of the first paint; OnResize keeps
            // the control at the image size so that this size stays valid.
            if (_bmpOffscreen == null)
            {
                _bmpOffscreen = new Bitmap(ClientSize.Width, ClientSize.Height);
                _gxOff = Graphics.FromImage(_bmpOffscreen);
            }

            // Clears the buffer first because OnPaintBackground does nothing and the reused bitmap
            // still holds the previous frame.
            _gxOff.FillRectangle(_backBrush, ClientRectangle);
            // A disabled control always shows the disabled face. Otherwise the face follows the
            // pressed area, and area 2 keeps whichever face was chosen last.
            if(Enabled==false)
                image = _imgButtonDisabled;
            else if((_iSelectedAreaID == -1)&&(_imgButtonSelectedL!=null))
                image = _imgButtonSelectedL;
            else if ((_iSelectedAreaID == 1)&&(_imgButtonSelectedR!=null))
                image = _imgButtonSelectedR;
            else if ((_iSelectedAreaID == 0)&&(_imgButtonStandard!=null))
                image = _imgButtonStandard;
            
            _gxOff.DrawImage(image, _imgRect,
                0, 0, image.Width, image.Height,
                GraphicsUnit.Pixel, _imageAttr);

            // An index of -1 or past the end of the list skips the icon without an error.
            if(_iImageIndex>-1 && _iImageIndex<_imgList.Images.Count)
            {
                Image img=_imgList.Images[_iImageIndex];
                // Places the icon 4 pixels from the top and 2 pixels left of the right strip; with
                // a width of 120 and a 16-pixel icon, it is drawn at X 69.
                Rectangle imgRect = new Rectangle(Width-(_iSelectorWidth+img.Width+2), 4, img.Width, img.Height);
                _gxOff.DrawImage(img, imgRect,
                    0, 0, img.Width, img.Height,
                    GraphicsUnit.Pixel, _imageAttr);
            }

            string s;

            // With value 42 and units "mm" the caption is "42 mm"; overlay text, when set,
            // replaces the number but still gets the units appended.
            if (_sDisplayValue != "")
            {
                if(_sUnits!="")
                    s=_sDisplayValue+" "+_sUnits;
                else
                    s=_sDisplayValue;
            }
            else
            {
                if(_sUnits!="")
                    s=_iDataCurrentValue+" "+_sUnits;
                else
                    s=_iDataCurrentValue.ToString();
            }

            SizeF size = _gxOff.MeasureString(s, _ftCaption);

            // Centers the caption within the face rectangle; this assumes the face starts at the
            // control's origin.
            float tx = (_imgRect.Width - size.Width) / 2;
            float ty = (_imgRect.Height - size.Height) / 2;
            _gxOff.DrawString(s, _ftCaption, _brushCaptionWhite, tx, ty);

            // Copying the finished frame in one draw call keeps partly drawn frames off the
            // screen.
            e.Graphics.DrawImage(_bmpOffscreen, 0, 0);
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // Keep it to avoid flickering.
        }
        
        /// <summary>
        /// Ignores the requested size and snaps back to the current face image size, so designers
        /// and layout code cannot stretch the control.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            if (image != null)
                Size = image.Size;
        }

        /// <summary>
        /// A side strip steps once right away and the middle requests a mode switch; either way,
        /// repeating starts only after a full _iTimerInterval, so a short tap gives exactly one
        /// step.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            _iSelectedAreaID = GetSelectedAreaID(e);
            if (_iSelectedAreaID != 0)
            {
                int iDataStep = CalculateOffset(_iSelectedAreaID);
                ChangeCurentValue(iDataStep);
            }
            else
                ToggleDataStepMode();

            Invalidate();
            _timer.Change(_iTimerInterval, _iTimerInterval);
            base.OnMouseDown(e);
        }

        /// <summary>
        /// Stops the timer and resets the factor to 1, raising OnAccelerationFactorChanged on every
        /// release even when no acceleration took place.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            _timer.Change(Timeout.Infinite, _iTimerInterval);
            _iSelectedAreaID = 0;
            _CounterOffsetFactor = 1;          
            
            if (OnAccelerationFactorChanged != null)
                   OnAccelerationFactorChanged(_CounterOffsetFactor);

            _CounterTickAcceleration = 0;
            Invalidate();
            base.OnMouseUp(e);
        }

        public string DisplayOverlayText
        {
            get { return _sDisplayValue; }
            set { _sDisplayValue = value; }
        }

        /// <summary>
        /// Values outside [min, max] are ignored without notice; an accepted value repaints but
        /// raises neither the increase nor the decrease event.
        /// </summary>
        public int DataValue
        {
            get { return _iDataCurrentValue; }
            set 
            {
                if (value >= _iDataMinValue && value < _iDataMaxValue+1)
                {
                    _iDataCurrentValue = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// A maximum that is not above the current minimum is ignored; a new maximum below the
        /// current value pulls the value down to it.
        /// </summary>
        public int DataMax
        {
            get { return _iDataMaxValue; }
            set 
            {
                if (value > _iDataMinValue)
                {
                    _iDataMaxValue = value;
                    if (_iDataCurrentValue > value)
                        _iDataCurrentValue = value;
                }
            }
        }

        /// <summary>
        /// A minimum that is not below the current maximum is ignored; a new minimum above the
        /// current value raises the value to it.
        /// </summary>
        public int DataMin
        {
            get { return _iDataMinValue; }
            set 
            {
                if (value < _iDataMaxValue)
                {
                    _iDataMinValue = value;
                    if (_iDataCurrentValue < value)
                        _iDataCurrentValue = value;
                }
            }
        }

        // Acceleration factor getter
        public int CurrentAccelerationFactor
        {
            get { return _CounterOffsetFactor; }
        }

        [DefaultValueAttribute(4)]
        public int CounterTickAccelerationThreshold
        {
            get { return _CounterTickAccelerationThreshold; }
            set { _CounterTickAccelerationThreshold = value; }
        }

        /// <summary>
        /// Used as the amount added to the factor in linear mode, or the multiplier in non-linear
        /// mode.
        /// </summary>
        [DefaultValueAttribute(2)]
        public int CounterTickAccelerationIncrease
        {
            get { return _CounterTickAccelerationFactor; }
            set { _CounterTickAccelerationFactor = value; }
        }

        [DefaultValueAttribute(false)]
        public bool CounterTickAccelerationEnable
        {
            get { return _CounterTickAccelerationEnable; }
            set { _CounterTickAccelerationEnable = value; }
        }

        [DefaultValueAttribute(false)]
        public bool CounterTickAccelerationNoLinear
        {
            get { return _CounterTickAccelerationNoLinear; }
            set { _CounterTickAccelerationNoLinear = value; }
        }

        [DefaultValueAttribute(255)]
        public int CounterTickAccelerationMax
        {
            get { return _CounterTickAccelerationMax; }
            set { _CounterTickAccelerationMax = value; }
        }

        /// <summary>
        /// The small step must stay below the large step. To move from the defaults 1 and 10 to 20
        /// and 50, set DataLargeStep first, because setting 20 here while the large step is still
        /// 10 is ignored.
        /// </summary>
        public int DataSmallStep
        {
            get { return _iDataSmallStep; }
            set 
            {
                if (value < _iDataLargeStep)
                    _iDataSmallStep = value;
            }
        }

        public int DataLargeStep
        {
            get { return _iDataLargeStep; }
            set 
            {
                if (value > _iDataSmallStep)
                    _iDataLargeStep = value;
            }
        }

        /// <summary>
        /// Accepts any mode even while switching is disabled, and repaints.
        /// </summary>
        public eDataStepMode DataStepMode
        {
            get { return _enmDataStepMode; }
            set 
            {
                _enmDataStepMode = value;
                Invalidate();
            }
        }    

        public bool EnableDataStepModeSwitching
        {
            get { return _bEnableDataStepModeSwitching; }
            set 
            {
                // Disabling switching forces Fine mode and raises OnDataStepModeChanged, even when
                // the mode was already Fine.
                if (value == false)
                {
                    _enmDataStepMode = eDataStepMode.Fine;
                    if (OnDataStepModeChanged != null)
                        OnDataStepModeChanged(_enmDataStepMode);       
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
                // Replaces the brush used to clear the offscreen buffer, disposing the old one;
                // the new color appears at the next paint.
                if (_backBrush != null)
                    _backBrush.Dispose();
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
                // The control disposes the previous list when a new one is assigned, so the caller
                // should not keep using the old list.
                if (_imgList != null)
                    _imgList.Dispose();

                _imgList = value;
            }
        }

        public int UserImageIndex
        {
            get { return _iImageIndex; }
            set { _iImageIndex = value; }
        }

        /// <summary>
        /// The interval is read only when a press starts the timer, so a change takes effect at the
        /// next press.
        /// </summary>
        public int TimerInterval
        {
            get { return _iTimerInterval; }
            set { _iTimerInterval = value; }
        }

        public string Units
        {
            get { return _sUnits; }
            set { _sUnits = value; }
        }
    }
}
