/*
 * Shared startup status: message, service code, accumulated module versions, error flag and text,
 * splash control, demo stand type and cancel flag. The four setter methods lock on
 * Global.theInitStatus instead of this. They poll with TryEnter every 350 ms and pump window
 * messages with Application.DoEvents, so a UI thread that is waiting can still repaint. Plain
 * property getters and setters take no lock at all.
 */
using System.Text;
using System.Windows.Forms;
using System.Threading;
using VelmeTro.Embedded.Hal;

namespace VelmeTro.WinCE.HelperClasses
{
	public class InitStatus
	{
		private bool _bCancelWaitForHardware = false;
		private string _ModuleVersion = null;
		private string _serviceCode;
		
		private bool _initError = false;
		/// <summary>
		/// The status message
		/// </summary>
		private string _sStatusMessage = "";
		private ISplashControl _Splash;
		/// <summary>
		/// UNDEF until a caller picks a demo stand.
		/// </summary>
		private VelmeTro.Embedded.StandType _demoStandType = VelmeTro.Embedded.StandType.UNDEF;

		/// <summary>
		/// Error message from initialization
		/// </summary>
		private StringBuilder _initErrorMessage = new StringBuilder();

		/// <summary>
		/// constructor
		/// </summary>
		public InitStatus()
		{
		}

		public ISplashControl Splash
		{
			get
			{
				return _Splash;
			}
			set
			{
				_Splash = value;
			}
		}
		
		/// <summary>
		/// Property
		/// </summary>
		public string Message
		{
			get
			{
				return _sStatusMessage;
			}
			set
			{
				_sStatusMessage = value;
			}
		}

		public VelmeTro.Embedded.StandType DemoStandType
		{
			get
			{
				return _demoStandType;
			}
			set
			{
				_demoStandType = value;
			}
		}

		/// <summary>
		/// Null until the first AddModuleVersion or ClearModuleVersion call.
		/// </summary>
		public string ModuleVersion {
			get {
				return _ModuleVersion;
			}
		}

		public StringBuilder InitErrorMessage
		{
			get
			{
				return _initErrorMessage;
			}
			set
			{
				_initErrorMessage = value;
			}
		}
		
		public bool InitError
		{
			get
			{
				return _initError;
			}
			set
			{
				_initError = value;
			}
		}

		/// <summary>
		/// Set the full status text
		/// </summary>
		public void SetStatusText(string sStatusText)
		{
			// Every locked method here waits on the same shared object, so they exclude one
			// another even when called on different InitStatus instances.
			while (!Monitor.TryEnter(Global.theInitStatus))
			{
				Thread.Sleep(350);
				Application.DoEvents();
			}
			_sStatusMessage = sStatusText;
			Monitor.Exit(Global.theInitStatus);
		}
		
		public void SetServiceCode(string serviceCode)
		{
			while (!Monitor.TryEnter(Global.theInitStatus))
			{
				Thread.Sleep(350);
				Application.DoEvents();
			}
			
			_serviceCode = serviceCode;
			
			Monitor.Exit(Global.theInitStatus);
		}
		
		public string ServiceCode
		{
			get
			{
				return _serviceCode;
			}
		}
		
		/// <summary>
		/// Joins entries with CRLF and adds no separator before the first one. Starting from null,
		/// adding "A" gives "A"; adding "B" then gives "A\r\nB".
		/// </summary>
		public void AddModuleVersion(string versionString)
		{
			while (!Monitor.TryEnter(Global.theInitStatus))
			{
				Thread.Sleep(350);
				Application.DoEvents();
			}
			
			if (_ModuleVersion == null)
				_ModuleVersion = "";

			if (_ModuleVersion.Length > 0)
				_ModuleVersion += "\r\n";
				
			_ModuleVersion += versionString;
			
			Monitor.Exit(Global.theInitStatus);
		}
		
		public void ClearModuleVersion()
		{
			while (!Monitor.TryEnter(Global.theInitStatus))
			{
				Thread.Sleep(350);
				Application.DoEvents();
			}
			
			// Resetting to "" rather than null still means the next Add adds no leading separator.
			_ModuleVersion = "";
			
			Monitor.Exit(Global.theInitStatus);
		}

		/// <summary>
		/// a flag to check if user cancels waiting for hardware
		/// </summary>
		public bool CancelWaitForHardware
		{
			get
			{
				return _bCancelWaitForHardware;
			}
			set
			{
				_bCancelWaitForHardware = value;
			}
		}
	}
}
