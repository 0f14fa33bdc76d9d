using System;
using System.Collections.Generic;
using static VelmeTro.Embedded.HardwareModel;

namespace VelmeTro.Embedded
{
    /// <summary>
    /// Commands of the master module that concern the whole stand.
    /// </summary>
    internal static class NativeMicroscope
    {
        private static bool _pioneer;

        /// <summary>
        /// True when the attached stand is a Pioneer stand; set when its root unit is built.
        /// </summary>
        public static bool Pioneer
        {
            get { return _pioneer; }
            set { _pioneer = value; }
        }
    }

    /// <summary>
    /// Root of a stand whose master answers with its name and module list: reads the stand's
    /// identification and builds a unit for every module it knows in that list.
    /// </summary>
    internal abstract class InternalBasicMicroscope : InternalRootUnit, BasicMicroscope
    {
        protected delegate Unit CreateUnit();

        protected int id;
        protected StandType standType;
        protected List<int> idList = new List<int>();
        protected bool configurationMode;
        private string _sSerialNumber = "?";
        private string _sIOName = "";

        protected InternalBasicMicroscope(int id, Connection connection, DisposeDelegate OnDispose)
            : base(connection, OnDispose)
        {
            this.id = id;
            name = connection.SendReceive001(id, idList);
            InternalType.Exposed = TypeId.MICROSCOPE;
            standType = GetMicroscopeStandType(connection);
            NativeMicroscope.Pioneer = IsPioneerStand(connection);
            ReadMasterData();
        }

        /// <summary>
        /// The modules of the stand that have not finished their initialization: the master's init
        /// status "&lt;id&gt;080" answers their ids, or 0 when all are ready.
        /// </summary>
        internal string[] NotInitializedModules
        {
            get
            {
                List<string> modules = new List<string>();
                try
                {
                    foreach (int module in connection.SendReceiveIntArray(BuildMicroscopeCommand(id, 80), 30000))
                        if (module > 0)
                            modules.Add(Connection.GetNameFromID(module));
                }
                catch (CommunicationException e)
                {
                    e.Ignore();
                }
                return modules.ToArray();
            }
        }

        /// <summary>
        /// The serial number from "&lt;id&gt;024 2" ("&lt;id&gt;013 2" on Pioneer stands), the name of
        /// the panel's port from "&lt;id&gt;058". The firmware is what "&lt;id&gt;002" answered when the
        /// stand was probed.
        /// </summary>
        private void ReadMasterData()
        {
            try
            {
                string[] answer = connection.SendReceive(BuildMicroscopeCommand(id, IsPioneerStand(connection) ? 13 : 24) + " 2");
                _sSerialNumber = answer.Length == 3 ? answer[2] : "?";

                _sIOName = connection.SendReceiveString(BuildMicroscopeCommand(id, 58), 1);
            }
            catch (CommunicationException e)
            {
                e.Ignore();
            }
        }

        /// <summary>
        /// Builds a unit when its module is present and adds it to the stand; a unit whose module
        /// does not answer is left out.
        /// </summary>
        protected Unit ProbeUnit(bool present, CreateUnit create)
        {
            if (!present)
                return null;
            try
            {
                Unit unit = create();
                Add(unit);
                return unit;
            }
            catch (CommunicationException e)
            {
                e.Ignore();
            }
            return null;
        }

        protected bool IsListed(int moduleId)
        {
            return idList.IndexOf(moduleId) >= 0;
        }

        /// <summary>
        /// Sets up the hand wheels for the focus drive and the stage on it.
        /// </summary>
        protected void ConfigureHandWheels(int hardwareIdZ)
        {
            try
            {
                string[] answer = connection.SendReceive(BuildMicroscopeCommand(hardwareIdZ, 2));
                if (answer.Length >= 2)
                    connection.FirmwareVersionZ = answer[1];
            }
            catch (CommunicationException e)
            {
                e.Ignore();
            }
            connection.ConfigureDecoders(hardwareIdZ);
        }

        #region BasicMicroscope implementation

        public string FirmwareVersion
        {
            get { return connection.FirmwareVersionMaster ?? "?"; }
        }

        public string IOName
        {
            get { return _sIOName; }
        }

        public StandType StandType
        {
            get { return standType; }
        }

        public string SerialNumber
        {
            get { return _sSerialNumber; }
        }

        public bool IsInitialized
        {
            get { return connection.IsConnected(); }
        }

