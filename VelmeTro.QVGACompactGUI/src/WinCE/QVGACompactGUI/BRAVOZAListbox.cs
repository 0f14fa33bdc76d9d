/*
 * Draws a scrollable list of text rows between an up-arrow image at the top and a down-arrow image
 * at the bottom, and composes everything in an offscreen bitmap that OnPaint copies to the screen
 * in one call. The scroll position and the number of whole rows that fit decide which items
 * PaintListboxItems draws; RecalcDimensions recomputes that row count on every paint. Pressing an
 * arrow scrolls one row and starts a thread-pool timer whose ticks are marshalled to the UI thread
 * through Invoke, so scrolling repeats until release. Pressing a row selects its item and raises
 * Click.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using VelmeTro.QVGACompactGUI;
using System.Drawing.Imaging;
using System.Reflection;
namespace VelmeTro.WinCE.QVGACompactGUI
{
    public class BRAVOZAListbox : UIControl
    {
        #region Private Members

        // Images
        private Image _image;
        /// <summary>
        /// Arrow images loaded from embedded resources; their heights set the header and footer
        /// offsets, and the up image's width caps the control width in OnPaint.
        /// </summary>
        Image _UPIcon_standard;
        Image _UPIcon_Selected;
        Image _DOWNIcon_standard;
        Image _DOWNIcon_Selected;
        /// <summary>
        /// Offscreen bitmap and its Graphics; created lazily in OnPaint and replaced in OnResize so
        /// they match the client size.
        /// </summary>
        Bitmap m_bmpOffscreen = null;
        private Graphics _gxOff = null;

        //brushes,pens
        Brush _backBrush;       // background color brush
        Brush _midBrush;        // item background brush
        Pen _blackPen;
        Pen _thickblackPen;
        Pen _darkgrayPen;
        Pen _grayPen;
        Font _ftItemsFont;      //Items font
        Brush _brItemBrush;     //Items brush
        Brush _brSelectedItemBrush;     //Selected items brush
        Brush _brWhiteBrush;
        //
        ImageAttributes _imageAttr;

        // rectangles
        Rectangle _rcIR;        // Items rectangle
        /// <summary>
        /// Static, so every instance shares the offsets written by the most recently run
        /// constructor.
        /// </summary>
        static int _iHeaderLineOffset = 0;
        static int _iFooterLineOffset = 0;

        /// <summary>
        /// Number of whole rows that fit in _rcIR; zero while the list is empty.
        /// </summary>
        int _iCurMaxItems = 0;  // items currently displayed
        /// <summary>
        /// Index of the item shown in the top row; the scroll methods keep it between 0 and Count
        /// minus _iCurMaxItems.
        /// </summary>
        int _iCurScrollPos = 0; // current position in scrolling

        /// <summary>
        /// Touch regions for the arrows; both are _iHeaderLineOffset tall, and the down region is
        /// aligned to the bottom edge.
        /// </summary>
        Rectangle _rcButtonUP;          // button up
        Rectangle _rcButtonDOWN;        // button down

        // Timer for continuous scrolling
        System.Threading.Timer _timer;
        public delegate void InvalidateControlHandler();
        /// <summary>
        /// Points at AutoScrollItems; TimerProc passes it to Invoke so the repeat scroll runs on
        /// the UI thread rather than on the timer thread.
        /// </summary>
        InvalidateControlHandler _theInvalidateHandler;
        /// <summary>
        /// -1 up, 1 down, 0 idle; every timer tick reads it, so it must be back at 0 when the press
        /// ends.
        /// </summary>
        int _iScrollDir = 0;
        bool _bSelected = false;
        /// <summary>
        /// Which arrow is pressed, using the same -1/1/0 codes as GetScrollDir; OnPaint chooses the
        /// selected arrow image from it.
        /// </summary>
        int _iButtonSelected = 0;

        private Color _midColor = Color.FromArgb(240, 240, 240);

        private bool _bEnabled = true;
        private BRAVOZAListBoxItemsCollection _Items = new BRAVOZAListBoxItemsCollection();
        public BRAVOZAListBoxItemsCollection Items
        {
            get { return _Items; }
        }

        /// <summary>
        /// -1 means no item is selected.
        /// </summary>
        private int _iCurSelItem = -1;

        /// <summary>
        /// Milliseconds before the first repeat and between repeats while an arrow is held.
        /// </summary>
        private int _iTimerInterval = 250;


        #endregion Private Members

        #region Public Methods


        /// <summary>
        /// The images must be loaded before the offsets are derived from their heights, and the
        /// offsets must be set before RecalcDimensions uses them. The timer is created with an
        /// infinite due time, so it stays idle until OnMouseDown starts it. A new control holds six
        /// items with IDs 0 to 5 and matching texts.
        /// </summary>
        public BRAVOZAListbox()
        {
            base.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
            _brSelectedItemBrush = new SolidBrush(Color.FromArgb(160, 8, 8));
            _brItemBrush = new SolidBrush(Color.Black);
            _brWhiteBrush = new SolidBrush(Color.Black);
            _ftItemsFont = new Font(FontFamily.GenericSansSerif, 16, FontStyle.Regular);
            _backBrush = new SolidBrush(BackColor);
            _midBrush = new SolidBrush(_midColor);

            if (VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.IsNewStyle)
            {
                _blackPen = new Pen(Color.Black, 2);
            }
            else
            {
                _blackPen = new Pen(Color.White, 2);
            }
            _thickblackPen = new Pen(Color.Black);
            _darkgrayPen = new Pen(Color.Black);
            _grayPen = new Pen(Color.FromArgb(176, 176, 169));
            Size = new Size(100, 70);
            Assembly thisExe;
            thisExe = Assembly.GetExecutingAssembly();
            _UPIcon_standard = new Bitmap(thisExe.GetManifestResourceStream(VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentAssemblyName + ".ListBox_Top_Standard.png"));
            _UPIcon_Selected = new Bitmap(thisExe.GetManifestResourceStream(VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentAssemblyName + ".ListBox_Top_Selected.png"));
            _DOWNIcon_standard = new Bitmap(thisExe.GetManifestResourceStream(VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentAssemblyName + ".ListBox_Bot_Standard.png"));
            _DOWNIcon_Selected = new Bitmap(thisExe.GetManifestResourceStream(VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentAssemblyName + ".ListBox_Bot_Selected.png"));

            // The header offset is the up image height plus 3 px (new style) or 4 px (old style);
            // the footer offset is the down image height alone.
            _iHeaderLineOffset = _UPIcon_standard.Height;
            _iFooterLineOffset = _DOWNIcon_standard.Height;
            if (VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.IsNewStyle)
            {
                _iHeaderLineOffset = _iHeaderLineOffset + 3;
            }
            else
            {
                _iHeaderLineOffset = _iHeaderLineOffset + 4;
            }
            _imageAttr = new ImageAttributes();
            _imageAttr.SetColorKey(BackgroundImageColor(_UPIcon_standard), BackgroundImageColor(_UPIcon_standard));
            RecalcDimensions();


            //DUMMY
            _Items.Add(0, "0");
            _Items.Add(1, "1");
            _Items.Add(2, "2");
            _Items.Add(3, "3");
            _Items.Add(4, "4");
            _Items.Add(5, "5");
            _timer = new System.Threading.Timer(new TimerCallback(TimerProc), this, Timeout.Infinite, _iTimerInterval);
            _theInvalidateHandler = new InvalidateControlHandler(AutoScrollItems);

        }
        /// <summary>
        /// Releases _image only; Items, the selection and the scroll position are left as they are.
        /// </summary>
        public void Clear()
        {
            if (_image != null)
            {
                _image.Dispose();
                _image = null;
            }
        }
        public void ScrollToTop()
        {
            _iCurScrollPos = 0;
            this.Invalidate();
        }
        public void ScrollToBottom()
        {
            // Makes the last item the bottom row. With 6 items and 2 rows this gives 4; with fewer
            // items than rows it stays at 0.
            _iCurScrollPos = Math.Max(0, _Items.Count - _iCurMaxItems);
            this.Invalidate();
        }

        /// <summary>
        /// Moves four rows down when a full page still fits below, otherwise jumps to the bottom.
        /// With 6 items and 2 visible rows, from 0 it goes to 4 (0+4+2 = 6 ≤ 6); from 1 the test
        /// gives 7 &gt; 6, so ScrollToBottom also lands on 4.
        /// </summary>
        public void ScrollPageDown()
        {
            int scrollinc = 4;
            if ((_iCurScrollPos + scrollinc + _iCurMaxItems) <= _Items.Count)
            {
                _iCurScrollPos = _iCurScrollPos + scrollinc;
                this.Invalidate();
            }
            else
            {
                ScrollToBottom();
            }
        }
        /// <summary>
        /// Moves four rows up, or to the top when that would go below 0: from 3 it ends at 0, from
        /// 5 at 1.
        /// </summary>
        public void ScrollPageUp()
        {
            int scrollinc = 4;
            if ((_iCurScrollPos - scrollinc) >= 0)
            {
                _iCurScrollPos = _iCurScrollPos - scrollinc;
                this.Invalidate();
            }
            else
            {
                ScrollToTop();
            }
        }

        #endregion Public Methods

        #region properties

        public override Color BackColor
        {
            // The old brush is disposed before it is replaced; OnPaint fills the background with
            // _backBrush.
            set
            {
                base.BackColor = value;
                // Create canvase brushs
                if (_backBrush != null)
                {
                    _backBrush.Dispose();
                }
                _backBrush = new SolidBrush(value);
            }
            get { return base.BackColor; }
        }

        /// <summary>
        /// Fill color for unselected rows in the new style; the old style replaces _midBrush with
        /// the panel color on every paint.
        /// </summary>
        public Color MiddleColor
        {
            set
            {
                _midColor = value;
                // Create canvase brushs
                if (_midBrush != null)
                {
                    _midBrush.Dispose();
                }
                _midBrush = new SolidBrush(value);
            }
            get { return _midColor; }
        }



        /// <summary>
        /// When false, OnMouseDown returns at once, so taps neither scroll nor select; drawing
        /// stays the same apart from the repaint.
        /// </summary>
        public bool Enabled
        {
            set
            {
                _bEnabled = value;
                Invalidate();
            }
            get
            {
                return _bEnabled;
            }
        }
        public int SelectedIndex
        {
            // ScrollTo brings the item into view and also stores it as the selection; a negative
            // value clears the selection without moving the list.
            set
            {
                _iCurSelItem = value;
                ScrollTo(_iCurSelItem);
                this.Invalidate();
            }
            get
            {
                return _iCurSelItem;
            }
        }
        #endregion properties

        #region Protected Methods


        /// <summary>
        /// Derives the row area between the arrow regions and the number of whole rows that fit in
        /// it. For example, at height 200 with offsets 30 and 27 the row area is 143 px tall, which
        /// holds 5 new-style rows (28 px) or 3 old-style rows (42 px). An empty list resets the
        /// scroll position, the visible row count and the selection.
        /// </summary>
        protected void RecalcDimensions()
        {
            this._rcIR = new Rectangle(0, this.ClientRectangle.Top + _iHeaderLineOffset,
                                          this.Width - 3, this.Height - (_iHeaderLineOffset + _iFooterLineOffset));

            _rcButtonUP = new Rectangle(this.ClientRectangle.Left, this.ClientRectangle.Top,
                                        this.ClientRectangle.Width, _iHeaderLineOffset);

            _rcButtonDOWN = new Rectangle(this.ClientRectangle.Left, this.ClientRectangle.Bottom - _iHeaderLineOffset,
                                                           this.ClientRectangle.Width, _iHeaderLineOffset);

            _iCurMaxItems = _rcIR.Height / _iRowHeight;
            if (Items.Count <= 0)
            {
                _iCurScrollPos = 0;
                _iCurMaxItems = 0;
                _iCurSelItem = -1;
            }
        }

        /// <summary>
        /// Row height is fixed per style when the type initializes, and all instances share it.
        /// </summary>
        private static int _iRowHeight = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.IsNewStyle ? 28 : 42;

        /// <summary>
        /// Draws the visible rows into g, starting at _iCurScrollPos. RecalcDimensions runs first
        /// so that size changes since the last paint take effect. Each row fills its background
        /// (the highlight color if selected) and then its text; every row after the first gets a 2
        /// px separator along its top edge.
        /// </summary>
        private void PaintListboxItems(Graphics g)
        {
            string sText = "";
            Rectangle rc;
            int i;
            int iListTop = 0;
            int iTxtoffset = 0;
            int iStart = 0;
            int iEnd = 0;
            int iRowIndex = 0;

            RecalcDimensions();


            if (Items.Count <= 0)
                return;

            iStart = _iCurScrollPos;
            iEnd = _iCurScrollPos + _iCurMaxItems;
            iRowIndex = 0;
            if (VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.IsNewStyle)
            {
                for (i = iStart; i < iEnd; i++)
                {
                    // Skips indexes outside the list, which happens when fewer items remain than
                    // there are rows.
                    if (i < Items.Count && i > -1)
                    {
                        sText = Items[i].Text;
                        iListTop = _rcIR.Top + (iRowIndex * _iRowHeight);
                        // The text sits a quarter of the spare height below the row top: (28 - 16)
                        // / 2 = 6, then iTxtoffset / 2 = 3 px.
                        iTxtoffset = (_iRowHeight - (int)_ftItemsFont.Size) / 2;
                        rc = new Rectangle(_rcIR.Left + 3, iListTop, _rcIR.Width, _iRowHeight);
                        Rectangle rc1;
                        // A row is drawn only if its bottom-left pixel is inside _rcIR, so a last
                        // row that fits only partly is left out.
                        if ((this._rcIR.Contains(rc.Left, rc.Bottom - 1)))
                        {
                            {
                                rc1 = new Rectangle(_rcIR.Left + 5, iListTop, _rcIR.Width - 7, _iRowHeight);
                                if (_iCurSelItem == i)
                                {
                                    g.FillRectangle(_brSelectedItemBrush, rc1);
                                    g.DrawString(sText, _ftItemsFont, _brWhiteBrush, rc.Left, iListTop + iTxtoffset / 2);
                                }
                                else
                                {
                                    g.FillRectangle(_midBrush, rc1);
                                    g.DrawString(sText, _ftItemsFont, _brItemBrush, rc.Left, iListTop + iTxtoffset / 2);
                                }
                                if (iRowIndex > 0)
                                {
                                    g.DrawLine(_thickblackPen, new Point(_rcIR.Left + 5, iListTop + 1), new Point(_rcIR.Right, iListTop + 1));
                                    g.DrawLine(_thickblackPen, new Point(_rcIR.Left + 5, iListTop), new Point(_rcIR.Right, iListTop));
                                }
                            }
                        }
                        // Counts drawn rows separately from i, so the first visible item lands at
                        // the top of _rcIR.
                        iRowIndex++;
                    }
                }
            } else
            {
                // The old style swaps in the panel background and a different selection color each
                // time it paints.
                _midBrush = new SolidBrush(VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.PanelBackColor);
                _brSelectedItemBrush = new SolidBrush(Color.FromArgb(169, 69, 37));
                for (i = iStart; i < iEnd; i++)
                {
                    if (i < Items.Count && i > -1)
                    {
                        sText = Items[i].Text;
                        iListTop = _rcIR.Top + (iRowIndex * _iRowHeight);
                        // With 42 px rows, (42 - 16) / 2 = 13, which gives a 6 px text offset.
                        iTxtoffset = (_iRowHeight - (int)_ftItemsFont.Size) / 2;
                        rc = new Rectangle(_rcIR.Left + 4, iListTop, _rcIR.Width - 2, _iRowHeight);
                        Rectangle rc1;
                        if ((this._rcIR.Contains(rc.Left, rc.Bottom - 1)))
                        {
                            {
                                rc1 = new Rectangle(_rcIR.Left + 5, iListTop, _rcIR.Width - 8, _iRowHeight);
                                if (_iCurSelItem == i)
                                {
                                    g.FillRectangle(_brSelectedItemBrush, rc1);
                                    g.DrawString(sText, _ftItemsFont, _brWhiteBrush, rc.Left, iListTop + iTxtoffset / 2);
                                }
                                else
                                {
                                    g.FillRectangle(_midBrush, rc1);
                                    g.DrawString(sText, _ftItemsFont, _brItemBrush, rc.Left, iListTop + iTxtoffset / 2);
                                }
                                if (iRowIndex > 0)
                                {
                                    g.DrawLine(_thickblackPen, new Point(_rcIR.Left + 5, iListTop + 1), new Point(_rcIR.Right - 3, iListTop + 1));
                                    g.DrawLine(_thickblackPen, new Point(_rcIR.Left + 5, iListTop), new Point(_rcIR.Right - 3, iListTop));
                                }
                            }
                        }
                        iRowIndex++;
                    }

                }
            }
        }
        /// <summary>
        /// Scrolls one row in direction iDir if the limit allows, and remembers the direction for
        /// the timer repeats. Down stops once the last item is in the bottom row and up stops at 0;
        /// any other iDir changes only _iScrollDir.
        /// </summary>
        private void ScrollItems(int iDir)
        {
            _iScrollDir = iDir;
            if (iDir == 1)
            {
                if ((this._iCurScrollPos + iDir + this._iCurMaxItems <= this._Items.Count))
                {
                    this._iCurScrollPos = this._iCurScrollPos + iDir;
                    this.Invalidate();
                }
            }
            else if (iDir == -1)
            {
                if (this._iCurScrollPos + iDir >= 0)
                {
                    this._iCurScrollPos = this._iCurScrollPos + iDir;
                    this.Invalidate();
                }
            }
        }
        /// <summary>
        /// Timer tick on the UI thread; does nothing once OnMouseUp has reset the direction.
        /// </summary>
        private void AutoScrollItems()
        {
            if (_iScrollDir != 0)
            {
                ScrollItems(_iScrollDir);
            }
        }
        /// <summary>
        /// Maps a press to -1 for the up region, 1 for the down region and 0 elsewhere; the up
        /// region is tested first.
        /// </summary>
        private int GetScrollDir(MouseEventArgs e)
        {
            if (_rcButtonUP.Contains(e.X, e.Y))
            {
                return -1;
            }
            else
                if (_rcButtonDOWN.Contains(e.X, e.Y))
                {
                    return 1;
                }
            return 0;
        }
        /// <summary>
        /// Returns the visible row under the press, not the item index, or -1 outside the row area.
        /// With a 30 px header offset and 28 px rows, Y = 90 gives (90 - 30) / 28 = 2.
        /// </summary>
        private int GetSelectedItem(MouseEventArgs e)
        {
            int iposY = 0;
            int iItem = -1;
            if (_rcIR.Contains(e.X, e.Y))
            {
                iposY = e.Y - _iHeaderLineOffset;
                iItem = iposY / _iRowHeight;
            }
            return iItem;
        }
        /// <summary>
        /// Returns the fixed color (255, 0, 255) whatever the image; the constructor makes it the
        /// color key of _imageAttr.
        /// </summary>
        private Color BackgroundImageColor(Image image)
        {
            return Color.FromArgb(255, 0, 255);
        }
        /// <summary>
        /// Selects iIndex and shows it in the top row when enough items follow it; otherwise
        /// scrolls to the bottom. With 6 items and 2 rows, index 3 becomes the top row, while index
        /// 4 or 5 gives scroll position 4. Negative indexes change nothing. Before the first paint
        /// _iCurMaxItems can still be 0, so the method computes it first.
        /// </summary>
        private void ScrollTo(int iIndex)
        {
            if (iIndex > -1)
            {
                if (_iCurMaxItems <= 0)
                {
                    RecalcDimensions();
                }
                if (iIndex < this._Items.Count - _iCurMaxItems)
                {
                    this._iCurScrollPos = iIndex;
                    _iCurSelItem = iIndex;
                }
                else
                {
                    _iCurSelItem = iIndex;
                    ScrollToBottom();
                }
            }
        }

        #endregion Protected Methods

        #region overrides

        /// <summary>
        /// Composes the whole control in the offscreen bitmap and then copies it with one DrawImage
        /// call; nothing is drawn while the control is hidden.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (this.Visible)
            {
                if (m_bmpOffscreen == null)
                {
                    m_bmpOffscreen = new Bitmap(this.ClientSize.Width, this.ClientSize.Height);
                    _gxOff = Graphics.FromImage(m_bmpOffscreen);
                }
                _gxOff.FillRectangle(_backBrush, this.ClientRectangle);

                // Keeps the control no wider than the arrow image.
                if (this.Width > _UPIcon_Selected.Width)
                {
                    this.Width = _UPIcon_Selected.Width;
                }


                // While pressed, the arrow named by _iButtonSelected is drawn with its selected
                // image.
                if (_bSelected)
                {
                    if (_iButtonSelected == -1)
                    {
                        _gxOff.DrawImage(_UPIcon_Selected, 0, 0);
                        _gxOff.DrawImage(this._DOWNIcon_standard, 0, this.Height - _DOWNIcon_standard.Height);
                    }
                    else
                        if (_iButtonSelected == 1)
                        {
                            _gxOff.DrawImage(_UPIcon_standard, 0, 0);
                            _gxOff.DrawImage(this._DOWNIcon_Selected, 0, this.Height - _DOWNIcon_standard.Height);
                        }
                }
                else
                {
                    _gxOff.DrawImage(_UPIcon_standard, 0, 0);
                    _gxOff.DrawImage(_DOWNIcon_standard, 0, this.Height - _DOWNIcon_standard.Height);
                }
                // Vertical lines frame the row area between the two arrow images; the old style
                // adds darker and lighter lines at the right edge.
                if (VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.IsNewStyle)
                {
                    _gxOff.DrawLine(_blackPen, new Point(this.ClientRectangle.Left + 4, _UPIcon_Selected.Height),
                                               new Point(this.ClientRectangle.Left + 4, this.Height - _DOWNIcon_standard.Height));

                    _gxOff.DrawLine(_blackPen, new Point(this.ClientRectangle.Right - 4, _UPIcon_Selected.Height),
                                               new Point(this.ClientRectangle.Right - 4, this.Height - _DOWNIcon_standard.Height));

                }
                else
                {
                    _darkgrayPen = new Pen(Color.FromArgb(41, 42, 40));
                    _grayPen = new Pen(Color.FromArgb(124, 124, 121));
                    _gxOff.DrawLine(_blackPen, new Point(this.ClientRectangle.Left + 4, _UPIcon_Selected.Height),
                                               new Point(this.ClientRectangle.Left + 4, this.Height - _DOWNIcon_standard.Height));

                    _gxOff.DrawLine(_blackPen, new Point(this.ClientRectangle.Right - 5, _UPIcon_Selected.Height),
                                               new Point(this.ClientRectangle.Right - 5, this.Height - _DOWNIcon_standard.Height));

                    _gxOff.DrawLine(_darkgrayPen, new Point(this.ClientRectangle.Right - 4, _UPIcon_Selected.Height),
                                               new Point(this.ClientRectangle.Right - 4, this.Height - _DOWNIcon_standard.Height));

                    _gxOff.DrawLine(_grayPen, new Point(this.ClientRectangle.Right - 3, _UPIcon_Selected.Height),
                                               new Point(this.ClientRectangle.Right - 3, this.Height - _DOWNIcon_standard.Height));

                }
                if (Items.Count > 0)
                {
                    PaintListboxItems(_gxOff);
                }
                e.Graphics.DrawImage(m_bmpOffscreen, 0, 0);
            }
        }

        /// <summary>
        /// Left empty so the background is not erased separately; OnPaint covers every pixel
        /// through the offscreen bitmap.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        { }

        ///<summary>Resize Bitmap</summary>
        protected override void OnResize(EventArgs e)
        {
            // Replaces the offscreen bitmap and its Graphics with ones sized to the new client
            // area, then repaints.
            if (m_bmpOffscreen != null)
            {
                m_bmpOffscreen.Dispose();
                _gxOff.Dispose();
                m_bmpOffscreen = null;
            }
            if (m_bmpOffscreen == null)
            {
                m_bmpOffscreen = new Bitmap(this.ClientSize.Width, this.ClientSize.Height);
                _gxOff = Graphics.FromImage(m_bmpOffscreen);
            }
            Invalidate();
        }


        /// <summary>
        /// Repaints on every mouse move.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            Invalidate();
        }

        /// <summary>
        /// An arrow press scrolls one row at once and starts the repeat timer after
        /// _iTimerInterval. A press on a row sets the selection and raises Click through the base
        /// class.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            int iScrollDir = 0;
            int iSelectedItem = -1;
            if (!_bEnabled)
                return;
            _bSelected = true;
            iScrollDir = GetScrollDir(e);
            _iButtonSelected = iScrollDir;
            if (iScrollDir != 0)
            {
                ScrollItems(iScrollDir);
                _timer.Change(_iTimerInterval, _iTimerInterval);

            }
            else
            {
                iSelectedItem = GetSelectedItem(e);
                if (iSelectedItem > -1 && _iCurScrollPos + iSelectedItem < _Items.Count)
                {
                    // Converts the visible row to an absolute item index. Taps on empty rows
                    // below the last item are ignored.
                    _iCurSelItem = _iCurScrollPos + iSelectedItem;
                    base.OnClick(e);
                }

            }
        }


        /// <summary>
        /// Left empty so that Click is raised only from OnMouseDown, when an item is tapped.
        /// </summary>
        protected override void OnClick(EventArgs e)
        { }

        /// <summary>
        /// _iScrollDir is cleared before the timer is stopped, so a tick already under way finds no
        /// direction and does nothing.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            _iScrollDir = 0;
            _timer.Change(-1, _iTimerInterval);
            _bSelected = false;
            this.Invalidate();
        }


        /// <summary>
        /// Runs on a thread-pool thread; Invoke blocks while AutoScrollItems runs on the UI thread,
        /// where the control may be touched.
        /// </summary>
        private void TimerProc(object state)
        {
            this.Invoke(((BRAVOZAListbox)state)._theInvalidateHandler);
        }
        #endregion overrides



    }
}
