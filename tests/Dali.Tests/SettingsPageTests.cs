/*
 * Drives the settings page of the Dali GUI through the shared DaliPanel fixture: each test's
 * constructor puts the fixture on the led4000 stand and shows page 1. The tests then touch
 * controls through the Panel helpers and check the culture and texts, the backlight commands, the
 * brightness (on screen, in the hardware model and in the settings file), the calibration calls,
 * and the text of the version box.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using JALTETOR.GUI.Dali.TabPage2;
using VelmeTro.QVGACompactGUI;
using VelmeTro.WinCE.HelperClasses;
using VelmeTro.WinCE.QVGACompactGUI;
using Xunit;

/// <summary>The settings page on the LED_4000 stand.</summary>
[Collection("Dali")]
public class SettingsPageTests
{
    private readonly LASSubControlClass _page;

    public SettingsPageTests(DaliPanel panel)
    {
        // On returns at once when the fixture already runs this stand, so the GUI is restarted
        // only when another stand is active.
        panel.On("led4000");
        _page = panel.Show(1);
    }

    private T Control<T>(string name) where T : Control
    {
        return Panel.Control<T>(_page, name);
    }

    [Fact]
    public void LanguageFlagSwitchesTheCultureAndTheTexts()
    {
        var flags = Control<BRAVOZAHorizontalToolbar>("LanguageToolbar");
        var language = Control<Label>("labelLanguage");
        var off = Control<BRAVOZAMediumButton>("DisplayOffButton");

        // Clicks at a point inside the toolbar, not at a button index: x 115 lands on the flag
        // that gives "de" and x 40 on the one that gives "en", as the asserts after each click
        // show.
        Panel.Click(flags, 115, 30);

        Assert.Equal("de", ResourceManager.Instance.Culture.Name);
        Assert.Equal("German", language.Text);
        Assert.Equal("Ausschalten", off.Text);
        // The choice is also stored on the current user, not only in the resource culture.
        Assert.Equal("de", Global.theUserManager.CurrentUser.FavoriteLanguage);

        // Switching back leaves the shared GUI in English for the tests that follow.
        Panel.Click(flags, 40, 30);

        Assert.Equal("en", ResourceManager.Instance.Culture.Name);
        Assert.Equal("Switch off", off.Text);
    }

    [Fact]
    public void DisplayOffDarkensTheScreenUntilItIsTouched()
    {
        var off = Control<BRAVOZAMediumButton>("DisplayOffButton");

        Panel.Click(off);

        Assert.True(Panel.Received("# backlight off"));
        Assert.True(Panel.CoreReceived("ExtEscape backlight off"));
        // Single fails if no full-screen form, or more than one, is open after the click.
        JALTETOR.GUI.GalriNia.TabPage6_FullScreenForm dark = Application.OpenForms.OfType<JALTETOR.GUI.GalriNia.TabPage6_FullScreenForm>().Single();
        Assert.True(dark.Visible);

        // A press anywhere on the dark form must turn the backlight on, hide the form and uncheck
        // the off button.
        Panel.Press(dark);

        Assert.True(Panel.CoreReceived("ExtEscape backlight on"));
        Assert.False(dark.Visible);
        Assert.False(off.Checked);
    }

    [Fact]
    public void BrightnessIsSetSavedAndReadAtTheStart()
    {
        var brightness = Control<BRAVOZACounterLargeButton>("BrightnessUpDown");
        // The fixture wrote brightness 5 to the settings file before the start, so 5 here shows
        // the value was read from the file at start.
        Assert.Equal(DaliPanel.SavedBrightness, brightness.DataValue);

        Panel.Count(brightness, true);

        Assert.Equal(DaliPanel.SavedBrightness + 1, brightness.DataValue);
        Assert.Equal(DaliPanel.SavedBrightness + 1, Global.theHAL.Display.Brightness);
        // Reads the file on disk, so the new value 6 must already be saved when Count returns.
        Assert.Contains("<DisplayBrightnes>" + (DaliPanel.SavedBrightness + 1) + "</DisplayBrightnes>",
            File.ReadAllText(Global.sPath_Root + @"\AppSettings.xml"));
    }

    [Fact]
    public void CalibrateRunsTheTouchCalibrationOfTheCore()
    {
        var calibrate = Control<BRAVOZAMiniButton>("CalibrateButton");
        // Given before the click because the confirmation box opens during it; the predicate picks
        // the OK button whose form is a BRAVOZAConfirmationBox.
        Panel.Answer(c => c.Text == "OK" && c.FindForm() is BRAVOZAConfirmationBox);

        Panel.Click(calibrate);

        Assert.True(Panel.CoreReceived("TouchCalibrate"));
        Assert.True(Panel.CoreReceived("RegFlushKey 0x80000002"));
        Assert.False(calibrate.Checked);
    }

    [Fact]
    public void VersionBoxListsTheVersionsAndStartsTheServiceMode()
    {
        // Presses S in the version box and OK in the confirmation, then waits for the started
        // SetAutostartSTP6000ServiceMode.exe to write its registry key.
        var box = Panel.TouchVersionButton(_page);

        // The box text must hold the program version and, on the next line, firmware V02.10, with
        // two spaces after each colon.
        Assert.Contains("STP:  " + Global.sVersion + "\nFirmware:  V02.10", box);
    }
}
