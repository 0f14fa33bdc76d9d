/*
 * Tests the setup pages. SubPage shows page 5 and opens one of its sub-pages through its toolbar;
 * other tests show page 1 or page 6 directly. Commands are checked in the stand's log since the
 * last Show, and device input opens the info form and moves the nosepiece and stage. The
 * parcentricity wizard and the F-key forms are driven step by step, each step waiting for its
 * result before the next.
 */
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using JALTETOR.GUI.Janus.MainForm;
using JALTETOR.GUI.Janus.TabPage5;
using VelmeTro.WinCE.QVGACompactGUI;
using Xunit;

/// <summary>
/// Page 5 on the FSC stand (its sub-pages F keys, FSC settings and parcentricity), page 6 and the
/// F-key info form.
/// </summary>
[Collection("Janus")]
public class SetupPageTests
{
    private readonly JanusPanel _panel;

    public SetupPageTests(JanusPanel panel)
    {
        _panel = panel;
    }

    /// <summary>
    /// Reads a non-public instance or static field by reflection, here the list's layout values so
    /// a click lands on a row; a wrong name makes GetField return null and the call throw.
    /// </summary>
    private static T Field<T>(object o, string name)
    {
        return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic).GetValue(o);
    }

    /// <summary>Shows page 5 and touches the button of one of its sub-pages.</summary>
    private T SubPage<T>(int index) where T : LASSubControlClass
    {
        LASSubControlClass page = _panel.Show(4);
        // The button index picks the sub-page: 1 for FSC settings and 2 for parcentricity in the
        // tests below.
        Panel.Touch(Panel.Control<BRAVOZAHorizontalToolbar>(page, "bravozaHorizontalToolbar1"), index);
        T sub = Panel.Find<T>(page);
        // Waits for Activated as well as Visible, so the sub-page is ready before its controls are
        // clicked.
        Assert.True(Panel.Pump(() => sub.Visible && sub.Activated));
        return sub;
    }

    [Fact]
    public void FscSettingsInitialiseTheDrivesAndSetTheDiaphragmAndTheParcentricity()
    {
        var settings = SubPage<TabPage5_FSCSettings>(1);

        Panel.Click(Panel.Control<BRAVOZASmallButton>(settings, "InitXYButton"));
        Panel.Click(Panel.Control<BRAVOZASmallButton>(settings, "InitZButton"));
        Panel.Click(Panel.Control<BRAVOZASmallButton>(settings, "DiaphragmButtonSet"));

        // Each line is checked on its own with the command as the failure message, so a failure
        // names the missing line.
        foreach (string command in new[] { "> 32020", "> 33020", "> 42020", "> 43020", "> 31020", "> 41020", "> 21032" })
            Assert.True(_panel.Received(command), command);

        var on = Panel.Control<BRAVOZASmallButton>(settings, "ButtonActivateParzentrizitaet");
        var off = Panel.Control<BRAVOZASmallButton>(settings, "ButtonDeactivateParzentrizitaet");
        Panel.Click(on);
        Assert.True(_panel.Received("> 20030 1"));
        // The two buttons act as a pair: checking one unchecks the other.
        Assert.True(on.Checked && !off.Checked);
        Panel.Click(off);
        Assert.True(_panel.Received("> 20030 0"));
        Assert.True(off.Checked && !on.Checked);
    }

    [Fact]
    public void ParcentricityWizardStoresTheStagePositionOfEachObjective()
    {
        // Stage and nosepiece are set before the sub-page opens, so the wizard starts from these
        // positions.
        Panel.Device("set 32022 500000");
        Panel.Device("set 33022 400000");
        Panel.Device("set 34022 1");
        var wizard = SubPage<TabPage5_FSCParzentrizitaet>(2);
        var ok = Panel.Control<BRAVOZASmallButton>(wizard, "ButtonParzentrizitaetOk");
        var prompt = Panel.Control<Label>(wizard, "labelParzentrizitaet");

        Panel.Click(Panel.Control<BRAVOZASmallButton>(wizard, "ButtonParzentrizitaetStartLeft"));

        // Starting sends these three lines before the first prompt, which asks for position 4
        // first, then 3.
        Assert.True(_panel.Received("> 34031 1 5 0"));
        Assert.True(_panel.Received("> 34031 6 6 0"));
        Assert.True(_panel.Received("> 30020 0"));
        Assert.StartsWith("Turn in objective 4 ", prompt.Text);
        Assert.Equal("40 X", Panel.Control<Label>(wizard, "labelObjectiveMag").Text);
        // OK stays disabled until the nosepiece reports the position asked for.
        Assert.False(ok.Enabled);

        Panel.Device("set 34022 4");
        Assert.True(Panel.Pump(() => ok.Enabled));
        Panel.Click(ok);

        // The stored values are the stage positions set above times 100: 500000 gives 50000000 and
        // 400000 gives 40000000.
        Assert.True(_panel.Received("> 34031 4 5 50000000"));
        Assert.True(_panel.Received("> 34031 4 6 40000000"));
        Assert.StartsWith("Turn in objective 3 ", prompt.Text);
        Assert.Equal("20 X", Panel.Control<Label>(wizard, "labelObjectiveMag").Text);

        Panel.Click(Panel.Control<BRAVOZASmallButton>(wizard, "ButtonParzentrizitaetCancel"));
        Assert.Equal("Parcentricity adjustment cancelled.", prompt.Text);
        // The nosepiece goes back to position 1 for later tests.
        Panel.Device("set 34022 1");
    }

    [Fact]
    public void InfoKeyShowsTheFunctionsOfTheKeysAndTheirDetails()
    {
        // Page 1 is shown so this test, which uses no sub-page, still sets the log mark.
        _panel.Show(0);
        var info = Panel.Find<FKeyInfoForm2>(_panel.Form);
        Assert.False(info.Visible);

        Panel.Device("press 0");

        Assert.True(Panel.Pump(() => info.Visible));
        string keys = Panel.Control<BRAVOZALabel>(info, "labelInfo").Text;
        Assert.Contains(" 1  -  Lamp L +\n", keys);
        Assert.Contains(" 6  -  Pos 2\n", keys);
        // A key with no function still has its line, with blanks after the dash.
        Assert.Contains(" 7  -   \n", keys);

        // Found by parent as well as name, because the detail control holds a button with the same
        // name.
        Panel.Click(Panel.Find<BRAVOZASmallButton>(info, b => b.Parent == info && b.Name == "bravozaSmallButton1"));
        var details = Panel.Find<FKeyDetailInfoControl>(info);
        Assert.True(details.Visible);
        var list = Panel.Control<BRAVOZAListbox>(details, "bravozaListbox1");
        // Clicks 10 pixels into the list's inner rectangle, halfway down the first row below the
        // header, which selects key 1's entry.
        Panel.Click(list, Field<Rectangle>(list, "_rcIR").Left + 10, Field<int>(list, "_iHeaderLineOffset") + Field<int>(list, "_iRowHeight") / 2);
        Assert.Equal("Increase the intensity of the left lamp", Panel.Control<BRAVOZALabel>(details, "labelFKDescValue").Text);
        Panel.Click(Panel.Control<BRAVOZASmallButton>(details, "bravozaSmallButton1"));
        Assert.False(details.Visible);

        Panel.Click(Panel.Control<BRAVOZAMiniButton>(info, "bravozaMiniButton1"));
        Assert.False(info.Visible);
    }

    [Fact]
    public void SettingsPageOffersSavingWithAStickButNoRestoreWithoutASettingsFile()
    {
        // A rooted path on the current drive; the test expects Save to be enabled only while this
        // folder is there.
        string disk = @"\Hard Disk";
        bool diskExisted = Directory.Exists(disk);
        Directory.CreateDirectory(disk);
        try
        {
            LASSubControlClass page = _panel.Show(5);
            Assert.True(Panel.Pump(() => Panel.Control<BRAVOZAMediumButton>(page, "SaveButton").Enabled));
            Assert.False(Panel.Control<BRAVOZAMediumButton>(page, "RestoreButton").Enabled);
        }
        finally
        {
            // Only a folder this test created is removed.
            if (!diskExisted)
                Directory.Delete(disk);
        }
    }
}
