using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using static VelmeTro.Embedded.HardwareModel;

namespace VelmeTro.Embedded
{
    #region Units

    /// <summary>
    /// The unit at the top of the model; the units of the stand are its ChildUnits.
    /// </summary>
    public interface RootUnit : Unit
    {
    }

    /// <summary>
    /// The position of a unit as a number between Min and Max.
    /// </summary>
    public interface BasicControl
    {
        int Min { get; }
        int Max { get; }
        int Current { get; set; }
        IdBasedList<MetricsConverter, Metrics> Converters { get; }
        FixList<Property> ControlProperties { get; }
    }

    /// <summary>
    /// A unit that moves to a position without waiting, until it gets there or is stopped.
    /// </summary>
    public interface AsyncControl
    {
        void MoveToAsync(int iPos);
        void StopMoving();
    }

    /// <summary>
    /// What every stand offers: its identification and the switches for the hand wheels
    /// (decoders) and the function keys of the panel.
    /// </summary>
    public interface BasicMicroscope
    {
        string FirmwareVersion { get; }
        string IOName { get; }
        StandType StandType { get; }
        string SerialNumber { get; }
        bool IsInitialized { get; }
        void ResetInstance();
        event ControlChanged ConfigurationModeChanged;
        bool ConfigurationMode { get; }
        void DisableDecoder();
        void EnableDecoder();
        void DisableFunkenKeys();
        void EnableFunkenKeys();
        void SetDecoder(int id);
    }

    public interface iDaliLED4000Stand : RootUnit, Unit, IDisposable, BasicMicroscope
    {
        int ConnectionPortId { get; }
    }

    /// <summary>
    /// The LED illuminator: its LEDs by module number, their shutters and the LED slider.
    /// </summary>
    public interface DaliLED : Unit, IDisposable, BasicControl
    {
        int MaxLEDs { get; }
        FixList<iLED> LEDs { get; }
        LEDSlider SliderLED { get; }
        bool[] GetAllShutterStatus();
        void ToggleLEDShutterByIndex(int ledModuleNumber);
        void SetAllLEDOnOff();
        void SetDefineLedsOnOff(bool[] ledShutterStatus);
        void SubscribeLEDControlChanged(LEDControlChanged handler);
        void SubscribeLEDChangeOnOff(LEDChangedOnOff handler);
        void SubscribeLEDSliderChanged(LEDSliderChanged handler);
    }

    public interface ContrastingMethods
    {
        Method Current { get; set; }
        IdBasedList<EnumValueAsObject<Method>, Method> Supported { get; }
    }

    /// <summary>
    /// One axis of a stage.
    /// </summary>
    public interface Drive : Unit, IDisposable, BasicControl
    {
    }

    /// <summary>
    /// A unit that switches the light path between ports; Current is its position.
    /// </summary>
    public interface BasicMicroscopePort : Unit, IDisposable, BasicControl
    {
        void Subscribe(ControlChanged handler);
        /// <summary>
        /// What each position sends where, by position (index 0 is position 1).
        /// </summary>
        List<string> PortProperties { get; }
        /// <summary>
        /// The position numbers, in the order of PortProperties.
        /// </summary>
        List<int> PortPositions { get; }
    }

    /// <summary>
    /// The incident-light attenuator; its extended mode hands the light control to the IFW, ExM
    /// or SID panel.
    /// </summary>
    public interface FIM : Unit, IDisposable, BasicControl
    {
        void Subscribe(ControlChanged handler);
        void ActivateExtMode();
        int GetExtMode();
        ReadOnlyCollection<string> ControlDescriptions { get; }
    }

    public interface EXM : Unit, IDisposable, BasicControl
    {
        void Subscribe(ControlChanged handler);
        void ActivateExtMode();
    }

    public interface DICTurret : Unit, IDisposable, BasicControl
    {
        void Subscribe(ControlChanged handler);
        DICFineAdjustment FineAdjustment { get; }
        string GetPrismName(int position);
        bool IsCurrentPositionValid { get; }
    }

    /// <summary>
    /// The fine adjustment (bias) of the DIC prism in the light path.
    /// </summary>
    public interface DICFineAdjustment : BasicControl
    {
        void Subscribe(ControlChanged handler);
    }

    public interface CondenserTurret : Unit, IDisposable, BasicControl
    {
        string CondenserName { get; }
        string FirmwareVersion { get; }
        void Subscribe(ControlChanged handler);
        /// <summary>
        /// The filter names by turret position.
        /// </summary>
        Dictionary<int, string> Filters { get; }
    }

