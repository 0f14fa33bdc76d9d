/*
 * Drives an LED autofocus unit over a Connection, building every command from the hardware id. The
 * constructor reads the device name, mirror limits and firmware, sends a fixed configuration
 * command and registers EventReceived for six event codes. Most getters query the device on first
 * use and cache the reply in fields that start at a sentinel (Int32.MinValue, float.MinValue,
 * Undef or -1). EventReceived overwrites those same caches from device events and then raises
 * private events, whose handlers are added through the Subscribe methods. Most device calls log a
 * CommunicationException and return a fallback value instead of throwing.
 */
using System;
using System.Runtime.CompilerServices;
using System.ComponentModel.Design;
using System.Globalization;

using static VelmeTro.Embedded.HardwareModel;

namespace VelmeTro.Embedded {
	/// <summary>
	/// LED-Autodese
	/// </summary>
	internal class InternalLEDAutofocus: InternalUnit, LEDAutofocus {
		/// <summary>
		/// Passed to every BuildMicroscopeCommand call, so every command and event registration of
		/// this instance is tied to it.
		/// </summary>
		private int _hardwareId;
		private int _minval;
		private int _maxval;
		/// <summary>
		/// Read once in the constructor from commands 33 and 34 and exposed by MinMirrorPos and
		/// MaxMirrorPos; Min and Max do not use them.
		/// </summary>
		private int _minvalMirror;
		private int _maxvalMirror;
		string _sFirmwareVersion;

		/// <summary>
		/// Int32.MinValue and float.MinValue mean "not read yet": the getters query the device only
		/// while a field holds its sentinel. If the device itself replied with the sentinel value,
		/// the getter would query again on every call.
		/// </summary>
		private int _currentAFMode		  = Int32.MinValue;
		private int _currentMirrorAF	  = Int32.MinValue;
		private float _currentPSDSollPos   = float.MinValue;
		private int _GlobalControl		  = Int32.MinValue;
		private float _maxZoneRange	     = float.MinValue;
		private float _minZoneRange	     = float.MinValue;
		/// <summary>
		/// Both stay Undef until the status is read or a status event arrives; the LEDAFStatus
		/// getter keeps querying while either one is still Undef.
		/// </summary>
		private LEDAFStatus _currentStatusLED1 = HardwareModel.LEDAFStatus.Undef;
		private LEDAFStatus _currentStatusLED2 = HardwareModel.LEDAFStatus.Undef;
        /// <summary>
        /// Holds seven slots, one per objective position, at index position minus one. A value of
        /// -1 means not read yet, and GetObjectiveZoneRange fills the min and max slots together.
        /// </summary>
        private float[] _maxObjectiveZoneRange = { -1F, -1F, -1F, -1F, -1F, -1F, -1F };
        private float[] _minObjectiveZoneRange = { -1F, -1F, -1F, -1F, -1F, -1F, -1F };

