using System.IO;
using System.Xml;

namespace VelmeTro.WinCE.HelperClasses
{
	/// <summary>
	/// Used to hold info about the users of the JALTETOR
	/// </summary>
	/// <remarks>
	///	The TCPUser class is used to hold information about user who is currently running things. In reality,
	/// we don't create users for the JALTETOR, so that information is never really used. But it IS used by the PPC
	/// in the SettingsTab and in TCPMainForm.
	///
	/// After the release, the need for this class became obsolete, so a crude version of this class was put back
	/// in, just to make everything work.
	/// </remarks>
	public class TCPUser
	{
		#region Class Variables
		private string _sName = "";
		private TCPUserLevel _typeUserLevel = TCPUserLevel.User;
		private string _sFavoriteLanguage = "en";
		private string _sUserPrefsFilename = "";
		#endregion Class Variables

		#region Properties
		public string Name
		{
			get
			{
				return _sName;
			}
		}

		public TCPUserLevel Level
		{
			get
			{
				return _typeUserLevel;
			}
		}

		/// <summary>
		/// Assigning writes userprefs.xml at once, unless the value is unchanged.
		/// </summary>
		public string FavoriteLanguage
		{
			get
			{
				return _sFavoriteLanguage;
			}
			set
			{
				SaveFavoriteLanguage(value);
			}
		}
		#endregion Properties

		#region Methods
		/// <summary>
		/// The prefs path must be set before LoadFavoriteLanguage, which reads it.
		/// </summary>
		public TCPUser(string sName, TCPUserLevel userLevel)
		{
			// Build the Full User Prefs Filename First
			_sUserPrefsFilename = Global.sPath_Root + Global.sFile_UserPrefs;
			
			_sName = sName;
			_typeUserLevel = userLevel;
			LoadFavoriteLanguage();
		}


		/// <summary>
		/// Updates the value of the Users Favorite Language, from the userprefs.xml
		/// </summary>
		/// <remarks>
		/// Default value of _sFavoriteLanguage is "en" for English
		/// </remarks>
		private void LoadFavoriteLanguage()
		{
			// declare locals
			System.Xml.XmlDocument xmlDoc;
			FileInfo fi;
			FileStream fs;

			// Build the Full User Prefs Filename First
			string myFilename = _sUserPrefsFilename;

			// don't assume there's a userprefs.xml file there, check for it first.
			fi = new FileInfo(myFilename);
			// A missing file keeps the default "en". Every user element needs a name attribute,
			// and the matching one needs a language attribute. When several elements match, the
			// last one wins.
			if (fi.Exists)
			{
				fs = new FileStream(myFilename, FileMode.Open);
				xmlDoc = new XmlDocument();
				xmlDoc.Load(fs);
				fs.Close();

				if (xmlDoc.DocumentElement.Name == "users")
				{
					foreach (XmlNode n in xmlDoc.DocumentElement.ChildNodes)
					{
						if (n.Name == "user")
						{
							// retrieve the value of the name attribute
							XmlAttribute aName = n.Attributes["name"];

							// if it's the right user, then get what we want
							if (aName.Value == _sName)
							{
								// get the value of the default language attribute
								XmlAttribute aDefLang = n.Attributes["language"];

								// then return in the Favorite Language string
								_sFavoriteLanguage = aDefLang.Value;
							}
						}
					}
				}
			}
		}


		/// <summary>
		/// Save the favorite language to the userprefs.xml
		/// </summary>
		/// <param name="sNewLang">the value to be saved as the new favorite language</param>
		private void SaveFavoriteLanguage(string sNewLang)
		{
			// Setting the current value writes nothing. Otherwise the file is recreated holding
			// only this user's entry.
			if (_sFavoriteLanguage != sNewLang)
			{
				_sFavoriteLanguage = sNewLang;

				// Save Favorite language to userprefs.xml file
				FileStream fs = new FileStream(_sUserPrefsFilename, FileMode.Create);
				if (fs != null)
				{
					StreamWriter sw = new StreamWriter(fs);
					if (sw != null)
					{
						sw.WriteLine("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
						sw.WriteLine("<!--(c) 2007 VelmeTro (TM) -->");
						sw.WriteLine("<users>");
						WriteUserLangEntry(sw, _sName, _sFavoriteLanguage);
						sw.WriteLine("</users>");
						sw.Close();
					}
					fs.Close();
				}
			}
		}

		private void WriteUserLangEntry(StreamWriter sw, string sUsername, string sLanguage)
		{
			// The level is always written as "User", whatever _typeUserLevel holds.
			sw.WriteLine("<user name=\"" + sUsername + "\" level=\"User\" language=\"" + sLanguage + "\" />");
		}
		#endregion Methods
	}
}
