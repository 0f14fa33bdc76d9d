/*
 * A focus drive unit that speaks the drive's numbered command codes under its own hardware id. The
 * constructor reads the module type, the steps-to-micrometre factor, the travel range and the
 * lower limit, then switches the drive's events on and routes five event codes to EventReceived.
 * EventReceived turns each event back into its NativeZDrive code and raises the matching .NET
 * event. The lower limit is kept in _lowerThreshold, which is shared by the LowerThreshold getter,
 * the low-limit event and the position event. Properties send a command and wait for the answer;
 * the methods named Async send without waiting.
 */
using System;
using System.Globalization;
using static VelmeTro.Embedded.HardwareModel;

namespace VelmeTro.Embedded
{
    /// <summary>
    /// A focus drive (71 on a compound stand, 31 left and 41 right on an FSC stand), in motor
    /// steps, with the codes of NativeZDrive under its id: "&lt;id&gt;023" reads the position and
    /// is the position event, "&lt;id&gt;022 pos" moves; the lower and the focus limit are set with
    /// 026 / 027 and read with 028 / 029 (-1 clears one), and are reported on 028 / 029.
    /// </summary>
    internal class InternalZDrive : InternalUnit, ZDrive
    {
        private const int RightZDriveHardwareId = 41;

        private int hardwareId;
        private int _min;
        private int _max;
        /// <summary>
        /// The lower limit as last read or reported; a position event at this height tells that
        /// the drive has reached it.
        /// </summary>
        private int _lowerThreshold = -1;
        private InternalIdBasedList<MetricsConverter, Metrics> _converters = new InternalIdBasedList<MetricsConverter, Metrics>();


        internal InternalZDrive(Connection connection, StandType st, int hardwareId)
            : base(connection)
        {
            this.hardwareId = hardwareId;
            // Only id 41 is exposed as the right drive; every other id, 31 and 71 included, is
            // exposed as IdZDrive.
            InternalType.Exposed = hardwareId == RightZDriveHardwareId ? TypeId.IdRightZDrive : TypeId.IdZDrive;
            name = connection.SendReceiveString(Command(NativeZDrive.CC.GET_MODUL_TYPE));
            motorization = detectMotorization(name);
            // The drives of an FSC stand carry its large stages; their focus and lower limits are
            // kept by the drive.
            if (st == StandType.FSC && motorization == MotorizationType.Motorized)
                motorization = MotorizationType.MOTORIZED_LARGE_STAGES;
            // The focus drive of a compound stand keeps its focus and lower limits too and dips
            // the objective (the GalriNia Z page).
            else if (motorization == MotorizationType.Motorized)
                motorization = MotorizationType.PlanApoZDrive;
            control = this;

            // micrometres per motor step
            double factor = double.Parse(connection.SendReceiveString(Command(NativeZDrive.CC.GET_CONVERSION_FACTOR_Z)), new CultureInfo("en-US"));
            _converters.Items.Add(new SimpleMetricsConverter(Metrics.Microns, factor));
            // The millimetre converter divides the same factor by 1000: 0.05 micrometres per step
            // becomes 0.00005 mm per step.
            _converters.Items.Add(new SimpleMetricsConverter(Metrics.mm, factor / 1000.0));

            // The range codes are taken from NativeYDrive and keep only their last three digits,
            // so they are sent under this drive's id like every other command; Min and Max are
            // read only here.
            _min = connection.SendReceiveInt(BuildMicroscopeCommand(hardwareId, (int)NativeYDrive.CC.GET_MIN_RANGE_Y % 1000));
            _max = connection.SendReceiveInt(BuildMicroscopeCommand(hardwareId, (int)NativeYDrive.CC.GET_MAX_RANGE_Y % 1000));
            // Reading the limit now lets position events be compared against it before any
            // low-limit event has arrived.
            _lowerThreshold = LowerThreshold;

            // Asks the drive to send events; the Dispatcher entries added below route them to
            // EventReceived by their full numeric code.
            connection.SendReceive(Command(NativeZDrive.CC.SET_EVENTS) + " 1");
            Subscribe(NativeZDrive.CC.GET_POS_Z);
            Subscribe(NativeZDrive.CC.GET_LOW_LIMIT);
            Subscribe(NativeZDrive.CC.GET_FOCUS);
            Subscribe(NativeZDrive.CC.GET_Z_STEP_MODE);
            Subscribe(NativeZDrive.CC.GET_LMD_INSP_MODE);
        }

