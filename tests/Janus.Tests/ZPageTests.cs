/*
 * Drives page 3 through its Z control, which changes with the sync mode. Mode touches the sync
 * toolbar and waits until a visible Z control exists, and Control looks controls up in whichever Z
 * control is visible now. Each test starts in left mode from the constructor and checks command
 * lines in the stand log and the hardware model's sync mode. Values changed through device input
 * are put back at the end for the shared panel.
 */
using System.Windows.Forms;
using JALTETOR.GUI.Janus.TabPage3;
using VelmeTro.WinCE.HelperClasses;
using VelmeTro.WinCE.QVGACompactGUI;
using Xunit;
using static VelmeTro.Embedded.HardwareModel;

/// <summary>
/// Page 3 on the FSC stand: the sync mode of the simultaneous movement 30, the step size of both
/// nosepieces (3 at position 1) and the Z drives 31 and 41 (at 12.5 mm, lower limit 2 mm, focus
/// limit 23 mm, travel 0 .. 25 mm).
/// </summary>
[Collection("Janus")]
public class ZPageTests
{
    private readonly JanusPanel _panel;
    private readonly LASSubControlClass _page;

    public ZPageTests(JanusPanel panel)
    {
        _panel = panel;
        _page = panel.Show(2);
        // Left mode, so the arrows and limits act on drive 31.
        Mode(0);
    }

    /// <summary>Touches a button of the sync-mode toolbar: 0 left, 1 both, 2 right.</summary>
    private void Mode(int index)
    {
        var toolbar = Panel.Control<BRAVOZAHorizontalToolbar>(_page, "SyncModeToolbar");
        // Touched only when another button is selected.
        if (toolbar.SelectedButtonIndex != index)
            Panel.Touch(toolbar, index);
        Assert.True(Panel.Pump(() => Z() != null && toolbar.SelectedButtonIndex == index));
    }

    /// <summary>The Z control shown.</summary>
    private TabPage3_ZControlJ Z()
    {
        // Looked up each time, because right mode shows another control.
        return Panel.Find<TabPage3_ZControlJ>(_page, z => z.Visible);
    }

    private T Control<T>(string name) where T : Control
    {
        return Panel.Control<T>(Z(), name);
    }

    [Fact]
    public void SyncModeToolbarChoosesTheSidesTheStandMovesTogether()
    {
        TabPage3_ZControlJ left = Z();

        Mode(1);

        Assert.True(_panel.Received("> 30020 1"));
        Assert.Equal(SyncModus.Both, Global.theHAL.Microscope.SelectedSyncModus);
        // Both keeps the left control; right mode replaces it.
        Assert.Same(left, Z());
        Assert.Equal("Both", Control<Label>("labelSyncMode").Text);

        Mode(2);

        Assert.True(_panel.Received("> 30020 0"));
        Assert.Equal(SyncModus.Right, Global.theHAL.Microscope.SelectedSyncModus);
        Assert.NotSame(left, Z());
        Assert.Equal("Right", Control<Label>("labelSyncMode").Text);
    }

    [Fact]
    public void StepSizeCounterSetsTheStepOfBothNosepieces()
    {
        var counter = Panel.Control<BRAVOZACounterLargeButton>(_page, "StepSizeCounterButton");
        Assert.Equal("S 3", counter.DisplayOverlayText);

        Panel.Count(counter, true);

        // One step up sends the new step, 4, to both nosepieces.
        Assert.True(_panel.Received("> 44031 1 3 4"));
        Assert.True(_panel.Received("> 34031 1 3 4"));
        Assert.True(Panel.Pump(() => counter.DisplayOverlayText == "S 4" && Control<Label>("labelStepsize").Text == "Step size S4"));
        // Back to S 3 for later tests.
        Panel.Count(counter, false);
        Assert.True(Panel.Pump(() => counter.DisplayOverlayText == "S 3"));
    }

