/*
 * Drives an LED illumination unit over a shared Connection. The constructor queries the device for
 * its name, LED counts and current limits, builds one InternalLED per installed LED, sends
 * SET_LED1_AND_2_AND_3 with three 1 arguments and registers for three device events. Shutter state
 * is not kept between calls: GetAllShutterStatus asks the device each time, and the two set
 * methods send a five-value shutter command without reading anything back. Incoming events refresh
 * the cached slider position and are forwarded to handlers added through the Subscribe methods.
 * Most methods log a CommunicationException and return a fallback, while the constructor rethrows.
 */
using System;

using static VelmeTro.Embedded.HardwareModel;


namespace VelmeTro.Embedded
{
	internal class InternalDaliLED : InternalUnit, DaliLED
	{
		/* Command numbers, combined with the hardware id */
		private const int GET_STATIVTYPE = 1;
		private const int SET_LED1_AND_2_AND_3 = 3;
		/// <summary>
		/// The EVENT_ numbers are only built into dispatcher keys. EVENT_LED_ON_OFF_CHANGED shares
		/// 29 with GET_LED_ON_OFF, and EVENT_LED_SLIDER_POSITION_CHANGED shares 32 with
		/// GET_LED_SLIDER.
		/// </summary>
		private const int EVENT_LED_VALUE_CHANGED = 21;
		private const int GET_MAX_SYSTEM_CURRENT = 24;
		private const int GET_POWER_OFF_CURRENT = 25;
		private const int GET_NUMBER_OF_LEDS = 26;
		private const int GET_MIN_LED_NUMBER = 27;
		private const int SET_SHUTTER1_AND_2_AND_3_AND_4_AND_5 = 28;
		private const int GET_LED_ON_OFF = 29;
		private const int EVENT_LED_ON_OFF_CHANGED = 29;
		private const int GET_LED_OPTION_PARAMETER = 30;
		private const int GET_INSTALLED_LEDS = 31;
		private const int GET_LED_SLIDER = 32;
		private const int EVENT_LED_SLIDER_POSITION_CHANGED = 32;
		private const int SET_LEDi_OFF_or_ON = 33;

		/* Event numbers as received */
		private const int LED_VALUE_CHANGED_EVENT = 49021;
		/// <summary>
		/// EventReceived compares the incoming cmd with these fixed values. An event is therefore
		/// handled only when the key registered from BuildMicroscopeCommand equals one of them.
		/// </summary>
		private const int LED_ON_OFF_CHANGED_EVENT = 49029;
		private const int LED_SLIDER_POSITION_CHANGED_EVENT = 49032;

		/// <summary>
		/// Read once in the constructor. _maxLED also sizes the status arrays and the colour
		/// default in ReadLEDs.
		/// </summary>
		private int _minLED;
		private int _maxLED;
		private int _minval;
		private int _maxval;
		/// <summary>
		/// Filled by SetAllLEDOnOff and indexed by module number minus one.
		/// </summary>
		private bool[] _oldLEDOnOff;
		
		private int _hardwareId;
		private FixList<iLED> _LEDs;

		/// <summary>
		/// Undef means not yet known and makes SliderLED query the device.
		/// </summary>
		private LEDSlider _currentLEDSlider = LEDSlider.Undef;


