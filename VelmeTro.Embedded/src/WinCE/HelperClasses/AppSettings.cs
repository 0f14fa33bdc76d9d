/*
 * Keeps the display brightness and several logging and display flags in one static Content
 * instance, exposed through static properties, and stores it as a UTF-8 XML file under
 * Global.sPath_Root. Setters change only memory until Save writes the whole instance over the
 * file. Load replaces the instance from the file when the file exists. Errors in either call are
 * logged and swallowed, so a failed Load keeps the values held before it. Call Load before reading
 * settings to get stored values.
 */
using System;
using System.Text;
using System.Xml.Serialization;

namespace VelmeTro.WinCE.HelperClasses
{
	public class AppSettings
	{

		/// <summary>
		/// Content must stay public, with a parameterless constructor and read/write properties,
		/// for XmlSerializer to handle it; the attribute only hides it from editor member lists.
		/// Elements missing from the file keep the field initializer defaults, because the
		/// serializer constructs the object first.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public class Content
		{
			/// <summary>
			/// Written as an XML attribute of the root element rather than as a child element.
			/// </summary>
			[XmlAttribute("Version")]
			public int Version { get { return _version; } set { _version = value; } }

			public int DisplayBrightnes { get { return _brightnes; } set { _brightnes = value; } }

            private bool _LogJALTETOR = false;
            public bool LogJALTETOR { get { return _LogJALTETOR; } set { _LogJALTETOR = value; } }

            private bool _LogHWM = false;
            public bool LogHWM { get { return _LogHWM; } set { _LogHWM = value; } }

            private bool _ManualBit = false;
            public bool ManualBit { get { return _ManualBit; } set { _ManualBit = value; } }

            private bool _ManualBit2 = true;
            public bool ManualBit2 { get { return _ManualBit2; } set { _ManualBit2 = value; } }

            private bool _NewStyle = false;
            public bool NewStyle { get { return _NewStyle; } set { _NewStyle = value; } }

            int _version = 1;
			int _brightnes = 210;

		}
		/// <summary>
		/// The single shared store behind every static property; Load swaps in a new instance
		/// rather than updating this one.
		/// </summary>
		private static AppSettings.Content _content = new AppSettings.Content();
		/// <summary>
		/// Built once when the type initializes, e.g. a root of "\Storage" gives
		/// "\Storage\AppSettings.xml"; later changes to Global.sPath_Root are not picked up.
		/// </summary>
		static readonly string _fileName = Global.sPath_Root + @"\AppSettings.xml";

		public AppSettings() { }

		public static int DisplayBrightnes
		{
			get
			{ return _content.DisplayBrightnes; }
			set
			{ _content.DisplayBrightnes = value; }
		}

        public static bool EnableLogJALTETOR
        {
            get { return _content.LogJALTETOR; }
            set { _content.LogJALTETOR= value; }
        }

        public static bool EnableLogHWM
        {
            get { return _content.LogHWM; }
            set { _content.LogHWM = value; }
        }

        /// <summary>
        /// Backed by ManualBit2, whose default is true, not by ManualBit; ManualBit is only carried
        /// through the XML.
        /// </summary>
        public static bool EnableManualBit
        {
            get { return _content.ManualBit2; }
            set { _content.ManualBit2 = value; }
        }

        public static bool NewStyle
        {
            get { return _content.NewStyle; }
            set { _content.NewStyle = value; }
        }		

        public static void Save()
		{
            System.IO.StreamWriter fpOut = null;
			try
			{
				System.Xml.Serialization.XmlSerializer serializer = new XmlSerializer(_content.GetType());
				// The false argument truncates and overwrites the existing file instead of
				// appending.
				fpOut = new System.IO.StreamWriter(_fileName, false, System.Text.Encoding.UTF8);
				serializer.Serialize(fpOut, _content);
			}
			catch (Exception ex)
			{
				Global.Log.WriteLine(ex, "catch Exception");
			}
			finally
			{
				// fpOut stays null when opening the file throws, so the stream is closed only if
				// it was created, including when Serialize fails.
				if (fpOut != null)
				{
					fpOut.Close();
				}
			}
		}

		public static void Load()
		{
			// A missing file is not logged; the current values, the defaults on first start,
			// remain.
			if (!System.IO.File.Exists(_fileName))
				return;			
			
			System.IO.StreamReader fpIn = null;
			try
			{
				XmlSerializer serializer = new XmlSerializer(_content.GetType());
				fpIn = new System.IO.StreamReader(_fileName, System.Text.Encoding.UTF8);
				// The assignment runs only after Deserialize succeeds, so malformed XML leaves the
				// previous instance in place.
				_content = (Content)serializer.Deserialize(fpIn);
			}
			catch (Exception ex)
			{
				Global.Log.WriteLine(ex, "catch Exception");
			}
			finally
			{
				if (fpIn != null)
				{
					fpIn.Close();
				}
			}
		}
	}
}
