using System;

namespace VelmeTro.Embedded
{
    /// <summary>
    /// The hardware model: the one link to the stand (a Connection over MicLink) and the root unit
    /// probed on it, plus the enums and delegates that the units and their callers share.
    /// </summary>
    public class HardwareModel : IDisposable
    {
        #region Value types

        /// <summary>
        /// Steps of the root unit's initialization, reported through InitializeProgress.
        /// </summary>
        public enum InitStatus
        {
            RootUnitInitStart,
            CanBusIsBusyOrSimulMode,
        }

        public delegate void InitializeProgressEventHandler(InitStatus status);

        /// <summary>
        /// A unit's type. A unit answers IsA for every id in its UnitType list.
        /// </summary>
        public enum TypeId
        {
            UNDEF,
            MICROSCOPE,
            STAGE,
            STAGERight,
            NOSEPIECE,
            DIC_TURRET,
            IL_ATTENUATOR,
            LAMP,
            IL_LAMP,
            UV_LAMP,
            LAMPRight,
            TL_IL_LAMP_SWITCH,
            EXACT_ZFOCUS,
            IL_LEDs,
            DaliLED4000Stand,
            MicroscopePorts,
            IdZDrive,
            IdILTurret,
            IdIFW,
            IdTLApertureDiaphragm,
            IdTLShutter,
            IdILShutter,
            IdILFieldDiaphragm,
            IdTLFieldDiaphragm,
            IdILApertureDiaphragm,
            IdMemoryFunction,
            IdFunctionKeys,
            IdUV3Shutter,
            IdAxisSwitcher,
            IdTubePorts,
            IdBasicPortMagchanger,
            IdTLMirror,
            IdTLCCICFilter,
            IdMagChanger,
            IdExternalMagchanger,
            IdOpticSlider,
            IdCondenserTurret,
            IdRightNosepiece2,
            IdLeftNosepiece2,
            IdRightZDrive,
            IdJanusDiaphragm,
            IdSimultanFunction,
            IdTHouse,
            MICROSCOPE_BOTTOMPORT,
            MICROSCOPE_IL_EXCITATION_MANAGER,
            MICROSCOPE_TL_FILTER,
            MICROSCOPE_IL_MIRROR,
            TLFilter1,
            TLFilter2,
            TLPolarizer,
        }

        /// <summary>
        /// Contrasting methods by number: 100 to 199 transmitted light, 200 to 299 incident light,
        /// 300 and above combined methods (203 is IL DIC). Below 100 are the autofocus method names
        /// and the codes no stand offers yet.
        /// </summary>
        public enum Method
        {
            INVALID = -1,
            UNDEF = 0,
            CLEARVIEW_ON = 1,
            BG_SEARCH = 2,
            FWHM = 3,
            MAX_18 = 4,
            MAX_AVERAGE = 5,
            MAX_OVL = 6,
            SHARP = 7,
            MAX_ENERGY_DIFFERENCE = 8,
            TOTAL_CONTRAST = 9,
            SAF = 10,
            DERIVATIVE_DIMENSION_NORM = 11,
            KV_QUOTIENT = 12,
            SAWTOOTH = 13,
            FOUR_RANGE = 14,
            FOUR_GEN = 15,
            FOUR_ENERGY = 16,
            FREE = 20,
            RESERVED1 = 21,
            RESERVED2 = 22,
            RESERVED3 = 23,
            RESERVED4 = 24,
            RESERVED5 = 25,
            RESERVED6 = 26,
            RESERVED7 = 27,
            RESERVED8 = 28,
            RESERVED9 = 29,
            RESERVED10 = 30,
            RESERVED11 = 31,
            RESERVED12 = 32,
            RESERVED13 = 33,
            RESERVED14 = 34,
            RESERVED15 = 35,
            RESERVED16 = 36,
            TL_BF = 100,
            TL_PH = 101,
            TL_DF = 102,
            TL_DIC = 103,
            TL_POL = 104,
            TL_IMC = 105,
            // from here to the end of each range: methods the GUI names that no stand converter
            // produces yet
            TLPlAm = 106,
            IL_BF = 200,
            IL_OBL = 201,
            IL_DF = 202,
            IL_DIC = 203,
            IL_POL = 204,
            Fluo = 205,
            IL_MACRO = 206,
            IL_UV = 207,
            PC = 208,
            IA = 209,
            IL_DIC_NPL = 210,
            ObliqueCondensor = 211,
            ObliqueContrast = 212,
            ObliqueFluorescent = 213,
            ObliqueConfocal = 214,
            ObliqueApo360 = 215,
            APOTOME = 216,
            DMSTOP = 217,
            DFC = 218,
            ILFluorescenceSingleFilter = 219,
            FLUO_PH = 300,
            FLUO_DIC = 301,
            BF_BF = 302,
            CS = 303,
            BF_UV = 304,
            PC_DeltaFL = 305,
            PC_StressFL = 306,
            IC = 307,
            FluoIC = 308,
            DenseFluo = 309,
            CMDC_RC = 310,
            CMDC_DIC = 311,
            CMDC_Pol = 312,
            TLILDF = 313,
        }

