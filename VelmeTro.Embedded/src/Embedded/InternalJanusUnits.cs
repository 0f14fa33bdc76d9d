using System;
using System.Globalization;
using static VelmeTro.Embedded.HardwareModel;

namespace VelmeTro.Embedded
{
    /// <summary>
    /// The split diaphragm of an FSC stand (21), two blades that cover the left and the right
    /// image. Each position is a pair "left right": "&lt;id&gt;023" reads it and is its event,
    /// "&lt;id&gt;022 left right" sets it, "&lt;id&gt;028" / "&lt;id&gt;029" are the lowest and the
    /// highest, "&lt;id&gt;033" the middle that "&lt;id&gt;032" stores (the current position).
    /// "&lt;id&gt;025 1 speed" moves the bar (both blades together) and "&lt;id&gt;025 2 speed" the
    /// gap between them at constant speed until "&lt;id&gt;021" stops them. "&lt;id&gt;030 n" drives
    /// to a fixed position (JanusDiaphragmFixPos), "&lt;id&gt;031" reads it and is its event.
    /// </summary>
    internal class InternalJanusDiaphragm : InternalUnit, JanusDiaphragm
    {
        private const int GET_MODUL_TYPE = 1;
        private const int SET_EVENTS = 3;
        private const int BREAK = 21;
        private const int POS_ABS = 22;
        private const int GET_POS = 23;
        private const int POS_CONST = 25;
        private const int GET_MIN = 28;
        private const int GET_MAX = 29;
        private const int SET_FIX_POS = 30;
        private const int GET_FIX_POS = 31;
        private const int SET_MIDDLE = 32;
        private const int GET_MIDDLE = 33;
        private const int Bar = 1;
        private const int Gap = 2;

        private int hardwareId;
        private JanusDiaphragmChanged _positionChanged;
        private ControlChanged _fixPositionChanged;

        internal InternalJanusDiaphragm(Connection connection, int hardwareId)
            : base(connection)
        {
            this.hardwareId = hardwareId;
            InternalType.Exposed = TypeId.IdJanusDiaphragm;
            name = connection.SendReceiveString(BuildMicroscopeCommand(hardwareId, GET_MODUL_TYPE));
            motorization = detectMotorization(name);
            control = this;

            connection.SendReceive(BuildMicroscopeCommand(hardwareId, SET_EVENTS) + " 1");
            connection.EventReceiver.Dispatcher.Add(int.Parse(BuildMicroscopeCommand(hardwareId, GET_POS)), EventReceived);
            connection.EventReceiver.Dispatcher.Add(int.Parse(BuildMicroscopeCommand(hardwareId, GET_FIX_POS)), EventReceived);
        }

        private DiaphragmValue ReadValue(int command)
        {
            int[] value = connection.SendReceiveIntArray(BuildMicroscopeCommand(hardwareId, command));
            if (value.Length < 2)
                throw new CommunicationException("Diaphragm position incomplete.", CommunicationExceptionCode.ParameterError);
            return new DiaphragmValue(value[0], value[1]);
        }

        private void EventReceived(int cmd, string parm)
        {
            InternalUnit.LogEvent(cmd, parm, this, "JanusDiaphragm", cmd.ToString());
            string[] token = Tools.Split(parm, " ");
            if (cmd % 1000 == GET_POS)
            {
                if (token.Length >= 2 && _positionChanged != null)
                    _positionChanged(this, new DiaphragmValue(int.Parse(token[0]), int.Parse(token[1])));
            }
            else if (token.Length >= 1 && _fixPositionChanged != null)
            {
                _fixPositionChanged(this, int.Parse(token[0]));
            }
        }

        public void Subscribe(JanusDiaphragmChanged handler)
        {
            _positionChanged += handler;
        }

        /// <summary>
        /// Reports the fixed position (JanusDiaphragmFixPos as a number).
        /// </summary>
        public void Subscribe(ControlChanged handler)
        {
            _fixPositionChanged += handler;
        }

        public JanusDiaphragmFixPos GetFixPosDiaph()
        {
            return (JanusDiaphragmFixPos)connection.SendReceiveInt(BuildMicroscopeCommand(hardwareId, GET_FIX_POS));
        }

