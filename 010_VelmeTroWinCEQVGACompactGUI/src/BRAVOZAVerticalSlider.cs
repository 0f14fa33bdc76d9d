/*
 * A vertical slider control that draws itself into an offscreen bitmap: a top button, a middle
 * track with tick marks, a colored wavelength bar, a bottom button and a draggable thumb, plus a
 * percent label and a wavelength label in nm. CalcButtonRectList fills _toolbarButtonsRects, and
 * every draw and hit-test method reads those six rectangles by index: 0 top button, 1 track, 2
 * bottom button, 3 thumb, 4 color fill, 5 color outline. A press on the thumb starts a drag
 * handled in OnMouseMove. A press on the track pages or jumps according to SliderScrollMode. A
 * press on the top or bottom button steps the value once and starts a timer, and TimerProc repeats
 * the step on the UI thread until the pointer leaves that button or OnMouseUp stops it. Value
 * changes made by the mouse and the timer go through SetSliderValue, which raises
 * SliderValueChanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Resources;
using System.Reflection;
using System.Threading;

namespace VelmeTro.WinCE.QVGACompactGUI
{
  public class BRAVOZAVerticalSlider : VelmeTro.WinCE.QVGACompactGUI.UIControl
	{
    /// <summary>
    /// Raised by EnableEvent with this control, LEDModuleNumber and the new value.
    /// </summary>
    public event CGUILEDControlChanged SliderValueChanged;
    /// <summary>
    /// Lets the timer thread marshal Invalidate onto the UI thread through Control.Invoke.
    /// </summary>
    public delegate void InvalidateControlHandler();

    #region -----private fields

    /// <summary>
    /// Set in OnMouseDown and cleared in OnMouseUp; these two flags choose the selected image for
    /// the top and bottom buttons.
    /// </summary>
    private bool _bPushedTop;
    private bool _bPushedBottom;
    /// <summary>
    /// Current value, read by DrawSlider and ConvertValueToPercent. Writing it directly or through
    /// Current raises no event.
    /// </summary>
    public int _SliderValue = 50;

    /// <summary>
    /// Static because the instance initializer of _spacePercentline reads it, and C# field
    /// initializers cannot read instance fields.
    /// </summary>
    private static int _wavelengthColorRectangleSpace = 22;

    private int _wavelenghtColorRectangleWidth = 10;
    /// <summary>
    /// Margin of 21 px at each end of the track that the value range does not use; DrawSlider,
    /// DrawPercentLines and SetSliderTouchValue all offset by it.
    /// </summary>
    private int _spacePercentline = _wavelengthColorRectangleSpace - 1;

    private int _xoffsetSliderValueText = 2;
    private int _xoffsetWavelengthText = 3;

    private SolidBrush _brushCaptionStandard;
    private SolidBrush _brushCaptionDisabled;
    private Font _ftCaptionWavelength;
    private Font _ftCaptionValueText;

    private SolidBrush _backBrush;
    private Rectangle _recSlider;

    private Object _image;
    private Bitmap _imgButtonStandard_Bottom;
    private Bitmap _imgButtonStandard_Top;
    private Bitmap _imgSliderButtomStandard;

    private Bitmap _imgButtonSelected_Bottom;
    private Bitmap _imgButtonDisabled_Bottom;

    private Bitmap _imgButtonSelected_Top;
    private Bitmap _imgButtonDisabled_Top;

    private Bitmap _imgSliderButtonDisabled;

    private ImageAttributes _imageAttr;
    /// <summary>
    /// Created lazily by OnPaint at the client size, and released by RecalcLayout so the next paint
    /// rebuilds it.
    /// </summary>
    private Image _offscreenBitmap = null;
    private Graphics _gxOff = null;

    private Rectangle[] _toolbarButtonsRects;
    private ImageList _ToolbarItemImageList = new ImageList();

    private bool _isSlideActivated = false;
    /// <summary>
    /// Starts false, so the control draws disabled images and ignores input until Enabled is set,
    /// unless EnableDeactivatedValueSet allows input.
    /// </summary>
    private bool _bEnabled = false;
    private bool _bEnableDeactivatedValueSet = false;
    /// <summary>
    /// Gates all mouse input and picks the wavelength brush or dim gray for the color bar.
    /// </summary>
    private bool _bActivated = false;
    private bool _DisableThisMouseEvents = false;
    private bool _allowAllOff = false;

    private string _sliderValueText = "";
    private int _yoffsetSliderValueText = 0;
    private int _yoffsetWavelenghtText = 0;

    private int _wavelength = 500;
    private int _xoffsetPercentLinestart = 3;
    private int _xoffsetPercentLineend = 4;
    
    private string _sWavelength = "";
    private Point _startPointPercentLine;
    private Point _endPointPercventLine;
    /// <summary>
    /// 0 means top button, 2 means bottom button, and -1 means none; TimerProc compares it with the
    /// button under the pointer.
    /// </summary>
    private int _SelectedButtonIndex = 0;


    private int _SliderValueMax = 100;
    private int _SliderValueMin = 0;
    private int _SliderValueStepSize = 1;

    /// <summary>
    /// Counts repeat ticks. Ticks one to four raise it from 0 to 4 while stepping by 1. From the
    /// fifth tick on, the step size is 4, which at 250 ms is 1.25 s after the press.
    /// </summary>
    private int _SliderTickAcceleration = 0;

    /// <summary>
    /// Runs TimerProc on a thread-pool thread, never on the UI thread.
    /// </summary>
    private System.Threading.Timer _timer;
    /// <summary>
    /// The timer only picks up a new interval at the next Change call in OnMouseDown.
    /// </summary>
    private int _iTimerInterval = 250;

    /// <summary>
    /// Cleared by OnMouseMove during a drag, so the next paint skips the top and bottom buttons.
    /// OnPaint sets it back to true after every paint.
    /// </summary>
    private bool _drawComplete = true;

    private bool _firstPaint = true;
    private InvalidateControlHandler _theInvalidateHandler;


    /// <summary>
    /// Press position; OnMouseMove uses it to ignore vertical jitter of 2 px or less before the
    /// first real drag move.
    /// </summary>
    private MouseEventArgs _sliderOldPos;

    private ScrollMode _SliderScrollMode;

    /// <summary>
    /// Defaults to 0, so a page-mode track click changes nothing but still raises
    /// SliderValueChanged until this is set.
    /// </summary>
    private int _SliderValueStepSizePage=0;

    private int _LEDModuleNumber;

    private SolidBrush _BrushMiddleBackColor = new SolidBrush( Color.FromArgb(212,211,204 ) );
    /// <summary>
    /// An ARGB value of 0 marks the color as not yet chosen; the first paint replaces it with the
    /// color for _wavelength.
    /// </summary>
    private SolidBrush _BrushWavelengthColor = new SolidBrush( Color.FromArgb(0) );
    private SolidBrush _BrushWavelengthDeactiveColor = new SolidBrush( Color.DimGray );
    
    private bool _FirstMouseMove = false;


    #endregion


    #region ----- brushes and pens
    private SolidBrush _brushBlack = new SolidBrush( Color.Black );
    private Pen _PenBlack = new Pen( Color.Black );
    #endregion
    #region ----construction
		public BRAVOZAVerticalSlider():base()
		{
      // A due time of -1 creates the timer stopped. The state argument is this control, which
      // TimerProc casts back.
      _timer = new System.Threading.Timer( new TimerCallback( TimerProc ), this, -1, _iTimerInterval );
      _theInvalidateHandler = new InvalidateControlHandler(this.Invalidate);

      _bPushedTop = false;

      _brushCaptionStandard = new SolidBrush( Color.Black );
      _brushCaptionDisabled = new SolidBrush( Color.LightGray );
      _ftCaptionWavelength = new Font( FontFamily.GenericSansSerif, 7, FontStyle.Regular );
      _ftCaptionValueText= new Font( FontFamily.GenericSansSerif, 8, FontStyle.Regular );

			
			Assembly assembly = Assembly.GetExecutingAssembly();
			_backBrush = new SolidBrush(BackColor);
			_recSlider = new Rectangle( 0,0,100,32 );

			// _image is assigned the top image here so the non-null checks in OnPaint, OnResize
			// and RecalcLayout pass; the draw methods later reuse it for whichever image they are
			// drawing.
			_image = _imgButtonStandard_Top = new Bitmap( assembly.GetManifestResourceStream("VelmeTro.QVGACompactGUI.Res.SliderTop_standard.bmp") );
			_imgButtonStandard_Bottom = new Bitmap( assembly.GetManifestResourceStream("VelmeTro.QVGACompactGUI.Res.SliderBottom_standard.bmp") );
			_imgSliderButtomStandard = new Bitmap( assembly.GetManifestResourceStream("VelmeTro.QVGACompactGUI.Res.SliderButton_standard2.bmp") );
			_imgSliderButtonDisabled= new Bitmap( assembly.GetManifestResourceStream("VelmeTro.QVGACompactGUI.Res.SliderButton_disabled2.bmp") );
			_imgButtonDisabled_Bottom = new Bitmap( assembly.GetManifestResourceStream("VelmeTro.QVGACompactGUI.Res.SliderBottom_disabled.bmp") );
			_imgButtonDisabled_Top = new Bitmap( assembly.GetManifestResourceStream("VelmeTro.QVGACompactGUI.Res.SliderTop_disabled.bmp") );
			_imgButtonSelected_Bottom = new Bitmap( assembly.GetManifestResourceStream("VelmeTro.QVGACompactGUI.Res.SliderBottom_selected.bmp") );
			_imgButtonSelected_Top = new Bitmap( assembly.GetManifestResourceStream("VelmeTro.QVGACompactGUI.Res.SliderTop_selected.bmp") );
			if( _image != null )
			{
				_imageAttr = new ImageAttributes();
        // Pixels of exactly this color in the resource bitmaps are drawn transparent wherever
        // _imageAttr is passed.
        _imageAttr.SetColorKey( Color.FromArgb(255,0,255), Color.FromArgb(255, 0, 255) );
      }

      // Uses the control's Height at construction; OnResize recomputes the layout when the size
      // changes.
      CalcButtonRectList();
		}
    #endregion
    #region ----- event overwrites
    /// <summary>
    /// Draws everything into the offscreen bitmap and copies it to the screen in one DrawImage
    /// call.
    /// </summary>
    protected override void OnPaint(PaintEventArgs e)
    {
      
			if( _image != null )
			{
				if( _offscreenBitmap == null )
				{
					// The buffer keeps the client size it had when it was created; only
					// RecalcLayout clearing the field makes a resized buffer.
					_offscreenBitmap	= new Bitmap( ClientSize.Width, ClientSize.Height );
					_gxOff						= Graphics.FromImage( _offscreenBitmap );
				}
        if (_drawComplete)
        {
          _gxOff.FillRectangle(_backBrush, this.ClientRectangle);
        }
        else
        {
           // During a drag, only the 2 px column right of the track is cleared. The track fill
           // does not cover that column, and the thumb drawn there on the previous frame would
           // remain.
           _gxOff.FillRectangle(_backBrush, (_toolbarButtonsRects[1].Right), _toolbarButtonsRects[1].Top, 2, _toolbarButtonsRects[1].Height);
        }

          if (_firstPaint)
          {

            // If SliderColor was set before the first paint, the brush is not ARGB 0, _firstPaint
            // stays true and this test just repeats on each paint.
            if (_BrushWavelengthColor.Color.ToArgb() == 0)
            {
               _BrushWavelengthColor = new SolidBrush( this.SetWavelengthColor(_wavelength) );

               _firstPaint = false;

           }
          }

          // With _drawComplete false the button images from the previous frame stay in the buffer;
          // the track, ticks, color bar and thumb are repainted over them.
          DrawButtons(_drawComplete);

          _drawComplete = true;
          DrawTextSliderValue();
          DrawTextWavelength();

				e.Graphics.DrawImage	( _offscreenBitmap, 0, 0 );
			}
    }
    /// <summary>
    /// Left empty because OnPaint covers the whole client area from the buffer; a default
    /// background erase would only add a flash.
    /// </summary>
    protected override void OnPaintBackground(PaintEventArgs e)
    {
    }



    #endregion
    #region ------------ public properties ---------
    public int LEDModuleNumber
    {
      get { return _LEDModuleNumber; }
      set { _LEDModuleNumber = value; }
    }

   
     
    /// <summary>
    /// Page mode moves by SliderValueStepSizePage toward the click; ToTouch jumps to the clicked
    /// position.
    /// </summary>
    public ScrollMode SliderScrollMode
    {
      get{ return _SliderScrollMode; }
      set{ _SliderScrollMode = value; }
    }
       
    public int SliderValueStepSizePage
    {
      get { return _SliderValueStepSizePage; }
      set { _SliderValueStepSizePage = value; }
    }


    public int TimerInterval
    {
      get { return _iTimerInterval; }
      set { _iTimerInterval = value; }
    }

    /// <summary>
    /// Declared without override, so it hides Control.Enabled; only code typed as this class
    /// reaches this flag.
    /// </summary>
    public bool Enabled
    {
      get { return _bEnabled; }
      set{ _bEnabled = value; this.Invalidate (); }
    }
    /// <summary>
    /// Lets OnMouseDown accept input while not enabled, as long as Activated is true.
    /// </summary>
    public bool EnableDeactivatedValueSet
    {
      get { return _bEnableDeactivatedValueSet; }
      set { _bEnableDeactivatedValueSet = value; this.Invalidate(); }
    }


    public bool Activated
    {
      get{ return _bActivated; }
      set{ _bActivated = value; this.Invalidate (); }
    }

    /// <summary>
    /// Also scales the thumb position and the percent text. Setting it does not repaint.
    /// </summary>
    public int SliderValueMax
    {
      get { return _SliderValueMax; }
      set { _SliderValueMax = value; }
    }

    public int SliderValueMin
    {
      get { return _SliderValueMin; }
      set { _SliderValueMin = value; }
    }

    /// <summary>
    /// OnMouseUp resets this to 1 and TimerProc raises it to 4, so a value set here lasts only
    /// until the next release.
    /// </summary>
    public int SliderValueStepSize
    {
      get { return _SliderValueStepSize; }
      set { _SliderValueStepSize = value; }
    }

    public bool DisableMouseEvents
    {
      set{ _DisableThisMouseEvents = value; }
    }
      
    public bool AllowAllOff
    {
      get { return _allowAllOff; }
      set { _allowAllOff = value; }
    }
    /// <summary>
    /// Rebuilds the fill brush used to clear the buffer; the new color shows at the next paint.
    /// </summary>
    public override Color BackColor
    {
      get{ return base.BackColor; }
      set
      {
        base.BackColor = value;
        if( _backBrush != null )
        {
          _backBrush.Dispose();
        }
        _backBrush	= new SolidBrush(value);
      }
    }
    

    /// <summary>
    /// Setting this before the first paint stops OnPaint from deriving the color from WaveLength.
    /// </summary>
    public Color SliderColor
    {
      get{ return _BrushWavelengthColor.Color; }
      set
      {
        if( _BrushWavelengthColor != null )
          _BrushWavelengthColor.Dispose();
        _BrushWavelengthColor = new SolidBrush(value);
        this.Invalidate();
      }
    }


    /// <summary>
    /// The track fill takes the new color only at the next paint, because this setter does not
    /// invalidate.
    /// </summary>
    public Color MiddleBackColor
    {
      get{ return _BrushMiddleBackColor.Color; }
      set
      {
        if( _BrushMiddleBackColor != null )
          _BrushMiddleBackColor.Dispose();
        _BrushMiddleBackColor = new SolidBrush( value );
      }
    }
    
     

    /// <summary>
    /// Changes the nm label at the next paint. The bar color is derived only on the first paint, so
    /// a later change does not recolor it.
    /// </summary>
    public int WaveLength
    {
      get
      {
        return _wavelength;
      }
      set
      {
        _wavelength = value;
      }
    }

    /// <summary>
    /// Stores the value without bounds or event and repaints.
    /// </summary>
    public int Current
    {
      get
      {
        return _SliderValue;
      }
      set
      {
        _SliderValue = value;
        this.Invalidate();
      }
    }
    #endregion

    #region -----private calced methods
    /// <summary>
    /// Order matters: the track fill goes first, then the ticks, color bar and outline on top of
    /// it, and the thumb last so it covers them.
    /// </summary>
    private void DrawButtons( bool drawComplet )
    {
      if( drawComplet )
      {
        DrawTopButton ();
        DrawBottomButton ();
      }
      DrawMiddleRectangle();
      DrawPercentLines ();
      DrawWavelengthColorRectangle();
      DrawWavelengthRectangle();
      DrawSlider ();
    }
    
    private void DrawTextSliderValue ()
    {
      // The percent is relative to zero and SliderValueMax; for example 50 of 100 draws "50%", and
      // a maximum of 0 draws "-1%".
      _sliderValueText = this.ConvertValueToPercent ().ToString ();
      
      if( _sliderValueText.Length == 0 )
        return;

      _sliderValueText = _sliderValueText + "%";
      _gxOff.DrawString( _sliderValueText,
              _ftCaptionValueText, _brushCaptionStandard ,
							_xoffsetSliderValueText,
							_yoffsetSliderValueText );

    }

    private void DrawTextWavelength ()
    {
      _sWavelength = _wavelength.ToString ();
      if( _wavelength.ToString().Length == 0 )
        return;
      _sWavelength = _sWavelength + "nm";
      // The text's measured height is subtracted so the label sits just above the bottom button.
      SizeF stringSize = _gxOff.MeasureString( _sWavelength, _ftCaptionWavelength);
      _gxOff.DrawString ( _sWavelength, 
                          _ftCaptionWavelength, 
                          _brushCaptionStandard ,
                          _xoffsetWavelengthText,  
                          _yoffsetWavelenghtText-stringSize.Height);
    }
    

    
    private void DrawWavelengthRectangle()
    {
      // Rectangle 5 is one pixel wider and higher than rectangle 4 on each side, so this outline
      // frames the color fill.
      Rectangle rc = _toolbarButtonsRects[5];
      _gxOff.DrawRectangle (_PenBlack, rc);
    }

 
    private void DrawWavelengthColorRectangle()
    {
      Rectangle rc = _toolbarButtonsRects[4];
      if (_bActivated)
        _gxOff.FillRectangle( _BrushWavelengthColor, rc );
      else
        _gxOff.FillRectangle( _BrushWavelengthDeactiveColor, rc );

    }
    /// <summary>
    /// The value maps linearly from track bottom minus 21 px up to track top plus 21 px. Example:
    /// top image 20 px high, track 242 px, max 100, so ySteps = 200/100 = 2. Value 50 gives
    /// yPosition = 262 - 121 = 141, and the 21 px thumb is placed at 141 - 10 + 1 = 132.
    /// </summary>
    private void DrawSlider()
    {
      /* draw sliderbutton center poitioned */
      float ySteps = (float)(_toolbarButtonsRects[1].Height - (_spacePercentline*2)) / (float)(_SliderValueMax);
      float yPosition = ((_toolbarButtonsRects[1].Height + _toolbarButtonsRects[0].Height) - ((float)(ySteps * _SliderValue + (float)_spacePercentline)));
      int yMargin = (int) (yPosition - (_toolbarButtonsRects[3].Height-1)/2 + 1);
      // Clamps the thumb center to the color outline. With the example above, value 0 gives 241,
      // which is below the outline bottom of 240, so the thumb is placed at 231.
      if(yPosition < _toolbarButtonsRects[5].Top)
      {
        yMargin = _toolbarButtonsRects[5].Top - (_toolbarButtonsRects[3].Height-1)/2 +1;
      }
      if(yPosition > _toolbarButtonsRects[5].Bottom )
      {
        yMargin = _toolbarButtonsRects[5].Bottom - (_toolbarButtonsRects[3].Height-1)/2 +1;
      }
      // The thumb rectangle is moved here, so IsSliderSelected hit-tests the thumb where it was
      // last drawn.
      _toolbarButtonsRects[3].Location = new Point(_toolbarButtonsRects[3].X,yMargin);

      /* draw */
      Rectangle currentRect = _toolbarButtonsRects[3];
      
         if( _bEnabled )
          this._image = this._imgSliderButtomStandard;
        else
          this._image = this._imgSliderButtonDisabled;

      // Both thumb images are read using the standard image's size as the source rectangle.
      _gxOff.DrawImage(	(Bitmap) _image, 
                        currentRect,
                        0,0,
                        _imgSliderButtomStandard.Width, 
                        _imgSliderButtomStandard.Height,
                        GraphicsUnit.Pixel,
                        _imageAttr );
     
    }


    private void DrawBottomButton()
    {
      Rectangle rc = _toolbarButtonsRects[2];
      // Disabled wins over pushed; the last two branches pick the same standard image.
      if( _bEnabled && _bPushedBottom )
        this._image = _imgButtonSelected_Bottom;
      else if( !_bEnabled )
        this._image = _imgButtonDisabled_Bottom;
      else if( _bEnabled == true && _bPushedBottom == false )
        this._image = _imgButtonStandard_Bottom;
      else
        this._image = _imgButtonStandard_Bottom;

      if( _image != null )
      {
      _gxOff.DrawImage(	(Bitmap) _image, 
                        rc,
                        0,0,
                        _imgButtonStandard_Bottom.Width, 
                        _imgButtonStandard_Bottom.Height,
                        GraphicsUnit.Pixel,
                        this._imageAttr);
      }
    }

    private void DrawMiddleRectangle()
    {
      Rectangle rc = _toolbarButtonsRects[1];
        _gxOff.FillRectangle( _BrushMiddleBackColor, rc );
    }

    private void DrawTopButton()
    {
      Rectangle rc = _toolbarButtonsRects[0];
      // Same choice as DrawBottomButton: selected if pushed while enabled, disabled if not
      // enabled, standard otherwise.
      if (_bEnabled && _bPushedTop)
        _image = _imgButtonSelected_Top;
      else if (!_bEnabled)
        _image = _imgButtonDisabled_Top;
      else if (_bEnabled == true && _bPushedTop == false)
        _image = _imgButtonStandard_Top;
      else
        _image = this._imgButtonStandard_Top;

      if( _image != null )
      {
        _gxOff.DrawImage(  (Bitmap)_image, 
                        rc,
                        0,0,
                        _imgButtonStandard_Top.Width, 
                        _imgButtonStandard_Top.Height,
                        GraphicsUnit.Pixel,
                        this._imageAttr );
      }
    }
    #endregion	
    #region --------- private standard drawing helpers

    /// <summary>
    /// Draws 11 short ticks, from 100% at the top down to 0% at the bottom. Their spacing ignores
    /// SliderValueMax. Example: track 242 px gives ySteps = 2, so ticks fall at 41, 61 and so on to
    /// 241, and the last is clamped to the outline bottom of 240.
    /// </summary>
    private void DrawPercentLines( )
    {
      Rectangle rc = _toolbarButtonsRects[1];
            
      float ySteps = (float)(rc.Height - (_spacePercentline*2)) / (float)(100);
      int ypercValue = 0;
      for( int i = 0; i <= 10; i++ )
      {

        
          ypercValue = (this._imgButtonStandard_Top.Height + _spacePercentline) +(int)(ySteps*10*i);
          if(ypercValue > _toolbarButtonsRects[5].Bottom )
          {
            ypercValue = _toolbarButtonsRects[5].Bottom;
          }
          this._startPointPercentLine = new Point(this._xoffsetPercentLinestart, ypercValue);
          this._endPointPercventLine = new Point(this._xoffsetPercentLineend, this._startPointPercentLine.Y);
        

        _gxOff.DrawLine( _PenBlack, _startPointPercentLine.X, _startPointPercentLine.Y, _endPointPercventLine.X, _endPointPercventLine.Y );
      }
    }


    #endregion

	  #region -----private methodes mouse down up move....
		/// <summary>
		/// Input is ignored while the shared UIControl._DisableMouseEvents counter is positive,
		/// while this control's flag is set, while the control is neither enabled nor allowed
		/// deactivated input, or while it is not Activated.
		/// </summary>
		protected override void OnMouseDown (MouseEventArgs e)
		{
      int selectedRect;
      if( UIControl._DisableMouseEvents > 0 )
        return;

      if (_DisableThisMouseEvents)
        return;

      if( !_bEnabled && !_bEnableDeactivatedValueSet )
        return;

       if(!Activated)
        return;

      // The thumb is tested before the track because the thumb lies inside the track, and a thumb
      // press must start a drag rather than page.
      if(IsSliderSelected(e.X,e.Y))
      {
        _isSlideActivated = true;
        _FirstMouseMove = true;
        _sliderOldPos = e;
      }
      else if(IsMiddleRecSelected(e.X,e.Y))
      {
        this.SliderValueChangeScrollMode (e.X,e.Y);
      }

      // Any hit rectangle gets here, the track included. FindSelectedButton then gives -1, nothing
      // steps, and the timer started below stops itself on its first tick.
      selectedRect = FindSelectedRect( e.X, e.Y );
			if( selectedRect >= 0 )
      {
				this._SelectedButtonIndex = FindSelectedButton( selectedRect );
				if( this._SelectedButtonIndex == 0 )
					this._bPushedTop = true;
        if (this._SelectedButtonIndex == 2)
          this._bPushedBottom = true;

        ChangeCurrentValue ();
				this.Invalidate();

        // The first repeat comes one interval after the press, which already stepped once.
        _timer.Change( _iTimerInterval, _iTimerInterval );

        			base.OnMouseDown(e);
      }
		}

      /// <summary>
      /// Stops the repeat timer, resets acceleration and the step size to 1, ends any drag, and
      /// repaints fully.
      /// </summary>
      protected override void OnMouseUp(MouseEventArgs e)
      {
        this._bPushedTop = false;
        this._bPushedBottom = false;
        _timer.Change( -1, _iTimerInterval );
        _SliderTickAcceleration = 0;
        _SliderValueStepSize = 1;
        base.OnMouseUp(e);
        _isSlideActivated = false;

        this.Invalidate();
      }

    protected override void OnMouseMove(MouseEventArgs e)
    {
      if(_isSlideActivated)
      {
          int difference = _sliderOldPos.Y - e.Y;
          difference = Math.Abs(difference);
          // The first move must travel more than 2 px vertically from the press; after that, every
          // move updates the value.
          if (difference > 2 || !_FirstMouseMove)
          {
              _FirstMouseMove = false;

              SetSliderTouchValue(e.X, e.Y);
              _drawComplete = false;
              // Refresh paints at once, and with _drawComplete false that paint is a partial
              // redraw.
              this.Refresh();
          }
      }
      
      base.OnMouseMove(e);
    }
    #endregion
    #region ---private calced methodes
    /// <summary>
    /// Stacks the top image, a track filling the remaining height and the bottom image. Example:
    /// Height 282 with 20 px images gives a track at y 20 that is 242 high and a bottom button at y
    /// 262.
    /// </summary>
    private void CalcButtonRectList()
    {
			int nextYpos = 0;
			_toolbarButtonsRects					= new Rectangle[6];
      _toolbarButtonsRects[0]				= new Rectangle( 0, nextYpos, _imgButtonStandard_Top.Width, _imgButtonStandard_Top.Height );
			
			nextYpos											= _imgButtonStandard_Top.Height;
			int aktHeight									= Height - _imgButtonStandard_Top.Height - _imgButtonStandard_Bottom.Height;
			_toolbarButtonsRects[1]				= new Rectangle( 0, nextYpos, _imgButtonStandard_Top.Width - 2, aktHeight );
			
			nextYpos											+= aktHeight;
      _toolbarButtonsRects[2]				= new Rectangle(0, nextYpos, _imgButtonStandard_Bottom.Width, _imgButtonStandard_Bottom.Height);

      // The thumb has a fixed size of 31 by 21 at x 5; DrawSlider replaces its Y on every paint.
      _toolbarButtonsRects[3]			  = new Rectangle( 5, _imgButtonStandard_Top.Height + 15 , 31, 21);

      // The color bar is inset 22 px from each end of the track; with a 242 px track it runs from
      // y 42 and is 198 px high.
      _toolbarButtonsRects[4]			  = new Rectangle( 6, _wavelengthColorRectangleSpace + _imgButtonStandard_Top.Height, _wavelenghtColorRectangleWidth , _toolbarButtonsRects[1].Height-(2* _wavelengthColorRectangleSpace));
      _toolbarButtonsRects[5]			  = new Rectangle( 5, _wavelengthColorRectangleSpace-1 + _imgButtonStandard_Top.Height, _wavelenghtColorRectangleWidth+1 , _toolbarButtonsRects[1].Height-(2* _wavelengthColorRectangleSpace)+1);

        this._yoffsetWavelenghtText = _toolbarButtonsRects[2].Location.Y;
        this._yoffsetSliderValueText = _imgButtonStandard_Top.Height + 1;
		}
    #endregion
    #region -----private calced methodes SliderValueChangeScrollMode
    private void SliderValueChangeScrollMode (int x,int y ) 
    {

      // In page mode, a click above the thumb's center raises the value and a click below lowers
      // it; a click exactly on the center does neither.
      if( this.SliderScrollMode == ScrollMode.Page )
      {
        if (y < _toolbarButtonsRects [3].Y +(_toolbarButtonsRects [3].Height /2 ) )
          {
            this.SetSliderValue (this._SliderValueStepSizePage , SliderSetValueMode.Relative );
          }

        if (y > _toolbarButtonsRects [3].Y  +( _toolbarButtonsRects [3].Height /2) )
          {
            this.SetSliderValue (- (this._SliderValueStepSizePage ), SliderSetValueMode.Relative );
          }
      }
      if ( this.SliderScrollMode == ScrollMode.ToTouch )
      {
         SetSliderTouchValue (x,y);
      }

    }
    /// <summary>
    /// Relative changes are clamped to min and max; for example 98 + 4 with a max of 100 becomes
    /// 100. Absolute values are stored as given. The event is raised on every path, even when the
    /// value did not change.
    /// </summary>
    private void SetSliderValue(int value, SliderSetValueMode setMode)
    {
      if (setMode == SliderSetValueMode.Relative)
      {
        if (_SliderValue + value > _SliderValueMax)
        {
          _SliderValue = _SliderValueMax;
          this.EnableEvent (this._SliderValue);
          return;
        }
        if (_SliderValue + value < _SliderValueMin)
        {
          _SliderValue = _SliderValueMin;
          this.EnableEvent (this._SliderValue);
          return;
        }
        _SliderValue = _SliderValue + value;
      }
      if (setMode == SliderSetValueMode.Absolut)
      {
        _SliderValue = value;
      }
      this.EnableEvent (this._SliderValue);
    }

    private int ConvertValueToPercent ()
    {
      if (_SliderValueMax  == 0 )
      {
        return -1;
      }
      // The result is truncated; for example 33 of max 60 gives 1.667 × 33 = 55.
      return (int)(100f / (_SliderValueMax ) * _SliderValue);
    }
    /// <summary>
    /// Maps a rectangle index to a button: 0 and 2 pass through, and every other index, including
    /// -1, becomes -1.
    /// </summary>
    private int FindSelectedButton (int selection)
    {
      int buttonSelection= -1;

      switch (selection)
      {
        case 0:
          buttonSelection = 0;
          break;
         case 2:
          buttonSelection= 2;
          break; 
      }
      return buttonSelection;
    }

    private void EnableEvent (int sliderValue)
    {
      if( SliderValueChanged != null )
      {
        SliderValueChanged( this,this._LEDModuleNumber, sliderValue );
      }
    }
    /// <summary>
    /// The top button raises the value and the bottom button lowers it, each by the current step
    /// size.
    /// </summary>
    private void ChangeCurrentValue()
    {
      if (this._SelectedButtonIndex == 0)
      {
        SetSliderValue(this._SliderValueStepSize, SliderSetValueMode.Relative);
      }
      if (this._SelectedButtonIndex == 2)
      {
        SetSliderValue(-this._SliderValueStepSize , SliderSetValueMode.Relative);
      }
    }

    /// <summary>
    /// Maps a y coordinate to a value. Inside the top margin gives max and inside the bottom margin
    /// gives min. Otherwise the value is linear from 0 to max: with a 242 px track and max 100, y
    /// 141 gives yValue 100 and factor 0.5, so the value is 50.
    /// </summary>
    private void SetSliderTouchValue(int x, int y)
    {
      int newTouchValue = this._SliderValueMin - 1; 

      if (y < this._toolbarButtonsRects[1].Top + this._spacePercentline)
      {
        newTouchValue = this._SliderValueMax;  
      }
      else if (y > this._toolbarButtonsRects[1].Bottom - this._spacePercentline)
      {
        newTouchValue = this._SliderValueMin;  
      }
      else
      {
        int yValue = this._toolbarButtonsRects[1].Height - (_spacePercentline * 2) - (y - _toolbarButtonsRects[0].Height - _spacePercentline);
        float factorYtoValue = (float)this._SliderValueMax / (float)(this._toolbarButtonsRects[1].Height - (_spacePercentline * 2));
        newTouchValue = (int)(factorYtoValue * yValue );
      }

      // min - 1 is the "no result" marker; if the computed value equals it, the current value is
      // set again, which still raises the event.
      if (newTouchValue != this._SliderValueMin - 1)
      {
        SetSliderValue(newTouchValue, SliderSetValueMode.Absolut);
      }
      else
      {
        this.SetSliderValue( this._SliderValue, SliderSetValueMode.Absolut);
      }

    }

    /// <summary>
    /// Drops the buffer so OnPaint reallocates it at the new client size, then rebuilds the
    /// rectangles from the new Height.
    /// </summary>
    private void RecalcLayout()
    {
        if( _image != null )
        {
          if( _offscreenBitmap != null )
          {
            _offscreenBitmap.Dispose();
            _offscreenBitmap = null;
            if(_gxOff != null )
              _gxOff.Dispose();
          }

          CalcButtonRectList();
        }
    }

    private int FindSelectedRect( int iX, int iY )
    {
      Point	clickPoint			= new Point( iX, iY );

      int		selectedRec			= -1;
      int pointer = 0;
      int count = 0;
      count   = _toolbarButtonsRects.GetLength(0);
      // Returns the lowest matching index; setting pointer to count ends the loop. The track (1)
      // precedes the thumb (3), so a press on the thumb reports 1.
      for( pointer = 0; pointer < count; pointer++ )
      {
        if( _toolbarButtonsRects[pointer].Contains( clickPoint ) )
        {
          selectedRec = pointer;
          pointer = count;
        }
      }

      return selectedRec;
    }

    private bool IsSliderSelected( int iX, int iY )
    {
      Point	clickPoint = new Point( iX, iY );
      if (_toolbarButtonsRects[3].Contains(clickPoint))
      {
          return true;
      }
      return false;
    }
    private bool IsMiddleRecSelected( int iX, int iY )
    {
      Point clickPoint = new Point( iX, iY );
      if (_toolbarButtonsRects[1].Contains(clickPoint))
      {
          return true;
      }
      return false;
    }

    /// <summary>
    /// Runs on a thread-pool thread. The pointer position, the hit test and Visible are read inside
    /// Invoke on the UI thread. X comes from UIControl.MousePosition and Y from
    /// Control.MousePosition.
    /// </summary>
    private void TimerProc( Object state)
    {
      BRAVOZAVerticalSlider control = (BRAVOZAVerticalSlider) state;
      int currRec = -1;
      int currArea = _SelectedButtonIndex;
      bool visi = false;

      Invoke( (ThreadStart) (
            delegate() 
            {
              Point p = VelmeTro.WinCE.QVGACompactGUI.UIControl.MousePosition;
              p   = new Point( p.X,
                          System.Windows.Forms.Control.MousePosition.Y );
              p   = PointToClient( p );
              currRec = FindSelectedRect( p.X, p.Y );
              currArea = FindSelectedButton( currRec );
              visi = Visible;
            } ) );

      // Stops repeating once the pointer is over a different button or over no button, or the
      // control is hidden. Setting -1 makes the later ticks stop as well.
      if( _SelectedButtonIndex != currArea || ( currArea != 0 && currArea != 2 ) || !visi )
      {
        _timer.Change( -1, _iTimerInterval );
        _SelectedButtonIndex = -1;
        return;
      }

      if( _SelectedButtonIndex != -1 )
      {
        if (_SliderTickAcceleration  == 4)
        {
          _SliderValueStepSize = 4;
        }
        else
        {
          _SliderTickAcceleration++;
        }
        

        // ChangeCurrentValue runs on the UI thread, so SliderValueChanged handlers run there too.
        control.Invoke( (ThreadStart) ( delegate() { control.ChangeCurrentValue (); } ) );

        // The change is marshalled to the UI thread, and so is the repaint, through the stored
        // handler.
        control.Invoke( control._theInvalidateHandler );
      }
    }

    /// <summary>
    /// Bands are tested from the highest down. For example 500 gives Green (above 490 but not above
    /// 560), 450 gives Violet (450 is not above 450), and values above 700 or below 122 give White.
    /// </summary>
    private Color SetWavelengthColor(int nanos )
    {
      if (nanos > 700)
        return Color.White;
      if (nanos > 630)
        return Color.Red;
      if (nanos > 590)
        return Color.Orange;
      if (nanos > 560)
        return Color.Yellow;
      if (nanos > 490)
        return Color.Green;
      if (nanos > 450)
        return Color.Blue;
      if (nanos >= 400)
        return Color.Violet;
      if (nanos >= 300)
        return Color.Purple;
      if (nanos >= 200)
        return Color.DarkViolet;
      if (nanos >= 122)
        return Color.DarkViolet;

      return Color.White;
    }
    #endregion
		#region ---------- standard generated property methods

		/// <summary>
		/// Relayouts only once the images are loaded; the next paint builds a buffer at the new
		/// size.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			if( _image != null )
			{
				RecalcLayout();
			}
		}

    
   #endregion ---------- standard generated property methods

		#region Component Designer generated code
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#endregion

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
	}
}
