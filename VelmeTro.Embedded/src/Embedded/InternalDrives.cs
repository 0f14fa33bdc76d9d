using System;
using System.Globalization;
using static VelmeTro.Embedded.HardwareModel;

namespace VelmeTro.Embedded
{
    /// <summary>
    /// Commands of the X axis (72) that concern the whole stage.
    /// </summary>
    internal static class NativeXDrive
    {
        private const string GET_STAGE_PARAMETER_CMD = "72053";
        private const string GET_XY_STEP_MODE_CMD = "72051";

        /// <summary>
        /// A stage parameter: "72053 &lt;parameter&gt;" answers the parameter number followed by its
        /// value. Element 0 is the whole value (a part id such as "11 501 240" for parameter 0),
        /// the single fields of the value follow from element 1 on.
        /// </summary>
        public static string[] GET_STAGE_PARAMETER(Connection connection, int parameter)
        {
            string[] answer = connection.SendReceive(GET_STAGE_PARAMETER_CMD + " " + parameter);
            string[] result = new string[Math.Max(answer.Length, 1)];
            result[0] = "";
            if (answer.Length > 1)
            {
                result[0] = String.Join(" ", answer, 1, answer.Length - 1);
                Array.Copy(answer, 1, result, 1, answer.Length - 1);
            }
            return result;
        }

        public static int GET_XY_STEP_MODE(Connection connection)
        {
            return connection.SendReceiveInt(GET_XY_STEP_MODE_CMD);
        }

        /// <summary>
        /// Stage parameter 1, the stage type.
        /// </summary>
        public static int Get_STAGE_TYPE(Connection connection)
        {
            return Convert.ToInt32(GET_STAGE_PARAMETER(connection, 1)[1]);
        }
    }

    /// <summary>
    /// Commands of a nosepiece module (76, or 34 and 44 on an FSC stand).
    /// </summary>
    internal static class NativeNosepiece
    {
        private const int GET_POS = 23;
        private const int GET_OBJECTIVE_PARAMETER = 32;

        public static int GET_POS_OBJ(Connection connection, int hardwareId)
        {
            return connection.SendReceiveInt(InternalUnit.BuildMicroscopeCommand(hardwareId, GET_POS));
        }

        /// <summary>
        /// A parameter of the objective at a position: "&lt;id&gt;032 pos para" answers position,
        /// parameter and value.
        /// </summary>
        public static string[] GET_OBJPAR(Connection connection, int pos, int para, int hardwareId)
        {
            return connection.SendReceive(InternalUnit.BuildMicroscopeCommand(hardwareId, GET_OBJECTIVE_PARAMETER) + " " + pos + " " + para);
        }
    }

    /// <summary>
    /// The X axis of a stage, in motor steps; its commands follow the Y axis codes of
    /// NativeYDrive under the X module id.
    /// </summary>
    internal class InternalXDrive : InternalUnit, Drive
    {
        private const int SET_STEP_MODE = 50;
        private const int GET_STEP_MODE = 51;

        protected int hardwareId;

        /// <summary>
        /// A NativeYDrive code under this axis' id: 73023 becomes 72023 for axis 72.
        /// </summary>
        private string Command(NativeYDrive.CC cc)
        {
            return BuildMicroscopeCommand(hardwareId, (int)cc % 1000);
        }

        internal InternalXDrive(Connection connection, StandType st, int hardwareId)
            : base(connection)
        {
            this.hardwareId = hardwareId;
            name = connection.SendReceiveString(Command(NativeYDrive.CC.GET_MODUL_TYPE));
            motorization = detectMotorization(name);
            control = this;
        }

        /// <summary>
        /// Millimetres per motor step.
        /// </summary>
        internal double ReadConversionFactor()
        {
            return double.Parse(connection.SendReceiveString(Command(NativeYDrive.CC.GET_CONVERSION_FACTOR_Y)), new CultureInfo("en-US"));
        }

        internal int MinRange
        {
            get { return connection.SendReceiveInt(Command(NativeYDrive.CC.GET_MIN_RANGE_Y)); }
        }

        internal int MaxRange
        {
            get { return connection.SendReceiveInt(Command(NativeYDrive.CC.GET_MAX_RANGE_Y)); }
        }

        public int Min
        {
            get { return connection.SendReceiveInt(Command(NativeYDrive.CC.GET_Y1_LIMIT)); }
        }

        public int Max
        {
            get { return connection.SendReceiveInt(Command(NativeYDrive.CC.GET_Y2_LIMIT)); }
        }

        public int Current
        {
            get { return connection.SendReceiveInt(Command(NativeYDrive.CC.GET_POS_Y)); }
            set { connection.SendReceive(Command(NativeYDrive.CC.POS_ABS_Y) + " " + value); }
        }

        internal StepMode StepMode
        {
            get { return (StepMode)connection.SendReceiveInt(BuildMicroscopeCommand(hardwareId, GET_STEP_MODE)); }
            set { connection.SendReceive(BuildMicroscopeCommand(hardwareId, SET_STEP_MODE) + " " + (int)value); }
        }

        internal void MoveToAsync(int pos)
        {
            connection.SendAsync(Command(NativeYDrive.CC.POS_ABS_Y) + " " + pos);
        }

        internal void InitAsync()
        {
            connection.SendAsync(Command(NativeYDrive.CC.INIT_Y));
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
    /// The Y axis of a stage.
    /// </summary>
    internal class InternalYDrive : InternalXDrive
    {
        internal InternalYDrive(Connection connection, StandType st, int hardwareIdX, int hardwareIdY)
            : base(connection, st, hardwareIdY)
        {
        }
    }
}
