/*
 * Creates a single Features object on first access, whose read-only SecretExit flag is always
 * true.
 */
namespace VelmeTro.WinCE.HelperClasses
{
	public class Features
	{
		private static Features _instance;

		public static Features Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new Features();
				}
				return _instance;
			}
		}

		public bool SecretExit
		{
			get
			{
				return _SecretExit;
			}
		}

		private bool _SecretExit = true;
	}
}
