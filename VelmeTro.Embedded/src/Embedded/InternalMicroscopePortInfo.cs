/*
 * Holds one microscope port's magnification, port type and the port unit that owns it, and exposes
 * them read-only. The internal setters let the port builder create an entry first and fill in the
 * type and magnification afterwards.
 */
#pragma warning disable 1591

namespace VelmeTro.Embedded
{
	internal class InternalMicroscopePortInfo : MicroscopePortInfo
	{
        protected double _portMagnification;
        protected HardwareModel.PortType _portType;
        protected InternalBasicMicroscopePort _parent;

		public InternalMicroscopePortInfo(double portMagnification, HardwareModel.PortType portType, InternalBasicMicroscopePort parent)
		{
			this._portMagnification = portMagnification;
			this._portType = portType;
            this._parent = parent;
		}

		/// <summary>
		/// Lets the builder replace the magnification given to the constructor, for example the
		/// placeholder 0 used when a tube port entry is created before its value is known.
		/// </summary>
		internal void SetMagnification(double magnification)
		{
			this._portMagnification = magnification;
		}

		internal void SetPortType(HardwareModel.PortType portType)
		{
			this._portType = portType;
		}

		public double PortMagnification
		{
			get
			{
				return _portMagnification;
			}
		}

		public BasicMicroscopePort Parent
		{
			get
			{
				return _parent;
			}
		}

		public HardwareModel.PortType PortType
		{
			get
			{
				return _portType;
			}
		}
	}
}
