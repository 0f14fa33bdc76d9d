using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using static VelmeTro.Embedded.HardwareModel;

namespace VelmeTro.Embedded
{
    #region Position units

    /// <summary>
    /// A module that moves between numbered positions, with the codes of NativeILApertureDiaphragm
    /// under its id: "&lt;id&gt;001" its module type, "&lt;id&gt;022 pos" moves, "&lt;id&gt;023" reads
    /// the position and is its event, "&lt;id&gt;027" / "&lt;id&gt;028" the highest and lowest position,
    /// "&lt;id&gt;032 pos" what the position holds. A function that a module holds beside its main
    /// one has a group of its own under the same id (as the shutter of the aperture module, 9508x):
    /// "&lt;id&gt;0N0 value" sets, "&lt;id&gt;0N1" reads and is the event, "&lt;id&gt;0N2" / "&lt;id&gt;0N3"
    /// the highest and lowest value.
    /// </summary>
    internal abstract class InternalPositionUnit : InternalUnit, BasicControl
    {
        protected const int GET_MODUL_TYPE = 1;
        protected const int POS_ABS = 22;
        protected const int GET_POS = 23;
        protected const int GET_MAX_POS = 27;
        protected const int GET_MIN_POS = 28;
        protected const int GET_PROPERTIES = 32;

        protected int hardwareId;
        private int _setCommand;
        private int _getCommand;
        private int _min;
        private int _max;
        private ControlChanged _positionChanged;

        protected InternalPositionUnit(Connection connection, int hardwareId, TypeId type)
            : this(connection, hardwareId, type, null, POS_ABS)
        {
        }

        /// <summary>
        /// A unit of the group that starts at setCommand; a unit without a name of its own is named
        /// by the module type.
        /// </summary>
        protected InternalPositionUnit(Connection connection, int hardwareId, TypeId type, string name, int setCommand)
            : base(connection)
        {
            this.hardwareId = hardwareId;
            _setCommand = setCommand;
            _getCommand = setCommand + 1;
            this.name = name != null ? name : connection.SendReceiveString(BuildMicroscopeCommand(hardwareId, GET_MODUL_TYPE));
            motorization = detectMotorization(this.name);
            control = this;
            InternalType.Exposed = type;
            int maxCommand = setCommand == POS_ABS ? GET_MAX_POS : setCommand + 2;
            int minCommand = setCommand == POS_ABS ? GET_MIN_POS : setCommand + 3;
            _max = connection.SendReceiveInt(BuildMicroscopeCommand(hardwareId, maxCommand));
            _min = connection.SendReceiveInt(BuildMicroscopeCommand(hardwareId, minCommand));
            connection.EventReceiver.Dispatcher.Add(int.Parse(BuildMicroscopeCommand(hardwareId, _getCommand)), EventReceived);
        }

        /// <summary>
        /// What "&lt;id&gt;0CC key ..." answers after its keys, the words joined again; null when the
        /// module does not answer it.
        /// </summary>
        protected string ReadText(int command, string keys)
        {
            try
            {
                string[] answer = connection.SendReceive(BuildMicroscopeCommand(hardwareId, command) + " " + keys);
                int skip = keys.Split(' ').Length;
                if (answer.Length <= skip)
                    return "";
                return String.Join(" ", answer, skip, answer.Length - skip);
            }
            catch (CommunicationException e)
            {
                e.Ignore();
                return null;
            }
        }

        /// <summary>
        /// What each position from Min to Max holds ("&lt;id&gt;032 pos", or the command given),
        /// "-" where it holds nothing.
        /// </summary>
        protected List<string> ReadPositionTexts(int command = GET_PROPERTIES)
        {
            List<string> texts = new List<string>();
            for (int pos = _min; pos <= _max; pos++)
            {
                string text = ReadText(command, pos.ToString());
                texts.Add(text == null || text.Length == 0 ? "-" : text);
            }
            return texts;
        }

