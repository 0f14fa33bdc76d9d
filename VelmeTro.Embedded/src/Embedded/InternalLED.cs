/*
 * Holds one LED's fixed description, supplied by its creator, and reads or sets its current
 * through the Connection on every access. The colour tokens are turned into an integer once, at
 * construction. The current commands use absolute numbers followed by the module number, not
 * commands built from a hardware id.
 */
using System;
using static VelmeTro.Embedded.HardwareModel;
using System.Globalization;

namespace VelmeTro.Embedded
{
	internal class InternalLED : iLED
	{
		/// <summary>
		/// 49021 is also the number InternalDaliLED receives as its LED value-changed event.
		/// </summary>
		private const int GET_CHANNEL_LED_CURRENT = 49021;
		private const int SET_CHANNEL_LED_CURRENT = 49020;

		/* The interface is near the end of the file */
		private Connection connection;
		private string _name;
		private int _ledModuleNumber;
		private int _maxCurrentElec;
		private string _articleNo;
		private int _waveLength;
		private int _aRGBColor;

		internal InternalLED(Connection connection, string name, int ledModuleNumber, int maxCurrentElec,
				string articlNo, int wavelength, string[] rgbColor)
		{
			_name = name;
			_ledModuleNumber = ledModuleNumber;
			_maxCurrentElec = maxCurrentElec;
			_articleNo = articlNo;
			_waveLength = wavelength;
			this.connection = connection;
			_aRGBColor = SetRGBColor(rgbColor);
		}

		/// <summary>
		/// Needs at least six tokens; those from index 2 onward are joined and parsed as
		/// hexadecimal. For example, 0A, 0B, 0C and 0D at positions 2 to 5 give 0A0B0C0D, which is
		/// 168496141. Null or short input, or text that fails to parse, yields 0.
		/// </summary>
		private int SetRGBColor(string[] rgbColor)
		{
			if (rgbColor == null || rgbColor.Length < 6) {
				return 0;
			}
			try {
				System.Text.StringBuilder g = new System.Text.StringBuilder();
				for (int i = 2; i < rgbColor.Length; i++) {
					g.Append(rgbColor[i]);
				}
				return System.Int32.Parse(g.ToString(), NumberStyles.AllowHexSpecifier, new CultureInfo("en-US"));
			} catch (Exception exception) {
				LogFile.Instance.WriteLine(exception, "ignored Exception");
				return 0;
			}
		}

		/// <summary>
		/// The getter sends 49021 and the module number, and returns -1 on communication failure.
		/// The setter sends 49020, the module number and the value, and only logs failures.
		/// </summary>
		public int Current {
			get {
				try {
					return connection.SendReceiveInt(GET_CHANNEL_LED_CURRENT + " " + _ledModuleNumber, 1);
				}
				catch (CommunicationException exception) {
					LogFile.Instance.WriteLine(exception, "ignored CommunicationException");
					return -1;
				}
			}
			set {
				try {
					connection.SendReceive(SET_CHANNEL_LED_CURRENT + " "
							+ LEDModuleNumber + " " + value);
				} catch (CommunicationException exception) {
					LogFile.Instance.WriteLine(exception, "ignored CommunicationException");
				}
			}
		}

		public string Name {
			get { return _name; }
		}

		public int Wavelength {
			get { return _waveLength; }
		}

		public string ArticleNo {
			get { return _articleNo; }
		}

		public int MaxCurrentElec {
			get { return _maxCurrentElec; }
		}

		public int LEDModuleNumber {
			get { return _ledModuleNumber; }
		}

		public int ARGBSliderColor {
			get { return _aRGBColor; }
		}
	}
}
