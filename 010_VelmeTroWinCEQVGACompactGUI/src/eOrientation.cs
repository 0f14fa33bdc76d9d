/*
 * Declares the two layout orientations, vertical and horizontal.
 */
namespace VelmeTro.WinCE.QVGACompactGUI
{
	public enum eOrientation
	{
		Verical,
		Horizontal
	}
}