        public void SetFixPosDiaph(JanusDiaphragmFixPos position)
        {
            connection.SendReceive(BuildMicroscopeCommand(hardwareId, SET_FIX_POS) + " " + (int)position);
        }

        public DiaphragmValue Current
        {
            get { return ReadValue(GET_POS); }
            set { connection.SendReceive(BuildMicroscopeCommand(hardwareId, POS_ABS) + " " + value.LeftDiaphragm + " " + value.RightDiaphragm); }
        }

        public DiaphragmValue Min
        {
            get { return ReadValue(GET_MIN); }
        }

        public DiaphragmValue Max
        {
            get { return ReadValue(GET_MAX); }
        }

        public void PosConstBarAsync(int speed)
        {
            connection.SendAsync(BuildMicroscopeCommand(hardwareId, POS_CONST) + " " + Bar + " " + speed);
        }

        public void PosConstGapAsync(int speed)
        {
            connection.SendAsync(BuildMicroscopeCommand(hardwareId, POS_CONST) + " " + Gap + " " + speed);
        }

        public void StopMovingAsync()
        {
            connection.SendAsync(BuildMicroscopeCommand(hardwareId, BREAK));
        }

        public DiaphragmValue GetMiddlePosition
        {
            get { return ReadValue(GET_MIDDLE); }
        }

        /// <summary>
        /// The current position becomes the middle.
        /// </summary>
        public void SetMiddlePosition()
        {
            connection.SendReceive(BuildMicroscopeCommand(hardwareId, SET_MIDDLE));
        }

        /// <summary>
        /// As a number, the diaphragm is its fixed position.
        /// </summary>
        int BasicControl.Min
        {
            get { return (int)JanusDiaphragmFixPos.Undefined; }
        }

        int BasicControl.Max
        {
            get { return (int)JanusDiaphragmFixPos.All_Out; }
        }

        int BasicControl.Current
        {
            get { return (int)GetFixPosDiaph(); }
            set { SetFixPosDiaph((JanusDiaphragmFixPos)value); }
        }

        public IdBasedList<MetricsConverter, Metrics> Converters
        {
            get { return null; }
        }

        public FixList<Property> ControlProperties
        {
            get { return null; }
        }
    }

    /// <summary>
    /// An objective of an FSC nosepiece: the parameters of its position, "&lt;id&gt;032 pos para"
    /// (answered with position, parameter and value), are 1 the magnification, 2 the article
    /// number ("-" where no objective is), 3 the fine focus step (Connection.ConfigureDecoders),
    /// 4 the numerical aperture, 5 and 6 the parcentricity in X and Y (nm);
    /// "&lt;id&gt;031 pos para value" writes one.
    /// </summary>
    internal class InternalObjectiveJanus : ObjectiveJanus
    {
        internal const int GET_PARAMETER = 32;
        internal const int SET_PARAMETER = 31;
        internal const int MagnificationParameter = 1;
        internal const int ArticleNoParameter = 2;
        internal const int StepSizeParameter = 3;
        internal const int ApertureParameter = 4;
        internal const int ParzentrizitaetXParameter = 5;
        internal const int ParzentrizitaetYParameter = 6;

        private Connection connection;
        private int hardwareId;
        private int _position;
        private Cached _magnification;
        private Cached _articleNo;
        private Cached _aperture;

        internal InternalObjectiveJanus(Connection connection, int hardwareId, int position)
        {
            this.connection = connection;
            this.hardwareId = hardwareId;
            _position = position;
            _magnification = new Cached(delegate { return ReadParameter(connection, hardwareId, position, MagnificationParameter); });
            _articleNo = new Cached(delegate { return ReadParameter(connection, hardwareId, position, ArticleNoParameter); });
            _aperture = new Cached(delegate { return ReadParameter(connection, hardwareId, position, ApertureParameter); });
        }

        internal static string ReadParameter(Connection connection, int hardwareId, int position, int parameter)
        {
            string[] answer = NativeNosepiece.GET_OBJPAR(connection, position, parameter, hardwareId);
            return answer.Length > 2 ? String.Join(" ", answer, 2, answer.Length - 2) : null;
        }