		internal InternalLEDAutofocus(Connection connection, int hardwareID) : base(connection) {
            try {
                _hardwareId = hardwareID;
                // The constructor runs device commands in order. If any of them throws
                // CommunicationException, it is logged and passed on to the caller, so no
                // partly initialised object is returned.
                name = connection.SendReceiveString(BuildMicroscopeCommand(_hardwareId, 1), 0, 10000);
                // The motorization is derived from the name string the device just returned, so it
                // depends on the first command succeeding.
                motorization = detectMotorization(name);
                control = this;
                InternalType.Exposed = HardwareModel.TypeId.EXACT_ZFOCUS;

                // Min and Max report these fixed values rather than the mirror range read below.
                _minval = 0;
                _maxval = 1;
                _minvalMirror = connection.SendReceiveInt(BuildMicroscopeCommand(_hardwareId, 33));
                _maxvalMirror = connection.SendReceiveInt(BuildMicroscopeCommand(_hardwareId, 34));

			    // The firmware version is taken from the second element of the reply; a reply with
			    // fewer than two elements gives "?".
			    string[] stmp = this.connection.SendReceive(BuildMicroscopeCommand(_hardwareId, 2));
			    if (stmp.Length>= 2){
				    _sFirmwareVersion = stmp[1];
			    } else {
				    _sFirmwareVersion = "?";
			    }
			    
			    // Sent once during construction with a fixed argument list; the reply is not
			    // checked.
			    String str2 = BuildMicroscopeCommand(_hardwareId, 3) + " 1 0 0 1 1 0 1 0 1";
			    connection.SendReceiveString (str2);

			    // The six codes come from the command numbers 21, 32, 39, 23, 70 and 63, the same
			    // numbers the matching getters send. Events for them therefore refresh the same
			    // caches that those getters fill.
			    this.connection.EventReceiver.Dispatcher.Add( Convert.ToInt32(BuildMicroscopeCommand(_hardwareId, 21)), new EventDispatcher.Delegate(EventReceived) );
			    this.connection.EventReceiver.Dispatcher.Add( Convert.ToInt32(BuildMicroscopeCommand(_hardwareId, 32)), new EventDispatcher.Delegate(EventReceived) );
			    this.connection.EventReceiver.Dispatcher.Add( Convert.ToInt32(BuildMicroscopeCommand(_hardwareId,39)), new EventDispatcher.Delegate(EventReceived) );
			    this.connection.EventReceiver.Dispatcher.Add( Convert.ToInt32(BuildMicroscopeCommand(_hardwareId,23)), new EventDispatcher.Delegate(EventReceived) );
			    this.connection.EventReceiver.Dispatcher.Add( Convert.ToInt32(BuildMicroscopeCommand(_hardwareId,70)), new EventDispatcher.Delegate(EventReceived) );
			    this.connection.EventReceiver.Dispatcher.Add( Convert.ToInt32(BuildMicroscopeCommand(_hardwareId,63)), new EventDispatcher.Delegate(EventReceived) );
            } catch (CommunicationException e) {
                // Although the message says "ignored", the exception is rethrown after logging.
                LogFile.Instance.WriteLine(e, "ignored CommunicationException");
                throw;
            }
		}
		
		/// <summary>
		/// Gets the zone count for objective pos (command 57), then reads each zone's minimum
		/// (argument 5) and maximum (argument 6) with command 59 and keeps the overall extremes.
		/// Example: zones (200,800) and (100,600) give 100 and 800, stored as 0.1 and 0.8. pos must
		/// be 1 to 7. If the count is 0 or less, both slots become 0, which also clears the -1
		/// marker. If a call fails, nothing is stored and the next request tries again.
		/// </summary>
		private void GetObjectiveZoneRange(int pos) {
			int nZones          = 0;
			int nZoneMin        = 0;
			int nZoneMax        = 0;
			int nMaxZoneRange   = 0;
			int nMinZoneRange   = 0;

		    try {
			    nZones = connection.SendReceiveInt(BuildMicroscopeCommand(_hardwareId, 57) + " " + pos + " 2", 2, 15000);
			    if (nZones > 0) {
				    for (int i=1; i<=nZones; i++) {
					    nZoneMin = connection.SendReceiveInt(BuildMicroscopeCommand(_hardwareId, 59) + " " + pos + " " + i + " 5", 3);
					    nZoneMax = connection.SendReceiveInt(BuildMicroscopeCommand(_hardwareId, 59) + " " + pos + " " + i + " 6", 3);
					    // The first zone seeds the running extremes. Without it the starting 0
					    // would win: zones (200,800) would report a minimum of 0 instead of 200.
					    if (i==1) {
						    nMaxZoneRange = nZoneMax;
						    nMinZoneRange = nZoneMin;
					    }
					    if (nZoneMax > nMaxZoneRange) nMaxZoneRange = nZoneMax;
					    if (nZoneMin < nMinZoneRange) nMinZoneRange = nZoneMin;
				    }
			    }
			    // The integer replies are divided as floats, so 750 is stored as 0.75.
			    _maxObjectiveZoneRange[pos-1] = (float)nMaxZoneRange/1000;
			    _minObjectiveZoneRange[pos-1] = (float)nMinZoneRange/1000;
		    } catch (CommunicationException e) {
		        LogFile.Instance.WriteLine(e, "ignored CommunicationException");
		    }
		}

		/// <summary>
		/// Sends command 43 with the hold flag and the value. The value is formatted with en-us so
		/// the decimal separator is a period whatever the current culture. Returns true only for a
		/// reply of 1, and a communication failure also returns false.
		/// </summary>
		public bool PosPSDValue(float nPSDValue, int bHold) {
		    try {
		        int nRet = connection.SendReceiveInt(BuildMicroscopeCommand(_hardwareId, 43) + " " + bHold + " " + nPSDValue.ToString(new System.Globalization.CultureInfo("en-us")), 0, 10000);
		        return (nRet == 1);
            } catch (CommunicationException e) {
                LogFile.Instance.WriteLine(e, "ignored CommunicationException");
                return false;
            }
		}
		
