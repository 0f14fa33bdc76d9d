using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using static VelmeTro.Embedded.HardwareModel;

namespace VelmeTro.Embedded
{
    /// <summary>
    /// Commands of the fluorescence module (78) that concern all incident-light controls: which of
    /// them drives the light ("78056 mode" sets it, "78057" answers it and is its event: 0 the FIM,
    /// 1 the IFW, 2 the ExM or the optic grid).
    /// </summary>
    internal static class NativeFluo
    {
        internal const int EXT_MODE_EVENT = 78057;

        public static void SET_EXT_MODE(Connection connection, int mode)
        {
            connection.SendReceive("78056 " + mode);
        }

        public static int GET_EXT_MODE(Connection connection)
        {
            return connection.SendReceiveInt("78057");
        }
    }

    /// <summary>
    /// A filter cube of the IL turret, read once from "78032 pos para": 1 name, 2 article number,
    /// 3 emitter bands ("BGR", "-" for none), 4 the methods it serves (flags as "70026" answers
    /// them), 5 the wavelengths of the LEDs it takes, 6 "S" for a TIRF scanner cube.
    /// </summary>
    internal class InternalILTurretCube : ILTurretCube
    {
        private string _name;
        private string _articleNo;
        private string _emitterBands;
        private string _tirfScanner;
        private string[] _ledWavelength;
        private IdBasedList<EnumValueAsObject<Method>, Method> _methods;

        internal InternalILTurretCube(string name, string articleNo, string emitterBands, string methods, string ledWavelength, string tirfScanner, CompoundMethods compoundMethods)
        {
            _name = Text(name);
            _articleNo = Text(articleNo);
            _emitterBands = Text(emitterBands);
            _tirfScanner = Text(tirfScanner);
            _ledWavelength = Words(ledWavelength);
            _methods = compoundMethods != null ? compoundMethods.Parse(methods) : new InternalIdBasedList<EnumValueAsObject<Method>, Method>();
        }

        private static string Text(string text)
        {
            return text == null || text.Length == 0 ? "-" : text;
        }

        private static string[] Words(string text)
        {
            if (text == null || text == "-")
                return new string[0];
            return Tools.Split(text, " ");
        }

        public string Name
        {
            get { return _name; }
        }

        public string ArticleNo
        {
            get { return _articleNo; }
        }

        public string EmmitterBands
        {
            get { return _emitterBands; }
        }

        public string CubeTirfScanner
        {
            get { return _tirfScanner; }
        }

        public string[] LEDWavelength
        {
            get { return _ledWavelength; }
        }

        public IdBasedList<EnumValueAsObject<Method>, Method> Methods
        {
            get { return _methods; }
        }
    }

    /// <summary>
    /// The IL turret of the fluorescence module (78) with its cubes. "78026 pos" names the cube to
    /// go to with the next fluorescence method; "78040" reports a new turret configuration (2: a
    /// turret the stand cannot identify was inserted), after which the cubes are read again.
    /// </summary>
    internal class InternalILTurret : InternalPositionUnit, ILTurret
    {
        private const int SET_AIMED_POS = 26;
        private const int GET_CONFIGURATION = 40;

        private CompoundMethods _compoundMethods;
        private InternalFixList<ILTurretCube> _cubes;
        private ControlChanged _configChanged;

        internal InternalILTurret(Connection connection, int hardwareId, CompoundMethods compoundMethods)
            : base(connection, hardwareId, TypeId.IdILTurret)
        {
            _compoundMethods = compoundMethods;
            _cubes = ReadCubes();
            connection.EventReceiver.Dispatcher.Add(int.Parse(BuildMicroscopeCommand(hardwareId, GET_CONFIGURATION)), ConfigurationReceived);
        }

        private InternalFixList<ILTurretCube> ReadCubes()
        {
            InternalFixList<ILTurretCube> cubes = new InternalFixList<ILTurretCube>();
            for (int pos = Min; pos <= Max; pos++)
            {
                cubes.Items.Add(new InternalILTurretCube(
                    ReadText(GET_PROPERTIES, pos + " 1"),
                    ReadText(GET_PROPERTIES, pos + " 2"),
                    ReadText(GET_PROPERTIES, pos + " 3"),
                    ReadText(GET_PROPERTIES, pos + " 4"),
                    ReadText(GET_PROPERTIES, pos + " 5"),
                    ReadText(GET_PROPERTIES, pos + " 6"),
                    _compoundMethods));
            }
            return cubes;
        }

        private void ConfigurationReceived(int cmd, string parm)
        {
            InternalUnit.LogEvent(cmd, parm, this, Name, cmd.ToString());
            string[] token = Tools.Split(parm, " ");
            if (token.Length == 0)
                return;
            _cubes = ReadCubes();
            if (_configChanged != null)
                _configChanged(this, int.Parse(token[0]));
        }

        public FixList<ILTurretCube> Cubes
        {
            get { return _cubes; }
        }

        public void SubscribeConfigChanged(ControlChanged handler)
        {
            _configChanged += handler;
        }

