using VelmeTro.WinCE.QVGACompactGUI;
using System.Windows.Forms;

namespace VelmeTro.WinCE.Interfaces.GUI
{
  /// <summary>
  /// Gives GUI parts the form, the core object and the vertical button panel.
  /// </summary>
  public interface IMainForm
  {
    /// <summary>
    /// Microscope base control for communication
    /// </summary>
    CoreWrapperClass theWinCECoreObject { get; }
    Form theForm { get; }
    System.Windows.Forms.Panel VerticalButtonPanel { get; }
  }
}
