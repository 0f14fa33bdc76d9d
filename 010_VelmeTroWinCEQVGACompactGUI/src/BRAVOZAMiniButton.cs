/*
 * Builds the mini-button from three embedded state bitmaps, the same way as the micro-button, but
 * between SuspendLayout and ResumeLayout(false) so that resizing raises no layout pass. The
 * control takes the standard image's size, so the image rectangle starts at (0,0), and magenta is
 * the transparency key. The standard image becomes the current one only at the end.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing.Imaging;

using VelmeTro.WinCE.QVGACompactGUI;

namespace VelmeTro.WinCE.QVGACompactGUI
{
    /// <summary>
    /// Summary description for MiniButton.
    /// </summary>
    public class BRAVOZAMiniButton : BRAVOZAButtonBase
    {
        public BRAVOZAMiniButton()
        {
            SuspendLayout();
            _brushCaptionWhite = new SolidBrush(Color.White);
            _backBrush = new SolidBrush(BackColor);
            _ftCaption = new Font(FontFamily.GenericSansSerif, 8, 
                System.Drawing.FontStyle.Regular);

            Assembly curAssembly = Assembly.GetExecutingAssembly();

            _imgButtonStandard = new Bitmap(curAssembly.GetManifestResourceStream("VelmeTro.QVGACompactGUI.Res.MiniButton_standard.bmp"));
            _imgButtonSelected = new Bitmap(curAssembly.GetManifestResourceStream("VelmeTro.QVGACompactGUI.Res.MiniButton_selected.bmp"));
            _imgButtonDisabled = new Bitmap(curAssembly.GetManifestResourceStream("VelmeTro.QVGACompactGUI.Res.MiniButton_disabled.bmp"));

            // No null check: the standard bitmap must load, or the constructor fails here.
            this.Size = new Size(_imgButtonStandard.Width, _imgButtonStandard.Height);
            int m_nPosX= (Width-_imgButtonStandard.Width)/2;
            int m_nPosY= (Height-_imgButtonStandard.Height)/2;

            _imgRect = new Rectangle(m_nPosX,m_nPosY,_imgButtonStandard.Width, _imgButtonStandard.Height);

            _imageAttr = new ImageAttributes();
            _imageAttr.SetColorKey(BackgroundImageColor(_imgButtonStandard),BackgroundImageColor(_imgButtonStandard));

            _image = _imgButtonStandard;
            ResumeLayout(false);
        }
    }
}
