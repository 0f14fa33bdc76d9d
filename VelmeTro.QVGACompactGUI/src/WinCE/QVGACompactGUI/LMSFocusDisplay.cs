/*
 * Draws a vertical focus (Z) scale with a marker for the current Z position, up to three threshold
 * marks and up to ten saved positions, mapping each Z value linearly between ZMin and ZMax onto
 * the scale height. All drawing goes to an offscreen bitmap that holds the scale image; the bitmap
 * is rebuilt on the first paint or after the Enabled state changes, and is copied to the screen on
 * every paint. ShowFocusPos sets the position and flags a marker update, after which OnPaint
 * erases the previous markers and draws the new ones in either the line style or the image style
 * chosen by CurrentStyleAssemblyName.IsNewStyle. ZMin, ZMax and DrawPosInvers must be set before
 * the thresholds, because threshold pixel positions are computed only when a threshold is
 * assigned.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using VelmeTro.QVGACompactGUI;

namespace VelmeTro.WinCE.QVGACompactGUI
{
    public class LMSFocusDisplay : UIControl
    {
        /// <summary>
        /// Z range bounds; -1 means unset, so a real bound of -1 also counts as unset and leaves
        /// the scale without a height.
        /// </summary>
        private int _iZMax = -1;
        private int _iZMin = -1;
        /// <summary>
        /// Threshold Z values; a negative value hides the mark, see CalcThresholdImagePos.
        /// </summary>
        private int _iZThresholdFocus = -1;
        private int _iZThresholdLower = -1;
        private int _iZThresholdUpper = -1;
        /// <summary>
        /// Scale background in enabled and disabled form; the threshold, Z icon and slider images
        /// are loaded only in the image style.
        /// </summary>
        private Image _image;
        private Image _imageDisable;
        private Image _imageThreshold;
        private Image _imageZIcon;
        private Image _imageZSlider;
        private Image _imageThresholdDisable;
        private Image _imageZIconDisable;
        private Image _imageZSliderDisable;

        /// <summary>
        /// _iZCurrent is the Z value of the marker, set by ShowFocusPos; _iZHeight is ZMax minus
        /// ZMin, or -1 when the range is unusable, and the drawing code skips the marker while
        /// either is -1.
        /// </summary>
        private int _iZCurrent = -1;
        private int _iZHeight = -1;

        /// <summary>
        /// Offscreen buffer sized to the client area on first paint; it keeps the scale image and
        /// all markers between paints, so each update only erases and redraws the markers.
        /// </summary>
        private Bitmap m_bmpOffscreen;
        private Graphics _gxOff;

        private Brush _backBrush;

        /// <summary>
        /// The position pen draws the marker, the clear pen erases it in the panel background
        /// color, and the threshold pen draws thresholds and saved positions; all three exist only
        /// when the scale image loaded.
        /// </summary>
        private Pen _penPosLine;
        private Pen _penClearPosLine;
        private Pen _penThresholdLine;

        /// <summary>
        /// True when OnPaint must erase and redraw the position and threshold markers; set by
        /// ShowFocusPos and by a background rebuild, cleared at the end of every OnPaint.
        /// </summary>
        private bool _bUpdatePosOnly = true;

        /// <summary>
        /// Where the position marker was last drawn, in scale coordinates before the drawing
        /// offsets are added; X of -1 means no marker has been drawn yet, so there is nothing to
        /// erase.
        /// </summary>
        private Point _ptStart = new Point(-1, -1);
        private Point _ptEnd = new Point(-1, -1);

        private Rectangle _imgRectDestination;
        private Rectangle _imgRectSource;

        /// <summary>
        /// Threshold mark positions in scale coordinates; Y of -1 means the mark is not drawn, and
        /// X is assigned when the mark is drawn.
        /// </summary>
        private Point _ptThresholdFocus = new Point(-1, -1);
        private Point _ptThresholdLower = new Point(-1, -1);
        private Point _ptThresholdUpper = new Point(-1, -1);


        /// <summary>
        /// Light grey fill used by the image style to erase the previous marker and threshold
        /// images.
        /// </summary>
        private readonly Brush _BrushClearPosImage;


        /// <summary>
        /// When true, ZMin maps to the top of the scale instead of the bottom.
        /// </summary>
        private bool _isInvers = false;
        private bool _bDrawCurPos = false;

        private int _iLowMicroIcon = -1;
        private int _iUpMicroIcon = -1;
        private Rectangle _rcLowImageIconRect;
        private Rectangle _rcUpImageIconRect;
        private Size _szIcon;
        private Rectangle _imgRectIcon;

        /// <summary>
        /// Positions where the threshold marks were last drawn, erased before the marks are drawn
        /// again.
        /// </summary>
        private Point _ptThresholdFocusOld = new Point(0, 0);
        private Point _ptThresholdLowerOld = new Point(0, 0);
        private Point _ptThresholdUpperOld = new Point(0, 0);

        private bool _bShowSavedPos = false;
        /// <summary>
        /// Ten saved Z positions; -1 marks an empty slot that is not drawn.
        /// </summary>
        private int[] _nSavedPos = { -1, -1, -1, -1, -1, -1, -1, -1, -1, -1 };
        /// <summary>
        /// X range of the saved position lines in the line style.
        /// </summary>
        private int _nSavedPosLineStart = 60;
        private int _nSavedPosLineEnd = 70;

        /// <summary>
        /// Set from the EnabledChanged event so the next paint rebuilds the background with the
        /// enabled or disabled scale image.
        /// </summary>
        private bool _EnabledChanged = false;

        // used for image color key
        private System.Drawing.Imaging.ImageAttributes _imageAttr;

        /// <summary>
        /// Setting either bound recomputes the height but neither recomputes threshold positions
        /// nor repaints.
        /// </summary>
        public int ZMax
        {
            get { return _iZMax; }
            set
            {
                _iZMax = value;
                CalcZHeight();
            }
        }

        public int ZMin
        {
            get { return _iZMin; }
            set
            {
                _iZMin = value;
                CalcZHeight();
            }
        }

        /// <summary>
        /// Converts the value to a pixel position with the current range and inversion and
        /// repaints; the marks themselves are redrawn only on the next marker update (see
        /// _bUpdatePosOnly) or background rebuild.
        /// </summary>
        public int ZThresholdFocus
        {
            get { return _iZThresholdFocus; }
            set 
            { 
                _iZThresholdFocus = value; 
                CalcThresholdImagePos();
                Invalidate();
            }
        }

        public int ZThresholdLower
        {
            get { return _iZThresholdLower; }
            set 
            { 
                _iZThresholdLower = value; 
                CalcThresholdImagePos();
                Invalidate();
            }
        }

        public int ZThresholdUpper
        {
            get { return _iZThresholdUpper; }
            set 
            { 
                _iZThresholdUpper = value; 
                CalcThresholdImagePos();
                Invalidate();
            }
        }

        /// <summary>
        /// Replaces the brush used to fill the offscreen background, disposing the previous one;
        /// the brush exists only after this setter has run.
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

                if (_backBrush != null)
                    _backBrush.Dispose();

                _backBrush = new SolidBrush(this.BackColor);
            }
        }

        /// <summary>
        /// Without this flag set, ShowFocusPos still repaints but the position marker and threshold
        /// marks are not drawn.
        /// </summary>
        public bool DrawCurrentPos
        {
            get { return _bDrawCurPos; }
            set { _bDrawCurPos = value; }
        }

        /// <summary>
        /// Affects positions computed afterwards; threshold positions already computed keep their
        /// old orientation until a threshold is assigned again.
        /// </summary>
        public bool DrawPosInvers
        {
            get { return _isInvers; }
            set
            {
                _isInvers = value;
            }
        }

        public int LowMicroIconIndex
        {
            get { return _iLowMicroIcon ; }
            set { _iLowMicroIcon = value ; Invalidate(); }
        }

        public int UpMicroIconIndex
        {
            get { return _iUpMicroIcon; }
            set { _iUpMicroIcon = value; Invalidate(); }
        }

        /// <summary>
        /// Saved positions are drawn on every paint while this is true, independent of the marker
        /// update flag.
        /// </summary>
        public bool ShowSavedPos
        {
            get { return _bShowSavedPos; }
            set
            {
                _bShowSavedPos = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Loads the images first; the fixed 82 by 242 size, the scale placement at (47, 18) and
        /// the pens are set only when the scale image loaded.
        /// </summary>
        public LMSFocusDisplay()
        {
            LoadIcons();
            if (_image != null)
            {
                base.Size = new Size(82, 242);
                _imgRectDestination = new Rectangle(47, 18, _image.Width, _image.Height);
                _imgRectSource = new Rectangle(0, 0, _image.Width, _image.Height);

                _penPosLine = new Pen(Color.FromArgb(169, 69, 37));
                _penClearPosLine = new Pen(CurrentStyleAssemblyName.PanelBackColor);
                _penThresholdLine = new Pen(Color.Black);
            }
            // Enabled changes are only recorded by the handler; the redraw happens in OnPaint.
            this.EnabledChanged += new System.EventHandler(Enabled_Changed);

            _rcUpImageIconRect = new Rectangle(this.Size.Width - _szIcon.Width - 3, 1, _szIcon.Width, _szIcon.Height);
            _rcLowImageIconRect = new Rectangle(this.Size.Width - _szIcon.Width - 3, this.Size.Height - _szIcon.Height - 1, _szIcon.Width, _szIcon.Height);
            _imgRectIcon = new Rectangle(0, 0, _szIcon.Width, _szIcon.Height);

            _BrushClearPosImage = new SolidBrush(Color.FromArgb(216, 216, 216));
        }

        /// <summary>
        /// Re-invokes itself on the UI thread when raised from another thread, so the flag is
        /// written on the thread that paints.
        /// </summary>
        private void Enabled_Changed(object sender, System.EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(Enabled_Changed), new object[] { sender, e });
                return;
            }

            _EnabledChanged = true;
        }

        /// <summary>
        /// Reads the scale images, and in the image style the threshold, Z icon and slider images
        /// with their disabled variants, from embedded resources named after the current style
        /// assembly.
        /// </summary>
        private void LoadIcons()
        {
            // Load the image from a stream
            Assembly assembly = Assembly.GetExecutingAssembly();
            _image = new Bitmap(assembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".Focusdisplay.png"));
            _imageDisable = new Bitmap(assembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".Focusdisplay_disabled.png"));

            // new icons and images
            if (CurrentStyleAssemblyName.IsNewStyle)
            {
                _imageThreshold = new Bitmap(assembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".ZThreshold_s.png"));
                _imageThresholdDisable = new Bitmap(assembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".ZThreshold_d.png"));
                _imageZIcon = new Bitmap(assembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".ZIcon_s.png"));
                _imageZIconDisable = new Bitmap(assembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".ZIcon_d.png"));
                _imageZSlider = new Bitmap(assembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".ZSlider_s.png"));
                _imageZSliderDisable = new Bitmap(assembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".ZSlider_d.png"));

                // set a ccolor key for a transparent background for the z icon and slider image
                _imageAttr = new System.Drawing.Imaging.ImageAttributes();
                // Pixels of the key color are left out when the icon, slider and threshold images
                // are drawn with these attributes, so they sit on the scale without a box.
                _imageAttr.SetColorKey(BackgroundImageColor(_imageZIcon), BackgroundImageColor(_imageZIcon));
            }
        }

        /// <summary>
        /// Returns -1 both for an empty slot and for an index outside the ten slots.
        /// </summary>
        public int GetSavedPos(int nIndex)
        {
            int iRet = -1;

            if (nIndex >= 0 && nIndex < _nSavedPos.Length)
                iRet = _nSavedPos[nIndex];

            return iRet;
        }

        /// <summary>
        /// Returns false and stores nothing for an index outside the ten slots, but repaints in
        /// either case; a negative position empties the slot.
        /// </summary>
        public bool SetSavedPos(int nIndex, int nPos)
        {
            bool bRet = false;

            if (nIndex >= 0 && nIndex < _nSavedPos.Length)
            {
                _nSavedPos[nIndex] = nPos;
                bRet = true;
            }
            Invalidate();

            return bRet;
        }

        /// <summary>
        /// Stores the position and flags a marker update, so the next paint erases the old marker
        /// and threshold marks and draws them anew.
        /// </summary>
        public void ShowFocusPos(int iPos)
        {
            _iZCurrent = iPos;
            _bUpdatePosOnly = true;
            Invalidate();
        }

        /// <summary>
        /// A height of -1 tells the drawing code the range is unusable; equal bounds also give -1
        /// rather than a zero height.
        /// </summary>
        private void CalcZHeight()
        {
            if (_iZMax != -1 && _iZMin != -1 && _iZMax != _iZMin)
            {
                _iZHeight = _iZMax - _iZMin;
            }
            else
            {
                _iZHeight = -1;
            }
        }

        /// <summary>
        /// Maps a Z value to a Y offset in the scale: the value's share of the range times the
        /// usable height (control height minus 46 in the image style, minus 40 in the line style).
        /// With height 242 in the line style, ZMin 0, ZMax 1000 and value 250 this gives 250 * 202
        /// / 1000 = 50, then 202 - 50 = 152 unless inverted; callers add their own drawing offsets.
        /// </summary>
        private int CalcZRelativeImagePos(int nPos)
        {
            int imagePos;

            // different image heights
            if (CurrentStyleAssemblyName.IsNewStyle)
                imagePos = this.Height - 46;
            else
                imagePos = this.Height - 40;

            // Multiplying before dividing keeps integer precision; the result is truncated toward
            // zero.
            int iPos = (nPos - _iZMin) * imagePos / _iZHeight;
            if (_isInvers)
                return (iPos);
            else
                return (imagePos - iPos);
        }

        /// <summary>
        /// Same mapping as CalcZRelativeImagePos, applied to the three thresholds; nothing is
        /// computed while the range is unset, so earlier positions stay in place.
        /// </summary>
        private void CalcThresholdImagePos()
        {
            int imagePos;

            // different image heights
            if (CurrentStyleAssemblyName.IsNewStyle)
                imagePos = this.Height - 46;
            else
                imagePos = this.Height - 40;

           if (_iZHeight > -1)
           {
                if (_iZThresholdFocus > -1)
                {
                    // Scales the limit value relative to ZMin.
                    int iPos = (_iZThresholdFocus - _iZMin) * imagePos / _iZHeight;
                    if (_isInvers)
                        _ptThresholdFocus.Y = iPos;
                    else
                        _ptThresholdFocus.Y = imagePos - iPos;
                }
                else
                {
                    _ptThresholdFocus.Y = -1;
                }

                if (_iZThresholdLower > -1)
                {
                    int iPos = (_iZThresholdLower - _iZMin) * imagePos / _iZHeight;
                    if (_isInvers)
                        _ptThresholdLower.Y = iPos;
                    else
                        _ptThresholdLower.Y = imagePos - iPos;
                }
                else
                {
                    _ptThresholdLower.Y = -1;
                }

                // An upper threshold at or above ZMax is hidden, unlike the focus and lower
                // thresholds.
                if (_iZThresholdUpper > -1 && _iZThresholdUpper < _iZMax)
                {
                    int iPos = (_iZThresholdUpper - _iZMin) * imagePos / _iZHeight;
                    if (_isInvers)
                        _ptThresholdUpper.Y = iPos;
                    else
                        _ptThresholdUpper.Y = imagePos - iPos;
                }
                else
                {
                    _ptThresholdUpper.Y = -1;
                }
            }
        }

        /// <summary>
        /// Returns a fixed color whatever image is passed; it serves as both ends of the color key
        /// range.
        /// </summary>
        private Color BackgroundImageColor(Image image)
        {
            return Color.FromArgb(255, 0, 255);
        }

        /// <summary>
        /// Rebuilds the background when needed, lets the style-specific method update markers in
        /// the offscreen bitmap, then copies the bitmap to the screen.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (_image != null)
            {
                if (m_bmpOffscreen == null || _EnabledChanged)
                {
                    if (m_bmpOffscreen == null)
                    {
                        m_bmpOffscreen = new Bitmap(this.ClientSize.Width, this.ClientSize.Height);
                        _gxOff = Graphics.FromImage(m_bmpOffscreen);
                    }

                    // Filling and redrawing the scale wipes all markers, so the marker update is
                    // forced to draw them again.
                    _gxOff.FillRectangle(_backBrush, this.ClientRectangle);
                    if(this.Enabled)
                        _gxOff.DrawImage(_image, _imgRectDestination, _imgRectSource, GraphicsUnit.Pixel);
                    else
                        _gxOff.DrawImage(_imageDisable, _imgRectDestination, _imgRectSource, GraphicsUnit.Pixel);

                    _EnabledChanged = false;
                    _bUpdatePosOnly = true;
                }


                if (_gxOff != null)
                {
                    if (CurrentStyleAssemblyName.IsNewStyle)
                        DrawNewStyleControl();
                    else
                        DrawOldStyleControl();
                }

                if (m_bmpOffscreen != null)
                {
                    e.Graphics.DrawImage(m_bmpOffscreen, 0, 0);
                }
            }
            // Cleared even when nothing was drawn, so repaints not preceded by ShowFocusPos only
            // copy the existing bitmap.
            _bUpdatePosOnly = false;
        }

        private void DrawOldStyleControl()
        {
            if (_bUpdatePosOnly)
            {
                if (_ptStart.X > -1 && _ptEnd.X > -1)
                {
                    _gxOff.DrawLine(_penClearPosLine, _ptStart.X + 30, _ptStart.Y + 18, _ptEnd.X + 30, _ptEnd.Y + 18);
                    _gxOff.DrawLine(_penClearPosLine, _ptStart.X + 30, _ptStart.Y + 19, _ptEnd.X + 30, _ptEnd.Y + 19);
                    _gxOff.DrawLine(_penClearPosLine, _ptStart.X + 30, _ptStart.Y + 22, _ptEnd.X + 30, _ptEnd.Y + 22);
                    _gxOff.DrawLine(_penClearPosLine, _ptStart.X + 30, _ptStart.Y + 23, _ptEnd.X + 30, _ptEnd.Y + 23);
                }
                // Old threshold marks are erased here even for thresholds now hidden, and the
                // marks are redrawn after the marker so they stay on top.
                if (_iZHeight != -1 && _iZCurrent != -1 && _bDrawCurPos)
                {
                    _gxOff.DrawLine(_penClearPosLine, _ptThresholdFocusOld.X, _ptThresholdFocusOld.Y + 20, _ptThresholdFocusOld.X + 10, _ptThresholdFocusOld.Y + 20);
                    _gxOff.DrawLine(_penClearPosLine, _ptThresholdFocusOld.X, _ptThresholdFocusOld.Y + 21, _ptThresholdFocusOld.X + 10, _ptThresholdFocusOld.Y + 21);
                    _gxOff.DrawLine(_penClearPosLine, _ptThresholdLowerOld.X, _ptThresholdLowerOld.Y + 20, _ptThresholdLowerOld.X + 10, _ptThresholdLowerOld.Y + 20);
                    _gxOff.DrawLine(_penClearPosLine, _ptThresholdLowerOld.X, _ptThresholdLowerOld.Y + 21, _ptThresholdLowerOld.X + 10, _ptThresholdLowerOld.Y + 21);
                    _gxOff.DrawLine(_penClearPosLine, _ptThresholdUpperOld.X, _ptThresholdUpperOld.Y + 20, _ptThresholdUpperOld.X + 10, _ptThresholdUpperOld.Y + 20);
                    _gxOff.DrawLine(_penClearPosLine, _ptThresholdUpperOld.X, _ptThresholdUpperOld.Y + 21, _ptThresholdUpperOld.X + 10, _ptThresholdUpperOld.Y + 21);

                    // With the example from CalcZRelativeImagePos, iPos 152 gives marker lines at
                    // Y 170, 171, 174 and 175.
                    int iPos = this.CalcZRelativeImagePos(_iZCurrent);

                    _ptStart.X = 0;
                    _ptStart.Y = iPos;
                    _ptEnd.X = 16;
                    _ptEnd.Y = iPos;

                    _gxOff.DrawLine(_penPosLine, _ptStart.X + 30, _ptStart.Y + 18, _ptEnd.X + 30, _ptEnd.Y + 18);
                    _gxOff.DrawLine(_penPosLine, _ptStart.X + 30, _ptStart.Y + 19, _ptEnd.X + 30, _ptEnd.Y + 19);
                    _gxOff.DrawLine(_penPosLine, _ptStart.X + 30, _ptStart.Y + 22, _ptEnd.X + 30, _ptEnd.Y + 22);
                    _gxOff.DrawLine(_penPosLine, _ptStart.X + 30, _ptStart.Y + 23, _ptEnd.X + 30, _ptEnd.Y + 23);

                    if (_ptThresholdFocus.Y >= 0)
                    {
                        _ptThresholdFocus.X = 60;
                        _gxOff.DrawLine(_penThresholdLine, _ptThresholdFocus.X, _ptThresholdFocus.Y + 20, _ptThresholdFocus.X + 10, _ptThresholdFocus.Y + 20);
                        _gxOff.DrawLine(_penThresholdLine, _ptThresholdFocus.X, _ptThresholdFocus.Y + 21, _ptThresholdFocus.X + 10, _ptThresholdFocus.Y + 21);
                        _ptThresholdFocusOld = _ptThresholdFocus;
                    }
                    if (_ptThresholdLower.Y >= 0)
                    {
                        _ptThresholdLower.X = 60;
                        _gxOff.DrawLine(_penThresholdLine, _ptThresholdLower.X, _ptThresholdLower.Y + 20, _ptThresholdLower.X + 10, _ptThresholdLower.Y + 20);
                        _gxOff.DrawLine(_penThresholdLine, _ptThresholdLower.X, _ptThresholdLower.Y + 21, _ptThresholdLower.X + 10, _ptThresholdLower.Y + 21);
                        _ptThresholdLowerOld = _ptThresholdLower;
                    }
                    if (_ptThresholdUpper.Y >= 0)
                    {
                        _ptThresholdUpper.X = 60;
                        _gxOff.DrawLine(_penThresholdLine, _ptThresholdUpper.X, _ptThresholdUpper.Y + 20, _ptThresholdUpper.X + 10, _ptThresholdUpper.Y + 20);
                        _gxOff.DrawLine(_penThresholdLine, _ptThresholdUpper.X, _ptThresholdUpper.Y + 21, _ptThresholdUpper.X + 10, _ptThresholdUpper.Y + 21);
                        _ptThresholdUpperOld = _ptThresholdUpper;
                    }
                }
            }

            // Saved positions are drawn on top on every paint.
            if (_bShowSavedPos)
            {
                for (int i = 0; i < _nSavedPos.Length; i++)
                {
                    if (_nSavedPos[i] >= 0)
                    {
                        int iPos = this.CalcZRelativeImagePos(_nSavedPos[i]);
                        _gxOff.DrawLine(_penThresholdLine, _nSavedPosLineStart, iPos + 20, _nSavedPosLineEnd, iPos + 20);
                        _gxOff.DrawLine(_penThresholdLine, _nSavedPosLineStart, iPos + 21, _nSavedPosLineEnd, iPos + 21);
                    }
                }
            }
        }

        /// <summary>
        /// Image style: the position is shown as a Z icon at X 0 and a slider image at X 39,
        /// thresholds and saved positions as threshold images at X 68; old images are erased with
        /// the light grey fill.
        /// </summary>
        private void DrawNewStyleControl()
        {
            if (_bUpdatePosOnly)
            {
                if (_ptStart.X > -1 && _ptEnd.X > -1)
                {
                    // These rectangles match the ones the icon and slider were last drawn into.
                    _gxOff.FillRectangle(_BrushClearPosImage, _ptStart.X - 2, _ptStart.Y + 6, _imageZIcon.Width, _imageZIcon.Height);
                    _gxOff.FillRectangle(_BrushClearPosImage, _ptStart.X + 37, _ptStart.Y + 18, _imageZSlider.Width, _imageZSlider.Height);

                    // Redrawing the full scale image restores the parts of the scale the erase
                    // fills covered.
                    if (this.Enabled)
                        _gxOff.DrawImage(_image, _imgRectDestination, _imgRectSource, GraphicsUnit.Pixel);
                    else
                        _gxOff.DrawImage(_imageDisable, _imgRectDestination, _imgRectSource, GraphicsUnit.Pixel);

                }
                if (_iZHeight != -1 && _iZCurrent != -1 && _bDrawCurPos)
                {
                    _gxOff.FillRectangle(_BrushClearPosImage, _ptThresholdFocusOld.X, _ptThresholdFocusOld.Y + 18, _imageThreshold.Width, _imageThreshold.Height);
                    _gxOff.FillRectangle(_BrushClearPosImage, _ptThresholdLowerOld.X, _ptThresholdLowerOld.Y + 18, _imageThreshold.Width, _imageThreshold.Height);
                    _gxOff.FillRectangle(_BrushClearPosImage, _ptThresholdUpperOld.X, _ptThresholdUpperOld.Y + 18, _imageThreshold.Width, _imageThreshold.Height);

                    int iPos = this.CalcZRelativeImagePos(_iZCurrent);

                    _ptStart.X = 2;
                    _ptStart.Y = iPos;
                    _ptEnd.X = 9;
                    _ptEnd.Y = iPos;

                    // The icon sits 12 pixels above the slider for the same position.
                    Rectangle imgRectIcon = new Rectangle(_ptStart.X - 2, _ptStart.Y + 6, _imageZIcon.Width, _imageZIcon.Height);
                    Rectangle imgRectSlider = new Rectangle(_ptStart.X + 37, _ptStart.Y + 18, _imageZSlider.Width, _imageZSlider.Height);

                    // take "old" new color key ;-)
                    if (this.Enabled)
                    {
                        _gxOff.DrawImage(_imageZIcon,
                            imgRectIcon,
                            0, 0,
                            _imageZIcon.Width,
                            _imageZIcon.Height,
                            GraphicsUnit.Pixel, _imageAttr);

                        _gxOff.DrawImage(_imageZSlider,
                            imgRectSlider,
                            0, 0,
                            _imageZSlider.Width,
                            _imageZSlider.Height,
                            GraphicsUnit.Pixel, _imageAttr);
                    }
                    else
                    {
                        _gxOff.DrawImage(_imageZIconDisable,
                            imgRectIcon,
                            0, 0,
                            _imageZIconDisable.Width,
                            _imageZIconDisable.Height,
                            GraphicsUnit.Pixel, _imageAttr);

                        _gxOff.DrawImage(_imageZSliderDisable,
                            imgRectSlider,
                            0, 0,
                            _imageZSliderDisable.Width,
                            _imageZSliderDisable.Height,
                            GraphicsUnit.Pixel, _imageAttr);
                    }

                    // Each threshold image uses the disabled variant when the control is disabled,
                    // and its position is remembered for erasing on the next update.
                    if (_ptThresholdFocus.Y >= 0)
                    {
                        _ptThresholdFocus.X = 68;
                        Rectangle imgRect = new Rectangle(_ptThresholdFocus.X, _ptThresholdFocus.Y + 18, _imageThreshold.Width, _imageThreshold.Height);

                        if (this.Enabled)
                        {
                            _gxOff.DrawImage(_imageThreshold,
                                imgRect,
                                0, 0,
                                _imageThreshold.Width,
                                _imageThreshold.Height,
                                GraphicsUnit.Pixel, _imageAttr);
                        }
                        else
                        {
                            _gxOff.DrawImage(_imageThresholdDisable,
                                imgRect,
                                0, 0,
                                _imageThresholdDisable.Width,
                                _imageThresholdDisable.Height,
                                GraphicsUnit.Pixel, _imageAttr);
                        }

                        _ptThresholdFocusOld = _ptThresholdFocus;
                    }
                    if (_ptThresholdLower.Y >= 0)
                    {
                        _ptThresholdLower.X = 68;
                        Rectangle imgRect = new Rectangle(_ptThresholdLower.X, _ptThresholdLower.Y + 18, _imageThreshold.Width, _imageThreshold.Height);

                        if (this.Enabled)
                        {
                            _gxOff.DrawImage(_imageThreshold,
                                imgRect,
                                0, 0,
                                _imageThreshold.Width,
                                _imageThreshold.Height,
                                GraphicsUnit.Pixel, _imageAttr);
                        }
                        else
                        {
                            _gxOff.DrawImage(_imageThresholdDisable,
                                imgRect,
                                0, 0,
                                _imageThresholdDisable.Width,
                                _imageThresholdDisable.Height,
                                GraphicsUnit.Pixel, _imageAttr);
                        }

                        _ptThresholdLowerOld = _ptThresholdLower;
                    }
                    if (_ptThresholdUpper.Y >= 0)
                    {
                        _ptThresholdUpper.X = 68;
                        Rectangle imgRect = new Rectangle(_ptThresholdUpper.X, _ptThresholdUpper.Y + 18, _imageThreshold.Width, _imageThreshold.Height);

                        if (this.Enabled)
                        {
                            _gxOff.DrawImage(_imageThreshold,
                                imgRect,
                                0, 0,
                                _imageThreshold.Width,
                                _imageThreshold.Height,
                                GraphicsUnit.Pixel, _imageAttr);
                        }
                        else
                        {
                            _gxOff.DrawImage(_imageThresholdDisable,
                                imgRect,
                                0, 0,
                                _imageThresholdDisable.Width,
                                _imageThresholdDisable.Height,
                                GraphicsUnit.Pixel, _imageAttr);
                        }

                        _ptThresholdUpperOld = _ptThresholdUpper;
                    }
                }
            }


            // Saved positions use the enabled threshold image regardless of the Enabled state.
            if (_bShowSavedPos)
            {
                for (int i = 0; i < _nSavedPos.Length; i++)
                {
                    if (_nSavedPos[i] >= 0)
                    {
                        int iPos = CalcZRelativeImagePos(_nSavedPos[i]);
                        Rectangle imgRect = new Rectangle(68, iPos + 18, _imageThreshold.Width, _imageThreshold.Height);

                        _gxOff.DrawImage(_imageThreshold,
                            imgRect,
                            0, 0,
                            _imageThreshold.Width,
                            _imageThreshold.Height,
                            GraphicsUnit.Pixel, _imageAttr);
                    }
                }
            }
        }

        /// <summary>
        /// Left empty so the default background erase does not run; when the scale image is loaded,
        /// OnPaint covers the client area with the offscreen bitmap.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        /// <summary>
        /// Forces the fixed size back whenever the scale image is loaded, so the layout constants
        /// used in drawing stay valid; the base handler is not called.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            if (_image != null)
                this.Size = new Size(82, 242);
        }

    }
}
