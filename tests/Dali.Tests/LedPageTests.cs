/*
 * Two test classes share the one running program through the "Dali" collection's DaliPanel, so
 * each constructor first moves it to its own stand file and then shows page 0. DaliPanel.On
 * restarts only when the stand differs, so classes on the same stand reuse one start. Each test
 * either touches a control and waits for the line the stand logs, or plays stand input with
 * Panel.Device and pumps until the page follows. Tests that change an LED put it back, since later
 * tests see the same stand.
 */
using System.Linq;
using VelmeTro.WinCE.QVGACompactGUI;
using Xunit;

/// <summary>
/// The LED page on the LED_4000 stand (five LEDs, modules 1 to 5; LED 2 on at 250): a slider and a
/// shutter button for each LED.
/// </summary>
[Collection("Dali")]
public class LedPageTests
{
    private readonly DaliPanel _panel;
    private readonly LASSubControlClass _page;

    public LedPageTests(DaliPanel panel)
    {
        _panel = panel;
        _panel.On("led4000");
        _page = _panel.Show(0);
    }

    private BRAVOZAVerticalSlider Slider(int module)
    {
        // Sliders are found by their LED module number, not by position, so Slider(3) stays right
        // however the page orders them.
        return Panel.Find<BRAVOZAVerticalSlider>(_page, s => s.LEDModuleNumber == module);
    }

    private BRAVOZAMicroButton Shutter(int module)
    {
        // Shutter buttons carry their module number as their name.
        return Panel.Find<BRAVOZAMicroButton>(_page, b => b.Name == module.ToString());
    }

    [Fact]
    public void SliderSetsTheCurrentOfItsLed()
    {
        int current = Slider(3).Current;

        // The expected command carries the old current plus one: a slider at 250 must send ">
        // 49020 3 251".
        Panel.Click(Slider(3), 40, 10);

        Assert.True(Panel.Received("> 49020 3 " + (current + 1)));
        Assert.True(Panel.Pump(() => Slider(3).Current == current + 1));
    }

    [Fact]
    public void ShutterButtonSwitchesItsLed()
    {
        bool on = Shutter(1).Checked;

        Panel.Click(Shutter(1));

        Assert.True(Panel.Received("> 49033 1 2"));
        Assert.True(Panel.Pump(() => Shutter(1).Checked == !on && Slider(1).Enabled == !on));
        Panel.Click(Shutter(1));
        // The second click restores the starting state for the tests that follow on this shared
        // stand.
        Assert.True(Panel.Pump(() => Shutter(1).Checked == on));
    }

    [Fact]
    public void PageShowsTheStandWhenItOpens()
    {
        _panel.Show(1);
        // While the page is hidden, the stand switches LED 5 on and sets it to 400.
        Panel.Device("set 49033 5 1");
        Panel.Device("set 49020 5 400");
        // Waiting for the stand's report makes sure the change happened while page 0 was hidden;
        // the next assert shows the hidden page did not follow it.
        Assert.True(Panel.Received("$ 49021 5 400"));
        Assert.NotEqual(400, Slider(5).Current);

        _panel.Show(0);

        Assert.Equal(400, Slider(5).Current);
        Assert.True(Shutter(5).Checked);
        Assert.True(Slider(5).Enabled);
        // LED 5 goes off again, as the stand started.
        Panel.Device("set 49033 5 0");
    }

    [Fact]
    public void PageFollowsTheStandsEvents()
    {
        Panel.Device("set 49020 4 600");
        Assert.True(Panel.Pump(() => Slider(4).Current == 600));

        Panel.Device("set 49033 4 1");
        Assert.True(Panel.Pump(() => Shutter(4).Checked && Slider(4).Enabled));

        Panel.Device("set 49033 4 0");
        Assert.True(Panel.Pump(() => !Shutter(4).Checked && !Slider(4).Enabled));
    }
}

/// <summary>
/// The LED page on a Pathology stand whose four LEDs sit in the slots 1, 2, 4 and 5 (LED 2 on):
/// the master shutter on the main form's button column, and module numbers that are not 1..n.
/// </summary>
[Collection("Dali")]
public class PathologyStandTests
{
    private readonly DaliPanel _panel;
    private readonly LASSubControlClass _page;

    public PathologyStandTests(DaliPanel panel)
    {
        _panel = panel;
        _panel.On("led4000-pathology");
        _page = _panel.Show(0);
    }

    private BRAVOZAVerticalSlider Slider(int module)
    {
        return Panel.Find<BRAVOZAVerticalSlider>(_page, s => s.LEDModuleNumber == module);
    }

    [Fact]
    public void MasterShutterSwitchesAllLedsOffAndRestoresThem()
    {
        BRAVOZAMiniButton master = Panel.Find<BRAVOZAMiniButton>(_panel.Form.VerticalButtonPanel);
        BRAVOZAMicroButton shutter2 = Panel.Find<BRAVOZAMicroButton>(_page, b => b.Name == "2");
        Assert.True(master.Visible && master.Checked && shutter2.Checked);

        Panel.Click(master);

        // The first click sends zero for every slot; the second resends LED 2 on, leaving the
        // stand as it began.
        Assert.True(Panel.Received("> 49028 0 0 0 0 0"));
        Assert.True(Panel.Pump(() => !shutter2.Checked && !master.Checked));

        Panel.Click(master);

        Assert.True(Panel.Received("> 49028 0 1 0 0 0"));
        Assert.True(Panel.Pump(() => shutter2.Checked && master.Checked));
    }

    [Fact]
    public void StandEventMovesTheSliderOfItsModule()
    {
        int current5 = Slider(5).Current;

        Panel.Device("set 49020 4 300");

        Assert.True(Panel.Pump(() => Slider(4).Current == 300));
        // An event for module 4 must leave slot 5's slider alone, even though the slots here are
        // not numbered 1 to n.
        Assert.Equal(current5, Slider(5).Current);
    }
}
