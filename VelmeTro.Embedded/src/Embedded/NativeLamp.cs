/*
 * Static helpers that turn lamp requests into command strings and send them over a Connection,
 * returning reply tokens or an integer. Hardware-specific commands subtract CommandBase from a CC
 * code, let InternalUnit.BuildMicroscopeCommand combine the rest with a hardware ID, and send only
 * if the result is longer than four characters. Global commands send literal codes with no
 * hardware ID. When a command cannot be built, getters return -1 or a one-element array and
 * setters send nothing. InternalLamp calls these from its constructor and its property accessors,
 * and it learns about changes later through events.
 */
using System.Diagnostics.CodeAnalysis;
using static VelmeTro.Embedded.HardwareModel;
using System;

namespace VelmeTro.Embedded
{
    //
    // native calls
    //
    [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
    internal static class NativeLamp
    {
        /// <summary>
        /// Command codes are CommandBase plus a subcommand. Subtracting it, as in 77021 - 77000 =
        /// 21, gives the part that BuildMicroscopeCommand combines with a hardware ID.
        /// </summary>
        internal const int CommandBase = 77000;

        #region enums

        /// <summary>
        /// The values are full wire codes. Hardware-specific methods subtract CommandBase before
        /// building the command, while global methods write the same numbers as literals, such as
        /// "77005". For example, SET_EVENTS gives 77003 - 77000 = 3, the part InternalLamp combines
        /// with a hardware ID on FSC stands.
        /// </summary>
        public enum CC
        {
            // general commands
            GET_MODUL_TYPE = 77001,
            GET_VERSION = 77002,
            SET_EVENTS = 77003,
            /// <summary>
            /// InternalLamp also registers this value as an event code and casts it to EventCode in
            /// its switch. This works because no EventCode member has the value 77004.
            /// </summary>
            GET_STATUS = 77004,
            SET_MAN_ON_OFF = 77005,
            GET_MAN_ON_OFF = 77006,
            RESET_UNIT = 77007,
            CHECK_PROG = 77008,
            START_DLD = 77009,
            DATA_DLD = 77010,
            BREAK_DLD = 77011,
            SET_MODUL_TYPE = 77012,
            SET_TO_DEFAULT = 77018,

            // specific commands
            POS_ABS_LAMP = 77020,
            GET_POS_LAMP = 77021,
            POS_REL_LAMP = 77022,
            GET_MIN_POS_LAMP = 77023,
            GET_MAX_POS_LAMP = 77024,
            SET_IL_TL_LAMP = 77025,
            GET_IL_TL_LAMP = 77026,
            SET_LAMP_TAB = 77027,
            GET_LAMP_TAB = 77028,
            POS_STEP_LAMP = 77029,
            SET_STEP_MODE_LAMP = 77030,
            GET_STEP_MODE_LAMP = 77031,
            SET_SHUTTER_LAMP = 77032,
            GET_SHUTTER_LAMP = 77033,

            SET_LAMP_MODE = 77038,
            GET_LAMP_MODE = 77039,
        }

        /// <summary>
        /// These event codes reuse the matching GET command numbers, so a position event arrives
        /// under 77021.
        /// </summary>
        public enum EventCode
        {
            POS_LAMP = 77021,
            IL_TL_LAMP = 77026,
            SHUTTER_LAMP = 77033,
            STEP_MODE_LAMP = 77031,
        }

        #endregion


        #region general commands

        public static string[] GET_MODUL_TYPE(Connection connection, int hardwareId)
        {
            // The subcommand, here 1, is passed with the hardware ID. The length of the resulting
            // string is the only test of whether the unit can be addressed.
            string command = InternalUnit.BuildMicroscopeCommand(hardwareId, (int)CC.GET_MODUL_TYPE - CommandBase);
            // A built command of 4 characters or fewer is treated as not available. The functions
            // then return a placeholder, -1 or nothing instead of sending.
            const int minLength = 4; //greater than just an EventId
            if(command.Length > minLength)
            {
                return connection.SendReceive(command);
            }
            else
            {
                // The one element is null, not an empty string.
                return new string[1]; //With an empty string inside.
            }
        }
        /// <summary>
        /// Follows the same pattern as GET_MODUL_TYPE, including the one-element array with a null
        /// entry when the command cannot be built.
        /// </summary>
        public static string[] GET_VERSION(Connection connection, int hardwareId)
        {
            string command = InternalUnit.BuildMicroscopeCommand(hardwareId, (int)CC.GET_VERSION - CommandBase);
            const int minLength = 4; //greater than just an EventId
            if(command.Length > minLength)
            {
                return connection.SendReceive(command);
            }
            else
            {
                return new string[1]; //With an empty string inside.
            }
        }
        /// <summary>
        /// The flags evt0 to evt8 are written in order after 77003, each true as "1" and each false
        /// as "0". No hardware ID is included. InternalLamp passes all true for non-FSC stands.
        /// </summary>
        public static void SET_EVENTS(Connection connection, StandType stand,
                               bool evt0,
                               bool evt1,
                               bool evt2,
                               bool evt3,
                               bool evt4,
                               bool evt5,
                               bool evt6,
                               bool evt7,
                               bool evt8)
        {
            // Viper stands take eight flags, so evt8 is not sent. Every other stand gets nine.
            if(stand == StandType.Viper)
            {
                // For example, all flags true on a Viper stand send "77003 1 1 1 1 1 1 1 1".
                connection.SendReceive(string.Format("77003 {0} {1} {2} {3} {4} {5} {6} {7}",
                                                 evt0 ? "1" : "0",
                                                 evt1 ? "1" : "0",
                                                 evt2 ? "1" : "0",
                                                 evt3 ? "1" : "0",
                                                 evt4 ? "1" : "0",
                                                 evt5 ? "1" : "0",
                                                 evt6 ? "1" : "0",
                                                 evt7 ? "1" : "0"));
            }
            else
            {
                connection.SendReceive(string.Format("77003 {0} {1} {2} {3} {4} {5} {6} {7} {8}",
                                                 evt0 ? "1" : "0",
                                                 evt1 ? "1" : "0",
                                                 evt2 ? "1" : "0",
                                                 evt3 ? "1" : "0",
                                                 evt4 ? "1" : "0",
                                                 evt5 ? "1" : "0",
                                                 evt6 ? "1" : "0",
                                                 evt7 ? "1" : "0",
                                                 evt8 ? "1" : "0"));
            }
        }
        /// <summary>
        /// Returns the status reply as an integer, or -1 without sending anything when the command
        /// cannot be built.
        /// </summary>
        public static int GET_STATUS(Connection connection, int hardwareId)
        {
            string command = InternalUnit.BuildMicroscopeCommand(hardwareId, (int)CC.GET_STATUS - CommandBase);
            const int minLength = 4; //greater than just an EventId
            if(command.Length > minLength)
            {
                return connection.SendReceiveInt(command);
            }
            else
            {
                return -1;
            }
        }
        /// <summary>
        /// This is a global command. true sends "77005 1" and false sends "77005 0".
        /// </summary>
        public static void SET_MAN_ON_OFF(Connection connection, bool mop)
        {
            connection.SendReceive("77005 " + (mop ? "1" : "0"));
        }
        public static int GET_MAN_ON_OFF(Connection connection)
        {
            return connection.SendReceiveInt("77006");
        }

        /// <summary>
        /// mt is appended after a space unchanged, with no check on its length or content.
        /// </summary>
        public static void SET_MODUL_TYPE(Connection connection, string mt)
        {
            connection.SendReceive("77012 " + mt);
        }

        #endregion

        #region specific commands

        /// <summary>
        /// When the command cannot be built nothing is sent and no error is raised. The reply is
        /// read and discarded, so InternalLamp's Current setter relies on a later position event to
        /// update its cache.
        /// </summary>
        public static void POS_ABS_LAMP(Connection connection, int hardwareId, int value)
        {
            string command = InternalUnit.BuildMicroscopeCommand(hardwareId, (int)CC.POS_ABS_LAMP - CommandBase);
            const int minLength = 4; //greater than just an EventId
            if(command.Length > minLength)
            {
                connection.SendReceive(command + " " + value);
            }
        }

        public static int GET_POS_LAMP(Connection connection, int hardwareId, out LampType lampType)
        {
            // Gives -1 and Undef when the command cannot be built, when the reply is empty or when
            // parsing fails. Parse errors are logged and ignored, so pos can hold a value while
            // lampType stays Undef.
            int pos = -1;
            lampType = LampType.Undef;
            // For example, the reply tokens "120 2" give pos 120 and lampType (LampType)2. A
            // one-token reply "120" leaves lampType Undef, which InternalLamp's Current getter
            // accepts as a match.
            string command = InternalUnit.BuildMicroscopeCommand(hardwareId, (int)CC.GET_POS_LAMP - CommandBase);
            const int minLength = 4; //greater than just an EventId
            if(command.Length > minLength)
            {
                // This call is outside the try block, so exceptions from sending or receiving
                // reach the caller. Only parse errors are caught below.
                string[] token = connection.SendReceive(command);
                try
                {
                    if(token.Length > 0)
                    {
                        pos = int.Parse(token[0]);
                    }
                    if(token.Length > 1)
                    {
                        // The second token is cast without a range check, so any integer becomes a
                        // LampType value.
                        lampType = (LampType)int.Parse(token[1]);
                    }
                }
                catch(Exception e)
                {
					LogFile.Instance.WriteLine(e, "ignored Exception");
                }
            }
            return pos;
        }

        /// <summary>
        /// Unlike the other setters, this one reads the reply as an integer and then discards it.
        /// </summary>
        public static void POS_REL_LAMP(Connection connection, int hardwareId, int value)
        {
            string command = InternalUnit.BuildMicroscopeCommand(hardwareId, (int)CC.POS_REL_LAMP - CommandBase);
            const int minLength = 4; //greater than just an EventId
            if(command.Length > minLength)
            {
                connection.SendReceiveInt(command + " " + value);
            }
        }

        /// <summary>
        /// Together with GET_MAX_POS_LAMP this gives the position range. When the command cannot be
        /// built, both limits come back as -1.
        /// </summary>
        public static int GET_MIN_POS_LAMP(Connection connection, int hardwareId)
        {
            string command = InternalUnit.BuildMicroscopeCommand(hardwareId, (int)CC.GET_MIN_POS_LAMP - CommandBase);
            const int minLength = 4; //greater than just an EventId
            if(command.Length > minLength)
            {
                return connection.SendReceiveInt(command);
            }
            else
            {
                return -1;
            }
        }
        public static int GET_MAX_POS_LAMP(Connection connection, int hardwareId)
        {
            string command = InternalUnit.BuildMicroscopeCommand(hardwareId, (int)CC.GET_MAX_POS_LAMP - CommandBase);
            const int minLength = 4; //greater than just an EventId
            if(command.Length > minLength)
            {
                return connection.SendReceiveInt(command);
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// Illumination selection and the lamp table use fixed global codes, so they take no
        /// hardware ID and no length check applies.
        /// </summary>
        public static void SET_IL_TL_LAMP(Connection connection, int value)
        {
            connection.SendReceive("77025 " + value);
        }
        public static string[] GET_IL_TL_LAMP(Connection connection)
        {
            return connection.SendReceive("77026");
        }


        /// <summary>
        /// For example, the values 0 to 12 in order send "77027 0 1 2 3 4 5 6 7 8 9 10 11 12".
        /// </summary>
        public static void SET_LAMP_TAB(Connection connection, int[] values)
        {
            // Exactly 13 values are sent. A shorter array throws IndexOutOfRangeException and
            // extra entries are ignored.
            connection.SendReceive(string.Format("77027 {0} {1} {2} {3} {4} {5} {6} {7} {8} {9} {10} {11} {12}"
                                                  , values[0], values[1], values[2], values[3], values[4], values[5]
                                                  , values[6], values[7], values[8], values[9], values[10], values[11]
                                                  , values[12]));
        }
        public static string[] GET_LAMP_TAB(Connection connection)
        {
            return connection.SendReceive("77028");
        }

        /// <summary>
        /// The parameter order is direction before hardwareId, unlike the other methods here.
        /// InternalLamp passes a signed step as direction, so DecreaseStep(5) sends the built
        /// command followed by " -5".
        /// </summary>
        public static void POS_STEP_LAMP(Connection connection, int direction, int hardwareId)
        {
            string command = InternalUnit.BuildMicroscopeCommand(hardwareId, (int)CC.POS_STEP_LAMP - CommandBase);
            const int minLength = 4; //greater than just an EventId
            if(command.Length > minLength)
            {
                connection.SendReceive(command + " " + direction);
            }
        }

        /// <summary>
        /// The value is sent as an integer. InternalLamp's StepMode setter passes the enum cast to
        /// int.
        /// </summary>
        public static void SET_STEP_MODE_LAMP(Connection connection, int hardwareId, int value)
        {
            string command = InternalUnit.BuildMicroscopeCommand(hardwareId, (int)CC.SET_STEP_MODE_LAMP - CommandBase);
            const int minLength = 4; //greater than just an EventId
            if(command.Length > minLength)
            {
                connection.SendReceive(command + " " + value);
            }
        }
        /// <summary>
        /// InternalLamp casts the result to StepMode, so the -1 returned for an unbuildable command
        /// becomes a StepMode value of -1 and is cached.
        /// </summary>
        public static int GET_STEP_MODE_LAMP(Connection connection, int hardwareId)
        {
            string command = InternalUnit.BuildMicroscopeCommand(hardwareId, (int)CC.GET_STEP_MODE_LAMP - CommandBase);
            const int minLength = 4; //greater than just an EventId
            if(command.Length > minLength)
            {
                return connection.SendReceiveInt(command);
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// Two values follow 77032, first shutter and then value, separated by spaces.
        /// </summary>
        public static void SET_SHUTTER_LAMP(Connection connection, int shutter, int value)
        {
            connection.SendReceive("77032 " + shutter + " " + value);
        }
        public static string[] GET_SHUTTER_LAMP(Connection connection)
        {
            return connection.SendReceive("77033");
        }

        /// <summary>
        /// Reading uses 77043, which is also the event code InternalLamp listens for, while writing
        /// uses 77042.
        /// </summary>
        public static int GET_OBLIQUE_MODE(Connection connection)
        {
            return connection.SendReceiveInt("77043");
        }

        /// <summary>
        /// The new value reaches InternalLamp's cached oblique mode only when a 77043 event
        /// arrives, because its setter does not update the cache.
        /// </summary>
        public static void SET_OBLIQUE_MODE(Connection connection, int value)
        {
            connection.SendReceive("77042 " + value);
        }

        /// <summary>
        /// Lamp mode is a global setting with literal codes 77038 for writing and 77039 for
        /// reading. Neither takes a hardware ID.
        /// </summary>
        public static void SET_LAMP_MODE(Connection connection, int value)
        {
            connection.SendReceive("77038 " + value);
        }

        /// <summary>
        /// Returns the reply parsed as an integer. It does not fall back to -1 because no command
        /// is built.
        /// </summary>
        public static int GET_LAMP_MODE(Connection connection)
        {
            return connection.SendReceiveInt("77039");
        }

        #endregion
    }
}
