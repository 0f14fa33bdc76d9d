using System;
using System.IO;
using System.Linq;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using JALTETOR;
using VelmeTro.WinCE.HelperClasses;
using VelmeTro.WinCE.QVGACompactGUI;
using Xunit;

[CollectionDefinition("GalriNia")]
public class GalriNiaCollection : ICollectionFixture<GalriNiaPanel>
{
}

/// <summary>
/// The main program as a user starts it on the compound stand file (the GalriNia GUI), shared by
/// all tests: one process holds one GUI.
/// </summary>
public sealed class GalriNiaPanel : IDisposable
{
    public MobileTouchMainForm Form { get; private set; }

    public GalriNiaPanel()
    {
        Form = Panel.Start("compound");
    }

    /// <summary>Touches the tab button of a page and waits until the page shows.</summary>
    public LASSubControlClass Show(int page)
    {
        return Panel.Show(Form, page);
    }

    /// <summary>How often the stand-in's log (or the given log) holds a line that starts so.</summary>
    public static int Count(string line, string log = null)
    {
        log = log ?? Panel.Log;
        return File.Exists(log) ? File.ReadAllLines(log).Count(l => l.StartsWith(line)) : 0;
    }

    /// <summary>True when the stand-in receives the line (once more than before) after the touch.</summary>
    public static bool Sends(Action touch, string line, int timeoutMs = 10000)
    {
        int before = Count(line);
        touch();
        return Panel.Pump(() => Count(line) > before, timeoutMs);
    }

    /// <summary>The stand changes by itself ("set 71022 100"); waits until it has reported it.</summary>
    public static void Stand(string command, string reported)
    {
        PlayUntilLogged("set " + command, "$ " + reported);
    }

    /// <summary>
    /// The stand-in plays a line of device input; waits until its log holds the logged line once
    /// more than before.
    /// </summary>
    public static void PlayUntilLogged(string input, string logged)
    {
        int before = Count(logged);
        Panel.Device(input);
        Assert.True(Panel.Pump(() => Count(logged) > before));
        Panel.Pump(() => false, 300);
    }

    /// <summary>
    /// The visible control of the given name (or the first visible one of its type) below a
    /// control.
    /// </summary>
    public static T VisibleControl<T>(Control parent, string name = null) where T : Control
    {
        T found = Panel.Find<T>(parent, c => (name == null || c.Name == name) && c.Visible);
        Assert.NotNull(found);
        return found;
    }

    /// <summary>
    /// Closes the panel and lets the stand go, so the stand-in's input thread ends with the link.
    /// </summary>
    public void Dispose()
    {
        Form.Close();
        Global.theHAL.Reset();
    }
}
