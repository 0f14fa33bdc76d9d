/*
 * Groups small enums for slider value setting, button behavior, data stepping, label alignment,
 * scroll behavior and scrollbar parts.
 */
namespace VelmeTro.WinCE.QVGACompactGUI
{
	public enum SliderSetValueMode
	{
		Absolut,
		Relative
	}
	
	public enum ButtonType
	{
		CheckButton,
		PushButton
	}


	public enum eDataStepMode 
	{
		Fine,
		Coarse
	}
	
	/// <summary>
	/// Horizontales AAlignment fürs Label
	/// </summary>
	public enum eAlignment 
	{
		/// <summary>
		/// The values are set explicitly, so Center is 4, not 2.
		/// </summary>
		Left	= 0,
		Right	= 1,
		Center	= 4

	}

	public enum ScrollMode 
	{
		Off,
		Page,
		ToTouch
	}

	public enum SB	// Kurz für scrollbar
	{
		Top,			//0
		Middle,			//1
		Bottom,			//2
		SliderButton,		//3
		WaCoRec,		//4
		WaRec		//5
	}
	
}
