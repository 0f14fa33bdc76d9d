/*
 * Draws a framed panel with image-list icons laid out in a row or a column, painting through an
 * offscreen bitmap that is copied to the screen in one step. Each paint recomputes the icon
 * rectangles from the image list's ImageSize, the item count, the orientation and the alignment.
 * It then fills the background, draws a 4-pixel black frame, the corners and each item's image,
 * and copies the bitmap. Items are ToolbarItem objects whose PanelImageIndex selects an image. The
 * rectangle array built by CalcButtonRectList is indexed by the same item position in DrawImage,
 * so the item count and the array must stay in step.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Reflection;

using VelmeTro.QVGACompactGUI;

using System.Drawing.Imaging;

namespace VelmeTro.WinCE.QVGACompactGUI
{
    public class BRAVOZAPanel : Panel
    {
        /// <summary>
        /// Fixed once, when the type is first used: the colour scheme under the new style,
        /// otherwise the panel back colour.
        /// </summary>
        private static Color _backColor = CurrentStyleAssemblyName.IsNewStyle ? CurrentStyleAssemblyName.CurrentColorScheme
                                                                         : CurrentStyleAssemblyName.PanelBackColor;

        /// <summary>
        /// Its ImageSize sets the size of every button rectangle in RecalcLayout, and its images
        /// are drawn by index.
        /// </summary>
        private ImageList _ToolbarItemImageList = new ImageList();
        /// <summary>
        /// Offscreen graphics and bitmap. All drawing goes here, and OnPaint copies the bitmap to
        /// the screen in a single call at its end.
        /// </summary>
        private Graphics _gxOff;
        private Bitmap m_bmpOffscreen = null;
        private Brush _BackBrush = new SolidBrush(_backColor);
        private Pen _BlackPen = new Pen(Color.Black, 4);
        /// <summary>
        /// Grey pen that paints over the frame at each corner when large roundings are off.
        /// </summary>
        private Pen _penParentBack = new Pen(Color.FromArgb(165, 166, 161), 4);
        /// <summary>
        /// Starting value only; RecalcLayout replaces it with the image list's ImageSize before
        /// each layout.
        /// </summary>
        private Rectangle _buttonSize = new Rectangle(0, 0, 56, 68);
        /// <summary>
        /// Corner images in the order top-left, top-right, bottom-right, bottom-left, which is how
        /// DrawRoundings uses them.
        /// </summary>
        private Image _imgCorner1 = null;
        private Image _imgCorner2 = null;
        private Image _imgCorner3 = null;
        private Image _imgCorner4 = null;
        /// <summary>
        /// One pixel narrower and shorter than the client area, so the right and bottom edges drawn
        /// by DrawRectangle fall inside it. It is set in the constructor and again in OnResize.
        /// </summary>
        private Rectangle _rcBlackFrame = new Rectangle();
        private bool _bLargeRoundings = true;
        /// <summary>
        /// One rectangle per panel item, rebuilt by CalcButtonRectList on every layout.
        /// </summary>
        private Rectangle[] _toolbarButtonsRects;
        private ToolbarItemCollection _PanelItems = new ToolbarItemCollection(3);
        /// <summary>
        /// Reused for every icon; DrawImage sets its colour key before each draw.
        /// </summary>
        private ImageAttributes _imageAttr = new ImageAttributes();
        private eOrientation _ImageOrientation = eOrientation.Horizontal;
        private eAlignment _ImageAlign = eAlignment.Left;

        public BRAVOZAPanel()
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            // Resources are looked up under the current style's assembly name, so each style
            // supplies its own corner images.
            _imgCorner1 = new Bitmap(assembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".PanelCorner1.png"));
            _imgCorner2 = new Bitmap(assembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".PanelCorner2.png"));
            _imgCorner3 = new Bitmap(assembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".PanelCorner3.png"));
            _imgCorner4 = new Bitmap(assembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".PanelCorner4.png"));

            _rcBlackFrame = new Rectangle(ClientRectangle.Left,
                                          ClientRectangle.Top,
                                          ClientRectangle.Width - 1,
                                          ClientRectangle.Height - 1);
        }

        /// <summary>
        /// Draw the panel
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Layout is rebuilt on every paint. Orientation, alignment and image-list changes
            // therefore take effect on the next repaint, even though their setters do not request
            // one.
            RecalcLayout();

            // The offscreen bitmap is created with the client size at first paint and is
            // recreated whenever the client size no longer matches it.
            if (m_bmpOffscreen == null || m_bmpOffscreen.Width != ClientSize.Width || m_bmpOffscreen.Height != ClientSize.Height)
            {
                // The Graphics is disposed before the bitmap it draws on, and both are replaced
                // together.
                if (_gxOff != null) _gxOff.Dispose();
                if (m_bmpOffscreen != null) m_bmpOffscreen.Dispose();
                m_bmpOffscreen = new Bitmap(ClientSize.Width, ClientSize.Height);
                _gxOff = Graphics.FromImage(m_bmpOffscreen);

            }
            //Offscreen: Draw the panel
            _gxOff.FillRectangle(_BackBrush, ClientRectangle);
            _gxOff.DrawRectangle(_BlackPen, _rcBlackFrame);
            // Corners are drawn after the frame, so they cover its ends.
            DrawRoundings();
            for (int i = 0; i < NoOfPanelItems; i++)
            {
                // An empty image list ends the loop before any item is drawn, leaving only the
                // background, frame and corners.
                if (_ToolbarItemImageList.Images.Count <= 0)
                {
                    break;
                }
                DrawImage(i);
            }
            e.Graphics.DrawImage(m_bmpOffscreen, 0, 0);
        }

        protected override void OnResize(EventArgs e)
        {
            // Keeps the frame in step with the new size. The offscreen bitmap is resized
            // separately, in OnPaint, once its size no longer matches.
            _rcBlackFrame = new Rectangle(ClientRectangle.Left,
                                          ClientRectangle.Top,
                                          ClientRectangle.Width - 1,
                                          ClientRectangle.Height - 1);
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // Prevent erasing the background -> flickers on resizing
        }

        /// <summary>
        /// Neither this setter nor ImageAlignment requests a repaint; the value is read by the next
        /// layout.
        /// </summary>
        public eOrientation ImageOrientation
        {
            get { return _ImageOrientation; }
            set { _ImageOrientation = value; }
        }

        public eAlignment ImageAlignment
        {
            get { return _ImageAlign; }
            set { _ImageAlign = value; }
        }

        /// <summary>
        /// Set/Get Panel's Appearance
        /// True to show large rounding's, false to draw a thin raised frame
        /// </summary>
        public bool LargeRoundings
        {
            get { return _bLargeRoundings; }
            set
            {
                _bLargeRoundings = value;
                // Repaints so the corner style changes at once.
                Invalidate();
            }
        }

        /// <summary>
        /// Get/Set: Panel image list
        /// </summary>	
        public ImageList ToolbarImageList
        {
            get
            {
                return _ToolbarItemImageList;
            }
            set
            {
                // The new list's ImageSize governs the button size from the next layout. No
                // repaint is requested.
                _ToolbarItemImageList = value;
            }
        }

        /// <summary>
        /// Get/Set no of panel items
        /// </summary>	
        public int NoOfPanelItems
        {
            get { return _PanelItems.Count; }
            set
            {
                // Negative counts are rejected. Zero is allowed and empties the collection.
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException("NoOfButtons");
                }
                // Grows by appending default items and shrinks by removing from the end, so the
                // surviving items keep their positions and settings.
                while (_PanelItems.Count < value)
                {
                    ToolbarItem panelItem = new ToolbarItem();
                    _PanelItems.Add(panelItem);
                }
                while (_PanelItems.Count > value)
                {
                    int ButtonIndex = _PanelItems.Count - 1;
                    _PanelItems.RemoveAt(ButtonIndex);
                }
                // Layout and repaint are requested only for a positive count; OnPaint recalculates
                // the layout anyway on its next run.
                if (value > 0)
                {
                    RecalcLayout();
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Get Panel Item collection
        /// </summary>	
        public ToolbarItemCollection Items
        {
            set
            {
                // The whole collection is replaced, and the rectangle array is rebuilt to match
                // its count.
                _PanelItems = value;
                RecalcLayout();
                Invalidate();
            }
            get
            {
                return (_PanelItems);
            }
        }


        #region private methods
        private void RecalcLayout()
        {
            // Every button rectangle takes the image list's ImageSize, for example 32 × 32.
            _buttonSize = new Rectangle(0, 0, _ToolbarItemImageList.ImageSize.Width,
                                              _ToolbarItemImageList.ImageSize.Height);
            CalcButtonRectList();
        }

        private void CalcButtonRectList()
        {
            int buttonX = 0;
            int buttonY = 0;
            int noOfButtons = 0;
            if (_ImageOrientation == eOrientation.Horizontal)
            {
                // In a row, the buttons sit half a button height below the top. Alignment is
                // worked out for one button only, so with Center only the first button is centred
                // and the others step to the right of it.
                buttonY = _buttonSize.Height / 2;
                noOfButtons = 1;
            }
            else
            {
                // In a column, the first button is vertically centred, and the full item count
                // enters the alignment maths.
                buttonY = Height / 2 - _buttonSize.Height / 2;
                noOfButtons = NoOfPanelItems;
            }

            if (_ImageAlign == eAlignment.Left)
            {
                buttonX = _buttonSize.Width / 2;
            }
            if (_ImageAlign == eAlignment.Right)
            {
                // Example: with Width 240, 32-pixel buttons and one horizontal slot, x = 240 - 32
                // × 1 × 2 = 176.
                buttonX = Width - _buttonSize.Width * noOfButtons * 2;
            }
            if (_ImageAlign == eAlignment.Center)
            {
                // Example: with Width 240, 32-pixel buttons and three items in a column, x = 120 -
                // 48 - 32 = 40, so every button in the column starts at x = 40.
                buttonX = (Width / 2) - (_buttonSize.Width * noOfButtons / 2) - (_buttonSize.Width * (noOfButtons - 1) / 2);
            }

            int l = this.NoOfPanelItems;
            this._toolbarButtonsRects = new Rectangle[l];
            for (int i = 0; i < l; i++)
            {
                this._toolbarButtonsRects[i] = new Rectangle(buttonX, buttonY, _buttonSize.Width, _buttonSize.Height);
                if (_ImageOrientation == eOrientation.Horizontal)
                {
                    // Neighbours in a row are two button widths apart, which leaves a gap of one
                    // button width.
                    buttonX = buttonX + _buttonSize.Width * 2;
                }
                else
                {
                    // Neighbours in a column are 1.5 button heights apart, truncated. With
                    // 32-pixel buttons starting at y = 84, the column sits at 84, 132 and 180.
                    buttonY = (int)(buttonY + _buttonSize.Height * 1.5);
                }
            }
        }

        /// <summary>
        /// Set the roundings in all four corners
        /// </summary>
        private void DrawRoundings()
        {
            Rectangle corner;
            // The top-left image's width sets a square size for all four corners. Each corner
            // image is scaled from its full size into that square.
            int width = _imgCorner1.Width;
            if (_bLargeRoundings)
            {
                //Top Left
                corner = new Rectangle(this.ClientRectangle.Left, this.ClientRectangle.Top, width, width);
                _gxOff.DrawImage(_imgCorner1,
                                                    corner,
                                                    new Rectangle(0, 0, _imgCorner1.Width, _imgCorner1.Height),
                                                    GraphicsUnit.Pixel);
                //Top Right
                corner = new Rectangle(this.ClientRectangle.Right - width, this.ClientRectangle.Top, width, width);
                _gxOff.DrawImage(_imgCorner2,
                                                    corner,
                                                    new Rectangle(0, 0, _imgCorner2.Width, _imgCorner2.Height),
                                                    GraphicsUnit.Pixel);
                //Bottom Right
                corner = new Rectangle(this.ClientRectangle.Right - width, this.ClientRectangle.Bottom - width, width, width);
                _gxOff.DrawImage(_imgCorner3,
                                                    corner,
                                                    new Rectangle(0, 0, _imgCorner3.Width, _imgCorner3.Height),
                                                    GraphicsUnit.Pixel);
                //Bottom Left
                corner = new Rectangle(this.ClientRectangle.Left, this.ClientRectangle.Bottom - width, width, width);
                _gxOff.DrawImage(_imgCorner4,
                                                    corner,
                                                    new Rectangle(0, 0, _imgCorner4.Width, _imgCorner4.Height),
                                                    GraphicsUnit.Pixel);

            }
            else
            {
                // Top Left
                _gxOff.DrawLine(_penParentBack, ClientRectangle.Left, ClientRectangle.Top,
                                                ClientRectangle.Left + 1, ClientRectangle.Top);
                // With large roundings off, each corner gets two short strokes in the grey pen,
                // this one and the one above, painting over the frame at that corner.
                _gxOff.DrawLine(_penParentBack, ClientRectangle.Left, ClientRectangle.Top,
                                                ClientRectangle.Left, ClientRectangle.Top + 1);

                // Top right
                _gxOff.DrawLine(_penParentBack, ClientRectangle.Right - 2, ClientRectangle.Top,
                                                ClientRectangle.Right, ClientRectangle.Top);
                _gxOff.DrawLine(_penParentBack, ClientRectangle.Right - 1, ClientRectangle.Top,
                                                ClientRectangle.Right - 1, ClientRectangle.Top + 1);

                //	Bottom right
                _gxOff.DrawLine(_penParentBack, ClientRectangle.Right - 2, ClientRectangle.Bottom - 1,
                                                ClientRectangle.Right, ClientRectangle.Bottom - 1);
                _gxOff.DrawLine(_penParentBack, ClientRectangle.Right - 1, ClientRectangle.Bottom,
                                                ClientRectangle.Right - 1, ClientRectangle.Bottom - 2);

//				Bottom left
                _gxOff.DrawLine(_penParentBack, ClientRectangle.Left, ClientRectangle.Bottom - 1,
                                                ClientRectangle.Left + 1, ClientRectangle.Bottom - 1);
                _gxOff.DrawLine(_penParentBack, ClientRectangle.Left, ClientRectangle.Bottom - 1,
                                                ClientRectangle.Left, ClientRectangle.Bottom - 2);

            }
        }

        /// <summary>
        /// Draw the buttons
        /// </summary>
        /// <param name="iconIndex"></param>
        private void DrawImage(int iconIndex)
        {
            if (_ToolbarItemImageList == null)
            {
                return;
            }
            // An item whose PanelImageIndex is negative is left blank.
            int actImageIdx = this._PanelItems[iconIndex].PanelImageIndex;
            if (actImageIdx < 0)
            {
                return;
            }
            // Position: Centered to the allowed area
            Rectangle rcSrc;
            // The image is centred in its button rectangle: a 32-pixel slot and a 24-pixel image
            // give an offset of 4.
            int resizeWidth = (_toolbarButtonsRects[iconIndex].Width - _ToolbarItemImageList.Images[actImageIdx].Width) / 2;
            int resizeHeight = (_toolbarButtonsRects[iconIndex].Height - _ToolbarItemImageList.Images[actImageIdx].Height) / 2;
            // rcSrc receives the destination area on the offscreen bitmap; the source area passed
            // below is the whole image.
            rcSrc = new Rectangle(_toolbarButtonsRects[iconIndex].Left + resizeWidth,
                                                _toolbarButtonsRects[iconIndex].Top + resizeHeight,
                                                _ToolbarItemImageList.Images[actImageIdx].Width,
                                                _ToolbarItemImageList.Images[actImageIdx].Height);

            // Pixels of exactly magenta (255, 0, 255) are not drawn, so the icon's background
            // shows through.
            _imageAttr.SetColorKey(Color.FromArgb(255, 0, 255), Color.FromArgb(255, 0, 255));
            _gxOff.DrawImage(_ToolbarItemImageList.Images[actImageIdx], rcSrc,
                                            0,
                                            0,
                                            _ToolbarItemImageList.Images[actImageIdx].Width,
                                            _ToolbarItemImageList.Images[actImageIdx].Height,
                                            GraphicsUnit.Pixel,
                                            _imageAttr);
        }
        #endregion
    }
}
