/*
 * Event data carrying the single hardware Unit that changed, fixed at construction.
 */
using VelmeTro.Embedded;

namespace VelmeTro.WinCE.HelperClasses
{
	public class HardwareChangedEventArgs : System.EventArgs
	{
		private readonly Unit _unit;

		public Unit Unit
		{
			get
			{
				return _unit;
			}
		}

		public HardwareChangedEventArgs(Unit unit)
		{
			_unit = unit;
		}
	}
}