		/// <summary>
		/// Returns its input unchanged; every parsed PSD offset and global zone range passes
		/// through it.
		/// </summary>
		private float ConvertZoneRange(float value) {
			return value;
		}

		/// <summary>
		/// Same command as PosPSDValue, but sent without waiting for a reply, so the caller gets no
		/// result.
		/// </summary>
		public void PosPSDValueAsync(float nPSDValue, int bHold) {
		    try {
                connection.SendAsync(BuildMicroscopeCommand(_hardwareId, 43) + " " + bHold + " " + nPSDValue.ToString(new System.Globalization.CultureInfo("en-us")));
            } catch (CommunicationException e) {
                LogFile.Instance.WriteLine(e, "ignored CommunicationException");
            }
		}

		/// <summary>
		/// Sends command 42 with 1 when bPosRange is true and 0 otherwise, waiting up to 10000 for
		/// the reply, which is not used.
		/// </summary>
		public void SetACTPSDValueAndHold(bool bPosRange){
		    try {
			    int iTmp = 0;
			    if (bPosRange) {
				    iTmp = 1;
			    }
                connection.SendReceive(BuildMicroscopeCommand(_hardwareId, 42) + " " + iTmp, 10000);
            } catch (CommunicationException e) {
                LogFile.Instance.WriteLine(e, "ignored CommunicationException");
            }
		}

		/// <summary>
		/// Runs command 44 with the longest timeout in this class, 20000. Returns the device reply,
		/// or an empty string if communication fails.
		/// </summary>
		public string CalibrateObjektive() {
		    try {
                return connection.SendReceiveString(BuildMicroscopeCommand(_hardwareId, 44), 2, 20000);
            } catch (CommunicationException e) {
                LogFile.Instance.WriteLine(e, "ignored CommunicationException");
                return "";
            }
		}

		/// <summary>
		/// Not cached: reads with command 46 and writes with command 45. Any reply other than 1
		/// reads as false, the same as a communication failure.
		/// </summary>
		public bool AFSearchMode {
			get {
			    try {
				    int nTmp = connection.SendReceiveInt(BuildMicroscopeCommand(_hardwareId, 46));
				    if (nTmp == 1) {
					    return true;
				    } else {
					    return false;
				    }
                } catch (CommunicationException e) {
                    LogFile.Instance.WriteLine(e, "ignored CommunicationException");
                    return false;
                }
			}
			set {
                try {
                    int iTmp = 0;
                    if (value) {
                        iTmp = 1;
                    }
                    connection.SendReceive(BuildMicroscopeCommand(_hardwareId, 45) + " " + iTmp);
                } catch (CommunicationException e) {
                    LogFile.Instance.WriteLine(e, "ignored CommunicationException");
                }
			}
		}

		public void BreakSearch() {
		    try {
                connection.SendReceive(BuildMicroscopeCommand(_hardwareId, 48));
            } catch (CommunicationException e) {
                LogFile.Instance.WriteLine(e, "ignored CommunicationException");
            }
		}
		
		/// <summary>
		/// Cached in _currentPSDSollPos. A null or empty reply leaves the float.MinValue sentinel
		/// in place; that sentinel is returned and the next call queries again. Every exception is
		/// caught, including parse errors, and the current cache value is returned.
		/// </summary>
		public float GetActPSDOffset {
			get {
			    try {
				    if (_currentPSDSollPos == float.MinValue) {
					    string sTmp = connection.SendReceiveString(BuildMicroscopeCommand(_hardwareId, 23));
					    if (sTmp != null && sTmp.Length > 0) {
						    _currentPSDSollPos = ConvertZoneRange(float.Parse(sTmp, new System.Globalization.CultureInfo("en-us")));
					    }
					    return _currentPSDSollPos;
				    } else {
					    return _currentPSDSollPos;
				    }
			    } catch (Exception e) {
			        LogFile.Instance.WriteLine(e, "ignored Exception");
			        return _currentPSDSollPos;
			    }
			}
		}

		/// <summary>
		/// Does not reset the cache read by GetActPSDOffset; that value changes only when the PSD
		/// event is handled.
		/// </summary>
		public void SetActPSDOffset() {
		    try {
                connection.SendReceive(BuildMicroscopeCommand(_hardwareId,22));
            } catch (CommunicationException e) {
                LogFile.Instance.WriteLine(e, "ignored CommunicationException");
            }
		}


