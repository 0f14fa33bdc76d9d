/*
 * Wraps a read callback and an optional write callback as a property value, and the one-argument
 * constructor marks the value read-only with no writer. The compound-methods subclass uses the
 * same reader and parses its text into a list of Methods.
 */
namespace VelmeTro.Embedded
{
	internal class InternalPropertyValueScalar : InternalPropertyValue, PropertyValueScalar
	{
		internal delegate string ReadValue();
		internal delegate void WriteValue(string s);

		protected ReadValue r;
		protected WriteValue w;

		internal InternalPropertyValueScalar(ReadValue r, WriteValue w) : base(false) {
			this.r = r;
			this.w = w;
		}

		internal InternalPropertyValueScalar(ReadValue r) : base(true) {
			this.r = r;
			this.w = null;
		}
		
		/// <summary>
		/// Returns null when no reader was given; otherwise it calls the reader on every request,
		/// so nothing is cached.
		/// </summary>
		public string ValueToString() {
			if (r == null)
				return null;
			return r();
		}
	}

	internal class InternalPropertyValueCompoundMethods : InternalPropertyValueScalar, PropertyValueMethods
	{
		protected CompoundMethods compoundMethods;

		internal InternalPropertyValueCompoundMethods(CompoundMethods compoundMethods,
			InternalPropertyValueScalar.ReadValue r) : base(r) {
			this.compoundMethods = compoundMethods;
		}
		
		public IdBasedList<EnumValueAsObject<HardwareModel.Method>, HardwareModel.Method> Methods {
			get {
				// Calls the reader and parses its text each time. Unlike ValueToString, there is
				// no null check on the reader.
				return compoundMethods.Parse(r());
			}
		}
	}
}
