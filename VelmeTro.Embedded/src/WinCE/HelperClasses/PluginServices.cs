/*
 * Finds plugins by loading each .dll in a folder and creating one instance of every public,
 * non-abstract type whose full name is exactly AlrinorTCPSubpanelPlugin. Each instance is
 * initialized with the current microscope before it is stored in AvailablePlugins. FindPlugins
 * clears the list without disposing anything, so calling ClosePlugins first is what disposes the
 * old instances.
 */
using System;
using System.Reflection;
using System.IO;
using VelmeTro.WinCE.HelperClasses.Types;
using VelmeTro.WinCE.Interfaces;
using VelmeTro.Embedded;

namespace VelmeTro.WinCE.HelperClasses
{
	public class PluginServices
	{
		private AvailablePlugins colAvailablePlugins = new AvailablePlugins();

		public PluginServices()
		{
		}
		
		public AvailablePlugins AvailablePlugins
		{
			get
			{
				return colAvailablePlugins;
			}
			set
			{
				colAvailablePlugins = value;
			}
		}

		/// <summary>
		/// search in the plugin folder for available plugins
		/// </summary>
		public void FindPlugins()
		{
			// Uses the app domain's friendly name as the folder path; nothing is found if no
			// directory by that name exists.
			FindPlugins(AppDomain.CurrentDomain.FriendlyName);
		}
		
		/// <summary>
		/// search for available plugins
		/// </summary>
		/// <param name="Path"></param>
		public void FindPlugins(string Path)
		{
			colAvailablePlugins.Clear();

			if (Directory.Exists(Path))
			{
				foreach (string fileentry in Directory.GetFiles(Path))
				{
					// The extension check is case-sensitive, so ".DLL" files are skipped.
					FileInfo FI = new FileInfo(fileentry);
					
					// check if it is a DLL file
					if (FI.Extension.Equals(".dll"))
						AddPlugin(fileentry);
				}
			}
		}
		/// <summary>
		/// close all plugins
		/// </summary>
		public void ClosePlugins()
		{
			// Each entry's Instance must be non-null here, because Dispose is called on it
			// directly.
			foreach (AvailablePlugin plugin in colAvailablePlugins)
			{
				// free the resources before removing 
				plugin.Instance.Dispose();
				plugin.Instance = null;
			}
			
			colAvailablePlugins.Clear();
		}
		
		public void AddPlugin(string FileName)
		{
			// Load and type-enumeration errors are not caught here, so one failing file stops
			// FindPlugins and leaves the remaining files unscanned.
			Assembly dllAssembly = Assembly.LoadFrom(FileName);

			foreach (Type pluginType in dllAssembly.GetTypes())
			{
				if (pluginType.IsPublic)
				{
					if (!(pluginType.IsAbstract))
					{
						bool isAlrinorSubpanelPlugin = 
							   pluginType.FullName == "VelmeTro.WinCE.Interfaces.AlrinorTCPSubpanelPlugin";
						
						if (isAlrinorSubpanelPlugin)
						{
							Type[] interfaces = pluginType.GetInterfaces();
							
							// The type must implement at least one interface to be accepted.
							if (interfaces.GetLength(0) > 0)
							{
								Type pluginInterface = interfaces[0];
								AvailablePlugin plugin = new AvailablePlugin();
								plugin.AssemblyPath = FileName;
								// The type is created through its parameterless constructor; the
								// cast throws if the type does not implement
								// IAlrinorTCPSubpanelPlugin.
								plugin.Instance = (IAlrinorTCPSubpanelPlugin) dllAssembly.CreateInstance(pluginType.ToString());
								// Initialize runs before the add, so the list holds only instances
								// that initialized without throwing.
								plugin.Instance.Initialize(Global.theHAL.Microscope);
								colAvailablePlugins.Add(plugin);
								plugin = null;
							}	
						}
					}
				}
			}			
			dllAssembly = null;
		}

		public void Feedback(string Feedback, IAlrinorTCPSubpanelPlugin Plugin)
		{
		}
	}
}
