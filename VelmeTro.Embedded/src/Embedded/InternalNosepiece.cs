using System;
using System.Collections.Generic;
using System.Globalization;
using static VelmeTro.Embedded.HardwareModel;

namespace VelmeTro.Embedded
{
    /// <summary>
    /// An objective of a compound nosepiece, read on first use from "76032 pos para" (the objective
    /// parameters NativeNosepiece.GET_OBJPAR reads): 1 magnification, 2 numerical aperture,
    /// 4 immersion ("D" dry, "O"/"W"/"G"/"I" immersion, "C" and others combi, as
    /// InternalObjectiveImmDryMode reads it), 5 article number, 6 the methods it serves (flags as
    /// "70026" answers them), 7 / 8 the DIC prism and condenser positions it needs ("TL IL"),
    /// 10 LED autofocus possible (1), 11 / 12 its PSD range, 20 / 21 its TL / IL DIC shearing pairs
    /// ("nr dic condenser" for each). 3 and 9 are the Z step indexes Connection reads.
    /// </summary>
    internal class InternalObjective : Objective
    {
        private Connection _connection;
        private int _hardwareId;
        private int _pos;
        private CompoundMethods _compoundMethods;
        private Dictionary<int, Cached> _parameters = new Dictionary<int, Cached>();
        private InternalObjectiveImmDryMode _immDryMode;

        internal InternalObjective(Connection connection, int hardwareId, int pos, CompoundMethods compoundMethods)
        {
            _connection = connection;
            _hardwareId = hardwareId;
            _pos = pos;
            _compoundMethods = compoundMethods;
            _immDryMode = new InternalObjectiveImmDryMode(Parameter(4));
        }

        private Cached Parameter(int para)
        {
            if (!_parameters.ContainsKey(para))
            {
                _parameters.Add(para, new Cached(delegate
                {
                    try
                    {
                        return InternalObjectiveJanus.ReadParameter(_connection, _hardwareId, _pos, para) ?? "";
                    }
                    catch (CommunicationException e)
                    {
                        e.Ignore();
                        return null;
                    }
                }));
            }
            return _parameters[para];
        }

        private string Text(int para)
        {
            string value = Parameter(para).Value;
            return value == null || value.Length == 0 ? "-" : value;
        }

        private float Number(int para)
        {
            float value;
            if (float.TryParse(Parameter(para).Value, NumberStyles.Float, new CultureInfo("en-US"), out value))
                return value;
            return 0;
        }

        /// <summary>
        /// The TL half of a "TL IL" parameter, the IL half for an IL method; -1 where the objective
        /// names none.
        /// </summary>
        private int PositionFor(int para, Method method)
        {
            string[] token = Tools.Split(Parameter(para).Value, " ");
            int i = (int)method >= 200 && (int)method < 300 ? 1 : 0;
            int pos;
            if (token.Length > i && int.TryParse(token[i], out pos))
                return pos;
            return -1;
        }

        internal InternalDICShearingPairList ShearingPairs(bool il)
        {
            InternalDICShearingPairList pairs = new InternalDICShearingPairList();
            int[] value = Tools.SplitInt(Parameter(il ? 21 : 20).Value, " ", true, -1);
            for (int i = 0; i + 2 < value.Length; i += 3)
                pairs.Items.Add(new InternalDICShearingPair(value[i], value[i + 1], value[i + 2]));
            return pairs;
        }

        public Magnification Magnification
        {
            get { return new InternalMagnification(Text(1)); }
        }

        public string ArticleNo
        {
            get { return Text(5); }
        }

        public IdBasedList<EnumValueAsObject<Method>, Method> Methods
        {
            get
            {
                if (_compoundMethods == null)
                    return new InternalIdBasedList<EnumValueAsObject<Method>, Method>();
                return _compoundMethods.Parse(Parameter(6).Value);
            }
        }

        public ObjectiveImmDryMode ImmDryMode
        {
            get { return _immDryMode; }
        }

        public int GetDICPos(Method method)
        {
            return PositionFor(7, method);
        }

        public int GetKondensorPos(Method method)
        {
            return PositionFor(8, method);
        }

        public bool IsLEDAFPossible
        {
            get { return Parameter(10).Value == "1"; }
        }

        public float MinPSDValue
        {
            get { return Number(11); }
        }

        public float MaxPSDValue
        {
            get { return Number(12); }
        }

        public float NumericAperture
        {
            get { return Number(2); }
        }
    }

    /// <summary>
    /// The nosepiece of a compound stand (76). Its immersion mode is the group 7604x ("76040 mode"
    /// sets it, 0 dry, 1 immersion, 2 both; "76041" reads it and is its event), "76045" dips the
    /// objective; the panel may move it while the stand's manual operation is on ("76006" 1).
    /// </summary>
    internal class InternalNosepiece : InternalPositionUnit, Nosepiece
    {
        private const int GET_MAN_ON_OFF = 6;
        private const int SET_IMM_DRY = 40;
        private const int GET_IMM_DRY = 41;
        private const int DIP = 45;