        public void ResetInstance()
        {
            ReadMasterData();
        }

        public event ControlChanged ConfigurationModeChanged;

        public bool ConfigurationMode
        {
            get { return configurationMode; }
        }

        public void DisableDecoder()
        {
            connection.DisableDecoder();
        }

        public void EnableDecoder()
        {
            connection.EnableDecoder();
        }

        public void DisableFunkenKeys()
        {
            connection.DisableFunkenKeys();
        }

        public void EnableFunkenKeys()
        {
            connection.EnableFunkenKeys();
        }

        public void SetDecoder(int id)
        {
            connection.ConfigureDecoders(id);
        }

        #endregion
    }

    /// <summary>
    /// A compound stand on master node 70, with its contrasting methods.
    /// </summary>
    internal class CompoundMicroscope : InternalBasicMicroscope, Microscope
    {
        private const int MethodEvent = 70028;
        private const int MethodsConfigEvent = 70026;
        /// <summary>
        /// "70045" answers the TIRF mode (0 none, 1 TIRF, 2 epiTIRF, 3 GSD) and the stand reports
        /// a change on it; a command no code names, chosen here.
        /// </summary>
        private const int TirfModeEvent = 70045;
        /// <summary>
        /// The stand's settings are a text that "70039 &lt;seg&gt; 64" reads 64 characters at a
        /// time from character seg on (Connection.GetMicroscopeInfoData) and "70038 &lt;seg&gt; 64
        /// &lt;text&gt;" writes; "70040 &lt;slot&gt;" copies between the stand's settings (the
        /// slot numbers as the settings page passes them, 2 saves to flash) and "70041 &lt;active&gt;
        /// &lt;changed&gt;" switches the configuration mode (1 / 0). Commands no code names,
        /// chosen here.
        /// </summary>
        private const int SetSettingsCommand = 38;
        private const int CopySettingsCommand = 40;
        private const int ConfigurationModeCommand = 41;
        private const int SettingsSegmentLength = 64;

        private CompoundMethods _methods;

        private event ContrastingMethodChanged MethodChanged;
        private event ContrastingMethodConfigChanged MethodsConfigChanged;
        private event TirfModeChanged TirfModeChanged;

        public event InitError InitError;

        internal CompoundMicroscope(int id, Connection connection, DisposeDelegate OnDispose)
            : base(id, connection, OnDispose)
        {
            try
            {
                _methods = new CompoundMethods(connection, GetMethodConverter());
            }
            catch (CommunicationException e)
            {
                e.Ignore();
            }

            ProbeUnits();

            connection.EventReceiver.Dispatcher.Add(MethodEvent, EventReceived);
            connection.EventReceiver.Dispatcher.Add(MethodsConfigEvent, EventReceived);
            connection.EventReceiver.Dispatcher.Add(TirfModeEvent, EventReceived);
        }

        /// <summary>
        /// Viper stands number their methods their own way, Pioneer stands use their 32 codes, all
        /// others the 16 codes of the Discovery table.
        /// </summary>
        private CompoundMethods.IdConverter GetMethodConverter()
        {
            if (standType == StandType.Viper)
                return new ViperMethodConverter();
            if (NativeMicroscope.Pioneer)
                return new GardazoeMethodConverter();
            return new DiscoveryMethodConverter();
        }

