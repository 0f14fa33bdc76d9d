/*
 * Sets up a small image button from three embedded state images, standard, selected and disabled,
 * with the standard image shown first. The control takes the size of that image, so its draw
 * rectangle starts at 0,0 and covers the whole control, and the fixed key colour from
 * BackgroundImageColor is skipped when drawing. All these fields are inherited from
 * BRAVOZAButtonBase.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using System.Drawing.Imaging;
using VelmeTro.QVGACompactGUI;
using VelmeTro.WinCE.QVGACompactGUI;


namespace VelmeTro.WinCE.QVGACompactGUI
{
    public class BRAVOZAMicroButton : BRAVOZAButtonBase
    {

		#region constructor
		public BRAVOZAMicroButton()
        {
				_brushCaptionWhite = new SolidBrush(Color.White);
				// The back brush copies the BackColor that is current at construction.
				_backBrush = new SolidBrush(this.BackColor);

				_ftCaption = new Font(FontFamily.GenericSansSerif, 16F,
					 FontStyle.Regular);

				Assembly _asm = Assembly.GetExecutingAssembly();

				_image = _imgButtonStandard = new Bitmap(_asm.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".MicroButton_standard.png"));
				_imgButtonSelected = new Bitmap(_asm.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".MicroButton_selected.png"));
                _imgButtonDisabled = new Bitmap(_asm.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".MicroButton_disabled.png"));
				if (_image != null)
				{
					this.Size = new Size(_image.Width, _image.Height);

					int iLeft = (this.Width - _image.Width) / 2;
					int iBottom = (this.Height - _image.Height) / 2;
					_imgRect = new Rectangle(iLeft, iBottom, _image.Width, _image.Height);

					_imageAttr = new ImageAttributes();
					_imageAttr.SetColorKey(this.BackgroundImageColor(_image), this.BackgroundImageColor(_image));
				}
        }
		#endregion // constructor
    }
}
