/*
 * A vertical slider control that draws itself into an offscreen bitmap: a top button, a bottom
 * button, a middle track with a movable knob, and a coloured bar whose colour comes from a
 * wavelength, plus a percent label and a wavelength label. A value is set by pressing the top or
 * bottom buttons, by clicking the track (page step or jump-to-point, per SliderScrollMode), or by
 * dragging the knob. Each value set this way goes through SetSliderValue, which raises
 * SliderValueChanged with LEDModuleNumber. Holding a button starts a thread-pool timer that
 * repeats the step and speeds it up after four ticks. Layout lives in one rectangle array built by
 * CalcButtonRectList from the button image sizes and control height; drawing, hit testing and
 * value mapping all read it, so it must be rebuilt on resize.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;
using VelmeTro.QVGACompactGUI;

namespace VelmeTro.WinCE.QVGACompactGUI
{
    /// <summary>
    /// Paint, mouse and timer code share the fields below; the timer callback marshals its work
    /// back onto the UI thread through Invoke, apart from its step-size bookkeeping.
    /// </summary>
    public class BRAVOZAVerticalSlider : UIControl
    {
        #region attributes
        // Events
        public event CGUILEDControlChanged SliderValueChanged;

        // the height of the buttom  và top rectangle
        static private int _wavelengthColorRectangleSpace = 36;

        // flags
        private bool _bPushedTop;
        /// <summary>
        /// Set by OnMouseDown when the press lands on a button, cleared by OnMouseUp; the top and
        /// bottom draw methods use them to pick the selected image.
        /// </summary>
        private bool _bPushedBottom;

        private SolidBrush _brushCaptionStandard;
        private SolidBrush _brushCaptionDisabled;
        private Font _ftCaptionWavelength;
        private Font _ftCaptionValueText;
        private SolidBrush _backBrush;
        private SolidBrush _BrushMiddleBackColor;
        private SolidBrush _BrushWavelengthColor;
        private SolidBrush _BrushWavelengthDeactiveColor;
        private SolidBrush _brushBlack;

        private Rectangle _recSlider;
        /// <summary>
        /// Serves two roles: a non-null value (set in the constructor) is the check that images are
        /// loaded before painting or relayout, and each draw method also stores here the bitmap it
        /// is about to draw.
        /// </summary>
        private object _image;

        // images
        private Bitmap _imgButtonStandard_Bottom;
        private Bitmap _imgButtonStandard_Top;
        private Bitmap _imgSliderButtomStandard;
        // selected images
        private Bitmap _imgButtonSelected_Bottom;
        private Bitmap _imgButtonDisabled_Bottom;
        private Bitmap _imgButtonSelected_Top;
        private Bitmap _imgButtonDisabled_Top;
        private Bitmap _imgSliderButtonDisabled;

        /// <summary>
        /// Created only when images loaded; every DrawImage call passes it so the colour key
        /// applies to all bitmaps.
        /// </summary>
        private ImageAttributes _imageAttr;

        // The offscreen graphics objects.
        private Image _offscreenBitmap;
        /// <summary>
        /// Created from _offscreenBitmap on the first paint after the bitmap is null; RecalcLayout
        /// disposes both so they are rebuilt at the new client size.
        /// </summary>
        private Graphics _gxOff;

        // the button rectangle list
        // array ordering 
        // 0 = up button
        // 1 = middle rectangle
        // 2 = bottom button
        private Rectangle[] _toolbarButtonsRects;

        // pens
        private Pen _PenBlack;
        private Pen _darkGreyPen;

        // the slider value of the progressbar
        public int _SliderValue;


        // enable the slider movement 
        private bool _isSlideActivated;

        // flag for enable the complete slider
        private bool _bEnabled;
        /// <summary>
        /// When true, OnMouseDown accepts input even while Enabled is false; Activated must still
        /// be true.
        /// </summary>
        private bool _bEnableDeactivatedValueSet;

        // flag for the LEDs included in the LM module
        private bool _bActivated;

        /// <summary>
        /// Per-control switch, checked after the shared UIControl._DisableMouseEvents counter.
        /// </summary>
        private bool _DisableThisMouseEvents;
        private bool _allowAllOff;

        // the toolbar image list
        // is set by the control attribute ToolbarStrip
        private ImageList _ToolbarItemImageList;
        private int _wavelenghtColorRectangleWidth;
        /// <summary>
        /// Dead zone at the top and bottom of the middle track (35 pixels with the default space of
        /// 36); the scale, touch mapping and knob position all subtract it twice from the track
        /// height.
        /// </summary>
        private int _spacePercentline;
        // Variables für die Texte links neben dem Wavelength Fader
        private String _sliderValueText;
        private int _xoffsetSliderValueText;
        private int _yoffsetSliderValueText;
        private int _xoffsetWavelengthText;
        private int _yoffsetWavelenghtText;

        private int _wavelength;
        private String _sWavelength;
        private Point _startPointPercentLine;
        private Point _endPointPercventLine;
        private int _xoffsetPercentLinestart;
        private int _xoffsetPercentLineend;

        /// <summary>
        /// 0 = top button, 2 = bottom button, -1 = none; TimerProc compares it with the area under
        /// the pointer and sets it to -1 when it stops the timer.
        /// </summary>
        private int _SelectedButtonIndex = 0;
        private int _SliderValueMax;
        private int _SliderValueMin;

        /// <summary>
        /// Counts timer ticks while a button is held; at 4 the step size switches to 4. Both are
        /// reset by OnMouseUp.
        /// </summary>
        private int _SliderTickAcceleration = 0;
        private int _SliderValueStepSize = 1;
        /// <summary>
        /// Created disabled; OnMouseDown starts it with _iTimerInterval as due time and period,
        /// OnMouseUp and TimerProc stop it with a due time of -1.
        /// </summary>
        private System.Threading.Timer _timer;
        private int _iTimerInterval = 250;

        public delegate void InvalidateControlHandler();

        /// <summary>
        /// Bound to Invalidate so TimerProc can request a repaint through Invoke on the UI thread.
        /// </summary>
        private InvalidateControlHandler _theInvalidateHandler;
        /// <summary>
        /// Press position of a knob grab; OnMouseMove measures the first drag against its Y.
        /// </summary>
        private MouseEventArgs _sliderOldPos;
        /// <summary>
        /// False only between a drag move and the next paint; OnPaint then clears just a strip
        /// beside the track and skips redrawing the top and bottom buttons.
        /// </summary>
        private bool _drawComplete = true;
        private ScrollMode _SliderScrollMode;
        private int _SliderValueStepSizePage;
        /// <summary>
        /// Cleared only once OnPaint replaces the zero-coloured wavelength brush with the
        /// wavelength-derived colour.
        /// </summary>
        private bool _firstpaint = true;
        private int _LEDModuleNumber;

        /// <summary>
        /// True right after a knob grab so the first move needs more than 2 pixels of vertical
        /// travel; afterwards every move updates.
        /// </summary>
        private bool _FirstMouseMove = false;

        private IContainer components;
        #endregion

        public BRAVOZAVerticalSlider()
        {
            _BrushMiddleBackColor = new SolidBrush(CurrentStyleAssemblyName.CurrentColorScheme);
            // ARGB 0 marks "no colour chosen yet"; the first paint replaces it with
            // SetWavelengthColor(_wavelength) unless SliderColor has set a non-zero colour first.
            _BrushWavelengthColor = new SolidBrush(Color.FromArgb(0));
            if (CurrentStyleAssemblyName.IsNewStyle)
                _BrushWavelengthDeactiveColor = new SolidBrush(Color.FromArgb(216, 216, 216));
            else
                _BrushWavelengthDeactiveColor = new SolidBrush(Color.FromArgb(177, 178, 179));
            _brushBlack = new SolidBrush(Color.Black);
            _PenBlack = new Pen(Color.Black);
            _darkGreyPen = new Pen(Color.FromArgb(100, 102, 103), 3);

            _ToolbarItemImageList = new ImageList();
            _wavelenghtColorRectangleWidth = 8;
            // With the space of 36 this gives 35.
            _spacePercentline = _wavelengthColorRectangleSpace - 1;
            _xoffsetSliderValueText = 15;
            _xoffsetWavelengthText = 3;
            _wavelength = 500;
            _xoffsetPercentLinestart = CurrentStyleAssemblyName.IsNewStyle ? 3 : 7;
            _xoffsetPercentLineend = CurrentStyleAssemblyName.IsNewStyle ? 4 : 12;

            _SliderValue = 50;
            _SliderValueMax = 100;
            _SliderValueStepSize = 1;

            // Due time -1 keeps the timer from firing until a press starts it.
            _timer = new System.Threading.Timer(new TimerCallback(TimerProc), this, -1, _iTimerInterval);

            // Held in a field so TimerProc can pass the same delegate to Invoke on each tick.
            _theInvalidateHandler = new InvalidateControlHandler(Invalidate);


            // set all flags false
            _bPushedTop = false;

            // set brushes & fonts
            _brushCaptionStandard = new SolidBrush(Color.Black);
            _brushCaptionDisabled = new SolidBrush(CurrentStyleAssemblyName.CurrentColorScheme);
            _ftCaptionWavelength = new Font(FontFamily.GenericSansSerif, 12f, FontStyle.Regular);
            _ftCaptionValueText = new Font(FontFamily.GenericSansSerif, 12f, FontStyle.Regular);

            // set background
            Assembly myAssembly = Assembly.GetExecutingAssembly();

            // Replaced by the BackColor setter; OnPaint fills the offscreen image with it.
            _backBrush = new SolidBrush(this.BackColor);
            _recSlider = new Rectangle(0, 0, 100, 65);

            // loads the images
            _image = _imgButtonStandard_Top = new Bitmap(myAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".SliderTop_standard.png"));
            // Each image is read from an embedded resource whose name is prefixed with
            // CurrentStyleAssemblyName.CurrentAssemblyName, so the active style decides which
            // image set is loaded.
            _imgButtonStandard_Bottom = new Bitmap(myAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".SliderBottom_standard.png"));
            _imgSliderButtomStandard = new Bitmap(myAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".SliderButton_standard2.png"));
            _imgSliderButtonDisabled = new Bitmap(myAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".SliderButton_disabled2.png"));

            _imgButtonDisabled_Bottom = new Bitmap(myAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".SliderBottom_disabled.png"));
            _imgButtonDisabled_Top = new Bitmap(myAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".SliderTop_disabled.png"));

            _imgButtonSelected_Bottom = new Bitmap(myAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".SliderBottom_selected.png"));
            _imgButtonSelected_Top = new Bitmap(myAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".SliderTop_selected.png"));


            // set image attributes
            if (_image != null)
            {
                _imageAttr = new ImageAttributes();
                // Pixels of exactly RGB 255,0,255 in the button and knob bitmaps are drawn as
                // transparent.
                _imageAttr.SetColorKey(Color.FromArgb(255, 0, 255), Color.FromArgb(255, 0, 255));
            }

            // Needs the top and bottom images loaded, as the layout is derived from their sizes
            // and the current Height; OnResize repeats it.
            CalcButtonRectList();
        }

        /// <summary>
        /// Paints nothing until images are loaded. Builds the whole picture in _offscreenBitmap and
        /// copies it to the screen in one DrawImage, then resets _drawComplete so the next ordinary
        /// paint is a full one.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (_image != null)
            {
                // The bitmap is sized to the client area at creation; a resize disposes it via
                // RecalcLayout so a new one is made here.
                if (_offscreenBitmap == null)
                {
                    // create the bitmap for offscreen drawings.
                    _offscreenBitmap = new Bitmap(this.ClientSize.Width, this.ClientSize.Height);
                    _gxOff = Graphics.FromImage(_offscreenBitmap);
                }
                // A full paint clears the entire offscreen image; after a drag only the track,
                // scale, colour bar and knob are redrawn over their old pixels.
                if (_drawComplete)
                {
                    // empty the Image for offscreen drawings.
                    _gxOff.FillRectangle(_backBrush, this.ClientRectangle);
                }
                else
                {
                    // Clears the 2-pixel column right of the middle track, which the full clear
                    // would otherwise have covered.
                    _gxOff.FillRectangle(_backBrush, _toolbarButtonsRects[1].Right, _toolbarButtonsRects[1].Top, 2, _toolbarButtonsRects[1].Height);
                }
                if (_firstpaint == true)
                {
                    // Only the marker colour ARGB 0 is replaced; a colour set through SliderColor
                    // before the first paint is kept.
                    if (_BrushWavelengthColor.Color.ToArgb() == 0)
                    {
                        _BrushWavelengthColor = new SolidBrush(SetWavelengthColor(_wavelength));
                        _firstpaint = false;
                    }
                }
                // draw the toolbar buttons
                DrawButtons(_drawComplete);

                // start painting again
                _drawComplete = true;

                // add the Value and Wavelengthtext
                DrawTextSliderValue();
                DrawTextWavelength();

                // draw the offscreen image to the visible window.
                e.Graphics.DrawImage(_offscreenBitmap, 0, 0);
            }
        }

        /// <summary>
        /// Left empty so no background erase happens before OnPaint covers the control with the
        /// offscreen image.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // spielt hier keine Rolle
            // da OnPaint überschreibt
        }

        #region methods for all attributs

        public int LEDModuleNumber
        {
            set
            {
                _LEDModuleNumber = value;
            }
            get
            {
                return _LEDModuleNumber;
            }
        }

        public ScrollMode SliderScrollMode
        {
            set
            {
                _SliderScrollMode = value;
            }
            get
            {
                return _SliderScrollMode;
            }
        }

        public int SliderValueStepSizePage
        {
            set
            {
                _SliderValueStepSizePage = value;
            }
            get
            {
                return _SliderValueStepSizePage;
            }
        }

        /// <summary>
        /// Read when OnMouseDown starts the timer, so a change applies from the next press.
        /// </summary>
        public int TimerInterval
        {
            set
            {
                _iTimerInterval = value;
            }
            get
            {
                return _iTimerInterval;
            }
        }

        /// <summary>
        /// Controls which images are drawn (standard/selected or disabled) and, with
        /// EnableDeactivatedValueSet, whether presses are accepted; the setter repaints.
        /// </summary>
        public bool Enabled
        {
            set
            {
                _bEnabled = value;
                this.Invalidate();
            }
            get
            {
                return _bEnabled;
            }
        }

        /// <summary>
        /// Lets a disabled slider still take input; setter repaints.
        /// </summary>
        public bool EnableDeactivatedValueSet
        {
            set
            {
                _bEnableDeactivatedValueSet = value;
                this.Invalidate();
            }
            get
            {
                return _bEnableDeactivatedValueSet;
            }
        }

        /// <summary>
        /// Presses are ignored while false, and the colour bar uses the deactivated grey instead of
        /// the wavelength colour.
        /// </summary>
        public bool Activated
        {
            set
            {
                _bActivated = value;
                this.Invalidate();
            }
            get
            {
                return _bActivated;
            }
        }

        /// <summary>
        /// Upper clamp for relative steps and the divisor for percent, knob position and touch
        /// mapping; 0 makes the percent label show -1.
        /// </summary>
        public int SliderValueMax
        {
            set
            {
                _SliderValueMax = value;
            }
            get
            {
                return _SliderValueMax;
            }
        }

        /// <summary>
        /// Lower clamp for relative steps and the value used when the bottom dead zone is touched.
        /// </summary>
        public int SliderValueMin
        {
            set
            {
                _SliderValueMin = value;
            }
            get
            {
                return _SliderValueMin;
            }
        }

        /// <summary>
        /// OnMouseUp resets it to 1 and TimerProc raises it to 4, so a value set here lasts only
        /// until the next release.
        /// </summary>
        public int SliderValueStepSize
        {
            set
            {
                _SliderValueStepSize = value;
            }
            get
            {
                return _SliderValueStepSize;
            }
        }

        /// <summary>
        /// Write-only; OnMouseDown returns at once while it is true.
        /// </summary>
        public bool DisableMouseEvents
        {
            set
            {
                _DisableThisMouseEvents = value;
            }
        }

        public bool AllowAllOff
        {
            set
            {
                _allowAllOff = value;
            }
            get
            {
                return _allowAllOff;
            }
        }

        /// <summary>
        /// get or set the background color
        /// </summary>
        public override Color BackColor
        {
            set
            {
                base.BackColor = value;

                if (_backBrush != null)
                    _backBrush.Dispose();

                // The old brush is disposed because OnPaint uses only _backBrush to clear.
                _backBrush = new SolidBrush(value);
            }
            get
            {
                return base.BackColor;
            }
        }

        /// <summary>
        /// Replaces the wavelength-derived colour of the bar and repaints; the getter returns the
        /// current brush colour.
        /// </summary>
        public Color SliderColor
        {
            set
            {
                if (_BrushWavelengthColor != null)
                    _BrushWavelengthColor.Dispose();

                _BrushWavelengthColor = new SolidBrush(value);

                this.Invalidate();
            }
            get
            {
                return _BrushWavelengthColor.Color;
            }
        }

        /// <summary>
        /// Only drawn in new style, and no repaint is requested here.
        /// </summary>
        public Color MiddleBackColor
        {
            set
            {
                if (_BrushMiddleBackColor != null)
                    _BrushMiddleBackColor.Dispose();

                _BrushMiddleBackColor = new SolidBrush(value);

            }
            get
            {
                return _BrushMiddleBackColor.Color;
            }
        }

        /// <summary>
        /// The label shows the new value on the next paint, but the bar colour is derived from it
        /// only on the first paint, and only while the brush still has ARGB 0.
        /// </summary>
        public int WaveLength
        {
            set
            {
                _wavelength = value;
            }
            get
            {
                return _wavelength;
            }
        }

        /// <summary>
        /// Sets the value without clamping to the min/max range and without raising
        /// SliderValueChanged, then repaints.
        /// </summary>
        public int Current
        {
            set
            {
                _SliderValue = value;
                this.Invalidate();
            }
            get
            {
                return _SliderValue;
            }
        }

        #endregion

        #region Control methods

        /// <summary>
        /// Draw order matters: buttons and track first, then scale lines (old style only), colour
        /// bar and knob on top. With drawComplet false the buttons are skipped and the previous
        /// pixels are kept.
        /// </summary>
        private void DrawButtons(bool drawComplet)
        {
            if (drawComplet)
            {
                // draw the top button
                DrawTopButton();
                // draw the bottom button
                DrawBottomButton();
            }
            // draw the middle rectancle
            DrawMiddleRectangle();
            // DrawPercentLines
            if (!CurrentStyleAssemblyName.IsNewStyle)
                DrawPercentLines();
            // draw the wavelenghtcolor rectangle
            DrawWavelengthColorRectangle();
            // draw the slider button
            DrawSlider();
        }

        /// <summary>
        /// Draws the value as a whole percent followed by "%" at (15, just under the top button).
        /// </summary>
        private void DrawTextSliderValue()
        {
            _sliderValueText = this.ConvertValueToPercent().ToString();
            if (_sliderValueText.Length == 0)
                return;
            _sliderValueText += "%";
            _gxOff.DrawString(_sliderValueText, _ftCaptionValueText, _brushCaptionStandard, _xoffsetSliderValueText, _yoffsetSliderValueText);
        }

        /// <summary>
        /// Draws the wavelength followed by "nm" at x 13.
        /// </summary>
        private void DrawTextWavelength()
        {
            _sWavelength = _wavelength.ToString();
            if (_wavelength.ToString().Length == 0)
                return;
            _sWavelength += "nm";

            SizeF size = _gxOff.MeasureString(_sWavelength, _ftCaptionWavelength);
            // Subtracting the measured height puts the text's bottom edge on the top of the bottom
            // button.
            _gxOff.DrawString(_sWavelength, _ftCaptionWavelength, _brushCaptionStandard, _xoffsetWavelengthText + 10, _yoffsetWavelenghtText - size.Height);
        }

        /// <summary>
        /// draws the frame of the wavelenght-rectangle
        /// </summary>
        private void DrawWavelengthRectangle()
        {

            // New style only: a black outline around rectangle 5, drawn before the bar fill inside
            // it.
            Rectangle wavelengthrect = _toolbarButtonsRects[5];
            _gxOff.DrawRectangle(_PenBlack, wavelengthrect);
        }

        /// <summary>
        /// draws the coloured wavelenght-rectangle baked on the curent wavelength
        /// </summary>
        private void DrawWavelengthColorRectangle()
        {

            // Rectangle 4 is the fill area in new style; old style replaces it with a wider bar
            // computed below.
            Rectangle wavelengthrect = _toolbarButtonsRects[4];
            Assembly myAssembly = Assembly.GetExecutingAssembly();
            if (CurrentStyleAssemblyName.IsNewStyle)
                DrawWavelengthRectangle();
            else
            {
                // percent * 100 equals the scale height (track height minus both dead zones), so
                // yPos is the bottom of the scale: e.g. top image 40, track 220 gives 40 + 35 +
                // 150 = 225.
                float percent = (_toolbarButtonsRects[1].Height - _spacePercentline * 2) / (float)100;
                // Clamped to 17 pixels below the frame rectangle, the same limit the scale lines
                // use.
                int yPos = _imgButtonStandard_Top.Height + _spacePercentline + (int)(percent * 100);
                if (yPos > (_toolbarButtonsRects[5].Bottom + 17))
                    yPos = _toolbarButtonsRects[5].Bottom + 17;

                // A 20-pixel-wide frame with the 3-pixel grey pen from the scale top to yPos; the
                // fill below sits 2 pixels inside it and is 17 wide.
                _gxOff.DrawRectangle(_darkGreyPen, new Rectangle(_xoffsetPercentLineend + 1, _imgButtonStandard_Top.Height + _spacePercentline, 20, yPos - (_imgButtonStandard_Top.Height + _spacePercentline)));
                wavelengthrect = new Rectangle(_xoffsetPercentLineend + 3, _imgButtonStandard_Top.Height + _spacePercentline + 2, 17, (yPos - (_imgButtonStandard_Top.Height + _spacePercentline)) - 3);
            }
            // Activated selects the wavelength colour, otherwise the fixed grey chosen by style in
            // the constructor.
            if (_bActivated)
                _gxOff.FillRectangle(_BrushWavelengthColor, wavelengthrect);
            else
                _gxOff.FillRectangle(_BrushWavelengthDeactiveColor, wavelengthrect);
        }

        /// <summary>
        /// method to draw the slider
        /// </summary>
        private void DrawSlider()
        {
            // calc the percent per value of the complete scale
            float percent = (_toolbarButtonsRects[1].Height - (_spacePercentline * 2)) / (float)_SliderValueMax;

            // calc the midle point of slider controll
            float YPos = _toolbarButtonsRects[1].Height + _toolbarButtonsRects[0].Height - ((percent * _SliderValue) + _spacePercentline);

            // calc the midle point of slider image
            int posY = (int)(YPos - _toolbarButtonsRects[3].Height / 2);
            // Old style: the knob centre is the track bottom (top height + track height) minus the
            // dead zone minus value * percent. Example: top 40, track 220, max 100, value 50:
            // percent = 150/100 = 1.5, YPos = 260 - (75 + 35) = 150, posY = 150 - 33/2 = 134.
            float height;
            if (CurrentStyleAssemblyName.IsNewStyle)
            {
                // New style uses a 44-pixel dead zone instead; same example gives percent =
                // 132/100 = 1.32 and YPos = 260 - (66 + 44) = 150. As height is float the division
                // is floating point.
                height = 44;
                percent = (_toolbarButtonsRects[1].Height - (height * 2)) / _SliderValueMax;
                YPos = _toolbarButtonsRects[1].Height + _toolbarButtonsRects[0].Height - ((percent * _SliderValue) + height);
                posY = (int)(YPos - _toolbarButtonsRects[3].Height / 2);
                // A centre more than 16 pixels above or below the frame rectangle is pinned so the
                // knob centre sits on the frame's top or bottom edge.
                if (YPos < _toolbarButtonsRects[5].Top - 16)
                    posY = _toolbarButtonsRects[5].Top - _toolbarButtonsRects[3].Height / 2;
                if (YPos > _toolbarButtonsRects[5].Bottom + 16)
                    posY = _toolbarButtonsRects[5].Bottom - _toolbarButtonsRects[3].Height / 2;
            }
            else
            {
                // Old style pins with a 17-pixel margin and a one-pixel offset using the knob
                // height minus one.
                if (YPos < _toolbarButtonsRects[5].Top - 17)
                    posY = _toolbarButtonsRects[5].Top - (_toolbarButtonsRects[3].Height - 1) / 2 + 1;
                if (YPos > _toolbarButtonsRects[5].Bottom + 17)
                    posY = _toolbarButtonsRects[5].Bottom - (_toolbarButtonsRects[3].Height - 1) / 2 + 1;
            }

            // Moving rectangle 3 here also moves the hit area that IsSliderSelected and
            // FindSelectedRect test, so hits follow the last painted knob.
            _toolbarButtonsRects[3].Location = new Point(_toolbarButtonsRects[3].X, posY);

            // set slider setting
            Rectangle curRect = _toolbarButtonsRects[3];

            // Select the right image for status
            if (_bEnabled)
            {
                _image = _imgSliderButtomStandard;
            }
            else
            {
                _image = _imgSliderButtonDisabled;
            }
            // The source rectangle is the standard knob image size, so the disabled knob image is
            // expected to have the same size.
            _gxOff.DrawImage((Bitmap)_image, curRect,
                                0, 0, _imgSliderButtomStandard.Width, _imgSliderButtomStandard.Height,
                                GraphicsUnit.Pixel, _imageAttr);
        }

        /// <summary>
        /// method to draw the bottomm button
        /// </summary>
        private void DrawBottomButton()
        {
            // get current rect
            Rectangle curRect = _toolbarButtonsRects[2];

            // Select the right image for button type
            if (_bEnabled && _bPushedBottom)
            {
                _image = _imgButtonSelected_Bottom;
            }
            else if (!_bEnabled)
            {
                _image = _imgButtonDisabled_Bottom;
            }
            else if (_bEnabled && !_bPushedBottom)
            {
                _image = _imgButtonStandard_Bottom;
            }
            else
            {
                _image = _imgButtonStandard_Bottom;
            }

            if (_image != null)
            {
                // The source rectangle comes from the standard bottom image, so selected and
                // disabled images are expected to match its size.
                _gxOff.DrawImage((Bitmap)_image, curRect,
                                    0, 0, _imgButtonStandard_Bottom.Width, _imgButtonStandard_Bottom.Height,
                                    GraphicsUnit.Pixel, _imageAttr);
            }
        }

        /// <summary>
        /// method to draw the middle rectangle
        /// </summary>
        private void DrawMiddleRectangle()
        {
            // get current rect
            Rectangle curRect = _toolbarButtonsRects[1];

            if (CurrentStyleAssemblyName.IsNewStyle)
            {
                // New style: fill with MiddleBackColor and draw two 2-pixel rails, black when
                // enabled and grey when disabled.
                _gxOff.FillRectangle(_BrushMiddleBackColor, curRect);
                Pen p = new Pen(_bEnabled? Color.Black : Color.FromArgb(106, 106, 106));
                p.Width = 2f;
                _gxOff.DrawLine(p, curRect.Left + 4, curRect.Top, curRect.Left + 4, curRect.Bottom);
                _gxOff.DrawLine(p, curRect.Right - 2, curRect.Top, curRect.Right - 2, curRect.Bottom);
            }
            else
            {
                // Old style: fill with the panel colour, leaving the first 3 pixel columns
                // untouched.
                _gxOff.FillRectangle(new SolidBrush(CurrentStyleAssemblyName.PanelBackColor),
                    new Rectangle(curRect.Left + 3, curRect.Top, curRect.Width - 3, curRect.Height)
                );
            }
        }

        /// <summary>
        /// method to draw the top button
        /// </summary>
        private void DrawTopButton()
        {
            // get current rect
            Rectangle curRect = _toolbarButtonsRects[0];

            // Select the right image for button type
            if (_bEnabled && _bPushedTop)
            {
                _image = _imgButtonSelected_Top;
            }
            else if (!_bEnabled)
            {
                _image = _imgButtonDisabled_Top;
            }
            else if (_bEnabled && !_bPushedTop)
            {
                _image = _imgButtonStandard_Top;
            }
            else
            {
                _image = _imgButtonStandard_Top;
            }

            if (_image != null)
            {
                // Same image choice as the bottom button: selected when enabled and pushed,
                // disabled image whenever not enabled, standard otherwise.
                _gxOff.DrawImage((Bitmap)_image, curRect,
                                    0, 0, _imgButtonStandard_Top.Width, _imgButtonStandard_Top.Height,
                                    GraphicsUnit.Pixel, _imageAttr);
            }
        }

        /// <summary>
        /// draws the 10 percent lines from top to bottom
        /// </summary>
        private void DrawPercentLines()
        {
            Rectangle curRect = _toolbarButtonsRects[1];

            // adjust * 10 is a tenth of the scale height, so the loop's 11 ticks land at 0 %, 10 %
            // … 100 % of the scale.
            float adjust = (curRect.Height - (_spacePercentline * 2)) / (float)100;
            int yPos = 0;
            for (int i = 0; i <= 10; i++)
            {
                // Example: top 40, track 220: adjust = 1.5, ticks at 75, 90, … 225.
                yPos = _imgButtonStandard_Top.Height + _spacePercentline + (int)((adjust * 10) * i);
                // Clamp to 17 pixels below the frame rectangle; in the example the frame bottom is
                // 214, so the limit 231 is not reached.
                if (yPos > (_toolbarButtonsRects[5].Bottom + 17))
                    yPos = _toolbarButtonsRects[5].Bottom + 17;

                _startPointPercentLine = new Point(_xoffsetPercentLinestart, yPos);
                _endPointPercventLine = new Point(_xoffsetPercentLineend, _startPointPercentLine.Y);

                _gxOff.DrawLine(_darkGreyPen, _xoffsetPercentLinestart, _startPointPercentLine.Y, _endPointPercventLine.X, _endPointPercventLine.Y);
            }
        }

        /// <summary>
        /// Guards run in order: global mouse lock, per-control lock, enabled/deactivated-set,
        /// Activated. Then a knob hit starts dragging, a track hit applies the scroll mode, and any
        /// hit in the rectangle list may step a button and start the repeat timer.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // test if all input is disabled
            if (UIControl._DisableMouseEvents > 0)
                return;

            // disable mouse events on this controll
            if (_DisableThisMouseEvents)
                return;

            // check if control is enabled
            if (_bEnabled == false && _bEnableDeactivatedValueSet == false)
                return;

            // Unlike Enabled, there is no override flag for this check.
            if (this.Activated == false)
                return;

            // The knob is tested before the track, since the knob lies over the track and a grab
            // must not also page or jump.
            if (IsSliderSelected(e.X, e.Y))
            {
                _isSlideActivated = true;
                _FirstMouseMove = true;
                _sliderOldPos = e;
            }
            else if (IsMiddleRecSelected(e.X, e.Y))
            {
                // Page or ToTouch handling; the value changes immediately and SliderValueChanged
                // fires.
                this.SliderValueChangeScrollMode(e.X, e.Y);
            }


            // FindSelectedRect returns the first rectangle containing the point in index order, so
            // a knob or bar press inside the track reports 1; FindSelectedButton then maps it to
            // -1.
            int selectedRect = this.FindSelectedRect(e.X, e.Y);
            if (selectedRect >= 0)
            {
                // Get selected button index
                _SelectedButtonIndex = FindSelectedButton(selectedRect);

                // set the right flag
                if (_SelectedButtonIndex == 0)
                {
                    _bPushedTop = true;
                }
                else if (_SelectedButtonIndex == 2)
                {
                    _bPushedBottom = true;
                }

                // change the value
                ChangeCurrentValue();
                // update the display
                this.Invalidate();

                // reset and initialize the timer and it's parameters
                _timer.Change(_iTimerInterval, _iTimerInterval);

                // Called only when the press hit one of the rectangles. For a track hit the timer
                // started above stops itself on its first tick, since the area is neither button.
                base.OnMouseDown(e);
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Release always clears pushed state and stops the timer, even if the press was
            // ignored.
            _bPushedTop = false;
            _bPushedBottom = false;
            // if the timer are active, set to off
            _timer.Change(-1, _iTimerInterval);

            // Acceleration restarts at step 1 for the next press.
            _SliderTickAcceleration = 0;
            _SliderValueStepSize = 1;

            base.OnMouseUp(e);

            // Ends any knob drag.
            _isSlideActivated = false;

            // update the display
            this.Invalidate();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (_isSlideActivated)
            {
                // Only the distance matters; the absolute value makes the order of the two Y
                // values irrelevant.
                int oldPosY = e.Y;
                int newPosY = _sliderOldPos.Y;
                int dist = newPosY - oldPosY;
                dist = Math.Abs(dist);
                // Example: pressed at Y 150, moved to 152 is ignored, 153 starts tracking; after
                // that every move updates the value.
                if (dist > 2 || !_FirstMouseMove)
                {
                    _FirstMouseMove = false;
                    this.SetSliderTouchValue(e.X, e.Y);
                    // Marks the next paint as partial, and Refresh paints synchronously before the
                    // next move is processed.
                    _drawComplete = false;
                    this.Refresh();
                }
            }
            base.OnMouseMove(e);
        }

        #endregion

        #region private methods

        /// <summary>
        /// method to set the button regions dynamically
        /// </summary>
        private void CalcButtonRectList()
        {
            // Lays out rectangles 0–2 top to bottom from image sizes and Height, and places the
            // knob, bar and frame at fixed x offsets inside the track.
            int top = 0;

            _toolbarButtonsRects = new Rectangle[6];

            _toolbarButtonsRects[0] = new Rectangle(0, top, _imgButtonStandard_Top.Width, _imgButtonStandard_Top.Height);

            // recalc top offset
            top = _imgButtonStandard_Top.Height;

            // The track takes the height left between the two buttons; e.g. Height 300 with
            // 40-pixel images gives 220.
            int vaibleHeight = this.Height - _imgButtonStandard_Top.Height - _imgButtonStandard_Bottom.Height;

            // Two pixels narrower than the top image; the 2-pixel strip beyond it is what partial
            // paints clear.
            _toolbarButtonsRects[1] = new Rectangle(0, top, _imgButtonStandard_Top.Width - 2, vaibleHeight);
            top += vaibleHeight;

            _toolbarButtonsRects[2] = new Rectangle(0, top, _imgButtonStandard_Bottom.Width, _imgButtonStandard_Bottom.Height);
            if (CurrentStyleAssemblyName.IsNewStyle)
                _toolbarButtonsRects[3] = new Rectangle(24, _imgButtonStandard_Top.Height + 15, 32, 32);
            else
                _toolbarButtonsRects[3] = new Rectangle(15, _imgButtonStandard_Top.Height, 58, 33);
            // The bar starts 46 pixels below the track top and its height leaves 46 pixels at both
            // ends; e.g. track 220 gives height 128.
            _toolbarButtonsRects[4] = new Rectangle(36, _wavelengthColorRectangleSpace + _imgButtonStandard_Top.Height + 10, _wavelenghtColorRectangleWidth, _toolbarButtonsRects[1].Height - 2 * (_wavelengthColorRectangleSpace + 10));
            // One pixel larger on each side than the bar: x 35, starting one pixel higher, height
            // one more (129 in the example).
            _toolbarButtonsRects[5] = new Rectangle(35, (_wavelengthColorRectangleSpace - 1) + _imgButtonStandard_Top.Height + 10, _wavelenghtColorRectangleWidth + 1, _toolbarButtonsRects[1].Height - (2 * (_wavelengthColorRectangleSpace + 10) - 1));
            // The wavelength label's bottom is aligned to this y; the value label sits one pixel
            // under the top button.
            _yoffsetWavelenghtText = _toolbarButtonsRects[2].Location.Y;
            _yoffsetSliderValueText = _imgButtonStandard_Top.Height + 1;
        }

        private void SliderValueChangeScrollMode(int x, int y)
        {
            // Page mode compares the press with the knob centre: above adds the page step, below
            // subtracts it, exactly on the centre does nothing.
            if (this.SliderScrollMode == ScrollMode.Page)
            {
                if (y < (_toolbarButtonsRects[3].Y + (_toolbarButtonsRects[3].Height / 2)))
                    this.SetSliderValue(_SliderValueStepSizePage, SliderSetValueMode.Relative);
                if (y > (_toolbarButtonsRects[3].Y + (_toolbarButtonsRects[3].Height / 2)))
                    this.SetSliderValue(-_SliderValueStepSizePage, SliderSetValueMode.Relative);

                return;
            }
            if (this.SliderScrollMode == ScrollMode.ToTouch)
            {
                this.SetSliderTouchValue(x, y);
            }
        }

        /// <summary>
        /// Relative adds value and clamps to [SliderValueMin, SliderValueMax]; Absolut stores value
        /// as is. Every path raises SliderValueChanged, including when the value did not change.
        /// </summary>
        private void SetSliderValue(int value, SliderSetValueMode setMode)
        {
            // check set mode to set the value
            if (setMode == SliderSetValueMode.Relative)
            {
                // check if the new value goes over the maximum
                if ((_SliderValue + value) > _SliderValueMax)
                {
                    // Example: value 98, step 4 gives 102, so the value becomes 100 and the event
                    // reports 100.
                    _SliderValue = this._SliderValueMax;
                    this.EnableEvent(_SliderValue);
                    return;
                }
                else if ((_SliderValue + value) < _SliderValueMin)
                {
                    _SliderValue = this._SliderValueMin;
                    this.EnableEvent(_SliderValue);
                    return;
                }
                else
                {
                    _SliderValue += value;
                }
            }
            // No range check in this mode; callers supply the value.
            if (setMode == SliderSetValueMode.Absolut)
            {
                _SliderValue = value;
            }

            this.EnableEvent(_SliderValue);
        }

        /// <summary>
        /// calculate the max value of the slider in percent
        /// </summary>
        /// <returns></returns>
        private int ConvertValueToPercent()
        {
            // A max of 0 would divide by zero, so -1 is returned and the label shows "-1%".
            if (_SliderValueMax == 0)
                return -1;

            // Truncates toward zero: max 200, value 51 gives 0.5 * 51 = 25.5, shown as 25.
            int result = (int)((100f / this._SliderValueMax) * this._SliderValue);

            return result;
        }

        /// <summary>
        /// checks which button is selected
        /// </summary>
        /// <param name="selection">the selected rectancle in the button list</param>
        /// <returns></returns>
        private int FindSelectedButton(int selection)
        {
            // Only the top (0) and bottom (2) rectangles count as buttons; any other index,
            // including -1 for no hit, gives -1.
            int result = -1;

            switch (selection)
            {
                case 0: // up button
                    result = 0;
                    break;
                case 2: // down button
                    result = 2;
                    break;
            }
            return result;
        }

        private void EnableEvent(int sliderValue)
        {
            // Throw event
            if (this.SliderValueChanged != null)
            {
                // Passes the sender, the module number and the new value.
                this.SliderValueChanged(this, _LEDModuleNumber, sliderValue);
            }
        }

        /// <summary>
        /// Steps up on the top button and down on the bottom button by the current step size; with
        /// no button selected nothing changes.
        /// </summary>
        private void ChangeCurrentValue()
        {
            // handling for up button event
            if (_SelectedButtonIndex == 0)
            {
                this.SetSliderValue(this._SliderValueStepSize, SliderSetValueMode.Relative);
            }

            // handling for down button event
            if (_SelectedButtonIndex == 2)
            {
                this.SetSliderValue(-this._SliderValueStepSize, SliderSetValueMode.Relative);
            }
        }

        /// <summary>
        /// calculate the slider value of the touched point
        /// </summary>
        /// <param name="x">x point</param>
        /// <param name="y">y point</param>
        private void SetSliderTouchValue(int x, int y)
        {
            // Min - 1 is a marker that is outside any clamped value.
            int newValue = _SliderValueMin - 1;

            // Presses inside the top dead zone give the max, inside the bottom dead zone the min.
            if (y < _toolbarButtonsRects[1].Top + _spacePercentline)
            {
                newValue = this._SliderValueMax;
            }
            else if (y > _toolbarButtonsRects[1].Bottom - _spacePercentline)
            {
                newValue = this._SliderValueMin;
            }
            else
            {

                // newY is the distance up from the scale bottom. Example: top 40, track 220, y
                // 150: newY = 150 - (150 - 40 - 35) = 75, scale 100/150, value = (int)(0.667 * 75)
                // = 50.
                int newY = (_toolbarButtonsRects[1].Height - (_spacePercentline * 2)) - (y - _toolbarButtonsRects[0].Height - _spacePercentline);
                float value = (float)_SliderValueMax / (float)(_toolbarButtonsRects[1].Height - (_spacePercentline * 2));
                newValue = (int)(value * newY);
            }
            // If the computed value happens to equal the marker, the current value is stored again
            // and the event still fires.
            if (newValue != this._SliderValueMin - 1)
                this.SetSliderValue(newValue, SliderSetValueMode.Absolut);
            else
                this.SetSliderValue(_SliderValue, SliderSetValueMode.Absolut);
        }

        /// <summary>
        /// changes the controll layout if the size changed
        /// </summary>
        private void RecalcLayout()
        {
            // Does nothing until images are loaded, because the layout needs their sizes.
            if (_image != null)
            {
                if (_offscreenBitmap != null)
                {
                    // delete the offscreen image
                    _offscreenBitmap.Dispose();
                    _offscreenBitmap = null;
                    // _gxOff is not set to null here; OnPaint replaces it when it recreates the
                    // bitmap.
                    if (_gxOff != null)
                        _gxOff.Dispose();
                }
                // Uses the new Height, so the track, bar and dead-zone mapping follow the resize.
                CalcButtonRectList();
            }
        }

        /// <summary>
        /// find the selected button
        /// </summary>
        /// <param name="iX"></param>
        /// <param name="iY"></param>
        /// <returns></returns>
        private int FindSelectedRect(int iX, int iY)
        {
            Point mousePoint = new Point(iX, iY);

            int ret = -1;

            int oButtonRectCount = 0;
            int iCounter = 0;

            // Scans all six rectangles in index order and stops at the first that contains the
            // point; -1 means none.
            oButtonRectCount = _toolbarButtonsRects.GetLength(0);

            for (iCounter = 0; (iCounter < oButtonRectCount); iCounter++)
            {

                if (_toolbarButtonsRects[iCounter].Contains(mousePoint))
                {
                    ret = iCounter;

                    // end for loop
                    iCounter = oButtonRectCount;
                }
            }
            return ret;
        }

        /// <summary>
        /// test if a point is inside the rectancle of the slider button
        /// </summary>
        /// <param name="iX"></param>
        /// <param name="iY"></param>
        /// <returns>true = point is inside the rectangle</returns>
        private bool IsSliderSelected(int iX, int iY)
        {
            // save the new point test if slider is hit
            Point mousePoint = new Point(iX, iY);
            // Hit area is the knob rectangle as last positioned by DrawSlider.
            if (this._toolbarButtonsRects[3].Contains(mousePoint))
            {
                return true;
            }
            return false;
        }
        private bool IsMiddleRecSelected(int iX, int iY)
        {
            // save the new point test if slider is hit
            Point mousePoint = new Point(iX, iY);
            // Any point in the track, including the knob and bar, counts.
            if (this._toolbarButtonsRects[1].Contains(mousePoint))
            {
                return true;
            }
            return false;
        }
        #endregion

        #region Helps

        /// <summary>
        /// Method from the timer if mouse left down
        /// </summary>
        /// <param name="state">The attached object</param>
        private void TimerProc(object state)
        {
            // Runs on a thread-pool timer thread. The mouse position and visibility are read
            // through Invoke on the UI thread, and so is ChangeCurrentValue called, so
            // SliderValueChanged handlers fired by a held button run on the UI thread.
            BRAVOZAVerticalSlider sl = (BRAVOZAVerticalSlider)state;

            // get the mouse position
            int currRec = -1;
            // Defaults to the selected index so that if Invoke does not set it, the comparison
            // below sees no change in area.
            int currArea = _SelectedButtonIndex;
            bool visi = false;
            this.Invoke(new ThreadStart(delegate
            {
                Point coordinates = MousePosition;
                Point nowPoint = new Point(coordinates.X, MousePosition.Y);
                nowPoint = this.PointToClient(nowPoint);
                currRec = this.FindSelectedRect(nowPoint.X, nowPoint.Y);
                currArea = FindSelectedButton(currRec);
                visi = this.Visible;
            }));


            // Stops when the pointer has moved to another area, is not on a button, or the control
            // is hidden; this also stops ticks started by track presses.
            if (_SelectedButtonIndex != currArea || (currArea != 0 && currArea != 2) || visi == false)
            {
                // stop the timer
                _timer.Change(-1, _iTimerInterval);
                _SelectedButtonIndex = -1;
            }
            else
            {
                // change current value if the selection is left or right
                if (_SelectedButtonIndex != -1)
                {
                    // if the acceleration is higher then 4 then steps are 4
                    if (_SliderTickAcceleration == 4)
                    {
                        // Trace for a held button: press +1, ticks 1–4 raise the counter to 4 with
                        // step 1, from tick 5 on each tick adds 4.
                        _SliderValueStepSize = 4;
                    }
                    else
                    {
                        _SliderTickAcceleration++;
                    }
                    // change the value
                    sl.Invoke(new ThreadStart(sl.ChangeCurrentValue));

                    // Invalidate posts a repaint; the tick does not wait for it to finish.
                    sl.Invoke(sl._theInvalidateHandler);
                }
            }
        }

        /// <summary>
        /// Sets the color the slider depending on the wavelength
        /// </summary>
        /// <param name="nanos">Wavelength</param>
        /// <returns></returns>
        private Color SetWavelengthColor(int nanos)
        {
            // Bands are checked from longest wavelength down, each returning the first match: e.g.
            // 500 is not above 560 but is above 490, giving Green; 700 gives Red; above 700 or
            // below 122 gives White.
            if (nanos > 700)
            {
                return Color.White;
            }

            if (nanos > 630)
            {
                return Color.Red;
            }

            if (nanos > 590)
            {
                return Color.Orange;
            }

            if (nanos > 560)
            {
                return Color.Yellow;
            }

            if (nanos > 490)
            {
                return Color.Green;
            }

            if (nanos > 450)
            {
                return Color.Blue;
            }

            if (nanos >= 400)
            {
                return Color.Violet;
            }

            if (nanos >= 300)
            {
                return Color.Purple;
            }

            if (nanos >= 200)
            {
                return Color.DarkViolet;
            }

            // Values from 122 to 199 share the colour of the 200–299 band.
            if (nanos >= 122)
            {
                return Color.DarkViolet;
            }

            return Color.White;
        }

        /// <summary>
        /// Method called it the control size
        /// is changed
        /// </summary>
        /// <param name="e"></param>
        protected override void OnResize(EventArgs e)
        {
            // Ignored until images are loaded; base.OnResize is not called.
            if (_image != null)
            {
                RecalcLayout();
            }
        }

        /// <summary>
        /// Only the components container is disposed here; brushes, pens, fonts, bitmaps, the
        /// offscreen graphics and the timer are left to base.Dispose or the finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the container disposed in Dispose; the constructor does not call this method.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
        }

        #endregion
    }
}
