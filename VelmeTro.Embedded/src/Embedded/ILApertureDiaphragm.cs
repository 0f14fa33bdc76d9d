/*
 * Declares the integer command codes used to address three hardware units and the contracts for
 * the microscope's units, caches and property values. Each Native class holds one int-backed enum
 * whose members sit in a numeric block of their own. Most unit interfaces extend Unit, IDisposable
 * and BasicControl and add Subscribe methods that take a delegate, so callers register handlers on
 * the interface and the implementing class decides when to raise them. Unit, UnitType, IdBasedList
 * and the Property types together let a unit be described as a tree of child units and typed
 * property values.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using static VelmeTro.Embedded.HardwareModel;
using System.Collections.ObjectModel;

namespace VelmeTro.Embedded
{
    #region Native

    /// <summary>
    /// Command codes for the IL aperture diaphragm in the 95000 block; being int-backed, each
    /// member converts to its number with a plain cast.
    /// </summary>
    internal static class NativeILApertureDiaphragm
    {
        public enum CC : int
        {
            // general
            GET_MODUL_TYPE = 95001,
            GET_VERSION = 95002,
            SET_EVENTS = 95003,
            GET_STATUS = 95004,
            SET_MAN_ON_OFF = 95005,
            GET_MAN_ON_OFF = 95006,
            RESET_UNIT = 95007,
            CHECK_PROG = 95008,
            START_DLD = 95009,
            DATA_DLD = 95010,
            BREAK_DLD = 95011,
            SET_MODUL_TYPE = 95012,

            // AP_WHEEL
            INIT_APWHEEL = 95020,
            BREAK_APWHEEL = 95021,
            POS_ABS_APWHEEL = 95022,
            GET_POS_APWHEEL = 95023,
            POS_REL_APWHEEL = 95024,
            GET_MAX_POS_APWHEEL = 95027,
            GET_MIN_POS_ = 95028,
            GET_APWHEEL_PROPERTIES = 95032,
            POS_VERIFY = 95060,

            /// <summary>
            /// The shutter codes form a separate run at 95080 to 95082, away from the wheel codes.
            /// </summary>
            SET_IL_SHUTTER = 95080,
            GET_IL_SHUTTER = 95081,
            SET_IL_SHUTTER_EVENTS = 95082,
        }
    }

    /// <summary>
    /// Command codes for the Y drive in the 73000 block, with the same general layout as the other
    /// tables: codes 001 to 007 for general unit commands and 020 onward for the axis.
    /// </summary>
    internal static class NativeYDrive
    {
        public enum CC : int
        {
            // Yhandle
            GET_MODUL_TYPE = 73001,
            GET_VERSION = 73002,
            SET_EVENTS = 73003,
            GET_STATUS = 73004,
            SET_MAN_ON_OFF = 73005,
            GET_MAN_ON_OFF = 73006,
            RESET_UNIT = 73007,
            INIT_Y = 73020,
            BREAK_Y = 73021,
            POS_ABS_Y = 73022,
            GET_POS_Y = 73023,
            POS_REL_Y = 73024,
            POS_CONST_Y = 73025,
            SET_Y1_LIMIT = 73026,
            SET_Y2_LIMIT = 73027,
            GET_Y1_LIMIT = 73028,
            GET_Y2_LIMIT = 73029,
            SET_RAMP_Y = 73030,
            GET_RAMP_Y = 73031,
            SET_SPEED_Y = 73032,
            GET_SPEED_Y = 73033,
            GET_CONVERSION_FACTOR_Y = 73034,
            GET_MIN_SPEED_Y = 73035,
            GET_MAX_SPEED_Y = 73036,
            GET_SPEED_CONVERSION_FACTOR_Y = 73037,
            GET_MIN_RANGE_Y = 73040,
            GET_MAX_RANGE_Y = 73041,
            SET_YHWHEEL_DIR = 73058, //YHandle Direction
            GET_YHWHEEL_DIR = 73059, //YHandle Direction
        }
    }

    /// <summary>
    /// Command codes for the focus drive in the 71000 block; general and download commands occupy
    /// 001 to 011 and axis commands start at 020.
    /// </summary>
    internal static class NativeZDrive
    {
        public enum CC : int
        {
            // Focus
            GET_MODUL_TYPE = 71001,
            GET_VERSION = 71002,
            SET_EVENTS = 71003,
            GET_STATUS = 71004,
            SET_MAN_ON_OFF = 71005,
            GET_MAN_ON_OFF = 71006,
            RESET_UNIT = 71007,
            CHECK_PROG = 71008,
            START_DLD = 71009,
            DATA_DLD = 71010,
            BREAK_DLD = 71011,
            INIT_Z = 71020,
            BREAK_Z = 71021,
            POS_ABS_Z = 71022,
            GET_POS_Z = 71023,
            POS_REL_Z = 71024,
            POS_CONST_Z = 71025,
            SET_LOW_LIMIT = 71026,
            SET_FOCUS = 71027,
            GET_LOW_LIMIT = 71028,
            GET_FOCUS = 71029,
            SET_RAMP_Z = 71030,
            GET_RAMP_Z = 71031,
            SET_SPEED_Z = 71032,
            GET_SPEED_Z = 71033,
            POS_FOCUS = 71034,
            POS_LOW_LIMIT = 71035,
            SET_ACT_LOW_LIMIT = 71037,
            SET_ACT_FOCUS = 71038,
            GET_CONVERSION_FACTOR_Z = 71042,
            SET_LMD_INSP_MODE = 71045,
            RESET_LMD_INSP_MODE = 71046,
            GET_LMD_INSP_MODE = 71047,
            GET_MIN_RAMP_Z = 71048,
            GET_MAX_RAMP_Z = 71049,
            SET_Z_STEP_MODE = 71050,
            GET_Z_STEP_MODE = 71051,
            SET_FOCUS_LIMIT_ACTIVE = 71053,
            GET_FOCUS_LIMIT_ACTIVE = 71054,
            SET_UPPER_LIMIT = 71055,
            GET_UPPER_LIMIT = 71056,
            SET_XYZ_STEP_MODE = 71057,
            GET_MIN_SPEED_Z = 71058,
            GET_MAX_SPEED_Z = 71059,
            SET_Z_INIT_MODE = 71065,
            GET_Z_INIT_MODE = 71066,
            /// <summary>
            /// The four low-current entries use the 72000 block rather than 71000, so a check on
            /// the range 71000 to 71999 does not include them.
            /// </summary>
            SET_LOWCURRENT_MODE = 72067,
            GET_LOWCURRENT_MODE = 72068,
            SET_LOWCURRENT_FACTOR = 72069,
            GET_LOWCURRENT_FACTOR = 72070,
        }
    }
    #endregion

    #region Cache

    /// <summary>
    /// Declares a single-slot cache for one int: store a value, compare a candidate with it, read
    /// it, query whether it holds a value, and clear it; how validity and change are judged is up
    /// to each implementer.
    /// </summary>
    internal interface ICacheIntegerValue
    {
        void CacheValue(int iValue);
        bool HasCachedValueChanged(int iValue);
        int GetCachedValue();
        bool IsCachedValueValid();
        void ResetCache();
    }

    /// <summary>
    /// Same contract as ICacheIntegerValue, with Method in place of int for the stored and compared
    /// value.
    /// </summary>
    internal interface ICacheMethodValue
    {
        void CacheValue(Method methValue);
        bool HasCachedValueChanged(Method methValue);
        Method GetCachedValue();
        bool IsCachedValueValid();
        void ResetCache();
    }

    #endregion

    #region Units

    /// <summary>
    /// Adds a handler subscription, a pair of ext-mode members and a list of control descriptions;
    /// ReadOnlyCollection stops callers from adding or removing descriptions through this property.
    /// </summary>
    public interface IFW : Unit, IDisposable, BasicControl
    {
        void Subscribe(ControlChanged handler);
        void ActivateExtMode();
        int GetExtMode();
        ReadOnlyCollection<string> ControlDescriptions { get; }
    }

    /// <summary>
    /// ILApertureDiaphragm
    /// </summary>
    public interface ILApertureDiaphragm : Unit, IDisposable, BasicControl
    {
        void Subscribe(ControlChanged handler);
        void SubscribeObliquePosition(ControlChanged handler);
        int GetExtMode();

        // Go to absolute aperture diaphragm position
        void MoveToAsync(int iPos);
        /// <summary>
        /// Oblique position has its own bounds and current value, apart from the aperture position
        /// that MoveToAsync targets; ObliqueCurrent can be set directly and ObliqueMovToAsync is a
        /// second way to request a target.
        /// </summary>
        int ObliqueMin { get; }
        int ObliqueMax { get; }
        int ObliqueCurrent { get; set; }
        void ObliqueMovToAsync(int iPos);
    }

    /// <summary>
    /// Pos and Index are separate members, so an item's position value and its list index need not
    /// be the same number.
    /// </summary>
    internal interface ILApertureDiaphragmItem
    {
        string Name { get; }
        string Type { get; }
        int Pos { get; }
        int Index { get; }
    }

    public interface ILFieldDiaphragm : Unit, IDisposable, BasicControl
    {
        void Subscribe(ControlChanged handler);
        /// <summary>
        /// Obsolete with error set to true makes any compiled use of Shape a compile error, yet
        /// every implementer must still provide the member because it remains in the interface.
        /// </summary>
        [Obsolete("Obsolete", true)]
        FieldShape Shape { get; }
        void MoveToAsync(int iPos);
        LFWheelProperties Items { get; }
        bool IsDFDiaphragm { get; }
    }

    public interface ILMirrorHouse : Unit, IDisposable, BasicControl
    {
        void Subscribe(ControlChanged handler);
    }

    public interface ILTurret : Unit, IDisposable, BasicControl
    {
        /// <summary>
        /// Cubes is a fixed list of cube descriptions, and GetCubeName looks up a name by a
        /// position argument.
        /// </summary>
        FixList<ILTurretCube> Cubes { get; }
        void Subscribe(ControlChanged handler);
        void SubscribeConfigChanged(ControlChanged handler);
        void SetAimedPos(int iPos);
        string GetCubeName(int pos);
    }

    public interface ILTurretCube
    {
        string Name { get; }
        string ArticleNo { get; }
        string EmmitterBands { get; }
        string CubeTirfScanner { get; }
        string[] LEDWavelength { get; }
        /// <summary>
        /// The methods of a cube are a list of Method values wrapped as objects and keyed by
        /// Method, so Find takes a Method and returns the matching entry.
        /// </summary>
        IdBasedList<EnumValueAsObject<Method>, Method> Methods { get; }
    }

    /// <summary>
    /// Adds lookup by id to a fixed list; IdType is the key type, for example Method for method
    /// lists, PropertyId for properties and TypeId for child units.
    /// </summary>
    public interface IdBasedList<T, IdType> : FixList<T>, IEnumerable<T>, System.Collections.IEnumerable
    {
        T Find(IdType id);
    }

    /// <summary>
    /// Tells whether an int is meant as a zero-based list index (0) or as a position value (1).
    /// </summary>
    public enum IndexName : int
    {
        ListIndex = 0,
        Position = 1,
    }

    /// <summary>
    /// The two Subscribe overloads differ only by delegate type, so a lambda or method group passed
    /// to Subscribe has to match exactly one of the two signatures.
    /// </summary>
    public interface JanusDiaphragm : Unit, IDisposable, BasicControl
    {
        void Subscribe(JanusDiaphragmChanged handler);
        void Subscribe(ControlChanged handler);
        JanusDiaphragmFixPos GetFixPosDiaph();
        void SetFixPosDiaph(JanusDiaphragmFixPos position);
        DiaphragmValue Current { get; set; }
        DiaphragmValue Min { get; }
        DiaphragmValue Max { get; }
        void PosConstBarAsync(int speed);
        void PosConstGapAsync(int speed);
        void StopMovingAsync();
        /// <summary>
        /// GetMiddlePosition is a read-only property despite its Get prefix, while
        /// SetMiddlePosition takes no argument.
        /// </summary>
        DiaphragmValue GetMiddlePosition { get; }
        void SetMiddlePosition();
    }

    /// <summary>
    /// Autofocus unit with separate subscriptions for mirror, mode, control status, PSD value, zone
    /// range and global changes, each taking its own delegate type.
    /// </summary>
    public interface LEDAutofocus : Unit, IDisposable, BasicControl
    {
        void SubscribeLEDAFMirrorChanged(ControlChanged handler);
        void SubscribeLEDAFModeChanged(ControlChanged handler);
        void SubscribeLEDAFControlChanged(LEDAFStatusChanged handler);
        void SubscribeLEDAFPSDValueChanged(ControlChangedFloat handler);
        void SubscribeLEDAFZoneRangeChanged(ControlChangedFloatArray handler);
        void SubscribeLEDAFGlobalChanged(ControlChanged handler);
        int GlobalControl { get; }
        float GetActPSDOffset { get; }
        float MaxZoneRange { get; }
        float MinZoneRange { get; }
        void SetActPSDOffset();
        int PosAbsMirror { get; set; }
        int MaxMirrorPos { get; }
        int MinMirrorPos { get; }
        int GetAFConfigurationMode { get; }
        /// <summary>
        /// The property shares its name with its element type, so inside an implementing class the
        /// name LEDAFStatus can refer to either, depending on context.
        /// </summary>
        LEDAFStatus[] LEDAFStatus { get; }
        /// <summary>
        /// PosPSDValue returns a bool, while PosPSDValueAsync returns nothing; the hold flag is
        /// passed as an int rather than a bool.
        /// </summary>
        bool PosPSDValue(float nPSDValue, int bHold);
        void PosPSDValueAsync(float nPSDValue, int bHold);
        void SetACTPSDValueAndHold(bool bPosRange);
        string CalibrateObjektive();
        bool AFSearchMode { get; set; }
        void BreakSearch();
        /// <summary>
        /// These three queries take an objective position, so zone limits and zone count are given
        /// per objective rather than for the active one only.
        /// </summary>
        float MaxObjectiveZoneRange(int nObjectivePos);
        float MinObjectiveZoneRange(int nObjectivePos);
        int MaxZoneNumber(int nObjectivePos);
        string FirmwareVersion { get; }
    }

    /// <summary>
    /// Lamp offers two ways to receive changes: the Subscribe methods and the IntensityChanged and
    /// StepModeChanged events; UnSubscribeAll is the one member declared for removing handlers.
    /// </summary>
    public interface Lamp : Unit, IDisposable, BasicControl
    {
        void Subscribe(ControlChanged handler);
        void Subscribe(StepModeChangedEventHandler handler);
        void SubscribeLampReducedDurabillityLeft(ControlChanged handler);
        void SubscribeLampReducedDurabillityRight(ControlChanged handler);
        void SubscribeObliqueMode(ControlChanged handler);
        void MoveToAsync(int iPos);
        void IncreaseStep(int value);
        void DecreaseStep(int value);
        StepMode StepMode { get; set; }
        int ObliqueMode { get; set; }
        bool GetLampReducedDurabillity();
        /// <summary>
        /// An event in an interface obliges implementers to provide add and remove, so callers can
        /// attach handlers with += as well as through Subscribe.
        /// </summary>
        event ControlChanged IntensityChanged;
        event StepModeChangedEventHandler StepModeChanged;
        void UnSubscribeAll();
    }

    public interface Magchanger : Unit, IDisposable, BasicControl
    {
        void Subscribe(ControlChanged handler);
        void SubscribeMagCalibration(ControlChanged handler);
        /// <summary>
        /// Items lists the changer positions, each with a name and a Magnification.
        /// </summary>
        FixList<MagchangerItem> Items { get; }
        int GetJanusMagCalibration();
    }

    public interface MagchangerItem
    {
        string Name { get; }
        Magnification Magnification { get; }
    }

    public interface Magnification
    {
        string ToString();
        double ToDouble();
    }

    /// <summary>
    /// Lets an item answer whether it carries a given id, the kind of test an id-keyed Find can be
    /// built on.
    /// </summary>
    internal interface MatchesId<IdType>
    {
        bool MatchesId(IdType id);
    }

    /// <summary>
    /// MemoryFunction stores and clears numbered positions; Changed and Called are separate events,
    /// and implementers decide when to raise each.
    /// </summary>
    public interface MemoryFunction : Unit, IDisposable, BasicControl
    {
        void Subscribe(ControlChanged handler);
        FixList<MemoryPosition> MemoryPositions { get; }
        void ClearPosition(int iPosition);
        void StorePosition(int iPosition);
        event ControlChanged Changed;
        event ControlChanged Called;
    }

    /// <summary>
    /// A stored position records method, objective position and IL turret position, and Clear
    /// empties it.
    /// </summary>
    public interface MemoryPosition
    {
        int Position { get; }
        Method Method { get; }
        int ObjectivePos { get; }
        int ILTurretPos { get; }
        void Clear();
    }

    /// <summary>
    /// Converts between integer control units and metric values; because ToControl returns an int,
    /// converting a metric value with a fractional part in control units and back can give a
    /// different number.
    /// </summary>
    public interface MetricsConverter
    {
        Metrics Id { get; }
        double ToMetrics(int controlValue);
        int ToControl(double metricsValue);
    }

    /// <summary>
    /// The root microscope contract extends RootUnit, unlike the per-device interfaces, and adds
    /// method, TIRF and DIC shearing data together with settings operations.
    /// </summary>
    public interface Microscope : RootUnit, Unit, IDisposable, BasicMicroscope
    {
        void Subscribe(ContrastingMethodChanged handler);
        void SubscribeMethodsConfig(ContrastingMethodConfigChanged handler);
        void SubscribeTIRFMode(TirfModeChanged handler);
        TIRFMode GetTirfMode();
        DICShearingPairList GetDICShearingPairs(int objpos);
        DICShearingPairList GetDICShearingPairsIL(int objpos);
        event InitError InitError;
        DICShearingTable DICShearing { get; }
        DICShearingTable DICShearingIL { get; }
        ContrastingMethods Methods { get; }
        bool IsPioneerM { get; }
        void SetDICShearing(int value, string axis);
        string GetCustomerSettings();
        void SetCustomerSettings(string settings);
        void CopySettings(int v);
        void ClearSettings(int c);
        void SetConfigurationMode(bool configurationActive, bool configurationChanged);
        void SetDecoderLMDInspMode();
        void DisableLMDInspMode();
        void SetPultID();
        void SetInterfaceManBit(bool ManBit);
    }

    /// <summary>
    /// A second root contract that adds only the Parzentrizitaet value, which can be read and set.
    /// </summary>
    public interface MicroscopeJanus : RootUnit, Unit, IDisposable, BasicMicroscope
    {
        int Parzentrizitaet { get; set; }
    }

    public interface MicroscopePortInfo
    {
        double PortMagnification { get; }
        PortType PortType { get; }
        BasicMicroscopePort Parent { get; }
    }

    /// <summary>
    /// Ports is a Dictionary keyed by PortType, so it holds at most one MicroscopePortInfo for each
    /// port type.
    /// </summary>
    public interface MicroscopePorts : Unit, IDisposable
    {
        void Subscribe(ControlChanged handler);
        Dictionary<PortType, MicroscopePortInfo> Ports { get; }
        FixList<double> AllPortMag { get; }
    }

    /// <summary>
    /// Nosepiece exposes its objectives and an immersion or dry mode; ObjectiveSupportsMethod takes
    /// a nosepiece position and a Method.
    /// </summary>
    public interface Nosepiece : Unit, IDisposable, BasicControl
    {
        FixList<Objective> Objectives { get; }
        ImmDryMode ImmDryMode { get; set; }
        bool IsManualControlEnabled { get; }
        bool IsCurrentPositionValid { get; }
        void SubscribeNosepieceImmDryMode(NosepieceImmDryModeChanged handler);
        void Subscribe(ControlChanged handler);
        void Dip();
        bool ObjectiveSupportsMethod(int objpos, Method method);
    }

    /// <summary>
    /// ObjecrivesJanus is the member name as declared, so implementers and callers must use that
    /// exact spelling.
    /// </summary>
    public interface NosepieceJanus : Unit, IDisposable, BasicControl
    {
        FixList<ObjectiveJanus> ObjecrivesJanus { get; }
        int CurrentStepSize { get; set; }
        void Subscribe(ControlChanged handler);
        void SubscribeStepSize(ControlChanged handler);
    }

    public interface Objective
    {
        Magnification Magnification { get; }
        string ArticleNo { get; }
        IdBasedList<EnumValueAsObject<Method>, Method> Methods { get; }
        ObjectiveImmDryMode ImmDryMode { get; }
        int GetDICPos(Method method);
        int GetKondensorPos(Method method);
        bool IsLEDAFPossible { get; }
        float MinPSDValue { get; }
        float MaxPSDValue { get; }
        float NumericAperture { get; }
    }

    /// <summary>
    /// Imm, Dry and Combi are three separate flags rather than one enum, so any combination of them
    /// can be reported.
    /// </summary>
    public interface ObjectiveImmDryMode
    {
        bool Imm { get; }
        bool Dry { get; }
        bool Combi { get; }
    }

    public interface ObjectiveJanus
    {
        Magnification Magnification { get; }
        int Position { get; }
        string ArticleNo { get; }
        double Aperture { get; }
        void SetParzentrizitaetX(int pos, int parzentrizitaet);
        void SetParzentrizitaetY(int pos, int parzentrizitaet);
    }

    public interface OpticGrid : Unit, IDisposable, BasicControl
    {
        void Subscribe(ControlChanged handler);
        void SubscribeOpticSliderGrid(ControlChanged handler);
        ReadOnlyCollection<string> ControlDescriptions { get; }
        void ActivateExtMode();
        bool GetOpticGridSlider();
    }

    public interface Polarizer : Unit, IDisposable, BasicControl
    {
        void Subscribe(ControlChanged handler);
        event ControlChanged PositionChanged;
    }

    public interface PortMagchanger : Magchanger, Unit, IDisposable, BasicControl
    {
        void Subscribe(ControlChanged handler);
    }

    /// <summary>
    /// A property pairs an id with a value; values can be scalars (int, string, methods), arrays of
    /// values, or nested property lists, which together form a tree.
    /// </summary>
    public interface Property
    {
        PropertyId Id { get; }
        PropertyValue Value { get; }
    }

    public interface PropertyValue
    {
        bool ReadOnly { get; }
    }

    public interface PropertyValueArray : PropertyValue
    {
        FixList<PropertyValue> Values { get; }
    }

    public interface PropertyValueInt : PropertyValueScalar
    {
        int Number { get; set; }
    }

    public interface PropertyValueMethods : PropertyValueScalar
    {
        IdBasedList<EnumValueAsObject<Method>, Method> Methods { get; }
    }

    /// <summary>
    /// Holding a keyed list of properties makes a property value able to contain further
    /// properties, so the tree can nest to any depth.
    /// </summary>
    public interface PropertyValueProperties : PropertyValue
    {
        IdBasedList<Property, PropertyId> Properties { get; }
    }

    public interface PropertyValueScalar
    {
        string ValueToString();
    }

    public interface PropertyValueString : PropertyValueScalar
    {
        string Text { get; set; }
    }

    /// <summary>
    /// The indexer takes a position, which may start at Min rather than zero; enumeration yields
    /// position and value pairs.
    /// </summary>
    public interface ReadOnlyPositionList<T> : IEnumerable<ReadOnlyPosition<T>>, System.Collections.IEnumerable
    {
        int Min { get; }
        int Max { get; }
        int Count { get; }
        T this[int position] { get; }
    }

    public interface ReadOnlyPosition<T>
    {
        int Position { get; }
        T Value { get; }
    }

    /// <summary>
    /// Adds a read of the external IL light-source shutter, with its own subscription.
    /// </summary>
    public interface Shutter : Unit, IDisposable, BasicControl
    {
        int ExtILLightSourceShutter { get; }
        void Subscribe(ControlChanged handler);
        void SubscribeExtILLightSourceShutter(ControlChanged handler);
    }

    public interface Simultanfunction : Unit, IDisposable
    {
        void Subscribe(ControlChanged handler);
        void SubscribeStepMode(StepModeChangedEventHandler handler);
        /// <summary>
        /// ConfigureDecoders has only a setter, so its current value cannot be read back through
        /// this interface.
        /// </summary>
        int SimuXYZ { get; set; }
        StepMode FastXYZ { get; set; }
        int ControlModeXYZ { get; set; }
        SyncModus ConfigureDecoders { set; }
    }

    /// <summary>
    /// The stage can be moved either by setting Current or through the two MoveToAsync overloads;
    /// GetNewPoint builds a StagePoint from two ints.
    /// </summary>
    public interface Stage : Unit, IDisposable, BasicControl
    {
        void Subscribe(ControlChanged handler);
        StagePoint Min { get; }
        StagePoint Max { get; }
        StagePoint Current { get; set; }
        StageRectangle Bounds { get; }
        StageRectangle Limit { get; set; }
        void ResetLimit();
        StagePoint GetNewPoint(int x, int y);
        void MoveToAsync(int x, int y);
        void MoveToAsync(StagePoint p);
        void InitXAsyc();
        void InitYAsync();
        void StopMoving();
        StepMode StepMode { get; set; }
        Drive XDrive { get; }
        Drive YDrive { get; }
        string FirmwareVersion { get; }
        int StageOrientation { get; }
        /// <summary>
        /// Each Subscribe method here has a matching event (PositionChanged, LimitChanged,
        /// StepModeChanged), giving two ways to attach a handler.
        /// </summary>
        void Subscribe(StagePosChanged handler);
        void SubscribeLimit(StageLimitChanged handler);
        void SubscribeStepMode(StepModeChangedEventHandler handler);
        event StagePosChanged PositionChanged;
        event StageLimitChanged LimitChanged;
        event StepModeChangedEventHandler StepModeChanged;
    }

    /// <summary>
    /// Stand types numbered 0 to 22; the value is stored as an int.
    /// </summary>
    public enum StandType : int
    {
        /// <summary>
        /// UNDEF is 0, the default of any enum, so a StandType field that was never assigned reads
        /// as UNDEF.
        /// </summary>
        UNDEF = 0,
        DM = 1,
        Dmi = 2,
        CFS = 3,
        FSC = 4,
        Dali4000 = 5,
        FS = 6,
        Viper = 7,
        DMI8_M = 8,
        Stative = 9,
        DaliStands = 10,
        PrimoObserver = 11,
        Orion = 12,
        Pathology = 13,
        // stands the GUI names that GetMicroscopeStandType does not produce yet
        DMI6000_Motorized = 14,
        InfMot = 15,
        IX3 = 16,
        EPIPHOT = 17,
        DMRE = 18,
        CYTO = 19,
        Andromeda = 20,
        Fluo = 21,
        Applicare = 22,
    }

    public interface THouse : Unit, IDisposable, BasicControl
    {
        void Subscribe(ControlChanged handler);
    }

    public interface TLApertureDiaphragm : Unit, IDisposable, BasicControl
    {
        void Subscribe(ControlChanged handler);
        void MoveToAsync(int iPos);
    }

    public interface TLCCICFilter : Unit, IDisposable, BasicControl
    {
        void Subscribe(ControlChanged handler);
        event ControlChanged PositionChanged;
    }

    public interface TLFieldDiaphragm : Unit, IDisposable, BasicControl
    {
        void Subscribe(ControlChanged handler);
        void MoveToAsync(int iPos);
    }

    public interface TLFilter : Unit, IDisposable, BasicControl
    {
        void Subscribe(ControlChanged handler);
        FixList<TLFilterItem> Items { get; }
    }

    public interface TLFilterItem
    {
        string Name { get; }
    }

    public interface TLILAxisSwitcher : Unit, IDisposable, BasicControl
    {
        void Subscribe(ControlChanged handler);
    }

    public interface TLILLampSwitch : Unit, IDisposable, BasicControl
    {
        void Subscribe(ControlChanged handler);
        int CurrentLamp { get; }
    }

    public interface TLMirror : Unit, IDisposable, BasicControl
    {
        void Subscribe(ControlChanged handler);
    }

    /// <summary>
    /// The common base of the unit contracts: ChildUnits is keyed by TypeId so a child can be found
    /// with Find, and Properties is keyed by PropertyId the same way.
    /// </summary>
    public interface Unit : IDisposable
    {
        string Name { get; }
        MotorizationType Motorization { get; }
        IdBasedList<Unit, TypeId> ChildUnits { get; }
        UnitType Type { get; }
        BasicControl Control { get; }
        IdBasedList<Property, PropertyId> Properties { get; }
    }

    /// <summary>
    /// A unit's type is a list of TypeIds; Exposed returns a single TypeId, and IsA tests a TypeId
    /// against the type.
    /// </summary>
    public interface UnitType : FixList<TypeId>, IEnumerable<TypeId>, System.Collections.IEnumerable
    {
        TypeId Exposed { get; }
        bool IsA(TypeId typeId);
    }

    /// <summary>
    /// ZDrive also extends AsyncControl; each Subscribe method has an event of matching name, for
    /// example SubscribeLowerThresholdReached and LowerThresholdReached.
    /// </summary>
    public interface ZDrive : Unit, IDisposable, BasicControl, AsyncControl
    {
        int FocusThreshold { get; set; }
        int LowerThreshold { get; set; }
        /// <summary>
        /// UpperThreshold is read-only here, unlike FocusThreshold and LowerThreshold, which can
        /// also be set.
        /// </summary>
        int UpperThreshold { get; }
        StepMode Stepmode { get; set; }
        void Subscribe(ControlChanged handler);
        void SubscribeFocusThreshold(ControlChanged handler);
        void SubscribeLowerThreshold(ControlChanged handler);
        void SubscribeStepMode(ControlChanged handler);
        void SubscribeLowerThresholdReached(ControlChanged handler);
        void SubscribeLMDInspModeChanged(ControlChanged handler);
        void MoveToAsyncFSC(int direction);
        void MoveAsynctoLowLimit();
        void MoveAsynctoFocus();
        void InitZDriveAsync();
        bool GetLMDInspMode();
        event ControlChanged PositionChanged;
        event ControlChanged FocusThresholdChanged;
        event ControlChanged LowerThresholdChanged;
        event ControlChanged StepModeChanged;
        event ControlChanged LowerThresholdReached;
        event ControlChanged LMDInspModeChanged;
    }

    /// <summary>
    /// Describes one LED; Current can be read and set, while MaxCurrentElec is a separate read-only
    /// value.
    /// </summary>
    public interface iLED
    {
        string Name { get; }
        int Wavelength { get; }
        string ArticleNo { get; }
        int MaxCurrentElec { get; }
        int LEDModuleNumber { get; }
        int Current { get; set; }
        int ARGBSliderColor { get; }
    }

    #endregion
}
