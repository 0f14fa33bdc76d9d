using System;
using VGA650CompactGUILibrary;
using VelmeTro.WinCE.HelperClasses;
using System.Windows.Forms;
using System.Threading;
#pragma warning disable 1591

namespace JALTETOR
{
	public class SplashControl : ISplashControl
	{
		#region Fields

		private static readonly int kSplashUpdateInterval_ms = 200;

		/// <summary>
		/// Volatile because the field is written on the splash thread and read from the caller's
		/// thread.
		/// </summary>
		private static volatile SplashForm _splash;

		#endregion Fields

		#region Methods
		
		public static void StartSplash()
		{
			// Only a null check, not atomic: two callers racing here can both start a thread.
			if (_splash != null)
			{
				return; // don't start second splash
			}

			Thread thread = new Thread( () => { RunSplashInternal(); });
			thread.Name = "JALTETOR-Splash"; 
			thread.IsBackground = true; // don't block app termination
			thread.Start();
		}

		/// <summary>
		/// Runs on the splash thread; Application.Run blocks here with a message loop until the
		/// form closes, so this thread owns the form's window.
		/// </summary>
		private static void RunSplashInternal()
		{
			try
			{
				_splash = new SplashForm( kSplashUpdateInterval_ms );
				Application.Run(_splash);
			}
			catch (Exception ex)
			{
				Global.Log.WriteLine(ex, "catch Exception");
				// Cleared on failure so a later Open can start a new splash.
				_splash = null;
			}
		}

		private static void CloseSplash()
		{
			if (_splash == null)
			{
				return;
			}
			// Close may only be done by the thread owning the splash Window
			if ( _splash.InvokeRequired)
			{
				_splash.Invoke(new EventHandler(_splash.KillMe));
			}
			else
			{
				_splash.KillMe( null, null );
			}
			// Disposed and cleared on the caller's thread once KillMe has returned, so Visible
			// reports false afterwards.
			_splash.Dispose();
            _splash = null;
		}

		#endregion Methods

		#region Implement ISplashControl

		/// <summary>
		/// ISplash interface for LUD to control splash screen
		/// </summary>
        public bool Visible
        {
            get { return _splash != null; }
        }

		/// <summary>
		/// ISplash interface for LUD to control splash screen (open)
		/// </summary>
		public void Open()
		{
			StartSplash();
		}

		/// <summary>
		/// ISplash interface for LUD to control splash screen (close)
		/// </summary>
        public void Close()
		{
			CloseSplash();
		}
        #endregion Implement ISplashControl
	}
}
