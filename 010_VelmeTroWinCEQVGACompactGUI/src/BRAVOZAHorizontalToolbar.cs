using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace VelmeTro.WinCE.QVGACompactGUI
{
  /// <summary>
  /// for developing UIControl compatible controls (controls which could be disabled)
  /// </summary>
  public class BRAVOZAHorizontalToolbar : UIControl
  {
    #region fields

    private bool _bEnabled = true;
    private bool _AutoSize;
    private int _firstVisibleButton;
    private bool _allowAllOff;
    /// <summary>
    /// Marks no selection in _iSelectedRect. Scrolling shifts a selected rectangle index past -1
    /// for items scrolled off to the left, so -1 cannot mark it; this value no scroll reaches.
    /// </summary>
    private const int NoSelectedRect = int.MinValue / 2;
    private int _iSelectedRect = NoSelectedRect;
    private HorizontalAlignment _allignment;
    private Image _image;
    private ToolbarItemCollection _ToolbarItems = new ToolbarItemCollection(0);
    private ImageList _ToolbarItemImageList = new ImageList();

    //Offscreen buffer
    private Bitmap _offscreenBitmap;
    
    //state variables for click handling
    private Boolean _bPushed;

    // modes
    private Boolean _bRGBLine = false;
    private Pen _RGBPenRed = new Pen(Color.Red, 1);
    private Pen _RGBPenGreen = new Pen(Color.Lime, 1);
    private Pen _RGBPenBlue = new Pen(Color.DodgerBlue, 1);

    //Images
    private Bitmap _imgButtonStandard_Left;
    private Bitmap _imgButtonStandard_LeftRight;
    private Bitmap _imgButtonStandard_Middle;
    private Bitmap _imgButtonStandard_Right;
    private Bitmap _imgButtonSelected_LeftRight;
    private Bitmap _imgButtonSelected_Left;
    private Bitmap _imgButtonSelected_Middle;
    private Bitmap _imgButtonSelected_Right;
    private Bitmap _imgButtonDisabled_LeftRight;
    private Bitmap _imgButtonDisabled_Left;
    private Bitmap _imgButtonDisabled_Middle;
    private Bitmap _imgButtonDisabled_Right;
    private Bitmap _imgButtonStandard_LeftScroll;
    private Bitmap _imgButtonStandard_LeftScrollOff;
    private Bitmap _imgButtonStandard_RightScroll;
    private Bitmap _imgButtonStandard_RightScrollOff;
    private Bitmap _imgButtonSelected_LeftScroll;
    private Bitmap _imgButtonSelected_RightScroll;
    private Bitmap _imgButtonDisabled_LeftScroll;
    private Bitmap _imgButtonDisabled_RightScroll;

    //list of rectangles where to draw the images resp. ellipsies (filled as necessary)
    private Rectangle[] _toolbarButtonsRects;
    //number of buttons (via scrollbar) which are currently visible
    //when the toolbar is smaller than the complete width of images of all buttons,
    //a scrollbar will appear and a subset of the full button set
    private int _numVisibleButtons;

    //Font for writing the item text
    private Font _ftCaption;
    private Brush _brushCaptionStandard;
    private Brush _brushCaptionDisabled;

    //Offscreen buffer:
    private Graphics _gxOff;
    private Brush _backBrush;
    private System.Drawing.Imaging.ImageAttributes _imageAttr;
    //marker for disabling mouse events
    private bool _DisableThisMouseEvents = false;
    #endregion

    #region properties

    /// <summary>
    /// turn on and off the AutoSize-Feature
    /// i.e. the control calculates its width 
    /// automatically from the number of buttons
    /// </summary>
    [DefaultValue(false)]
    [EditorBrowsable(EditorBrowsableState.Always)]
    public new bool AutoSize
    {
      set
      {
        _AutoSize = value;
        RecalcLayout();
        Invalidate();
      }
      get
      {
        return _AutoSize;
      }

    }
    [DefaultValue(false)]
    public bool AllowAllOff 
    { 
        get { return _allowAllOff; }
        set { _allowAllOff = value; }
    }

    [DefaultValue(HorizontalAlignment.Left)]
    public HorizontalAlignment ButtonAllignment 
    { 
      get { return _allignment; } 
      set { 
        _allignment = value;
        RecalcLayout();
        Invalidate();
      } 
    }

    public ToolbarItemCollection Items
    {
      set
      {
        _ToolbarItems = value;
        RecalcLayout();
        Invalidate();
      }
      get
      {
        return _ToolbarItems;
      }
    }

    /// <summary>
    /// gets or sets the number of buttons for this toolbar
    /// nevertheless if there is too less space for them,
    /// a slider appears
    /// </summary>
    public int NoOfButtons
    {
      get
      {
        return _ToolbarItems.Count;
      }
      set
      {
        // Negative counts are rejected. Zero is allowed and leaves an empty toolbar.
        if(value < 0)
          throw new ArgumentOutOfRangeException("NoOfButtons");
        // New items are default ToolbarItems added at the end. Shrinking removes from the end, so
        // lower indices keep their items.
        while (_ToolbarItems.Count < value)
        {
          ToolbarItem tbItem = new ToolbarItem();
          _ToolbarItems.Add(tbItem);
        }
        while (_ToolbarItems.Count > value)
        {
          int lastIndex = _ToolbarItems.Count - 1;
          _ToolbarItems.RemoveAt(lastIndex);
        }
        RecalcLayout();
        Invalidate();
      }
    }

    [DefaultValue(-1)]
    public int SelectedButtonIndex 
    { 
      get {
        // _iSelectedRect is a rectangle index, not an item index. With the scrollbar shown,
        // rectangle 0 is the left arrow, so the item is rect + first - 1. For example, first = 2
        // and rect = 3 give item 4.
        if (_iSelectedRect == NoSelectedRect)
          return -1;
        int ret = _iSelectedRect + _firstVisibleButton; 
        if (IsScrollbarVisible) ret--;
        return ret;
      } 
      set { 
        // Values outside -1..NoOfButtons-1 are ignored silently, and the selection stays as it
        // was.
        if( value < -1 || value >= NoOfButtons) 
          return;
        // -1 clears both the rectangle mark and the pushed state, so no button is drawn as
        // selected.
        if (value == -1) 
        {
          this._iSelectedRect = NoSelectedRect; 
          this._bPushed = false;
        }
        else
        {
          // rearrange the selected index if scrollbar
          if (IsScrollbarVisible)
            this._iSelectedRect = value - _firstVisibleButton + 1;
          else
            this._iSelectedRect = value - _firstVisibleButton;
          this._bPushed= true;            
        }
        Invalidate();
      } 
    }
    /// <summary>
    /// sets the image list for the toolbar buttons
    /// every toolbarbutton object has then a corresponding
    /// image index and optional an image index for the state "selected"
    /// </summary>
    /// <see cref="ToolbarItem"/>
    public ImageList ToolbarImageList
    {
      set
      {
        _ToolbarItemImageList = value;
      }
      get
      {
        return _ToolbarItemImageList;
      }
    }

    public bool Enabled
    {
      get
      {
        return _bEnabled;
      }
      set
      {
        _bEnabled = value;
      }
    }

    public bool EnableRGBLine
    {
      set
      {
        _bRGBLine = value;
        Invalidate();
      }
      get
      {
        return _bRGBLine;
      }
    }
    public Boolean DisableMouseEvents
    {
      set
      {
        _DisableThisMouseEvents = value;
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
        // update brush 
        // (only once per color change for better performance)
        if (_backBrush != null)
          _backBrush.Dispose();
        _backBrush = new SolidBrush(value);

      }
    }
    #endregion

    /// <summary>
    /// standard constructor
    /// </summary>
    public BRAVOZAHorizontalToolbar()
    {
      _bPushed = false;
      //Init state of click (scroll) buttons
      _brushCaptionStandard = new SolidBrush(Color.White);
      _brushCaptionDisabled = new SolidBrush(Color.LightGray);
      _ftCaption = new
        Font(FontFamily.GenericSansSerif, 8, FontStyle.Regular);

      // register images
      System.Reflection.Assembly myAssembly = System.Reflection.Assembly.GetExecutingAssembly();
      _backBrush = new SolidBrush(this.BackColor);
      // _image holds the left image and acts as the flag that images were loaded. Painting, layout
      // and resizing all do nothing while it is null.
      _image = _imgButtonStandard_Left = new Bitmap(myAssembly.GetManifestResourceStream("VelmeTro.QVGACompactGUI.Res.ToolbarLeft_standard.bmp"));
      _imgButtonStandard_LeftRight = new Bitmap(myAssembly.GetManifestResourceStream("VelmeTro.QVGACompactGUI.Res.ToolbarLeftRight_standard.bmp"));
      _imgButtonStandard_Middle = new Bitmap(myAssembly.GetManifestResourceStream("VelmeTro.QVGACompactGUI.Res.ToolbarMiddle_standard.bmp"));
      _imgButtonStandard_Right = new Bitmap(myAssembly.GetManifestResourceStream("VelmeTro.QVGACompactGUI.Res.ToolbarRight_standard.bmp"));

      _imgButtonSelected_LeftRight = new Bitmap(myAssembly.GetManifestResourceStream("VelmeTro.QVGACompactGUI.Res.ToolbarLeftRight_selected.bmp"));
      _imgButtonSelected_Left = new Bitmap(myAssembly.GetManifestResourceStream("VelmeTro.QVGACompactGUI.Res.ToolbarLeft_selected.bmp"));
      _imgButtonSelected_Middle = new Bitmap(myAssembly.GetManifestResourceStream("VelmeTro.QVGACompactGUI.Res.ToolbarMiddle_selected.bmp"));
      _imgButtonSelected_Right = new Bitmap(myAssembly.GetManifestResourceStream("VelmeTro.QVGACompactGUI.Res.ToolbarRight_selected.bmp"));

      _imgButtonDisabled_LeftRight = new Bitmap(myAssembly.GetManifestResourceStream("VelmeTro.QVGACompactGUI.Res.ToolbarLeftRight_disabled.bmp"));
      _imgButtonDisabled_Left = new Bitmap(myAssembly.GetManifestResourceStream("VelmeTro.QVGACompactGUI.Res.ToolbarLeft_disabled.bmp"));
      _imgButtonDisabled_Middle = new Bitmap(myAssembly.GetManifestResourceStream("VelmeTro.QVGACompactGUI.Res.ToolbarMiddle_disabled.bmp"));
      _imgButtonDisabled_Right = new Bitmap(myAssembly.GetManifestResourceStream("VelmeTro.QVGACompactGUI.Res.ToolbarRight_disabled.bmp"));

      _imgButtonStandard_LeftScroll = new Bitmap(myAssembly.GetManifestResourceStream("VelmeTro.QVGACompactGUI.Res.ToolbarLeftScroll_standard.bmp"));
      _imgButtonStandard_LeftScrollOff = new Bitmap(myAssembly.GetManifestResourceStream("VelmeTro.QVGACompactGUI.Res.ToolbarLeftScrollOff_standard.bmp"));
      _imgButtonStandard_RightScroll = new Bitmap(myAssembly.GetManifestResourceStream("VelmeTro.QVGACompactGUI.Res.ToolbarRightScroll_standard.bmp"));
      _imgButtonStandard_RightScrollOff = new Bitmap(myAssembly.GetManifestResourceStream("VelmeTro.QVGACompactGUI.Res.ToolbarRightScrollOff_standard.bmp"));

      _imgButtonSelected_LeftScroll = new Bitmap(myAssembly.GetManifestResourceStream("VelmeTro.QVGACompactGUI.Res.ToolbarLeftScroll_selected.bmp"));
      _imgButtonSelected_RightScroll = new Bitmap(myAssembly.GetManifestResourceStream("VelmeTro.QVGACompactGUI.Res.ToolbarRightScroll_selected.bmp"));

      _imgButtonDisabled_LeftScroll = new Bitmap(myAssembly.GetManifestResourceStream("VelmeTro.QVGACompactGUI.Res.ToolbarLeftScroll_disabled.bmp"));
      _imgButtonDisabled_RightScroll = new Bitmap(myAssembly.GetManifestResourceStream("VelmeTro.QVGACompactGUI.Res.ToolbarRightScroll_disabled.bmp"));
        
      if (_image != null)
      {
          //Make the key colour transparent when drawing the images
          _imageAttr = new System.Drawing.Imaging.ImageAttributes();
          // Every DrawImage call passes _imageAttr, so the key colour is left out of both the
          // frame images and the item images.
          _imageAttr.SetColorKey(BackgroundImageColor(_image), BackgroundImageColor(_image));     
      }
      
      RecalcLayout();
    }

    /// <summary>
    /// when this control is drawn
    /// </summary>
    /// <param name="e">the graphical paramter of the event call</param>
    protected override void OnPaint(PaintEventArgs e)
    {
        if (_image != null)
        {

            //Use a bitmap for double buffering
            if (_offscreenBitmap == null)
            {
                // The buffer is created lazily at the current client size. RecalcLayout drops it
                // so a resize gets a new one.
                _offscreenBitmap = new Bitmap(ClientSize.Width, ClientSize.Height);
                _gxOff = Graphics.FromImage(_offscreenBitmap);
            }

            // background
            _gxOff.FillRectangle(_backBrush, ClientRectangle);

            //Draw all objects in the offscreen bitmap
            // only call into drawing routines if we really have an image
            if (_image != null)
            {
                // Frames are drawn first so that images, captions and bars appear on top of them.
                DrawButtons();
                for (int i = 0; i < NoOfButtons; i++)
                {
                    // With the scrollbar shown, only items from _firstVisibleButton on are drawn.
                    // The Draw helpers also skip items past the last middle slot.
                    if (!IsScrollbarVisible || i >= _firstVisibleButton)
                    {
                        if (!IsScrollbarVisible || ((i - _firstVisibleButton) <= _toolbarButtonsRects.Length - 2))
                            if (i < _ToolbarItems.Count)
                            {
                                DrawImage(i);
                                DrawText(i);
                                if (_bRGBLine)
                                {
                                    DrawRGBLine(i, NoOfButtons);
                                }
                            }
                    } 
                }
            }
            //Switch offscreen bitmap with visible one at once.
            e.Graphics.DrawImage(_offscreenBitmap, 0, 0);
        }
    }

    /// <summary>
    /// this method draws a red, a green and a blue bar on the button
    /// </summary>
    /// <param name="iButtonIndex">index of button, even with scroll</param>
    private void DrawRGBLine(int iButtonIndex, int iMaxButton)
    {
        //find correct index 
        int iFixedButtonIndex = -1;
        bool bRGBLine=false;
        if (!IsScrollbarVisible)
        {
            iFixedButtonIndex = iButtonIndex; 
            bRGBLine= _ToolbarItems[iButtonIndex].EnableRGBLine; 
        }
        else if ((iButtonIndex - _firstVisibleButton) < (_numVisibleButtons - 2))
        {
            // The item is mapped to its rectangle past the left arrow, using the same rect = item
            // + 1 - first rule as the selection.
            iFixedButtonIndex = iButtonIndex + 1 - _firstVisibleButton;
            bRGBLine=  _ToolbarItems[iButtonIndex].EnableRGBLine; 
        }
        int iSpaceFromLeftOfButton = 8; 

        // this is the index into the r, g and b corridor 
        if (bRGBLine && iFixedButtonIndex > -1 && iFixedButtonIndex < _toolbarButtonsRects.Length)
        {
            // split a line into 3
            // where does the button text start and where does it end ?
            int iTextWidthTotal = _toolbarButtonsRects[iFixedButtonIndex].Width - 2 * iSpaceFromLeftOfButton;
            // The caption area, the button width minus 8 on each side, is split into three equal
            // bars. For example, width 40 gives 24, so bars 8 wide.
            int iWidthSingleLine = iTextWidthTotal / 3;
            int iLeft = -1;
            int iRight = -1;
            int iTop = -1;
            for (int iRGB = 0; iRGB < 3; iRGB++)
            {
                // "smooth touch" is neccessarry
                if(iButtonIndex == 0 && iRGB == 0)
                    iSpaceFromLeftOfButton += 2;
                if(iButtonIndex == iMaxButton-1 && iRGB == 0)
                    iSpaceFromLeftOfButton -= 2;

                iLeft = _toolbarButtonsRects[iFixedButtonIndex].Left + iSpaceFromLeftOfButton + iRGB * iWidthSingleLine;
                iRight = _toolbarButtonsRects[iFixedButtonIndex].Left + iSpaceFromLeftOfButton + (iRGB + 1) * iWidthSingleLine-1;
                // The bars are drawn 7 pixels below the button top.
                iTop= _toolbarButtonsRects[iFixedButtonIndex].Top + 7;
                if (iRGB == 0)
                    _gxOff.DrawLine(_RGBPenRed, iLeft, iTop, iRight,iTop);
                else if (iRGB == 1)
                    _gxOff.DrawLine(_RGBPenGreen, iLeft, iTop, iRight,iTop);
                else if (iRGB == 2)
                    _gxOff.DrawLine(_RGBPenBlue, iLeft, iTop, iRight, iTop);

            }
            
        }
    }

    /// <summary>
    /// draws the background of all buttons
    /// there are 3 cases depending if the toolbar
    /// has to scroll or not
    /// leftmost and rightmost button are always present 
    /// </summary>
    private void DrawButtons()
    {
      // One visible button uses its own image with both borders. Zero visible buttons draw no
      // frame.
      if (_numVisibleButtons == 1)
      {
        DrawSingleButton();
        return;
      }
      if (_numVisibleButtons > 1)
      {
        DrawLeftButton();
        DrawMiddleButtons();
        DrawRightButton();
      }
    }

    /// <summary>
    /// draws the left button
    /// (both scroll and non-scroll implementations)
    /// </summary>
    private void DrawLeftButton()
    {
      Rectangle buttonRect = _toolbarButtonsRects[0];
      if (!IsScrollbarVisible)
      {
        // left button
        if (_bPushed && _iSelectedRect == 0)
          _gxOff.DrawImage(_imgButtonSelected_Left, buttonRect, 0, 0, _imgButtonSelected_Left.Width, _imgButtonSelected_Left.Height, GraphicsUnit.Pixel, _imageAttr);
        else if (_bEnabled)
          _gxOff.DrawImage(_imgButtonStandard_Left, buttonRect, 0, 0, _imgButtonStandard_Left.Width, _imgButtonStandard_Left.Height, GraphicsUnit.Pixel, _imageAttr);
        else
          _gxOff.DrawImage(_imgButtonDisabled_Left, buttonRect, 0, 0, _imgButtonDisabled_Left.Width, _imgButtonDisabled_Left.Height, GraphicsUnit.Pixel, _imageAttr);
      }
      else
      {
        if (_bEnabled)
        {
          // The left arrow shows its active image only when there are items before the first
          // visible one.
          if (CanScrollRight)
            _gxOff.DrawImage(_imgButtonStandard_LeftScroll, buttonRect, 0,0, _imgButtonStandard_LeftScroll.Width, _imgButtonStandard_LeftScroll.Height, GraphicsUnit.Pixel, _imageAttr);
          else
            _gxOff.DrawImage(_imgButtonStandard_LeftScrollOff, buttonRect, 0, 0, _imgButtonStandard_LeftScroll.Width, _imgButtonStandard_LeftScroll.Height, GraphicsUnit.Pixel, _imageAttr);
        }
        else
            _gxOff.DrawImage(_imgButtonDisabled_LeftScroll, buttonRect, 0, 0, _imgButtonDisabled_LeftScroll.Width, _imgButtonDisabled_LeftScroll.Height, GraphicsUnit.Pixel, _imageAttr);

      }

    }

    /// <summary>
    /// draws the midlle buttons
    /// </summary>
    private void DrawMiddleButtons()
    {
      // Middle frames fill the slots between the two end rectangles. In scroll mode these are the
      // item slots.
      for (int i = 1; i <= _numVisibleButtons - 2; i++)
      {
        Rectangle buttonRect = _toolbarButtonsRects[i];
        if (_bPushed && _iSelectedRect == i)
          _gxOff.DrawImage(_imgButtonSelected_Middle, buttonRect, 0, 0, _imgButtonSelected_Middle.Width, _imgButtonSelected_Middle.Height, GraphicsUnit.Pixel, _imageAttr);
        else if (_bEnabled)
          _gxOff.DrawImage(_imgButtonStandard_Middle, buttonRect, 0, 0, _imgButtonStandard_Middle.Width, _imgButtonStandard_Middle.Height, GraphicsUnit.Pixel, _imageAttr);
        else
          _gxOff.DrawImage(_imgButtonDisabled_Middle, buttonRect, 0, 0, _imgButtonDisabled_Middle.Width, _imgButtonDisabled_Middle.Height, GraphicsUnit.Pixel, _imageAttr);
      }
    }

    /// <summary>
    /// draws the right button
    /// (both scroll and non-scroll implementations)
    /// </summary>
    private void DrawRightButton()
    {
      if (!IsScrollbarVisible)
      {
        Rectangle buttonRect = _toolbarButtonsRects[_toolbarButtonsRects.Length - 1];
        if (_bPushed && _iSelectedRect == _toolbarButtonsRects.Length - 1)
          _gxOff.DrawImage(_imgButtonSelected_Right, buttonRect, 0, 0, _imgButtonSelected_Right.Width, _imgButtonSelected_Right.Height, GraphicsUnit.Pixel, _imageAttr);
        else if (_bEnabled)
          _gxOff.DrawImage(_imgButtonStandard_Right, buttonRect, 0, 0, _imgButtonStandard_Right.Width, _imgButtonStandard_Right.Height, GraphicsUnit.Pixel, _imageAttr);
        else
          _gxOff.DrawImage(_imgButtonDisabled_Right, buttonRect, 0, 0, _imgButtonStandard_Right.Width, _imgButtonStandard_Right.Height, GraphicsUnit.Pixel, _imageAttr);

      }
      else
      {
        Rectangle buttonRect = _toolbarButtonsRects[_toolbarButtonsRects.Length - 1];
        if (_bEnabled)
        {
          // The right arrow is active while items remain after the last visible slot.
          if (CanScrollLeft)
            _gxOff.DrawImage(_imgButtonStandard_RightScroll, buttonRect, 0, 0, _imgButtonStandard_RightScroll.Width, _imgButtonStandard_RightScroll.Height, GraphicsUnit.Pixel, _imageAttr);
          else
            _gxOff.DrawImage(_imgButtonStandard_RightScrollOff, buttonRect, 0, 0, _imgButtonStandard_RightScroll.Width, _imgButtonStandard_RightScroll.Height, GraphicsUnit.Pixel, _imageAttr);
        }
        else
          _gxOff.DrawImage(_imgButtonDisabled_RightScroll, buttonRect, 0, 0, _imgButtonStandard_RightScroll.Width, _imgButtonStandard_RightScroll.Height, GraphicsUnit.Pixel, _imageAttr);

      }
    }
    /// <summary>
    /// if only one single button is visible, 
    /// then a special drawing is needed
    /// (it has its own images since it needs also
    /// a left and a right border)
    /// </summary>
    private void DrawSingleButton()
    {
      Rectangle buttonRect = _toolbarButtonsRects[0];
      if (_bPushed && _iSelectedRect == 0)
        _gxOff.DrawImage(_imgButtonSelected_LeftRight, buttonRect, 0, 0, _imgButtonSelected_LeftRight.Width, _imgButtonSelected_LeftRight.Height, GraphicsUnit.Pixel, _imageAttr);
      else if (_bEnabled)
        _gxOff.DrawImage(_imgButtonStandard_LeftRight, buttonRect, 0, 0, _imgButtonStandard_LeftRight.Width, _imgButtonStandard_LeftRight.Height, GraphicsUnit.Pixel, _imageAttr);
      else
        _gxOff.DrawImage(_imgButtonDisabled_LeftRight, buttonRect, 0, 0, _imgButtonDisabled_LeftRight.Width, _imgButtonDisabled_LeftRight.Height, GraphicsUnit.Pixel, _imageAttr);
    }

    /// <summary>
    /// draws the text for a button
    /// the text is centered on the button
    /// </summary>
    /// <param name="buttonIndex">index of the relevant button</param>
    private void DrawText(int buttonIndex)
    {
      string text = _ToolbarItems[buttonIndex].Text;
      // Empty captions are skipped before measuring.
      if (text.Length == 0) 
        return;
      SizeF textSize = _gxOff.MeasureString(text, _ftCaption);
      if (!IsScrollbarVisible)
      {
        // without scollbar, text is indented by 2 from then buttons
        float xTextPos = (_toolbarButtonsRects[buttonIndex].Width - textSize.Width) / 2;
        if (buttonIndex == 0)
          xTextPos += 2;
        if (buttonIndex == NoOfButtons - 1)
          xTextPos -= 2;
        float yTextPos = (_toolbarButtonsRects[buttonIndex].Height - textSize.Height) / 2;
        if (this._bEnabled)
          _gxOff.DrawString(text, _ftCaption, _brushCaptionStandard, _toolbarButtonsRects[buttonIndex].Left + xTextPos, _toolbarButtonsRects[buttonIndex].Top + yTextPos);
        else
          _gxOff.DrawString(text, _ftCaption, _brushCaptionDisabled, _toolbarButtonsRects[buttonIndex].Left + xTextPos, _toolbarButtonsRects[buttonIndex].Top + yTextPos);
      }
      else
      {
        // check if text is ouside the okay region
        if ((buttonIndex - _firstVisibleButton) < (_numVisibleButtons - 2))
        {
          // with scollbar, text is centered (no indention)
          float xTextPos = (_toolbarButtonsRects[buttonIndex + 1 - _firstVisibleButton].Width - textSize.Width) / 2;
          float yTextPos = (_toolbarButtonsRects[buttonIndex + 1 - _firstVisibleButton].Height - textSize.Height) / 2;
          if (this._bEnabled)
            _gxOff.DrawString(text, _ftCaption, _brushCaptionStandard, _toolbarButtonsRects[buttonIndex + 1 - _firstVisibleButton].Left + xTextPos, 
              _toolbarButtonsRects[buttonIndex + 1 - _firstVisibleButton].Top + yTextPos);
          else
            _gxOff.DrawString(text, _ftCaption, _brushCaptionDisabled, _toolbarButtonsRects[buttonIndex + 1 - _firstVisibleButton].Left + xTextPos, 
              _toolbarButtonsRects[buttonIndex + 1 - _firstVisibleButton].Top + yTextPos);
        }
      }
    }
    /// <summary>
    /// for drawing the correct image for a toolbar button,
    /// the imagelist with the images has to be set
    /// the selected button uses its selected image (if any)
    /// </summary>
    /// <param name="buttonIndex">index of the relevant button</param>
    private void DrawImage(int buttonIndex)
    {
      if (_ToolbarItemImageList == null) return; // no ImageList, no image !!!

      ToolbarItem item = _ToolbarItems[buttonIndex];
      int choosenImage;
      int sel ;
      if (IsScrollbarVisible)
        sel = _iSelectedRect - 1 + _firstVisibleButton;
      else
        sel =_iSelectedRect;

      if (sel != buttonIndex)
        choosenImage = item.ImageIndex;
      else
      {
        choosenImage = item.ImageIndexSelected;
        // Items without a selected image fall back to their normal image while selected.
        if (choosenImage == -1 && item.ImageIndex != -1)
          choosenImage = item.ImageIndex; // that acts as default selected image
      }
      // no image, no drawing
      if (choosenImage < 0) return;
      Rectangle irect;
      
      if (!IsScrollbarVisible)
      {
        // without scroll simple calc, left and right buttons are smaller!
        int xImgPos = (_toolbarButtonsRects[buttonIndex].Width - _ToolbarItemImageList.Images[choosenImage].Width) / 2;
        // The edge buttons are shifted 2 pixels inward to match the caption offset in DrawText.
        if (buttonIndex == 0)
          xImgPos += 2;
        if (buttonIndex == NoOfButtons - 1)
          xImgPos -= 2;

        int yImgPos = (_toolbarButtonsRects[buttonIndex].Height - _ToolbarItemImageList.Images[choosenImage].Height) / 2;
        irect = new Rectangle(
          _toolbarButtonsRects[buttonIndex].Left + xImgPos,
          _toolbarButtonsRects[buttonIndex].Top + yImgPos,
          _ToolbarItemImageList.Images[choosenImage].Width,
          _ToolbarItemImageList.Images[choosenImage].Height);
      }
      else
      {
        // with scroll, images are centered, then calculated from index
        // determine real button position in toolbarrects with respect
        // to the first visible button

        // draw if and only if param is in the okay region
        if ((buttonIndex - _firstVisibleButton) < (_numVisibleButtons - 2))
        {
          Rectangle buttonRect = _toolbarButtonsRects[buttonIndex + 1 - _firstVisibleButton];

          int xImgPos = (buttonRect.Width - _ToolbarItemImageList.Images[choosenImage].Width) / 2;
          int yImgPos = (buttonRect.Height - _ToolbarItemImageList.Images[choosenImage].Height) / 2;
          irect = new Rectangle(
            buttonRect.Left + xImgPos,
            buttonRect.Top + yImgPos,
            _ToolbarItemImageList.Images[choosenImage].Width,
            _ToolbarItemImageList.Images[choosenImage].Height);
        }
        else
          return;
      }
      _gxOff.DrawImage(_ToolbarItemImageList.Images[choosenImage], irect, 0, 0, _ToolbarItemImageList.Images[choosenImage].Width, _ToolbarItemImageList.Images[choosenImage].Height, GraphicsUnit.Pixel, _imageAttr);
    }

    /// <summary>
    /// we have a seamless integration into the background,
    /// thus do not draw any client background 
    /// </summary>
    /// <param name="e">ignored</param>
    protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs e)
    {
      // thats for _NOT_ drawing any client background
      // no clearing necessary
    }

    /// <summary>
    /// empty on purpose
    /// </summary>
    /// <param name="e"></param>
    protected override void OnClick(EventArgs e)
    {
      // empty on purpose, exchange OnMouseDown
    }

    protected override void OnMouseDown(MouseEventArgs e)
    {
      if (_DisableMouseEvents > 0) return;
      if (_DisableThisMouseEvents) return;
      if (!_bEnabled) return; // ignore mouse events if we are disabled

      _bPushed = true;
      // A press outside every rectangle returns -1 and changes nothing, but _bPushed is still set.
      int iSelectedButton = FindSelectedRect(e.X,e.Y);
      if (iSelectedButton >= 0)
      {
        if (!IsScrollbarVisible)
        { 
          // trivial case
          if (iSelectedButton != _iSelectedRect)
          {
            _iSelectedRect = iSelectedButton;
            Invalidate();
          }
          else if (_allowAllOff)
          {
              _iSelectedRect = NoSelectedRect;
              Invalidate();
          }
          // Click is raised here on press instead of in OnClick, which is left empty. Listeners
          // see the new selection at once.
          base.OnMouseDown(e);
          base.OnClick(e);
        }
        else
        {
          //determine if we are on a left/right sliding arrow
          //and if yes if we can slide any further
          if (iSelectedButton == 0 && iSelectedButton <= NoOfButtons)
          {
            // ignore mouse talk if we cannot scroll right any further
            if (CanScrollRight)
            {
              // This moves the view one item back. Raising _iSelectedRect by one keeps the mark on
              // the same item, since item = rect + first - 1 must stay unchanged.
              _firstVisibleButton--;
              // again we should _NOT_ suppress the _iSelectedButton mark to scroll it discretly...
              if (_iSelectedRect != NoSelectedRect)
                _iSelectedRect++;
              Invalidate();
            }
            // Arrow presses return before base.OnMouseDown and base.OnClick, so scrolling never
            // raises MouseDown or Click to listeners.
            return;
          }
          else if (iSelectedButton == _toolbarButtonsRects.Length - 1)
          {
            if (CanScrollLeft)
            {
              // This moves the view one item forward. Lowering _iSelectedRect keeps the selected
              // item fixed. The mark may move onto an arrow rectangle or below 0 when the item
              // leaves view.
              _firstVisibleButton++;
              if (_iSelectedRect != NoSelectedRect)
                _iSelectedRect--;
              Invalidate();
            }
            return;
          }
          // otherwise if we click on a valid thing
          else if (iSelectedButton >= 0 && (iSelectedButton + _firstVisibleButton) <= NoOfButtons)
          {
            if (iSelectedButton != _iSelectedRect)
            {
              _iSelectedRect = iSelectedButton;
              Invalidate();
            }
            else if (iSelectedButton == _iSelectedRect)
            {
                if (_allowAllOff)
                    _iSelectedRect = NoSelectedRect; // turn rect off
                Invalidate();
            }
          }
          base.OnMouseDown(e);
          base.OnClick(e);
        }
      }
    }

    /// <summary>
    /// whether buttons before the first visible one are hidden
    /// (shown on the left button)
    /// </summary>
    private bool CanScrollRight
    {
      get
      {
        // Items before the first visible one exist only when the view has been moved forward.
        return _firstVisibleButton > 0;
      }
    }

    /// <summary>
    /// whether buttons after the last visible one are hidden
    /// (shown on the right button)
    /// </summary>
    private bool CanScrollLeft
    {
      get
      {
        // Only _numVisibleButtons - 2 middle slots show items, because the two arrows take the
        // ends. For example, first = 3 with 4 slots shows items 3 and 4, and more remain while 5 <
        // Count.
        return (_firstVisibleButton + _numVisibleButtons - 2) < _ToolbarItems.Count;
      }
    }

    /// <summary>
    /// calculates number of buttons visible for the specified width
    /// calculation respects with or without scroll mochanism
    /// </summary>
    /// <param name="width">the width to consider</param>
    /// <param name="withScrollbar">with or without scrollbar</param>
    /// <returns>the number of visible buttons</returns>
    private int CalcNumberOfVisibleButtons(int width, bool withScrollbar)
    {
      if (withScrollbar)
      {
        // minimal with is 2 arrows and one middle (if zero middle width, then we have a problem)
        if (width < CalcMinWidth(true /* for wscrollbar*/))
          return 0;
        // Whole middle buttons that fit between the two arrows. For example, width 100, arrows 15
        // each and middle 30 give floor(70 / 30) = 2, so the result is 4 including the arrows.
        int WidthOverhead = width - _imgButtonStandard_LeftScroll.Width - _imgButtonStandard_RightScroll.Width;
        int toolbarbuttons = (int)Math.Floor(((float)WidthOverhead) / ((float)_imgButtonStandard_Middle.Width));
        return toolbarbuttons + 2; // consider the two arrow buttons too
      }
      else  // or without scrollbar
      {
        // minimal width has to be calculated sperately
        if (width < _imgButtonSelected_LeftRight.Width)
          return 0;
        if (width < _imgButtonStandard_Left.Width + _imgButtonStandard_Right.Width)
          return 1;
        if (width < _imgButtonStandard_Left.Width + _imgButtonStandard_Middle.Width + _imgButtonStandard_Right.Width)
          return 2;
        // For example, edges 20 each, middle 30 and width 130 give floor(90 / 30) = 3 middles, so
        // 5 buttons.
        int WidthOverhead = width - _imgButtonStandard_Left.Width - _imgButtonStandard_Right.Width;
        int toolbarbuttons = (int)Math.Floor(((float)WidthOverhead) / ((float)_imgButtonStandard_Middle.Width));
        return toolbarbuttons + 2; // consider left and right button
      }
    }

    /// <summary>
    /// helper
    /// calculates max with of toolbar control
    /// if numberOfButtons will be displayed
    /// </summary>
    /// <param name="numberOfButtons">number of buttons to calculate the width for</param>
    /// <param name="withScrollbar">whether this is a scroll option calculation</param>
    /// <returns>max width for the toolbar</returns>
    private int CalcMaxWidth(int numberOfButtons, bool withScrollbar)
    {
      if (withScrollbar)
        return _imgButtonStandard_LeftScroll.Width + (numberOfButtons - 2) * _imgButtonStandard_Middle.Width + _imgButtonStandard_RightScroll.Width;
      else
      {
        if (numberOfButtons == 0)
          return 0;
        // One button uses the combined left-right image instead of separate left and right ends.
        if (numberOfButtons == 1)
          return _imgButtonStandard_LeftRight.Width;
        if (numberOfButtons == 2)
          return _imgButtonStandard_Left.Width + _imgButtonStandard_Right.Width;
        return _imgButtonStandard_Left.Width + (numberOfButtons - 2) * _imgButtonStandard_Middle.Width + _imgButtonStandard_Right.Width;
      }
    }

    /// <summary>
    /// minimum width for the two scroll modes
    /// </summary>
    /// <param name="withScrollbar">returns tthe appropriate min width</param>
    /// <returns></returns>
    private int CalcMinWidth(bool withScrollbar)
    {
      if (withScrollbar)
        return _imgButtonStandard_LeftScroll.Width + _imgButtonStandard_Middle.Width + _imgButtonStandard_RightScroll.Width;
      else
        return _imgButtonStandard_LeftRight.Width;
    }

    /// <summary>
    /// if we resize this object, then the coords & the rectangle shall be recalcuated
    /// </summary>
    /// <param name="e"></param>
    protected override void OnResize(EventArgs e)
    {
      if (_image != null)
      {
          // Under AutoSize, the width comes from RecalcLayout. Outside resizes are ignored so they
          // cannot undo it.
          if (_AutoSize)
          {
              // IGNORE ALL resize commands if automatic is turned on
              return;
          }
          RecalcLayout();
      }
    }

    /// <summary>
    /// returns whether the width is too small for all buttons
    /// </summary>
    public bool IsScrollbarVisible
    {
      get
      {
        if (_AutoSize)
          return false; // with auto size => no scrollbar because we always set enough width
        // The scrollbar appears whenever the control is narrower than all items laid out without
        // scrolling. AutoSize always skips this, because it widens the control to fit.
        return Width < CalcMaxWidth(NoOfButtons, false);
      }
    }

    /// <summary>
    /// the color of the images which is drawn transparent
    /// </summary>
    private Color BackgroundImageColor(Image image)
    {
        // Pixels of this magenta key colour are drawn transparent. The image argument is not
        // consulted.
        return Color.FromArgb(255, 0, 255);
    }

    private void RecalcLayout()
    {
      if (_image != null)
      {

        // The offscreen bitmap is released so that OnPaint recreates it at the current ClientSize.
        if (_offscreenBitmap != null)
        {
          _offscreenBitmap.Dispose();
          _offscreenBitmap = null;
          if (_gxOff != null)
            _gxOff.Dispose();
        }

        // if not scrollbar => only draw _numVisibleButtons no matter what width
        if (!IsScrollbarVisible)
          _numVisibleButtons = NoOfButtons;
        else
          _numVisibleButtons = CalcNumberOfVisibleButtons(Width, true /*with scrollbar*/);

        // if autosize => resize after visible no of buttons
        if (_AutoSize)
        {
            // Right alignment keeps the right edge fixed while the width changes. For example,
            // Right = 240 and w = 90 place X at 150. Other alignments keep X.
            Rectangle rect = Bounds;
            int w = CalcWidth();
            if (_allignment == HorizontalAlignment.Right)
            {
                // Setting Bounds raises a resize. OnResize returns early under AutoSize, so this
                // does not run the layout again.
                Bounds = new Rectangle(rect.Right- w, rect.Y, w, rect.Height);           
            }
            else
            {
                // other alignments keep X and only take the new width
                Bounds = new Rectangle(rect.X, rect.Y, w, rect.Height);
            }
        }

        // calculate rectangle list
        CalcButtonRectList();
      }
    }

    private int CalcWidth()
    {
        return CalcMaxWidth(_numVisibleButtons, IsScrollbarVisible);
    }

    private void CalcButtonRectList()
    {
      // start position of buttons
      int xPosition = 0;
      switch (_allignment)
      {
          case HorizontalAlignment.Left:
              break;
          case HorizontalAlignment.Right:
              // Any width left over from the button strip is put on the left. For example, width
              // 240 and strip 200 give x = 40.
              xPosition = Size.Width - CalcWidth();
              break;
          case HorizontalAlignment.Center:
              // Centered alignment puts half the leftover on each side. For example, width 240 and
              // strip 200 give x = 20.
              xPosition = (Size.Width - CalcWidth()) / 2;
              break;
      }

      // single button handling
      if (!IsScrollbarVisible)
      {
        int size = NoOfButtons;
        // Without scrolling there is one rectangle per item, so rectangle i is item i. With zero
        // items the array is empty.
        _toolbarButtonsRects = new Rectangle[size];
        for (int i = 0; i < size; i++)
        {
          if (i == 0)
          {
            // left button
            _toolbarButtonsRects[i] = new Rectangle(xPosition, 0, _imgButtonStandard_Left.Width, _imgButtonStandard_Left.Height);
            xPosition += _imgButtonStandard_Left.Width;
          }
          else if (i == size - 1)
          {
            // right button
            _toolbarButtonsRects[i] = new Rectangle(xPosition, 0, _imgButtonStandard_Right.Width, _imgButtonStandard_Right.Height);
          }
          else
          {
            _toolbarButtonsRects[i] = new Rectangle(xPosition, 0, _imgButtonStandard_Middle.Width, _imgButtonStandard_Middle.Height);
            xPosition += _imgButtonStandard_Middle.Width;
          }
        }
      }
      else
      {
        // we need a minimum of three elements: left and right buttons & one middle
        int size = _numVisibleButtons;
        // The scroll layout always keeps at least the two arrows and one middle slot, even when
        // _numVisibleButtons reports fewer.
        if (size < 3)
          size = 3;
        _toolbarButtonsRects = new Rectangle[size];
        for (int i = 0; i < size; i++)
        {
          if (i == 0)
          {
            // left button
            _toolbarButtonsRects[i] = new Rectangle(xPosition, 0, _imgButtonStandard_LeftScroll.Width, _imgButtonStandard_LeftScroll.Height);
            // x moves by the width of the standard left image, not by the width of the scroll
            // arrow image.
            xPosition += _imgButtonStandard_Left.Width;
          }
          else if (i == size - 1)
          {
            // right button
            _toolbarButtonsRects[i] = new Rectangle(xPosition, 0, _imgButtonStandard_RightScroll.Width, _imgButtonStandard_RightScroll.Height);
          }
          else
          {
            _toolbarButtonsRects[i] = new Rectangle(xPosition, 0, _imgButtonStandard_Middle.Width, _imgButtonStandard_Middle.Height);
            xPosition += _imgButtonStandard_Middle.Width;
          }
        }
      }
    }

    /// <summary>
    /// finds the rectangle which the user selected when having a mouse click
    /// </summary>
    /// <param name="iX">horiz. position of click</param>
    /// <param name="iY">vert. position of click</param>
    /// <returns>the index of the rectangle area which was hit</returns>
    private int FindSelectedRect(int iX, int iY)
    {
      Point p = new Point(iX, iY);
      int iRect = -1;
      int i = 0;
      int size = 0;
      size = _toolbarButtonsRects.GetLength(0);

      while (i < size)
      {
        if (_toolbarButtonsRects[i].Contains(p))
        {
          iRect = i;
          // Setting i to size ends the loop after the first hit, so the lowest-indexed rectangle
          // containing the point wins.
          i = size;
        }
        i++;
      }
      // Returns -1 when the point is outside every rectangle.
      return iRect;
    }

  }

}
