/*
 * Wraps one native MicLink handle that sends text commands to microscope hardware, reads their
 * replies, and programs the handle's rotary decoders and buttons. Open creates the handle and
 * routes its callback to an EventReceiver built on a TransportServer. Close detaches that callback
 * before releasing the handle. Every synchronous query goes through SendReceiveRawInternal, which
 * strips the five-character command ID from the reply, maps error replies to
 * CommunicationException codes, and raises CommunicationError on link failures or timeouts.
 * ConfigureDecoders uses the Z drive ID, objective position and stand type to pick speed tables,
 * then programs the Z decoders and, when a stage is found, the X and Y decoders. The pioneer stand
 * answer is cached after its first query, and the stand name and ID list are cached after the
 * first reply that fills them.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Net.Sockets;

namespace VelmeTro.Embedded
{
	/// <summary>
	/// Implements iTransportPeer by handing itself to the TransportServer created in Open.
	/// </summary>
	public class Connection : IDisposable, iTransportPeer
	{

		//member variables
		private IntPtr _handle = IntPtr.Zero;
		private bool _disposed = false;

		/// <summary>
		/// SendReceiveRawInternal drops this many leading characters from a reply, and GetErrorCode
		/// only decodes IDs of exactly this length.
		/// </summary>
		private const int CMDLEN = 5; //length of commands and IDs

		/// <summary>
		/// Used by every SendReceive overload that takes no timeout argument.
		/// </summary>
		private int _timeout = 2000;  //timeout for Send/Receive in ms, standard value is 2 seconds

		private EventReceiver _eventReceiver;
		/// <summary>
		/// Kept in a field so the delegate stays referenced for as long as the native receiver may
		/// call it.
		/// </summary>
		private MicLink.Callback _callback;
		private TransportServer _transportServer;

		/// <summary>
		/// Numeric copy of the handle value, set in Open. Close does not reset it.
		/// </summary>
		private long _connectionID = 0;

		/// <summary>
		/// Filled by GetSpeedAndID and read by SetZDriveSpeed and SetXYStageSpeed, so GetSpeedAndID
		/// must run first, as ConfigureDecoders does.
		/// </summary>
		private int[] _speedZ;
		private int[] _speedXY;
		private int _speedFactorZ;
		private int _speedFactorXY;
		/// <summary>
		/// -1 means not set. The focus maximum is passed to decoder 3, and the X and Y maximums to
		/// decoders 0 and 1.
		/// </summary>
		private int _iMaxFocusSpeed = -1;
		private int _iMaxXSpeed = -1;
		private int _iMaxYSpeed = -1;
		/// <summary>
		/// A and B maximums are queried from the hardware in ConfigureDecodersLMDInspMode only
		/// while they are still negative.
		/// </summary>
		private int _iMaxASpeed = -1;
		private int _iMaxBSpeed = -1;
		// LMD Insp mode workaround -------
		private bool _LMDInspModeActive = false;
		// --------------------------------
		private bool _DemoMode = false;
		private string _Firmwareversion = "";
		private string _FirmwareVersionZ = "";
		/// <summary>
		/// Cache for GetPioneerStand: the first flag forces one query and the second holds its
		/// answer.
		/// </summary>
		private bool _checkPioneerStandFirstTime = true;
		private bool _cachePioneerStand = false;
		private string _StandName = "";
		/// <summary>
		/// Device IDs from the first successful 001 query, shared by both SendReceive001 overloads
		/// whatever ID they are given.
		/// </summary>
		private List<int> _idList = new List<int>();
		/// <summary>
		/// Each SendReceive wrapper passes this as the out target; it is set to null at the start
		/// of each call, and because every wrapper passes throwException true, failures are
		/// rethrown rather than stored here.
		/// </summary>
		private Exception _lastSendReceiveRawInternalException;

		#region Constructor

		/// <summary>
		/// Opens the native link at construction, so a new instance is usable without calling Open.
		/// </summary>
		internal Connection()
		{
			Open();
		}

		#endregion

		#region Open/Close

		/// <summary>
		/// Marks the object disposed; with b true it also closes the link. Dispose() is the only
		/// caller here.
		/// </summary>
		protected void Dispose(bool b)
		{
			_disposed = true;
			if (b)
				Close();
		}

		public void Dispose()
		{
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}

		private void CheckDisposed()
		{
			if (_disposed)
				throw new CommunicationException("Connection closed.", CommunicationExceptionCode.CommunicationError);
		}

		/// <summary>
		/// Passing 0 turns the decoders off; EnableDecoder passes -1 instead. The button pair below
		/// uses the same two values.
		/// </summary>
		public void DisableDecoder()
		{
			MicLink.EnableMicLinkDecoders(_handle, 0);
		}

		public void EnableDecoder()
		{
			MicLink.EnableMicLinkDecoders(_handle, -1);
		}

		public void DisableFunkenKeys()
		{
			MicLink.EnableMicLinkButtons(_handle, 0);
		}

		public void EnableFunkenKeys()
		{
			MicLink.EnableMicLinkButtons(_handle, -1);
		}

		public int GetDisplayBrightness()
		{
			return MicLink.GetMicLinkScreenBrightness(_handle);
		}


		public void SetDisplayBrightness(int iValue)
		{
			MicLink.SetMicLinkScreenBrightness(_handle, iValue);
		}


		/// <summary>
		/// The maximum brightness is read through the native display contrast query.
		/// </summary>
		public int GetDisplayMaxBrightness()
		{
			return MicLink.GetDisplayMaxContrast(_handle);
		}

		public void BacklightOn()
		{
			MicLink.BacklightOn(_handle);
		}

		public void BacklightOff()
		{
			MicLink.BacklightOff(_handle);
		}

		public bool GetPioneerStand()
		{
			bool result = true;
			if (_checkPioneerStandFirstTime)
			{
				// The flag is cleared before sending, so the query runs at most once per instance
				// even when it fails.
				_checkPioneerStandFirstTime = false;
				try
				{
					// Only whether 70020 answers within 500 ms matters; the reply value is
					// discarded.
					SendReceiveString("70020", 0, 500);

				}
				catch (CommunicationException)
				{
					// Any CommunicationException, a timeout included, counts as not a pioneer
					// stand, and that answer is cached as well.
					result = false;
				}
				LogFile.Instance.WriteLine("PioneerStand:" + result.ToString());
				_cachePioneerStand = result;
			}
			else
			{
				result = _cachePioneerStand;
			}
			return result;
		}

		// LMD Insp mode workaround -----------------------
		public void ConfigureDecodersLMDInspMode()
		{
			// ZielPos: Position A: EncoderFkt  ID=0191025 +2000
			//					    Endtaste    ID=0191021 *10
			//					    SpeedFkt    ID=0191036
			//					 Position B: EncoderFkt  ID=0192025 +2000
			//					    Endtaste    ID=0192021 *10
			//					    SpeedFkt    ID=0192036
			if (_iMaxASpeed < 0 || _iMaxBSpeed < 0)
			{
				// A failure is logged and leaves the failed value negative, which skips the
				// decoder configuration below.
				try
				{
					_iMaxASpeed = SendReceiveInt("91036");
					_iMaxBSpeed = SendReceiveInt("92036");
				}
				catch (Exception e)
				{
					LogFile.Instance.WriteLine(e, "catch Exception");
				}
			}
			if (_iMaxASpeed > 0 && _iMaxBSpeed > 0)
			{
				// Example: _iMaxASpeed 6000 gives a step of 6000 / 60 = 100 and a maximum of 6000
				// / 10 = 600 for decoder 0; decoder 1 is set the same way from the B value.
				MicLink.ConfigureMicLinkDecoder2(_handle, 0, "91025 %{VALUE}%", "91021", _iMaxASpeed / 60, _iMaxASpeed / 10);
				MicLink.ConfigureMicLinkDecoder2(_handle, 1, "92025 %{VALUE}%", "92021", _iMaxBSpeed / 60, _iMaxBSpeed / 10);
				// While this is set, ConfigureDecoders returns at once, so the decoder 0 and 1
				// settings made here are kept.
				_LMDInspModeActive = true;
			}
		}

		/// <summary>
		/// Only clears the flag. The decoders keep their LMD settings until ConfigureDecoders runs
		/// again.
		/// </summary>
		public void DisableLMDInspMode()
		{
			_LMDInspModeActive = false;
		}
		// LMD Insp mode workaround -----------------------


		public string GetMicroscopeInfoData()
		{
			StringBuilder infoString = new StringBuilder();
			string readString = string.Empty;
			// Each request asks for 64 characters starting at currentSegment, e.g. "70039 0 64",
			// then "70039 64 64", then "70039 128 64".
			byte segmentLength = 64;
			int currentSegment = 0;
			bool finish = false;
			do
			{
				try
				{
					// A failed request is logged and ends the loop after this pass, which then
					// works on whatever readString still holds.
					readString = SendReceiveRaw("70039 " + currentSegment + " " + segmentLength, 500);
				}
				catch (Exception e)
				{
					LogFile.Instance.WriteLine(e, "ignored Exception");
					finish = true;
				}
				// The payload follows the echoed " 64 " in the reply; a reply without it ends the
				// loop.
				int pos = readString.IndexOf(" " + segmentLength + " ");
				if (pos == -1)
				{
					break;
				}
				// pos + 4 skips the four characters of " 64 ".
				readString = readString.Remove(0, pos + 4);
				if (readString.Length < 1 && readString != "[")
					break;
				infoString.Append(readString);
				// "@!]" ends the data. The whole accumulated text is searched, so a marker split
				// across two segments is still found.
				if (infoString.ToString().IndexOf("@!]") >= 0)
				{
					finish = true;
				}
				currentSegment += segmentLength;
			}
			while (!finish);
			return infoString.ToString();
		}


		/// <summary>
		/// Programs decoder 2 (Z fine) and decoder 3 (Z coarse), then X and Y on decoders 0 and 1.
		/// </summary>
		internal void ConfigureDecoders(int hardwareIdZ)
		{
			// Does nothing while LMD inspection mode owns the decoders.
			if (!IsConnected() || _LMDInspModeActive)
				return;

			int hardwareIdNosepiece = GetSpeedAndID(hardwareIdZ);
			// Z drive IDs other than 31, 41 and 71 give 0 and leave the decoders unchanged.
			if (hardwareIdNosepiece == 0)
				return;

			int iPos = 0;
			try
			{
				// Position 0 stops the configuration. If reading the position throws, the
				// exception is logged and the code goes on with position 0.
				iPos = NativeNosepiece.GET_POS_OBJ(this, hardwareIdNosepiece);
				if (iPos == 0)
					return;
			}
			catch (Exception e)
			{
				LogFile.Instance.WriteLine(e, "catch Exception");
			}

			int stepSize;
			double fStep;
			double fStepZcoarse;
			// FSC stands use objective parameter 3 and table entry 6 for coarse speed; other
			// stands use parameter 9 and entry 5.
			if (InternalUnit.GetMicroscopeStandType(this) == StandType.FSC)
			{
				// GetStepSize returns -1 when the parameter is missing or not numeric, and only
				// this branch returns early on that.
				stepSize = GetStepSize(iPos, 3, hardwareIdNosepiece);//3=fine
				if (stepSize < 0)
					return;
				// Example for Z drive 31: step size 3 gives 11000 * 6 = 66000. Step sizes outside
				// 0 to 5 give -1.
				fStep = SetZDriveSpeed(stepSize);
				fStepZcoarse = _speedZ[6];
			}
			else
			{
				stepSize = GetStepSize(iPos, 9, hardwareIdNosepiece);//9=coarse
				fStep = SetZDriveSpeed(stepSize);
				fStepZcoarse = _speedZ[5];
			}

			string speedZF = string.Empty;
			// " 50" is appended to the increment command on pioneer stands or when the Z firmware
			// is V01.36 or later. An empty firmware string skips the version check.
			if (GetPioneerStand() || (_FirmwareVersionZ != string.Empty && UpdatableVersion.Compare(_FirmwareVersionZ, "V01.36") >= 0))
			{
				speedZF = " 50";
			}

			string strIDInc = InternalUnit.BuildMicroscopeCommand(hardwareIdZ, 25);
			string strIDDec = InternalUnit.BuildMicroscopeCommand(hardwareIdZ, 21);
			// The %{VALUE}% placeholder is left in the command text for the native decoder to
			// fill. Function 25 and 21 commands come from BuildMicroscopeCommand.
			MicLink.ConfigureMicLinkDecoder(_handle, 2, strIDInc + " %{VALUE}%" + speedZF, strIDDec, fStep);

			String strLogging = "Config Z-Fine-Speed: " + iPos + " - " + fStep;
			MicLink.LogMicLink(strLogging);
			// show default value before rotary sensor values are configured:
			MicLink.ConfigureMicLinkDecoder2(_handle, 3, strIDInc + " %{VALUE}%" + speedZF, strIDDec, fStepZcoarse, _iMaxFocusSpeed);
			strLogging = "Config Z-Coarse-Speed: " + iPos + " - " + fStepZcoarse;
			MicLink.LogMicLink(strLogging);

			// X and Y are configured with the same objective step size as Z.
			if (StageAvailbale())
			{
				ConfigureDecodersXY(stepSize, hardwareIdZ);
			}
		}

		/// <summary>
		/// Get Speed table and Hardware id of nose piece depending on hardware id of Z-Drive
		/// </summary>
		/// <param name="hardwareIdZ"></param>
		/// <returns>Hardware id of Nosepiece</returns>
		private int GetSpeedAndID(int hardwareIdZ)
		{
			int hardwareIdNosepiece;
			// Cases 31 and 41 set identical tables. Case 71 depends on the pioneer check: fixed
			// tables with factor 8, or tables read from the hardware with factor 1.
			switch (hardwareIdZ)
			{
				case 31://FOCUS_DRIVE_NORMAL=31
					hardwareIdNosepiece = 34;//NOSEPIECE_31=34
					_speedZ = new int[] { 100000, 45000, 28000, 11000, 5600, 3000, 1200000 };
					_speedXY = new int[] { 15000, 4000, 1070, 710, 320, 200 };
					_speedFactorZ = 6;
					_speedFactorXY = 18;
					break;
				case 41://Z_DRIVE_LARGE=41
					hardwareIdNosepiece = 44;//NOSEPIECE_41=44
					_speedZ = new int[] { 100000, 45000, 28000, 11000, 5600, 3000, 1200000 };
					_speedXY = new int[] { 15000, 4000, 1070, 710, 320, 200 };
					_speedFactorZ = 6;
					_speedFactorXY = 18;
					break;
				case 71://Z_DRIVE=71
					hardwareIdNosepiece = 76;
					if (!GetPioneerStand())
					{
						hardwareIdNosepiece = 76;//NOSEPIECE=76 
						_speedZ = new int[] { 350, 750, 1500, 4200, 20000, 810000, 0 };
						_speedXY = new int[] { 200, 320, 710, 1070, 4450, 0, 0 };
						_speedFactorZ = 8;
						_speedFactorXY = 8;
					}
					else
					{
						hardwareIdNosepiece = 76;//NOSEPIECE=76 
						// The tables come from the device here, so a factor of 1 uses the read
						// values as they are.
						_speedZ = GetZSpeed();
						_speedXY = GetXYSpeed();
						_speedFactorZ = 1;
						_speedFactorXY = 1;
					}
					break;
				default:
					hardwareIdNosepiece = 0;
					break;
			}
			return hardwareIdNosepiece;
		}

		/// <summary>
		/// Starts from defaults and replaces entries 0 to 4 with the second value of each "71063 i"
		/// reply; entries 5 and 6 always stay 200000 and 0. If a query fails, entries already read
		/// are kept and the rest keep their defaults.
		/// </summary>
		private int[] GetZSpeed()
		{
			int[] zSpeed = new int[] { 350, 750, 1500, 4200, 20000, 200000, 0 };
			if (ZDriveAvailbale())
			{
				try
				{
					for (int i = 0; i < 5; i++)
					{
						zSpeed[i] = SendReceiveInt("71063 " + i, 1);
					}
				}
				catch (Exception e)
				{
					LogFile.Instance.WriteLine(e, "catch Exception; GetZSpeed()");
				}
			}
			return zSpeed;
		}

		/// <summary>
		/// Copies reply values from index 1 onward into the six defaults. Example: a 7-value reply
		/// replaces all six, a 6-value reply only the first five, and a shorter reply leaves all
		/// defaults.
		/// </summary>
		private int[] GetXYSpeed()
		{
			int[] xySpeed = new int[] { 200, 320, 710, 1070, 4450, 0 };
			if (StageAvailbale())
			{
				try
				{
					int[] resultString = SendReceiveIntArray("72053 " + 15);
					if (resultString.Length >= xySpeed.Length)
					{
						for (int i = 0; i < xySpeed.Length && i + 1 < resultString.Length; i++)
						{
							xySpeed[i] = resultString[i + 1];
						}
					}
				}
				catch (Exception e)
				{
					LogFile.Instance.WriteLine(e, "catch Exception; GetXYSpeed()");
				}

			}
			return xySpeed;
		}

		/// <summary>
		/// Returns the third field of the objective parameter reply for this position and parameter
		/// index, or -1 when that field is absent, not numeric, or the query throws.
		/// </summary>
		private int GetStepSize(int pos, int paraIndex, int hardwareIdNosepiece)
		{
			int stepSize = -1;
			try
			{
				string[] speedZ = NativeNosepiece.GET_OBJPAR(this, pos, paraIndex, hardwareIdNosepiece);
				if (speedZ.Length > 2 && Tools.IsNumber(speedZ[2]))
				{
					stepSize = int.Parse(speedZ[2]);
				}
			}
			catch (Exception e)
			{
				LogFile.Instance.WriteLine(e, "catch Exception");
			}
			return stepSize;
		}

		/// <summary>
		/// Reads the ID list from the master (70), or from 20 on FSC stands, and reports a stage if
		/// 72, 73, 32 or 33 is present. SendReceive001 serves later calls from its cache whichever
		/// ID is passed, and its failures are not caught here.
		/// </summary>
		private bool StageAvailbale()
		{
			bool available = false;
			List<int> idList = new List<int>();
			StandType standType = InternalUnit.GetMicroscopeStandType(this);
			if (standType != StandType.FSC)
			{
				SendReceive001(70, idList);
			}
			else
			{
				SendReceive001(20, idList);
			}
			if (idList.IndexOf(72) >= 0 || idList.IndexOf(73) >= 0 || idList.IndexOf(32) >= 0 || idList.IndexOf(33) >= 0)
			{
				available = true;
			}
			return available;
		}

		/// <summary>
		/// Same lookup as StageAvailbale; 71 or 31 in the list means a Z drive is present.
		/// </summary>
		private bool ZDriveAvailbale()
		{
			bool available = false;
			List<int> idList = new List<int>();
			StandType standType = InternalUnit.GetMicroscopeStandType(this);
			if (standType != StandType.FSC)
			{
				SendReceive001(70, idList);
			}
			else
			{
				SendReceive001(20, idList);
			}
			if (idList.IndexOf(71) >= 0 || idList.IndexOf(31) >= 0)
			{
				available = true;
			}
			return available;
		}

		/// <summary>
		/// Multiplies the table entry for the step size by _speedZ's factor. Only step sizes 0 to 5
		/// give a value; anything else gives -1.
		/// </summary>
		private double SetZDriveSpeed(int iStepSize)
		{
			double result = -1;
			if (iStepSize >= _speedZ.Length)
			{
				return result;
			}
			switch (iStepSize)
			{
				case 0:
					result = _speedZ[0] * _speedFactorZ;
					break;
				case 1:
					result = _speedZ[1] * _speedFactorZ;
					break;
				case 2:
					result = _speedZ[2] * _speedFactorZ;
					break;
				case 3:
					result = _speedZ[3] * _speedFactorZ;
					break;
				case 4:
					result = _speedZ[4] * _speedFactorZ;
					break;
				case 5:
					result = _speedZ[5] * _speedFactorZ;
					break;
				default:
					result = -1;
					break;
			}
			return result;
		}

		/// <summary>
		/// Same scheme as SetZDriveSpeed, using _speedXY and _speedFactorXY. Example for Z drive 71
		/// on a non-pioneer stand: step 3 gives 1070 * 8 = 8560, and a zero table entry gives 0.
		/// </summary>
		private double SetXYStageSpeed(int iStepSize)
		{
			double result = -1;
			if (iStepSize >= _speedZ.Length)
			{
				return result;
			}
			switch (iStepSize)
			{
				case 0:
					result = _speedXY[0] * _speedFactorXY;
					break;
				case 1:
					result = _speedXY[1] * _speedFactorXY;
					break;
				case 2:
					result = _speedXY[2] * _speedFactorXY;
					break;
				case 3:
					result = _speedXY[3] * _speedFactorXY;
					break;
				case 4:
					result = _speedXY[4] * _speedFactorXY;
					break;
				case 5:
					result = _speedXY[5] * _speedFactorXY;
					break;
				default:
					result = -1;
					break;
			}
			return result;
		}

		/// <summary>
		/// Picks the X and Y IDs from the Z drive ID (31 gives 32/33, 41 gives 42/43, any other
		/// 72/73), computes two speeds, and programs decoders 0 and 1 with one of them, chosen by
		/// the step mode read into left.
		/// </summary>
		private void ConfigureDecodersXY(int stepSize, int hardwareId)
		{
			int left = 0;
			int hardwareIdXInc;
			int hardwareIdYInc;
			int sides = 0;
			bool addition = false;
			switch (hardwareId)
			{
				case 31://FOCUS_DRIVE_NORMAL=31
					hardwareIdXInc = 32;//X_AXIS_31=32
					hardwareIdYInc = 33;//Y_AXIS_31=33
					break;
				case 41://Z_DRIVE_LARGE=41
					hardwareIdXInc = 42;//X_AXIS_41=42
					hardwareIdYInc = 43;//Y_AXIS_41=43
					addition = true;
					break;
				case 71://Z_DRIVE=71
					hardwareIdXInc = 72;//X_AXIS=72
					hardwareIdYInc = 73;//Y_AXIS=73
					break;
				default:
					hardwareIdXInc = 72;//X_AXIS=72
					hardwareIdYInc = 73;//Y_AXIS=73
					break;
			}
			StandType standType = InternalUnit.GetMicroscopeStandType(this);
			double fStepXY;
			double fStepXT;
			if (standType != StandType.FSC)
			{
				// The step mode comes from the X drive, and the stage type is read only on
				// non-pioneer stands. Communication failures leave left and sides at 0.
				try
				{
					left = NativeXDrive.GET_XY_STEP_MODE(this);
					if (!GetPioneerStand())
					{
						sides = NativeXDrive.Get_STAGE_TYPE(this);
					}
				}
				catch (CommunicationException e)
				{
					e.Ignore();
				}
				fStepXY = SetXYStageSpeed(stepSize);
				// The alternative speed uses fixed step size 4 here, and 0 on FSC stands.
				fStepXT = SetXYStageSpeed(4);
				if (sides == 1)
				{
					// Example: 8560 * 11.5 = 98440.
					fStepXY = fStepXY * 11.5;
					fStepXT = fStepXT * 11.5;
				}
			}
			else
			{
				try
				{
					// FSC stands read the step mode with 30028.
					left = SendReceiveInt("30028");
				}
				catch (CommunicationException e)
				{
					e.Ignore();
				}
				fStepXY = SetXYStageSpeed(stepSize);
				fStepXT = SetXYStageSpeed(0);
				if (addition)
				{
					// On FSC stands, Z drive 41 reverses both directions by negating the speeds.
					fStepXT = fStepXT * -1;
					fStepXY = fStepXY * -1;
				}
			}

			string strXAxisInc = InternalUnit.BuildMicroscopeCommand(hardwareIdXInc, 25);
			string strXAxisDec = InternalUnit.BuildMicroscopeCommand(hardwareIdXInc, 21);
			string strYAxisInc = InternalUnit.BuildMicroscopeCommand(hardwareIdYInc, 25);
			string strYAxisDec = InternalUnit.BuildMicroscopeCommand(hardwareIdYInc, 21);
			String speedZF = "";
			if (GetPioneerStand() || (_FirmwareVersionZ != string.Empty && UpdatableVersion.Compare(_FirmwareVersionZ, "V01.36") >= 0))
			{
				speedZF = " 50";
			}
			// left 0 uses the objective-based speed and 1 the fixed one; any other value leaves
			// decoders 0 and 1 as they were.
			if (left == 0)
			{
				MicLink.ConfigureMicLinkDecoder2(_handle, 0, strXAxisInc + " %{VALUE}%" + speedZF, strXAxisDec, fStepXY, _iMaxXSpeed);
				MicLink.ConfigureMicLinkDecoder2(_handle, 1, strYAxisInc + " %{VALUE}%" + speedZF, strYAxisDec, fStepXY, _iMaxYSpeed);
			}
			if (left == 1)
			{
				MicLink.ConfigureMicLinkDecoder2(_handle, 0, strXAxisInc + " %{VALUE}%" + speedZF, strXAxisDec, fStepXT, _iMaxXSpeed);
				MicLink.ConfigureMicLinkDecoder2(_handle, 1, strYAxisInc + " %{VALUE}%" + speedZF, strYAxisDec, fStepXT, _iMaxYSpeed);
			}
		}

		internal int NumButtons()
		{
			return MicLink.NumMicLinkButtons(_handle);
		}

		internal void ConfigureButton(int index, string strPressedCommand, string strReleasedCommand)
		{
			MicLink.ConfigureMicLinkButton(_handle, index, strPressedCommand, strReleasedCommand);
		}

		/// <summary>
		/// Both strings come from one native call; this returns the pressed half and
		/// GetButtonConfigReleased returns the other.
		/// </summary>
		internal string GetButtonConfigPressed(int index)
		{
			StringBuilder pressed = new StringBuilder(256);//shoud be no numberstring
			StringBuilder released = new StringBuilder(256);
			MicLink.GetMicLinkButtonConfig(_handle, index, pressed, pressed.Capacity + 1, released, released.Capacity + 1);
			return pressed.ToString();
		}

		internal string GetButtonConfigReleased(int index)
		{
			StringBuilder pressed = new StringBuilder(256);//shoud be no numberstring
			StringBuilder released = new StringBuilder(256);
			MicLink.GetMicLinkButtonConfig(_handle, index, pressed, pressed.Capacity + 1, released, released.Capacity + 1);
			return released.ToString();
		}

		/// <summary>
		/// The same native data call serves the external key, name and description, chosen by the
		/// ButtonConfigDataSel value.
		/// </summary>
		internal string GetButtonConfigExternalKey(int index)
		{
			StringBuilder externalKey = new StringBuilder(256);//should be no numberstring
			MicLink.GetMicLinkButtonConfigData(_handle, MicLink.ButtonConfigDataSel.EXTERNAL_KEY, index, externalKey, externalKey.Capacity + 1);
			return externalKey.ToString();
		}

		internal void ConfigureButtonExternalKey(int index, string key)
		{
			MicLink.ConfigureMicLinkButtonData(_handle, MicLink.ButtonConfigDataSel.EXTERNAL_KEY, index, key);
		}

		internal string GetButtonConfigName(int index)
		{
			StringBuilder name = new StringBuilder(256);//should be no numberstring
			MicLink.GetMicLinkButtonConfigData(_handle, MicLink.ButtonConfigDataSel.NAME, index, name, name.Capacity + 1);
			return name.ToString();
		}

		internal void ConfigureButtonName(int index, string key)
		{
			MicLink.ConfigureMicLinkButtonData(_handle, MicLink.ButtonConfigDataSel.NAME, index, key);
		}

		internal string GetButtonConfigDescription(int index)
		{
			StringBuilder description = new StringBuilder(256);//should be no numberstring
			MicLink.GetMicLinkButtonConfigData(_handle, MicLink.ButtonConfigDataSel.DESCRIPTION, index, description, description.Capacity + 1);
			return description.ToString();
		}

		internal void ConfigureButtonDescription(int index, string key)
		{
			MicLink.ConfigureMicLinkButtonData(_handle, MicLink.ButtonConfigDataSel.DESCRIPTION, index, key);
		}

		/// <summary>
		/// Calls the native button flush. The Configure methods here do not call it themselves.
		/// </summary>
		internal void FlushButtonConfig()
		{
			MicLink.FlushMicLinkButtonConfig(_handle);
		}

		/// <summary>
		/// Stores the limit minus a tenth, using integer division: 1000 gives 1000 - 100 = 900.
		/// </summary>
		internal void SetMaxFocusSpeed(int iMaxSpeed)
		{
			_iMaxFocusSpeed = iMaxSpeed - iMaxSpeed / 10;
		}

		/// <summary>
		/// Stores the limit minus a ninth: 900 gives 900 - 100 = 800. SetMaxYSpeed does the same
		/// for Y.
		/// </summary>
		internal void SetMaxXSpeed(int iMaxSpeed)
		{
			_iMaxXSpeed = iMaxSpeed - iMaxSpeed / 9;
		}

		internal void SetMaxYSpeed(int iMaxSpeed)
		{
			_iMaxYSpeed = iMaxSpeed - iMaxSpeed / 9;
		}

		/// <summary>
		/// Only IDs 91 and 92 are accepted; others are ignored. Setting positive values first
		/// spares ConfigureDecodersLMDInspMode its hardware query.
		/// </summary>
		public void SetMaxLMDFaengerSpeed(int id, int iMaxSpeed)
		{
			if (id == 91)
				_iMaxASpeed = iMaxSpeed;
			if (id == 92)
				_iMaxBSpeed = iMaxSpeed;
		}

		/// <summary>
		/// Requires an open handle and a positive native connection state.
		/// </summary>
		internal bool IsConnected()
		{
			if (!IsOpen())
				return false;
			int con = MicLink.IsMicLinkConnected(_handle);
			return (con > 0);
		}

		public bool IsOpen()
		{
			return _handle != IntPtr.Zero;
		}

		/// <summary>
		/// Does nothing when already open. The receiver chain and callback are built before the
		/// handle, so the callback exists when it is attached.
		/// </summary>
		public void Open()
		{
			if (!IsOpen())
			{
				_transportServer = new TransportServer(this);
				_eventReceiver = new EventReceiver(_transportServer);

				_callback = new MicLink.Callback(_eventReceiver.OnEvent);

				_handle = MicLink.OpenMicLink("*");
				_connectionID = _handle.ToInt64();

				MicLink.AttachMicLinkReceiver(_handle, _callback);
			}
		}

		/// <summary>
		/// Detaches the callback before closing the handle, then zeroes the handle so IsOpen turns
		/// false and Open can run again.
		/// </summary>
		public void Close()
		{
			if (IsOpen())
			{
				if (_transportServer != null)
				{
					_eventReceiver.Dispose();
					_eventReceiver = null;
				}

				if (_transportServer != null)
				{
					_transportServer.Dispose();
					_transportServer = null;
				}

				MicLink.AttachMicLinkReceiver(_handle, null);
				MicLink.CloseMicLink(_handle);
				_handle = IntPtr.Zero;
			}
		}

		internal EventReceiver EventReceiver
		{
			get { return _eventReceiver; }
		}

		#endregion

		public long ConnectionID
		{
			get
			{
				return _connectionID;
			}
		}

		public bool DemoMode
		{
			get { return _DemoMode; }
			set { _DemoMode = value; }
		}

		public int MasterId
		{
			get
			{
				return MicLink.GetMicLinkMasterId(_handle);
			}
			set
			{
				MicLink.SetMicLinkMasterId(_handle, value);
				MicLink.SetMicLinkMasterId(_handle, value);
			}
		}

		public string FirmwareVersionMaster
		{
			get { return _Firmwareversion; }
			set { _Firmwareversion = value; }
		}

		public string FirmwareVersionZ
		{
			get { return _FirmwareVersionZ; }
			set { _FirmwareVersionZ = value; }
		}

		private int Timeout
		{
			get
			{
				return _timeout;
			}
			set
			{
				_timeout = value;
			}
		}

		/// <summary>
		/// Sends without waiting for a reply. Unlike the SendReceive methods, it raises no
		/// CommunicationError event.
		/// </summary>
		public void SendAsync(string cmdline)
		{
			if (!IsConnected())
				throw new CommunicationException("Not connected.", CommunicationExceptionCode.CommunicationError);

			MicLink.SendMicLink(_handle, cmdline);
			LogCmdOut(cmdline + " Async");
		}

		public bool IsI2CAvailable()
		{
			return (MicLink.IsI2CAvailable(_handle) > 0);
		}

		/// <summary>
		/// Example: the reply "71025 1200\r" with err 1 gives "1200". err 2 and any code other than
		/// 1 or -1 throw with a code taken from the reply's first token; -1 is a timeout.
		/// </summary>
		private string SendReceiveRawInternal(string cmdline, int timeoutMillis, bool throwException, out Exception exception)
		{
			exception = null;
			string result = "";
			try
			{
				// This exception is caught by the outer handler like any other, so when throwing
				// it also raises CommunicationError.
				if (!IsConnected())
				{
					throw new CommunicationException("Not connected.", CommunicationExceptionCode.CommunicationError);
				}
				// The buffer has 4097 characters of capacity, and 4096 is passed as its length.
				StringBuilder buf = new StringBuilder(4096 + 1);
				LogCmdOut(cmdline);
				int err;
				try
				{
					// Any exception from the native call, index errors included, is rewrapped as a
					// CommunicationError.
					err = MicLink.SendReceiveMicLink(_handle, cmdline, buf, buf.Capacity - 1, timeoutMillis);
				}
				catch (IndexOutOfRangeException ioore)
				{
					LogFile.Instance.WriteLine(ioore, "catch IndexOutOfRangeException");
					throw new CommunicationException(ioore.Message, CommunicationExceptionCode.CommunicationError);
				}
				catch (Exception e)
				{
					throw new CommunicationException(e.Message, CommunicationExceptionCode.CommunicationError);
				}
				// Trailing carriage returns and spaces are trimmed before splitting, so the reply
				// ID is the first token.
				string resStr = buf.ToString().TrimEnd('\r', ' ');
				string[] resultSplit = Tools.Split(resStr, " ");
				string resCmdID = "";
				if (resultSplit.Length > 0)
				{
					resCmdID = resultSplit[0];
				}
				if (err == 1)
				{
					LogCmdIn(buf.ToString());

					// A reply holding only the ID gives an empty result.
					if (resStr.Length > CMDLEN)
					{ 
						result = resStr.Substring(CMDLEN).Trim();
					}
					else
					{
						result = "";
					}
				}
				else if (err == 2)
				{
					LogCmdIn(cmdline + " ERROR " + err);

					throw new CommunicationException(" received: " + resStr + " on " + cmdline,
						GetErrorCode(resCmdID));
				}
				else if (err == -1)
				{
					LogCmdIn(cmdline + " ERROR " + err + " (Timeout)");
					throw new CommunicationException("TIMEOUT on " + cmdline + " within " + timeoutMillis + " millis", CommunicationExceptionCode.Timeout);
				}
				else
				{
					LogCmdIn(cmdline + " ERROR " + err);
					throw new CommunicationException(" received: " + resStr + " on " + cmdline,
						GetErrorCode(resCmdID));
				}
			}
			catch (Exception e)
			{
				// Only link errors and timeouts notify listeners; parameter, sequence and other
				// device errors are rethrown without an event.
				if (throwException)
				{
					if (e is CommunicationException)
					{
						CommunicationExceptionCode code = ((CommunicationException)e).Code;
						if (code == CommunicationExceptionCode.CommunicationError ||
							code == CommunicationExceptionCode.Timeout)
						{

							OnCommunicationError(((CommunicationException)e).Code);
						}
					}
					throw;
				}
				else
				{
					// With throwException false, the exception is handed back through the out
					// parameter and the result is empty.
					exception = e;
				}
			}
			return result;
		}

		/// <summary>
		/// Handler exceptions are swallowed so that the original exception is the one rethrown.
		/// </summary>
		private void OnCommunicationError(CommunicationExceptionCode code)
		{
			try
			{
				if (CommunicationError != null)
				{
					CommunicationError(code);
				}
			}
			catch (Exception) { }
		}

		public event CommunicationErrorEventHandler CommunicationError;

		private static void LogCmdIn(string cmdline)
		{
		}

		private static void LogCmdOut(string cmdline)
		{
		}

		#region Low level communication

		/// <summary>
		/// Returns the ID, then "#", then a device name, e.g. 71 gives "71#Z_DRIVE". IDs not
		/// listed, including every ID below 40, give "#UNKNOWN_DEVICE".
		/// </summary>
		public static string GetNameFromID(int id)
		{
			string result = id.ToString();
			switch (id)
			{
				case 40:
					result += "#TEST";
					break;
				case 42:
					result += "#WF_SCANNER";
					break;
				case 43:
					result += "#WF_LASERBOX";
					break;
				case 44:
					result += "#SEQUENCER_2";
					break;
				case 45:
					result += "#T_HOUSE";
					break;
				case 46:
					result += "#FRAP";
					break;
				case 47:
					result += "#MOT_CORR";
					break;
				case 48:
					result += "#AFC_MODUL";
					break;
				case 49:
					result += "#LED_MODUL";
					break;
				case 50:
					result += "#MIC_MANAGER";
					break;
				case 51:
					result += "#USB_PULT_PORT";
					break;
				case 53:
					result += "#XYZ_CONTROL";
					break;
				case 54:
					result += "#FAST_FILTER_WHEEL";
					break;
				case 55:
					result += "#MIRROR_HOUSE";
					break;
				case 56:
					result += "#MA4_MIRROR";
					break;
				case 57:
					result += "#TEMP_MANAGER";
					break;
				case 58:
					result += "#TL_ARM";
					break;
				case 59:
					result += "#SIDE_PORT";
					break;
				case 60:
					result += "#BOTTOM_PORT";
					break;
				case 61:
					result += "#FILTER_1";
					break;
				case 62:
					result += "#FILTER_2";
					break;
				case 63:
					result += "#TL_SHUTTER";
					break;
				case 64:
					result += "#IL_CC";
					break;
				case 65:
					result += "#PC_PORT/USB_0";
					break;
				case 66:
					result += "#PC2_PORT/USB_1";
					break;
				case 67:
					result += "#USB1_POR/USB_2T";
					break;
				case 68:
					result += "#USB2_PORT/USB_3";
					break;
				case 69:
					result += "#USB_XYZ_PORT/RS232_0";
					break;
				case 70:
					result += "#MASTER";
					break;
				case 71:
					result += "#Z_DRIVE";
					break;
				case 72:
					result += "#X_AXES";
					break;
				case 73:
					result += "#Y_AXES";
					break;
				case 74:
					result += "#MIKRO_KEY";
					break;
				case 75:
					result += "#MIKRO_LCD";
					break;
				case 76:
					result += "#NOSEPIECE";
					break;
				case 77:
					result += "#LAMP";
					break;
				case 78:
					result += "#FLUO";
					break;
				case 79:
					result += "#MAG_CHANGER";
					break;
				case 80:
					result += "#PRISM";
					break;
				case 81:
					result += "#MOV_KONDENS";
					break;
				case 82:
					result += "#KONDENS_TURRET";
					break;
				case 83:
					result += "#TL_FD";
					break;
				case 84:
					result += "#TL_AP";
					break;
				case 85:
					result += "#IC_PRISM";
					break;
				case 86:
					result += "#HAND_WHEEL";
					break;
				case 87:
					result += "#LMD_PRISM";
					break;
				case 88:
					result += "#LMD_AP";
					break;
				case 89:
					result += "#LMD_OFFSET";
					break;
				case 90:
					result += "#LMD_ATTN";
					break;
				case 91:
					result += "#X_COLLECT";
					break;
				case 92:
					result += "#Y_COLLECT";
					break;
				case 93:
					result += "#MDM";
					break;
				case 94:
					result += "#IL_FD";
					break;
				case 95:
					result += "#IL_AP";
					break;
				case 96:
					result += "#TL_ZOOM";
					break;
				case 97:
					result += "#TL_CC";
					break;
				case 98:
					result += "#TL_POLARISATOR";
					break;
				case 99:
					result += "#TIRF";
					break;
				default:
					result += "#UNKNOWN_DEVICE";
					break;
			}
			return result;
		}

		/// <summary>
		/// Decodes the third character of a five-character reply ID. Example: "71998" has '9'
		/// there, so its last three characters "998" give IDError, while "71100" gives
		/// ParameterError. Any other length gives Unknown.
		/// </summary>
		private static CommunicationExceptionCode GetErrorCode(string cmd)
		{
			CommunicationExceptionCode code;

			// check length
			if (cmd.Length == CMDLEN)
			{
				char errorType = cmd[2];
				switch (errorType)
				{
					case '0':
						// no error
						code = (CommunicationExceptionCode)(-1);
						break;
					case '1':
						code = CommunicationExceptionCode.ParameterError;
						break;
					case '2':
						code = CommunicationExceptionCode.SequenceError;
						break;
					case '3':
						code = CommunicationExceptionCode.FlowError;
						break;
					case '9':
						// decode special
						string sub = cmd.Substring(2);
						// sub always has three characters, because cmd has exactly five.
						switch (sub)
						{

							case "997":
								code = CommunicationExceptionCode.FUI_ERR;
								break;

							case "998":
								code = CommunicationExceptionCode.IDError;
								break;

							case "999":
								code = CommunicationExceptionCode.CommunicationError;
								break;

							default:
								code = CommunicationExceptionCode.UnknownError;
								break;

						}
						break;
					default:
						code = CommunicationExceptionCode.Unknown;
						break;
				}
			}
			else
			{
				code = CommunicationExceptionCode.Unknown;
			}

			return code;
		}

		/// <summary>
		/// Returns the reply text after the ID, without splitting it.
		/// </summary>
		public string SendReceiveRaw(string cmdline, int timeoutMillis)
		{
			return SendReceiveRawInternal(cmdline, timeoutMillis, true, out _lastSendReceiveRawInternalException);
		}

		/// <summary>
		/// Splits the reply on spaces. The overloads without a timeout use _timeout instead.
		/// </summary>
		public string[] SendReceive(string cmdline, int timeoutMillis)
		{
			string resultString = SendReceiveRawInternal(cmdline, timeoutMillis, true, out _lastSendReceiveRawInternalException);
			return Tools.Split(resultString, " ");
		}

		public string[] SendReceive(string cmdline)
		{
			string resultString = SendReceiveRawInternal(cmdline, _timeout, true, out _lastSendReceiveRawInternalException);
			return Tools.Split(resultString, " ");
		}

		public int[] SendReceiveIntArray(string cmdline, int timeoutMillis)
		{
			string resultString = SendReceiveRawInternal(cmdline, timeoutMillis, true, out _lastSendReceiveRawInternalException);
			return Tools.SplitInt(resultString, " ", false, 0);
		}

		public int[] SendReceiveIntArray(string cmdline)
		{
			string resultString = SendReceiveRawInternal(cmdline, _timeout, true, out _lastSendReceiveRawInternalException);
			return Tools.SplitInt(resultString, " ", false, 0);
		}

		/// <summary>
		/// index picks one space-separated field; an out-of-range index gives null rather than
		/// throwing.
		/// </summary>
		public string SendReceiveString(string cmdline, int index, int timeoutMillis)
		{
			string resultString = SendReceiveRawInternal(cmdline, timeoutMillis, true, out _lastSendReceiveRawInternalException);
			string[] results = Tools.Split(resultString, " ");
			return IndexedString(results, index);
		}

		public string SendReceiveString(string cmdline, int index)
		{
			string resultString = SendReceiveRawInternal(cmdline, _timeout, true, out _lastSendReceiveRawInternalException);
			string[] results = Tools.Split(resultString, " ");
			return IndexedString(results, index);
		}

		public string SendReceiveString(string cmdline)
		{
			string resultString = SendReceiveRawInternal(cmdline, _timeout, true, out _lastSendReceiveRawInternalException);
			string[] results = Tools.Split(resultString, " ");
			return IndexedString(results, 0);
		}

		/// <summary>
		/// Unlike the string version, an absent or non-numeric field throws ParameterError.
		/// </summary>
		public int SendReceiveInt(string cmdline, int index, int timeoutMillis)
		{
			string resultString = SendReceiveRawInternal(cmdline, timeoutMillis, true, out _lastSendReceiveRawInternalException);
			string[] results = Tools.Split(resultString, " ");
			return IndexedInteger(results, index);
		}

		public int SendReceiveInt(string cmdline, int index)
		{
			string resultString = SendReceiveRawInternal(cmdline, _timeout, true, out _lastSendReceiveRawInternalException);
			string[] results = Tools.Split(resultString, " ");
			return IndexedInteger(results, index);
		}

		public int SendReceiveInt(string cmdline)
		{
			string resultString = SendReceiveRawInternal(cmdline, _timeout, true, out _lastSendReceiveRawInternalException);
			string[] results = Tools.Split(resultString, " ");
			return IndexedInteger(results, 0);
		}

		/// <summary>
		/// Sends "&lt;id&gt;001" only while the stand name or cached list is empty; afterwards the
		/// cached list is copied into idList and id is ignored. A null idList on the first call
		/// leaves the cache empty, so the next call queries again.
		/// </summary>
		public string SendReceive001(int id, List<int> idList)
		{
			if (_StandName == "" || _idList == null || _idList.Count == 0)
			{
				string resultString = SendReceiveRawInternal(id + "001", _timeout, true, out _lastSendReceiveRawInternalException);
				string[] results = Tools.Split(resultString, " ");
				_StandName = FillIdList(idList, results);

				if (idList != null)
				{
					_idList.AddRange(idList);
				}
			}
			else if (idList != null)
			{
				idList.Clear();
				idList.AddRange(_idList);
			}
			return _StandName;
		}

		/// <summary>
		/// Same as the overload above, with an explicit timeout for the first query.
		/// </summary>
		public string SendReceive001(int id, List<int> idList, int timeoutMillis)
		{
			if (_StandName == "" || _idList == null || _idList.Count == 0)
			{
				string resultString = SendReceiveRawInternal(id + "001", timeoutMillis, true, out _lastSendReceiveRawInternalException);
				string[] results = Tools.Split(resultString, " ");
				_StandName = FillIdList(idList, results);

				if (idList != null)
				{
					_idList.AddRange(idList);
				}
			}
			else if (idList != null)
			{
				idList.Clear();
				idList.AddRange(_idList);
			}
			return _StandName;
		}

		private static string IndexedString(string[] results, int index)
		{
			if (results != null && index >= 0 && index < results.Length)
			{
				return results[index];
			}
			return null;
		}

		/// <summary>
		/// A null field, an index outside the array and a null array all end in the "does not
		/// exist" exception.
		/// </summary>
		private static int IndexedInteger(string[] results, int index)
		{
			if (results != null && index >= 0 && index < results.Length)
			{
				string value = results[index];
				if (value != null)
				{
					if (Tools.IsNumber(value))
					{
						return int.Parse(value);
					}
					else
					{
						throw new CommunicationException("Parameter is not a number. Value=\"" + value + "\"", CommunicationExceptionCode.ParameterError);
					}
				}
			}
			throw new CommunicationException(index + " does not exist.", CommunicationExceptionCode.ParameterError);
		}

		/// <summary>
		/// The first token is the stand name, and if it is itself a number it is also kept as an
		/// ID. Non-numeric tokens are skipped. Example: "STAND 71 72 76" gives stand "STAND" and
		/// IDs 71, 72, 76.
		/// </summary>
		private static string FillIdList(List<int> idList, string[] results)
		{
			string stand = "";
			if (results != null && results.Length > 0)
			{
				stand = results[0];
				int index = 1;
				if (Tools.IsNumber(results[0]))
				{
					index = 0;
				}
				if (idList != null)
				{
					idList.Clear();
					for (int i = index; i < results.Length; ++i)
					{
						if (Tools.IsNumber(results[i]))
						{
							idList.Add(int.Parse(results[i]));
						}
					}
				}
			}
			return stand;
		}

		#endregion
	}
}
