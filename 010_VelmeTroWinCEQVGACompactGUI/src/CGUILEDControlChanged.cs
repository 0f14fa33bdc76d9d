/*
 * Declares a callback signature that passes a control, an LED module number and a position.
 */
namespace VelmeTro.WinCE.QVGACompactGUI {
	using System;

	public delegate void CGUILEDControlChanged( UIControl control, Int32	LEDModuleNumber,	Int32 pos );
}