    public interface FunctionKeys : Unit, IDisposable
    {
        bool HasFunctionKeys { get; }
        FixList<FunctionKey> Keys { get; }
        void SubscribeSavedStagePos(StageSavedPos handler);
        /// <summary>
        /// Writes the key configurations changed through Config to the stand.
        /// </summary>
        void Flush();
    }

    public interface FunctionKey
    {
        FunctionKeyConfig Config { get; }
        void Subscribe(FunctionKeyChanged handler);
    }

    /// <summary>
    /// What a function key of the panel is set to do: its short name, its description and the
    /// key of the F-key database it was chosen from.
    /// </summary>
    public interface FunctionKeyConfig
    {
        string Name { get; set; }
        string Description { get; set; }
        string ExternalKey { get; set; }
        /// <summary>
        /// The commands the stand sends when the key is pressed and when it is released.
        /// </summary>
        string PressedCommand { get; set; }
        string ReleasedCommand { get; set; }
    }

    /// <summary>
    /// The DIC prism and condenser pairs of each objective; FindNr gives the number of the pair
    /// of the given DIC and condenser positions.
    /// </summary>
    public interface DICShearingTable
    {
        DICShearingPairList this[int objective] { get; }
        int FindNr(int objective, int dicPos, int konPos);
    }

    public interface DICShearingPairList : IEnumerable<DICShearingPair>
    {
        int Count { get; }
    }

    public interface DICShearingPair
    {
        int Nr { get; }
        int DicPos { get; }
        int KonPos { get; }
    }

    /// <summary>
    /// The positions of the incident-light field diaphragm wheel, found by list index or by
    /// position.
    /// </summary>
    public interface LFWheelProperties
    {
        LFWheelProperty this[int index, IndexName indexName] { get; }
    }

    public interface LFWheelProperty
    {
        FieldShape Type { get; }
        int Index { get; }
    }

    #endregion

    #region Lists

    /// <summary>
    /// A read-only list.
    /// </summary>
    public interface FixList<T> : IEnumerable<T>, System.Collections.IEnumerable
    {
        int Count { get; }
        T this[int index] { get; }
        IEnumerable<T> Enumerable { get; }
    }

    /// <summary>
    /// An enum value in a list that is searched by that value.
    /// </summary>
    public interface EnumValueAsObject<T>
    {
        T Value { get; }
    }

    #endregion

    #region Stage values

    /// <summary>
    /// A stage position in motor steps; the factors convert steps to millimetres. A value: an
    /// empty one (default) is the position 0, 0.
    /// </summary>
    public struct StagePoint
    {
        private int _x;
        private int _y;
        private double _xFactor;
        private double _yFactor;

        public StagePoint(int x, int y, double xFactor, double yFactor)
        {
            _x = x;
            _y = y;
            _xFactor = xFactor;
            _yFactor = yFactor;
        }

        public int X
        {
            get { return _x; }
        }

        public int Y
        {
            get { return _y; }
        }

        /// <summary>
        /// Millimetres per motor step of the X axis.
        /// </summary>
        public double GetXFactor
        {
            get { return _xFactor; }
        }

        public double GetYFactor
        {
            get { return _yFactor; }
        }

        public double Xmm
        {
            get { return _x * _xFactor; }
        }

        public double Ymm
        {
            get { return _y * _yFactor; }
        }

        public double Xµm
        {
            get { return Xmm * 1000.0; }
        }

        public double Yµm
        {
            get { return Ymm * 1000.0; }
        }
    }

    /// <summary>
    /// A stage area in motor steps, from (X1, Y1) to (X2, Y2).
    /// </summary>
    public class StageRectangle
    {
        private int _x1;
        private int _y1;
        private int _x2;
        private int _y2;
        private double _xFactor;
        private double _yFactor;

        public StageRectangle(int x1, int y1, int x2, int y2, double xFactor, double yFactor)
        {
            _x1 = x1;
            _y1 = y1;
            _x2 = x2;
            _y2 = y2;
            _xFactor = xFactor;
            _yFactor = yFactor;
        }

        public int X1
        {
            get { return _x1; }
        }

        public int Y1
        {
            get { return _y1; }
        }

        public int X2
        {
            get { return _x2; }
        }

        public int Y2
        {
            get { return _y2; }
        }
    }

    /// <summary>
    /// The positions of the two blades of the FSC split diaphragm.
    /// </summary>
    public class DiaphragmValue
    {
        private int _left;
        private int _right;

        public DiaphragmValue(int left, int right)
        {
            _left = left;
            _right = right;
        }

        public int LeftDiaphragm
        {
            get { return _left; }
        }

        public int RightDiaphragm
        {
            get { return _right; }
        }
    }

    #endregion
}
