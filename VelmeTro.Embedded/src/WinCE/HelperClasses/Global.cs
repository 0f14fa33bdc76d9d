using System;
using VelmeTro.Embedded;
using VelmeTro.Embedded.Hal;
using System.IO;
using System.Windows.Forms;
using System.Globalization;

namespace VelmeTro.WinCE.HelperClasses
{
	/// <summary>
	/// Global contains System-wide classes and variables needed throughout the JALTETOR
	/// </summary>
	/// <remarks>There are a couple of extra classes in here that are hosted by this class, to wit:
	/// PluginServices, InitStatus, UserManager and DBManager.  In here are a bunch of methods to perform
	/// certain initialization tasks, as well.
	/// </remarks>
	public class Global
	{
		public static readonly string sVersion;
		/// <summary>
		/// Static field initialisers run in text order before the static constructor body, so
		/// sPath_Root is already set when the constructor builds the Version path.
		/// </summary>
		public static string sPath_Root = GetApplicationRoot();
		public static string sFile_FKeyDB = @"\fkeys-light.xml";
		public static string sFile_UserPrefs = @"\userprefs.xml";
		public static string sPath_Plugins = @"\Plugins";
		
		private static CultureInfo _currentCulture;
		/// <summary>
		/// Read once at type initialisation and never refreshed.
		/// </summary>
		public static int ScreenWidth = GetScreenWidth();
		public static int ScreenHeight = GetScreenHeight();

		public static event EventHandler CultureChanging;
		public static event EventHandler CultureChanged;

		/// <summary>
		/// Events fire only for a different CultureInfo instance. CultureInfo does not overload ==,
		/// so this compares references. Both events are raised after _currentCulture already holds
		/// the new value.
		/// </summary>
		public static void SetCultureChanged(object sender, CultureInfo culture)
		{
			if (_currentCulture == culture) {
				// nothing todo
				return;
			}

			_currentCulture = culture;

			// call event handler 
			if (CultureChanging != null) {
				CultureChanging(sender, new EventArgs());
			}
			if (CultureChanged != null) {
				CultureChanged(sender, new EventArgs());
			}
		}
		
		public static CultureInfo CurrentCulture {
			get {
				return _currentCulture;
			}
		}
		
		public static PluginServices thePlugins = new PluginServices();
		public static InitStatus theInitStatus = new InitStatus();
		public static UserManager theUserManager = new UserManager();
		public static DBManager theDBManager = new DBManager();
		public static EmbeddedHALClass theHAL = new EmbeddedHALClass();

		static Global()
		{
			string filename = Path.Combine(sPath_Root, @"Version");
			if (File.Exists(filename))
			{
				// Only the first line of the file is used. A missing file gives "?".
				sVersion = File.OpenText(filename).ReadLine();
			}
			else
			{
				sVersion = "?";
			}
		}
		
		// the application files are located in a fixed folder on the device
		private static string GetApplicationRoot()
		{
			return @"\FFSDISK\leicatpc";
		}

		// screen w/h used thoughout program
		private static int GetScreenWidth()
		{
			return Screen.PrimaryScreen.Bounds.Width;
		}

		private static int GetScreenHeight()
		{
			return Screen.PrimaryScreen.Bounds.Height;
		}
		
		public static LogFile Log
		{
			get
			{
				return LogFile.Instance;
			}
		}

		public static Features Features
		{
			get
			{
				return VelmeTro.WinCE.HelperClasses.Features.Instance;
			}
		}
		
		/// <summary>
		/// Recomputed on every read. Demo mode applies when there is no microscope, its name is
		/// empty, it has no units, or it has a single unit and FKeys is set.
		/// </summary>
		public static bool DemoMode
		{
			get
			{
				if (theHAL.Microscope == null)
					_DemoMode = true;
				else if (theHAL.Microscope.Name.Length <= 0)
					_DemoMode = true;
				else if (theHAL.Microscope.NumberOfUnits == 0)
					_DemoMode = true;
				else if (theHAL.Microscope.NumberOfUnits == 1 && theHAL.Microscope.FKeys != null)
					_DemoMode = true;
				else
					_DemoMode = false;

				return _DemoMode;
			}
		}
		
		private static bool _DemoMode = false;
	}																			 
}
