/*
 * Builds a map from port type to port info when the object is constructed, picking a build routine
 * by the connected stand type, and forwards position changes from the bottom, side and tube port
 * units to its own subscribers. For Dmi stands, magnifications are first read from the device into
 * a private table, and each builder looks them up there. For the other stand families they come
 * from the tube port's magnification list. Every builder that runs subscribes OnPortValueChanged
 * to the unit it wraps, so a unit's change reaches PortPosChanged handlers through that single
 * method.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

#pragma warning disable 1591

namespace VelmeTro.Embedded
{
	internal class InternalMicroscopePorts : InternalUnit, MicroscopePorts
	{
        /// <summary>
        /// Set once in the constructor from the connection; it decides which builders run.
        /// </summary>
        public StandType _standType; 
		/// <summary>
		/// Backing delegate for PortPosChanged; Subscribe also adds to it.
		/// </summary>
		private HardwareModel.ControlChanged _portPosChanged;

		public FixList<Property> ControlProperties
		{
			get { return null; }
		}

		public IdBasedList<MetricsConverter, HardwareModel.Metrics> Converters
		{
			get { return null; }
		}

		public event HardwareModel.ControlChanged PortPosChanged
		{
			// Synchronized locks this instance around add and remove, so two subscribers added at
			// the same moment do not overwrite each other's delegate combination.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { _portPosChanged += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { _portPosChanged -= value; }
		}

		public void Subscribe(HardwareModel.ControlChanged handler)
		{
			_portPosChanged += handler;
		}

		/// <summary>
		/// Returns the live dictionary filled by the constructor, not a copy, so callers see and
		/// share the same entries.
		/// </summary>
		public Dictionary<HardwareModel.PortType, MicroscopePortInfo> Ports
		{
			get { return _portsProperties; }
		}

		/// <summary>
		/// This is the tube port's magnification list when a tube port was passed in; otherwise it
		/// is the list created at field initialisation.
		/// </summary>
		public FixList<double> AllPortMag
		{
			get { return _allmag; }
		}

		private Dictionary<HardwareModel.PortType, MicroscopePortInfo> _portsProperties = new Dictionary<HardwareModel.PortType, MicroscopePortInfo>();
		private FixList<double> _allmag = new InternalFixList<double>();
		/// <summary>
		/// Filled only by LoadDMIPortMagnification, so it stays empty for non-Dmi stands.
		/// </summary>
		private Dictionary<HardwareModel.PortType, double> _DMIPortsMagnification = new Dictionary<HardwareModel.PortType, double>();

		/// <summary>
		/// Any of the three port units may be null, and each builder call is guarded against that.
		/// Stand types not tested below leave Ports empty, and DM-family stands never use sidePort.
		/// </summary>
		internal InternalMicroscopePorts(Connection connection, InternalBottomPort bottomPort, InternalSidePort sidePort, InternalTubePorts tubePort)
			: base(connection)
		{
			this.InternalType.Exposed = HardwareModel.TypeId.MicroscopePorts;
			if (tubePort != null)
				_allmag = tubePort.portMagnification;

			_standType = InternalUnit.GetMicroscopeStandType(connection);

			if ((_standType == StandType.DM) || (_standType == StandType.CFS) || (_standType == StandType.FS) || (_standType == StandType.Viper))
			{
				if (tubePort != null)
					BuildDMTubePorts(tubePort, bottomPort);
			}
			if (_standType == StandType.Dmi)
			{
				// Must run before the Dmi builders, because they read magnifications from the
				// table this fills; without it every Dmi port would get magnification 0.
				LoadDMIPortMagnification();
				if (tubePort != null)
					BuildDMITubePorts(tubePort);
				// The bottom port is built only when a tube port also exists, although
				// BuildDMIBottomPort takes its magnification from the Dmi table rather than from
				// the tube port.
				if ((bottomPort != null) && (tubePort != null))
					BuildDMIBottomPort(bottomPort, tubePort);
				if (sidePort != null)
					BuildDMISidePorts(sidePort);
			}
			if (_standType == StandType.FSC)
			{
				if( tubePort != null )
					BuildFSCTubePorts(tubePort);
			}
		}

		private void OnPortValueChanged(Unit u, int pos)
		{
			// Skips the call when nobody has subscribed, because invoking a null delegate would
			// throw.
			if (_portPosChanged != null)
				_portPosChanged(u, pos);
		}

		private void BuildFSCTubePorts(InternalTubePorts tubePort)
		{
			// Index 0 becomes Visual and index 1 becomes DocTop; each entry is created with UNDEF
			// and 0, then given its type and magnification.
			for (int i = 0, maxPorts = 2; i < maxPorts; i++) // two ports are supported by FSC. Visual and DocTop
			{
				InternalMicroscopePortInfo info = new InternalMicroscopePortInfo(0, HardwareModel.PortType.UNDEF, tubePort);
				switch (i)
				{
					case 0:
						info.SetPortType(HardwareModel.PortType.Visual);
						break;
					case 1:
						info.SetPortType(HardwareModel.PortType.DocTop);
						break;
				}
				// Falls back to 1 when the list is shorter than the port count. For example, with
				// the list [0.5], Visual gets 0.5 and DocTop gets 1.
				if (i < tubePort.portMagnification.Count)
					info.SetMagnification(tubePort.portMagnification[i]);
				else
					info.SetMagnification(1);
				_portsProperties.Add(info.PortType, info);
			}
			tubePort.Subscribe(OnPortValueChanged);
		}

		private void BuildDMTubePorts(InternalTubePorts tubePort, InternalBottomPort bottomPort)
		{
			if (tubePort == null)
				return;
			// maxPort sets how many tube entries are attempted, independent of how many
			// magnifications are listed.
			int noTubePorts = tubePort.maxPort;

			if (bottomPort != null)
			{
				InternalMicroscopePortInfo info;
				// The bottom port takes the third tube magnification when at least three exist;
				// otherwise it gets 0.
				if (tubePort.portMagnification.Count >= 3)
					info = new InternalMicroscopePortInfo(tubePort.portMagnification[2], bottomPort.PortType, bottomPort);
				else
					info = new InternalMicroscopePortInfo(0, bottomPort.PortType, bottomPort);
                _portsProperties.Add(info.PortType, info);
				bottomPort.Subscribe(OnPortValueChanged);
			}

			// Indexes 0 to 2 map to Visual, DocTop and DocRear, and higher indexes stay UNDEF.
			for (int i = 0; i < noTubePorts; i++) // DM supports 5 extra ports but microscope has only 2 or 3 ports. Define reasonable port types
			{
				InternalMicroscopePortInfo info = new InternalMicroscopePortInfo(0, HardwareModel.PortType.UNDEF, tubePort);
				switch (i)
				{
					case 0:
						info.SetPortType(HardwareModel.PortType.Visual);
						break;
					case 1:
						info.SetPortType(HardwareModel.PortType.DocTop);
						break;
					case 2:
						info.SetPortType(HardwareModel.PortType.DocRear);
						break;
				}
				if (i < tubePort.portMagnification.Count)
					info.SetMagnification(tubePort.portMagnification[i]);
				else
					info.SetMagnification(1);
				// Only the first entry of each type is kept. For example, with maxPort 5 the
				// result is Visual, DocTop, DocRear and a single UNDEF entry, and any type the
				// bottom port already claimed is not replaced.
				if (!_portsProperties.ContainsKey(info.PortType))
					_portsProperties.Add(info.PortType, info);
			}
			tubePort.Subscribe(OnPortValueChanged);
		}

		private void BuildDMIBottomPort(InternalBottomPort bottomPort, InternalTubePorts tubePort)
		{
			// The magnification is looked up under BottomPort, but the entry is keyed by
			// bottomPort.PortType. Dictionary.Add throws if that type was already added by the
			// tube builder.
			InternalMicroscopePortInfo info = new InternalMicroscopePortInfo(GetDMIPortMagnification(HardwareModel.PortType.BottomPort), bottomPort.PortType, bottomPort);
            _portsProperties.Add(info.PortType, info);
			bottomPort.Subscribe(OnPortValueChanged);
		}

		private void BuildDMITubePorts(InternalTubePorts tubePort)
		{
            if (tubePort == null)
                return;
            // TopPort and Visual are added only when the tube port flags them as valid; a type
            // missing from the Dmi table gets 0.
            if (tubePort.validTopPort)
            {
                InternalMicroscopePortInfo info = new InternalMicroscopePortInfo(GetDMIPortMagnification(HardwareModel.PortType.TopPort), HardwareModel.PortType.TopPort, tubePort);
                _portsProperties.Add(info.PortType, info);
            }
            if (tubePort.validVisualPort)
            {
                InternalMicroscopePortInfo info = new InternalMicroscopePortInfo(GetDMIPortMagnification(HardwareModel.PortType.Visual), HardwareModel.PortType.Visual, tubePort);
                _portsProperties.Add(info.PortType, info);
            }
			tubePort.Subscribe(OnPortValueChanged);
		}

		private void BuildDMISidePorts(InternalSidePort sidePort)
		{
			// Adds one entry per non-UNDEF slot in existPortType. Dictionary.Add throws if a slot
			// repeats a type or names one that was added earlier.
			for (int i = 0; i < sidePort.existPortType.Length; i++)
			{
				if (sidePort.existPortType[i] != HardwareModel.PortType.UNDEF)
				{
					InternalMicroscopePortInfo info = new InternalMicroscopePortInfo(GetDMIPortMagnification(sidePort.existPortType[i]), sidePort.existPortType[i], sidePort);
                    _portsProperties.Add(info.PortType, info);
				}
			}
			// A SidePort entry with magnification 0 is added after the slots every time.
			InternalMicroscopePortInfo dummyInfo = new InternalMicroscopePortInfo(0, HardwareModel.PortType.SidePort, sidePort);
			_portsProperties.Add(dummyInfo.PortType, dummyInfo);

			sidePort.Subscribe(OnPortValueChanged);
		}

		/// <summary>
		/// Returns 0 for any port type the device did not report.
		/// </summary>
		private double GetDMIPortMagnification(HardwareModel.PortType portType)
		{
			if (_DMIPortsMagnification.ContainsKey(portType))
				return _DMIPortsMagnification[portType];
			return 0;
		}

		/// <summary>
		/// Queries positions 1 to 8. For each position, the first reply is matched against the port
		/// letters and the second is parsed as that port's magnification. Because of the
		/// ContainsKey checks, the first position reporting a given letter wins.
		/// </summary>
		private void LoadDMIPortMagnification()
		{
            // The en-US culture makes '.' the decimal separator regardless of the machine's
            // locale.
            System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo("en-us");
			for (int i = 1; i <= 8; i++)
			{
				string portPosStr = string.Empty;
				string value = string.Empty;
				double dvalue = 0;
                try
                {
				    // If this call throws, both strings stay empty; no letter matches, so nothing
				    // is stored for this position.
				    portPosStr = connection.SendReceiveString("80032 " + i, 1);
				    // If only this call throws, the letter is already known and value stays empty,
				    // so the switch below stores 0 for that port.
				    value = connection.SendReceiveString("80025 " + i, 1);
                }
                catch (CommunicationException ex)
                {
                    LogFile.Instance.WriteLine(ex, "ignored CommunicationException");
                }

                try
                {
                    // The length check governs only the parse. The switch below runs even when
                    // value is empty, and in that case it stores dvalue as 0.
                    if (value != null && value.Length > 0)
                        try
                        {
                            // The value is parsed as float, so it carries single precision before
                            // being widened to double.
                            dvalue = float.Parse(value, ci);
                        }
                        catch (Exception ex)
                        {
                            LogFile.Instance.WriteLine(ex, "ignored Exception" + value);
                            // An unparsable reply gives magnification 1 rather than 0.
                            dvalue = 1;
                        }
                        if (portPosStr != null)
                        {
                            // Letters other than V, L, R, B and T are ignored, and matching is
                            // case-insensitive because of ToUpper.
                            switch (portPosStr.ToUpper())
                            {
                                case "V":
                                    if (!_DMIPortsMagnification.ContainsKey(HardwareModel.PortType.Visual))
                                        _DMIPortsMagnification.Add(HardwareModel.PortType.Visual, dvalue);
                                    break;
                                case "L":
                                    if (!_DMIPortsMagnification.ContainsKey(HardwareModel.PortType.LeftPort))
                                        _DMIPortsMagnification.Add(HardwareModel.PortType.LeftPort, dvalue);
                                    break;
                                case "R":
                                    if (!_DMIPortsMagnification.ContainsKey(HardwareModel.PortType.RightPort))
                                        _DMIPortsMagnification.Add(HardwareModel.PortType.RightPort, dvalue);
                                    break;
                                case "B":
                                    if (!_DMIPortsMagnification.ContainsKey(HardwareModel.PortType.BottomPort))
                                        _DMIPortsMagnification.Add(HardwareModel.PortType.BottomPort, dvalue);
                                    break;
                                case "T":
                                    if (!_DMIPortsMagnification.ContainsKey(HardwareModel.PortType.TopPort))
                                        _DMIPortsMagnification.Add(HardwareModel.PortType.TopPort, dvalue);
                                    break;
                            }
                        }
				}
                catch (Exception ex)
                {
                    LogFile.Instance.WriteLine(ex, "ignored CommunicationException");
                }
			}
		}
    }
}
