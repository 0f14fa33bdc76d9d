using System;
using System.IO;
using System.Linq;
using JALTETOR;
using VelmeTro.WinCE.HelperClasses;
using VelmeTro.WinCE.QVGACompactGUI;
using Xunit;

[CollectionDefinition("Dali")]
public class DaliCollection : ICollectionFixture<DaliPanel>
{
}

/// <summary>
/// The main program as a user starts it on an LED stand file (the Dali GUI), shared by all tests: one
/// process holds one GUI. The settings file holds brightness 5 before the start, as a former start
/// left it; the file is put back afterwards.
/// </summary>
public sealed class DaliPanel : IDisposable
{
    public const int SavedBrightness = 5;

    private readonly string _settingsFile = Global.sPath_Root + @"\AppSettings.xml";
    private readonly string _savedSettings;

    public MobileTouchMainForm Form { get; private set; }
    public string Stand { get; private set; }

    public DaliPanel()
    {
        Directory.CreateDirectory(Global.sPath_Root);
        _savedSettings = File.Exists(_settingsFile) ? File.ReadAllText(_settingsFile) : null;
        AppSettings.Load();
        AppSettings.DisplayBrightnes = SavedBrightness;
        AppSettings.Save();
        Stand = "led4000";
        Form = Panel.Start(Stand);
    }

    /// <summary>
    /// Starts the program again on another stand file: the panel is closed and the hardware model
    /// let go, as a new start of the device would.
    /// </summary>
    public void On(string stand)
    {
        if (stand == Stand)
            return;
        Stand = stand;
        Form = Panel.Restart(stand);
    }

    /// <summary>Touches the tab button of a page and waits until the page shows.</summary>
    public LASSubControlClass Show(int page)
    {
        return Panel.Show(Form, page);
    }

    public void Dispose()
    {
        Form.Close();
        if (_savedSettings == null)
            File.Delete(_settingsFile);
        else
            File.WriteAllText(_settingsFile, _savedSettings);
    }
}
