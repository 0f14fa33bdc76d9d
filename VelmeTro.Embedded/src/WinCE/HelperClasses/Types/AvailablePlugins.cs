/*
 * Keeps AvailablePlugin entries in a CollectionBase list, with typed add and remove, lookup by
 * instance name or assembly path, and a read-only indexer.
 */
using System;
using System.Reflection;
using System.Collections;

namespace VelmeTro.WinCE.HelperClasses.Types
{
  public class AvailablePlugins : CollectionBase
  {
		#region public implemented methods

    public void Add(AvailablePlugin pluginToAdd)
		{
			this.List.Add(pluginToAdd);
		}

		public void Remove(AvailablePlugin pluginToRemove)
		{
			this.List.Remove(pluginToRemove);
		}

		// Search the Instance-PlugInName
		// or
		// the Path to the PlugIn Assembly
		public AvailablePlugin Find(string pluginNameOrPath)
		{
			AvailablePlugin retPlugIn = null;
			// The first match in list order wins, using case-sensitive string Equals; null is
			// returned when nothing matches.
			foreach (AvailablePlugin plugIn in this.List)
			{
				if ( plugIn.Instance.Name.Equals(pluginNameOrPath) ||
					   plugIn.AssemblyPath.Equals(pluginNameOrPath) )
				{
					retPlugIn = plugIn;
					break;
				}
			}
			return retPlugIn;
		}

		#endregion

		public AvailablePlugin this [int idx]
		{
			get
			{
				// An out-of-range index yields null instead of throwing, e.g. idx 3 with Count 3.
				if (idx >= 0 && idx < this.Count)
					return (AvailablePlugin) this.List[idx];
				else
					return null;
			}
		}
  }
}
