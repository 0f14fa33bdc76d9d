/*
 * Keeps the application settings in one static instance of the nested Content class and saves them
 * as XML in AppSettings.xml under the application root. The static properties read and write that
 * instance directly. Setters change only memory, so a change is lost unless Save runs afterwards.
 * Load swaps in a whole new Content object, and only when the file exists; until then the field
 * defaults apply: version 1, brightness 210, and every flag false.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.IO;
using System.Xml.Serialization;

namespace VelmeTro.WinCE.HelperClasses
{
	// Persistent Settings
	public class AppSettings
	{
		/// <summary>
		/// Content stays public so XmlSerializer can handle it, since that serializer needs public
		/// types with public read/write properties and a parameterless constructor; the attribute
		/// only hides it from editor lists.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public class Content
		{
			private int _version = 1;

			/// <summary>
			/// Version is written as an attribute of the root element, while the other properties
			/// become child elements named after the properties. Renaming a property therefore
			/// changes the file format: an element from an older file is skipped, and a missing
			/// element keeps its field default.
			/// </summary>
			[XmlAttribute("Version")]
			public int Version
			{
				get
				{
					return _version;
				}
				set
				{
					_version = value;
				}
			}
			/// <summary>
			/// Nothing limits the range; whatever is stored or deserialized is handed on unchanged.
			/// </summary>
			private int _brightnes = 210;

			public int DisplayBrightnes
			{
				get
				{
					return _brightnes;
				}
				set
				{
					_brightnes = value;
				}
			}
			
			private bool _LogJALTETOR = false;
			public bool LogJALTETOR
			{
				get
				{
					return _LogJALTETOR;
				}
				set
				{
					_LogJALTETOR = value;
				}
			}
			
			private bool _LogHWM = false;
			public bool LogHWM
			{
				get
				{
					return _LogHWM;
				}
				set
				{
					_LogHWM = value;
				}
			}
			
			private bool _ManualBit = false;
			public bool ManualBit
			{
				get
				{
					return _ManualBit;
				}
				set
				{
					_ManualBit = value;
				}
			}
		}

		/// <summary>
		/// Load replaces this object as a whole rather than changing its fields.
		/// </summary>
		private static Content _content = new Content();
		/// <summary>
		/// Built once, when the type is initialized, from Global.sPath_Root.
		/// </summary>
		private static readonly string _fileName = Global.sPath_Root + @"\AppSettings.xml";
		
		public static int DisplayBrightnes
		{
			get
			{
				return _content.DisplayBrightnes;
			}
			set
			{
				_content.DisplayBrightnes = value;
			}
		}
		public static bool EnableLogJALTETOR
		{
			get
			{
				return _content.LogJALTETOR;
			}
			set
			{
				_content.LogJALTETOR = value;
			}
		}
		
		public static bool EnableLogHWM
		{
			get
			{
				return _content.LogHWM;
			}
			set
			{
				_content.LogHWM = value;
			}
		}

		public static bool EnableManualBit
		{
			get
			{
				return _content.ManualBit;
			}
			set
			{
				_content.ManualBit = value;
			}
		}
		
		public static void Save()
		{
			StreamWriter sw = null;

			try {
				// The serializer is built from the runtime type, which here is always Content.
				XmlSerializer serializer = new XmlSerializer(_content.GetType());
				// Passing false for append makes each Save overwrite the file.
				sw = new StreamWriter(_fileName, false, System.Text.Encoding.UTF8);
				serializer.Serialize(sw, _content);
			}
			catch (Exception ex) {
				// Failures reach the log only while JALTETOR logging is enabled.
				Global.Log.WriteLine(ex, "catch Exception");
			}
			finally {
				// Closing in finally releases the file handle even when Serialize throws.
				if (sw != null) {
					sw.Close();
				}
			}
		}
		
		public static void Load()
		{
			// A missing file is not an error; the current values, the defaults at startup, are
			// kept.
			if (!File.Exists(_fileName))
				return;
			
			StreamReader sr = null;

			try {
				XmlSerializer serializer = new XmlSerializer(_content.GetType());
				sr = new StreamReader(_fileName, System.Text.Encoding.UTF8);
				// The assignment happens only after Deserialize succeeds, so a failed Load keeps
				// the old Content. Logging of the failure then depends on the flag as it stood
				// before the call.
				_content = (Content) serializer.Deserialize(sr);
			}
			catch (Exception ex) {
				Global.Log.WriteLine(ex, "catch Exception");
			}
			finally {
				if (sr != null) {
					sr.Close();
				}
			}
		}
	}
}