        /// <summary>
        /// A NativeZDrive code under this drive's id: 71023 becomes 31023 for drive 31.
        /// </summary>
        private string Command(NativeZDrive.CC cc)
        {
            return BuildMicroscopeCommand(hardwareId, (int)cc % 1000);
        }

        private void Subscribe(NativeZDrive.CC cc)
        {
            // The Dispatcher is keyed by number, so the command text is parsed: for drive 31 the
            // position code becomes 31023.
            connection.EventReceiver.Dispatcher.Add(int.Parse(Command(cc)), EventReceived);
        }

        private void EventReceived(int cmd, string parm)
        {
            InternalUnit.LogEvent(cmd, parm, this, "ZDrive", cmd.ToString());
            // An empty parameter raises nothing; only the first token is used, and one that is not
            // an integer makes int.Parse throw.
            string[] token = Tools.Split(parm, " ");
            if (token.Length == 0)
                return;
            int value = int.Parse(token[0]);
            // Rebuilds the 71xxx code from the last three digits, so every drive id reaches the
            // same cases: event 31023 becomes 71023, GET_POS_Z.
            switch ((NativeZDrive.CC)(71000 + cmd % 1000))
            {
                case NativeZDrive.CC.GET_POS_Z:
                    if (PositionChanged != null)
                        PositionChanged(this, value);
                    // LowerThresholdReached passes 1 rather than the position, and fires on each
                    // position event equal to the cached limit.
                    if (value == _lowerThreshold && LowerThresholdReached != null)
                        LowerThresholdReached(this, 1);
                    break;
                case NativeZDrive.CC.GET_LOW_LIMIT:
                    // The cache follows the drive's report, so later position events are compared
                    // against the new limit.
                    _lowerThreshold = value;
                    if (LowerThresholdChanged != null)
                        LowerThresholdChanged(this, value);
                    break;
                case NativeZDrive.CC.GET_FOCUS:
                    if (FocusThresholdChanged != null)
                        FocusThresholdChanged(this, value);
                    break;
                case NativeZDrive.CC.GET_Z_STEP_MODE:
                    if (StepModeChanged != null)
                        StepModeChanged(this, value);
                    break;
                case NativeZDrive.CC.GET_LMD_INSP_MODE:
                    if (LMDInspModeChanged != null)
                        LMDInspModeChanged(this, value);
                    break;
            }
        }

        #region BasicControl

        public int Min
        {
            get { return _min; }
        }

        public int Max
        {
            get { return _max; }
        }

        public int Current
        {
            get { return connection.SendReceiveInt(Command(NativeZDrive.CC.GET_POS_Z)); }
            // Only this setter passes 30000 as the wait for the answer; the other commands in this
            // class pass no wait, or 1 in a few other classes' reads.
            set { connection.SendReceive(Command(NativeZDrive.CC.POS_ABS_Z) + " " + value, 30000); }
        }

        public IdBasedList<MetricsConverter, Metrics> Converters
        {
            get { return _converters; }
        }

        public FixList<Property> ControlProperties
        {
            get { return null; }
        }

        #endregion

        #region AsyncControl

        public void MoveToAsync(int iPos)
        {
            // Sends the same move as Current's setter but does not wait for an answer; StopMoving
            // sends BREAK_Z to end a running move.
            connection.SendAsync(Command(NativeZDrive.CC.POS_ABS_Z) + " " + iPos);
        }

