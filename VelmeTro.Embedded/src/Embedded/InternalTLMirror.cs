using static VelmeTro.Embedded.HardwareModel;

namespace VelmeTro.Embedded
{
    /// <summary>
    /// The mirror of the transmitted light (module 56, MA4_MIRROR): 0 straight, 1 to the side.
    /// </summary>
    internal class InternalTLMirror : InternalPositionUnit, TLMirror
    {
        internal InternalTLMirror(Connection connection, int hardwareId)
            : base(connection, hardwareId, TypeId.IdTLMirror)
        {
        }
    }

    /// <summary>
    /// The infrared filter of the transmitted light (module 97, TL_CC): 0 out of the light path,
    /// 1 in it.
    /// </summary>
    internal class InternalTLCCICFilter : InternalPositionUnit, TLCCICFilter
    {
        internal InternalTLCCICFilter(Connection connection, int hardwareId)
            : base(connection, hardwareId, TypeId.IdTLCCICFilter)
        {
        }

        public event ControlChanged PositionChanged
        {
            add { Subscribe(value); }
            remove { }
        }
    }
}