		#region LEDAutofocus Members

		/// <summary>
		/// Both members return null, so callers must handle a missing converter list and property
		/// list.
		/// </summary>
		public IdBasedList<MetricsConverter, Metrics> Converters { get { return null; } }

		public FixList<Property> ControlProperties { get { return null; } }

		/// <summary>
		/// Current autofocus mode.
		/// </summary>
		public int Current {
			// Reads command 21 once and caches the result. A failure returns 0 without caching it,
			// so the next call tries again.
			get {
			    try {
				    if (_currentAFMode == Int32.MinValue) {
					    _currentAFMode = connection.SendReceiveInt(BuildMicroscopeCommand(_hardwareId,21));
					    return _currentAFMode;
				    } else {
					    return _currentAFMode;
				    }
			    } catch (CommunicationException e) {
                    LogFile.Instance.WriteLine(e, "ignored CommunicationException");
			        return 0;
                }
			}
			// Sends command 20 without updating _currentAFMode; the cache follows the new mode
			// only when the mode event arrives.
			set{
			    try {
				    connection.SendReceive(BuildMicroscopeCommand(_hardwareId,20) + " " + value);
			    } catch (CommunicationException e) {
                    LogFile.Instance.WriteLine(e, "ignored CommunicationException");
			    }
			}
		}
		/// <summary>
		/// Current autoreflected mirror position.
		/// </summary>
		public int PosAbsMirror {
			// Cached the same way as Current, using command 32; a failure returns 0 and is not
			// cached.
			get {
			    try {
				    if (_currentMirrorAF == Int32.MinValue) {
					    _currentMirrorAF = connection.SendReceiveInt(BuildMicroscopeCommand(_hardwareId,32));
					    return _currentMirrorAF;
				    } else {
					    return _currentMirrorAF;
				    }
			    } catch (CommunicationException e) {
                    LogFile.Instance.WriteLine(e, "ignored CommunicationException");
			        return 0;
                }
			}
			// Sends command 31 with a 5000 timeout. As with Current, the cache changes only
			// through the mirror event.
			set {
			    try {
   				    connection.SendReceive(BuildMicroscopeCommand(_hardwareId,31) + " " + value, 5000);
			    } catch (CommunicationException e) {
                    LogFile.Instance.WriteLine(e, "ignored CommunicationException");
                }
			}
		}
		
		/// <summary>
		/// Accepts positions 1 through the array length (7); any other position returns 0. Example:
		/// position 3 reads index 2. A slot still at -1 triggers GetObjectiveZoneRange, which fills
		/// both the max and min slots for that position.
		/// </summary>
		public float MaxObjectiveZoneRange(int nObjectivePos) {
			if (nObjectivePos<=(int)_maxObjectiveZoneRange.Length && nObjectivePos > 0) {
				if (_maxObjectiveZoneRange[nObjectivePos-1]== -1) {
					GetObjectiveZoneRange(nObjectivePos);
					return _maxObjectiveZoneRange[nObjectivePos-1];
				} else {
					return _maxObjectiveZoneRange[nObjectivePos-1];
				}
			}
			return 0;
		}
		
		/// <summary>
		/// Because GetObjectiveZoneRange fills both arrays, calling this after
		/// MaxObjectiveZoneRange for the same position uses the cached value without a new query.
		/// </summary>
		public float MinObjectiveZoneRange(int nObjectivePos) {
			if (nObjectivePos<=(int)_minObjectiveZoneRange.Length  && nObjectivePos > 0) {
				if (_minObjectiveZoneRange[nObjectivePos-1]== -1) {
					GetObjectiveZoneRange(nObjectivePos);
					return _minObjectiveZoneRange[nObjectivePos-1];
				} else {
					return _minObjectiveZoneRange[nObjectivePos-1];
				}
			}
			return 0;
		}
		
		
		/// <summary>
		/// Sends the same zone-count query as GetObjectiveZoneRange but does not cache it; a
		/// failure returns 1.
		/// </summary>
		public int MaxZoneNumber(int nObjectivePos) {
		    try {
    			return connection.SendReceiveInt(BuildMicroscopeCommand(_hardwareId,57) + " " + nObjectivePos + " " + 2, 2,15000);
    		} catch (CommunicationException e) {
                LogFile.Instance.WriteLine(e, "ignored CommunicationException");
    			return 1;
    		}
		}
		
