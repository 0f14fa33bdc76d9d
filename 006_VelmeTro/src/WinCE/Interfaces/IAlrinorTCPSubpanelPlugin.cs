/*
 * Contract for tab-page plugins: each exposes a name, normal and selected icons and a sub-panel
 * control, and is initialized with a microscope, given a culture, activated and deactivated.
 */
using VelmeTro.Embedded.Hal;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;

namespace VelmeTro.WinCE.Interfaces
{
  /// <summary>
  /// Tabpage plugin interface
  /// </summary>
  public interface IAlrinorTCPSubpanelPlugin
  {
    string Name { get; }        
    Image Icon { get; }        
    Image IconSelected { get; }        
    UserControl SubPanel { get; }
    bool Applicable { get; }
    void ChangeCulture(System.Globalization.CultureInfo ci);
    void Initialize(EHALMicroscope _theMicroscope);
    void Dispose();
    bool Activate();
    bool Deactivate();
  }
}