        protected virtual void EventReceived(int cmd, string parm)
        {
            InternalUnit.LogEvent(cmd, parm, this, Name, cmd.ToString());
            string[] token = Tools.Split(parm, " ");
            if (token.Length == 0)
                return;
            OnPositionChanged(int.Parse(token[0]));
        }

        protected void OnPositionChanged(int value)
        {
            if (_positionChanged != null)
                _positionChanged(this, value);
        }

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
            get { return connection.SendReceiveInt(BuildMicroscopeCommand(hardwareId, _getCommand)); }
            set { connection.SendReceive(BuildMicroscopeCommand(hardwareId, _setCommand) + " " + value); }
        }

        public void MoveToAsync(int iPos)
        {
            connection.SendAsync(BuildMicroscopeCommand(hardwareId, _setCommand) + " " + iPos);
        }

        public bool IsCurrentPositionValid
        {
            get
            {
                int pos = Current;
                return pos >= Min && pos <= Max;
            }
        }

        public void Subscribe(ControlChanged handler)
        {
            _positionChanged += handler;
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
    /// A TL filter (61, 62): position 0 out of the light path, 1 in it; "&lt;id&gt;022 2" toggles it.
    /// </summary>
    internal class InternalTLFilter : InternalPositionUnit, TLFilter
    {
        private class Item : TLFilterItem
        {
            private string _name;

            internal Item(string name)
            {
                _name = name;
            }

            public string Name
            {
                get { return _name; }
            }
        }

        private InternalFixList<TLFilterItem> _items = new InternalFixList<TLFilterItem>();

        internal InternalTLFilter(Connection connection, int hardwareId, TypeId type)
            : base(connection, hardwareId, type)
        {
            InternalType.Add(TypeId.MICROSCOPE_TL_FILTER);
            foreach (string text in ReadPositionTexts())
                _items.Items.Add(new Item(text));
        }

        public FixList<TLFilterItem> Items
        {
            get { return _items; }
        }
    }

    internal class InternalTLFieldDiaphragm : InternalPositionUnit, TLFieldDiaphragm
    {
        internal InternalTLFieldDiaphragm(Connection connection, int hardwareId)
            : base(connection, hardwareId, TypeId.IdTLFieldDiaphragm)
        {
        }
    }

    internal class InternalTLApertureDiaphragm : InternalPositionUnit, TLApertureDiaphragm
    {
        internal InternalTLApertureDiaphragm(Connection connection, int hardwareId)
            : base(connection, hardwareId, TypeId.IdTLApertureDiaphragm)
        {
        }
    }

    /// <summary>
    /// The incident-light field diaphragm wheel (94): "&lt;id&gt;032 pos" answers the shape of the
    /// position (0 fully open, 1 partly closed), the number shown for it, and "DF" on the stop for
    /// dark field.
    /// </summary>
    internal class InternalILFieldDiaphragm : InternalPositionUnit, ILFieldDiaphragm
    {
        private class WheelProperty : LFWheelProperty
        {
            private FieldShape _type;
            private int _index;

            internal WheelProperty(FieldShape type, int index)
            {
                _type = type;
                _index = index;
            }

            public FieldShape Type
            {
                get { return _type; }
            }

            public int Index
            {
                get { return _index; }
            }
        }

        private class WheelProperties : LFWheelProperties
        {
            private List<LFWheelProperty> _items;
            private int _min;

            internal WheelProperties(List<LFWheelProperty> items, int min)
            {
                _items = items;
                _min = min;
            }

            /// <summary>
            /// A position outside the wheel shows as a fully open one numbered by the position.
            /// </summary>
            public LFWheelProperty this[int index, IndexName indexName]
            {
                get
                {
                    int i = indexName == IndexName.Position ? index - _min : index;
                    if (i < 0 || i >= _items.Count)
                        return new WheelProperty(FieldShape.FullyOpen, index);
                    return _items[i];
                }
            }
        }

        private WheelProperties _items;
        private bool _isDFDiaphragm;

        internal InternalILFieldDiaphragm(Connection connection, int hardwareId)
            : base(connection, hardwareId, TypeId.IdILFieldDiaphragm)
        {
            List<LFWheelProperty> items = new List<LFWheelProperty>();
            int pos = Min;
            foreach (string text in ReadPositionTexts())
            {
                string[] token = Tools.Split(text, " ");
                int shape = 0;
                int index = pos;
                if (token.Length >= 2)
                {
                    int.TryParse(token[0], out shape);
                    if (!int.TryParse(token[1], out index))
                        index = pos;
                }
                items.Add(new WheelProperty((FieldShape)shape, index));
                _isDFDiaphragm = token.Length >= 3 && token[2] == "DF";
                pos++;
            }
            _items = new WheelProperties(items, Min);
        }

        FieldShape ILFieldDiaphragm.Shape
        {
            get { return _items[Current, IndexName.Position].Type; }
        }

        public LFWheelProperties Items
        {
            get { return _items; }
        }

        /// <summary>
        /// True when the last position of the wheel is the dark-field stop.
        /// </summary>
        public bool IsDFDiaphragm
        {
            get { return _isDFDiaphragm; }
        }
    }

    /// <summary>
    /// The incident-light aperture diaphragm (95) and its oblique illumination, the group 9505x
    /// (a position between ObliqueMin and ObliqueMax); a module that has that group is an oblique
    /// one (MotorizationType.Oblique).
    /// </summary>
    internal class InternalILApertureDiaphragm : InternalPositionUnit, ILApertureDiaphragm
    {
        private const int SET_OBLIQUE = 50;

        private ObliquePosition _oblique;

        /// <summary>
        /// The oblique position, a group of the same module.
        /// </summary>
        private class ObliquePosition : InternalPositionUnit
        {
            internal ObliquePosition(Connection connection, int hardwareId)
                : base(connection, hardwareId, TypeId.IdILApertureDiaphragm, "OBLIQUE", SET_OBLIQUE)
            {
            }
        }

        internal InternalILApertureDiaphragm(Connection connection, int hardwareId)
            : base(connection, hardwareId, TypeId.IdILApertureDiaphragm)
        {
            try
            {
                _oblique = new ObliquePosition(connection, hardwareId);
                motorization = MotorizationType.Oblique;
            }
            catch (CommunicationException e)
            {
                e.Ignore();
            }
        }

        public void SubscribeObliquePosition(ControlChanged handler)
        {
            if (_oblique != null)
                _oblique.Subscribe(handler);
        }

        public int GetExtMode()
        {
            return NativeFluo.GET_EXT_MODE(connection);
        }

        public int ObliqueMin
        {
            get { return _oblique != null ? _oblique.Min : 0; }
        }

        public int ObliqueMax
        {
            get { return _oblique != null ? _oblique.Max : 0; }
        }

        public int ObliqueCurrent
        {
            get { return _oblique != null ? _oblique.Current : 0; }
            set
            {
                if (_oblique != null)
                    _oblique.Current = value;
            }
        }

        public void ObliqueMovToAsync(int iPos)
        {
            if (_oblique != null)
                _oblique.MoveToAsync(iPos);
        }
    }

    /// <summary>
    /// The mirror house of the incident light (55): 1 inclined, 2 straight.
    /// </summary>
    internal class InternalILMirrorHouse : InternalPositionUnit, ILMirrorHouse
    {
        internal InternalILMirrorHouse(Connection connection, int hardwareId)
            : base(connection, hardwareId, TypeId.MICROSCOPE_IL_MIRROR)
        {
        }
    }

    /// <summary>
    /// The condenser turret (82); "&lt;id&gt;032 pos" answers the name of the filter or ring at the
    /// position.
    /// </summary>
    internal class InternalCondenserTurret : InternalPositionUnit, CondenserTurret
    {
        private const int GET_VERSION = 2;

        private Dictionary<int, string> _filters = new Dictionary<int, string>();
        private string _firmwareVersion = "?";

        internal InternalCondenserTurret(Connection connection, int hardwareId)
            : base(connection, hardwareId, TypeId.IdCondenserTurret)
        {
            int pos = Min;
            foreach (string text in ReadPositionTexts())
                _filters.Add(pos++, text);
            string[] answer = connection.SendReceive(BuildMicroscopeCommand(hardwareId, GET_VERSION));
            if (answer.Length >= 2)
                _firmwareVersion = answer[1];
        }

        /// <summary>
        /// The condenser's module type.
        /// </summary>
        public string CondenserName
        {
            get { return Name; }
        }

        public string FirmwareVersion
        {
            get { return _firmwareVersion; }
        }

        public Dictionary<int, string> Filters
        {
            get { return _filters; }
        }
    }

    /// <summary>
    /// The TL polarizer (98): 0 out of the light path, 1 in it.
    /// </summary>
    internal class InternalPolarizer : InternalPositionUnit, Polarizer
    {
        internal InternalPolarizer(Connection connection, int hardwareId)
            : base(connection, hardwareId, TypeId.TLPolarizer)
        {
        }

        public event ControlChanged PositionChanged
        {
            add { Subscribe(value); }
            remove { }
        }
    }

    /// <summary>
    /// The infinity port of the T-house (45): 0 rear, 1 side.
    /// </summary>
    internal class InternalTHouse : InternalPositionUnit, THouse
    {
        internal InternalTHouse(Connection connection, int hardwareId)
            : base(connection, hardwareId, TypeId.IdTHouse)
        {
        }
    }

    /// <summary>
    /// The DIC prism turret (85): "&lt;id&gt;032 pos" answers the prism's name; the fine adjustment
    /// (bias) of the prism in the light path is the group 8505x.
    /// </summary>
    internal class InternalDICTurret : InternalPositionUnit, DICTurret
    {
        private const int SET_FINE_ADJUSTMENT = 50;

        private List<string> _prismNames;
        private FineAdjustmentUnit _fineAdjustment;

        private class FineAdjustmentUnit : InternalPositionUnit, DICFineAdjustment
        {
            internal FineAdjustmentUnit(Connection connection, int hardwareId)
                : base(connection, hardwareId, TypeId.DIC_TURRET, "DIC_BIAS", SET_FINE_ADJUSTMENT)
            {
            }
        }

        internal InternalDICTurret(Connection connection, int hardwareId)
            : base(connection, hardwareId, TypeId.DIC_TURRET)
        {
            _prismNames = ReadPositionTexts();
            try
            {
                _fineAdjustment = new FineAdjustmentUnit(connection, hardwareId);
            }
            catch (CommunicationException e)
            {
                e.Ignore();
            }
        }

        public DICFineAdjustment FineAdjustment
        {
            get { return _fineAdjustment; }
        }

        /// <summary>
        /// "-" for a position outside the turret or without a prism.
        /// </summary>
        public string GetPrismName(int position)
        {
            int i = position - Min;
            if (i < 0 || i >= _prismNames.Count)
                return "-";
            return _prismNames[i];
        }
    }

    #endregion

    #region Lamp functions

    /// <summary>
    /// The TL/IL axis: which lamp lights the specimen (0 TL, 1 IL, 2 UV), the lamp of the lamp
    /// switch ("77025 lamp" switches, "77026" answers lamp and keys and is the event).
    /// </summary>
    internal class InternalTLILAxisSwitcher : InternalUnit, TLILAxisSwitcher
    {
        private const int LampHardwareId = 77;

        private readonly InternalLampSwitchEventProvider _lampswitchEventProvider;

        internal InternalTLILAxisSwitcher(Connection connection, InternalLampSwitchEventProvider lampswitchEventProvider)
            : base(connection)
        {
            name = "TLILAxisSwitcher";
            InternalType.Exposed = TypeId.IdAxisSwitcher;
            motorization = detectMotorization(name);
            control = this;
            _lampswitchEventProvider = lampswitchEventProvider;
        }

        public int Min
        {
            get { return 0; }
        }

        public int Max
        {
            get { return 2; }
        }

        /// <summary>
        /// On Pioneer stands the lamp type of the lamp reply is the axis.
        /// </summary>
        public int Current
        {
            get
            {
                if (NativeMicroscope.Pioneer)
                {
                    LampType lampType;
                    NativeLamp.GET_POS_LAMP(connection, LampHardwareId, out lampType);
                    return (int)lampType;
                }
                return int.Parse(NativeLamp.GET_IL_TL_LAMP(connection)[0]);
            }
            set { NativeLamp.SET_IL_TL_LAMP(connection, value); }
        }

        public void Subscribe(ControlChanged handler)
        {
            if (_lampswitchEventProvider != null)
                _lampswitchEventProvider.AttachEventHandler(handler, LampSwitchMode.LAMP);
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
    /// A shutter of the lamp module: "77032 shutter value" sets it (0 closed, 1 open, 2 toggles),
    /// "77033" answers all shutters (1 TL, 2 IL, 3 UV) and is their event. The lamp mode ("77038" /
    /// "77039", its event) tells whether an external IL light source works its own shutter.
    /// </summary>
    internal class InternalShutter : InternalUnit, Shutter
    {
        private int _shutter;
        private ControlChanged _changed;
        private ControlChanged _extILLightSourceShutterChanged;

        internal InternalShutter(Connection connection, int shutter, TypeId type)
            : base(connection)
        {
            _shutter = shutter;
            name = type == TypeId.IdTLShutter ? "TL_SHUTTER" : type == TypeId.IdILShutter ? "IL_SHUTTER" : "UV_SHUTTER";
            InternalType.Exposed = type;
            motorization = detectMotorization(name);
            control = this;
            connection.EventReceiver.Dispatcher.Add((int)NativeLamp.EventCode.SHUTTER_LAMP, EventReceived);
            connection.EventReceiver.Dispatcher.Add((int)NativeLamp.CC.GET_LAMP_MODE, EventReceived);
        }

        /// <summary>
        /// How many shutters the lamp module has.
        /// </summary>
        internal static int Count(Connection connection)
        {
            try
            {
                return NativeLamp.GET_SHUTTER_LAMP(connection).Length;
            }
            catch (CommunicationException e)
            {
                e.Ignore();
                return 0;
            }
        }

        private void EventReceived(int cmd, string parm)
        {
            InternalUnit.LogEvent(cmd, parm, this, Name, cmd.ToString());
            string[] token = Tools.Split(parm, " ");
            if (cmd == (int)NativeLamp.CC.GET_LAMP_MODE)
            {
                if (token.Length >= 1 && _extILLightSourceShutterChanged != null)
                    _extILLightSourceShutterChanged(this, int.Parse(token[0]));
                return;
            }
            if (token.Length >= _shutter && _changed != null)
                _changed(this, int.Parse(token[_shutter - 1]));
        }

        public int Min
        {
            get { return 0; }
        }

        public int Max
        {
            get { return 1; }
        }

        public int Current
        {
            get { return int.Parse(NativeLamp.GET_SHUTTER_LAMP(connection)[_shutter - 1]); }
            set { NativeLamp.SET_SHUTTER_LAMP(connection, _shutter, value); }
        }

        public int ExtILLightSourceShutter
        {
            get { return NativeLamp.GET_LAMP_MODE(connection); }
        }

        public void Subscribe(ControlChanged handler)
        {
            _changed += handler;
        }

        public void SubscribeExtILLightSourceShutter(ControlChanged handler)
        {
            _extILLightSourceShutterChanged += handler;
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
