/*
 * Tests the subpanel plug-ins on the test stand through the shared PluginPanel fixture. Each test
 * first switches the fixture to the "plugins" stand and empties the panel log. The tests then open
 * plug-in panels by name and click or touch their controls. They check the lines sent to the stand
 * with Received, and they feed stand events with Device and wait for the screen with Pump. Tests
 * that change a stand value end with a Device set that gives back the value they found, so the
 * next test starts from the same stand.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using VelmeTro.WinCE.Interfaces;
using VelmeTro.WinCE.QVGACompactGUI;
using Xunit;

/// <summary>
/// The subpanel plug-ins on the stand with their units (plugins.stand: the LED module LED_7000
/// with LED 2 on at 300, the TL mirror straight, the IR filter out, the ports), as JALTETOR's
/// start loads them from its plug-in folder and the example host shows them.
/// </summary>
[Collection("Plugins")]
public class PluginTests
{
    /// <summary>
    /// Shared across the "Plugins" collection, so every test sees the panels and plug-in instances
    /// left by earlier tests.
    /// </summary>
    private readonly PluginPanel _panel;

    public PluginTests(PluginPanel panel)
    {
        _panel = panel;
        // Runs before each test and puts back the full stand, which the last test may have swapped
        // for "led4000".
        _panel.On("plugins");
        // Truncating the log means Received only finds lines that this test caused.
        File.WriteAllText(Panel.Log, "");
    }

    [Fact]
    public void StartLoadsThePluginsOfThePluginFolder()
    {
        var loaded = _panel.Loaded();

        // Sorted by name, so the check does not depend on the order in which the folder was
        // loaded.
        Assert.Equal(new[] { "Dali", "SellaTor" }, loaded.Select(p => p.Instance.Name).OrderBy(n => n));
        Assert.All(loaded, p => Assert.StartsWith(PluginPanel.Folder, p.AssemblyPath));
        Assert.All(loaded, p => Assert.True(p.Instance.Applicable));
    }

    [Fact]
    public void ExampleHostShowsEachApplicablePluginWithItsIcon()
    {
        var buttons = _panel.Buttons();
        Assert.Equal(2, buttons.Count);
        // Each host button carries its plug-in in Tag, and the buttons' order gives "first" and
        // "second".
        IAlrinorTCPSubpanelPlugin first = (IAlrinorTCPSubpanelPlugin)buttons[0].Tag;
        IAlrinorTCPSubpanelPlugin second = (IAlrinorTCPSubpanelPlugin)buttons[1].Tag;
        _panel.Open(first.Name);

        _panel.Open(second.Name);

        // Opening the second plug-in hides the first panel and deactivates it, and the first
        // button falls back to its unselected Icon.
        Assert.False(first.SubPanel.Visible);
        Assert.False(((LASSubControlClass)first.SubPanel).Activated);
        Assert.Same(first.Icon, buttons[0].Image);
        Assert.Same(second.IconSelected, buttons[1].Image);
    }

    [Fact]
    public void DaliPanelSwitchesTheLedsAndFollowsTheStand()
    {
        LASSubControlClass panel = _panel.Open("Dali");
        // The shutter is the micro button named "1", and the slider is the one bound to LED module
        // 4.
        BRAVOZAMicroButton shutter = Panel.Find<BRAVOZAMicroButton>(panel, b => b.Name == "1");
        BRAVOZAVerticalSlider slider = Panel.Find<BRAVOZAVerticalSlider>(panel, s => s.LEDModuleNumber == 4);

        Panel.Click(shutter);

        // The click only sends the command; the button's Checked state comes later, so it is
        // polled with Pump.
        Assert.True(Panel.Received("> 49033 1 2"));
        Assert.True(Panel.Pump(() => shutter.Checked));
        // A stand event with value 600 for module 4 moves the slider to 600 without any click.
        Panel.Device("set 49020 4 600");
        Assert.True(Panel.Pump(() => slider.Current == 600));
        Panel.Click(shutter);
        Assert.True(Panel.Pump(() => !shutter.Checked));
        // Turns module 4 back to 0 for the tests that follow.
        Panel.Device("set 49020 4 0");
    }

    [Fact]
    public void SellaTorPanelSwitchesMirrorAndInfraredFilter()
    {
        LASSubControlClass panel = _panel.Open("SellaTor");

        // Side and IRIn each send value 1 to their own command (56022, 97022), and the opposite
        // button of each pair is unchecked.
        Panel.Click(Panel.Control<BRAVOZASmallButton>(panel, "bravozaSmallButtonMirrorSide"));
        Panel.Click(Panel.Control<BRAVOZASmallButton>(panel, "bravozaSmallButtonIRIn"));

        Assert.True(Panel.Received("> 56022 1"));
        Assert.True(Panel.Received("> 97022 1"));
        Assert.True(Panel.Control<BRAVOZASmallButton>(panel, "bravozaSmallButtonMirrorSide").Checked);
        Assert.False(Panel.Control<BRAVOZASmallButton>(panel, "bravozaSmallButtonMirrorStraight").Checked);
        Assert.True(Panel.Control<BRAVOZASmallButton>(panel, "bravozaSmallButtonIRIn").Checked);
        Assert.False(Panel.Control<BRAVOZASmallButton>(panel, "bravozaSmallButtonIROut").Checked);
        // Straight and IROut send 0, which also leaves the stand as the next test expects it.
        Panel.Click(Panel.Control<BRAVOZASmallButton>(panel, "bravozaSmallButtonMirrorStraight"));
        Panel.Click(Panel.Control<BRAVOZASmallButton>(panel, "bravozaSmallButtonIROut"));
        Assert.True(Panel.Received("> 56022 0"));
        Assert.True(Panel.Received("> 97022 0"));
    }

    [Fact]
    public void SellaTorPanelSwitchesThePortMagnificationAndFollowsTheStand()
    {
        LASSubControlClass panel = _panel.Open("SellaTor");
        BRAVOZAHorizontalToolbar lenses = Panel.Find<BRAVOZAHorizontalToolbar>(panel, t => t.Name == "bravozaHorizontalToolbar1");
        // The lens toolbar lists three ports, and the stand starts with "1" (index 1) selected.
        Assert.Equal(new[] { "0.35", "1", "4" }, Enumerable.Range(0, lenses.NoOfButtons).Select(i => lenses.Items[i].Text).ToArray());
        Assert.Equal(1, lenses.SelectedButtonIndex);

        Panel.Touch(lenses, 2);

        // The value sent is the toolbar index plus one: touching index 2 sends 3, and the stand
        // event 1 selects index 0.
        Assert.True(Panel.Received("> 52022 3"));
        Panel.Device("set 52022 1");
        Assert.True(Panel.Pump(() => lenses.SelectedButtonIndex == 0));
        // Value 2 is index 1, the selection this test found.
        Panel.Device("set 52022 2");
    }

    [Fact]
    public void SellaTorPanelFollowsTheStandWhileItShows()
    {
        LASSubControlClass panel = _panel.Open("SellaTor");
        BRAVOZASmallButton side = Panel.Control<BRAVOZASmallButton>(panel, "bravozaSmallButtonMirrorSide");
        BRAVOZASmallButton filterIn = Panel.Control<BRAVOZASmallButton>(panel, "bravozaSmallButtonIRIn");

        Panel.Device("set 56022 1");
        Panel.Device("set 97022 1");

        // Both stand events must reach the panel before either check can pass, so one Pump waits
        // for the pair.
        Assert.True(Panel.Pump(() => side.Checked && filterIn.Checked));
        // While the host shows the other plug-in, the panel drops the stand's events; shown again,
        // it reads the stand.
        _panel.Open("Dali");
        Panel.Device("set 56022 0");
        // The log shows that the stand did send the event, so side staying checked after DoEvents
        // proves the hidden panel dropped it.
        Assert.True(Panel.Received("$ 56023 0"));
        Application.DoEvents();
        Assert.True(side.Checked);
        _panel.Open("SellaTor");
        // Showing SellaTor again makes it read the stand, so the straight button now wins over
        // side.
        Assert.False(side.Checked);
        Assert.True(Panel.Control<BRAVOZASmallButton>(panel, "bravozaSmallButtonMirrorStraight").Checked);
        Panel.Device("set 97022 0");
        Assert.True(Panel.Pump(() => !filterIn.Checked));
    }

    /// <summary>
    /// The GUI (GalriNia) pointed the ResourceManager at its own assembly after SellaTor's panel
    /// did: the panel still reads its texts from its own table.
    /// </summary>
    [Fact]
    public void ChangeCultureSetsThePanelsTexts()
    {
        IAlrinorTCPSubpanelPlugin sellaTor = _panel.Plugin("SellaTor.dll");
        // Both texts are cleared first, so the asserts can only pass if ChangeCulture wrote them.
        Label mirror = Panel.Find<Label>(sellaTor.SubPanel, l => l.Name == "label2");
        BRAVOZASmallButton side = Panel.Control<BRAVOZASmallButton>(sellaTor.SubPanel, "bravozaSmallButtonMirrorSide");
        mirror.Text = side.Text = "";
        // Precondition: the shared ResourceManager points at the GUI's assembly, not at
        // SellaTor's.
        Assert.Equal("JALTETOR.GUI.GalriNia", ResourceManager.Instance.CallingAssembly.GetName().Name);
        CultureInfo former = ResourceManager.Instance.Culture;
        try
        {
            sellaTor.ChangeCulture(new CultureInfo("de"));

            Assert.Equal("de", ResourceManager.Instance.Culture.Name);
            Assert.Equal("TL-Spiegel", mirror.Text);
            Assert.Equal("Seitlich", side.Text);
            // Dali's ChangeCulture sets the same shared culture, here to "fr".
            _panel.Plugin("JALTETOR.GUI.Dali.dll").ChangeCulture(new CultureInfo("fr"));
            Assert.Equal("fr", ResourceManager.Instance.Culture.Name);
        }
        finally
        {
            // ResourceManager.Instance is process-wide, so the earlier culture is put back even
            // when an assert fails.
            ResourceManager.Instance.Culture = former;
        }
    }

    [Fact]
    public void PluginsAreNotApplicableOnAStandWithoutTheirUnits()
    {
        // The LED_4000 stand: its LED module is not LED_7000; no TL mirror, IR filter or port
        // magnification changer.
        _panel.On("led4000");

        var loaded = _panel.Loaded();

        // On a stand without their units, both plug-ins still load but report not applicable, and
        // the host shows no button for them.
        Assert.Equal(2, loaded.Count);
        Assert.All(loaded, p => Assert.False(p.Instance.Applicable));
        Assert.Empty(_panel.Buttons());
    }
}
