/*
 * Draws a text label with a filled background and either small clipped corners or large rounded
 * corners made from embedded corner bitmaps. The appearance properties store their value, rebuild
 * the brush or string format that OnPaint reads, and then call Invalidate, so each paint uses
 * objects built from the current settings. OnPaint renders background, corners and text into an
 * off-screen bitmap that is kept between paints, then copies it to the screen in one draw. The
 * settings in CurrentStyleAssemblyName choose the resource names, the colours and the text insets.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using VelmeTro.QVGACompactGUI;

namespace VelmeTro.WinCE.QVGACompactGUI
{
    /// <summary>
    /// Summary description for BRAVOZALabel.
    /// </summary>
    public class BRAVOZALabel : UIControl
    {
        /// <summary>
        /// Together with m_bmpOffscreen this forms the back buffer, created on the first paint and
        /// reused until the client size changes.
        /// </summary>
        private Graphics _gxOff;
        /// <summary>
        /// Disposed and replaced together with _gxOff in OnPaint, so the graphics object always
        /// draws into the bitmap that is current.
        /// </summary>
        private Bitmap m_bmpOffscreen;

        /// <summary>
        /// The four corner bitmaps are loaded in a constructor; OnPaint draws 1 top-left, 2
        /// top-right, 3 bottom-right and 4 bottom-left, each scaled to a square as wide as
        /// _imgCorner1.
        /// </summary>
        private Image _imgCorner1;
        private Image _imgCorner2;
        private Image _imgCorner3;
        private Image _imgCorner4;
        /// <summary>
        /// One-pixel pen in the scheme colour, used to overpaint the corner pixels when
        /// LargeRoundings is off.
        /// </summary>
        private Pen _penParentBack = new Pen(CurrentStyleAssemblyName.CurrentColorScheme, 1);
        /// <summary>
        /// The starting background depends on the style: the scheme colour in new style, otherwise
        /// the panel colour.
        /// </summary>
        private Color _backColor = CurrentStyleAssemblyName.IsNewStyle ? CurrentStyleAssemblyName.CurrentColorScheme : CurrentStyleAssemblyName.PanelBackColor;
        private Brush _BackBrush;
        /// <summary>
        /// Four-pixel border, drawn only when LargeRoundings is on.
        /// </summary>
        private Pen _BlackPen = new Pen(Color.Black, 4);
        private Color _foreColor = System.Drawing.Color.Black;
        private Brush _TextBrush;
        private StringFormat _strFormat;
        /// <summary>
        /// Horizontal alignment stays at its default, Near, until it is set; vertical alignment
        /// starts centred.
        /// </summary>
        private StringAlignment _TextAlignHorizontal;
        private StringAlignment _TextAlignVertical = StringAlignment.Center;
        /// <summary>
        /// Scratch destination rectangle, reassigned for each corner image in OnPaint.
        /// </summary>
        private Rectangle _imgRect;
        private Rectangle _rectText;
        private bool _bLargeRoundings;
        private String _sText = "";

        /// <summary>
        /// The string is stored as given; OnPaint draws it aligned inside the inset text rectangle.
        /// </summary>
        public String Text
        {
            get { return _sText; }
            set
            {
                _sText = value;
                Invalidate();
            }
        }
        
        /// <summary>
        /// Setting this rebuilds _BackBrush, which OnPaint uses to fill the whole client area,
        /// before asking for a repaint.
        /// </summary>
        public Color BackColor
        {
            get { return _backColor; }
            set
            {
                _backColor = value;
                CreateBackBrush();
                Invalidate();
            }
        }

        /// <summary>
        /// Setting this rebuilds _TextBrush, which DrawString uses in OnPaint, before asking for a
        /// repaint.
        /// </summary>
        public Color ForeColor
        {
            get { return this._foreColor; }
            set
            {
                this._foreColor = value;
                CreateTextBrush();
                Invalidate();
            }
        }

        /// <summary>
        /// Switches OnPaint between the bordered corner-image look with wider text insets and the
        /// small clipped-corner look.
        /// </summary>
        public bool LargeRoundings
        {
            get { return this._bLargeRoundings; }
            set
            {
                this._bLargeRoundings = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Both alignment setters rebuild _strFormat because OnPaint passes it to DrawString; the
        /// horizontal value goes to Alignment and the vertical value to LineAlignment.
        /// </summary>
        public StringAlignment TextAlignHorizontal
        {
            get { return this._TextAlignHorizontal; }
            set
            {
                _TextAlignHorizontal = value;
                CreateStringFormat();
                Invalidate();
            }
        }

        public StringAlignment TextAlignVertical
        {
            get { return this._TextAlignVertical; }
            set
            {
                this._TextAlignVertical = value;
                CreateStringFormat();
                Invalidate();
            }
        }


        /// <summary>
        /// Initializes a new instance of the BRAVOZALabel class.
        /// </summary>
        public BRAVOZALabel()
        {
            // OnPaint recomputes this rectangle from the current client area on every paint, so
            // this 2-pixel inset only holds until the first paint.
            _rectText = this.ClientRectangle;
            _rectText.X += 2;
            _rectText.Y += 2;
            _rectText.Width -= 4;
            _rectText.Height -= 4;

            Assembly myAssembly = Assembly.GetExecutingAssembly();
            // The corner images are read from resources whose names start with the current style's
            // assembly name, so each style can supply its own set.
            _imgCorner1 = new Bitmap(myAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".PanelCorner1.png"));
            _imgCorner2 = new Bitmap(myAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".PanelCorner2.png"));
            _imgCorner3 = new Bitmap(myAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".PanelCorner3.png"));
            _imgCorner4 = new Bitmap(myAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".PanelCorner4.png"));

            // The format and brushes are built at construction so that OnPaint can use them before
            // any property is set.
            this.CreateStringFormat();
            this.CreateBackBrush();
            this.CreateTextBrush();
        }

        /// <summary>
        /// When the flag is false, no corner images are created, so LargeRoundings would fail with
        /// missing corner images.
        /// </summary>
        public BRAVOZALabel(bool IsJanusTabPage5)
        {
            if (IsJanusTabPage5 == true)
            {
                _rectText = this.ClientRectangle;
                _rectText.X += 2;
                _rectText.Y += 2;
                _rectText.Width -= 4;
                _rectText.Height -= 4;

                Assembly myAssembly = Assembly.GetExecutingAssembly();
                // This variant loads the _White corner images instead of the standard ones.
                _imgCorner1 = new Bitmap(myAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".PanelCorner1_White.png"));
                _imgCorner2 = new Bitmap(myAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".PanelCorner2_White.png"));
                _imgCorner3 = new Bitmap(myAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".PanelCorner3_White.png"));
                _imgCorner4 = new Bitmap(myAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".PanelCorner4_White.png"));

            }
            this.CreateStringFormat();
            this.CreateBackBrush();
            this.CreateTextBrush();
        }

        /// <summary>
        /// Each Create method disposes the previous object before replacing it, so repeated
        /// property changes do not pile up GDI objects; the first call, from a constructor, finds
        /// the field null.
        /// </summary>
        private void CreateBackBrush()
        {
            if (_BackBrush != null)
            {
                this._BackBrush.Dispose();
            }
            this._BackBrush = new SolidBrush(this._backColor);
        }

        private void CreateTextBrush()
        {
            if (this._TextBrush != null)
            {
                this._TextBrush.Dispose();
            }
            this._TextBrush = new SolidBrush(this._foreColor);
        }

        private void CreateStringFormat()
        {
            if (this._strFormat != null)
            {
                this._strFormat.Dispose();
            }
            this._strFormat = new StringFormat();
            this._strFormat.Alignment = this._TextAlignHorizontal;
            this._strFormat.LineAlignment = this._TextAlignVertical;
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            // The buffer is rebuilt whenever the client size differs from the bitmap size.
            if (null == m_bmpOffscreen || m_bmpOffscreen.Width != this.ClientSize.Width || m_bmpOffscreen.Height != this.ClientSize.Height)
            {
                // The old graphics object is disposed before the bitmap it draws into.
                if (_gxOff != null)
                {
                    _gxOff.Dispose();
                }
                if (m_bmpOffscreen != null)
                {
                    m_bmpOffscreen.Dispose();
                }
                m_bmpOffscreen = new Bitmap(this.ClientSize.Width, this.ClientSize.Height);
                _gxOff = Graphics.FromImage(m_bmpOffscreen);
            }

            // The whole buffer is refilled on every paint, so nothing from the previous frame
            // remains.
            _gxOff.FillRectangle(_BackBrush, this.ClientRectangle);
            if (this._bLargeRoundings)
            {
                // The border rectangle is one pixel smaller in each dimension so that its right
                // and bottom edges fall inside the client area.
                Rectangle rectMargin = new Rectangle(this.ClientRectangle.Left, this.ClientRectangle.Top, this.ClientRectangle.Width - 1, this.ClientRectangle.Height - 1);
                _gxOff.DrawRectangle(this._BlackPen, rectMargin);

                // draw corner 1
                int iOffset = _imgCorner1.Width;
                // Each corner image goes into a square whose side is _imgCorner1's width, flush
                // with its corner; with a 10-pixel corner on a 100x40 label, corner 3 is placed at
                // (90,30).
                _imgRect = new Rectangle(this.ClientRectangle.Left, this.ClientRectangle.Top, iOffset, iOffset);
                _gxOff.DrawImage(this._imgCorner1, this._imgRect, new Rectangle(0, 0, this._imgCorner1.Width, this._imgCorner1.Height), GraphicsUnit.Pixel);
                // draw corner 2
                _imgRect = new Rectangle(this.ClientRectangle.Right - iOffset, this.ClientRectangle.Top, iOffset, iOffset);
                _gxOff.DrawImage(this._imgCorner2, this._imgRect, new Rectangle(0, 0, this._imgCorner2.Width, this._imgCorner2.Height), GraphicsUnit.Pixel);
                // draw corner 3
                _imgRect = new Rectangle(this.ClientRectangle.Right - iOffset, this.ClientRectangle.Bottom - iOffset, iOffset, iOffset);
                _gxOff.DrawImage(this._imgCorner3, this._imgRect, new Rectangle(0, 0, this._imgCorner3.Width, this._imgCorner3.Height), GraphicsUnit.Pixel);
                // draw corner 4
                _imgRect = new Rectangle(this.ClientRectangle.Left, this.ClientRectangle.Bottom - iOffset, iOffset, iOffset);
                _gxOff.DrawImage(this._imgCorner4, this._imgRect, new Rectangle(0, 0, this._imgCorner4.Width, this._imgCorner4.Height), GraphicsUnit.Pixel);
            }
            else
            {
                // draw the corner pixels in the parent back color
                _gxOff.DrawLine(_penParentBack, this.ClientRectangle.Left, this.ClientRectangle.Top, this.ClientRectangle.Left + 1, this.ClientRectangle.Top);
                // Each corner gets a short horizontal stroke and a short vertical stroke in the
                // parent colour, which cut off its outermost pixels so the filled rectangle looks
                // slightly rounded.
                _gxOff.DrawLine(_penParentBack, this.ClientRectangle.Left, this.ClientRectangle.Top, this.ClientRectangle.Left, this.ClientRectangle.Top + 1);

                _gxOff.DrawLine(_penParentBack, this.ClientRectangle.Right - 2, this.ClientRectangle.Top, this.ClientRectangle.Right, this.ClientRectangle.Top);
                _gxOff.DrawLine(_penParentBack, this.ClientRectangle.Right - 1, this.ClientRectangle.Top, this.ClientRectangle.Right - 1, this.ClientRectangle.Top + 1);

                _gxOff.DrawLine(_penParentBack, this.ClientRectangle.Right - 2, this.ClientRectangle.Bottom - 1, this.ClientRectangle.Right, this.ClientRectangle.Bottom - 1);
                _gxOff.DrawLine(_penParentBack, this.ClientRectangle.Right - 1, this.ClientRectangle.Bottom, this.ClientRectangle.Right - 1, this.ClientRectangle.Bottom - 2);

                _gxOff.DrawLine(_penParentBack, this.ClientRectangle.Left,     this.ClientRectangle.Bottom - 1, this.ClientRectangle.Left + 1, this.ClientRectangle.Bottom - 1);
                _gxOff.DrawLine(_penParentBack, this.ClientRectangle.Left,     this.ClientRectangle.Bottom - 1, this.ClientRectangle.Left,     this.ClientRectangle.Bottom-2);
            }

            // The text rectangle is rebuilt from the client area on each paint, so a resize is
            // picked up.
            _rectText = this.ClientRectangle;
            if (this._bLargeRoundings)
            {
                if (CurrentStyleAssemblyName.IsNewStyle)
                {
                    // New style insets by 5 pixels left and right and 3 pixels top and bottom, so
                    // a 100x40 label gets the text area (5,3,90,34).
                    _rectText.X += 5;
                    _rectText.Y += 3;
                    _rectText.Width -= 10;
                    _rectText.Height -= 6;
                }
                else
                {
                    // The other style uses double these insets, so the same 100x40 label gets
                    // (10,5,80,30).
                    _rectText.X += 10;
                    _rectText.Y += 5;
                    _rectText.Width -= 20;
                    _rectText.Height -= 10;
                }
            }
            else
            {
                // Without large roundings a 2-pixel inset applies on every side, giving
                // (2,2,96,36) for a 100x40 label.
                _rectText.X += 2;
                _rectText.Y += 2;
                _rectText.Width -= 4;
                _rectText.Height -= 4;
            }
            // The text is drawn into the buffer with the alignment held in _strFormat and laid out
            // within the inset rectangle.
            _gxOff.DrawString(_sText, Font, _TextBrush, _rectText, _strFormat);


            // The finished buffer reaches the screen in a single copy, so partly drawn frames are
            // not shown.
            e.Graphics.DrawImage(m_bmpOffscreen, 0, 0);
        }
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // we do not draw the backgroundimage here, but in OnPaint only
            // so do not call the base implementation
        }

    }
}