        internal static void WriteParameter(Connection connection, int hardwareId, int position, int parameter, int value)
        {
            connection.SendReceive(InternalUnit.BuildMicroscopeCommand(hardwareId, SET_PARAMETER) + " " + position + " " + parameter + " " + value);
        }

        public Magnification Magnification
        {
            get { return new InternalMagnification(_magnification.Value); }
        }

        public int Position
        {
            get { return _position; }
        }

        public string ArticleNo
        {
            get { return _articleNo.Value; }
        }

        public double Aperture
        {
            get { return new InternalMagnification(_aperture.Value).ToDouble(); }
        }

        public void SetParzentrizitaetX(int pos, int parzentrizitaet)
        {
            WriteParameter(connection, hardwareId, pos, ParzentrizitaetXParameter, parzentrizitaet);
        }

        public void SetParzentrizitaetY(int pos, int parzentrizitaet)
        {
            WriteParameter(connection, hardwareId, pos, ParzentrizitaetYParameter, parzentrizitaet);
        }
    }

    /// <summary>
    /// A nosepiece of an FSC stand (34 left, 44 right): positions "&lt;id&gt;028" to
    /// "&lt;id&gt;027", "&lt;id&gt;022 pos" turns it, "&lt;id&gt;023" reads the position and is its
    /// event. The step size is the fine focus step of the objective in use (its parameter 3); a
    /// change of it and a turn to another objective are reported as a new step size.
    /// </summary>
    internal class InternalNosepieceJanus : InternalPositionUnit, NosepieceJanus
    {
        private const int RightNosepieceHardwareId = 44;
        private const int SET_EVENTS = 3;

        private InternalFixList<ObjectiveJanus> _objectives = new InternalFixList<ObjectiveJanus>();
        private ControlChanged _stepSizeChanged;

        internal InternalNosepieceJanus(Connection connection, int hardwareId)
            : base(connection, hardwareId, hardwareId == RightNosepieceHardwareId ? TypeId.IdRightNosepiece2 : TypeId.IdLeftNosepiece2)
        {
            for (int pos = Min; pos <= Max; pos++)
                _objectives.Items.Add(new InternalObjectiveJanus(connection, hardwareId, pos));

            connection.SendReceive(BuildMicroscopeCommand(hardwareId, SET_EVENTS) + " 1");
            connection.EventReceiver.Dispatcher.Add(int.Parse(BuildMicroscopeCommand(hardwareId, InternalObjectiveJanus.GET_PARAMETER)), EventReceived);
        }

        protected override void EventReceived(int cmd, string parm)
        {
            string[] token = Tools.Split(parm, " ");
            if (cmd % 1000 == GET_POS)
            {
                base.EventReceived(cmd, parm);
                if (token.Length > 0 && _stepSizeChanged != null)
                    _stepSizeChanged(this, ReadStepSize(int.Parse(token[0])));
            }
            else if (token.Length >= 3 && int.Parse(token[1]) == InternalObjectiveJanus.StepSizeParameter && _stepSizeChanged != null
                && int.Parse(token[0]) == Current)
            {
                InternalUnit.LogEvent(cmd, parm, this, "NosepieceJanus", cmd.ToString());
                _stepSizeChanged(this, int.Parse(token[2]));
            }
        }

        private int ReadStepSize(int pos)
        {
            string value = InternalObjectiveJanus.ReadParameter(connection, hardwareId, pos, InternalObjectiveJanus.StepSizeParameter);
            return Tools.IsNumber(value) ? int.Parse(value) : -1;
        }

        /// <summary>
        /// The objectives by position, from Min on.
        /// </summary>
        public FixList<ObjectiveJanus> ObjecrivesJanus
        {
            get { return _objectives; }
        }

        public int CurrentStepSize
        {
            get { return ReadStepSize(Current); }
            set { InternalObjectiveJanus.WriteParameter(connection, hardwareId, Current, InternalObjectiveJanus.StepSizeParameter, value); }
        }

        public void SubscribeStepSize(ControlChanged handler)
        {
            _stepSizeChanged += handler;
        }
    }