        private InternalFixList<Objective> _objectives = new InternalFixList<Objective>();
        private NosepieceImmDryModeChanged _immDryModeChanged;

        internal InternalNosepiece(Connection connection, int hardwareId, CompoundMethods compoundMethods)
            : base(connection, hardwareId, TypeId.NOSEPIECE)
        {
            for (int pos = Min; pos <= Max; pos++)
                _objectives.Items.Add(new InternalObjective(connection, hardwareId, pos, compoundMethods));
            connection.EventReceiver.Dispatcher.Add(int.Parse(BuildMicroscopeCommand(hardwareId, GET_IMM_DRY)), ImmDryModeReceived);
        }

        private void ImmDryModeReceived(int cmd, string parm)
        {
            InternalUnit.LogEvent(cmd, parm, this, Name, cmd.ToString());
            string[] token = Tools.Split(parm, " ");
            if (token.Length > 0 && _immDryModeChanged != null)
                _immDryModeChanged(this, (ImmDryMode)int.Parse(token[0]));
        }

        public FixList<Objective> Objectives
        {
            get { return _objectives; }
        }

        public ImmDryMode ImmDryMode
        {
            get { return (ImmDryMode)connection.SendReceiveInt(BuildMicroscopeCommand(hardwareId, GET_IMM_DRY)); }
            set { connection.SendReceive(BuildMicroscopeCommand(hardwareId, SET_IMM_DRY) + " " + (int)value); }
        }

        public bool IsManualControlEnabled
        {
            get { return connection.SendReceiveInt(BuildMicroscopeCommand(hardwareId, GET_MAN_ON_OFF)) == 1; }
        }

        public void SubscribeNosepieceImmDryMode(NosepieceImmDryModeChanged handler)
        {
            _immDryModeChanged += handler;
        }

        public void Dip()
        {
            connection.SendReceive(BuildMicroscopeCommand(hardwareId, DIP));
        }

        public bool ObjectiveSupportsMethod(int objpos, Method method)
        {
            if (objpos < 1 || objpos > _objectives.Count)
                return false;
            return _objectives[objpos - 1].Methods.Find(method) != null;
        }
    }

    #region DIC shearing

    internal class InternalDICShearingPair : DICShearingPair
    {
        private int _nr;
        private int _dicPos;
        private int _konPos;

        internal InternalDICShearingPair(int nr, int dicPos, int konPos)
        {
            _nr = nr;
            _dicPos = dicPos;
            _konPos = konPos;
        }

        public int Nr
        {
            get { return _nr; }
        }

        public int DicPos
        {
            get { return _dicPos; }
        }

        public int KonPos
        {
            get { return _konPos; }
        }
    }

    internal class InternalDICShearingPairList : InternalFixList<DICShearingPair>, DICShearingPairList
    {
    }

    /// <summary>
    /// The DIC shearing pairs of the objectives of a nosepiece, TL or IL, by objective position.
    /// </summary>
    internal class InternalDICShearingTable : DICShearingTable
    {
        private Nosepiece _nosepiece;
        private bool _il;

        internal InternalDICShearingTable(Nosepiece nosepiece, bool il)
        {
            _nosepiece = nosepiece;
            _il = il;
        }

        /// <summary>
        /// An empty list for a position without an objective.
        /// </summary>
        public DICShearingPairList this[int objective]
        {
            get
            {
                if (_nosepiece == null || objective < 1 || objective > _nosepiece.Objectives.Count)
                    return new InternalDICShearingPairList();
                return ((InternalObjective)_nosepiece.Objectives[objective - 1]).ShearingPairs(_il);
            }
        }

        /// <summary>
        /// The number of the objective's pair with the prism and condenser positions (a condenser
        /// position below 0 matches any); -1 when none matches.
        /// </summary>
        public int FindNr(int objective, int dicPos, int konPos)
        {
            foreach (DICShearingPair pair in this[objective])
            {
                if (pair.DicPos == dicPos && (konPos < 0 || pair.KonPos == konPos))
                    return pair.Nr;
            }
            return -1;
        }
    }

    #endregion

    #region Memory function

    /// <summary>
    /// A memory position of the stand, read on every use from "70064 pos": the method (as the stand
    /// numbers it, -1 for an empty position), the objective and the IL turret position.
    /// </summary>
    internal class InternalMemoryPosition : MemoryPosition
    {
        private InternalMemoryFunction _memoryFunction;
        private int _position;

        internal InternalMemoryPosition(InternalMemoryFunction memoryFunction, int position)
        {
            _memoryFunction = memoryFunction;
            _position = position;
        }

        private int Value(int index)
        {
            int[] value = _memoryFunction.ReadPosition(_position);
            return value.Length > index ? value[index] : 0;
        }

        public int Position
        {
            get { return _position; }
        }

