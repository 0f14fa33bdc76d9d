/*
 * A warning-styled variant of the base button that loads one embedded warning background for its
 * standard, selected and disabled images, so all three states look alike. It fills fields of the
 * base class: the brushes, the caption font, the colour key and the current image.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;
using System.Windows.Forms;

using VelmeTro.QVGACompactGUI;

using ButtonState = System.Windows.Forms.ButtonState;

namespace VelmeTro.WinCE.QVGACompactGUI
{
	public class BRAVOZAWarningButton : BRAVOZAButtonBase
	{
		public BRAVOZAWarningButton() : base()
        {
			this.SuspendLayout();

			_brushCaptionWhite = new SolidBrush(Color.White);
			_backBrush = new SolidBrush(BackColor);
			_ftCaption = new Font( FontFamily.GenericSansSerif, 8.0f, FontStyle.Regular);

			Assembly a = Assembly.GetExecutingAssembly();
            
			_imgButtonStandard = new Bitmap( a.GetManifestResourceStream( CurrentStyleAssemblyName.CurrentAssemblyName + ".MB_warning_BG_s.png"));
			_imgButtonSelected = new Bitmap( a.GetManifestResourceStream( CurrentStyleAssemblyName.CurrentAssemblyName + ".MB_warning_BG_s.png"));
			_imgButtonDisabled = new Bitmap( a.GetManifestResourceStream( CurrentStyleAssemblyName.CurrentAssemblyName + ".MB_warning_BG_s.png"));

			// Sizing the control to the bitmap makes both centering offsets below 0, so the
			// background fills the control exactly.
			Size = new Size(_imgButtonStandard.Width,_imgButtonStandard.Height);
			int iXPos = (Width - _imgButtonStandard.Width) / 2;
			int iYPos = (Height - _imgButtonStandard.Height) / 2;
			_imgRect = new Rectangle(iXPos, iYPos, _imgButtonStandard.Width,
				_imgButtonStandard.Height);
        
			_imageAttr = new ImageAttributes();
			_imageAttr.SetColorKey(BackgroundImageColor(_imgButtonStandard),
				BackgroundImageColor(_imgButtonStandard));

			_image = _imgButtonStandard;
			// Passing false resumes layout without forcing an immediate layout pass.
			this.ResumeLayout(false);
		}

    }
}
