using VelmeTro.WinCE.QVGACompactGUI;
using VelmeTro.Embedded;

namespace VelmeTro.WinCE.HelperClasses {
  /// <summary>
  /// Definition des HardwareChanged-Events
  /// </summary>
  public delegate void HardwareChangedEvent (object sender, HardwareChangedEventArgs e);

}
