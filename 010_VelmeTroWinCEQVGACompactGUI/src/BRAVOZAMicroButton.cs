/*
 * Loads the standard, selected and disabled micro-button bitmaps from embedded resources into the
 * BRAVOZAButtonBase state fields and starts with the standard one. The control is sized to that
 * image, so the drawing rectangle sits at the origin, and magenta pixels are keyed out when drawn.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing.Imaging;

using VelmeTro.WinCE.QVGACompactGUI;

namespace VelmeTro.WinCE.QVGACompactGUI
{
	/// <summary>
	/// Summary description for MicroButton.
	/// </summary>
	public class BRAVOZAMicroButton : BRAVOZAButtonBase
	{


		public BRAVOZAMicroButton()
		{
			_brushCaptionWhite = new SolidBrush(Color.White);
			_backBrush = new SolidBrush(BackColor);
			_ftCaption = new Font(FontFamily.GenericSansSerif, 8, 
				System.Drawing.FontStyle.Regular);
			
			Assembly curAssembly = Assembly.GetExecutingAssembly();

			_image =
				_imgButtonStandard = new Bitmap(curAssembly.GetManifestResourceStream("VelmeTro.QVGACompactGUI.Res.MicroButton_standard.bmp"));
			_imgButtonSelected = new Bitmap(curAssembly.GetManifestResourceStream("VelmeTro.QVGACompactGUI.Res.MicroButton_selected.bmp"));
			_imgButtonDisabled = new Bitmap(curAssembly.GetManifestResourceStream("VelmeTro.QVGACompactGUI.Res.MicroButton_disabled.bmp"));
			
			if(_image != null)
			{
				// Size is set to the image first, so the centring offsets computed next are always
				// 0.
				this.Size = new Size(_image.Width, _image.Height);
				int m_nPosX= (Width-_image.Width)/2;
				int m_nPosY= (Height-_image.Height)/2;

				_imgRect = new Rectangle(m_nPosX,m_nPosY,_image.Width,_image.Height);

				_imageAttr = new ImageAttributes();
				_imageAttr.SetColorKey(BackgroundImageColor(_image),BackgroundImageColor(_image));
			}
		}
	}
}
