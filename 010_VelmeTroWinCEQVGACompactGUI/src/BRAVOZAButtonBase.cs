/*
 * Base for image-drawn buttons that paint through an off-screen bitmap. Each paint draws a face
 * bitmap chosen by state (blink phase, pushed, enabled), then an optional ImageList icon, then a
 * centered caption. The face bitmaps, _imgRect, _imageAttr, font and brushes are protected fields
 * that a derived class must fill before the first paint, as BRAVOZA2TextLinesButton does in its
 * constructor. Mouse down toggles the pushed flag and raises Click; mouse up releases push buttons
 * only. Text, BackColor, Enabled, Checked and switching blinking off repaint through the
 * thread-aware Invalidate, and a 700 ms timer flips the blink phase while Blinking is on.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace VelmeTro.WinCE.QVGACompactGUI
{
    /// <summary>
    /// Summary description for BRAVOZAButton.
    /// </summary>
    public class BRAVOZAButtonBase : UIControl
    {
        #region MemberVars
        // Off-screen bitmap and associated graphics context.
        protected Graphics _gxOff;
        /// <summary>
        /// The bitmap currently drawn as the button face; DrawButton reassigns it per state, and
        /// OnResize locks the control size to it.
        /// </summary>
        protected Image _image;
        protected Bitmap m_bmpOffscreen;

        /// <summary>
        /// Holds the selected bitmap while BlackSelectedBackground substitutes the standard one, so
        /// it can be restored.
        /// </summary>
        protected Image _imgButtonSelectedOld;
        protected Image _imgButtonStandard;
        protected Image _imgButtonSelected;
        protected Image _imgButtonDisabled;
        /// <summary>
        /// Shown during the on phase of blinking; if it stays null, only the background is drawn in
        /// that phase.
        /// </summary>
        protected Image _imgButtonBlink;

        protected Font _ftCaption;
        protected Brush _brushCaptionWhite;
        protected Brush _backBrush;

        /// <summary>
        /// The area the face bitmap is stretched into, inside which the icon and the caption are
        /// centered; derived classes must set it.
        /// </summary>
        protected Rectangle _imgRect;
        /// <summary>
        /// Color-key attributes used for every DrawImage of face and icon, making the key color
        /// transparent.
        /// </summary>
        protected ImageAttributes _imageAttr;

        protected ImageList _ImageList;
        /// <summary>
        /// -1 means no icon; the selected and disabled indexes fall back to this one when left at
        /// -1.
        /// </summary>
        protected int _iImageIndex = -1;
        protected int _iImageIndexSelected = -1;
        protected int _iImageIndexDisabled = -1;
        protected ButtonType _buttonType;
        #endregion

         #region Properties
        /// <summary>
        /// When false, a CheckButton does not toggle on a press and only Checked changes it; push
        /// buttons toggle regardless.
        /// </summary>
        protected Boolean _autoCheck = true;

        [System.ComponentModel.DefaultValue(true)]
        public Boolean AutoCheck
        {
            get { return _autoCheck; }
            set
            {
                _autoCheck = value;
            }
        }

        /// <summary>
        /// Get/Set button type (PushButton or CheckButton)
        /// </summary>
        public ButtonType ButtonType
        {
            get { return _buttonType; }
            set { _buttonType = value; }
        }

        [System.ComponentModel.DefaultValue(-1)]
        public int ImageIndex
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

        [System.ComponentModel.DefaultValue(-1)]
        public int ImageIndexSelected
        {
            get
            {
                return _iImageIndexSelected;
            }
            set
            {
                _iImageIndexSelected = value;
            }
        }

        [System.ComponentModel.DefaultValue(-1)]
        public int ImageIndexDisabled
        {
            get
            {
                return _iImageIndexDisabled;
            }
            set
            {
                _iImageIndexDisabled = value;
            }
        }

        protected bool _blackSelectedBackground = false;

        [System.ComponentModel.DefaultValue(false)]
        public bool BlackSelectedBackground
        {
            get
            {
                return _blackSelectedBackground;
            }
            set
            {
                _blackSelectedBackground = value;
                // While true, a pushed button shows the standard face instead of the selected one;
                // no repaint is requested here.
                if ( value )
                {
                    // store the old back ground image and set it to standard image
                    _imgButtonSelectedOld = _imgButtonSelected;
                    _imgButtonSelected = _imgButtonStandard;
                }
                else
                {
                    // set back to the old image if there is a stored image
                    if ( _imgButtonSelectedOld != null )
                    {
                        _imgButtonSelected = _imgButtonSelectedOld;
                    }
                }
            }
        }

        public ImageList ImageList
        {
            get
            {
                return _ImageList;
            }
            set
            {
                _ImageList = value;
            }
        }

        private Timer _blinkTimer;
        protected Boolean _pushed = false;
        protected Boolean _blinkState = false;
        protected Boolean _isBlinking = false;
        [System.ComponentModel.DefaultValue(false)]
        public Boolean Blinking
        {
            get
            {
                return _isBlinking;
            }
            set
            {
                // Assigning the same value again is ignored, so the timer is not restarted.
                if ( _isBlinking == value )
                {
                    return;
                }
                _isBlinking = value;
                if ( _isBlinking )
                {
                    if ( _blinkTimer == null )
                    {
                        // The timer is created once on first use and reused; each Tick flips
                        // _blinkState every 700 ms.
                        _blinkTimer = new Timer();
                        _blinkTimer.Interval = 700;
                        _blinkTimer.Tick += new EventHandler( DoBlink );
                    }
                    // Starts in the on phase, but the screen changes only at the next tick or the
                    // next invalidation.
                    _blinkState = true;
                    _blinkTimer.Enabled = true;
                }
                else
                {
                    if ( _blinkTimer != null )
                    {
                        _blinkTimer.Enabled = false;
                    }
                    // Turning blinking off resets the phase and repaints, so the normal face and
                    // text return at once.
                    _blinkState = false;
                    Invalidate();
                }
            }
        }

        [System.ComponentModel.DefaultValue(false)]
        public Boolean Checked
        {
            get
            {
                return _pushed;
            }
            set
            {
                // Only check buttons accept an assigned value; for push buttons it is dropped, and
                // Checked reflects only a press in progress.
                if ( _buttonType == ButtonType.CheckButton )
                {
                    _pushed = value;
                    Invalidate();
                }
            }
        }

        public override Color BackColor
        {
            get { return base.BackColor; }
            set
            {
                base.BackColor = value;
                // The background fill brush is rebuilt from the new color; the constructor builds
                // the first one from the default color.
                _backBrush = new SolidBrush( value );
                Invalidate();
            }
        }

        public override string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
                Invalidate();
            }
        }

        protected Boolean _enabled = true;

        [System.ComponentModel.DefaultValue(true)]
        new public Boolean Enabled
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
        #endregion

        #region private gerenal methods

        protected Color BackgroundImageColor( Image image )
        {
            // Returns magenta (255, 0, 255) for any image; that color becomes the transparent key.
            return Color.FromArgb( 255, 0, 255 );
        }
        #endregion
        public BRAVOZAButtonBase() { _backBrush = new SolidBrush( BackColor ); }

        /// <summary>
        /// Hides Control.Invalidate, so only calls made through this type or a derived one are
        /// marshaled: from another thread, the repaint request is sent synchronously to the UI
        /// thread with Invoke.
        /// </summary>
        public new void Invalidate()
        {
            if ( InvokeRequired == false )
            {
                base.Invalidate();
            }
            else
            {
                Invoke( new System.Threading.ThreadStart( base.Invalidate ) );
            }
        }

        /// <summary>
        /// Timer handler; returns early if blinking was turned off while a tick was pending.
        /// </summary>
        void DoBlink( object sender, EventArgs e )
        {
            if ( !_isBlinking )
            {
                return;
            }
            _blinkState = !_blinkState;
            Invalidate();
        }

        /// <summary>
        /// Left empty because OnPaint fills the whole client area from the off-screen bitmap;
        /// erasing first would add a visible flash.
        /// </summary>
        protected override void OnPaintBackground( PaintEventArgs e ) { }

        protected override void OnMouseUp( MouseEventArgs e )
        {
            // Push buttons release on mouse up; check buttons keep their toggled state.
            if ( _buttonType == ButtonType.PushButton )
            {
                if ( _pushed )
                {
                    _pushed = false;
                }
                Invalidate();
            }
            base.OnMouseUp( e );
        }

        protected override void OnMouseDown( MouseEventArgs e )
        {
            if ( _enabled )
            {
                // don't process mouse events when no mouse events are allowed ( see: UIControl.DisableAllMouseEvents() )
                if ( UIControl._DisableMouseEvents > 0 )
                    return;

                // Presses are dropped entirely while any DisableAllMouseEvents scope is open
                // (count above 0). When AutoCheck is false, a CheckButton skips the toggle but
                // still raises Click.
                if ( _autoCheck || _buttonType != ButtonType.CheckButton )
                {
                    if ( _pushed )
                    {
                        _pushed = false;
                    }
                    else
                    {
                        _pushed = true;
                    }
                    Invalidate();
                }
                base.OnMouseDown( e );
                // Click is raised here, on press, through base.OnClick, because the OnClick
                // override below is empty and any other path to OnClick raises nothing.
                base.OnClick( e );
            }
        }

        protected override void OnClick( EventArgs e ) { }

        /// <summary>
        /// Whenever the size changes while a face bitmap is set, the size is forced back to that
        /// bitmap's size.
        /// </summary>
        protected override void OnResize( EventArgs e )
        {
            // If an Image has been assigned, make the control the size of the Image.
            if ( _image != null )
                Size = _image.Size;
        }

        protected override void OnPaint( PaintEventArgs e )
        {
            // allow for resizing of control dimensions
            if ( m_bmpOffscreen == null || m_bmpOffscreen.Width != ClientSize.Width || m_bmpOffscreen.Height != ClientSize.Height )
            {
                // Created at the current client size, and again whenever that size changes.
                if ( _gxOff != null ) _gxOff.Dispose();
                if ( m_bmpOffscreen != null ) m_bmpOffscreen.Dispose();
                // Rebuilt at the new client size, after disposing the old bitmap and its graphics.
                m_bmpOffscreen = new Bitmap( ClientSize.Width, ClientSize.Height );
                _gxOff = Graphics.FromImage( m_bmpOffscreen );
            }

            // draw background
            _gxOff.FillRectangle( _backBrush, ClientRectangle );

            DrawButton();

            Int32 iImageIndex;

            // a BRAVOZAButton can have 3 pictures: normal, pushed and disabled
            if ( _blinkState == false )
            {
                // Icon choice: no icon is drawn during the blink on phase. Pushed uses
                // ImageIndexSelected and disabled uses ImageIndexDisabled, each falling back to
                // ImageIndex when -1; for example, ImageIndex 2 with ImageIndexSelected -1 gives
                // index 2 when pushed.
                if ( _enabled )
                {
                    // pushed ?
                    if ( _pushed )
                    {
                        iImageIndex = _iImageIndexSelected;
                        // there is no image for selected state -> use standard image
                        if ( _iImageIndexSelected == -1 && _iImageIndex > -1 ) iImageIndex = _iImageIndex;
                    }
                    else
                    {
                        iImageIndex = _iImageIndex;
                    }
                }
                else
                {
                    // Control is disabled
                    iImageIndex = _iImageIndexDisabled;
                    // there is no image for disbaled state -> use standard image
                    if ( _iImageIndexDisabled == -1 && _iImageIndex > -1 ) iImageIndex = _iImageIndex;
                }

                // A negative or out-of-range index, or a missing ImageList, skips the icon
                // silently.
                if ( iImageIndex > -1 && _ImageList != null && iImageIndex < _ImageList.Images.Count )
                {
                    // Centers the icon in _imgRect: an 80-pixel-wide rectangle and a 16-pixel icon
                    // give an offset of 32.
                    var imageWidth = (_imgRect.Width - _ImageList.Images[iImageIndex].Width) / 2;
                    var imageHeight = (_imgRect.Height - _ImageList.Images[iImageIndex].Height) / 2;
                    var rect = new Rectangle( _imgRect.Left + imageWidth,
                                                _imgRect.Top + imageHeight,
                                                _ImageList.Images[iImageIndex].Width,
                                                _ImageList.Images[iImageIndex].Height );

                    _gxOff.DrawImage( _ImageList.Images[iImageIndex],
                                        rect,
                                        0, 0,
                                        _ImageList.Images[iImageIndex].Width,
                                        _ImageList.Images[iImageIndex].Height,
                                        GraphicsUnit.Pixel,
                                        _imageAttr );
                }
            }
            // The caption is drawn last so it lies over the face and the icon.
            DrawText();

            // A single blit to the screen keeps the intermediate drawing steps invisible.
            e.Graphics.DrawImage( m_bmpOffscreen, 0, 0 );
        }

        /// <summary>
        /// Draw the button itself
        /// </summary>
        protected void DrawButton()
        {
            // The blink on phase wins over all other states. Otherwise, pushed and enabled pick
            // the selected face, unpushed and enabled the standard face, unpushed and disabled the
            // disabled face, and pushed but disabled still shows the selected face.
            if ( _isBlinking && _blinkState )
            {
                _image = _imgButtonBlink;
            }
            else if ( _pushed == false && _enabled == false )
            {
                _image = _imgButtonDisabled;
            }
            else if ( _pushed && _enabled )
            {
                _image = _imgButtonSelected;
            }
            else if ( _pushed == false && _enabled )
            {
                _image = _imgButtonStandard;
            }
            else if ( _pushed && _enabled == false )
            {
                _image = _imgButtonSelected;
            }
            else
            {
                _image = _imgButtonStandard;
            }
            if ( _image != null )
            {
                // The whole bitmap is stretched into _imgRect with the color key applied; a null
                // bitmap for the chosen state leaves only the background.
                _gxOff.DrawImage( _image, _imgRect, 0, 0, _image.Width, _image.Height, GraphicsUnit.Pixel, _imageAttr );
            }

        }

        /// <summary>
        /// Button's text item does the actual writing to OffScreen-Image ARGB
        /// </summary>
        protected virtual void DrawText()
        {

            // draw text
            if ( Text == "" ) return;
            // The text is hidden during the blink on phase, so the caption appears to flash.
            if ( _isBlinking && _blinkState ) return;
            SizeF sz = _gxOff.MeasureString( Text, _ftCaption );
            // Centered in _imgRect, measured from its origin: an 80-wide rectangle and 30-wide
            // text give x = 25.
            Single xTextOffSet = (_imgRect.Width - sz.Width) / 2;
            Single yTextOffSet = (_imgRect.Height - sz.Height) / 2;
            _gxOff.DrawString( Text, _ftCaption, _brushCaptionWhite, xTextOffSet, yTextOffSet );
        }

    }
}