        public void SetAimedPos(int iPos)
        {
            connection.SendReceive(BuildMicroscopeCommand(hardwareId, SET_AIMED_POS) + " " + iPos);
        }

        /// <summary>
        /// "-" for a position outside the turret.
        /// </summary>
        public string GetCubeName(int pos)
        {
            int i = pos - Min;
            if (i < 0 || i >= _cubes.Count)
                return "-";
            return _cubes[i].Name;
        }
    }

    /// <summary>
    /// A control of the incident light that drives it while the fluorescence module's mode is its
    /// own; when the mode switches to it, it reports its value.
    /// </summary>
    internal abstract class InternalExtModeUnit : InternalPositionUnit
    {
        private int _extMode;
        protected List<string> descriptions = new List<string>();

        protected InternalExtModeUnit(Connection connection, int hardwareId, TypeId type, string name, int setCommand, int extMode)
            : base(connection, hardwareId, type, name, setCommand)
        {
            _extMode = extMode;
            connection.EventReceiver.Dispatcher.Add(NativeFluo.EXT_MODE_EVENT, ExtModeReceived);
        }

        private void ExtModeReceived(int cmd, string parm)
        {
            string[] token = Tools.Split(parm, " ");
            if (token.Length == 0 || !DrivesLight(int.Parse(token[0])))
                return;
            OnPositionChanged(Current);
        }

        /// <summary>
        /// Whether the control drives the light in the given mode.
        /// </summary>
        protected virtual bool DrivesLight(int extMode)
        {
            return extMode == _extMode;
        }

        public void ActivateExtMode()
        {
            NativeFluo.SET_EXT_MODE(connection, _extMode);
        }

        public int GetExtMode()
        {
            return NativeFluo.GET_EXT_MODE(connection);
        }

        public ReadOnlyCollection<string> ControlDescriptions
        {
            get { return descriptions.AsReadOnly(); }
        }
    }

    /// <summary>
    /// The fluorescence intensity manager, the group 7805x of the fluorescence module; "78054 pos"
    /// names each step.
    /// </summary>
    internal class InternalFIM : InternalExtModeUnit, FIM
    {
        private const int SET_FIM = 50;
        private const int GET_DESCRIPTION = 54;

        internal InternalFIM(Connection connection, int hardwareId)
            : base(connection, hardwareId, TypeId.IL_ATTENUATOR, "FIM", SET_FIM, 0)
        {
            descriptions = ReadPositionTexts(GET_DESCRIPTION);
        }
    }

    /// <summary>
    /// The fast filter wheel (54); "&lt;id&gt;032 pos" answers the colour of the filter (R, G, B).
    /// </summary>
    internal class InternalIFW : InternalExtModeUnit, IFW
    {
        internal InternalIFW(Connection connection, int hardwareId)
            : base(connection, hardwareId, TypeId.IdIFW, null, POS_ABS, 1)
        {
            descriptions = ReadPositionTexts();
        }
    }

    /// <summary>
    /// The excitation manager, the group 7806x of the fluorescence module.
    /// </summary>
    internal class InternalEXM : InternalExtModeUnit, EXM
    {
        private const int SET_EXM = 60;

        internal InternalEXM(Connection connection, int hardwareId)
            : base(connection, hardwareId, TypeId.IdExternalMagchanger, "ExM", SET_EXM, 2)
        {
            InternalType.Add(TypeId.MICROSCOPE_IL_EXCITATION_MANAGER);
        }
    }

    /// <summary>
    /// The optic grid (SID), the group 7807x of the fluorescence module; "78074 pos" names each
    /// grid, "78075" tells whether the grid slider is in (1) and is its event.
    /// </summary>
    internal class InternalOpticGrid : InternalExtModeUnit, OpticGrid
    {
        private const int SET_GRID = 70;
        private const int GET_DESCRIPTION = 74;
        private const int GET_SLIDER = 75;

        private ControlChanged _sliderChanged;

        internal InternalOpticGrid(Connection connection, int hardwareId)
            : base(connection, hardwareId, TypeId.IdOpticSlider, "SID", SET_GRID, 2)
        {
            descriptions = ReadPositionTexts(GET_DESCRIPTION);
            connection.EventReceiver.Dispatcher.Add(int.Parse(BuildMicroscopeCommand(hardwareId, GET_SLIDER)), SliderReceived);
        }

        private void SliderReceived(int cmd, string parm)
        {
            InternalUnit.LogEvent(cmd, parm, this, Name, cmd.ToString());
            string[] token = Tools.Split(parm, " ");
            if (token.Length > 0 && _sliderChanged != null)
                _sliderChanged(this, int.Parse(token[0]));
        }

        /// <summary>
        /// The grid shares its mode with the ExM; it drives the light while its slider is in.
        /// </summary>
        protected override bool DrivesLight(int extMode)
        {
            return base.DrivesLight(extMode) && GetOpticGridSlider();
        }

        public void SubscribeOpticSliderGrid(ControlChanged handler)
        {
            _sliderChanged += handler;
        }

        public bool GetOpticGridSlider()
        {
            return connection.SendReceiveInt(BuildMicroscopeCommand(hardwareId, GET_SLIDER)) == 1;
        }
    }
}
