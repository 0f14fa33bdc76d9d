/*
 * Draws a tiny button from three embedded state images, with optional icons at both ends, a white
 * caption and, when enabled, a short red-green-blue line near the top. All drawing goes to an
 * offscreen bitmap that is created at the first paint and copied to the screen at the end of each
 * OnPaint. The face and the caption come from the base class; this class adds the icons and the
 * colour line after them. While blinking, the icons are skipped whenever the blink state is set.
 * Position is only stored and does not affect drawing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Reflection;

using VelmeTro.QVGACompactGUI;

namespace VelmeTro.WinCE.QVGACompactGUI
{
    public class BRAVOZATinyButton : BRAVOZAButtonBase
    {
        #region members
        /// <summary>
        /// Segment pens for DrawRGBLine, each 2 pixels wide.
        /// </summary>
        private Pen _RGBPenRed = new Pen(Color.FromArgb(255, 70, 70), 2);
        private Pen _RGBPenGreen = new Pen(Color.Lime, 2);
        private Pen _RGBPenBlue = new Pen(Color.DodgerBlue, 2);
        private int _iLeftImageIndex = -1;
        private int _iRightImageIndex = -1;
        private bool _bRGBLine = false;
        /// <summary>
        /// -1 until set. It is only stored and returned; no drawing code reads it.
        /// </summary>
        private int _iPos = -1;
        #endregion

        #region properties

        /// <summary>
        /// Displayed image index
        /// </summary>
        public int iRightImageIndex
        {
            set
            {
                _iRightImageIndex = value;
                Invalidate();
            }

            get
            {
                return _iRightImageIndex;
            }
        }

        /// <summary>
        /// The setter repaints, so the line appears or disappears at once.
        /// </summary>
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

        /// <summary>
        /// Displayed image index
        /// </summary>
        public int iLeftImageIndex
        {
            set
            {
                _iLeftImageIndex = value;
                Invalidate();
            }

            get
            {
                return _iLeftImageIndex;
            }
        }

        /// <summary>
        /// Position of the button
        /// </summary>
        public int Position
        {
            // Unlike the other setters, this one does not repaint.
            set
            {
                _iPos = value;
            }
            get
            {
                return _iPos;
            }
        }
        #endregion

        #region constructor

        public BRAVOZATinyButton()
        {
            // Layout is suspended while the size and images are set, then resumed without forcing
            // a layout pass.
            this.SuspendLayout();

            _pushed = false;

            _brushCaptionWhite = new SolidBrush(Color.White);
            _ftCaption = new Font(FontFamily.GenericSansSerif, 16, FontStyle.Regular);

            Assembly assembly = Assembly.GetExecutingAssembly();
            this._image = _imgButtonStandard = new Bitmap(assembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".TinyButton_standard.png"));
            this._imgButtonSelected = new Bitmap(assembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".TinyButton_selected.png"));
            this._imgButtonDisabled = new Bitmap(assembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".TinyButton_disabled.png"));
            Size = new Size(_image.Width, _image.Height);

            _backBrush = new SolidBrush(this.BackColor);

            if (_image != null)
            {
                int resizeWidth = (Width - this._image.Width) / 2;
                int resizeHeight = (Height - this._image.Height) / 2;
                // The control was just sized to the image, so both offsets are 0.
                _imgRect = new Rectangle(resizeWidth, resizeHeight, this._image.Width, this._image.Height);
                _imageAttr = new ImageAttributes();
                _imageAttr.SetColorKey(BackgroundImageColor(_image), BackgroundImageColor(_image));
            }

            this.ResumeLayout(false);
        }

        #endregion

        protected override void OnPaint(PaintEventArgs e)
        {
            // Created once, at the first paint, with the client size at that moment.
            if (m_bmpOffscreen == null)
            {
                m_bmpOffscreen = new Bitmap(ClientSize.Width, ClientSize.Height);
                _gxOff = Graphics.FromImage(m_bmpOffscreen);
            }
            //Offscreen: Draw the button
            _gxOff.FillRectangle(_backBrush, ClientRectangle);
            DrawButton();
            DrawIcons();

            // DrawText is the base class's version; this class does not override it.
            DrawText();

            // The colour line is drawn last, over the face, icons and caption.
            if (_bRGBLine)
            {
                DrawRGBLine();
            }
            e.Graphics.DrawImage(m_bmpOffscreen, 0, 0);
        }


        #region private methods

        private void DrawIcons()
        {
            DrawLeftIcon();
            DrawRightIcon();
        }

        private void DrawLeftIcon()
        {
            if (_ImageList == null)
            {
                return;
            }
            if (_iLeftImageIndex < 0 || _iLeftImageIndex >= _ImageList.Images.Count)
            {
                return;
            }
            if (_isBlinking && _blinkState)
            {
                return;
            }

            int wIcon = _ImageList.Images[_iLeftImageIndex].Width;
            int hIcon = _ImageList.Images[_iLeftImageIndex].Height;
            // The left inset depends on the style: 12 pixels under the new style, 17 otherwise.
            int xPos = CurrentStyleAssemblyName.IsNewStyle ? 12 : 17;
            // The +1 here and the -1 below cancel, so the icon is vertically centred. With Height
            // 30 and a 16-pixel icon, yPos is 8 and the icon is drawn at 7.
            int yPos = (Height - hIcon) / 2 + 1;

            Rectangle rct = new Rectangle(xPos, yPos - 1, wIcon, hIcon);
            _gxOff.DrawImage(_ImageList.Images[_iLeftImageIndex],
                            rct,
                            0,
                            0,
                            wIcon,
                            hIcon,
                            GraphicsUnit.Pixel,
                            _imageAttr);
        }

        private void DrawRightIcon()
        {
            if (_ImageList == null)
            {
                return;
            }
            if (_iRightImageIndex < 0 || _iRightImageIndex >= _ImageList.Images.Count)
            {
                return;
            }
            if (_isBlinking && _blinkState)
            {
                return;
            }

            int wIcon = _ImageList.Images[_iRightImageIndex].Width;
            int hIcon = _ImageList.Images[_iRightImageIndex].Height;
            // The right icon sits 12 pixels from the right edge under either style.
            int xPos = Width - (wIcon + 12);
            int yPos = (Height - hIcon) / 2 + 1;

            Rectangle rct = new Rectangle(xPos, yPos - 1, wIcon, hIcon);
            _gxOff.DrawImage(_ImageList.Images[_iRightImageIndex],
                            rct,
                            0,
                            0,
                            wIcon,
                            hIcon,
                            GraphicsUnit.Pixel,
                            _imageAttr);
        }

        /// <summary>
        /// Draw a little RGB color line at the top of the button
        /// </summary>
        public void DrawRGBLine()
        {
            // Draws into the offscreen bitmap only; the line reaches the screen when OnPaint next
            // copies it. An 11-pixel margin on each side is split into three equal segments at y =
            // 10. An image 100 wide gives width 78 and interval 26, so the segments run 11–37,
            // 37–63 and 63–89. Any remainder of the division is left undrawn at the right end.
            int width = _image.Width - 22;
            int interval = width / 3;

            for (int i = 0; i < 3; i++)
            {
                int xPos = 11;
                int yPos = 10;

                if (i == 0)
                    _gxOff.DrawLine(_RGBPenRed, xPos + interval * i, yPos, xPos + interval * (i + 1), yPos);
                else if (i == 1)
                    _gxOff.DrawLine(_RGBPenGreen, xPos + interval * i, yPos, xPos + interval * (i + 1), yPos);
                else if (i == 2)
                    _gxOff.DrawLine(_RGBPenBlue, xPos + interval * i, yPos, xPos + interval * (i + 1), yPos);

            }
        }
        #endregion
    }
}