        public enum MotorizationType
        {
            Manual,
            Motorized,
            Encoded,
            Oblique,
            MOTORIZED_LARGE_STAGES,
            MOTORIZED_TOUCH_LARGE_STAGES,
            Undefined,
            Software,
            BothKinds,
            PlanApoZDrive,
            PlanApoZDrive_OneLines,
            Motorized_CAM_only,
        }

        public enum PortType
        {
            UNDEF,
            Visual,
            DocTop,
            DocRear,
            LeftPort,
            RightPort,
            BottomPort,
            TopPort,
            SidePort,
            FITPORT,
        }

        /// <summary>
        /// Status of the two autofocus LEDs; the first LED reports Inactive to ZRangeNotSupported,
        /// the second NoOffset to Focus (and Calibrate).
        /// </summary>
        public enum LEDAFStatus
        {
            Undef,
            Inactive,
            OutOfRange,
            Active,
            Calibrate,
            ZRangeNotSupported,
            NoOffset,
            NoFocus,
            Focus,
            eLEDAFSensorOff,
            eLEDAFSensorOn,
            eLEDAFStealthOn,
            eLEDAFSensorFailure,
            eLEDAFControlOff,
            eLEDAFControlOn,
            eLEDAFControlStealthOn,
            eLEDAFControlFailure,
        }

        /// <summary>
        /// The lamp a lamp reply names in its second field, as the stand numbers them.
        /// </summary>
        public enum LampType
        {
            Undef = -1,
            ILT_Lamp = 0,
            IL_Lamp = 1,
            UV_Lamp = 2,
        }

        public enum LampSwitchMode
        {
            LAMP,
            LAMPKEYS,
        }

        public enum LEDSlider
        {
            Undef,
            EL,
            LED,
            LED_EL,
        }

        /// <summary>
        /// Which shutter a shutter button drives: the transmitted-light or the UV shutter of the
        /// TL tile, the incident-light (IllumTL) or the UV (IllumEpi) shutter of the mirror-house
        /// tile; with DarkField the button drives none.
        /// </summary>
        public enum ShutterType
        {
            TransmittedLight,
            UV,
            IllumTL,
            IllumEpi,
            DarkField,
        }

        /// <summary>
        /// Step modes come from the stand as numbers: 0 the speed that follows the objective
        /// (fine), 1 the fixed fast speed (coarse), as Connection configures the hand wheels.
        /// </summary>
        public enum StepMode
        {
            UNDEFINED = -1,
            Fine = 0,
            Coarse = 1,
        }

        public enum Metrics
        {
            Microns,
            mm,
        }

        public enum PropertyId
        {
        }

        /// <summary>
        /// Which side of an FSC stand the hand wheels and the pages drive: none, the left, both
        /// together, or the right.
        /// </summary>
        public enum SyncModus
        {
            None,
            Left,
            Both,
            Right,
        }

        public enum TIRFMode
        {
            none,
            TIRF,
            epiTIRF,
            GSD,
        }

        /// <summary>
        /// Whether the nosepiece serves dry objectives, immersion objectives or both.
        /// </summary>
        public enum ImmDryMode
        {
            Dry,
            Imm,
            Combi,
        }

        /// <summary>
        /// The shape of a position of the incident-light field diaphragm wheel.
        /// </summary>
        public enum FieldShape
        {
            FullyOpen,
            PartiallyOpenByLutex,
        }

        /// <summary>
        /// Fixed positions of the FSC split diaphragm, numbered as the stand reports them
        /// (1 left in, 2 right in, 3 split, 4 mix).
        /// </summary>
        public enum JanusDiaphragmFixPos
        {
            Undefined = 0,
            Left_In = 1,
            Right_In = 2,
            All_In = 3,
            All_Out = 4,
        }

