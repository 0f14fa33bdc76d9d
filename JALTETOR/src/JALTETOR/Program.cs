using System;
using System.Reflection;
using System.Windows.Forms;
using VelmeTro.WinCE;
using VelmeTro.WinCE.HelperClasses;
using VelmeTro.WinCE.QVGACompactGUI;

namespace JALTETOR
{
	public static class Program
	{
		[MTAThread]
		static void Main()
		{
			Application.Run(CreateMainForm());
		}

		/// <summary>
		/// Creates the CE core, the settings, the splash and the hardware model, loads the F-key
		/// database and the subpanel plug-ins and builds the main form, which picks the GUI that
		/// fits the stand.
		/// </summary>
		public static MobileTouchMainForm CreateMainForm()
		{
			CoreWrapperClass theCore = new CoreWrapperClass();
			theCore.SetSystemMemoryDivider(70);
			AppSettings.Load();

			ResourceManager.Instance.CallingAssembly = Assembly.GetExecutingAssembly();
			Global.theInitStatus.Splash = new SplashControl();
			Global.theInitStatus.Splash.Open();
			// The splash runs on its own thread; Form_Load opens it again, which starts a second
			// one unless the first is up.
			while (!Global.theInitStatus.Splash.Visible)
				System.Threading.Thread.Sleep(50);
			// A stand that answers but could not be initialized: the HAL reported a service code
			// and its error text on the splash; the form shows it again when it opens.
			if (!Global.theHAL.Load(ResourceManager.Instance.GetString("InitMessage1"), ResourceManager.Instance.GetString("InitMessage2"),
				ResourceManager.Instance.GetString("InitMessage3"), ResourceManager.Instance.GetString("InitMessageLock"))
				&& Global.theInitStatus.ServiceCode != null)
			{
				Global.theInitStatus.InitError = true;
				Global.theInitStatus.InitErrorMessage.Append(Global.theInitStatus.ServiceCode + ": " + Global.theInitStatus.Message.TrimStart('#'));
			}
			Global.theDBManager.LoadFKeyDatabase();
			// The subpanel plug-ins are initialised with the HAL's microscope.
			Global.thePlugins.FindPlugins(Global.sPath_Root + Global.sPath_Plugins);

			return new MobileTouchMainForm(theCore);
		}
	}
}
