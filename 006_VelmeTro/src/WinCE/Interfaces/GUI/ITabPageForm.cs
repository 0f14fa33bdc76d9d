/*
 * Contract for tab-page forms that build their own GUI layout on request.
 */
using VelmeTro.WinCE.QVGACompactGUI;

namespace VelmeTro.WinCE.Interfaces.GUI
{
  public interface ITabPageForm
  {
    void BuildGUILayout();
  }
}
