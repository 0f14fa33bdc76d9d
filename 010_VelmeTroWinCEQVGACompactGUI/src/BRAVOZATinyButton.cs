/*
 * Draws a tiny image-based push button with optional left and right icons on top of
 * BRAVOZAButtonBase, using the TinyButton bitmaps and a 6-pixel icon margin. The constructor loads
 * the standard, selected and disabled bitmaps from embedded resources inside a
 * SuspendLayout/ResumeLayout pair, sizes the control to the standard bitmap and sets the icon
 * colour key. Painting clears an offscreen bitmap, then the base class draws the face, the icons
 * are added, and the caption is drawn by the base class's DrawText, since this class does not
 * override it.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;
using System.Windows.Forms;

namespace VelmeTro.WinCE.QVGACompactGUI
{
    public class BRAVOZATinyButton : BRAVOZAButtonBase
    {
        #region Variables

        /// <summary>
        /// Index of the right-hand icon in the base class's image list; changing it repaints, and
        /// -1 or any other out-of-range value hides the icon.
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
        /// Same as iRightImageIndex for the left-hand icon.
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

        public BRAVOZATinyButton()
        {
			// Layout is suspended while size and resources are set and resumed with false, so no
			// layout pass is forced at the end of construction.
			SuspendLayout();
			
            _pushed				= false;
			_brushCaptionWhite	= new SolidBrush(Color.White);
			_ftCaption			= new Font(FontFamily.GenericSansSerif, 9, FontStyle.Regular);
			Assembly assembly	= Assembly.GetExecutingAssembly();
            _image = _imgButtonStandard = 
				new Bitmap(assembly.GetManifestResourceStream(
				"VelmeTro.QVGACompactGUI.Res.TinyButton_standard.bmp"));
			_imgButtonSelected	= 
				new Bitmap(assembly.GetManifestResourceStream(
				"VelmeTro.QVGACompactGUI.Res.TinyButton_selected.bmp"));
			_imgButtonDisabled	= 
				new Bitmap(assembly.GetManifestResourceStream(
				"VelmeTro.QVGACompactGUI.Res.TinyButton_disabled.bmp"));

            // The control takes the standard bitmap's size, which also makes x and y below 0 so
            // _imgRect covers the whole control.
            Size = new Size(_image.Width, _image.Height);
            _backBrush = new SolidBrush(BackColor);
            if (_image != null)
            {
                int x = (Width - _image.Width) / 2;
                int y = (Height - _image.Height) / 2;

                _imgRect = new Rectangle(x, y, _image.Width, _image.Height);

                _imageAttr = new ImageAttributes();
                // Pixels of icons matching the colour from BackgroundImageColor are drawn
                // transparent.
                _imageAttr.SetColorKey(BackgroundImageColor(_image), BackgroundImageColor(_image));
            }

            ResumeLayout(false);
        }

        #endregion

        #region Override methods

        protected override void OnPaint(PaintEventArgs e)
        {
            // Created once on first paint at the current ClientSize and reused for every later
            // frame.
            if (m_bmpOffscreen == null)
            {
                m_bmpOffscreen = new Bitmap(ClientSize.Width, ClientSize.Height);
                _gxOff = Graphics.FromImage(m_bmpOffscreen);
            }

            _gxOff.FillRectangle(_backBrush, ClientRectangle);

            DrawButton();
            DrawIcons();
            // Resolves to the base class's DrawText, since no override is declared here.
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

            // Icons are skipped in one blink state so they flash while _isBlinking is set.
            if (_isBlinking && _blinkState)
                return;

            int iwidth = _ImageList.Images[_iLeftImageIndex].Width;
            int iheigth = _ImageList.Images[_iLeftImageIndex].Height;

            // A 16x16 icon on a 20-pixel-high button gets iTop = 2 and is drawn at (6, 1), one
            // pixel above centre.
            int iLeft = 6;  // left border + 1px space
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

            // For a 16-pixel icon on a 60-pixel-wide button, iLeft = 60 - 22 = 38, leaving the
            // same 6-pixel gap as the left icon.
            int iLeft = this.Width - (iwidth + 6);      // widht - right border - 1px space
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
        #endregion
    }
}
