using VelmeTro.WinCE.Interfaces;

namespace VelmeTro.WinCE.HelperClasses.Types
{
	/// <summary>
	/// Pairs a loaded plugin instance with the path of the DLL it came from; AvailablePlugins.Find
	/// matches on either the instance's Name or this path.
	/// </summary>
	public class AvailablePlugin
	{
		private IAlrinorTCPSubpanelPlugin myInstance;
		private string myAssemblyPath = "";

		public IAlrinorTCPSubpanelPlugin Instance
		{
			get
			{
				return myInstance;
			}
			set
			{
				myInstance = value;
			}
		}
	
		public string AssemblyPath
		{
			get
			{
				return myAssemblyPath;
			}
			set
			{
				myAssemblyPath = value;
			}
		}
	}
}
