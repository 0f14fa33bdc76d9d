using System;
using System.Collections.Generic;
using static VelmeTro.Embedded.HardwareModel;

namespace VelmeTro.Embedded
{
    #region Units

    /// <summary>
    /// Base of every unit of the model: its name, type and child units, and the helpers the
    /// units share to build commands and to learn about the stand.
    /// </summary>
    internal abstract class InternalUnit : Unit, IDisposable, MatchesId<TypeId>
    {
        protected Connection connection;
        protected string name;
        protected MotorizationType motorization;
        protected BasicControl control;
        protected InternalIdBasedList<Unit, TypeId> childUnits = new InternalIdBasedList<Unit, TypeId>();
        private InternalUnitType type = new InternalUnitType();

        protected InternalUnit(Connection connection)
        {
            this.connection = connection;
        }

        internal InternalUnitType InternalType
        {
            get { return type; }
        }

        protected void Add(Unit unit)
        {
            childUnits.Items.Add(unit);
        }

        public string Name
        {
            get { return name; }
        }

        public MotorizationType Motorization
        {
            get { return motorization; }
        }

        public IdBasedList<Unit, TypeId> ChildUnits
        {
            get { return childUnits; }
        }

        public UnitType Type
        {
            get { return type; }
        }

        public BasicControl Control
        {
            get { return control; }
        }

        public IdBasedList<Property, PropertyId> Properties
        {
            get { return null; }
        }

        /// <summary>
        /// A unit matches every type id its type lists, so child lists are searched by type.
        /// </summary>
        public bool MatchesId(TypeId id)
        {
            return type.IsA(id);
        }

        public virtual void UnSubscribeAll()
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool explicitDispose)
        {
            if (explicitDispose)
            {
                foreach (Unit unit in childUnits.Items)
                {
                    unit.Dispose();
                }
            }
        }

        /// <summary>
        /// The command for a module: its id followed by the command in three digits, so 49 and 21
        /// give "49021".
        /// </summary>
        internal static string BuildMicroscopeCommand(int hardwareId, int command)
        {
            return hardwareId.ToString() + command.ToString("000");
        }

        /// <summary>
        /// The stand type, told by the stand name that the master answers with its module list.
        /// </summary>
        internal static StandType GetMicroscopeStandType(Connection connection)
        {
            string stand = connection.SendReceive001(connection.MasterId, new List<int>());
            if (stand.IndexOf("FSC") >= 0)
                return StandType.FSC;
            if (stand.IndexOf("LED_4000") >= 0)
                return stand.IndexOf("PATHO") >= 0 ? StandType.Pathology : StandType.Dali4000;
            if (stand.IndexOf("CFS") >= 0)
                return StandType.CFS;
            if (stand.IndexOf("DMI") >= 0)
                return StandType.Dmi;
            if (stand.IndexOf("DM") >= 0)
                return StandType.DM;
            return StandType.UNDEF;
        }

        internal static bool IsPioneerStand(Connection connection)
        {
            return connection.GetPioneerStand();
        }

        internal static void LogEvent(int cmd, string parm, object obj, string a, string b)
        {
            LogFile.LogEvent(cmd, parm, obj, a, b);
        }

        /// <summary>
        /// A module that names itself is motorized, one whose module type ends in "_CODED" is
        /// moved by hand and reports its position (encoded); a unit without a name is manual.
        /// </summary>
        internal static MotorizationType detectMotorization(string name)
        {
            if (name == null || name.Length == 0)
                return MotorizationType.Manual;
            if (name.EndsWith("_CODED"))
                return MotorizationType.Encoded;
            return MotorizationType.Motorized;
        }
    }

    #endregion

    #region Lists

    internal class InternalFixList<T> : FixList<T>
    {
        protected List<T> list = new List<T>();

        internal List<T> Items
        {
            get { return list; }
        }

        public int Count
        {
            get { return list.Count; }
        }

        public T this[int index]
        {
            get { return list[index]; }
        }

        public IEnumerable<T> Enumerable
        {
            get { return list; }
        }

        public IEnumerator<T> GetEnumerator()
        {
            return list.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return list.GetEnumerator();
        }
    }

    /// <summary>
    /// Find returns the first item that matches the id, or null.
    /// </summary>
    internal class InternalIdBasedList<T, IdType> : InternalFixList<T>, IdBasedList<T, IdType>
    {
        public T Find(IdType id)
        {
            foreach (T item in list)
            {
                MatchesId<IdType> matches = item as MatchesId<IdType>;
                if (matches != null && matches.MatchesId(id))
                {
                    return item;
                }
            }
            return default(T);
        }
    }

    internal class EnumMatchesId<T> : EnumValueAsObject<T>, MatchesId<T>
    {
        private T _value;

        internal EnumMatchesId(T value)
        {
            _value = value;
        }

        public T Value
        {
            get { return _value; }
        }

        public bool MatchesId(T id)
        {
            return EqualityComparer<T>.Default.Equals(_value, id);
        }
    }

    /// <summary>
    /// A value read from the stand on first use and kept.
    /// </summary>
    internal class Cached
    {
        private InternalPropertyValueScalar.ReadValue _read;
        private string _value;
        private bool _valid;

        internal Cached(InternalPropertyValueScalar.ReadValue read)
        {
            _read = read;
        }

        public string Value
        {
            get
            {
                if (!_valid)
                {
                    _value = _read();
                    _valid = true;
                }
                return _value;
            }
        }
    }

    #endregion

    #region Errors

    public enum CommunicationExceptionCode
    {
        CommunicationError,
        Timeout,
        ParameterError,
        SequenceError,
        FlowError,
        FUI_ERR,
        IDError,
        UnknownError,
        Unknown,
    }

    public delegate void CommunicationErrorEventHandler(CommunicationExceptionCode code);

    /// <summary>
    /// A command the stand did not answer, or answered with an error.
    /// </summary>
    public class CommunicationException : Exception
    {
        private CommunicationExceptionCode _code;

        public CommunicationException(string message, CommunicationExceptionCode code)
            : base(message)
        {
            _code = code;
        }

        public CommunicationExceptionCode Code
        {
            get { return _code; }
        }

        /// <summary>
        /// Marks the error as handled by the caller; it is only logged.
        /// </summary>
        public void Ignore()
        {
            LogFile.Instance.WriteLine(this, "ignored CommunicationException");
        }
    }

    /// <summary>
    /// Modules of the stand that did not finish their initialization in time.
    /// </summary>
    public class InitializationTimeoutException : Exception
    {
        private string[] _notInitializedModules;

        public InitializationTimeoutException(string[] notInitializedModules)
            : base("Modules not initialized.")
        {
            _notInitializedModules = notInitializedModules;
        }

        public string[] NotInitializedModules
        {
            get { return _notInitializedModules; }
        }
    }

    #endregion
}
