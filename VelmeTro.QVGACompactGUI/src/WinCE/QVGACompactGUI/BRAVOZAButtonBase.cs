using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using VelmeTro.QVGACompactGUI;

namespace VelmeTro.WinCE.QVGACompactGUI
{
  /// <summary>
  /// Owner-drawn image button. Derived classes must set the button images, font, brushes, _imgRect
  /// and _imageAttr before the first paint; this class only chooses and draws them.
  /// </summary>
  public class BRAVOZAButtonBase : UIControl
  {
    #region MEMBERS

    /// <summary>
    /// -1 means no icon from the ImageList. When left at -1, the selected and disabled indices fall
    /// back to ImageIndex.
    /// </summary>
    protected int _iImageIndex = -1;
    protected int _iImageIndexSelected = -1;
    protected int _iImageIndexDisabled = -1;

    #endregion

    #region PUBLIC PROPERTIES
    /// <summary>
    /// Indicates whether the button is checked.
    /// </summary>
    [DefaultValue(false)]
    public bool Checked
    {
      get 
      {
        return _pushed;
      }
      set
      {
        // Only check buttons accept an external Checked value; for other button types the
        // assignment is ignored.
        if (_buttonType == ButtonType.CheckButton)
        {
          _pushed = value;
          Invalidate();
        }
      }
    }

    /// <summary>
    /// AutoCheck toggles ButtonType CheckButton between "Up" and "Down"
    /// </summary>
    [DefaultValue(true)]
    public bool AutoCheck
    {
      get { return _autoCheck; }
      set { _autoCheck = value; }
    }
    protected bool _autoCheck = true;

    public ButtonType ButtonType
    {
      get { return _buttonType; }
      set { _buttonType = value; }
    }

    /// <summary>
    /// Define a non standard button background a other than black
    /// </summary>
    [DefaultValue(-1)]
    public int ImageIndex
    {
      get { return _iImageIndex; }
      set { _iImageIndex = value; }
    }

    [DefaultValue(-1)]
    public int ImageIndexSelected
    {
      get { return _iImageIndexSelected; }
      set { _iImageIndexSelected = value; }
    }

    [DefaultValue(-1)]
    public int ImageIndexDisabled
    {
      get { return _iImageIndexDisabled; }
      set { _iImageIndexDisabled = value; }
    }

    [DefaultValue(false)]
    public bool BlackSelectedBackground
    {
      get { return _blackSelectedBackground; }
      set
      {
        // This swaps only the images loaded at this moment, so set it after the images exist. True
        // remembers the selected image and shows the standard one instead; false restores it.
        _blackSelectedBackground = value;
        if (value == true)
        {
          _imgButtonSelectedOld = _imgButtonSelected;
          _imgButtonSelected = _imgButtonStandard;
        }
        else
        {
          if (_imgButtonSelectedOld != null)
            _imgButtonSelected = _imgButtonSelectedOld;
        }
      }
    }

    /// <summary>
    /// Image list for the buttons
    /// </summary>
    public ImageList ImageList
    {
      get { return _ImageList; }
      set { _ImageList = value; }
    }

    /// <summary>
    /// Indicates whether the button is blinking.
    /// </summary>
    [DefaultValue(false)]
    public bool Blinking
    {
      get 
      {
        return _isBlinking;
      }
      set
      {
        if (_isBlinking == value)
        {
          return;
        }
        _isBlinking = value;

        // if we want to blink...
        if (_isBlinking) 
        {
          // The timer is created once and reused. A Windows Forms timer ticks on the UI thread.
          if (null == _blinkTimer)
          {
            _blinkTimer = new Timer();
            // 700 ms per phase, so one on/off cycle takes 1.4 s.
            _blinkTimer.Interval = 700;
            _blinkTimer.Tick += DoBlink;
          }

          // The blink phase is set without a repaint, so it shows on the next paint; the first
          // tick then switches it off again.
          _blinkState = true;
          _blinkTimer.Enabled = true;
        }
        else
        {
          if (null != _blinkTimer)
          {
            _blinkTimer.Enabled = false;
          }
          // Resetting the phase makes the normal image, icon and text appear again.
          _blinkState = false;
          Invalidate();
        }
        
      }
    }

    private void DoBlink(object sender, EventArgs e)
    {
      if (!_isBlinking) 
      {
        return;
      }

      _blinkState = !_blinkState;
      Invalidate();
    }

