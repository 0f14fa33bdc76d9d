/*
 * Wraps one lamp unit on the microscope connection, reading its intensity range once at
 * construction and its current intensity, step mode, oblique mode and status lazily. Each cached
 * field uses int.MinValue as the "not read yet" marker: a getter queries the hardware only while
 * the marker is still there, and EventReceived overwrites the cache whenever the device pushes an
 * event. Setters send commands without touching the cache, so a new value appears only once the
 * matching event arrives. The constructor picks event registration by stand type and, on non-FSC
 * stands, adds a TL/IL lamp switch child that shares the caller's event provider.
 */
using System.Diagnostics.CodeAnalysis;
using System;

namespace VelmeTro.Embedded
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    internal class InternalLamp: InternalUnit, Lamp
    {
        private const int RightLampHardwareId = 45;
        private const int LeftLampPositionEvent = 35021;
        private const int RightLampPositionEvent = 45021;
        private const int LeftLampStatusEvent = 35004;
        private const int RightLampStatusEvent = 45004;
        private const int ObliqueModeEvent = 77043;

        private readonly int _minval;
        private readonly int _maxval;
        private int _current = int.MinValue;
        private int _currentDurabillity = int.MinValue;
        /// <summary>
        /// Casting int.MinValue into the enum gives a sentinel outside the defined step modes, so
        /// the StepMode getter can tell "never read" from a real mode.
        /// </summary>
        private HardwareModel.StepMode _currentStepMode = (HardwareModel.StepMode)int.MinValue;
        private int _currentObliqueMode = int.MinValue;
        protected int hardwareId;
        /// <summary>
        /// Used to filter position reports: a report tagged with a different lamp type is ignored
        /// by both the Current getter and the POS_LAMP event.
        /// </summary>
        private HardwareModel.LampType _LampType = HardwareModel.LampType.Undef;

        internal InternalLamp(Connection connection, int hardwareId, InternalLampSwitchEventProvider lampswitchEventProvider, HardwareModel.LampType lampType)
            : base(connection)
        {
            // Only the first entry returned for this hardware id is used as the unit name, and
            // that name also drives motorization detection below.
            name = NativeLamp.GET_MODUL_TYPE(connection, hardwareId)[0];

            // determination of InternalType
            if(hardwareId != RightLampHardwareId)
            {
                // The checks are independent, so a lamp type matching none of the three leaves
                // Exposed unset; TypeId.LAMP is still added below in every case.
                if(lampType == HardwareModel.LampType.ILT_Lamp)
                    InternalType.Exposed = HardwareModel.TypeId.LAMP;
                if(lampType == HardwareModel.LampType.IL_Lamp)
                    InternalType.Exposed = HardwareModel.TypeId.IL_LAMP;
                if(lampType == HardwareModel.LampType.UV_Lamp)
                    InternalType.Exposed = HardwareModel.TypeId.UV_LAMP;
            }
            else
            {
                InternalType.Exposed = HardwareModel.TypeId.LAMPRight;
            }
            InternalType.Add(HardwareModel.TypeId.LAMP);
            _LampType = lampType;

            motorization = detectMotorization(name);
            control = this;

            this.hardwareId = hardwareId;

            // The range is read once here and never refreshed, so Min and Max keep the
            // constructor's values for the object's lifetime.
            _minval = NativeLamp.GET_MIN_POS_LAMP(connection, hardwareId);
            _maxval = NativeLamp.GET_MAX_POS_LAMP(connection, hardwareId);

            var stand = GetMicroscopeStandType(connection);
            // Non-FSC stands enable events through SET_EVENTS and listen on fixed codes; FSC
            // stands build per-hardware commands instead.
            if(stand != StandType.FSC)
            {
                NativeLamp.SET_EVENTS(connection,
                    stand,
                    true,
                    true,
                    true,
                    true,
                    true,
                    true,
                    true,
                    true,
                    true);

                // All three codes go to the same EventReceived, which tells them apart by the
                // command number.
                this.connection.EventReceiver.Dispatcher.Add((int)NativeLamp.EventCode.POS_LAMP, EventReceived);
                this.connection.EventReceiver.Dispatcher.Add((int)NativeLamp.CC.GET_STATUS, EventReceived);
                this.connection.EventReceiver.Dispatcher.Add(ObliqueModeEvent, EventReceived);

                // Provider erzeugen
                Unit lampSwitch = new InternalTLILLampSwitch(connection, lampswitchEventProvider);
                // The switch unit is created only on this branch, so on FSC stands this lamp has
                // no child units.
                childUnits.Items.Add(lampSwitch);
            }
            else
            {
                // activate event of SetLamp
                connection.SendReceive(BuildMicroscopeCommand(hardwareId, (int)NativeLamp.CC.SET_EVENTS - NativeLamp.CommandBase) + " 1 0 1");
                
                // add callback function for received event
                this.connection.EventReceiver.Dispatcher.Add(int.Parse(BuildMicroscopeCommand(hardwareId, (int)NativeLamp.CC.GET_POS_LAMP - NativeLamp.CommandBase)), EventReceived);
                // The event code is the command string parsed as an integer, so
                // BuildMicroscopeCommand must give purely numeric text here or int.Parse throws.
                this.connection.EventReceiver.Dispatcher.Add(int.Parse(BuildMicroscopeCommand(hardwareId, (int)NativeLamp.CC.GET_STATUS - NativeLamp.CommandBase)), EventReceived);
            }

        }
        #region HardwareModel.Lamp implementation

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

        public int Current
        {
            get
            {
                // If the hardware reports a different lamp type, the cache stays at int.MinValue:
                // this call returns int.MinValue and the next read queries again. Undef is
                // accepted as matching any lamp.
                if(_current == int.MinValue)
                {
                    HardwareModel.LampType actualLampType;
                    int val = NativeLamp.GET_POS_LAMP(connection, hardwareId, out actualLampType);
                    if((actualLampType == _LampType) || (actualLampType == HardwareModel.LampType.Undef))
                    {
                        _current = val;
                    }
                }
                return _current;
            }
            set
            {
                // The cache is not updated; _current changes only when the position event reports
                // the new value.
                NativeLamp.POS_ABS_LAMP(connection, hardwareId, value);
            }
        }

        public HardwareModel.StepMode StepMode
        {
            get
            {
                // Read once, then kept current by the GET_STATUS event, which parses the step mode
                // from the second token.
                if(_currentStepMode == (HardwareModel.StepMode)int.MinValue)
                {
                    _currentStepMode = (HardwareModel.StepMode)NativeLamp.GET_STEP_MODE_LAMP(connection, hardwareId);
                }
                return _currentStepMode;
            }
            set
            {
                NativeLamp.SET_STEP_MODE_LAMP(connection, hardwareId, (int)value);
            }
        }

        /// <summary>
        /// get or set the oblique illumination mode
        /// </summary>
        public int ObliqueMode
        {
            get
            {
                if(_currentObliqueMode == int.MinValue)
                {
                    // The query takes only the connection, not hardwareId, so every lamp instance
                    // on the same connection reads the same oblique mode.
                    _currentObliqueMode = NativeLamp.GET_OBLIQUE_MODE(connection);
                }
                return _currentObliqueMode;
            }
            set
            {
                NativeLamp.SET_OBLIQUE_MODE(connection, value);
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
        /// Returns true only when the cached status is exactly 1. A status of 0, any other number,
        /// or a failed first query (which leaves the sentinel in place) gives false.
        /// </summary>
        public bool GetLampReducedDurabillity()
        {
            bool val = false;
            // check if currentDurabillity is initialized, if not initialize
            if(_currentDurabillity == int.MinValue)
            {
                try
                {
                    // The trailing 1 is passed straight to SendReceiveInt; a
                    // CommunicationException leaves the sentinel set, so the next call tries again
                    // unless an event has filled the value first.
                    _currentDurabillity = connection.SendReceiveInt(BuildMicroscopeCommand(hardwareId, (int)NativeLamp.CC.GET_STATUS - NativeLamp.CommandBase), 1);
                }
                catch(CommunicationException e)
                {
                    // ignore errors, the status is also received through events
					LogFile.Instance.WriteLine(e, "ignored CommunicationException");
                }

            }

            // parse current value and return it
            if(_currentDurabillity == 0)
            {
                val = false;
            }
            if(_currentDurabillity == 1)
            {
                val = true;
            }
            return val;
        }

        /// <summary>
        /// Move lamp position asynchronously.
        /// </summary>
        /// <param name="iPos">Position</param>
        public void MoveToAsync(int iPos)
        {
			// Builds the same per-hardware command form used for FSC events, with the target
			// position appended after a space, and sends it without waiting for a reply.
			string command = BuildMicroscopeCommand(hardwareId, (int)NativeLamp.CC.POS_ABS_LAMP - NativeLamp.CommandBase) + " " + iPos;
			connection.SendAsync(command);
        }

        /// <summary>
        /// Increase lamp intensity
        /// </summary>
        /// <param name="value">Intensity step value</param>
        public void IncreaseStep(int value)
        {
            // The step is passed through unchanged, so a negative value moves the same way as
            // DecreaseStep with a positive one.
            NativeLamp.POS_STEP_LAMP(connection, value, hardwareId);
        }

        /// <summary>
        /// Decrease lamp intensity
        /// </summary>
        /// <param name="value">Intensity step value</param>
        public void DecreaseStep(int value)
        {
            // This negates value before passing it on, so a positive step lowers the intensity.
            NativeLamp.POS_STEP_LAMP(connection, -value, hardwareId);
        }

        public event HardwareModel.ControlChanged IntensityChanged;
        public event HardwareModel.StepModeChangedEventHandler StepModeChanged;
        public event HardwareModel.ControlChanged LampReducedDurabillityLeft;
        public event HardwareModel.ControlChanged LampReducedDurabillityRight;
        public event HardwareModel.ControlChanged ObliqueModeChanged;

        /// <summary>
        /// Splits the payload on spaces and dispatches on the command code. Each case checks the
        /// token count first and returns quietly if there are too few tokens. Each case updates its
        /// cache and then raises its event, so handlers that read the properties see the new value.
        /// </summary>
        private void EventReceived(int cmd, string parm)
        {
            // The code is cast to NativeLamp.CC only to get a readable name for the log; the
            // switch below uses EventCode.
            InternalUnit.LogEvent(cmd, parm, this, "Lamp", ((NativeLamp.CC)cmd).ToString());
            string[] token = Tools.Split(parm, " ");
            switch((NativeLamp.EventCode)cmd)
            {
                case NativeLamp.EventCode.POS_LAMP:
                {
                    if(token.Length == 0)
                        return;
                    // A second token, when present, carries the lamp type. For example, with "120
                    // 2" and a _LampType whose value is 2, _current becomes 120 and
                    // IntensityChanged fires; any other type leaves the cache alone and raises
                    // nothing.
                    if(token.Length > 1)
                    {
                        if(int.Parse(token[1]) == (int)_LampType)
                            _current = int.Parse(token[0]);
                        else
                            break;
                    }
                    else
                        _current = int.Parse(token[0]);
                    if(IntensityChanged != null)
                        IntensityChanged(this, _current);
                    break;
                }
                case (NativeLamp.EventCode)NativeLamp.CC.GET_STATUS:
                {
                    // Only a payload of exactly two tokens is accepted; the second token is cast
                    // to StepMode without range checking.
                    if(token.Length != 2)
                        return;
                    _currentStepMode = (HardwareModel.StepMode)int.Parse(token[1]);
                    if(StepModeChanged != null)
                        StepModeChanged(this, _currentStepMode);
                    break;
                }
                // Unlike POS_LAMP, these position events take the first token without a lamp type
                // check.
                case (NativeLamp.EventCode)LeftLampPositionEvent:
                {
                    if(token.Length == 0)
                        return;
                    _current = int.Parse(token[0]);

                    if(IntensityChanged != null)
                        IntensityChanged(this, _current);

                    break;
                }
                case (NativeLamp.EventCode)RightLampPositionEvent:
                {
                    if(token.Length == 0)
                        return;
                    _current = int.Parse(token[0]);

                    if(IntensityChanged != null)
                        IntensityChanged(this, _current);

                    break;
                }
                case (NativeLamp.EventCode)LeftLampStatusEvent:
                {
                    if(token.Length < 2)
                        return;
                    // Both status events store into the same _currentDurabillity field, so
                    // GetLampReducedDurabillity reports whichever side arrived last.
                    _currentDurabillity = int.Parse(token[1]);

                    if(LampReducedDurabillityLeft != null)
                        LampReducedDurabillityLeft(this, _currentDurabillity);

                    break;
                }
                case (NativeLamp.EventCode)RightLampStatusEvent:
                {
                    if(token.Length < 2)
                        return;
                    _currentDurabillity = int.Parse(token[1]);

                    if(LampReducedDurabillityRight != null)
                        LampReducedDurabillityRight(this, _currentDurabillity);
                    break;
                }
                case (NativeLamp.EventCode)ObliqueModeEvent:
                {
                    if(token.Length == 0)
                        return;

                    // The cached oblique mode is shared with the ObliqueMode getter, which then
                    // stops querying the hardware.
                    _currentObliqueMode = int.Parse(token[0]);

                    if(ObliqueModeChanged != null)
                        ObliqueModeChanged(this, _currentObliqueMode);
                    break;
                }
            }
        }


        public void Subscribe(HardwareModel.ControlChanged handler)
        {
            IntensityChanged += handler;
        }
        public void Subscribe(HardwareModel.StepModeChangedEventHandler handler)
        {
            StepModeChanged += handler;
        }
        public void SubscribeLampReducedDurabillityLeft(HardwareModel.ControlChanged handler)
        {
            LampReducedDurabillityLeft += handler;
        }
        public void SubscribeLampReducedDurabillityRight(HardwareModel.ControlChanged handler)
        {
            LampReducedDurabillityRight += handler;
        }
        public void SubscribeObliqueMode(HardwareModel.ControlChanged handler)
        {
            ObliqueModeChanged += handler;
        }

        /// <summary>
        /// Walks a copy of each invocation list, so removing handlers inside the loop does not
        /// disturb the iteration; only IntensityChanged and StepModeChanged are cleared here.
        /// </summary>
        public override void UnSubscribeAll()
        {
            if(IntensityChanged != null)
            {
                Delegate[] listIL = IntensityChanged.GetInvocationList();
                foreach(HardwareModel.ControlChanged handler in listIL)
                {
                    IntensityChanged -= handler;
                }
            }

            if(StepModeChanged != null)
            {
                Delegate[] listSC = StepModeChanged.GetInvocationList();
                foreach(HardwareModel.StepModeChangedEventHandler handler in listSC)
                {
                    StepModeChanged -= handler;
                }
            }
        }
    }
}
