/*
 * Contract for a splash display that opens, closes and reports visibility.
 */
namespace VelmeTro.WinCE.HelperClasses
{
	public interface ISplashControl
	{
		void Open();
		void Close();
		bool Visible
		{
			get;
		}
	}
}