        /// <summary>
        /// The units of the modules in the stand's list: stage 72/73 on focus drive 71, the focus
        /// drive, the magnification changer 79, the port magnification changer 52, lamp 77 (with
        /// the TL/IL lamp switch), LED module 49, autofocus 48, the ports of prism 80, bottom port
        /// 60 and side port 59, and the function keys of the panel.
        /// </summary>
        private void ProbeUnits()
        {
            InternalLampSwitchEventProvider lampSwitchEvents = new InternalLampSwitchEventProvider(connection);

            ProbeUnit(IsListed(72) || IsListed(73), delegate { return new InternalStage(connection, standType, 71, 72, 73); });
            ProbeUnit(IsListed(71), delegate { return new InternalZDrive(connection, standType, 71); });
            ProbeUnit(IsListed(79), delegate { return new InternalMagchanger(connection, 79, TypeId.IdMagChanger); });
            ProbeUnit(IsListed(52), delegate { return new InternalMagchanger(connection, 52, TypeId.IdBasicPortMagchanger); });
            ProbeUnit(IsListed(77), delegate { return new InternalLamp(connection, 77, lampSwitchEvents, LampType.ILT_Lamp); });
            ProbeUnit(IsListed(49), delegate { return new InternalDaliLED(connection, 49); });
            ProbeUnit(IsListed(48), delegate { return new InternalLEDAutofocus(connection, 48); });

            InternalTubePorts tubePorts = (InternalTubePorts)ProbeUnit(IsListed(80), delegate { return new InternalTubePorts(connection, 80); });
            InternalBottomPort bottomPort = (InternalBottomPort)ProbeUnit(IsListed(60), delegate { return new InternalBottomPort(connection, 60); });
            InternalSidePort sidePort = (InternalSidePort)ProbeUnit(IsListed(59), delegate { return new InternalSidePort(connection, 59); });
            ProbeUnit(tubePorts != null || bottomPort != null || sidePort != null,
                delegate { return new InternalMicroscopePorts(connection, bottomPort, sidePort, tubePorts); });

            ProbeLightPathUnits(lampSwitchEvents);
            ProbeUnit(connection.NumButtons() > 0, delegate { return new InternalFunctionKeys(connection); });

            if (IsListed(71))
                ConfigureHandWheels(71);
        }

        /// <summary>
        /// The units of the light path: on the lamp 77 the TL/IL axis and the shutters it has
        /// (1 TL, 2 IL, 3 UV), the TL filters 61 and 62, the diaphragms (TL field 83, TL aperture
        /// 84, IL field 94, IL aperture 95), the IL mirror house 55, the condenser turret 82, the
        /// TL polarizer 98, the T-house 45, the TL mirror 56, the TL infrared filter 97, the
        /// nosepiece 76, the DIC turret 85, on the fluorescence module 78 the IL turret, the FIM,
        /// the ExM and the optic grid, the IFW 54, and the memory positions of the master.
        /// </summary>
        private void ProbeLightPathUnits(InternalLampSwitchEventProvider lampSwitchEvents)
        {
            int shutters = IsListed(77) ? InternalShutter.Count(connection) : 0;
            ProbeUnit(IsListed(77), delegate { return new InternalTLILAxisSwitcher(connection, lampSwitchEvents); });
            ProbeUnit(shutters >= 1, delegate { return new InternalShutter(connection, 1, TypeId.IdTLShutter); });
            ProbeUnit(shutters >= 2, delegate { return new InternalShutter(connection, 2, TypeId.IdILShutter); });
            ProbeUnit(shutters >= 3, delegate { return new InternalShutter(connection, 3, TypeId.IdUV3Shutter); });

            ProbeUnit(IsListed(61), delegate { return new InternalTLFilter(connection, 61, TypeId.TLFilter1); });
            ProbeUnit(IsListed(62), delegate { return new InternalTLFilter(connection, 62, TypeId.TLFilter2); });
            ProbeUnit(IsListed(83), delegate { return new InternalTLFieldDiaphragm(connection, 83); });
            ProbeUnit(IsListed(84), delegate { return new InternalTLApertureDiaphragm(connection, 84); });
            ProbeUnit(IsListed(94), delegate { return new InternalILFieldDiaphragm(connection, 94); });
            ProbeUnit(IsListed(95), delegate { return new InternalILApertureDiaphragm(connection, 95); });
            ProbeUnit(IsListed(55), delegate { return new InternalILMirrorHouse(connection, 55); });
            ProbeUnit(IsListed(82), delegate { return new InternalCondenserTurret(connection, 82); });
            ProbeUnit(IsListed(98), delegate { return new InternalPolarizer(connection, 98); });
            ProbeUnit(IsListed(45), delegate { return new InternalTHouse(connection, 45); });
            ProbeUnit(IsListed(56), delegate { return new InternalTLMirror(connection, 56); });
            ProbeUnit(IsListed(97), delegate { return new InternalTLCCICFilter(connection, 97); });

            Nosepiece nosepiece = (Nosepiece)ProbeUnit(IsListed(76), delegate { return new InternalNosepiece(connection, 76, _methods); });
            ProbeUnit(IsListed(85), delegate { return new InternalDICTurret(connection, 85); });
            ILTurret ilTurret = (ILTurret)ProbeUnit(IsListed(78), delegate { return new InternalILTurret(connection, 78, _methods); });
            ProbeUnit(IsListed(78), delegate { return new InternalFIM(connection, 78); });
            ProbeUnit(IsListed(54), delegate { return new InternalIFW(connection, 54); });
            ProbeUnit(IsListed(78), delegate { return new InternalEXM(connection, 78); });
            ProbeUnit(IsListed(78), delegate { return new InternalOpticGrid(connection, 78); });
            ProbeUnit(true, delegate { return new InternalMemoryFunction(connection, id, _methods, nosepiece, ilTurret); });
        }

