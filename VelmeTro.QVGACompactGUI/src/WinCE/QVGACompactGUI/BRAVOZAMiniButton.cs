/*
 * Builds a small image button whose two constructors both hand off to Initialize. Initialize picks
 * one of two embedded image sets and sizes the control to the standard image. The transparent set
 * is used only when the caller asks for it and the current style is not the new one; any other
 * case, including a transparent request under the new style, loads the regular set. The state
 * images, colour key, draw rectangle and first image go into fields inherited from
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
    public class BRAVOZAMiniButton : BRAVOZAButtonBase
    {
		#region Constructor

		public BRAVOZAMiniButton() : base()
		{
			Initialize(false);
			return;
		}

        public BRAVOZAMiniButton(bool IsTransparent) : base()
        {
            Initialize(IsTransparent);
            return;
        }

        private void Initialize( bool IsTransparent )
        {
            // Layout is suspended while the size changes and resumed at the end without forcing an
            // immediate layout pass.
            this.SuspendLayout();            
			_brushCaptionWhite = new SolidBrush(Color.White);
			_backBrush = new SolidBrush(this.BackColor);

			_ftCaption = new Font(FontFamily.GenericSansSerif, 16F, FontStyle.Regular);

			Assembly _asm = Assembly.GetExecutingAssembly();

            if (IsTransparent && !CurrentStyleAssemblyName.IsNewStyle)
            {
                _imgButtonStandard = new Bitmap(_asm.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".Transparent MiniButton_standard.png"));
                _imgButtonSelected = new Bitmap(_asm.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".Transparent MiniButton_selected.png"));
                _imgButtonDisabled = new Bitmap(_asm.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".Transparent MiniButton_disabled.png"));
            }
            else
            {
                _imgButtonStandard = new Bitmap(_asm.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".MiniButton_standard.png"));
                _imgButtonSelected = new Bitmap(_asm.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".MiniButton_selected.png"));
                _imgButtonDisabled = new Bitmap(_asm.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".MiniButton_disabled.png"));
            }

			// Sizing first makes the offsets below zero: (W − W) / 2 places the draw rectangle at
			// 0,0, covering the whole control.
			this.Size = new Size(_imgButtonStandard.Width, _imgButtonStandard.Height);

			int iLeft = (this.Width - _imgButtonStandard.Width) / 2;
			int iBottom = (this.Height - _imgButtonStandard.Height) / 2;
			_imgRect = new Rectangle(iLeft, iBottom, _imgButtonStandard.Width, _imgButtonStandard.Height);

			_imageAttr = new ImageAttributes();
			_imageAttr.SetColorKey(this.BackgroundImageColor(_imgButtonStandard), this.BackgroundImageColor(_imgButtonStandard));

			// The standard image is the one shown until the state changes.
			_image = _imgButtonStandard;

			this.ResumeLayout( false );
		}

		#endregion // Constructor
	}
}
