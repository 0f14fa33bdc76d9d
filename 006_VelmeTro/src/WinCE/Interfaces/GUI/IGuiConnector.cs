/*
 * GUI module contract: receives the IMainForm, builds tab pages and the F-key info form, and
 * initializes tab buttons.
 */
using VelmeTro.WinCE.QVGACompactGUI;

namespace VelmeTro.WinCE.Interfaces.GUI
{
  public interface IGuiConnector
  {
    void Connect(IMainForm parent);
    LASSubControlClass[] CreateTabPages();
    LASSubControlClass CreateFKeyInfoForm();
    void InitTabButtons(BRAVOZAVerticalTabButton[] buttons);
  }
}