        public delegate void ControlChanged(Unit unit, int value);
        public delegate void ControlChangedFloat(Unit unit, float value);
        public delegate void ControlChangedFloatArray(Unit unit, float[] values);
        public delegate void ContrastingMethodChanged(Unit unit, Method method);
        public delegate void ContrastingMethodConfigChanged(Unit unit);
        public delegate void TirfModeChanged(Unit unit, TIRFMode mode);
        public delegate void InitError(Unit unit);
        public delegate void LEDAFStatusChanged(Unit unit, LEDAFStatus led1, LEDAFStatus led2);
        public delegate void StepModeChangedEventHandler(Unit unit, StepMode stepMode);
        public delegate void StagePosChanged(Unit unit, StagePoint position);
        public delegate void StageLimitChanged(Unit unit, StageRectangle limit);
        public delegate void LEDControlChanged(Unit unit, int ledModuleNumber, int value);
        public delegate void LEDChangedOnOff(Unit unit, bool[] onOff);
        public delegate void LEDSliderChanged(Unit unit, LEDSlider slider);
        public delegate void JanusDiaphragmChanged(Unit unit, DiaphragmValue value);
        public delegate void NosepieceImmDryModeChanged(Unit unit, ImmDryMode mode);
        public delegate void FunctionKeyChanged(Unit unit, FunctionKey key, int value);
        public delegate void StageSavedPos(Unit unit, string[] position);

        #endregion

        #region Singleton

        private static HardwareModel _instance;
        private static readonly object _syncRoot = new object();

        private Connection _connection;
        private RootUnit _rootUnit;
        private bool _disposing;

        public event InitializeProgressEventHandler InitializeProgress;

        private HardwareModel()
        {
            _connection = new Connection();
        }

        /// <summary>
        /// The model of the attached stand. The first read opens the link.
        /// </summary>
        public static HardwareModel Instance
        {
            get
            {
                lock (_syncRoot)
                {
                    if (_instance == null)
                    {
                        _instance = new HardwareModel();
                    }
                    return _instance;
                }
            }
        }

        /// <summary>
        /// True while the link to the stand is up.
        /// </summary>
        public bool Connected
        {
            get { return _connection.IsConnected(); }
        }

        /// <summary>
        /// Set when the program runs without a stand; no root unit is probed then.
        /// </summary>
        public bool DemoMode
        {
            get { return _connection.DemoMode; }
            set { _connection.DemoMode = value; }
        }

        /// <summary>
        /// The root unit of the stand, probed on the first read (node 70, then node 20); null when
        /// no node answers or in demo mode.
        /// </summary>
        public RootUnit RootUnit
        {
            get
            {
                lock (_syncRoot)
                {
                    if (_rootUnit == null && !_connection.DemoMode)
                    {
                        OnInitializeProgress(InitStatus.RootUnitInitStart);
                        _rootUnit = InternalRootUnit.Probe(_connection, new InternalRootUnit.DisposeDelegate(OnRootUnitDisposed));
                        if (_rootUnit == null)
                        {
                            OnInitializeProgress(InitStatus.CanBusIsBusyOrSimulMode);
                        }
                        // Modules that did not finish their initialization are reported once; the
                        // stand is kept with the units that did.
                        InternalBasicMicroscope stand = _rootUnit as InternalBasicMicroscope;
                        string[] notInitialized = stand != null ? stand.NotInitializedModules : new string[0];
                        if (notInitialized.Length > 0)
                        {
                            throw new InitializationTimeoutException(notInitialized);
                        }
                    }
                    return _rootUnit;
                }
            }
        }

        /// <summary>
        /// Releases the root unit and its units; the next read of RootUnit probes the stand again.
        /// </summary>
        public void Reset()
        {
            RootUnit root;
            lock (_syncRoot)
            {
                root = _rootUnit;
            }
            if (root != null)
            {
                root.Dispose();
            }
        }

        public void Dispose()
        {
            lock (_syncRoot)
            {
                _disposing = true;
                if (_rootUnit != null)
                {
                    _rootUnit.Dispose();
                }
                _connection.Dispose();
                if (_instance == this)
                {
                    _instance = null;
                }
            }
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposing the root unit closes its connection, so a new one is opened for the next
        /// probe unless the model itself is being disposed.
        /// </summary>
        private void OnRootUnitDisposed()
        {
            lock (_syncRoot)
            {
                _rootUnit = null;
                if (!_disposing)
                {
                    bool demoMode = _connection.DemoMode;
                    _connection = new Connection();
                    _connection.DemoMode = demoMode;
                }
            }
        }

        private void OnInitializeProgress(InitStatus status)
        {
            if (InitializeProgress != null)
            {
                InitializeProgress(status);
            }
        }

        #endregion

        #region Display

        public int DisplayBrightness
        {
            get { return _connection.GetDisplayBrightness(); }
            set { _connection.SetDisplayBrightness(value); }
        }

        public int MaxDisplayBrightness
        {
            get { return _connection.GetDisplayMaxBrightness(); }
        }

        public void BacklightOn()
        {
            _connection.BacklightOn();
        }

        public void BacklightOff()
        {
            _connection.BacklightOff();
        }

        #endregion
    }
}
