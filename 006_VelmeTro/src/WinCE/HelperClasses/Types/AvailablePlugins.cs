using System;
using System.Collections;
using VelmeTro.WinCE.HelperClasses.Types;

namespace VelmeTro.WinCE.HelperClasses.Types
{
	/// <summary>
	/// Typed list of plugin entries built on CollectionBase, with lookup by name or path and an
	/// indexer that returns null instead of throwing when out of range.
	/// </summary>
	public class AvailablePlugins : CollectionBase
	{
		public void Add (AvailablePlugin pluginToAdd)
		{
			List.Add(pluginToAdd);
		}
		public void Remove (AvailablePlugin pluginToRemove)
		{
			List.Remove(pluginToRemove);		
		}
		/// <summary>
		/// Checks entries in order and returns the first one whose Instance.Name or AssemblyPath
		/// equals the argument exactly, or null when none does. Instance.Name is read for each
		/// entry checked, so those entries need a non-null Instance.
		/// </summary>
		public AvailablePlugin Find(string pluginNameOrPath)
		{
			AvailablePlugin returnPlugin = null;
			
			foreach (AvailablePlugin plugin in List)
			{
				if (plugin.Instance.Name.Equals(pluginNameOrPath) ||
				    plugin.AssemblyPath.Equals(pluginNameOrPath))
				{
					returnPlugin = plugin;
					break;
				}
			}
			
			return returnPlugin;
		}
		/// <summary>
		/// Any idx below 0 or at or past Count gives null.
		/// </summary>
		public AvailablePlugin this[int idx]
		{
			get 
			{
				if (idx >= 0 && idx < List.Count)
					return (AvailablePlugin) List[idx];
				
				return null;
			}
		}
	}	
}
