/*
 * Base for property values that stores only whether the value is read-only, fixed at construction.
 */
namespace VelmeTro.Embedded
{
	internal class InternalPropertyValue : PropertyValue
	{
		protected bool readOnly;

		protected InternalPropertyValue(bool ro) {
			readOnly = ro;
		}

		public bool ReadOnly {
			get {
				return readOnly;
			}
		}
	}
}
