using System;
using System.Text;
using System.Xml.Serialization;


namespace JALTETOR.GUI.GalriNia {

/// <summary>
	/// Serializable class that allows to save the user settings
	/// (manual camera focus, manual lamp illumination) upon quit
	/// and restore them upon reboot
	/// (public: the XmlSerializer takes public types only)
	/// </summary>
	public class UserSettings
	{
		/// <summary>
		/// The structure which is actually serilized
		/// </summary>
		public class Content
		{
			/// <summary>
			/// Written as an attribute on the root. Raise it when the XML layout changes, so files
			/// in the old layout can be recognised.
			/// </summary>
			private int _Version = 1; //!< Revision level of xml structure
			/// <summary>
			/// Created eagerly so the Microscope and SerialNumber pass-throughs never dereference
			/// null on a fresh instance.
			/// </summary>
			private Identifier _identifier = new Identifier(); //!< Identifier
			private String _CustomerSettings; //!< Customer settings, not used, only increase xml structure version
			private String _FactorySettings; //!< Factory settings, not used, only increase xml structure version

			[XmlAttribute("Version")]
			public int Version
			{
				get { return _Version; }
				set { _Version = value; }
			}

			[XmlElement("CustomerSettings")]
			public String CustomerSettings
			{
				get { return _CustomerSettings; }
				set { _CustomerSettings = value; }
			}

			[XmlElement("FactorySettings")]
			public String FactorySettings
			{
				get { return _FactorySettings; }
				set { _FactorySettings = value; }
			}

			/// <summary>
			/// Without an XmlElement attribute this is serialized under its property name,
			/// Identifier.
			/// </summary>
			public Identifier Identifier
			{
				get { return _identifier; }
				set { _identifier = value; }
			}
		}

		/// <summary>
		/// Identify which software,
		/// on which system originated the settings
		/// </summary>
		public class Identifier
		{
			private String _Microscope; //!< Microscope on which the settings apples (DVM2000, traceable microscope, LMI equipment)
			private String _SerialNumber; //!< SerialNumber of the current Camera Head
			private String _Firmware; //!< Software Version (firmware)

			[XmlElement("Microscope")]
			public String Microscope
			{
				get { return _Microscope; }
				set { _Microscope = value; }
			}

			[XmlElement("SerialNumber")]
			public String SerialNumber
			{
				get { return _SerialNumber; }
				set { _SerialNumber = value; }
			}

			[XmlElement("Firmware")]
			public String Firmware
			{
				get { return _Firmware; }
				set { _Firmware = value; }
			}
		}

		/// <summary>
		/// Current full content of structure to be serialized
		/// </summary>
		private Content _content = new Content();

		public String Microscope
		{
			get { return _content.Identifier.Microscope; }
			set { _content.Identifier.Microscope = value; }
		}

		public String SerialNumber
		{
			get { return _content.Identifier.SerialNumber; }
			set { _content.Identifier.SerialNumber = value; }
		}

		public String CustomerSettings
		{
			get { return _content.CustomerSettings; }
			set { _content.CustomerSettings = value; }
		}

		public String FactorySettings
		{
			get { return _content.FactorySettings; }
			set { _content.FactorySettings = value; }
		}

		/// <summary>
		/// Overwrites any existing file (append is false) and writes UTF-8. The writer is closed in
		/// finally, so a failed serialization still releases the file, though it may leave it
		/// partly written.
		/// </summary>
		public void SaveAs(String file)
		{
			System.IO.StreamWriter writer = null;
			try
			{
				XmlSerializer serializer = new XmlSerializer(_content.GetType());
				writer = new System.IO.StreamWriter(file, false, Encoding.UTF8);
				serializer.Serialize(writer, _content);
			}
			finally
			{
				if (writer != null) writer.Close();
			}
		}

		public void Load(String file)
		{
			System.IO.StreamReader reader = null;
			try
			{
				// The serializer is built from the runtime type of the current content, so it
				// always reads a Content root element.
				XmlSerializer serializer = new XmlSerializer(_content.GetType());
				reader = new System.IO.StreamReader(file, Encoding.UTF8);
				// The whole content is replaced, identifier included. If reading or deserializing
				// throws, the previous content is kept and the exception reaches the caller.
				_content = (Content)serializer.Deserialize(reader);
			}
			finally
			{
				if(reader != null) reader.Close();
			}
		}
	}
}
namespace JALTETOR.GUI.GalriNia {
	internal enum Axis {
		/// <summary>
		/// The values are set explicitly, so they stay stable if they are stored or cast as
		/// integers.
		/// </summary>
		TL = 0,
		IL = 1,
		UV = 2
	}
	internal enum LampIlluminationMode {
		Lamp,
		FIM
	}
	/// <summary>
	/// Positions of the incident-light mirror house (ILMirrorHouse.Current).
	/// </summary>
	internal enum EType {
		Inclined = 1,
		Straight = 2
	}
	/// <summary>
	/// Values of the incident-light and UV shutters and of the external light source shutter;
	/// Autorun is the toggle request written to a shutter.
	/// </summary>
	internal enum LemsModes {
		None = 0,
		Light = 1,
		Autorun = 2
	}
	/// <summary>
	/// Indexes of the standard and the selected image in a button's image list.
	/// </summary>
	internal enum Button_Images {
		STANDARD = 0,
		SELECTED = 1
	}
}
