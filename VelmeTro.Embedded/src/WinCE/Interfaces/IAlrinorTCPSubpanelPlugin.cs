/*
 * Describes a plugin that supplies a subpanel control with its icons and reports whether it
 * applies. It is initialized with the microscope HAL object, then activated, deactivated and
 * disposed.
 */
using VelmeTro.Embedded.Hal;
using System.Windows.Forms;
using System.Drawing;
using System.Globalization;

namespace VelmeTro.WinCE.Interfaces
{
    public interface IAlrinorTCPSubpanelPlugin
    {
        string Name { get; }
        Image Icon { get; }
        Image IconSelected { get; }
		UserControl SubPanel { get; }
		bool Applicable { get; }
        void ChangeCulture(CultureInfo ci);

        void Initialize( EHALMicroscope _theMicroscope);
        void Dispose();
        bool Activate();
        bool Deactivate();
    }
}
