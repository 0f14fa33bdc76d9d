namespace VelmeTro.WinCE.Interfaces.GUI
{
	/// <summary>
	/// This interface must be implemented by the WindowsForms dialog
	/// that used as tab page controls.
	/// </summary>
	public interface ITabPageForm
	{
		/// <summary>
		/// This method implemented by the user control is called
		/// after the user control is added to it's controls list.
		/// </summary>
		void BuildGUILayout();
	}
}
