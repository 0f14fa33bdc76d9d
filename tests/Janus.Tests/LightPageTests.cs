/*
 * Checks page 2 against the stand's starting values. Counters and toolbars send lines to the stand
 * log, and device input sent back through Panel.Device must show on the page. The total
 * magnification label follows objective, zoom and port together, so several tests assert it. Lamps
 * and nosepiece go back to 100 and position 1 for the shared panel.
 */
using System.Windows.Forms;
using VelmeTro.WinCE.QVGACompactGUI;
using Xunit;

/// <summary>
/// Page 2 on the FSC stand: lamps 35 and 45 (at 100), the zoom 79 (1.0 and 1.5), the nosepieces
/// 34 and 44 (5x at position 1, then 10x, 20x and 40x or 63x) and the ports 80 (eyepieces 1.0,
/// camera 0.55).
/// </summary>
[Collection("Janus")]
public class LightPageTests
{
    private readonly JanusPanel _panel;
    private readonly LASSubControlClass _page;

    public LightPageTests(JanusPanel panel)
    {
        _panel = panel;
        _page = panel.Show(1);
    }

    private T Control<T>(string name) where T : Control
    {
        return Panel.Control<T>(_page, name);
    }

    [Fact]
    public void LampCountersSetTheIntensityOfTheirLamp()
    {
        var left = Control<BRAVOZACounterLargeButton>("LightControlLeft");
        var right = Control<BRAVOZACounterLargeButton>("LightControlRight");

        // From 100, one step up and one step down give 105 and 95, so a step is 5.
        Panel.Count(left, true);
        Panel.Count(right, false);

        Assert.True(_panel.Received("> 35020 105"));
        Assert.True(_panel.Received("> 45020 95"));
        Panel.Device("set 35020 80");
        // Device input for the left lamp changes only the left counter; the right one keeps its
        // 95.
        Assert.True(Panel.Pump(() => left.DataValue == 80 && right.DataValue == 95));
        Panel.Device("set 35020 100");
        Panel.Device("set 45020 100");
    }

    [Fact]
    public void ZoomToolbarSetsTheZoomAndTheTotalMagnificationFollows()
    {
        var zoom = Control<BRAVOZAHorizontalToolbar>("MagChangerToolbarJ");
        Assert.Equal(0, zoom.SelectedButtonIndex);
        Assert.Equal("1.5", zoom.Items[1].Text);

        // Zoom button 1 is 1.5, so the total goes from 5 × 1.0 × 1.0 = 5.00x to 5 × 1.5 × 1.0 =
        // 7.50x.
        Panel.Touch(zoom, 1);

        Assert.True(_panel.Received("> 79022 1"));
        Assert.True(Panel.Pump(() => Control<Label>("labelTMPortDisplayMag").Text == "7.50x"));
        Panel.Touch(zoom, 0);
        Assert.True(Panel.Pump(() => Control<Label>("labelTMPortDisplayMag").Text == "5.00x"));
    }

    [Fact]
    public void ObjectivesAreShownWithAWarningWhenTheirMagnificationsDiffer()
    {
        var warning = Control<BRAVOZAWarningButton>("bravozaWarningButton1");
        Assert.Equal("5", Control<BRAVOZATinyButton>("NosepieceButtonLeft").Text);
        Assert.False(warning.Visible);

        // Position 4 of the right nosepiece holds 63x, unlike the left 5x, so the warning shows;
        // position 1 brings both back to 5x and hides it.
        Panel.Device("set 44022 4");

        Assert.True(Panel.Pump(() => Control<BRAVOZATinyButton>("NosepieceButtonRight").Text == "63" && warning.Visible));
        Panel.Device("set 44022 1");
        Assert.True(Panel.Pump(() => Control<BRAVOZATinyButton>("NosepieceButtonRight").Text == "5" && !warning.Visible));
    }

    [Fact]
    public void RotateButtonCyclesThePortWhoseTotalMagnificationIsShown()
    {
        var rotate = Control<BRAVOZAMiniButton>("RotatePortInfoMiniButton");
        Assert.Equal("Eyepieces", Control<Label>("labelTMPortDisplayText").Text);

        Panel.Click(rotate);

        Assert.Equal("Camera", Control<Label>("labelTMPortDisplayText").Text);
        // The camera factor 0.55 gives 5 × 1.0 × 0.55 = 2.75x; these checks follow the click with
        // no wait.
        Assert.Equal("2.75x", Control<Label>("labelTMPortDisplayMag").Text);
        Panel.Click(rotate);
        Assert.Equal("Eyepieces", Control<Label>("labelTMPortDisplayText").Text);
    }
}
