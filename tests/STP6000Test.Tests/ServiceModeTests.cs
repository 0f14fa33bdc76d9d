using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using VelmeTro.WinCE.HelperClasses;
using Xunit;

/// <summary>The jobs of the panel test program, done through its screens as a user does.</summary>
public class ServiceModeTests : IClassFixture<PanelFixture>
{
    private readonly PanelFixture _fixture;
    private readonly Panel _panel;

    public ServiceModeTests(PanelFixture fixture)
    {
        _fixture = fixture;
        // The running program is shared by every test in the class, so screen state persists
        // between tests.
        _panel = fixture.Running;
    }

    [DllImport("MicLink.dll")]
    private static extern int GetMicLinkVersion(StringBuilder version, int capacity);

    [Fact]
    public void MicLinkVersionIsShown()
    {
        var version = new StringBuilder(255);
        // The expected label is built from the version the library itself reports.
        GetMicLinkVersion(version, 255);
        Assert.Equal("MicLink Version:" + version, _panel.Text("labelMicLinkVersion"));
    }

    [Fact]
    public void TouchCalibrationRunsOnTheCoreAndIsKept()
    {
        _panel.Tap("TouchCalibrate");
        // The calibration must be followed by a flush of HKEY_LOCAL_MACHINE (0x80000002), so the
        // result is kept.
        Panel.WaitFor(() => File.ReadAllText(_fixture.CoreLog).Contains("TouchCalibrate\nRegFlushKey 0x80000002\n"));
    }

    [Fact]
    public void ColourTouchTestSucceedsAtTheThirdTap()
    {
        _panel.Tap("buttonTouchTest");
        _panel.Tap("buttonTouchTest");
        // Two taps leave the test in "Testing"; only the third tap finishes it.
        Assert.Equal("Testing", _panel.Text("checkBoxTouchTest"));
        _panel.Tap("buttonTouchTest");
        Assert.Equal("Successful", _panel.Text("checkBoxTouchTest"));
    }

    [Fact]
    public void FKeyTestSucceedsWhenEachOfTheTwelveKeysWasPressedAndReleased()
    {
        // Presses keys 0 to 11 but releases only 0 to 10; the label counts from one, so key 10
        // shows as "FKey 11".
        _fixture.Play(Enumerable.Range(0, 12).Select(n => "press " + n).Concat(Enumerable.Range(0, 11).Select(n => "release " + n)).ToArray());
        Panel.WaitFor(() => _panel.Text("textBox2") == "FKey 11 released");
        Assert.Equal("Testing", _panel.Text("checkBox1"));
        // Releasing key 11 (shown as "FKey 12") completes all twelve keys, and only then does the
        // check turn "Successful".
        _fixture.Play("release 11");
        Panel.WaitFor(() => _panel.Text("checkBox1") == "Successful");
        Assert.Equal("FKey 12 released", _panel.Text("textBox2"));
    }

    [Fact]
    public void HandWheelTestSucceedsForEachWheelThatReachedBothEnds()
    {
        _fixture.Play("turn 0 500");
        Panel.WaitFor(() => _panel.Value("progressBarX") == 800);
        // Turning wheel 0 one way only moves its bar but leaves its check in "Testing".
        Assert.Equal("Testing", _panel.Text("checkBoxX"));
        // Every wheel, X, Y, Z fine and Z coarse, turns once in each direction, which completes
        // all four checks.
        _fixture.Play("turn 0 -900", "turn 1 500", "turn 1 -900", "turn 2 -500", "turn 2 900", "turn 3 300", "turn 3 -600");
        foreach (string wheel in new[] { "checkBoxX", "checkBoxY", "checkBoxZfine", "checkBoxZCoarse" })
            Panel.WaitFor(() => _panel.Text(wheel) == "Successful");
    }

    [Fact]
    public void PanelAnswersTheStandsRequestsOnTheLiveLink()
    {
        // A request from the stand on the live link must get the panel's name and version as its
        // answer in the MicLink log.
        _fixture.Play("!70.20.>20002");
        Panel.WaitFor(() => File.ReadAllText(_fixture.MicLinkLog).Contains("> 20070 <20002 PANEL.HEX V00.01"));
    }

    [Fact]
    public void LogScreenSwitchesAreSavedAndReadBackAtTheNextStart()
    {
        string[] on = { "radioButtonJALTETOROn", "radioButtonHWOn", "radioButtonManualBitOn", "radioButtonNewLayout" };
        using (var settings = new SettingsKept())
        {
            Panel first = Panel.Start();
            Color backColor = first.Ui(() => first.Form.BackColor);
            first.Tap("buttonLogDialog");
            // Each of the four buttons flips its setting, so every radio button after the taps is
            // the opposite of before.
            bool[] before = on.Select(first.Checked).ToArray();
            foreach (string button in new[] { "buttonJALTETORLog", "buttonHWLog", "buttonManualBit", "buttonLayout" })
                first.Tap(button);
            bool[] after = on.Select(first.Checked).ToArray();
            Assert.Equal(before.Select(b => !b), after);
            // The layout change does not show in the running program.
            Assert.Equal(backColor, first.Ui(() => first.Form.BackColor));
            first.Stop();

            // Resets the settings in memory, so the next start reads only what the first one saved
            // to the file.
            settings.Forget();
            Panel next = Panel.Start();
            // The new layout shows as a different back colour only at the next start.
            Assert.NotEqual(backColor, next.Ui(() => next.Form.BackColor));
            next.Tap("buttonLogDialog");
            Assert.Equal(after, on.Select(next.Checked));
            next.Stop();
        }
    }

    [Fact]
    public void SaveCopiesTheLogsToTheStickAndDeletesTheTwoItSaved()
    {
        string root = Global.sPath_Root.Replace('\\', '/'), stick = "/Hard Disk";
        string[] logs = { "JALTETOR.log", "HWModel.log", "miclink.log" };
        Directory.CreateDirectory(stick);
        try
        {
            foreach (string log in logs)
                File.WriteAllText(Path.Combine(root, log), log);
            Panel panel = Panel.Start();
            panel.Tap("buttonLogDialog");
            panel.Tap("buttonSaveLogfiles");
            // Only the JALTETOR and HWModel logs are named as saved, but all three are copied to
            // the stick.
            Assert.Equal("HWMLog saved; JALTETORLog saved;", panel.Text("labelSaveStatus"));
            Assert.All(logs, log => Assert.Equal(log, File.ReadAllText(Path.Combine(stick, log))));
            // The two saved logs are deleted from the root, while miclink.log stays.
            Assert.Equal(new[] { "miclink.log" }, logs.Where(log => File.Exists(Path.Combine(root, log))));

            panel.Tap("buttonSaveLogfiles");
            // A second save finds neither log, so it reports that nothing was saved.
            Assert.Equal("No files saved", panel.Text("labelSaveStatus"));
            panel.Stop();
        }
        finally
        {
            // miclink.log is the one log the program leaves, so the test removes it itself.
            Directory.Delete(stick, true);
            File.Delete(Path.Combine(root, "miclink.log"));
        }
    }
}
