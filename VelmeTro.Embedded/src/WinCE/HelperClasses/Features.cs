/*
 * Exposes feature flags through one shared instance; SecretExit reads a private field that starts
 * true and that no shown code changes.
 */
namespace VelmeTro.WinCE.HelperClasses
{
  public class Features
  {
  	public static Features Instance
  	{
  		get
  		{
				// Built on first access.
				if(_instance == null)
				{
					_instance = new Features();
				}
  			return _instance;
  		}
  	}

  	public bool SecretExit
  	{
  		get{return _SecretExit;}
  	}

    private bool _SecretExit = true;

  	private static Features _instance;

		#region public implemented methods

    // constructor
		public Features()
		{
		}

		#endregion
  }
}
