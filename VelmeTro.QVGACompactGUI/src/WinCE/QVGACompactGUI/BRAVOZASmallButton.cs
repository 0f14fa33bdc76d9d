/*
 * Draws a button from three embedded state images, with an optional icon near each end and a white
 * centred caption, through an offscreen bitmap. The constructor sizes the control to the standard
 * image and prepares the image attributes used for the icons. Each paint fills the back colour and
 * lets the base class draw the button face. It then adds the icons and the caption and copies the
 * result to the screen. While blinking, the icons and the caption are skipped whenever the blink
 * state is set.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Reflection;

using VelmeTro.QVGACompactGUI;



namespace VelmeTro.WinCE.QVGACompactGUI
{
    public class BRAVOZASmallButton : BRAVOZAButtonBase
    {
        #region members

        /// <summary>
        /// -1 means no icon. Any index outside the image list also leaves that side empty.
        /// </summary>
        private int _iLeftImageIndex = -1;
        private int _iRightImageIndex = -1;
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
        /// Button caption font
        /// </summary>
        public override Font Font
        {
            // Setting the font does not repaint; the new font shows on the next paint.
            get { return _ftCaption; }
            set { _ftCaption = value; }
        }
        #endregion

        #region constructor / destructor

        public BRAVOZASmallButton()
        {
            _pushed = false;

            _brushCaptionWhite = new SolidBrush(Color.White);
            _ftCaption = new Font(FontFamily.GenericSansSerif, 16, FontStyle.Regular);

            Assembly assembly = Assembly.GetExecutingAssembly();
            // The standard image also becomes the current image and sets the control size.
            this._image = _imgButtonStandard = new Bitmap(assembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".SmallButton_standard.png"));
            this._imgButtonSelected = new Bitmap(assembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".SmallButton_selected.png"));
            this._imgButtonDisabled = new Bitmap(assembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".SmallButton_disabled.png"));
            Size = new Size(_image.Width, _image.Height);

            _backBrush = new SolidBrush(this.BackColor);

            if (_image != null)
            {
                // The control has just been sized to the image, so both offsets are 0 and _imgRect
                // covers the whole control.
                int resizeWidth = (Width - this._image.Width) / 2;
                int resizeHeight = (Height - this._image.Height) / 2;
                _imgRect = new Rectangle(resizeWidth, resizeHeight, this._image.Width, this._image.Height);
                _imageAttr = new ImageAttributes();
                // The colour that BackgroundImageColor reports for the standard image is keyed out
                // wherever these attributes are used.
                _imageAttr.SetColorKey(BackgroundImageColor(_image), BackgroundImageColor(_image));
            }
        }

        #endregion

        protected override void OnPaint(PaintEventArgs e)
        {
            // The offscreen bitmap is created once, at the first paint, with the client size at
            // that moment.
            if (m_bmpOffscreen == null)
            {
                m_bmpOffscreen = new Bitmap(ClientSize.Width, ClientSize.Height);
                _gxOff = Graphics.FromImage(m_bmpOffscreen);
            }
            //Offscreen: Draw the button
            _gxOff.FillRectangle(_backBrush, ClientRectangle);
            // Order matters: the face is drawn first, then the icons and the caption on top of it.
            DrawButton();
            DrawIcons();

            DrawText();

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
            // The left icon sits 14 pixels from the left edge and is vertically centred.
            int xPos = 14;
            int yPos = (Height - hIcon) / 2;

            Rectangle rct = new Rectangle(xPos, yPos, wIcon, hIcon);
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
            // Mirrors the left icon at 14 pixels from the right edge. With Width 100 and a
            // 16-pixel icon, x = 70.
            int xPos = Width - (wIcon + 14);
            int yPos = (Height - hIcon) / 2;

            Rectangle rct = new Rectangle(xPos, yPos, wIcon, hIcon);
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
        /// Draw button caption
        /// </summary>
        protected override void DrawText()
        {
            if (Text == "")
            {
                return;
            }
            if (_isBlinking && _blinkState)
            {
                return;
            }

            // - Button caption ------------------------------------------------------
            SizeF szString = _gxOff.MeasureString(Text, _ftCaption);
            // The caption is centred within the image size, measured from the control's top-left
            // corner, and raised one pixel. A 120 × 40 image and a 60 × 20 string give (30, 9).
            float captionX = (_imgRect.Width - szString.Width) / 2;
            float captionY = (_imgRect.Height - szString.Height) / 2;
            _gxOff.DrawString(Text, _ftCaption, _brushCaptionWhite,
                                captionX, captionY - 1);
        }
        #endregion
    }
}