        /// <summary>
        /// The stand reports a new method on 70028 and a new set of methods on 70026.
        /// </summary>
        private void EventReceived(int cmd, string parm)
        {
            InternalUnit.LogEvent(cmd, parm, this, "Microscope", cmd.ToString());
            string[] token = Tools.Split(parm, " ");
            if (cmd == TirfModeEvent)
            {
                if (token.Length > 0 && TirfModeChanged != null)
                    TirfModeChanged(this, (TIRFMode)int.Parse(token[0]));
                return;
            }
            if (_methods == null)
                return;
            switch (cmd)
            {
                case MethodEvent:
                    if (token.Length == 0)
                        return;
                    Method method = _methods.Converter.FromHardware(int.Parse(token[0]));
                    _methods.CacheValue(method);
                    if (MethodChanged != null)
                        MethodChanged(this, method);
                    break;
                case MethodsConfigEvent:
                    _methods.UpdateSupportedMethods();
                    if (MethodsConfigChanged != null)
                        MethodsConfigChanged(this);
                    break;
            }
        }

        #region Microscope implementation

        public ContrastingMethods Methods
        {
            get { return _methods; }
        }

        public void Subscribe(ContrastingMethodChanged handler)
        {
            MethodChanged += handler;
        }

        public void SubscribeMethodsConfig(ContrastingMethodConfigChanged handler)
        {
            MethodsConfigChanged += handler;
        }

        public void SubscribeTIRFMode(TirfModeChanged handler)
        {
            TirfModeChanged += handler;
        }

        public void SetDecoderLMDInspMode()
        {
            connection.ConfigureDecodersLMDInspMode();
        }

        public void DisableLMDInspMode()
        {
            connection.DisableLMDInspMode();
        }

        public TIRFMode GetTirfMode()
        {
            return (TIRFMode)connection.SendReceiveInt(TirfModeEvent.ToString());
        }

        public DICShearingPairList GetDICShearingPairs(int objpos)
        {
            return DICShearing[objpos];
        }

        public DICShearingPairList GetDICShearingPairsIL(int objpos)
        {
            return DICShearingIL[objpos];
        }

        /// <summary>
        /// The TL shearing pairs of the nosepiece's objectives (their parameter 20).
        /// </summary>
        public DICShearingTable DICShearing
        {
            get { return new InternalDICShearingTable((Nosepiece)childUnits.Find(TypeId.NOSEPIECE), false); }
        }

        /// <summary>
        /// The IL shearing pairs of the nosepiece's objectives (their parameter 21).
        /// </summary>
        public DICShearingTable DICShearingIL
        {
            get { return new InternalDICShearingTable((Nosepiece)childUnits.Find(TypeId.NOSEPIECE), true); }
        }

        /// <summary>
        /// Whether the stand is a Pioneer one, as its master tells ("70020").
        /// </summary>
        public bool IsPioneerM
        {
            get { return NativeMicroscope.Pioneer; }
        }

        /// <summary>
        /// Brings the pair with the given index of the current objective's TL or IL shearing
        /// pairs into the light path: the DIC turret to its prism and, for TL, the condenser
        /// turret to its condenser position.
        /// </summary>
        public void SetDICShearing(int value, string axis)
        {
            Nosepiece nosepiece = (Nosepiece)childUnits.Find(TypeId.NOSEPIECE);
            DICTurret dicTurret = (DICTurret)childUnits.Find(TypeId.DIC_TURRET);
            if (nosepiece == null || dicTurret == null)
                return;
            bool il = axis == "IL";
            DICShearingPairList pairs = (il ? DICShearingIL : DICShearing)[nosepiece.Current];
            int i = 0;
            foreach (DICShearingPair pair in pairs)
            {
                if (i++ != value)
                    continue;
                dicTurret.Current = pair.DicPos;
                CondenserTurret condenser = (CondenserTurret)childUnits.Find(TypeId.IdCondenserTurret);
                if (!il && condenser != null && pair.KonPos > 0)
                    condenser.Current = pair.KonPos;
            }
        }

