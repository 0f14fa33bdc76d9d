/*
 * Provides thin static wrappers that each send one fixed numeric command over the given
 * connection. Most return the reply as string fields; setters discard it. Boolean arguments are
 * appended as "1" or "0" after the command number.
 */
namespace VelmeTro.Embedded
{
	internal static class NativeMicroscopeJanus
	{
		public static string[] GET_MODUL_TYPE(Connection connection)
		{
			return connection.SendReceive("20001");
		}

		public static string[] GET_VERSION(Connection connection)
		{
			return connection.SendReceive("20002");
		}

		public static void SET_EVENTS(Connection connection, bool evt0)
		{
			 // A true argument sends "20003 1" and false sends "20003 0".
			 connection.SendReceive(string.Format("20003 {0}", evt0 ? "1" : "0"));
		}

		public static string[] GET_STATUS(Connection connection)
		{
			return connection.SendReceive("20004");
		}

		public static void SET_MAN_ON_OFF(Connection connection, bool evt0)
		{
			connection.SendReceive(string.Format("20005 {0}", evt0 ? "1" : "0"));
		}

		public static string[] GET_MAN_ON_OFF(Connection connection)
		{
			return connection.SendReceive("20006");
		}

		public static void RESET_UNIT(Connection connection)
		{
			connection.SendReceive("20007");
		}

		public static string[] CHECK_PROG(Connection connection)
		{
			return connection.SendReceive("20008");
		}

		public static string[] GET_IO_NAME(Connection connection)
		{
			return connection.SendReceive("20058");
		}

		/// <summary>
		/// Unlike the other wrappers, this returns the reply as an integer through SendReceiveInt
		/// instead of returning the raw reply fields.
		/// </summary>
		public static int GET_INIT_STATUS(Connection connection)
		{
			return connection.SendReceiveInt("20080", 0, 30000);
		}
	}
}
