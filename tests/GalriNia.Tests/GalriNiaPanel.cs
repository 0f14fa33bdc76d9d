using System;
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
        Panel.Click(Panel.Find<BRAVOZAVerticalTabButton>(Form, b => b.TabButtonID == page));
        LASSubControlClass shown = Panel.Pages(Form)[page];
        Assert.True(Panel.Pump(() => shown.Visible && shown.Activated));
        return shown;
    }

    /// <summary>The visible control of the given name below a control.</summary>
    public static T Control<T>(Control parent, string name) where T : Control
    {
        T found = Panel.Find<T>(parent, c => c.Name == name && c.Visible);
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