    [Fact]
    public void ArrowsMoveTheDriveOfTheSideWhileHeld()
    {
        var up = Control<BRAVOZAMiniButton>("bravozaLargeIconButtonUp");
        var down = Control<BRAVOZAMiniButton>("bravozaLargeIconButtonDown");

        Panel.Press(up);
        // Holding sends the move and releasing sends the stop line.
        Assert.True(_panel.Received("> 31034"));
        Panel.Release(up);
        Assert.True(_panel.Received("> 31021"));
        Panel.Press(down);
        Assert.True(_panel.Received("> 31035"));
        Panel.Release(down);

        Mode(2);
        // Looked up again after the mode change, since the right side has its own control.
        Panel.Press(Control<BRAVOZAMiniButton>("bravozaLargeIconButtonDown"));
        Assert.True(_panel.Received("> 41035"));
        Panel.Release(Control<BRAVOZAMiniButton>("bravozaLargeIconButtonDown"));
        Assert.True(_panel.Received("> 41021"));
    }

    [Fact]
    public void InSyncModeTheArrowsMoveBothDrivesToTheirLimitOrEnd()
    {
        // Clears the right drive's focus limit; the stand echoes it as this "$" line before the
        // mode changes.
        Panel.Device("set 41027 -1");
        Assert.True(_panel.Received("$ 41029 -1"));
        Mode(1);
        var up = Control<BRAVOZAMiniButton>("bravozaLargeIconButtonUp");

        Panel.Press(up);

        Assert.True(_panel.Received("> 31034"));
        // In both mode the left drive moves, while the right one, with no focus limit, is sent to
        // the 25 mm end of travel.
        Assert.True(_panel.Received("> 41022 25000000"));
        Panel.Release(up);
        Assert.True(_panel.Received("> 31021"));
        Assert.True(_panel.Received("> 41021"));
        Panel.Device("set 41027 23000000");
    }

    [Fact]
    public void LimitsAreSetAndClearedAtTheCurrentHeight()
    {
        var limits = Control<BRAVOZAHorizontalToolbar>("LimitsToolbar");
        var up = Control<BRAVOZAMiniButton>("bravozaLargeIconButtonUp");

        Panel.Touch(limits, 0);
        // Limit buttons act on release, so Release is used rather than Click.
        Panel.Release(Control<BRAVOZASmallButton>("LimitsClearButton"));

        Assert.True(_panel.Received("> 31027 -1"));
        // With the limit cleared, up is disabled and label4 shows the height, 12.50 mm.
        Assert.True(Panel.Pump(() => !up.Enabled && Control<Label>("label4").Text == "12.50 mm"));

        Panel.Touch(limits, 0);
        Panel.Release(Control<BRAVOZASmallButton>("LimitsSetButton"));

        // The limit is set at the current height, 12.5 mm, and up is enabled again.
        Assert.True(_panel.Received("> 31027 12500000"));
        Assert.True(Panel.Pump(() => up.Enabled && Control<Label>("label4").Text == "0 µm"));
        // The focus limit goes back to 23 mm.
        Panel.Device("set 31027 23000000");
    }

    [Fact]
    public void ABoxTellsWhenTheLimitsWouldCross()
    {
        // The lower limit rises to 20 mm, above the current 12.5 mm, so a focus limit set here
        // would lie below it.
        Panel.Device("set 31026 20000000");
        Assert.True(_panel.Received("$ 31028 20000000"));
        // Set up before the touch that brings the box up.
        var box = Panel.Answer(c => c.Text == "OK" && c.Parent is BRAVOZAMessageBox);

        Panel.Touch(Control<BRAVOZAHorizontalToolbar>("LimitsToolbar"), 0);
        Panel.Release(Control<BRAVOZASmallButton>("LimitsSetButton"));

        Assert.Contains("The focus limit must lie above the lower limit.", box);
        // The setting is refused, so no focus-limit line is sent.
        Assert.False(_panel.Received("> 31027", 0));
        // The lower limit goes back to 2 mm.
        Panel.Device("set 31026 2000000");
    }

    [Fact]
    public void CoarseAndFineSetTheStepModeOfTheHandWheels()
    {
        Panel.Click(Control<BRAVOZASmallButton>("SpeedCoarseButton"));

        Assert.True(_panel.Received("> 30027 1"));
        // Coarse also leaves a "# decoder 0" line in the log.
        Assert.True(_panel.Received("# decoder 0"));

        Panel.Click(Control<BRAVOZASmallButton>("SpeedFineButton"));

        Assert.True(_panel.Received("> 30027 0"));
        // The two buttons act as a pair.
        Assert.True(Panel.Pump(() => Control<BRAVOZASmallButton>("SpeedFineButton").Checked && !Control<BRAVOZASmallButton>("SpeedCoarseButton").Checked));
    }
}
