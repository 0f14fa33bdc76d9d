/*
 * Builds a medium push button whose standard, selected and disabled images come from embedded
 * resources named after the current style assembly. It paints through an offscreen bitmap. The
 * control is sized to the standard image, so the image rectangle starts at the origin. OnPaint
 * fills the background, calls DrawButton and then DrawText, and copies the result to the screen in
 * one DrawImage call.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;

namespace VelmeTro.WinCE.QVGACompactGUI
{
    //<summary>Medium sized button</summary>
    public class BRAVOZAMediumButton : BRAVOZAButtonBase
    {
        ///<summary>Constructor</summary>
        public BRAVOZAMediumButton()
        {
            _brushCaptionWhite = new SolidBrush(Color.White);
            _backBrush = new SolidBrush(BackColor);
            _ftCaption = new Font(FontFamily.GenericSansSerif, 16, FontStyle.Regular);

            // Get the image resource from the assembly and convert it to an image type.
            System.Reflection.Assembly thisExe;
            thisExe = System.Reflection.Assembly.GetExecutingAssembly();
            // _image starts as the standard image, which also fixes the control size below.
            _image = _imgButtonStandard = new Bitmap(thisExe.GetManifestResourceStream(VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentAssemblyName + ".MediumButton_standard.png"));
            _imgButtonSelected = new Bitmap(thisExe.GetManifestResourceStream(VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentAssemblyName + ".MediumButton_selected.png"));
            _imgButtonDisabled = new Bitmap(thisExe.GetManifestResourceStream(VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentAssemblyName + ".MediumButton_disabled.png"));

            if (_image != null)
            {
                // Resize to the image size.
                Size = new Size(_image.Width, _image.Height);

                // Size was just set to the image size, so both offsets are (w - w) / 2 = 0.
                int iX = (this.Width - _image.Width) / 2;
                int iY = (this.Height - _image.Height) / 2;
                _imgRect = new Rectangle(iX, iY, _image.Width, _image.Height);

                _imageAttr = new ImageAttributes();
                // The color from BackgroundImageColor is used as both ends of the key range, so
                // only that exact color is keyed out when drawing with _imageAttr.
                _imageAttr.SetColorKey(BackgroundImageColor(_image), BackgroundImageColor(_image));
            }
        }

        #region overrides

        ///<summary>Creates correct image and draws button on screen</summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            // The offscreen bitmap is created on the first paint, at the client size of that
            // moment.
            if (m_bmpOffscreen == null)
            {
                m_bmpOffscreen = new Bitmap(this.ClientSize.Width, this.ClientSize.Height);
                _gxOff = Graphics.FromImage(m_bmpOffscreen);
            }

            _gxOff.FillRectangle(_backBrush, this.ClientRectangle);

            DrawButton();
            DrawText();

            e.Graphics.DrawImage(m_bmpOffscreen, 0, 0);
        }

        #endregion overrides
    }
}
