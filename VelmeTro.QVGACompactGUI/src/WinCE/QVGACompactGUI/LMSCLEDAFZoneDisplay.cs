/*
 * Shows a vertical zone selector: an up arrow at the top, a down arrow at the bottom and one
 * horizontal line per zone between them, with the current zone's line in red. The zone properties
 * store their values and invalidate, and MaxZone also resets the control height through
 * ResizeControl. OnPaint builds an off-screen bitmap sized to the client area, fills it with the
 * background brush, calls DrawImage for the arrows and DrawZoneLines for the lines, and then
 * copies the buffer to the screen.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Reflection;
using VelmeTro.QVGACompactGUI;

namespace VelmeTro.WinCE.QVGACompactGUI
{
    /// <summary>
    /// Summary description for LMSCLEDAFZoneDisplay.
    /// </summary>
    public class LMSCLEDAFZoneDisplay : UIControl
    {
        // REMARK:
        // With different DPIs (modes) we do not have to scale this icons
        // because the display is not 240 wide or different
        private Image _imageUp;
        /// <summary>
        /// Disabled and standard forms of both arrows; DrawImage picks between them by the Enabled
        /// state.
        /// </summary>
        private Image _imageUpDisable;
        private Image _imageDown;
        private Image _imageDownDisable;

        /// <summary>
        /// Light grey default background, replaced whenever BackColor is set.
        /// </summary>
        private Brush _backBrush = new SolidBrush(Color.FromArgb(216, 216, 216));

        private Bitmap m_bmpOffscreen;
        private Graphics _gxOff;

        /// <summary>
        /// Zones run from MinZone to MaxZone, and the defaults give three zones with zone 2
        /// current; the values are stored as given, without range checks.
        /// </summary>
        private int _nMaxZone = 3;
        private int _nMinZone = 1;
        private int _nCurrentZone = 2;

        /// <summary>
        /// The grey pen marks the other zones and the reddish pen marks the current one, both 3
        /// pixels thick.
        /// </summary>
        private Pen _PenGrey = new Pen(Color.Gray, 3);
        private Pen _PenRed = new Pen(Color.FromArgb(166, 68, 41), 3);

        private Rectangle _rcLowImageIconRect;
        private Rectangle _rcUpImageIconRect;
        private Size _szIcon;
        private Rectangle _imgRectIcon;

        private ImageAttributes _imageAttr;

        /// <summary>
        /// The brush is rebuilt from the stored base value, after the old one is disposed, so that
        /// OnPaint fills with the new colour.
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
        /// Changing the zone count also changes the control height through ResizeControl, so there
        /// is room for the lines between the arrows.
        /// </summary>
        public int MaxZone
        {
            get { return _nMaxZone; }
            set
            {
                _nMaxZone = value;
                ResizeControl();
                Invalidate();
            }
        }
        /// <summary>
        /// MinZone only decides when the down arrow is hidden; it does not affect layout.
        /// </summary>
        public int MinZone
        {
            get { return _nMinZone; }
            set
            {
                _nMinZone = value;
                Invalidate();
            }
        }

        /// <summary>
        /// The line for this zone is drawn red; if no zone from 1 to MaxZone matches it, every line
        /// stays grey.
        /// </summary>
        public int CurrentZone
        {
            get { return _nCurrentZone; }
            set
            {
                _nCurrentZone = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Initializes a new instance of the LMSCLEDAFZoneDisplay class.
        /// </summary>
        public LMSCLEDAFZoneDisplay()
        {
            LoadIcons();

            // set the parameters for the positioning of the icons
            _imageAttr = new ImageAttributes();
            // When the icons are drawn with these attributes, pure magenta pixels are treated as
            // transparent.
            _imageAttr.SetColorKey(Color.FromArgb(255, 0, 255), Color.FromArgb(255, 0, 255));
            // When EnabledChanged is raised off the UI thread, the handler re-raises itself on the
            // UI thread through Invoke.
            this.EnabledChanged += new EventHandler(Enabled_Changed);

            _rcUpImageIconRect = new Rectangle(this.Size.Width - _szIcon.Width - 3, 1, _szIcon.Width, _szIcon.Height);
            _rcLowImageIconRect = new Rectangle(this.Size.Width - _szIcon.Width - 3, this.Size.Height - _szIcon.Height - 1, _szIcon.Width, _szIcon.Height);
            _imgRectIcon = new Rectangle(0, 0, _szIcon.Width, _szIcon.Height);
        }

        private void Enabled_Changed(object sender, EventArgs e)
        {
            if (InvokeRequired)
                Invoke(new EventHandler(Enabled_Changed), new object[] { sender, e });
        }

        private void LoadIcons()
        {
            Assembly myAssembly = Assembly.GetExecutingAssembly();
            // The icon resources are found under the current style's assembly name prefix.
            _imageUp = new Bitmap(myAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".LB_UPIcon_standard.png"));
            _imageUpDisable = new Bitmap(myAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".LB_UPIcon_disabled.png"));
            _imageDown = new Bitmap(myAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".LB_DOWNIcon_standard.png"));
            _imageDownDisable = new Bitmap(myAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".LB_DOWNIcon_disabled.png"));
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            // The buffer is recreated when it is missing or when the client size no longer matches
            // it.
            if (null == m_bmpOffscreen || m_bmpOffscreen.Width != this.ClientSize.Width || m_bmpOffscreen.Height != this.ClientSize.Height)
            {
                m_bmpOffscreen = new Bitmap(this.ClientSize.Width, this.ClientSize.Height);
                _gxOff = Graphics.FromImage(m_bmpOffscreen);
            }

            if (_gxOff != null)
            {
                // The background is drawn first, then the arrows, then the lines, so the lines end
                // up on top.
                _gxOff.FillRectangle(_backBrush, this.ClientRectangle);
                DrawImage();
                DrawZoneLines();
            }

            if (m_bmpOffscreen != null) e.Graphics.DrawImage(m_bmpOffscreen, 0, 0);
        }

        /// <summary>
        /// Draws the Arrow Icons
        /// </summary>
        private void DrawImage()
        {
            if (_imageUp != null && _imageDown != null && _imageUpDisable != null && _imageDownDisable != null)
            {
                // source rectangle of the images
                Rectangle rectImage1 = new Rectangle(0, 0, _imageUp.Width, _imageUp.Height);

                // target rectangles of the arrows
                Rectangle rectArrowUp = new Rectangle(this.ClientSize.Width / 2 - _imageUp.Width / 2, 0, _imageUp.Width, _imageUp.Height);
                // Both arrows are centred horizontally using the up icon's size: on a
                // 40-pixel-wide control with a 20-pixel icon, x = 10. The down arrow sits flush
                // with the bottom edge.
                Rectangle rectArrowDown = new Rectangle(this.ClientSize.Width / 2 - _imageUp.Width / 2, this.ClientSize.Height - _imageUp.Height, _imageUp.Width, _imageUp.Height);

                // Draw Arrows:
                // UP
                // DOWN
                if (this.Enabled == true)
                {
                    // up
                    if (_nCurrentZone != _nMaxZone)
                    {
                        // The up arrow is left out when the current zone is already MaxZone.
                        _gxOff.DrawImage(this._imageUp, rectArrowUp, rectImage1.Left, rectImage1.Top, rectImage1.Width, rectImage1.Height, GraphicsUnit.Pixel, _imageAttr);
                    }
                    // down
                    if (_nCurrentZone != _nMinZone)
                    {
                        // The down arrow is left out when the current zone equals MinZone.
                        _gxOff.DrawImage(this._imageDown, rectArrowDown, rectImage1.Left, rectImage1.Top, rectImage1.Width, rectImage1.Height, GraphicsUnit.Pixel, _imageAttr);
                    }
                }
                else
                {
                    // While the control is disabled, both arrows are drawn in their disabled form
                    // whatever the current zone is.
                    _gxOff.DrawImage(this._imageUpDisable, rectArrowUp, rectImage1.Left, rectImage1.Top, rectImage1.Width, rectImage1.Height, GraphicsUnit.Pixel, _imageAttr);
                    _gxOff.DrawImage(this._imageDownDisable, rectArrowDown, rectImage1.Left, rectImage1.Top, rectImage1.Width, rectImage1.Height, GraphicsUnit.Pixel, _imageAttr);
                }
            }
        }

        /// <summary>
        /// Draws the Zone-Lines with red indicator for the CURRENT Zone
        /// between two arrow images (up / down)
        /// </summary>
        private void DrawZoneLines()
        {
            // The line positions depend on the up icon's size, so nothing is drawn until that icon
            // is loaded.
            if (_imageUp == null) return;
            int iOffsetY = 0;
            int iSpacerY = 0;
            // get the iOffset
            if (_nMaxZone <= 1)
            {
                // draw the offset of half of the space between both arrows
                iOffsetY = this.ClientSize.Height / 2;
            }
            else
            {
                // set the offset to the image height plus 4
                iOffsetY = _imageUp.Height + 4;
                // now calculate the spacer between both image lines
                iSpacerY = (this.ClientSize.Height - ((_imageUp.Height + 4) * 2)) / (_nMaxZone - 1);
            }

            // get the xStart xEnd
            int iStartX = this.ClientSize.Width / 2 - _imageUp.Width / 2;
            // Each line spans the up icon's width around the horizontal centre.
            int iEndX = this.ClientSize.Width / 2 + _imageUp.Width / 2;

            // The loop counts down from MaxZone, so the top line belongs to the highest zone. With
            // height 70, icon height 20 and MaxZone 3, the start is 24 and the spacer is (70-48)/2
            // = 11, giving lines at 24, 35 and 46 for zones 3, 2 and 1. With MaxZone 1 the single
            // line sits at mid height; with 0 or less no line is drawn.
            for (int i = _nMaxZone; i > 0; i--)
            {
                if (_nCurrentZone == i)
                {
                    // draw the pen in red to indicate the current Zone
                    _gxOff.DrawLine(_PenRed, iStartX, iOffsetY, iEndX, iOffsetY);
                }
                else
                {
                    _gxOff.DrawLine(_PenGrey, iStartX, iOffsetY, iEndX, iOffsetY);
                }
                // The spacer comes from integer division, so any leftover pixels collect below the
                // last line.
                iOffsetY = iOffsetY + iSpacerY;
            }
        }
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // we do not draw the backgroundimage here, but in OnPaint only
            // so do not call the base implementation
        }

        protected void ResizeControl()
        {
            // The height becomes twice the up icon's height plus 10 per zone, and the width is
            // kept; a 20-pixel icon with MaxZone 3 gives a height of 70.
            if (_imageUp != null)
                this.Size = new Size(this.Size.Width, _imageUp.Height * 2 + (_nMaxZone*10));
        }

    }
}
