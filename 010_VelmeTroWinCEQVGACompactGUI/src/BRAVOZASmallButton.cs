/*
 * Draws a small image-based push button with optional left and right icons and a centred white
 * caption, on top of the state handling in BRAVOZAButtonBase. The constructor loads the standard,
 * selected and disabled bitmaps from embedded resources, sizes the control to the standard bitmap
 * and builds the colour key used for icons. Each paint clears an offscreen bitmap, lets the base
 * class draw the button face, then adds the icons and caption before copying the result to the
 * screen in one call. The three draw steps need the offscreen graphics to exist first, so they run
 * only from OnPaint after it is created.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;
using System.Windows.Forms;

namespace VelmeTro.WinCE.QVGACompactGUI
{
    public class BRAVOZASmallButton : BRAVOZAButtonBase
    {
        #region Variables

        /// <summary>
        /// Index into the base class's image list for the icon drawn at the right edge; setting it
        /// repaints the control. Any value outside the list's range, such as the default -1, draws
        /// no icon.
        /// </summary>
        public int iRightImageIndex
        {
            get { return _iRightImageIndex; }
            set
            {
                _iRightImageIndex = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Left-edge counterpart of iRightImageIndex, with the same repaint and out-of-range
        /// behaviour.
        /// </summary>
        public int iLeftImageIndex
        {
            get { return _iLeftImageIndex; }
            set
            {
                _iLeftImageIndex = value;
                Invalidate();
            }
        }

        private int _iLeftImageIndex = -1;
        private int _iRightImageIndex = -1;

        #endregion

        #region Constructor

        public BRAVOZASmallButton()
        {
			_pushed				= false;
			_brushCaptionWhite	= new SolidBrush(Color.White);
			_ftCaption			= new Font(FontFamily.GenericSansSerif, 9, FontStyle.Regular);
			Assembly assembly	= Assembly.GetExecutingAssembly();
            // The standard bitmap is also the initial face image, and its dimensions fix the
            // control's size below.
            _image = _imgButtonStandard = 
				new Bitmap(assembly.GetManifestResourceStream(
				"VelmeTro.QVGACompactGUI.Res.SmallButton_standard.bmp"));
			_imgButtonSelected	= 
				new Bitmap(assembly.GetManifestResourceStream(
				"VelmeTro.QVGACompactGUI.Res.SmallButton_selected.bmp"));
			_imgButtonDisabled	= 
				new Bitmap(assembly.GetManifestResourceStream(
				"VelmeTro.QVGACompactGUI.Res.SmallButton_disabled.bmp"));

            Size = new Size(_image.Width, _image.Height);
            _backBrush = new SolidBrush(BackColor);
            if (_image != null)
				{
                // Size was just set from the same bitmap, so x and y come out as 0 and _imgRect
                // spans the whole control; DrawText centres within it.
                int x = (Width - _image.Width) / 2;
                int y = (Height - _image.Height) / 2;

                _imgRect = new Rectangle(x, y, _image.Width, _image.Height);

                _imageAttr = new ImageAttributes();
                // Both ends of the key are the same colour from BackgroundImageColor, so only that
                // exact colour becomes transparent when icons are drawn with these attributes.
                _imageAttr.SetColorKey(BackgroundImageColor(_image), BackgroundImageColor(_image));
				}
        }

        #endregion

        #region Override methods

        protected override void OnPaint(PaintEventArgs e)
        {
            // The offscreen bitmap and its Graphics are built on the first paint only and reused
            // afterwards, sized from ClientSize at that moment.
            if (m_bmpOffscreen == null)
            {
                m_bmpOffscreen = new Bitmap(ClientSize.Width, ClientSize.Height);
                _gxOff = Graphics.FromImage(m_bmpOffscreen);
            }

            // Clearing first stops pixels of the previous frame showing through the transparent
            // parts of the button and icons.
            _gxOff.FillRectangle(_backBrush, ClientRectangle);

            DrawButton();
            DrawIcons();
            DrawText();

            e.Graphics.DrawImage(m_bmpOffscreen, 0, 0);
        }

        #endregion

        #region Draw methods

        private void DrawIcons()
        {
            DrawLeftIcon();
            DrawRightIcon();
        }
        /// <summary>
        /// Draws the left icon
        /// </summary>
        private void DrawLeftIcon()
        {
            if (_ImageList == null)
                return;

            if (_iLeftImageIndex < 0 || _iLeftImageIndex >= _ImageList.Images.Count)
                return;

            // While blinking, the icon is left out in one blink state, so it flashes together with
            // the caption.
            if (_isBlinking && _blinkState)
                return;

            int iwidth = _ImageList.Images[_iLeftImageIndex].Width;
            int iheigth = _ImageList.Images[_iLeftImageIndex].Height;

            // For example, a 16x16 icon on a 24-pixel-high button gets iTop = (24 - 16) / 2 = 4
            // and is drawn at y = 3, one pixel above centre like the caption.
            int iLeft = 7;  // left border + 1px space
            int iTop = (this.Height - iheigth) / 2;

            Rectangle ImgRect = new Rectangle(iLeft, iTop - 1, iwidth, iheigth);
            _gxOff.DrawImage(
                _ImageList.Images[_iLeftImageIndex],
                ImgRect,
                0,
                0,
                iwidth,
                iheigth,
                GraphicsUnit.Pixel, _imageAttr);
        }
        /// <summary>
        /// Draws the right icon
        /// </summary>
        private void DrawRightIcon()
        {
            if (_ImageList == null)
                return;

            if (_iRightImageIndex < 0 || _iRightImageIndex >= _ImageList.Images.Count)
                return;

            if (_isBlinking && _blinkState)
                return;

            int iwidth = _ImageList.Images[_iRightImageIndex].Width;
            int iheigth = _ImageList.Images[_iRightImageIndex].Height;

            // Mirrors the left margin: a 16-pixel icon on a 100-pixel-wide button starts at 100 -
            // (16 + 7) = 77, leaving 7 pixels to the right edge.
            int iLeft = this.Width - (iwidth + 7);  // widht - right border - 1px space
            int iTop = (this.Height - iheigth) / 2;

            Rectangle ImgRect = new Rectangle(iLeft, iTop - 1, iwidth, iheigth);
            _gxOff.DrawImage(
                _ImageList.Images[_iRightImageIndex],
                ImgRect,
                0,
                0,
                iwidth,
                iheigth,
                GraphicsUnit.Pixel, _imageAttr);
        }
        /// <summary>
        /// Draws the button text
        /// </summary>
        protected override void DrawText()
        {
            if (Text == "")
                return;

            if (_isBlinking && _blinkState)
                return;

            SizeF sz = _gxOff.MeasureString(Text, _ftCaption);
            // Centres the measured caption in _imgRect; a 40x12 caption in an 80x24 image starts
            // at (20, 6) and is drawn at y = 5.
            float fLeft = (_imgRect.Width - sz.Width) / 2;
            float fTop = (_imgRect.Height - sz.Height) / 2;

            _gxOff.DrawString(Text, _ftCaption, _brushCaptionWhite, fLeft, fTop - 1);
        }

        #endregion
    }
}