    /// <summary>
    /// The simultaneous movement of the two sides of an FSC stand (30): "&lt;id&gt;020 0|1" lets the
    /// stand move both sides together (SimuXYZ), "&lt;id&gt;021" reads it and is its event;
    /// "&lt;id&gt;022 n" / "&lt;id&gt;023" the control mode; "&lt;id&gt;027 0|1" sets the step mode of the
    /// hand wheels (StepMode: 0 fine, following the objective, 1 coarse), "&lt;id&gt;028" reads it
    /// (as Connection.ConfigureDecoders does) and is its event.
    /// </summary>
    internal class InternalSimultanfunction : InternalUnit, Simultanfunction
    {
        private const int GET_MODUL_TYPE = 1;
        private const int SET_EVENTS = 3;
        private const int SET_SIMU = 20;
        private const int GET_SIMU = 21;
        private const int SET_CONTROL_MODE = 22;
        private const int GET_CONTROL_MODE = 23;
        private const int SET_STEP_MODE = 27;
        private const int GET_STEP_MODE = 28;
        /// <summary>
        /// The focus drives of the two sides, whose hand wheels ConfigureDecoders sets up.
        /// </summary>
        private const int LeftZDriveHardwareId = 31;
        private const int RightZDriveHardwareId = 41;

        private int hardwareId;
        private ControlChanged _simuChanged;
        private StepModeChangedEventHandler _stepModeChanged;

        internal InternalSimultanfunction(Connection connection, int hardwareId)
            : base(connection)
        {
            this.hardwareId = hardwareId;
            InternalType.Exposed = TypeId.IdSimultanFunction;
            name = connection.SendReceiveString(BuildMicroscopeCommand(hardwareId, GET_MODUL_TYPE));
            motorization = detectMotorization(name);

            connection.SendReceive(BuildMicroscopeCommand(hardwareId, SET_EVENTS) + " 1");
            connection.EventReceiver.Dispatcher.Add(int.Parse(BuildMicroscopeCommand(hardwareId, GET_SIMU)), EventReceived);
            connection.EventReceiver.Dispatcher.Add(int.Parse(BuildMicroscopeCommand(hardwareId, GET_STEP_MODE)), EventReceived);
        }

        private void EventReceived(int cmd, string parm)
        {
            InternalUnit.LogEvent(cmd, parm, this, "Simultanfunction", cmd.ToString());
            string[] token = Tools.Split(parm, " ");
            if (token.Length == 0)
                return;
            int value = int.Parse(token[0]);
            if (cmd % 1000 == GET_SIMU)
            {
                if (_simuChanged != null)
                    _simuChanged(this, value);
            }
            else if (_stepModeChanged != null)
            {
                _stepModeChanged(this, (StepMode)value);
            }
        }

        public void Subscribe(ControlChanged handler)
        {
            _simuChanged += handler;
        }

        public void SubscribeStepMode(StepModeChangedEventHandler handler)
        {
            _stepModeChanged += handler;
        }

        public int SimuXYZ
        {
            get { return connection.SendReceiveInt(BuildMicroscopeCommand(hardwareId, GET_SIMU)); }
            set { connection.SendReceive(BuildMicroscopeCommand(hardwareId, SET_SIMU) + " " + value); }
        }

        public StepMode FastXYZ
        {
            get { return (StepMode)connection.SendReceiveInt(BuildMicroscopeCommand(hardwareId, GET_STEP_MODE)); }
            set { connection.SendReceive(BuildMicroscopeCommand(hardwareId, SET_STEP_MODE) + " " + (int)value); }
        }

        public int ControlModeXYZ
        {
            get { return connection.SendReceiveInt(BuildMicroscopeCommand(hardwareId, GET_CONTROL_MODE)); }
            set { connection.SendReceive(BuildMicroscopeCommand(hardwareId, SET_CONTROL_MODE) + " " + value); }
        }

        /// <summary>
        /// Sets up the hand wheels for the side the pages drive: the right side's drive for
        /// Right, the left side's for Left and for Both (the stand moves the right side with the
        /// left one then).
        /// </summary>
        public SyncModus ConfigureDecoders
        {
            set
            {
                switch (value)
                {
                    case SyncModus.Left:
                    case SyncModus.Both:
                        connection.ConfigureDecoders(LeftZDriveHardwareId);
                        break;
                    case SyncModus.Right:
                        connection.ConfigureDecoders(RightZDriveHardwareId);
                        break;
                }
            }
        }
    }
}
