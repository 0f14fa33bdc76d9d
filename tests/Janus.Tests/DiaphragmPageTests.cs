/*
 * Drives page 1 through the shared panel. Each test finds controls by name on the page and touches
 * or presses them, then checks the command lines the program wrote to the stand's log through
 * JanusPanel.Received. It sends device input with Panel.Device and waits with Panel.Pump until the
 * page shows it. xUnit builds a new instance per test, so the constructor shows the page again and
 * moves the log mark. Panel and stand are shared, so tests that change the device put it back at
 * the end.
 */
using System.Windows.Forms;
using VelmeTro.WinCE.QVGACompactGUI;
using Xunit;

/// <summary>
/// Page 1 on the FSC stand: the split diaphragm 21 (blades 0..10000, middle 5000 5000, fixed
/// position mix) and the zoom's calibration.
/// </summary>
[Collection("Janus")]
public class DiaphragmPageTests
{
    private readonly JanusPanel _panel;
    private readonly LASSubControlClass _page;

    public DiaphragmPageTests(JanusPanel panel)
    {
        _panel = panel;
        _page = panel.Show(0);
    }

    private T Control<T>(string name) where T : Control
    {
        return Panel.Control<T>(_page, name);
    }

    [Fact]
    public void FixPositionToolbarDrivesTheDiaphragmAndShowsWhereItIs()
    {
        var toolbar = Control<BRAVOZAHorizontalToolbar>("DiaphragmToolbar");

        // Toolbar index and sent value differ: button 1 sends 3, button 0 sends 4, and device
        // value 1 selects button 2.
        Panel.Touch(toolbar, 1);

        Assert.True(_panel.Received("> 21030 3"));
        Assert.True(Panel.Pump(() => Control<Label>("labelDiaphragm").Text == "Diaphragm: split"));

        Panel.Device("set 21030 1");

        Assert.True(Panel.Pump(() => toolbar.SelectedButtonIndex == 2 && Control<Label>("labelDiaphragm").Text == "Diaphragm: left in"));
        Panel.Touch(toolbar, 0);
        Assert.True(_panel.Received("> 21030 4"));
    }

    [Fact]
    public void HoldingTheSliderOrTheGapButtonsMovesUntilReleasedAtTheChosenSpeed()
    {
        var slider = Control<BRAVOZAHorizontalSlidebar>("SliderDiaphragm");
        var gap = Control<BRAVOZAHorizontalToolbar>("SplitLineWidthToolbar");
        var speed = Control<BRAVOZACounterLargeButton>("CounterDiaphragmSpeed");

        // The slide runs from press to release, and the release sends the stop line; slider button
        // 0 gives a positive speed and button 2 a negative one.
        JanusPanel.Press(slider, 0);
        Assert.True(_panel.Received("> 21025 1 3000000"));
        JanusPanel.Release(slider, 0);
        Assert.True(_panel.Received("> 21021"));

        Panel.Count(speed, true);
        JanusPanel.Press(slider, 2);
        Assert.True(_panel.Received("> 21025 1 -3800000"));

        Panel.Count(speed, false);
        Panel.Count(speed, false);
        // On the gap bar it is the other way round: button 1 is negative and button 0 positive.
        JanusPanel.Press(gap, 1);
        Assert.True(_panel.Received("> 21025 2 -2000000"));
        JanusPanel.Press(gap, 0);
        Assert.True(_panel.Received("> 21025 2 2000000"));
        // The speed counter moved +1, -2, +1, a net of zero, so later tests find the speed
        // unchanged.
        Panel.Count(speed, true);
    }

    [Fact]
    public void SliderFollowsTheBlades()
    {
        var slider = Control<BRAVOZAHorizontalSlidebar>("SliderDiaphragm");

        // Blades at 4000 and 6000 put the slider at -20 with no width; 4000 and 4000 give width 20
        // at position 0; the last line brings them back to the middle.
        Panel.Device("set 21022 4000 6000");

        Assert.True(Panel.Pump(() => slider.PositionSlidebar == -20 && slider.WidthSlideBar == 0));
        Panel.Device("set 21022 4000 4000");
        Assert.True(Panel.Pump(() => slider.PositionSlidebar == 0 && slider.WidthSlideBar == 20));
        Panel.Device("set 21022 5000 5000");
    }

    [Fact]
    public void ZoomCalibrationIsShown()
    {
        var calibration = Control<BRAVOZAControlPanel>("MagControlPanel");
        Assert.Equal(1, calibration.SelectedButtonIndex);

        // This input starts with "$" rather than "set"; value 0 selects button 2 and the "+"
        // label, and value 1 returns to button 1.
        Panel.Device("$79036 0");

        Assert.True(Panel.Pump(() => calibration.SelectedButtonIndex == 2 && Control<Label>("labelMagnificationCalibration").Text == "Zoom calibration+"));
        Panel.Device("$79036 1");
        Assert.True(Panel.Pump(() => calibration.SelectedButtonIndex == 1));
    }
}
