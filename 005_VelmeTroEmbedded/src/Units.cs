using System;
using System.Collections.Generic;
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

    public interface AsyncControl
    {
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

    public interface DaliLED : Unit, IDisposable, BasicControl
    {
        void SubscribeLEDControlChanged(LEDControlChanged handler);
        void SubscribeLEDChangeOnOff(LEDChangedOnOff handler);
    }

    public interface ContrastingMethods
    {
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
    }

    public interface FIM : Unit, IDisposable, BasicControl
    {
        void Subscribe(ControlChanged handler);
    }

    public interface EXM : Unit, IDisposable, BasicControl
    {
        void Subscribe(ControlChanged handler);
    }

    public interface DICTurret : Unit, IDisposable, BasicControl
    {
    }

    public interface CondenserTurret : Unit, IDisposable, BasicControl
    {
        string CondenserName { get; }
    }

    public interface FunctionKeys : Unit, IDisposable
    {
        bool HasFunctionKeys { get; }
        FixList<FunctionKey> Keys { get; }
        void SubscribeSavedStagePos(StageSavedPos handler);
    }

    public interface FunctionKey
    {
        void Subscribe(FunctionKeyChanged handler);
    }

    public interface DICShearingTable
    {
    }

    public interface DICShearingPairList
    {
    }

    public interface LFWheelProperties
    {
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
    /// A stage position in motor steps; the factors convert steps to millimetres.
    /// </summary>
    public class StagePoint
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

    public class DiaphragmValue
    {
    }

    #endregion
}
