/*
 * Gives static access to the hardware model's root unit and to units found beneath it by type id.
 * The first RootUnit call waits for the hardware model to connect, and the root unit is then kept
 * for later calls. FindUnit searches the root's children and then their children, and stores each
 * unit it finds in a static dictionary keyed by type id. The typed properties are casts over
 * FindUnit.
 */
namespace VelmeTro.Embedded
{
    using System;
    using static VelmeTro.Embedded.HardwareModel;
    using System.Collections.Generic;


    /// <summary>
    /// Factory to retrieve HAL and UnitFactory
    /// (Singleton Pattern)
    /// </summary>
    public static class UnitFactory
    {
        private static HardwareModel _theHAL = null;
        private static RootUnit _theRootUnit = null;
        /// <summary>
        /// Holds only successful lookups, so a type that was not found is searched again on each
        /// call.
        /// </summary>
        private static readonly Dictionary<TypeId, Unit> _Cache = new Dictionary<TypeId, Unit>();

        /// <summary>
        /// Retrieve unit factory
        /// </summary>
        /// <value>UnitFactory</value>
        /// <exception cref="CommunicationException">
        /// If communication to microscope is broken
        /// </exception>
        public static RootUnit RootUnit
        {
            get
            {
                // Polls Connected every 100 ms and throws a Timeout CommunicationException after
                // about 5000 ms; _theHAL is assigned before the wait, so a later call after a
                // timeout skips the wait.
                if (_theHAL == null)
                {
                    _theHAL = HardwareModel.Instance;
                    long ticks;
                    System.DateTime dateTime = System.DateTime.Now;
                    System.DateTime dt = dateTime.AddMilliseconds(5000);
                    ticks = dt.Ticks;
                    while(!_theHAL.Connected)
                    {
                        if (System.DateTime.Now.Ticks > ticks)
                        {
                            throw new CommunicationException("Timeout waiting for microscope.", CommunicationExceptionCode.Timeout);
                        }
                        System.Threading.Thread.Sleep(100);
                    }
                }
                
                if (_theRootUnit == null)
                {
                    _theRootUnit = _theHAL.RootUnit;
                }
                return _theRootUnit;
            }
        }

        public static Stage Stage
        {
            get
            {
                // A null result stays null through the cast, but a found unit that does not
                // implement Stage throws InvalidCastException.
                return (Stage) FindUnit(TypeId.STAGE);
            }
        }

        public static DICTurret DICTurret
        {
            get
            {
                return (DICTurret)FindUnit(TypeId.DIC_TURRET);
            }
        }

        public static FIM FIM
        {
            get
            {
                return (FIM)FindUnit(TypeId.IL_ATTENUATOR);
            }
        }

        public static Nosepiece Nosepiece
        {
            get
            {
                return (Nosepiece)FindUnit(TypeId.NOSEPIECE);
            }
        }

        public static Microscope Microscope
        {
            get
            {
                return (Microscope)RootUnit;
            }
        }

        /// <summary>
        /// Find unit by TypeId
        /// </summary>
        /// <param name="typeID">Type to find</param>
        /// <returns>found unit or null if unit was not found</returns>
        public static Unit FindUnit(TypeId typeID)
        {
            if (_Cache.ContainsKey(typeID))
            {
                return _Cache[typeID];
            }

            Unit unit = null;
            // Reading RootUnit here can trigger the connection wait and its timeout.
            if (RootUnit != null && ((Unit)RootUnit).ChildUnits != null)
            {
                unit = ((Unit)RootUnit).ChildUnits.Find(typeID);
                if (unit != null)
                {
                    _Cache.Add(typeID, unit);
                    return unit;
                }
                // Only one level below the direct children is searched; the first match in
                // enumeration order wins and is cached.
                foreach (Unit u in ((Unit)RootUnit).ChildUnits.Enumerable)
                {
                    if(u.ChildUnits != null)
                    {
                        unit = u.ChildUnits.Find(typeID);
                        if (unit != null)
                        {
                            _Cache.Add(typeID, unit);
                            return unit;
                        }
                    }
                }
            }

            // null when neither level held the type.
            return unit;
        }
    }
}
