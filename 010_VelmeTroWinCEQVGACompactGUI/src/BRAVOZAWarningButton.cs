/*
 * Builds a warning button from one embedded background bitmap, which is used for the standard,
 * selected and disabled states alike. The control is sized to that bitmap.
 */
namespace VelmeTro.WinCE.QVGACompactGUI
{
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Drawing.Imaging;

	public class BRAVOZAWarningButton : BRAVOZAButtonBase
	{

		#region Component Designer generated code
		#endregion


		#region Konstruktoren
		public BRAVOZAWarningButton()
		{
			// Layout is suspended while size and images are set. ResumeLayout(false) then resumes
			// it without forcing a layout pass.
			this.SuspendLayout();
			
			_brushCaptionWhite = new SolidBrush(Color.White);
			_backBrush = new SolidBrush(base.BackColor);
			_ftCaption = new Font(FontFamily.GenericSansSerif, 8F, FontStyle.Regular);
		
			System.Reflection.Assembly  Assem;
			Assem				= System.Reflection.Assembly.GetExecutingAssembly();

			_imgButtonStandard = new Bitmap(Assem.GetManifestResourceStream("VelmeTro.QVGACompactGUI.Res.MB_warning_BG_s.bmp"));
			_imgButtonSelected = new Bitmap(Assem.GetManifestResourceStream("VelmeTro.QVGACompactGUI.Res.MB_warning_BG_s.bmp"));
			_imgButtonDisabled = new Bitmap(Assem.GetManifestResourceStream("VelmeTro.QVGACompactGUI.Res.MB_warning_BG_s.bmp"));	

			this.Size = new Size(_imgButtonStandard.Width,_imgButtonStandard.Height);
			int iLeft = (Width  - _imgButtonStandard.Width)  / 2;
			int iTop  = (Height - _imgButtonStandard.Height) / 2;
			// The control's size equals the bitmap's size, so iLeft and iTop are both 0 and the
			// image rectangle covers the whole control.
			_imgRect = new Rectangle(iLeft, iTop, _imgButtonStandard.Width, _imgButtonStandard.Height);
			
			_imageAttr = new ImageAttributes();
			_imageAttr.SetColorKey(BackgroundImageColor(_imgButtonStandard), BackgroundImageColor(_imgButtonStandard));
			
			_image = _imgButtonStandard;

			this.ResumeLayout(false);
		}
		#endregion


	}
}