        public string GetCustomerSettings()
        {
            return connection.GetMicroscopeInfoData();
        }

        public void SetCustomerSettings(string settings)
        {
            for (int seg = 0; seg < settings.Length; seg += SettingsSegmentLength)
            {
                string part = settings.Substring(seg, Math.Min(SettingsSegmentLength, settings.Length - seg));
                connection.SendReceive(BuildMicroscopeCommand(id, SetSettingsCommand) + " " + seg + " " + SettingsSegmentLength + " " + part);
            }
        }

        public void CopySettings(int v)
        {
            connection.SendReceive(BuildMicroscopeCommand(id, CopySettingsCommand) + " " + v);
        }

        public void ClearSettings(int c)
        {
            throw new NotImplementedException();
        }

        public void SetConfigurationMode(bool configurationActive, bool configurationChanged)
        {
            connection.SendReceive(BuildMicroscopeCommand(id, ConfigurationModeCommand) + " " + (configurationActive ? 1 : 0) + " " + (configurationChanged ? 1 : 0));
            configurationMode = configurationActive;
        }

        public void SetPultID()
        {
            throw new NotImplementedException();
        }

        public void SetInterfaceManBit(bool ManBit)
        {
            throw new NotImplementedException();
        }

        #endregion
    }

    /// <summary>
    /// An FSC stand on master node 20: two stands side by side, each with its focus drive, stage,
    /// nosepiece and lamp (31..35 left, 41..45 right), the simultaneous movement of both (30), the
    /// split diaphragm (21), the magnification changer (79), the ports (80) and the function keys.
    /// </summary>
    internal class InternalJanusMicroscope : InternalBasicMicroscope, MicroscopeJanus
    {
        internal InternalJanusMicroscope(int id, Connection connection, DisposeDelegate OnDispose)
            : base(id, connection, OnDispose)
        {
            try
            {
                NativeMicroscopeJanus.SET_EVENTS(connection, true);
            }
            catch (CommunicationException e)
            {
                e.Ignore();
            }

            ProbeUnit(IsListed(32) || IsListed(33), delegate { return new InternalStage(connection, standType, 31, 32, 33); });
            ProbeUnit(IsListed(42) || IsListed(43), delegate { return new InternalStage(connection, standType, 41, 42, 43); });
            ProbeUnit(IsListed(35), delegate { return new InternalLamp(connection, 35, null, LampType.ILT_Lamp); });
            ProbeUnit(IsListed(45), delegate { return new InternalLamp(connection, 45, null, LampType.ILT_Lamp); });
            ProbeUnit(IsListed(31), delegate { return new InternalZDrive(connection, standType, 31); });
            ProbeUnit(IsListed(41), delegate { return new InternalZDrive(connection, standType, 41); });
            ProbeUnit(IsListed(34), delegate { return new InternalNosepieceJanus(connection, 34); });
            ProbeUnit(IsListed(44), delegate { return new InternalNosepieceJanus(connection, 44); });
            ProbeUnit(IsListed(21), delegate { return new InternalJanusDiaphragm(connection, 21); });
            ProbeUnit(IsListed(30), delegate { return new InternalSimultanfunction(connection, 30); });
            ProbeUnit(IsListed(79), delegate { return new InternalMagchanger(connection, 79, TypeId.IdMagChanger); });
            InternalTubePorts tubePorts = (InternalTubePorts)ProbeUnit(IsListed(80), delegate { return new InternalTubePorts(connection, 80); });
            ProbeUnit(tubePorts != null, delegate { return new InternalMicroscopePorts(connection, null, null, tubePorts); });
            ProbeUnit(connection.NumButtons() > 0, delegate { return new InternalFunctionKeys(connection); });

            if (IsListed(31))
                ConfigureHandWheels(31);
        }

        private const int SetParzentrizitaetCommand = 30;
        private const int GetParzentrizitaetCommand = 31;

        /// <summary>
        /// Whether the stand corrects the stage for the parcentricity of the objectives: 1 on,
        /// 0 off; "&lt;id&gt;031" reads it, "&lt;id&gt;030 &lt;value&gt;" sets it.
        /// </summary>
        public int Parzentrizitaet
        {
            get { return connection.SendReceiveInt(BuildMicroscopeCommand(id, GetParzentrizitaetCommand)); }
            set { connection.SendReceive(BuildMicroscopeCommand(id, SetParzentrizitaetCommand) + " " + value); }
        }
    }
}
