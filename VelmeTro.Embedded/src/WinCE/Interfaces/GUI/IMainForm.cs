using System.Windows.Forms;

namespace VelmeTro.WinCE.Interfaces.GUI
{
	/// <summary>
	/// This interface should be implemented by the windows.form of your application.
	/// </summary>
	public interface IMainForm
	{
		/// <summary>
		/// Gives connectors the core wrapper, the form and the panel that holds the vertical tab
		/// buttons.
		/// </summary>
		CoreWrapperClass theWinCECoreObject { get; }
        Form theForm { get; }
        Panel VerticalButtonPanel { get; }
	}
}