        public Method Method
        {
            get { return _memoryFunction.MethodFromHardware(Value(0)); }
        }

        public int ObjectivePos
        {
            get { return Value(1); }
        }

        public int ILTurretPos
        {
            get { return Value(2); }
        }

        public void Clear()
        {
            _memoryFunction.ClearPosition(_position);
        }
    }

    /// <summary>
    /// The memory positions of a compound stand on its master (70). "70060 pos method objective
    /// cube" stores what the stand shows now ("-1 0 0" clears the position); "70064 pos" answers a
    /// position and is the event of a stored or cleared one; "70062 pos" brings the stand to a
    /// position, "70063" answers the one last brought and is its event.
    /// </summary>
    internal class InternalMemoryFunction : InternalUnit, MemoryFunction
    {
        private const int MaxPositions = 8;
        private const int STORE = 60;
        private const int RECALL = 62;
        private const int GET_RECALLED = 63;
        private const int GET_POSITION = 64;

        private int _hardwareId;
        private CompoundMethods _compoundMethods;
        private Nosepiece _nosepiece;
        private ILTurret _ilTurret;
        private InternalFixList<MemoryPosition> _positions = new InternalFixList<MemoryPosition>();

        public event ControlChanged Changed;
        public event ControlChanged Called;

        internal InternalMemoryFunction(Connection connection, int hardwareId, CompoundMethods compoundMethods, Nosepiece nosepiece, ILTurret ilTurret)
            : base(connection)
        {
            _hardwareId = hardwareId;
            _compoundMethods = compoundMethods;
            _nosepiece = nosepiece;
            _ilTurret = ilTurret;
            name = "MEMORY_FUNCTION";
            InternalType.Exposed = TypeId.IdMemoryFunction;
            motorization = detectMotorization(name);
            control = this;

            // A stand without memory positions does not answer the first; it has as many as answer.
            ReadPosition(1);
            _positions.Items.Add(new InternalMemoryPosition(this, 1));
            for (int pos = 2; pos <= MaxPositions; pos++)
            {
                try
                {
                    ReadPosition(pos);
                }
                catch (CommunicationException e)
                {
                    e.Ignore();
                    break;
                }
                _positions.Items.Add(new InternalMemoryPosition(this, pos));
            }
            connection.EventReceiver.Dispatcher.Add(int.Parse(BuildMicroscopeCommand(hardwareId, GET_POSITION)), EventReceived);
            connection.EventReceiver.Dispatcher.Add(int.Parse(BuildMicroscopeCommand(hardwareId, GET_RECALLED)), EventReceived);
        }

        internal int[] ReadPosition(int pos)
        {
            string[] answer = connection.SendReceive(BuildMicroscopeCommand(_hardwareId, GET_POSITION) + " " + pos);
            int[] value = new int[Math.Max(answer.Length - 1, 0)];
            for (int i = 0; i < value.Length; i++)
                int.TryParse(answer[i + 1], out value[i]);
            return value;
        }

        internal Method MethodFromHardware(int method)
        {
            if (_compoundMethods == null)
                return Method.UNDEF;
            return _compoundMethods.Converter.FromHardware(method);
        }

        private void EventReceived(int cmd, string parm)
        {
            InternalUnit.LogEvent(cmd, parm, this, Name, cmd.ToString());
            string[] token = Tools.Split(parm, " ");
            if (token.Length == 0)
                return;
            int pos = int.Parse(token[0]);
            ControlChanged handler = cmd % 1000 == GET_POSITION ? Changed : Called;
            if (handler != null)
                handler(this, pos);
        }

        public int Min
        {
            get { return 1; }
        }

        public int Max
        {
            get { return _positions.Count; }
        }

        public int Current
        {
            get { return connection.SendReceiveInt(BuildMicroscopeCommand(_hardwareId, GET_RECALLED)); }
            set { connection.SendReceive(BuildMicroscopeCommand(_hardwareId, RECALL) + " " + value); }
        }

        public FixList<MemoryPosition> MemoryPositions
        {
            get { return _positions; }
        }

        public void ClearPosition(int iPosition)
        {
            connection.SendReceive(BuildMicroscopeCommand(_hardwareId, STORE) + " " + iPosition + " -1 0 0");
        }

        /// <summary>
        /// Stores the stand's method, objective and cube; a unit the stand lacks stores 0.
        /// </summary>
        public void StorePosition(int iPosition)
        {
            int method = _compoundMethods != null ? _compoundMethods.Converter.ToHardware(_compoundMethods.Current) : -1;
            int objective = _nosepiece != null ? _nosepiece.Current : 0;
            int cube = _ilTurret != null ? _ilTurret.Current : 0;
            connection.SendReceive(BuildMicroscopeCommand(_hardwareId, STORE) + " " + iPosition + " " + method + " " + objective + " " + cube);
        }

        public void Subscribe(ControlChanged handler)
        {
            Called += handler;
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

    #endregion
}
