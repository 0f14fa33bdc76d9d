using System.IO;

namespace VelmeTro.WinCE.HelperClasses
{
	/// <summary>
	/// Construction writes a default userprefs.xml when none exists, before the current user reads
	/// its language from that file.
	/// </summary>
	public class UserManager
	{
		private TCPUser _theCurrentUser;
		
		/// <summary>
		/// Get Propert CurrentUser
		/// </summary>
		public TCPUser CurrentUser
		{
			get
			{
				return _theCurrentUser;
			}
		}

		/// <summary>
		/// constructur of the UserManager class
		/// </summary>
		public UserManager()
		{
			// Check on User Prefs
			CheckUserPrefs();
			
			// Create the Current User
			_theCurrentUser = new TCPUser("Default", TCPUserLevel.User);
		}

		/// <summary>
		/// Checks for the existance of the userprefs.xml
		/// </summary>
		private void CheckUserPrefs()
		{
			// sPath_Root has no trailing '\' and sFile_UserPrefs starts with one, so plain
			// concatenation joins them correctly.
			string sFilename = Global.sPath_Root + Global.sFile_UserPrefs;
			FileInfo FI = new FileInfo(sFilename);

			// does the file exist
			if (FI.Exists)
			{
				// Have it, then no problemo!
			}
			else
			{
				// Don't have it, gotta create it
				CreateUserPrefs(sFilename);
			}
		}
	
		/// <summary>
		/// Creates the userprefs.xml
		/// </summary>
		/// <param name="sFullFilename"></param>
		private void CreateUserPrefs(string sFullFilename)
		{
			// make sure that folder exists before we write
			Directory.CreateDirectory(Path.GetDirectoryName(sFullFilename));
			
			// The default file holds one "Default" user with language "en", which matches the name
			// the constructor gives the current user.
			FileStream fs = new FileStream(sFullFilename, FileMode.Create);
			if (fs != null)
			{
				StreamWriter sw = new StreamWriter(fs);
				if (sw != null)
				{
					sw.WriteLine("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
					sw.WriteLine("<!--(c) 2007 VelmeTro (TM) -->");
					sw.WriteLine("<users>");
					sw.WriteLine("<user name=\"Default\" level=\"User\" language=\"en\" />");
					sw.WriteLine("</users>");
					sw.Close();
				}
				fs.Close();
			}
		}
	}
}
