using System;
using System.Collections.Generic;
using System.Globalization;
using static VelmeTro.Embedded.HardwareModel;

namespace VelmeTro.Embedded
{
    /// <summary>
    /// A module that switches the light path between ports. Its positions count from 1:
    /// "&lt;id&gt;032 pos" answers the position and where it sends the light (the letter of its port:
    /// V visual, T top, B bottom, L left, R right; on a side port switch how it splits the light,
    /// see InternalSidePort), "&lt;id&gt;025 pos" the position and its magnification; the module goes
    /// to a position with "&lt;id&gt;022 pos" and reports it on "&lt;id&gt;023".
    /// </summary>
    internal abstract class InternalBasicMicroscopePort : InternalUnit, BasicMicroscopePort
    {
        private const int GET_MODUL_TYPE = 1;
        private const int POS_ABS = 22;
        private const int GET_POS = 23;
        private const int GET_MAGNIFICATION = 25;
        private const int GET_PORT = 32;
        private const int MaxPositions = 8;

        protected int hardwareId;
        protected List<string> portLetters = new List<string>();
        private ControlChanged _positionChanged;

        protected InternalBasicMicroscopePort(Connection connection, int hardwareId)
            : base(connection)
        {
            this.hardwareId = hardwareId;
            name = connection.SendReceiveString(BuildMicroscopeCommand(hardwareId, GET_MODUL_TYPE));
            motorization = detectMotorization(name);
            control = this;
            ReadPortLetters();
            connection.EventReceiver.Dispatcher.Add(int.Parse(BuildMicroscopeCommand(hardwareId, GET_POS)), EventReceived);
        }

        /// <summary>
        /// Reads the positions up to the first one that does not answer.
        /// </summary>
        private void ReadPortLetters()
        {
            for (int pos = 1; pos <= MaxPositions; pos++)
            {
                string letter;
                try
                {
                    letter = connection.SendReceiveString(BuildMicroscopeCommand(hardwareId, GET_PORT) + " " + pos, 1);
                }
                catch (CommunicationException e)
                {
                    e.Ignore();
                    break;
                }
                if (letter == null)
                    break;
                portLetters.Add(letter);
            }
        }

        /// <summary>
        /// The magnification of each position; one that cannot be read counts 0, one that is not
        /// a number counts 1.
        /// </summary>
        protected FixList<double> ReadMagnifications()
        {
            InternalFixList<double> magnifications = new InternalFixList<double>();
            for (int pos = 1; pos <= portLetters.Count; pos++)
            {
                double magnification = 0;
                try
                {
                    string value = connection.SendReceiveString(BuildMicroscopeCommand(hardwareId, GET_MAGNIFICATION) + " " + pos, 1);
                    if (value != null && !double.TryParse(value, NumberStyles.Float, new CultureInfo("en-US"), out magnification))
                        magnification = 1;
                }
                catch (CommunicationException e)
                {
                    e.Ignore();
                }
                magnifications.Items.Add(magnification);
            }
            return magnifications;
        }

        public int Min
        {
            get { return 1; }
        }

        public int Max
        {
            get { return portLetters.Count; }
        }

        public int Current
        {
            get { return connection.SendReceiveInt(BuildMicroscopeCommand(hardwareId, GET_POS)); }
            set { connection.SendReceive(BuildMicroscopeCommand(hardwareId, POS_ABS) + " " + value); }
        }

        public IdBasedList<MetricsConverter, Metrics> Converters
        {
            get { return null; }
        }

        public FixList<Property> ControlProperties
        {
            get { return null; }
        }

        public void Subscribe(ControlChanged handler)
        {
            _positionChanged += handler;
        }

        /// <summary>
        /// What each position answers on "&lt;id&gt;032 pos".
        /// </summary>
        public List<string> PortProperties
        {
            get { return new List<string>(portLetters); }
        }

        public List<int> PortPositions
        {
            get
            {
                List<int> positions = new List<int>();
                for (int pos = 1; pos <= portLetters.Count; pos++)
                    positions.Add(pos);
                return positions;
            }
        }

        private void EventReceived(int cmd, string parm)
        {
            InternalUnit.LogEvent(cmd, parm, this, "Port", cmd.ToString());
            string[] token = Tools.Split(parm, " ");
            if (token.Length == 0)
                return;
            int pos = int.Parse(token[0]);
            if (_positionChanged != null)
                _positionChanged(this, pos);
        }
    }

    /// <summary>
    /// The tube's port switch (prism 80).
    /// </summary>
    internal class InternalTubePorts : InternalBasicMicroscopePort
    {
        internal FixList<double> portMagnification;
        internal int maxPort;
        internal bool validTopPort;
        internal bool validVisualPort;

        internal InternalTubePorts(Connection connection, int hardwareId)
            : base(connection, hardwareId)
        {
            InternalType.Exposed = TypeId.IdTubePorts;
            portMagnification = ReadMagnifications();
            maxPort = portLetters.Count;
            validTopPort = portLetters.Contains("T");
            validVisualPort = portLetters.Contains("V");
        }
    }

    internal class InternalBottomPort : InternalBasicMicroscopePort
    {
        internal InternalBottomPort(Connection connection, int hardwareId)
            : base(connection, hardwareId)
        {
            InternalType.Exposed = TypeId.MICROSCOPE_BOTTOMPORT;
        }

        internal PortType PortType
        {
            get { return PortType.BottomPort; }
        }
    }

    /// <summary>
    /// The side port switch of an inverted stand: each position answers how it splits the light,
    /// "port,percent" for each port it sends light to, separated by ";" ("L,50;P,50": half to the
    /// left port, half up to the eyepieces and the bottom port). existPortType holds the side ports
    /// that some position sends light to, the left one first.
    /// </summary>
    internal class InternalSidePort : InternalBasicMicroscopePort
    {
        internal PortType[] existPortType;

        internal InternalSidePort(Connection connection, int hardwareId)
            : base(connection, hardwareId)
        {
            List<PortType> types = new List<PortType>();
            foreach (string port in new string[] { "L", "R" })
            {
                foreach (string properties in portLetters)
                {
                    if (Array.Exists(properties.Split(';'), delegate(string split) { return split.Split(',')[0] == port; }))
                    {
                        types.Add(port == "L" ? PortType.LeftPort : PortType.RightPort);
                        break;
                    }
                }
            }
            existPortType = types.ToArray();
        }
    }
}
