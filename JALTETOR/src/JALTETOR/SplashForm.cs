using System;
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.QVGACompactGUI;
using VelmeTro.WinCE.HelperClasses;
using VelmeTro.WinCE.QVGACompactGUI;

namespace VGA650CompactGUILibrary
{
	/// <summary>
	/// The start-up screen that SplashControl runs on its own thread: it shows the status message of
	/// Global.theInitStatus (a leading "#" marks an error or lock text), the service code and the
	/// module versions, read again every update interval. Cancel stops the wait for the hardware,
	/// so the program starts in demo mode.
	/// </summary>
	public class SplashForm : Form
	{
		private Label _labelMessage = new Label();
		private Label _labelServiceCode = new Label();
		private Label _labelModuleVersion = new Label();
		private BRAVOZASmallButton _buttonCancel = new BRAVOZASmallButton();
		private Timer _timer = new Timer();

		public SplashForm(int iUpdateInterval_ms)
		{
			FormBorderStyle = FormBorderStyle.None;
			StartPosition = FormStartPosition.Manual;
			Bounds = new Rectangle(0, 0, 640, 480);
			BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
			Text = "JALTETOR";

			_labelMessage.Bounds = new Rectangle(20, 150, 600, 60);
			_labelMessage.Font = new Font(FontFamily.GenericSansSerif, 14f, FontStyle.Bold);
			_labelMessage.TextAlign = ContentAlignment.MiddleCenter;
			_labelServiceCode.Bounds = new Rectangle(20, 220, 600, 30);
			_labelServiceCode.Font = new Font(FontFamily.GenericSansSerif, 12f, FontStyle.Regular);
			_labelServiceCode.TextAlign = ContentAlignment.MiddleCenter;
			_labelModuleVersion.Bounds = new Rectangle(20, 260, 600, 120);
			_labelModuleVersion.Font = new Font(FontFamily.GenericSansSerif, 10f, FontStyle.Regular);
			_labelModuleVersion.TextAlign = ContentAlignment.TopCenter;
			_buttonCancel.ButtonType = ButtonType.PushButton;
			_buttonCancel.Text = "Cancel";
			_buttonCancel.Location = new Point(235, 400);
			_buttonCancel.Click += new EventHandler(Cancel_Click);
			Controls.AddRange(new Control[] { _labelMessage, _labelServiceCode, _labelModuleVersion, _buttonCancel });

			_timer.Interval = iUpdateInterval_ms;
			_timer.Tick += new EventHandler(Timer_Tick);
			_timer.Enabled = true;
			ShowStatus();
		}

		private void Timer_Tick(object sender, EventArgs e)
		{
			ShowStatus();
		}

		private void ShowStatus()
		{
			string message = Global.theInitStatus.Message ?? "";
			bool bError = message.StartsWith("#");
			_labelMessage.ForeColor = bError ? Color.Red : Color.Black;
			_labelMessage.Text = bError ? message.Substring(1) : message;
			_labelServiceCode.Text = Global.theInitStatus.ServiceCode ?? "";
			_labelModuleVersion.Text = Global.theInitStatus.ModuleVersion ?? "";
		}

		private void Cancel_Click(object sender, EventArgs e)
		{
			Global.theInitStatus.CancelWaitForHardware = true;
		}

		/// <summary>
		/// Closes the splash; SplashControl invokes it on the splash thread.
		/// </summary>
		public void KillMe(object sender, EventArgs e)
		{
			_timer.Enabled = false;
			Close();
		}
	}
}
