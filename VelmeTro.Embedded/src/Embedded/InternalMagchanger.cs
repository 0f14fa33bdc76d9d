using System;
using System.Globalization;
using static VelmeTro.Embedded.HardwareModel;

namespace VelmeTro.Embedded
{
    /// <summary>
    /// A magnification as the stand writes it ("1.25"); a position without a lens ("-") counts 0.
    /// </summary>
    internal class InternalMagnification : Magnification
    {
        private string _text;

        internal InternalMagnification(string text)
        {
            _text = text == null ? "" : text;
        }

        public override string ToString()
        {
            return _text;
        }

        public double ToDouble()
        {
            double value;
            if (double.TryParse(_text, NumberStyles.Float, new CultureInfo("en-US"), out value))
                return value;
            return 0;
        }
    }

    internal class InternalMagchangerItem : MagchangerItem
    {
        private InternalMagnification _magnification;

        internal InternalMagchangerItem(string magnification)
        {
            _magnification = new InternalMagnification(magnification);
        }

        public string Name
        {
            get { return _magnification.ToString(); }
        }

        public Magnification Magnification
        {
            get { return _magnification; }
        }
    }

    /// <summary>
    /// A magnification changer: the tube's (79) or the camera port's (52, the port magnification
    /// changer), exposed as the type given. Its positions run from "&lt;id&gt;028" to "&lt;id&gt;027"
    /// (from 0 on the zoom of an FSC stand, from 1 on a compound stand), "&lt;id&gt;025 pos"
    /// answers the position and its magnification; "&lt;id&gt;022 pos" moves, "&lt;id&gt;023" reads
    /// the position and is its event. "&lt;id&gt;036" tells how the magnification compares with the
    /// calibrated one (0 above, 1 equal, 2 below) and is its event.
    /// </summary>
    internal class InternalMagchanger : InternalPositionUnit, PortMagchanger
    {
        private const int SET_EVENTS = 3;
        private const int GET_MAGNIFICATION = 25;
        private const int GET_MAG_CALIBRATION = 36;

        private InternalFixList<MagchangerItem> _items = new InternalFixList<MagchangerItem>();
        private ControlChanged _magCalibrationChanged;

        internal InternalMagchanger(Connection connection, int hardwareId, TypeId type)
            : base(connection, hardwareId, type)
        {
            for (int pos = Min; pos <= Max; pos++)
                _items.Items.Add(new InternalMagchangerItem(connection.SendReceiveString(BuildMicroscopeCommand(hardwareId, GET_MAGNIFICATION) + " " + pos, 1)));

            connection.SendReceive(BuildMicroscopeCommand(hardwareId, SET_EVENTS) + " 1");
            connection.EventReceiver.Dispatcher.Add(int.Parse(BuildMicroscopeCommand(hardwareId, GET_MAG_CALIBRATION)), EventReceived);
        }

        protected override void EventReceived(int cmd, string parm)
        {
            if (cmd % 1000 != GET_MAG_CALIBRATION)
            {
                base.EventReceived(cmd, parm);
                return;
            }
            InternalUnit.LogEvent(cmd, parm, this, "Magchanger", cmd.ToString());
            string[] token = Tools.Split(parm, " ");
            if (token.Length > 0 && _magCalibrationChanged != null)
                _magCalibrationChanged(this, int.Parse(token[0]));
        }

        public void SubscribeMagCalibration(ControlChanged handler)
        {
            _magCalibrationChanged += handler;
        }

        /// <summary>
        /// The magnifications by position, from Min on.
        /// </summary>
        public FixList<MagchangerItem> Items
        {
            get { return _items; }
        }

        public int GetJanusMagCalibration()
        {
            return connection.SendReceiveInt(BuildMicroscopeCommand(hardwareId, GET_MAG_CALIBRATION));
        }
    }
}