		/// <summary>
		/// Maximum value of autoreflected mirror position.
		/// </summary>
		public int Max {
			get {
				return _maxval;
			}
		}
		/// <summary>
		/// Minimum value of autoreflected mirror position.
		/// </summary>
		public int Min {
			get {
				return _minval;
			}
		}
		/// <summary>
		/// Maximum mirror position (controler absolut value).
		/// </summary>
		public int MaxMirrorPos {
			get{
				return _maxvalMirror;
			}
		}
		/// <summary>
		/// Minimum mirror position (controler absolut value).
		/// </summary>
		public int MinMirrorPos {
			get{
				return _minvalMirror;
			}
		}
		/// <summary>
		/// Uncached read of command 41; returns -1 on a communication failure.
		/// </summary>
		public int GetAFConfigurationMode {
			get {
			    try {
    				return connection.SendReceiveInt(BuildMicroscopeCommand(_hardwareId,41), 1);
    			} catch (CommunicationException e) {
                    LogFile.Instance.WriteLine(e, "ignored CommunicationException");
    				return -1;
    			}
			}
		}

		/// <summary>
		/// Returns a new two-element array on each call: element 0 is LED 1 and element 1 is LED 2.
		/// LED 2 is converted first because converting LED 1 code 3 depends on the current LED 2
		/// value. If the reply has fewer than two parts, both elements stay Undef and the next call
		/// queries again.
		/// </summary>
		public LEDAFStatus[] LEDAFStatus {
			get {
			    try {
				    LEDAFStatus[] LEDAFstatus = new LEDAFStatus[2];
    				LEDAFstatus[0] = HardwareModel.LEDAFStatus.Undef;
    				LEDAFstatus[1] = HardwareModel.LEDAFStatus.Undef;
    				
    				if (_currentStatusLED2 == HardwareModel.LEDAFStatus.Undef || _currentStatusLED1 == HardwareModel.LEDAFStatus.Undef) {
					    string[] sTmp = connection.SendReceive(BuildMicroscopeCommand(_hardwareId, 39));
					    if (sTmp != null && sTmp.Length > 1) {
						    _currentStatusLED2 = ConvertIntToLEDStatus(int.Parse(sTmp[1]),2);
						    _currentStatusLED1 = ConvertIntToLEDStatus(int.Parse(sTmp[0]),1);
						    LEDAFstatus[0]=_currentStatusLED1;
						    LEDAFstatus[1]=_currentStatusLED2;
					    }
					    return LEDAFstatus;
				    } else {
					    LEDAFstatus[0]=_currentStatusLED1;
					    LEDAFstatus[1]=_currentStatusLED2;
					    return LEDAFstatus;
				    }
                } catch (CommunicationException e) {
                    LogFile.Instance.WriteLine(e, "ignored CommunicationException");
                    return new LEDAFStatus[2];
                }
			}
		}
		
		/// <summary>
		/// Caches command 63 on first read; a failure returns 1 without caching it.
		/// </summary>
		public int GlobalControl {
			get {
			    try {
				    if (_GlobalControl == Int32.MinValue) {
				       _GlobalControl = connection.SendReceiveInt(BuildMicroscopeCommand(_hardwareId,63));
				    }	
			    } catch (CommunicationException e) {
                    LogFile.Instance.WriteLine(e, "ignored CommunicationException");
			        return 1;
                }
				return _GlobalControl;
			}
		}

		/// <summary>
		/// Shares command 70 with MinZoneRange, which passes 0 where this passes 1. Any exception
		/// returns 0 without caching, so the next read retries.
		/// </summary>
		public float MaxZoneRange{
			get {
				if (_maxZoneRange==float.MinValue) {
				    try {
                        string sRet = connection.SendReceiveString(BuildMicroscopeCommand(_hardwareId,70),1);
				        _maxZoneRange = ConvertZoneRange(float.Parse(sRet, new System.Globalization.CultureInfo("en-us")));
				    } catch (Exception e) {
                        LogFile.Instance.WriteLine(e, "ignored Exception");
				        return 0;
				    }
                }
				return _maxZoneRange;
			}
		}
		
