/*
 * Handler signature for hardware-change events, taking the sender and HardwareChangedEventArgs.
 */
using VelmeTro.Embedded.Hal;

namespace VelmeTro.WinCE.HelperClasses
{
	public delegate void HardwareChangedEvent(  object sender, HardwareChangedEventArgs e);
}