		/// <summary>
		/// Any CommunicationException is logged and passed on to the caller, so no partly
		/// initialised unit is returned.
		/// </summary>
		internal InternalDaliLED(Connection connection, int hardwareID):
			base(connection)
		{
			// Order matters here: _maxLED must be read before ReadLEDs and the _oldLEDOnOff
			// allocation, because both size arrays with it.
			try { 
				_hardwareId = hardwareID;
				name = connection.SendReceiveString(BuildMicroscopeCommand(_hardwareId, GET_STATIVTYPE));
				this.motorization = InternalUnit.detectMotorization(name);
				this.control = this;
				this.InternalType.Exposed = TypeId.IL_LEDs;
				_maxLED = connection.SendReceiveInt(BuildMicroscopeCommand(_hardwareId, GET_NUMBER_OF_LEDS));
				_minLED = connection.SendReceiveInt(BuildMicroscopeCommand(_hardwareId, GET_MIN_LED_NUMBER));
				_minval = connection.SendReceiveInt(BuildMicroscopeCommand(_hardwareId, GET_POWER_OFF_CURRENT));
				_maxval = connection.SendReceiveInt(BuildMicroscopeCommand(_hardwareId, GET_MAX_SYSTEM_CURRENT));
				_LEDs = new InternalFixList<iLED>();
				_LEDs = ReadLEDs();
				_oldLEDOnOff = new bool[_maxLED];
				// Sent after the LED list is built and before the event handlers are registered.
				// Its reply is discarded.
				connection.SendReceiveString(BuildMicroscopeCommand(_hardwareId, SET_LED1_AND_2_AND_3) + " 1 1 1");
			
				// The dispatcher key is the integer value of the built command string. All three
				// keys route to EventReceived, which tells the events apart by cmd.
				this.connection.EventReceiver.Dispatcher.Add(
						System.Convert.ToInt32(BuildMicroscopeCommand(_hardwareId, EVENT_LED_VALUE_CHANGED)),
						new EventDispatcher.Delegate(EventReceived));
				this.connection.EventReceiver.Dispatcher.Add(
						System.Convert.ToInt32(BuildMicroscopeCommand(_hardwareId, EVENT_LED_ON_OFF_CHANGED)),
						new EventDispatcher.Delegate(EventReceived));
				this.connection.EventReceiver.Dispatcher.Add(
						System.Convert.ToInt32(BuildMicroscopeCommand(_hardwareId, EVENT_LED_SLIDER_POSITION_CHANGED)),
						new EventDispatcher.Delegate(EventReceived));
			
			} 
			catch (CommunicationException exception) { 
				LogFile.Instance.WriteLine(exception, "ignored CommunicationException"); 
				throw;
			}
		}

		/// <summary>
		/// Asks the device for the installed LED ids, then queries option parameters 1, 2, 3, 4 and
		/// 8 for each id. The locals live outside the loop, so when a query fails the LED is still
		/// built, using values left from the previous LED or the initial defaults for whatever was
		/// not read. The installed id is passed as the module number, and the parameter-2 reply
		/// goes into the constructor's wavelength argument.
		/// </summary>
		private FixList<iLED> ReadLEDs()
		{
			InternalFixList<iLED> leds = new InternalFixList<iLED>();

			int[] led_Array;
			string name_Def = "";
			int ledModuleNumber_Def = -1;
			string articlNo_Def = "";
			string[] col_Def = new string[_maxLED];
			int max_current_elec = -1;

			led_Array = connection.SendReceiveIntArray(BuildMicroscopeCommand(_hardwareId, GET_INSTALLED_LEDS));
			for (int i = 0; i < led_Array.Length; i++) {
				try {
					name_Def = connection.SendReceiveString(
						BuildMicroscopeCommand(_hardwareId, GET_LED_OPTION_PARAMETER) + " " + led_Array[i] + " 1", 2);

					ledModuleNumber_Def = connection.SendReceiveInt(
						BuildMicroscopeCommand(_hardwareId, GET_LED_OPTION_PARAMETER) + " " + led_Array[i] + " 2", 2);

					articlNo_Def = connection.SendReceiveString(
						BuildMicroscopeCommand(_hardwareId, GET_LED_OPTION_PARAMETER) + " " + led_Array[i] + " 3", 2);

					max_current_elec = connection.SendReceiveInt(
						BuildMicroscopeCommand(_hardwareId, GET_LED_OPTION_PARAMETER) + " " + led_Array[i] + " 4", 2);

					// This reply is kept as an array of tokens, which InternalLED turns into a
					// colour value.
					col_Def = connection.SendReceive(
						BuildMicroscopeCommand(_hardwareId, GET_LED_OPTION_PARAMETER) + " " + led_Array[i] + " 8");
				}
				catch (CommunicationException exception) {
					LogFile.Instance.WriteLine(exception, "ignored CommunicationException");
				}

				leds.Items.Add((iLED) new InternalLED(
						connection, name_Def, led_Array[i], max_current_elec, articlNo_Def, ledModuleNumber_Def, col_Def));
			}
			return leds;
		}

		/// <summary>
		/// Only the exact strings EL, LED and LED_EL are recognised. Null or any other text,
		/// including a different letter case, gives Undef.
		/// </summary>
		private LEDSlider GetLEDSliderEnum(string pos)
		{
			if (pos != null) {
				switch (pos) {
				case "EL":
					return LEDSlider.EL;
				case "LED":
					return LEDSlider.LED;
				case "LED_EL":
					return LEDSlider.LED_EL;
				}
			}
			return LEDSlider.Undef;
		}