		/// <summary>
		/// The sentinel check sits outside the try, so once a value is cached the device is not
		/// queried again.
		/// </summary>
		public float MinZoneRange{
			get {
				if (_minZoneRange==float.MinValue) {
					try {
				        string sRet = connection.SendReceiveString(BuildMicroscopeCommand(_hardwareId,70),0);
				        _minZoneRange = ConvertZoneRange(float.Parse(sRet, new System.Globalization.CultureInfo("en-us")));
					} catch (Exception e) {
                        LogFile.Instance.WriteLine(e, "ignored Exception");
					    return 0;
					}
                }
				return _minZoneRange;
			}
		}
		
		public string FirmwareVersion{
			get {
				return _sFirmwareVersion;
			}
		}

		#endregion


		#region Eventhandler

		/// <summary>
		/// For LED 1, codes 0 to 2 map to Inactive, OutOfRange and Active; for the other LED, codes
		/// 0 to 3 map to NoOffset, NoFocus, Focus and Calibrate. Any other code gives Undef.
		/// Example: reply "3 3" makes LED 2 Calibrate and then LED 1 Calibrate; reply "3 0" gives
		/// NoOffset and ZRangeNotSupported.
		/// </summary>
		private LEDAFStatus ConvertIntToLEDStatus(int status, int LED) {
			LEDAFStatus returnValue = HardwareModel.LEDAFStatus.Undef;
			if (LED == 1) {
				switch (status) {
					case 0 : returnValue = HardwareModel.LEDAFStatus.Inactive; break;
					case 1 : returnValue = HardwareModel.LEDAFStatus.OutOfRange; break;
					case 2 : returnValue = HardwareModel.LEDAFStatus.Active; break;
					case 3 : 
							// This reads the cached LED 2 status, so the caller must update
							// _currentStatusLED2 before converting LED 1.
							if (_currentStatusLED2 == HardwareModel.LEDAFStatus.Calibrate) {
								returnValue = HardwareModel.LEDAFStatus.Calibrate;
							} else {
								returnValue = HardwareModel.LEDAFStatus.ZRangeNotSupported;
							}
							break;
				}
			} else {
				switch (status) {
					case 0 : returnValue = HardwareModel.LEDAFStatus.NoOffset; break;
					case 1 : returnValue = HardwareModel.LEDAFStatus.NoFocus; break;
					case 2 : returnValue = HardwareModel.LEDAFStatus.Focus; break;
					case 3 : returnValue = HardwareModel.LEDAFStatus.Calibrate; break;
				}
			}
			return returnValue; 
		}		
		
		/// <summary>
		/// Private, so handlers can be attached only through the Subscribe methods below.
		/// </summary>
		private event HardwareModel.ControlChanged LEDAFMirrorChanged;
		private event HardwareModel.ControlChanged LEDAFModeChanged;
		private event HardwareModel.LEDAFStatusChanged LEDAFControlChanged;
		private event HardwareModel.ControlChangedFloat LEDAFPSDValueChanged;
		private event HardwareModel.ControlChangedFloatArray LEDAFZoneRangeChanged;
		private event HardwareModel.ControlChanged LEDAFGlobalChanged;