    /// <summary>
    /// Background color of whole control.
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
        // The fill brush is rebuilt so that the offscreen background follows the new color.
        _backBrush = new SolidBrush(value);
        Invalidate();
      }
    }

    /// <summary>
    /// Text of the button
    /// </summary>
    public override string Text
    {
      get
      {
        return base.Text;
      }
      set
      {
        base.Text = value;
        Invalidate();
      }
    }

    ///<summary>
    /// This property enables and disables button.
    ///</summary>
    [DefaultValue(true)]
    public bool Enabled
    {
      get
      {
        return _enabled;
      }
      set
      {
        _enabled = value;
        Invalidate();
      }
    }
    protected bool _enabled = true;

    #endregion

    #region EXTENSION

    #region PROTCTED METHODS

    protected Color BackgroundImageColor(Image image)
    {
      // MT_QA.R7.0.13618
      // Use custom color for the workstation as the standard picture transparent 
      // color (option "True transparency color" in Adobe PS) is not stored in the
      // the newly generated GIF, although the new animated GIF uses a single frame
      // of the old GIF the properites/logic is discarded.
      return Color.FromArgb(255, 0, 255); // transparent as pink -> magenta
    }
    #endregion
    #endregion

    #region CONSTRUCTOR / DESTRUCTOR
    public BRAVOZAButtonBase()
    {
      _backBrush = new SolidBrush(BackColor);
    }
    #endregion

    #region OVERRIDE METHODS

    /// <summary>
    /// (Selective) invalidation of control's display
    /// </summary>
    public void Invalidate()
    {
      // Invoke blocks the calling thread until the UI thread has invalidated the control.
      if (InvokeRequired) 
      {
        this.Invoke(new System.Threading.ThreadStart(base.Invalidate));
      }
      else 
      {
        base.Invalidate();
      }
    }

    /// <summary>
    /// Left empty because OnPaint fills the whole client area itself, so the background is not
    /// painted twice.
    /// </summary>
    protected override void OnPaintBackground(PaintEventArgs e)
    {      
    }

    protected override void OnMouseUp(MouseEventArgs e)
    {
      // Push buttons release on mouse up, while toggle buttons keep their state.
      if (_buttonType == ButtonType.PushButton)
      {
        if (_pushed)
        {
          _pushed = false;
        }
        Invalidate();
      }
      
      base.OnMouseUp(e);
    }

    protected override void OnMouseDown(MouseEventArgs e)
    {
      // Do only react when button is enabled.
      if (_enabled)
      {
        // Avoid any mouse event processing if we have (e.g. long lasting process)
        if (UIControl._DisableMouseEvents > 0)
        {
          return;
        }
        // A check button with AutoCheck off keeps its state on press; every other case flips
        // _pushed.
        if (_autoCheck || _buttonType != ButtonType.CheckButton)
        {
          if (!_pushed)
          {
            _pushed = true;
          }
          else
          {
            _pushed = false;
          }
          Invalidate();          
        }
        base.OnMouseDown(e);
        // Click is raised on mouse down, not on release. It goes through base.OnClick because the
        // OnClick override below is empty, so other click paths raise no Click event.
        base.OnClick(e);
      }
    }

    protected override void OnClick(EventArgs e)
    {
    }

    protected override void OnResize(EventArgs e)
    {
      // The control always takes the size of the current button image. Setting Size fires another
      // resize, which stops once the size matches.
      if (_image != null)
      {
        Size = _image.Size;
      }
    }

    protected override void OnPaint(PaintEventArgs e)
    {
      // The offscreen bitmap is made once, at the client size of the first paint, so the size must
      // be final before then.
      if (m_bmpOffscreen == null)
      {
        m_bmpOffscreen = new Bitmap(this.ClientSize.Width, this.ClientSize.Height);
        _gxOff = Graphics.FromImage(m_bmpOffscreen);
      }

      _gxOff.FillRectangle(_backBrush, this.ClientRectangle);

      // first draw button
      DrawButton();

      int nIndex;

      // now draw image
      if (!_blinkState)
      {
        // use normal image
        if (_enabled)
        {
          if (_pushed)
          {
            // A new image index is required compared to the old QVGA styling.
            // Hotfix use the normal image (the first if a selected image is missing)
            nIndex = _iImageIndexSelected;
            if (_iImageIndexSelected == -1 && _iImageIndex > -1)
            {
              nIndex = _iImageIndex; // if selected image is missing use the normal image
            }
          }
          else
          {
            nIndex = _iImageIndex;
          }
        }
        else
        {
          nIndex = _iImageIndexDisabled;
          if (_iImageIndexDisabled == -1 && _iImageIndex > -1)
          {
            nIndex = _iImageIndex; // if ImageIndexDisabled is missing use the normal image
          }
        }

        // A missing list or an out-of-range index draws no icon.
        if (nIndex > -1 && _ImageList != null && nIndex < _ImageList.Images.Count)
        {
          // Centres the icon, e.g. a 70-pixel-wide rectangle with a 48-pixel icon gives a shift of
          // 11.
          var imageXShift = (_imgRect.Width - _ImageList.Images[nIndex].Width) / 2;
          if (CurrentStyleAssemblyName.IsNewStyle == false)
          {
            // In the old style, buttons whose ToString returns one of these names draw the icon
            // one pixel further right.
            if (this.ToString() == "VelmeTro.WinCE.QVGACompactGUI.BRAVOZAMiniButton" | this.ToString() == "VelmeTro.WinCE.QVGACompactGUI.BRAVOZAMicroButton")
            {
              imageXShift = (_imgRect.Width - _ImageList.Images[nIndex].Width) / 2 + 1;
            }
          }
          int imageYShift = (_imgRect.Height - _ImageList.Images[nIndex].Height) / 2;
          var imageRect = new Rectangle(
                              _imgRect.Left + imageXShift, _imgRect.Top + imageYShift,
                              _ImageList.Images[nIndex].Width, _ImageList.Images[nIndex].Height);
          _gxOff.DrawImage(_ImageList.Images[nIndex], imageRect, 0, 0,
                  _ImageList.Images[nIndex].Width, _ImageList.Images[nIndex].Height,
                  GraphicsUnit.Pixel, _imageAttr);
        }
      }

      // draw text
      DrawText();

      // The composed frame is copied to the screen in a single draw.
      e.Graphics.DrawImage(m_bmpOffscreen, 0, 0);
    }

    protected void DrawButton()
    {
      #region Draw Button
      // Blinking takes priority over every other state. A pushed button shows the selected image
      // even when disabled.
      if (_isBlinking && _blinkState)
      {
        _image = _imgButtonBlink;
      }
      else if (!_pushed && !_enabled)
      {
        _image = _imgButtonDisabled;
      }
      else if (_pushed && _enabled)
      {
        _image = _imgButtonSelected;
      }
      else if (!_pushed && _enabled)
      {
        _image = _imgButtonStandard;
      }
      else if (_pushed && !_enabled)
      {
        _image = _imgButtonSelected;
      }
      else
      {
        _image = _imgButtonStandard;
      }

      // A state without an image draws nothing, leaving only the background fill.
      if (_image != null)
      {
        _gxOff.DrawImage(_image, _imgRect, 0, 0, _image.Width, _image.Height,
                 GraphicsUnit.Pixel, _imageAttr);
      }
      #endregion
    }

    protected virtual void DrawText()
    {
      // If button doesn't contain any text to show, exit on this point.
      if (Text == "")
      {
        return;
      }

      // while blinking, do not draw text.
      if (_isBlinking && _blinkState)
      {
        return;
      }
     
      // Now, measure text to be shown and get size of it in pixels.
      SizeF stringSize = _gxOff.MeasureString(Text, _ftCaption);

      // Calculate center of the _imgRect rectangle. Also switch fromn integer to float.
      float fltX = ((float)(_imgRect.Width - stringSize.Width) / 2);
      // Offsets are measured from the control origin, not from _imgRect.Left/Top, e.g. a 100x40
      // rectangle with 60x20 text gives x 20, y 10.
      float fltY = ((float)(_imgRect.Height - stringSize.Height) / 2);

      // Finally draw text.
      _gxOff.DrawString(Text, _ftCaption, _brushCaptionWhite, fltX, fltY);
    }

    #endregion
    #region CONTROL DESCRIPTION

    protected Graphics _gxOff;
    protected Image _image;
    protected Bitmap m_bmpOffscreen;
    protected Image _imgButtonSelectedOld;
    protected Image _imgButtonStandard;
    protected Image _imgButtonSelected;
    protected Image _imgButtonDisabled;
    protected Image _imgButtonBlink;
    protected Font _ftCaption;
    protected Brush _brushCaptionWhite;
    protected Brush _backBrush;
    protected Rectangle _imgRect;
    protected System.Drawing.Imaging.ImageAttributes _imageAttr;
    protected ImageList _ImageList;
    protected ButtonType _buttonType;
    private Timer _blinkTimer;
    protected bool _pushed = false;
    protected bool _blinkState = false;
    protected bool _isBlinking = false;
    protected bool _blackSelectedBackground = false;
    #endregion
  }
}
