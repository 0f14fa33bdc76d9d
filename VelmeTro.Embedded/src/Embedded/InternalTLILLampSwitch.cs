/*
 * Represents the TL/IL lamp switch as a control with range 0 to 2 whose Current value is the keys
 * position. Each read of CurrentLamp or CurrentKeys queries the hardware afresh: Pioneer stands
 * report it as the lamp type of hardware id 77, and other stands report it as a token list from
 * GET_IL_TL_LAMP. Change notifications do not come from this class but from the shared
 * InternalLampSwitchEventProvider, to which Subscribe attaches handlers for keys changes.
 */
namespace VelmeTro.Embedded
{
    internal class InternalTLILLampSwitch: InternalUnit, TLILLampSwitch
    {
        private const int LampHardwareId = 77;

        private readonly int _minval;
        private readonly int _maxval;
        /// <summary>
        /// Starts at 0 and keeps the last parsed value, so a reply with too few tokens returns the
        /// previous reading, or 0 before any reading.
        /// </summary>
        private int _currentLamp = 0;
        private int _currentKeys = 0;
        private readonly InternalLampSwitchEventProvider _lampswitchEventProvider;

        #region HardwareModel.TLILLampSwitch implementation
        internal InternalTLILLampSwitch(Connection connection, InternalLampSwitchEventProvider lampswitchEventProvider)
            : base(connection)
        {
            name = "ILTLLampSwitch";
            InternalType.Exposed = HardwareModel.TypeId.TL_IL_LAMP_SWITCH;
            motorization = detectMotorization(name);
            control = this;
            _minval = 0;
            _maxval = 2;
            _lampswitchEventProvider = lampswitchEventProvider;

            // Enables stand events at construction so the provider's IL/TL switch events can
            // arrive.
            NativeLamp.SET_EVENTS(connection,
                                  GetMicroscopeStandType(connection),
                                  true,
                                  true,
                                  true,
                                  true,
                                  true,
                                  true,
                                  true,
                                  true,
                                  true);
        }

        public int Min
        {
            get
            {
                return _minval;
            }
        }

        public int Max
        {
            get
            {
                return _maxval;
            }
        }


        /// <summary>
        /// Current is an alias for the keys position, so generic control consumers see the keys
        /// rather than the lamp selection.
        /// </summary>
        public int Current
        {
            get
            {
                return CurrentKeys;
            }
            set
            {
                CurrentKeys = value;
            }
        }

        public int CurrentLamp
        {
            get
            {
                // On Pioneer the switch state is the lamp type reported for hardware id 77,
                // converted to int; the position value from that call is not used.
                if(NativeMicroscope.Pioneer)
                {
                    HardwareModel.LampType actualLampType;
                    NativeLamp.GET_POS_LAMP(connection, LampHardwareId, out actualLampType);
                    _currentLamp = (int)actualLampType;
                }
                else
                {
                    // Non-Pioneer stands return lamp then keys as tokens; this getter uses the
                    // first.
                    string[] token = NativeLamp.GET_IL_TL_LAMP(connection);
                    if(token.Length >= 1)
                    {
                        _currentLamp = int.Parse(token[0]);
                    }
                }
                return _currentLamp;
            }
        }

        public int CurrentKeys
        {
            get
            {
                if(NativeMicroscope.Pioneer)
                {
                    HardwareModel.LampType actualLampType;
                    // Same query as CurrentLamp on Pioneer, so both properties return the same
                    // number there.
                    NativeLamp.GET_POS_LAMP(connection, LampHardwareId, out actualLampType);
                    _currentKeys = (int)actualLampType;
                }
                else
                {
                    string[] token = NativeLamp.GET_IL_TL_LAMP(connection);
                    // Needs at least two tokens; the second token is the keys position.
                    if(token.Length >= 2)
                    {
                        _currentKeys = int.Parse(token[1]);
                    }
                }
                return _currentKeys;
            }
            set
            {
            }
        }

        public IdBasedList<MetricsConverter, HardwareModel.Metrics> Converters
        {
            get
            {
                return null;
            }
        }

        public FixList<Property> ControlProperties
        {
            get
            {
                return null;
            }
        }
        #endregion

        /// <summary>
        /// Attaches the handler only to keys changes, matching Current; with no provider,
        /// subscribing has no effect.
        /// </summary>
        public void Subscribe(HardwareModel.ControlChanged handler)
        {
            if(_lampswitchEventProvider != null)
            {
                _lampswitchEventProvider.AttachEventHandler(handler, HardwareModel.LampSwitchMode.LAMPKEYS);
            }
        }
    }
}
