using VelmeTro.WinCE.QVGACompactGUI;


namespace VelmeTro.WinCE.Interfaces.GUI
{
	/// <summary>
	/// This interface must be implemented by a class that connects the GUI
	/// to the HAL objects. The method Connect must be able to handle null references.
	/// </summary>
	public interface IGuiConnector
	{
		void Connect(IMainForm parent);
		/// <summary>
		/// Each returned page is an LASSubControlClass shown as a tab of the main form.
		/// </summary>
		LASSubControlClass[] CreateTabPages();
		LASSubControlClass CreateFKeyInfoForm();
        /// <summary>
        /// Receives the vertical tab buttons so the connector can set them up.
        /// </summary>
        void InitTabButtons(BRAVOZAVerticalTabButton[] buttons);
	}
}
