/*
 * Draws a horizontal bar made of a left end button, a gray track and a right end button, with a
 * filled slider on the track placed by PositionSlidebar and WidthSlideBar on the scale from Min to
 * Max. Each entry in Items gets one layout rectangle: RecalcLayout runs from the constructor, the
 * AutoSize and ButtonAllignment setters and OnResize, rebuilds those rectangles and drops the
 * off-screen bitmap. OnPaint then draws the frame, slider, item images and captions into that
 * bitmap and copies it to the screen in one step. A mouse press hit-tests the rectangles, updates
 * the selected index and then calls the base mouse-down and click handling. The setters for Min,
 * Max, PositionSlidebar, WidthSlideBar and Enabled do not repaint, so callers must call Invalidate
 * after changing them.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;

namespace VelmeTro.WinCE.QVGACompactGUI
{
	/// <summary>
	/// Displays simple horizontal sliderbar.
    /// To set the min and max value of the slidebar, use the properties Min and Max.
    /// To set the position of the slidebar, use the property PositionSlidebar
    /// To set the width of the slidebar on both sides of the position, use the property WidthSlideBar
	/// </summary>
    public class BRAVOZAHorizontalSlidebar : UIControl
    {
        private bool _bEnabled = true;
        /// <summary>
        /// Index into _toolbarButtonsRects of the selected rectangle; -1 means nothing is selected.
        /// </summary>
        private int _iSelectedRect = -1;
        private bool _AutoSize;
        private ToolbarItemCollection _ToolbarItems = new ToolbarItemCollection(3);
        private int _firstVisibleButton;
        private ImageList _ToolbarItemImageList = new ImageList();
        private bool _allowAllOff = false;
        private HorizontalAlignment _allignment = HorizontalAlignment.Left;
        private Image _image;
        /// <summary>
        /// Off-screen buffer sized to the client area when it was created; RecalcLayout disposes it
        /// and sets it to null so the next paint rebuilds it at the current size.
        /// </summary>
        private Bitmap _offscreenBitmap;
        private bool _bPushed = false;
        private Bitmap _imgButtonStandard_Left;
        private Bitmap _imgButtonStandard_Right;
        private Bitmap _imgButtonSelected_Left;
        private Bitmap _imgButtonSelected_Right;
        private Bitmap _imgButtonDisabled_Left;
        private Bitmap _imgButtonDisabled_Right;
        /// <summary>
        /// Width of the track as computed by the last layout; it starts at 100 and is used by
        /// CalcMaxWidth when AutoSize picks the control width.
        /// </summary>
        private Rectangle _recSlider;
        private Rectangle[] _toolbarButtonsRects;
        private Pen _RGBPenWhite = new Pen(Color.White, 1.0f);
        private Brush _BrushBlack = new SolidBrush(Color.Black);
        private Brush _BrushGray = new SolidBrush(Color.FromArgb(160, 160, 160));
        private Brush _BrushBackgroundGray = new SolidBrush(Color.FromArgb(212, 211, 204));
        private int _Min = -1;
        private int _Max = 1;
        private int _numVisibleButtons;
        private Font _ftCaption;
        private Brush _brushCaptionStandard;
        private Brush _brushCaptionDisabled;
        private Graphics _gxOff;
        private Brush _backBrush;
        /// <summary>
        /// Makes pixels of the BackgroundImageColor color transparent when the button and item
        /// images are drawn.
        /// </summary>
        private ImageAttributes _imageAttr;
        private bool _DisableThisMouseEvents;
        /// <summary>
        /// Centre of the slider, in the same units as Min and Max.
        /// </summary>
        private int _PositionSlidebar;
        /// <summary>
        /// Half the slider width in Min/Max units; its sign picks the slider color in
        /// DrawMiddleButtons.
        /// </summary>
        private int _WidthSlidebar;

        public BRAVOZAHorizontalSlidebar()
        {
            _bPushed = false;
            _brushCaptionStandard = new SolidBrush(Color.White);
            _brushCaptionDisabled = new SolidBrush(Color.LightGray);
            _ftCaption = new Font(FontFamily.GenericSansSerif, 8.0f, FontStyle.Regular);

            Assembly Asmbl = Assembly.GetExecutingAssembly();

            _backBrush = new SolidBrush(this.BackColor);

            _recSlider = new Rectangle(0, 0, 100, 32);
            // _image points at the standard left button bitmap and serves as the "bitmaps loaded"
            // check in OnPaint, OnResize and RecalcLayout, and its height is the control height
            // under AutoSize.
            _image = _imgButtonStandard_Left = new Bitmap(Asmbl.GetManifestResourceStream("VelmeTro.QVGACompactGUI.Res.ToolbarLeft_standard.bmp"));
            _imgButtonStandard_Right = new Bitmap(Asmbl.GetManifestResourceStream("VelmeTro.QVGACompactGUI.Res.ToolbarRight_standard.bmp"));
            _imgButtonSelected_Left = new Bitmap(Asmbl.GetManifestResourceStream("VelmeTro.QVGACompactGUI.Res.ToolbarLeft_selected.bmp"));
            _imgButtonSelected_Right = new Bitmap(Asmbl.GetManifestResourceStream("VelmeTro.QVGACompactGUI.Res.ToolbarRight_selected.bmp"));
            _imgButtonDisabled_Left = new Bitmap(Asmbl.GetManifestResourceStream("VelmeTro.QVGACompactGUI.Res.ToolbarLeft_disabled.bmp"));
            _imgButtonDisabled_Right = new Bitmap(Asmbl.GetManifestResourceStream("VelmeTro.QVGACompactGUI.Res.ToolbarRight_disabled.bmp"));

            if (_image != null)
            {
                _imageAttr = new ImageAttributes();
                // Passing the same color as low and high key makes exactly that one color
                // transparent.
                _imageAttr.SetColorKey(BackgroundImageColor(_image), BackgroundImageColor(_image));
            }

            // Builds the rectangles now so OnPaint and FindSelectedRect have an array to index
            // before the first resize.
            RecalcLayout();
        }

        [EditorBrowsable(EditorBrowsableState.Always)]
        [DefaultValue(false)]
        public bool AutoSize
        {
            get { return _AutoSize; }
            set
            {
                // Switching on AutoSize recalculates the layout, and with right alignment this can
                // move the control's left edge.
                _AutoSize = value;
                RecalcLayout();
                Invalidate();
            }
        }

        [DefaultValue(false)]
        public bool AllowAllOff
        {
            // When true, pressing the rectangle that is already selected clears the selection.
            get { return _allowAllOff; }
            set { _allowAllOff = value; }
        }

        [DefaultValue(HorizontalAlignment.Left)]
        public HorizontalAlignment ButtonAllignment
        {
            get { return _allignment; }
            set
            {
                _allignment = value;
                RecalcLayout();
                Invalidate();
            }
        }

        public ToolbarItemCollection Items
        {
            get { return _ToolbarItems; }
        }
        
        public int NoOfButtons
        {
            get { return _ToolbarItems.Count; }
        }

        [DefaultValue(1)]
        public int Min
        {
            get { return _Min; }
            set { _Min = value; }
        }

        [DefaultValue(1)]
        public int Max
        {
            get { return _Max; }
            set { _Max = value; }
        }

        public int PositionSlidebar
        {
            get { return _PositionSlidebar; }
            set { _PositionSlidebar = value; }
        }

        public int WidthSlideBar
        {
            get { return _WidthSlidebar; }
            set { _WidthSlidebar = value; }
        }

        [DefaultValue(-1)]
        public int SelectedButtonIndex
        {
            get
            {
                // Converts the rectangle index back to an item index by adding
                // _firstVisibleButton; with that offset at 0 the two are the same, and -1 stays
                // -1.
                int iSelectedButtonIndex = _iSelectedRect + _firstVisibleButton;

                return iSelectedButtonIndex;
            }
            set
            {
                // Values outside -1..NoOfButtons-1 are ignored without error or repaint.
                if ((value < -1) || (value >= NoOfButtons))
                {
                    return;
                }

                if (value == -1)
                {
                    _iSelectedRect = -1;
                    // Clearing the selection also clears the pushed state, so the end buttons go
                    // back to their standard or disabled images.
                    _bPushed = false;
                }
                else
                {
                    _iSelectedRect = value - _firstVisibleButton;
                    _bPushed = true;
                }

                Invalidate();
            }
        }

        public ImageList ToolbarImageList
        {
            get { return _ToolbarItemImageList; }
            set { _ToolbarItemImageList = value; }
        }

        public bool Enabled
        {
            // Only stores the flag; the standard or disabled images and caption color appear at
            // the next paint.
            get { return _bEnabled; }
            set { _bEnabled = value; }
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

                // The old brush is disposed before it is replaced, so only one background brush is
                // held at a time.
                if (_backBrush != null)
                {
                    _backBrush.Dispose();
                }

                _backBrush = new SolidBrush( value);
            }
        }

        public bool DisableMouseEvents
        {
            set { _DisableThisMouseEvents = value; }
        }

		/// <summary>
		/// Nothing is painted until the button bitmaps are loaded; everything is drawn off screen
		/// first and then copied, which avoids visible partial drawing.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
            if (_image != null)
            {
                if (_offscreenBitmap == null)
                {
                    // The buffer is created here instead of in RecalcLayout so it takes the
                    // current ClientSize; its Graphics stays in _gxOff until the next layout
                    // disposes both.
                    _offscreenBitmap = new Bitmap(ClientSize.Width, ClientSize.Height);
                    this._gxOff = Graphics.FromImage(_offscreenBitmap);
                }

                _gxOff.FillRectangle(_backBrush, this.ClientRectangle);

                if (_image != null)
                {
                    // Rahmen zeichnen
                    DrawButtons();

                    // Images and captions are drawn after the frame so they sit on top of the
                    // buttons and track; the rectangle array must have one entry per item, which
                    // the layout guarantees as long as it ran after the item count last changed.
                    for (int layerIndex = 0; (layerIndex < NoOfButtons); ++layerIndex)
                    {
                        if (layerIndex < _ToolbarItems.Count)
                        {
                            DrawImage( layerIndex);
                            DrawText( layerIndex);
                        }
                   }
                }

                // Copies the finished frame in a single blit; OnPaintBackground is left empty so
                // no separate background erase happens before this.
                e.Graphics.DrawImage(_offscreenBitmap, 0, 0);
            }
		}

        private void DrawButtons()
        {
            // The end buttons are drawn only when there are at least two items, and the track only
            // when there are at least three. With zero or one item, only the background fill appears.
            if (_numVisibleButtons > 1)
            {
                DrawLeftButton();
                if (_numVisibleButtons > 2)
                {
                    DrawMiddleButtons();
                }
                DrawRightButton();
            }
        }

        /// <summary>
        /// Shows the selected image only while pushed and the first rectangle is the selected one;
        /// otherwise it shows the standard or the disabled image depending on _bEnabled.
        /// </summary>
        private void DrawLeftButton()
        {
            Rectangle recLeftButton = _toolbarButtonsRects[0];

            // Left Button
            if (_bPushed && _iSelectedRect == 0)
            {
                _gxOff.DrawImage(_imgButtonSelected_Left, recLeftButton, 0, 0, _imgButtonSelected_Left.Width, _imgButtonSelected_Left.Height, GraphicsUnit.Pixel, _imageAttr);
            }
            else
            {
                if (_bEnabled)
                {
                   _gxOff.DrawImage(_imgButtonStandard_Left, recLeftButton, 0, 0, _imgButtonStandard_Left.Width, _imgButtonStandard_Left.Height, GraphicsUnit.Pixel, _imageAttr);
                }
                else
                {
                   _gxOff.DrawImage(_imgButtonDisabled_Left, recLeftButton, 0, 0, _imgButtonDisabled_Left.Width, _imgButtonDisabled_Left.Height, GraphicsUnit.Pixel, _imageAttr);
                }
            }
        }

        /// <summary>
        /// Fills the track at rectangle 1, draws white lines on its top and bottom edges, then
        /// fills the slider inside them; rectangle 0 is the left button and rectangle 2 is the
        /// right button, matching the three-item layout.
        /// </summary>
        private void DrawMiddleButtons()
        {
            bool Backwards = false;

            // Background Gray in the middle of the control
            _gxOff.FillRectangle( _BrushBackgroundGray, _toolbarButtonsRects[1].Left, _toolbarButtonsRects[1].Top, _toolbarButtonsRects[1].Width, _toolbarButtonsRects[1].Height + 1);

            _gxOff.DrawLine(_RGBPenWhite, _toolbarButtonsRects[1].Left, _toolbarButtonsRects[1].Top, _toolbarButtonsRects[1].Right, _toolbarButtonsRects[1].Top);
            _gxOff.DrawLine(_RGBPenWhite, _toolbarButtonsRects[1].Left, _toolbarButtonsRects[1].Bottom - 1, _toolbarButtonsRects[1].Right, _toolbarButtonsRects[1].Bottom - 1);

            // Equal bounds, which leave no range, are replaced by the range -1..1. This writes the
            // fields themselves, so the Min and Max properties report -1 and 1 from the next paint on.
            if (_Min == _Max)
            {
                _Max = 1;
                _Min = -1;
            }

            // Pixels per unit. Example: track 101 pixels wide, Min 0, Max 100 gives Scale 1.0;
            // with the defaults -1 and 1 it is (width-1)/2.
            float Scale = (float)(_toolbarButtonsRects[1].Width - 1) / ((float)_Max - (float)_Min);

            float MySliderPos = (((float)_PositionSlidebar - (float)_Min) * Scale);
            // The slider spans WidthSlidebar on each side of the position, so its pixel width is
            // twice that value times Scale.
            float MySliderWidth = (float)_WidthSlidebar * 2.0f * Scale;

            // A zero width still shows a 1-pixel black line; a negative width is drawn gray with
            // its absolute size; a positive width is drawn black.
            if (MySliderWidth == 0)
            {
                MySliderWidth = 1;
                Backwards = true;
            }
            else if (MySliderWidth < 0.0f)
            {
                MySliderWidth = (-MySliderWidth);
                Backwards = false;
            }
            else
            {
                Backwards = true;
            }

            int MyShowSlideWidth = (int)MySliderWidth;
            // Centres the slider on its position and shifts it right past the left button. Example
            // with Scale 1, position 50, WidthSlidebar 10 and a left button 20 pixels wide:
            // (int)(50 - 10) + 20 = 60, and the slider is 20 pixels wide.
            int MyShowSlidePos = (int)(MySliderPos - (MySliderWidth / 2.0f)) + _toolbarButtonsRects[0].Width;

            if (MyShowSlidePos < _toolbarButtonsRects[0].Width)
            {
                // Keeps the slider from starting over the left button.
                MyShowSlidePos = _toolbarButtonsRects[0].Width;
            }

            // Keep the slider from running into the right button
            if ((MyShowSlidePos + MyShowSlideWidth) >= _toolbarButtonsRects[2].Left)
            {
                // Shortens the slider so it ends one pixel before the right button starts.
                MyShowSlideWidth = _toolbarButtonsRects[2].Left - 1 - MyShowSlidePos;
            }

            if (Backwards)
            {
                // black slider
                _gxOff.FillRectangle(_BrushBlack, new Rectangle( MyShowSlidePos, _toolbarButtonsRects[1].Top + 1, MyShowSlideWidth, _toolbarButtonsRects[1].Height - 2));
                return;
            }
            else
            {
                // gray slider
                _gxOff.FillRectangle(_BrushGray, new Rectangle ( MyShowSlidePos, _toolbarButtonsRects[1].Top + 1, MyShowSlideWidth, _toolbarButtonsRects[1].Height - 2));
                return;
            }
        }

        /// <summary>
        /// Works like DrawLeftButton but uses the last rectangle, and counts as selected when
        /// _iSelectedRect is the last index.
        /// </summary>
        private void DrawRightButton()
        {
            Rectangle recRightButton = _toolbarButtonsRects[_toolbarButtonsRects.Length - 1];

            // Right Button
            if (_bPushed && _iSelectedRect == _toolbarButtonsRects.Length - 1)
            {
                _gxOff.DrawImage(_imgButtonSelected_Right, recRightButton, 0, 0, _imgButtonSelected_Right.Width, _imgButtonSelected_Right.Height, GraphicsUnit.Pixel, _imageAttr);
            }
            else
            {
                if (_bEnabled)
                {
                    _gxOff.DrawImage(_imgButtonStandard_Right, recRightButton, 0, 0, _imgButtonStandard_Right.Width, _imgButtonStandard_Right.Height, GraphicsUnit.Pixel, _imageAttr);
                }
                else
                {
                    _gxOff.DrawImage(_imgButtonDisabled_Right, recRightButton, 0, 0, _imgButtonStandard_Right.Width, _imgButtonStandard_Right.Height, GraphicsUnit.Pixel, _imageAttr);
                }
            }
        }

        /// <summary>
        /// Items with an empty caption draw no text. The caption is centred in its rectangle and
        /// moved 2 pixels inward on the first and last item to keep it off the rounded ends.
        /// </summary>
        private void DrawText( int buttonIndex)
        {
            string displayText = _ToolbarItems[buttonIndex].Text;
            
            if (displayText.Length == 0)
            {
                return;
            }

            SizeF TextSize = _gxOff.MeasureString( displayText, _ftCaption);

            // Half of the space left over beside the text. Example: a 40-pixel rectangle and
            // 24-pixel text give an offset of 8, or 10 on the first item.
            float fCaptionX = (((float)_toolbarButtonsRects[buttonIndex].Width - (float)TextSize.Width) / 2);
            if (buttonIndex == 0)
            {
                fCaptionX += 2;
            }

            if (buttonIndex == (NoOfButtons-1))
            {
                fCaptionX -= 2;
            }

            float fCaptionY = (((float)_toolbarButtonsRects[buttonIndex].Height - (float)TextSize.Height) / 2);

            if (_bEnabled)
            {
                _gxOff.DrawString(displayText, _ftCaption, _brushCaptionStandard, (float)_toolbarButtonsRects[buttonIndex].Left + fCaptionX, (float)_toolbarButtonsRects[buttonIndex].Top + fCaptionY);
            }
            else
            {
                _gxOff.DrawString(displayText, _ftCaption, _brushCaptionDisabled, (float)_toolbarButtonsRects[buttonIndex].Left + fCaptionX, (float)_toolbarButtonsRects[buttonIndex].Top + fCaptionY);
            }
        }

        /// <summary>
        /// Does nothing without an image list. The selected item uses ImageIndexSelected and falls
        /// back to ImageIndex when that is -1; an index still below zero means no image is drawn.
        /// </summary>
        private void DrawImage( int buttonIndex)
        {
            if (_ToolbarItemImageList == null)
            {
                return;
            }

            ToolbarItem item = _ToolbarItems[buttonIndex];

            // First decide which image should be used
            int imageIndex;
            int iSelectedIndex = _iSelectedRect;

            // Selection here compares against _iSelectedRect alone, whether or not the control is
            // pushed.
            if (iSelectedIndex != buttonIndex)
            {
                imageIndex = item.ImageIndex;
            }
            else
            {
                imageIndex = item.ImageIndexSelected;

                if ((imageIndex == -1) && (item.ImageIndex != -1))
                {
                    imageIndex = item.ImageIndex;
                }
            }

            if (imageIndex < 0)
            {
                return;
            }

            // Integer division centres the image and rounds the offset down; the 2-pixel inward
            // shift on the first and last item matches DrawText.
            int fCaptionX = ((_toolbarButtonsRects[buttonIndex].Width - _ToolbarItemImageList.Images[imageIndex].Width) / 2);
            if (buttonIndex == 0)
            {
                fCaptionX += 2;
            }

            if (buttonIndex == (NoOfButtons-1))
            {
                fCaptionX -= 2;
            }

            int fCaptionY = ((_toolbarButtonsRects[buttonIndex].Height - _ToolbarItemImageList.Images[imageIndex].Height) / 2);

            Rectangle destinationRect = new Rectangle( _toolbarButtonsRects[buttonIndex].Left + fCaptionX, _toolbarButtonsRects[buttonIndex].Top + fCaptionY, _ToolbarItemImageList.Images[imageIndex].Width, _ToolbarItemImageList.Images[imageIndex].Height);
            _gxOff.DrawImage(_ToolbarItemImageList.Images[imageIndex], destinationRect, 0, 0, _ToolbarItemImageList.Images[imageIndex].Width, _ToolbarItemImageList.Images[imageIndex].Height, GraphicsUnit.Pixel, _imageAttr);
        }

        /// <summary>
        /// Left empty so the base background erase does not paint before the off-screen copy covers
        /// the client area.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

		protected override void OnClick(EventArgs e)
		{
		}

        /// <summary>
        /// A press is ignored when _DisableMouseEvents is above zero, when DisableMouseEvents was
        /// set on this instance, or when the control is disabled.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (_DisableMouseEvents > 0)
            {
                return;
            }

            if (_DisableThisMouseEvents)
            {
                return;
            }

            if (!_bEnabled)
            {
                return;
            }

            // _bPushed is set before the hit test, so it stays true even when the press lands
            // outside every rectangle.
            _bPushed = true;
            int iNewSelectedRect = FindSelectedRect(e.X, e.Y);

            // A press outside all rectangles changes nothing and raises no base events.
            if (iNewSelectedRect >= 0)
            {
                if (iNewSelectedRect != _iSelectedRect)
                {
                    _iSelectedRect = iNewSelectedRect;
                    Invalidate();
                }
                else if (_allowAllOff)
                {
                    _iSelectedRect = -1;
                    Invalidate();
                }

        	    // The base mouse-down and click handling runs only here, after a hit; the OnClick
        	    // override is empty, so the framework's own click call does nothing for this
        	    // control.
        	    base.OnMouseDown(e);
        		base.OnClick(e);
            }
        }

        #region ScrolRightLeftof Buttons
        private bool CanScrollRight
        {
            get { return (_firstVisibleButton > 0); }
        }

        private bool CanScrollLeft
        {
            get { return ((_firstVisibleButton + _numVisibleButtons - 2) < _ToolbarItems.Count); }
        }
        #endregion

        /// <summary>
        /// Width AutoSize requests: 0 for no items, both end buttons for exactly two, and both end
        /// buttons plus the last computed track width for any other count, including one.
        /// </summary>
        private int CalcMaxWidth(int numberOfButtons)
        {
            if (numberOfButtons == 0)
            {
                return 0;
            }

            if (numberOfButtons == 2)
            {
                return (_imgButtonStandard_Left.Width + _imgButtonStandard_Right.Width);
            }
            
            return (_imgButtonStandard_Left.Width + _recSlider.Width + _imgButtonStandard_Right.Width);
        }

		#region Size and Layout Methods
		
		/// <summary>
		/// With AutoSize on, the control is resized to the computed width and the image height;
		/// otherwise the layout is rebuilt for the new size.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
            if (_image != null)
            {
                if (_AutoSize)
                {
                    Size = new Size(CalcMaxWidth(NoOfButtons), _image.Height);
                }
                else
                {
                    RecalcLayout();
                }
            }
        }

        /// <summary>
        /// Returns the same fixed color for any image; it is the color treated as transparent.
        /// </summary>
        private Color BackgroundImageColor(Image image)
        {
            return Color.FromArgb(255, 0, 255);
        }

        /// <summary>
        /// Must run after the size, alignment or item count changes, because the rectangle array
        /// and off-screen buffer depend on them.
        /// </summary>
        private void RecalcLayout()
        {
            if (_image != null)
            {
                if (_offscreenBitmap != null)
                {
                    _offscreenBitmap.Dispose();
                    _offscreenBitmap = null;

                    // Disposing the Graphics together with the bitmap stops it from drawing into a
                    // freed buffer; OnPaint recreates both because the bitmap is null.
                    if (_gxOff != null)
                    {
                        _gxOff.Dispose();
                    }
                }

                _numVisibleButtons = NoOfButtons;

                if (_AutoSize)
                {
                    Rectangle ctlBounds = Bounds;
                    int iWidth = CalcWidth();

                    // With right alignment the right edge stays fixed and the left edge moves to
                    // fit the computed width; with left alignment the bounds are not changed here.
                    if (_allignment == HorizontalAlignment.Right)
                    {
                        Bounds = new Rectangle(ctlBounds.Right - iWidth, ctlBounds.Y, iWidth, ctlBounds.Height);
                    }
                }

                CalcButtonRectList();
            }
        }

        private int CalcWidth()
        {
            return CalcMaxWidth(_numVisibleButtons);
        }

        /// <summary>
        /// Lays the rectangles out left to right from x = 0: the first item gets the left button
        /// size, the last gets the right button size, and every item between gets a track 32 pixels
        /// high filling the width left over.
        /// </summary>
        private void CalcButtonRectList()
        {
            int iX = 0;
            int iNumberOfButtons = NoOfButtons;

            _toolbarButtonsRects = new Rectangle[iNumberOfButtons];

            for (int buttonIndex = 0; buttonIndex < iNumberOfButtons; buttonIndex++)
            {
                if (buttonIndex == 0)
                {
                    _toolbarButtonsRects[buttonIndex] = new Rectangle(iX, 0, _imgButtonStandard_Left.Width, _imgButtonStandard_Left.Height);
                    iX = iX + _imgButtonStandard_Left.Width;
                }
                else if (buttonIndex == (iNumberOfButtons - 1))
                {
                    _toolbarButtonsRects[buttonIndex] = new Rectangle(iX, 0, _imgButtonStandard_Right.Width, _imgButtonStandard_Right.Height);
                }
                else
                {
                    // Track width is the control width minus both end buttons. Example: a
                    // 240-pixel control with 20-pixel end buttons gives 200, and the right button
                    // then starts at x = 220.
                    int WidthTrack = this.Width - _imgButtonStandard_Right.Width - _imgButtonStandard_Left.Width;

                    _recSlider = new Rectangle( 0, 0, WidthTrack, 32);

                    _toolbarButtonsRects[buttonIndex] = new Rectangle(iX, 0, _recSlider.Width, _recSlider.Height);
                    iX = iX + _recSlider.Width;
                }
            }
        }
		#endregion

        /// <summary>
        /// Returns the index of the first rectangle containing the point, or -1 when none does.
        /// </summary>
        private int FindSelectedRect(int iX, int iY)
        {
            Point toolbarPoint = new Point(iX, iY);
            int buttonIndex = -1;
            int total, i;

            total = _toolbarButtonsRects.GetLength(0);

            for (i = 0; i < total; i++)
            {
                if (_toolbarButtonsRects[i].Contains(toolbarPoint))
                {
                    buttonIndex = i;
                    // Setting i past total ends the loop at the first hit.
                    i = total + 1;
                }
            }

            return buttonIndex;
        }
    }
}
