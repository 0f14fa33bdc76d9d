/*
 * Draws a horizontal control made of a left button image, a middle track with a marker, and a
 * right button image, all painted into an offscreen bitmap that is then copied to the screen in
 * one step. RecalcLayout builds one rectangle per entry in Items from the widths of the end
 * images. OnPaint, the draw helpers and the mouse hit test all index that array, so it has to be
 * rebuilt when the item count or the size changes. The marker's place and width come from
 * PositionSlidebar and WidthSlideBar, scaled from the Min..Max range onto the middle rectangle. A
 * pressed button stays highlighted only until the mouse is released, and the images and colors
 * depend on whether CurrentStyleAssemblyName reports the new style.
 */
namespace VelmeTro.WinCE.QVGACompactGUI
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Reflection;
    using System.Windows.Forms;
    using VelmeTro.QVGACompactGUI;

    public class BRAVOZAHorizontalSlidebar : UIControl
    {
        private bool _bEnabled = true;
        /// <summary>
        /// Index into _toolbarButtonsRects of the pressed button, or -1 for none. DrawLeftButton,
        /// DrawRightButton and DrawImage compare it directly with rectangle indexes.
        /// </summary>
        private int _iSelectedRect = -1;
        private ToolbarItemCollection _ToolbarItems = new ToolbarItemCollection(3);
        private ImageList _ToolbarItemImageList = new ImageList();

        private bool _AutoSize;
        private int _firstVisibleButton;
        private bool _allowAllOff;
        private HorizontalAlignment _allignment;
        /// <summary>
        /// Holds the same bitmap as _imgButtonStandard_Left. OnPaint, OnResize and RecalcLayout do
        /// nothing while it is null, and OnResize uses its height as the autosized height.
        /// </summary>
        private Image _image;
        /// <summary>
        /// Rebuilt at the current ClientSize on the first paint after RecalcLayout drops it. _gxOff
        /// draws into it.
        /// </summary>
        private Bitmap _offscreenBitmap;
        private bool _bPushed;
        private Bitmap _imgButtonStandard_Left;
        private Bitmap _imgButtonStandard_Right;
        private Bitmap _imgButtonSelected_Left;
        private Bitmap _imgButtonSelected_Right;
        private Bitmap _imgButtonDisabled_Left;
        private Bitmap _imgButtonDisabled_Right;
        /// <summary>
        /// Starts at 100 by 64 so that CalcMaxWidth has a track width before any layout.
        /// CalcButtonRectList replaces it with the track that fills the width between the two end
        /// images, 32 pixels high.
        /// </summary>
        private Rectangle _recSlider;
        private Rectangle[] _toolbarButtonsRects;
        private int _numVisibleButtons;
        private Font _ftCaption;
        private Brush _brushCaptionStandard;
        private Brush _brushCaptionDisabled;
        private Graphics _gxOff;
        private Brush _backBrush;
        private ImageAttributes _imageAttr;

        private Pen _RGBPenWhite = new Pen(Color.White, 1);
        private Brush _BrushBlack = new SolidBrush(Color.Black);
        private Brush _BrushBackgroundGray = new SolidBrush(CurrentStyleAssemblyName.CurrentColorScheme);
        /// <summary>
        /// Set in the constructor according to the style, and used to fill the marker when
        /// WidthSlideBar is negative.
        /// </summary>
        private Brush _BrushGray = null;

        /// <summary>
        /// The range that PositionSlidebar and WidthSlideBar are measured in. Only
        /// DrawMiddleButtons reads these two fields.
        /// </summary>
        private int _Min = -1;
        private int _Max = 1;
        /// <summary>
        /// Per-instance switch. OnMouseDown checks it after the counter shared by all UIControl
        /// instances.
        /// </summary>
        private bool _DisableThisMouseEvents;
        private Pen _BlackPen = new Pen(Color.Black);
        /// <summary>
        /// Marker centre in Min..Max units.
        /// </summary>
        private int _PositionSlidebar;
        /// <summary>
        /// Half the marker width in Min..Max units. Its sign also picks the marker color.
        /// </summary>
        private int _WidthSlidebar;

        [DefaultValue(false), EditorBrowsable(EditorBrowsableState.Always)]
        public bool AutoSize
        {
            get
            {
                return _AutoSize;
            }
            set
            {
                // With AutoSize on and Right alignment, RecalcLayout moves Bounds so the right
                // edge stays where it was.
                _AutoSize = value;
                RecalcLayout();
                Invalidate();
            }
        }

        [DefaultValue(false)]
        public bool AllowAllOff
        {
            get
            {
                return _allowAllOff;
            }
            set
            {
                // Read only by OnMouseDown: a press on the already-selected rectangle clears the
                // selection when this is true.
                _allowAllOff = value;
            }
        }

        [DefaultValue(HorizontalAlignment.Left)]
        public HorizontalAlignment ButtonAllignment
        {
            get
            {
                return _allignment;
            }
            set
            {
                _allignment = value;
                RecalcLayout();
                Invalidate();
            }
        }

        public ToolbarItemCollection Items
        {
            get
            {
                return _ToolbarItems;
            }
        }

        public int NoOfButtons
        {
            get
            {
                return _ToolbarItems.Count;
            }
        }

        [DefaultValue(1)]
        public int Min
        {
            get
            {
                return _Min;
            }
            set
            {
                // Setting Min or Max causes no relayout or repaint. Equal values are reset when
                // the track is drawn.
                _Min = value;
            }
        }

        [DefaultValue(1)]
        public int Max
        {
            get
            {
                return _Max;
            }
            set
            {
                _Max = value;
            }
        }

        public int PositionSlidebar
        {
            get
            {
                return _PositionSlidebar;
            }
            set
            {
                // Not checked against Min and Max, and no repaint is requested here.
                // DrawMiddleButtons clamps the drawn marker to the track instead.
                _PositionSlidebar = value;
            }
        }

        public int WidthSlideBar
        {
            get
            {
                return _WidthSlidebar;
            }
            set
            {
                // DrawMiddleButtons doubles this value before scaling. A negative value draws a
                // gray marker of the absolute width. Zero draws a black marker two pixels wide,
                // because the width becomes 1 and the fill adds one more pixel.
                _WidthSlidebar = value;
            }
        }

        [DefaultValue(-1)]
        public int SelectedButtonIndex
        {
            get
            {
                // _iSelectedRect is stored relative to _firstVisibleButton, so the getter adds it
                // back and the setter subtracts it.
                int selectedButtonIndex = _iSelectedRect + _firstVisibleButton;
                return selectedButtonIndex;
            }
            set
            {
                // Values outside -1..count-1 are ignored without effect. For example, with three
                // items, 3 or -2 leave the selection as it was.
                if (value < -1 || value >= NoOfButtons)
                {
                    return;
                }

                if (value == -1)
                {
                    _iSelectedRect = -1;
                    _bPushed = false;
                }
                else
                {
                    _iSelectedRect = value - _firstVisibleButton;
                    // Marking it pushed makes the end buttons draw their selected image. The next
                    // OnMouseUp clears both fields, so a selection set here lasts only until the
                    // mouse is released.
                    _bPushed = true;
                }

                Invalidate();
            }
        }

        public ImageList ToolbarImageList
        {
            get
            {
                return _ToolbarItemImageList;
            }
            set
            {
                // May be set to null, and DrawImage then skips every icon.
                _ToolbarItemImageList = value;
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
                // No repaint is requested, so the change shows at the next paint. When false, the
                // disabled images and caption brush are used and OnMouseDown ignores presses.
                _bEnabled = value;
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
                // The old brush is disposed before it is replaced. OnPaint fills the offscreen
                // bitmap with this brush before anything else.
                if (_backBrush != null) _backBrush.Dispose();
                _backBrush = new SolidBrush(value);
            }
        }

        public bool DisableMouseEvents
        {
            set
            {
                // Write-only. It blocks presses on this control alone.
                _DisableThisMouseEvents = value;
            }
        }
        public BRAVOZAHorizontalSlidebar()
        {
            _bPushed = false;
            _brushCaptionStandard = new SolidBrush(Color.White);
            _brushCaptionDisabled = new SolidBrush(CurrentStyleAssemblyName.CurrentColorScheme);
            _ftCaption = new Font(FontFamily.GenericSansSerif, 8, FontStyle.Regular);

            Assembly thisExe = System.Reflection.Assembly.GetExecutingAssembly();

            // Uses the default BackColor until the BackColor setter replaces the brush.
            _backBrush = new SolidBrush(base.BackColor);

            if(CurrentStyleAssemblyName.IsNewStyle)
            {
                _BrushGray = new SolidBrush(Color.FromArgb(165, 166, 161));
            }
            else
            {
                _BrushGray = new SolidBrush(Color.FromArgb(240, 240, 240));
            }
            _recSlider = new Rectangle(0, 0, 100, 64);

            // Each bitmap is read from a manifest resource whose name is the style assembly name
            // followed by the file name. The left standard image also becomes _image.
            _image = _imgButtonStandard_Left = new Bitmap(thisExe.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".ToolbarLeft_standard.png"));
            _imgButtonStandard_Right = new Bitmap(thisExe.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".ToolbarRight_standard.png"));

            _imgButtonSelected_Left = new Bitmap(thisExe.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".ToolbarLeft_selected.png"));
            _imgButtonSelected_Right = new Bitmap(thisExe.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".ToolbarRight_selected.png"));

            _imgButtonDisabled_Left = new Bitmap(thisExe.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".ToolbarLeft_disabled.png"));
            _imgButtonDisabled_Right = new Bitmap(thisExe.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".ToolbarRight_disabled.png"));

            if (_image != null)
            {
                _imageAttr = new ImageAttributes();
                // BackgroundImageColor returns pure magenta (255, 0, 255) whatever image it is
                // given. Passing it as both low and high key makes only that exact color
                // transparent in every DrawImage call that uses _imageAttr, both end images and
                // item icons included.
                _imageAttr.SetColorKey(this.BackgroundImageColor(_image), this.BackgroundImageColor(_image));
            }
            // Items is still empty here, so this builds an empty rectangle array.
            RecalcLayout();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (_image != null)
            {
                // Creating the bitmap here rather than in RecalcLayout means it always takes the
                // ClientSize current at the first paint after a layout.
                if (_offscreenBitmap == null)
                {
                    _offscreenBitmap = new Bitmap(ClientSize.Width, ClientSize.Height);
                    _gxOff = Graphics.FromImage(_offscreenBitmap);
                }
                // The whole area is cleared on every paint, because the helpers below each draw
                // only their own part.
                _gxOff.FillRectangle(_backBrush, ClientRectangle);

                if (_image != null)
                {
                    // End buttons and track are drawn first, so icons and captions land on top of
                    // them.
                    DrawButtons();
                    int i;
                    for (i = 0; i < NoOfButtons; i++)
                    {
                        if (i < _ToolbarItems.Count)
                        {
                            DrawImage(i);
                            DrawText(i);
                        }
                    }
                }
                // The finished frame reaches the screen in a single copy.
                e.Graphics.DrawImage(_offscreenBitmap, 0, 0);
            }
        }

        private void DrawButtons()
        {
            // With fewer than two items, the end buttons and the slider are not drawn at all. The
            // slider code below reads rectangles 0, 1 and 2, so it is drawn only with three or more items.
            if(_numVisibleButtons > 1)
            {
                DrawLeftButton();
                if(_numVisibleButtons > 2)
                    DrawMiddleButtons();
                DrawRightButton();
            }
        }

        private void DrawLeftButton()
        {
            Rectangle destinationRectangle = _toolbarButtonsRects[0];
            // The selected image wins over the disabled one, so a pushed button still looks
            // selected when the control is disabled.
            if (_bPushed && _iSelectedRect == 0)
            {
                _gxOff.DrawImage(
                    _imgButtonSelected_Left,
                    destinationRectangle,
                    0, 0,_imgButtonSelected_Left.Width,_imgButtonSelected_Left.Height,
                    GraphicsUnit.Pixel, _imageAttr);
            }
            else
            {
                if(_bEnabled)
                {
                    _gxOff.DrawImage(
                        _imgButtonStandard_Left,
                        destinationRectangle,
                        0, 0, _imgButtonStandard_Left.Width, _imgButtonStandard_Left.Height,
                        GraphicsUnit.Pixel, _imageAttr);
                }
                else
                {
                    _gxOff.DrawImage(
                        _imgButtonDisabled_Left,
                        destinationRectangle,
                        0, 0, _imgButtonDisabled_Left.Width, _imgButtonDisabled_Left.Height,
                        GraphicsUnit.Pixel, _imageAttr);
                }
            }
        }

        private void DrawMiddleButtons()
        {
            bool enableSlideBar = false;
            Rectangle destinationRectangle = new Rectangle();

            // The new style uses a white track 4 pixels down and 52 high. The old style uses the
            // panel color, 5 pixels down and 61 high. In both, the width stops one pixel short of
            // the right image.
            if (CurrentStyleAssemblyName.IsNewStyle)
            {
                destinationRectangle = new Rectangle(
                _imgButtonSelected_Left.Width,
                4,
                base.Width - (_imgButtonSelected_Left.Width + _imgButtonSelected_Right.Width)-1,
                52);

                _gxOff.FillRectangle(
                    new SolidBrush(Color.White),
                    destinationRectangle);
            }
            else
            {
                destinationRectangle = new Rectangle(
                _imgButtonSelected_Left.Width,
                5,
                base.Width - (_imgButtonSelected_Left.Width + _imgButtonSelected_Right.Width) - 1,
                61);

                _gxOff.FillRectangle(
                    new SolidBrush(CurrentStyleAssemblyName.PanelBackColor),
                    destinationRectangle);


                // Old-style bottom edge. With a height of 61, the lines fall at y 68 and 69. The
                // dark gray line is drawn at the same y as the 2-pixel black line, over it.
                _gxOff.DrawLine(new Pen(Color.Black, 2),
                   destinationRectangle.Left - 2, destinationRectangle.Height + 7,
                   (destinationRectangle.Left + destinationRectangle.Width) + 2, destinationRectangle.Height + 7);

                _gxOff.DrawLine(new Pen(Color.FromArgb(41, 42, 40)),
                   destinationRectangle.Left - 2, destinationRectangle.Height + 7,
                   (destinationRectangle.Left + destinationRectangle.Width) + 2, destinationRectangle.Height + 7);

                _gxOff.DrawLine(new Pen(Color.FromArgb(124, 124, 121)),
                    destinationRectangle.Left - 2, destinationRectangle.Height + 8,
                    (destinationRectangle.Left + destinationRectangle.Width) + 2, destinationRectangle.Height + 8);
            }


            float multiplier;
            float posX;
            float widthSlidebar;
            // Equal bounds, a zero at both ends among them, reset the range to -1..1. The
            // reset writes over the Min and Max properties for good. It also keeps the divisor
            // below from being zero.
            if(_Min == _Max)
            {
                _Max = 1;
                _Min = -1;
            }

            // Pixels per unit of range. For example, a 240-wide control with 40-pixel end images
            // has a 160-wide track, so with Min -1 and Max 1 the multiplier is 159 / 2 = 79.5.
            multiplier = ((this._toolbarButtonsRects[1].Width) - 1) / ((float)(_Max - _Min));

            posX = ((_PositionSlidebar - _Min) * multiplier);
            widthSlidebar = (_WidthSlidebar * 2) * multiplier;

            // A zero width still draws as a thin black line. A negative width is flipped to
            // positive and flagged so the gray brush is used.
            if(widthSlidebar == 0.0)
            {
                widthSlidebar = 1;
                enableSlideBar = true;
            }
            else if(widthSlidebar < 0)
            {
                widthSlidebar = -widthSlidebar;
                enableSlideBar = false;
            }
            else
            {
                enableSlideBar = true;
            }

            int width = (int)widthSlidebar;
            // The marker is centred on posX and offset past the left image. Continuing the example
            // with PositionSlidebar 0 and WidthSlideBar 0: posX is 79.5, the width becomes 1, and
            // posx is (int)79 + 40 = 119.
            int posx = (int)(posX - (widthSlidebar / 2)) + _toolbarButtonsRects[0].Width;

            // Keeps the marker from starting over the left image.
            if(posx < _toolbarButtonsRects[0].Width)
            {
                posx = _toolbarButtonsRects[0].Width;
            }

            // Shortens the marker so that its fill, which is one pixel wider than width, ends just
            // before the left edge of rectangle 2.
            if((posx + width) >= _toolbarButtonsRects[2].Left)
            {
                width = _toolbarButtonsRects[2].Left -1 - posx;
            }

            // In the new style, top 0 + 4 and height 32 + 20 = 52 match the white track exactly.
            // The old style starts at y 3 and is 62 high.
            if (CurrentStyleAssemblyName.IsNewStyle)
            {
                if (enableSlideBar)
                {
                    _gxOff.FillRectangle(_BrushBlack,
                        new Rectangle(posx, _toolbarButtonsRects[1].Top + 4, width + 1, _toolbarButtonsRects[1].Height + 20));
                }
                else
                {
                    _gxOff.FillRectangle(_BrushGray,
                        new Rectangle(posx, _toolbarButtonsRects[1].Top + 4, width + 1, _toolbarButtonsRects[1].Height + 20));
                }
            }
            else
            {
                if(enableSlideBar)
                {
                    _gxOff.FillRectangle(_BrushBlack,
                        new Rectangle(posx, _toolbarButtonsRects[1].Top + 3, width + 1, _toolbarButtonsRects[1].Height + 30));
                }
                else
                {
                    _gxOff.FillRectangle(_BrushGray,
                        new Rectangle(posx, _toolbarButtonsRects[1].Top + 3, width + 1, _toolbarButtonsRects[1].Height + 30));
                }
            }

            // The frame is drawn after the marker, so it outlines the track over the marker's
            // ends.
            if (CurrentStyleAssemblyName.IsNewStyle)
            {
                _gxOff.DrawRectangle(_BlackPen,
                 destinationRectangle.Left - 1, destinationRectangle.Top - 1,
                 destinationRectangle.Width +1, destinationRectangle.Height +1);
            }
            else
            {
                _gxOff.DrawRectangle(new Pen(Color.White, 2),
                 destinationRectangle.Left - 1, destinationRectangle.Top - 1,
                 destinationRectangle.Width + 1, destinationRectangle.Height);
            }
        }

        private void DrawRightButton()
        {
            Rectangle destinationRectangle = _toolbarButtonsRects[_toolbarButtonsRects.Length - 1];
            // The right button is always the last rectangle, and its selected image is shown only
            // when that index is pressed.
            if (_bPushed && _iSelectedRect == _toolbarButtonsRects.Length - 1)
            {
                _gxOff.DrawImage(
                    _imgButtonSelected_Right,
                    destinationRectangle,
                    0, 0, _imgButtonSelected_Right.Width, _imgButtonSelected_Right.Height,
                    GraphicsUnit.Pixel, _imageAttr);
            }
            else
            {
                if (_bEnabled)
                {
                    _gxOff.DrawImage(
                         _imgButtonStandard_Right,
                         destinationRectangle,
                         0, 0, _imgButtonStandard_Right.Width, _imgButtonStandard_Right.Height,
                         GraphicsUnit.Pixel, _imageAttr);
                }
                else
                {
                    _gxOff.DrawImage(
                           _imgButtonDisabled_Right,
                           destinationRectangle,
                           0, 0, _imgButtonStandard_Right.Width, _imgButtonStandard_Right.Height,
                           GraphicsUnit.Pixel, _imageAttr);

                }
            }
        }

        private void DrawText(int buttonIndex)
        {
            string buttonText = this._ToolbarItems[buttonIndex].Text;
            // Items with empty text get no caption.
            if (buttonText.Length == 0)
            {
                return;
            }
            SizeF stringSize = this._gxOff.MeasureString(buttonText, this._ftCaption);
            // The caption is centred in its rectangle, then moved 2 pixels toward the middle on
            // the first and last buttons.
            float x = (this._toolbarButtonsRects[buttonIndex].Width - stringSize.Width) / 2.0f;
            if (buttonIndex == 0)
            {
                x += 2f;
            }
            if (buttonIndex == (this.NoOfButtons - 1))
            {
                x -= 2f;
            }
            float y = (this._toolbarButtonsRects[buttonIndex].Height - stringSize.Height) / 2.0f;
            if (this._bEnabled)
            {
                this._gxOff.DrawString(buttonText, this._ftCaption, this._brushCaptionStandard,
                    this._toolbarButtonsRects[buttonIndex].Left + x, this._toolbarButtonsRects[buttonIndex].Top + y);
            }
            else
            {
                this._gxOff.DrawString(buttonText, this._ftCaption, this._brushCaptionDisabled,
                    this._toolbarButtonsRects[buttonIndex].Left + x, this._toolbarButtonsRects[buttonIndex].Top + y);
            }
        }

        private void DrawImage(int buttonIndex)
        {
            if (_ToolbarItemImageList == null) return;
            ToolbarItem tbItem = _ToolbarItems[buttonIndex];
            int imageToUse;

            int iSelectRect = _iSelectedRect;

            // Only the pressed rectangle uses ImageIndexSelected. It falls back to ImageIndex when
            // that is -1.
            if (iSelectRect != buttonIndex)
            {
                imageToUse = tbItem.ImageIndex;
            }
            else
            {
                imageToUse = tbItem.ImageIndexSelected;
                if (imageToUse == -1 && tbItem.ImageIndex != -1)
                {
                    imageToUse = tbItem.ImageIndex;
                }
            }

            // A negative index draws no icon.
            if (imageToUse < 0) return;

            // The icon is centred at its own size with no scaling. On the first button it is moved
            // one pixel to the right.
            int xPos = (_toolbarButtonsRects[buttonIndex].Width - _ToolbarItemImageList.Images[imageToUse].Width) / 2;
            if(buttonIndex == 0)
            {
                xPos++;
            }
            int yPos = (_toolbarButtonsRects[buttonIndex].Height - _ToolbarItemImageList.Images[imageToUse].Height) / 2;

            Rectangle destRect = new Rectangle(
				_toolbarButtonsRects[buttonIndex].Left + xPos,
                _toolbarButtonsRects[buttonIndex].Top + yPos,
				_ToolbarItemImageList.Images[imageToUse].Width,
                _ToolbarItemImageList.Images[imageToUse].Height);

            _gxOff.DrawImage(_ToolbarItemImageList.Images[imageToUse],
                destRect, 0, 0, _ToolbarItemImageList.Images[imageToUse].Width, _ToolbarItemImageList.Images[imageToUse].Height,
                GraphicsUnit.Pixel, _imageAttr);
        }

        /// <summary>
        /// Left empty so the control is not erased before OnPaint copies the finished offscreen
        /// bitmap.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        /// <summary>
        /// Clicks routed through this virtual method do nothing. OnMouseDown calls the base handler
        /// itself, but only for hits.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Any press, or a selection made through SelectedButtonIndex, is dropped on release,
            // so the highlight is momentary.
            if (_bPushed)
            {
                _bPushed = false;
                _iSelectedRect = -1;
            }
            this.Invalidate();
            base.OnMouseUp(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Presses are ignored while the shared counter is above zero, while this control's own
            // switch is set, or while Enabled is false.
            if (UIControl._DisableMouseEvents > 0)
                return;
            if (this._DisableThisMouseEvents)
                return;
            if (!_bEnabled)
                return;
            // _bPushed is set before the hit test, so a press outside every rectangle still leaves
            // it true until mouse up.
            _bPushed = true;
            int rect = FindSelectedRect(e.X, e.Y);
            if (rect >= 0)
            {
                // A press on a new rectangle selects it. A repeated press on the selected one
                // clears it only when AllowAllOff is true, and otherwise changes nothing.
                if (rect != _iSelectedRect)
                {
                    _iSelectedRect = rect;
                    Invalidate();
                }
                else if (_allowAllOff)
                {
                    _iSelectedRect = -1;
                    Invalidate();
                }
                // Calling the base handlers directly skips the empty OnClick override. MouseDown
                // and Click handling therefore runs only for presses that land on a rectangle.
                base.OnMouseDown(e);
                base.OnClick(e);
            }
        }

        private bool CanScrollRight
        {
            get
            {
                return _firstVisibleButton > 0;
            }
        }

        private bool CanScrollLeft
        {
            get
            {
                return _firstVisibleButton + _numVisibleButtons - 2 < _ToolbarItems.Count;
            }
        }

        private int CalcMaxWidth(int numberOfButtons)
        {
            // Zero items give zero width and two items give just the end images. One item or three
            // and more add the track width from _recSlider.
            if (numberOfButtons == 0) return 0;
            if (numberOfButtons == 2)
                return _imgButtonStandard_Left.Width + _imgButtonStandard_Right.Width;
            else
                return _imgButtonStandard_Left.Width + _recSlider.Width + _imgButtonStandard_Right.Width;
        }

        protected override void OnResize(EventArgs e)
        {
            if(_image != null)
            {
                 // With AutoSize on, the size is forced to the computed width and the left image's
                 // height. Otherwise the rectangles are rebuilt for the new width.
                 if(_AutoSize)
                 {
                     Size = new Size(CalcMaxWidth(NoOfButtons), _image.Height);
                 }
                 else
                 {
                      RecalcLayout();
                 }
            }
        }

        private Color BackgroundImageColor(Image image)
        {
            return Color.FromArgb(255, 0, 255);
        }

        private void RecalcLayout()
        {
            if (_image != null)
            {
                // _gxOff is disposed but not set to null. This works because OnPaint recreates it
                // together with the bitmap, which is set to null here.
                if (_offscreenBitmap != null)
                {
                    _offscreenBitmap.Dispose();
                    _offscreenBitmap = null;
                    if (_gxOff != null)
                    {
                        _gxOff.Dispose();
                    }
                }
                // The layout always treats every item as visible.
                _numVisibleButtons = NoOfButtons;

                if (_AutoSize)
                {
                    Rectangle toolbarBounds = Bounds;
                    int width = CalcWidth();
                    if (_allignment == HorizontalAlignment.Right)
                    {
                        // Only Right alignment moves the control, keeping its right edge fixed
                        // while the width changes. Other alignments leave Bounds unchanged here.
                        Bounds = new Rectangle(toolbarBounds.Right - width, toolbarBounds.Y, width, toolbarBounds.Height);
                    }
                }

                CalcButtonRectList();
            }
        }

        private int CalcWidth()
        {
            return CalcMaxWidth(_numVisibleButtons);
        }

        private void CalcButtonRectList()
        {
            int curXPos = 0;
            int maxToolbarButtons = NoOfButtons;
            // The array length equals the item count at this moment. Drawing and hit testing index
            // it by item position.
            _toolbarButtonsRects = new Rectangle[maxToolbarButtons];

            for (int i = 0; i < maxToolbarButtons; ++i)
            {
                if (i == 0)
                {
                    _toolbarButtonsRects[i] = new Rectangle(
                                curXPos,
                                0,
                                _imgButtonStandard_Left.Width,
                                _imgButtonStandard_Left.Height);

                    // The next rectangle starts where the left image ends.
                    curXPos += _imgButtonStandard_Left.Width;
                }
                else if (i == maxToolbarButtons - 1)
                {
                    _toolbarButtonsRects[i] = new Rectangle(
                                curXPos,
                                0,
                                _imgButtonStandard_Right.Width,
                                _imgButtonStandard_Right.Height);
                }
                else
                {
                    // The track takes whatever the end images leave. With a Width of 240 and
                    // 40-pixel end images, rectangle 1 spans 40..200 and the right image starts at
                    // 200.
                    int width = this.Width - _imgButtonStandard_Right.Width - _imgButtonStandard_Left.Width;
                    _recSlider = new Rectangle(0, 0, width, 32);
                    _toolbarButtonsRects[i] = new Rectangle(
                                curXPos,
                                0,
                                _recSlider.Width,
                                _recSlider.Height);
                    curXPos += _recSlider.Width;
                }
            }
        }

        private int FindSelectedRect(int iX, int iY)
        {
            Point ptMouse = new Point(iX, iY);
            int iFoundRect = -1;

            int selectSize=0;
            int i = 0;
            selectSize = _toolbarButtonsRects.GetLength(0);
            // Returns the first rectangle that contains the point. Setting i to selectSize ends
            // the loop, and -1 means no rectangle was hit.
            for (i = 0; i < selectSize; ++i)
            {
                if (_toolbarButtonsRects[i].Contains(ptMouse))
                {
                    iFoundRect = i;
                    i = selectSize;
                }
            }

            return iFoundRect;
        }
    }
}