		/// <summary>
		/// The result always has _maxLED entries, and an entry is true only where the reply holds
		/// 1. After a failed request, or at positions the reply does not cover, entries read false.
		/// </summary>
		public bool[] GetAllShutterStatus()
		{
			int[] sArray = new int[_maxLED];
			bool[] result = new bool[_maxLED];

			try {
				sArray = connection.SendReceiveIntArray(BuildMicroscopeCommand(_hardwareId, GET_LED_ON_OFF));
			} catch (CommunicationException exception) {
				LogFile.Instance.WriteLine(exception, "ignored CommunicationException");
			}

            for (int i = 0; i < sArray.Length; i++) {
                if (sArray[i] == 1) {
                    result[i] = true;
                } else {
                    result[i] = false;
                }
            }
			return result;
		}

		/// <summary>
		/// Sends SET_LEDi_OFF_or_ON for the given module number with argument 2. Failures are only
		/// logged, and the new state must be read back with GetAllShutterStatus.
		/// </summary>
		public void ToggleLEDShutterByIndex(int ledModuleNumber)
		{
			try {
				connection.SendReceive(
						BuildMicroscopeCommand(_hardwareId, SET_LEDi_OFF_or_ON) + " " + ledModuleNumber + " 2");
			}
			catch (CommunicationException exception) {
				LogFile.Instance.WriteLine(exception, "ignored CommunicationException");
			}
		}

		/* 
		   No feedback from the device, Unset the status and call the "GetAllShutterStatus" for feedback.
		   This method is a togle all leds become "0"(off) or "1"(on)
		   because this method is deal with all Dali Led. We need a available Dali LedNumber
		   to cortrol all device. If an microscope have more then one DaliNumber, this whole process needs comment.
		   now this method only supportte one number.
		   */
		public void SetAllLEDOnOff()
		{
			try {
				int sum1 = 0; // 0 = bits(0), 1 = bit(1)
				int sum2 = 0; // bit(0) shutter off, bit(1) shutter on
				_oldLEDOnOff = GetAllShutterStatus();
				// Counts the listed LEDs whose shutter currently reads off, looking each one up by
				// module number minus one.
				for (int i = 0; i < _LEDs.Count; i++) {
					// if false then set the shutter from off to on
					if (!_oldLEDOnOff[_LEDs[i].LEDModuleNumber - 1])
						sum2 = sum2 + 1;

					// count how many false shutter
					if (_oldLEDOnOff[_LEDs[i].LEDModuleNumber - 1] == false)
						sum1 = sum1 + 1;
				}
				// If every listed LED is off, all five shutters are sent 1; otherwise all five are
				// sent 0. For example, with three LEDs reading off, on, off, sum1 is 2 rather than
				// 3, so 0 0 0 0 0 is sent.
				if (sum1 == _LEDs.Count) {
					connection.SendReceive(
							BuildMicroscopeCommand(_hardwareId, SET_SHUTTER1_AND_2_AND_3_AND_4_AND_5) + " 1 1 1 1 1");
				} else {
					connection.SendReceive(
							BuildMicroscopeCommand(_hardwareId, SET_SHUTTER1_AND_2_AND_3_AND_4_AND_5) + " 0 0 0 0 0");
				}
			} catch (Exception exception) {
				// Any exception is logged and swallowed, so this method never throws to its
				// caller.
				LogFile.Instance.WriteLine(exception, "ignored Exception");
			}
		}

		/* 
		   No feedback from the device, Unset the status and call the "GetAllShutterStatus" for feedback
		   */
		public void SetDefineLedsOnOff(bool[] ledShutterStatus)
		{
			try {
				string[] newOnOff = new string[5];
				int i;
				// Only a five-element array fills newOnOff, so {true,false,false,true,false} sends
				// 1 0 0 1 0. With any other length the entries stay null, the ToString call
				// throws, the catch logs it and no command is sent.
				if (ledShutterStatus.Length == 5) {
					for (i = 0; i < ledShutterStatus.Length; i++) {
						if (ledShutterStatus[i])
							newOnOff[i] = "1";
						else
							newOnOff[i] = "0";
					}
				}
				connection.SendReceive(
						BuildMicroscopeCommand(_hardwareId, SET_SHUTTER1_AND_2_AND_3_AND_4_AND_5) + " " + newOnOff[0].ToString() + " "
						+ newOnOff[1].ToString() + " " + newOnOff[2].ToString() + " " + newOnOff[3].ToString() + " " + newOnOff[4].ToString());
			} catch (Exception exception) {
				LogFile.Instance.WriteLine(exception, "ignored Exception");
			}
		}