        public void StopMoving()
        {
            connection.SendReceive(Command(NativeZDrive.CC.BREAK_Z));
        }

        #endregion

        #region ZDrive

        public int FocusThreshold
        {
            get { return connection.SendReceiveInt(Command(NativeZDrive.CC.GET_FOCUS)); }
            set { connection.SendReceive(Command(NativeZDrive.CC.SET_FOCUS) + " " + value); }
        }

        public int LowerThreshold
        {
            get
            {
                // Every read refreshes the cache that position events compare against, so reading
                // this property also changes when LowerThresholdReached fires.
                _lowerThreshold = connection.SendReceiveInt(Command(NativeZDrive.CC.GET_LOW_LIMIT));
                return _lowerThreshold;
            }
            // The setter leaves the cache alone; it changes when the drive reports GET_LOW_LIMIT
            // or on the next read.
            set { connection.SendReceive(Command(NativeZDrive.CC.SET_LOW_LIMIT) + " " + value); }
        }

        public int UpperThreshold
        {
            get { return connection.SendReceiveInt(Command(NativeZDrive.CC.GET_UPPER_LIMIT)); }
        }

        public StepMode Stepmode
        {
            // The answer is cast without a range check, so a number that is not among StepMode's
            // members still comes back as a StepMode.
            get { return (StepMode)connection.SendReceiveInt(Command(NativeZDrive.CC.GET_Z_STEP_MODE)); }
            set { connection.SendReceive(Command(NativeZDrive.CC.SET_Z_STEP_MODE) + " " + (int)value); }
        }

        /// <summary>
        /// This public overload takes a handler and joins PositionChanged; the private Subscribe
        /// above takes a code and registers a Dispatcher entry.
        /// </summary>
        public void Subscribe(ControlChanged handler)
        {
            PositionChanged += handler;
        }

        public void SubscribeFocusThreshold(ControlChanged handler)
        {
            FocusThresholdChanged += handler;
        }

        public void SubscribeLowerThreshold(ControlChanged handler)
        {
            LowerThresholdChanged += handler;
        }

        public void SubscribeStepMode(ControlChanged handler)
        {
            StepModeChanged += handler;
        }

        public void SubscribeLowerThresholdReached(ControlChanged handler)
        {
            LowerThresholdReached += handler;
        }

        public void SubscribeLMDInspModeChanged(ControlChanged handler)
        {
            LMDInspModeChanged += handler;
        }

        /// <summary>
        /// Drives at constant speed in the given direction (negative is down) until StopMoving.
        /// </summary>
        public void MoveToAsyncFSC(int direction)
        {
            // The sign of direction picks up or down; the drive keeps moving until StopMoving is
            // called.
            connection.SendAsync(Command(NativeZDrive.CC.POS_CONST_Z) + " " + direction);
        }

        public void MoveAsynctoLowLimit()
        {
            connection.SendAsync(Command(NativeZDrive.CC.POS_LOW_LIMIT));
        }

        public void MoveAsynctoFocus()
        {
            connection.SendAsync(Command(NativeZDrive.CC.POS_FOCUS));
        }

        public void InitZDriveAsync()
        {
            connection.SendAsync(Command(NativeZDrive.CC.INIT_Z));
        }

        public bool GetLMDInspMode()
        {
            // True only when the drive answers exactly 1; any other number counts as false.
            return connection.SendReceiveInt(Command(NativeZDrive.CC.GET_LMD_INSP_MODE)) == 1;
        }

        /// <summary>
        /// All six events are raised only from EventReceived; every one except
        /// LowerThresholdReached passes the first number of the event's parameter.
        /// </summary>
        public event ControlChanged PositionChanged;

        public event ControlChanged FocusThresholdChanged;

        public event ControlChanged LowerThresholdChanged;

        public event ControlChanged StepModeChanged;

        public event ControlChanged LowerThresholdReached;

        public event ControlChanged LMDInspModeChanged;

        #endregion
    }
}