		/// <summary>
		/// Logs each event, splits the parameters on spaces and updates the cache matching the
		/// code. A parse failure is logged and the event is still raised with the previous cached
		/// value. Codes not listed are ignored.
		/// </summary>
		private void EventReceived( int cmd, string parm) {
		    LogFile.LogEvent(cmd, parm, this, "LEDAutofocus", cmd.ToString());
			string[] resParams = Tools.Split(parm, " ");
			switch (cmd) {
			    case 48021: //CC_LEDAUTOFOCUS_MODE
			        if (resParams.Length>0) {
						    try {
							    _currentAFMode = int.Parse(resParams[0]);
						    } catch (Exception e) {
                                LogFile.Instance.WriteLine(e, "ignored Exception Event 48021 " + resParams[0]);           
						    }
						    if (LEDAFModeChanged!=null) {
							    LEDAFModeChanged(this, _currentAFMode);
						    }								
					    }
					    break;
			    case 48032: //CC_LEDAUTOFOCUS
					    if (resParams.Length>0) {
						    try {
							    _currentMirrorAF = int.Parse(resParams[0]);
						    } catch (Exception e) {
                                LogFile.Instance.WriteLine(e, "ignored Exception Event 48032 " + resParams[0]);                        
						    }
						    if (LEDAFMirrorChanged!=null) {
							    LEDAFMirrorChanged(this, _currentMirrorAF);
						    }
					    }
					    break;
			    case 48023: //CC_LEDAUTOFOCUS_PSDVALUE
					    if (resParams.Length>0) {
						    try {
							    _currentPSDSollPos = ConvertZoneRange(float.Parse(resParams[0], new System.Globalization.CultureInfo("en-us")));
						    } catch (Exception e) {
                                LogFile.Instance.WriteLine(e, "ignored Exception Event 48023 " + resParams[0]);                        
						    }
						    if (LEDAFPSDValueChanged!=null) {
							    LEDAFPSDValueChanged(this, _currentPSDSollPos);
						    }
					    }
					    break;
			    // LED 2 is parsed before LED 1 because of the Calibrate dependency in
			    // ConvertIntToLEDStatus. If LED 1 fails to parse, LED 2 is still updated.
			    case 48039: //CC_LEDAUTOFOCUS_STATUS
					    if (resParams.Length>1) {
						    try {
							    _currentStatusLED2 = ConvertIntToLEDStatus(int.Parse(resParams[1]),2);
							    _currentStatusLED1 = ConvertIntToLEDStatus(int.Parse(resParams[0]),1);
						    } catch (Exception e) {
                                LogFile.Instance.WriteLine(e, "ignored Exception Event 48039 " + resParams[0] + resParams[1]);
						    }
					    }
					    // Raised even when fewer than two parameters arrived, in which case both
					    // cached statuses are passed on unchanged.
					    if (LEDAFControlChanged!=null) {
						    LEDAFControlChanged(this,_currentStatusLED1, _currentStatusLED2);
					    }
					    break;
			    // The first parameter is the minimum and the second the maximum. If the maximum
			    // parses but the minimum fails, the array mixes the new maximum with the old
			    // minimum.
			    case 48070: //CC_LEDAUTOFOCUS_GLOBAL_ZRANGE
					    if (resParams.Length>1) {
						    try {
							    _maxZoneRange = ConvertZoneRange(float.Parse(resParams[1], new System.Globalization.CultureInfo("en-us")));
							    _minZoneRange = ConvertZoneRange(float.Parse(resParams[0], new System.Globalization.CultureInfo("en-us")));
						    } catch (Exception e) {
                                LogFile.Instance.WriteLine(e, "ignored Exception Event 48070 " + resParams[0] + resParams[1]);
						    }
						    // A new array is built for each event, ordered minimum then maximum,
						    // so handlers can keep it.
						    float[] ZoneRangeArray = new float[2];
						    ZoneRangeArray[0] = _minZoneRange;
						    ZoneRangeArray[1] = _maxZoneRange;
						    if (LEDAFZoneRangeChanged!=null) {
							    LEDAFZoneRangeChanged(this, ZoneRangeArray);
						    }
					    }
					    break;
			    case 48063: //CC_LEDAUTOFOCUS_GLOBAL
					    if (resParams.Length>0) {
						    try {
							    _GlobalControl = int.Parse(resParams[0]);
                            } catch (Exception e) {
                                LogFile.Instance.WriteLine(e, "ignored Exception Event 48063 " + resParams[0]);
                            }
						    if (LEDAFGlobalChanged!=null) {
							    LEDAFGlobalChanged(this, _GlobalControl);
						    }
					    }
					    break;
			}
		}


        /// <summary>
        /// Each Subscribe method adds a handler to its event; this class offers no matching method
        /// to remove one.
        /// </summary>
        public void SubscribeLEDAFMirrorChanged(HardwareModel.ControlChanged handler) { LEDAFMirrorChanged += handler; }

		public void SubscribeLEDAFModeChanged(HardwareModel.ControlChanged handler) {
			LEDAFModeChanged += handler;
		}

		public void SubscribeLEDAFControlChanged(HardwareModel.LEDAFStatusChanged handler) {
			LEDAFControlChanged += handler;
		}

		public void SubscribeLEDAFPSDValueChanged(HardwareModel.ControlChangedFloat handler) {
			LEDAFPSDValueChanged += handler;
		}

		public void SubscribeLEDAFZoneRangeChanged(HardwareModel.ControlChangedFloatArray handler) {
			LEDAFZoneRangeChanged += handler;
		}

        public void SubscribeLEDAFGlobalChanged(HardwareModel.ControlChanged handler) { LEDAFGlobalChanged += handler; }
#endregion
	}
}