		public int Min {
			get { return _minval; }
		}

		public int Max {
			get { return _maxval; }
		}

		/// <summary>
		/// Not backed by the device: the getter always returns -1 and the setter does nothing.
		/// Per-LED current goes through each iLED's Current.
		/// </summary>
		public int Current {
			get { return -1; }
			set { }
		}

		public FixList<iLED> LEDs {
			get { return _LEDs; }
		}

		public int MaxLEDs {
			get { return _maxLED; }
		}

		public int MinLEDs {
			get { return _minLED; }
		}

		public LEDSlider SliderLED {
			get {
				try {
					// The device is read only while the cache is Undef, and after that the slider
					// event keeps the cache current. An unrecognised reply or a communication
					// failure leaves Undef, so the next read asks again.
					if (_currentLEDSlider == LEDSlider.Undef) {
						string s = "";
						s = connection.SendReceiveString(BuildMicroscopeCommand(_hardwareId, GET_LED_SLIDER), 0);
						this._currentLEDSlider = GetLEDSliderEnum(s);
						return this._currentLEDSlider;
					} else {
						return _currentLEDSlider;
					}
				} catch (CommunicationException exception) {
					LogFile.Instance.WriteLine(exception, "ignored CommunicationException");
					return LEDSlider.Undef;
				}
			}
		}

		/* Overrides from control and button */

		public IdBasedList<MetricsConverter, Metrics> Converters {
			// This unit supplies no converters and no control properties, so both getters return
			// null.
			get { return null; }
		}

		public FixList<Property> ControlProperties {
			get { return null; }
		}

		/* Interface methods */

		private event LEDControlChanged LEDControlChanged;
		private event LEDChangedOnOff LEDChangedOnOff;
		private event LEDSliderChanged LEDSliderChanged;

		/// <summary>
		/// Each parameter string is split on spaces. A value event needs at least two tokens
		/// (module number, then value) parsed with int.Parse, which throws on non-numeric text. An
		/// on/off event needs at least five tokens, each compared with 1. A slider event needs one
		/// token. Handlers run only when at least one is subscribed.
		/// </summary>
		private void EventReceived(int cmd, string parm)
		{
			InternalUnit.LogEvent(cmd, parm, this, "DaliLED", cmd.ToString());
			string[] lines = Tools.Split(parm, " ");
			switch (cmd) {
			case LED_VALUE_CHANGED_EVENT: {
				if (lines.Length > 1) {
					int ledModuleNumber = int.Parse(lines[0]);
					int newValue = int.Parse(lines[1]);
					if (LEDControlChanged != null)
						LEDControlChanged(this, ledModuleNumber, newValue);
				}
			} break;
			case LED_ON_OFF_CHANGED_EVENT: {

				if (lines.Length > 4) {
					bool[] hmmOnOff = new bool[5];
					for (int i = 0; i < lines.Length; i++) {
						if (lines[i] == "1")
							hmmOnOff[i] = true;
						else
							hmmOnOff[i] = false;
					}
					if (LEDChangedOnOff != null)
						LEDChangedOnOff(this, hmmOnOff);
				}
			} break;
			case LED_SLIDER_POSITION_CHANGED_EVENT: {
				if (lines.Length > 0) {
					// Also refreshes the cache that SliderLED returns.
					this._currentLEDSlider = GetLEDSliderEnum(lines[0]);
					if (LEDSliderChanged != null)
						LEDSliderChanged(this, this._currentLEDSlider);
				}
			} break;
			}
		}

		/* Implementation of interface methods LEDControlChanged and LEDChangedOnOff */
		public void SubscribeLEDControlChanged(LEDControlChanged handler) {
			// Each Subscribe call adds another delegate, and nothing in this class removes them.
			this.LEDControlChanged += handler;
		}

		public void SubscribeLEDChangeOnOff(LEDChangedOnOff handler) {
			this.LEDChangedOnOff += handler;
		}

		public void SubscribeLEDSliderChanged(LEDSliderChanged handler)
		{
			this.LEDSliderChanged += handler;
		}
	}
}
