/*
 * Declares shared enumerations and one delegate for the GUI controls: alignment, panel
 * orientation, button kind, scroll and slider value modes, and data step sizes.
 */
using System.Windows.Forms;


namespace VelmeTro.WinCE.QVGACompactGUI
{
    #region enum eAlignment
    /// <summary>
    /// Values are explicit and not contiguous, so stored or compared numbers must be 0, 1 and 4,
    /// not ordinal positions.
    /// </summary>
    public enum eAlignment { Left = 0, Right = 1, Center = 4 }
    #endregion

    #region enum eOrientation
	/// <summary>
    /// Panel orientation state
	/// </summary>
    public enum eOrientation
    {
		/// <summary>
		/// Vertical orientation
		/// </summary>
		Verical,
		/// <summary>
		/// Horizontal orientation
		/// </summary>
        Horizontal
    }
    #endregion

    #region enum ButtonType
	/// <summary>
    /// Button state
	/// </summary>
    public enum ButtonType 
    {
		/// <summary>
		/// Check button
		/// </summary>
		CheckButton, 
		/// <summary>
		/// Push button
		/// </summary>
        PushButton
    }
    #endregion

    #region delegate CGUILEDControlChanged
    /// <summary>
    /// Callback signature carrying the sending control, an LED module number and a position.
    /// </summary>
    public delegate void CGUILEDControlChanged(UIControl control, int LEDModuleNumber, int pos);
    #endregion

    #region enum SB
    public enum SB
    {
        Top,
        Middle,
        Bottom,
        SliderButton,
        WaCoRec,
        WaRec
    }
    #endregion

    #region enum ScrollMode
    public enum ScrollMode
    {
        Off,
        Page,
        ToTouch
    }
    #endregion

    #region enum SliderSetValueMode
    public enum SliderSetValueMode
    {
        Absolut,
        Relative
    }
    #endregion

    #region enum eDataStepMode
    public enum eDataStepMode
    {
        Fine,
        Coarse
    }
    #endregion

}
