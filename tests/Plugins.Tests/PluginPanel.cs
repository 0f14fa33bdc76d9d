using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using JALTETOR;
using SubpanelHost;
using VelmeTro.WinCE.HelperClasses;
using VelmeTro.WinCE.HelperClasses.Types;
using VelmeTro.WinCE.Interfaces;
using VelmeTro.WinCE.QVGACompactGUI;
using Xunit;

[CollectionDefinition("Plugins")]
public class PluginsCollection : ICollectionFixture<PluginPanel>
{
}

/// <summary>
/// The built plug-in DLLs in the program's plug-in folder and the main program started on a stand
/// file, shared by all tests: one process holds one program. The example host shows the
/// Applicable plug-ins. A plug-in folder the fixture created is removed afterwards.
/// </summary>
public sealed class PluginPanel : IDisposable
{
    public static readonly string Folder = Global.sPath_Root + Global.sPath_Plugins;
    private static readonly string[] Files = { "JALTETOR.GUI.Dali.dll", "SellaTor.dll" };

    private readonly bool _folderExisted;
    private HostForm _host;

    public MobileTouchMainForm Form { get; private set; }
    public string Stand { get; private set; }

    public PluginPanel()
    {
        _folderExisted = Directory.Exists(Folder);
        Directory.CreateDirectory(Folder);
        foreach (string file in Files)
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file), Folder + @"\" + file, true);
        Stand = "plugins";
        Form = Panel.Start(Stand);
    }

    /// <summary>
    /// Starts the program again on another stand file, as a new start of the device would: the
    /// host and the panel are closed, the hardware model let go, and the closed pages no longer
    /// hear a change of the culture.
    /// </summary>
    public void On(string stand)
    {
        if (stand == Stand)
            return;
        CloseHost();
        typeof(ResourceManager).GetField("CultureChanged", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(ResourceManager.Instance, null);
        Stand = stand;
        Form = Panel.Restart(stand);
    }

    /// <summary>The plug-in PluginServices loaded from the file of that name.</summary>
    public IAlrinorTCPSubpanelPlugin Plugin(string file)
    {
        return Loaded().Single(p => Path.GetFileName(p.AssemblyPath.Replace('\\', '/')) == file).Instance;
    }

    public List<AvailablePlugin> Loaded()
    {
        return Global.thePlugins.AvailablePlugins.Cast<AvailablePlugin>().ToList();
    }

    /// <summary>The example host, opened once per start.</summary>
    public HostForm Host()
    {
        if (_host == null)
        {
            _host = new HostForm();
            _host.Show();
        }
        return _host;
    }

    /// <summary>The host's buttons, one per Applicable plug-in.</summary>
    public List<Button> Buttons()
    {
        return Host().Controls.Cast<Control>().SelectMany(c => c.Controls.OfType<Button>()).ToList();
    }

    /// <summary>Touches the host's button of the plug-in and waits until its panel shows.</summary>
    public LASSubControlClass Open(string name)
    {
        Button button = Buttons().Single(b => ((IAlrinorTCPSubpanelPlugin)b.Tag).Name == name);
        button.PerformClick();
        LASSubControlClass panel = (LASSubControlClass)((IAlrinorTCPSubpanelPlugin)button.Tag).SubPanel;
        Assert.True(Panel.Pump(() => panel.Visible && panel.Activated));
        return panel;
    }

    private void CloseHost()
    {
        if (_host != null)
            _host.Close();
        _host = null;
    }

    public void Dispose()
    {
        CloseHost();
        Form.Close();
        if (!_folderExisted)
            Directory.Delete(Folder, true);
    }
}
