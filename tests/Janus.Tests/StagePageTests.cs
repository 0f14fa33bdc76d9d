/*
 * Drives page 4 with the left stage. The constructor puts the page in left sync mode, clears
 * stored positions with the reset button and selects slot 1, so each test starts with empty slots.
 * MoveStage feeds positions as device input and waits for the X label. Storing, going to a
 * position and the function keys are then checked as command lines in the stand log, and
 * StoredPointPixels counts the green points the map paints. Tests leave the stage where later
 * tests expect it.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using JALTETOR.GUI.Janus.TabPage4;
using VelmeTro.WinCE.QVGACompactGUI;
using Xunit;

/// <summary>
/// Page 4 on the FSC stand in the left mode: the left stage 32 / 33 (100 x 80 mm in steps of
/// 0.1 um, at 50, 40 mm) with five stored positions, and the function keys 5 and 6 that bring it
/// to stored position 1 and 2.
/// </summary>
[Collection("Janus")]
public class StagePageTests
{
    private readonly JanusPanel _panel;
    private readonly LASSubControlClass _page;
    /// <summary>
    /// Set inside the constructor's wait once a visible stage control is found; every later lookup
    /// goes through it.
    /// </summary>
    private StageXYControl _stage;

    public StagePageTests(JanusPanel panel)
    {
        _panel = panel;
        _page = panel.Show(3);
        var toolbar = Panel.Control<BRAVOZAHorizontalToolbar>(_page, "SyncModeToolbar");
        // Touched only when another mode is selected.
        if (toolbar.SelectedButtonIndex != 0)
            Panel.Touch(toolbar, 0);
        Assert.True(Panel.Pump(() => (_stage = Panel.Find<StageXYControl>(_page, s => s.Visible)) != null && toolbar.SelectedButtonIndex == 0));
        // Reset empties the stored positions left by earlier tests.
        Panel.Click(Control<BRAVOZAMiniButton>("ResetLimitsButton"));
        Slot(1);
    }

    private T Control<T>(string name) where T : Control
    {
        return Panel.Control<T>(_stage, name);
    }

    /// <summary>Counts the stored-positions counter to the slot.</summary>
    private void Slot(int slot)
    {
        var counter = Control<BRAVOZACounterLargeButton>("StoredPositionControl");
        // Steps one at a time up or down until the counter shows the slot; a slot the counter
        // cannot show keeps the loop going.
        while (counter.DataValue != slot)
            Panel.Count(counter, counter.DataValue < slot);
    }

    /// <summary>Moves the stage as its hand wheels would, and waits until the page shows it.</summary>
    private void MoveStage(int x, int y)
    {
        Panel.Device("set 32022 " + x);
        Panel.Device("set 33022 " + y);
        // Steps of 0.1 µm: 300000 / 10000 gives "X: 30.00 mm".
        string text = "X: " + (x / 10000.0).ToString("0.00") + " mm";
        Assert.True(Panel.Pump(() => Control<Label>("XPositionLabel").Text == text));
    }

    /// <summary>The points of the map drawn in the colour of the stored positions.</summary>
    private int StoredPointPixels()
    {
        // Fully qualified because Panel here names the test helper.
        Control map = Control<System.Windows.Forms.Panel>("StagePanel");
        using (var bitmap = new Bitmap(map.Width, map.Height))
        {
            // OnPaint is protected, so it is called through reflection; Invoke on the base method
            // still runs the map's override, which paints into the bitmap.
            using (Graphics g = Graphics.FromImage(bitmap))
                typeof(Control).GetMethod("OnPaint", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(map, new object[] { new PaintEventArgs(g, map.ClientRectangle) });
            int count = 0;
            for (int x = 0; x < bitmap.Width; x++)
                for (int y = 0; y < bitmap.Height; y++)
                    if (bitmap.GetPixel(x, y).ToArgb() == Color.Green.ToArgb())
                        count++;
            return count;
        }
    }

    [Fact]
    public void StoredPositionIsReachedAgainWithGoTo()
    {
        // Stored at 30, 20 mm, then moved to 60, 50 mm, so going back needs a move.
        MoveStage(300000, 200000);
        Panel.Click(Control<BRAVOZAMiniButton>("StorePositionButton"));
        MoveStage(600000, 500000);

        Panel.Click(Control<BRAVOZAMiniButton>("GotoPositionButton"));

        Assert.True(_panel.Received("> 32022 300000"));
        Assert.True(_panel.Received("> 33022 200000"));
    }

    [Fact]
    public void ResetForgetsTheStoredPositions()
    {
        Panel.Click(Control<BRAVOZAMiniButton>("StorePositionButton"));
        MoveStage(700000, 500000);

        Panel.Click(Control<BRAVOZAMiniButton>("ResetLimitsButton"));
        Panel.Click(Control<BRAVOZAMiniButton>("GotoPositionButton"));

        // With no stored position, going to it sends no X move within 500 ms.
        Assert.False(_panel.Received("> 32022", 500));
        Assert.Equal(0, StoredPointPixels());
    }

    [Fact]
    public void FunctionKeyBringsTheStageToItsStoredPosition()
    {
        // Slot 2 gets the position while slot 1 stays empty from the reset.
        Slot(2);
        MoveStage(100000, 700000);
        Panel.Click(Control<BRAVOZAMiniButton>("StorePositionButton"));
        MoveStage(400000, 400000);

        Panel.Device("press 5");
        Panel.Device("press 6");

        // Key 6 leads to this line with 2 and the move to slot 2; key 5, on the empty slot 1, must
        // send no move to 0.
        Assert.True(_panel.Received("$ 12000 2"));
        Assert.True(_panel.Received("> 32022 100000"));
        Assert.True(_panel.Received("> 33022 700000"));
        Assert.False(_panel.Received("> 32022 0", 0));
    }

    [Fact]
    public void BothZDrivesAtTheirLowerLimitBringTheStageBackOnce()
    {
        // The program's own moves to the stored X, not the stand's input.
        Func<int> returns = () =>
        {
            string[] log = File.ReadAllLines(Panel.Log);
            // Counts over the whole log, skipping lines just after "# input", which are device
            // input and not the program's moves; no other test here uses 310000, so only this
            // test's moves are counted.
            return Enumerable.Range(1, log.Length - 1).Count(i => log[i].StartsWith("> 32022 310000") && !log[i - 1].StartsWith("# input"));
        };
        MoveStage(310000, 210000);
        Panel.Click(Control<BRAVOZAMiniButton>("StorePositionButton"));
        MoveStage(600000, 500000);
        Panel.Click(Control<BRAVOZAMiniButton>("GotoPositionButton"));
        Assert.True(Panel.Pump(() => returns() == 1));

        // Both Z drives (31, 41) come down to their lower limit, 2 mm.
        MoveStage(600000, 500000);
        Panel.Device("set 31022 2000000");
        Panel.Device("set 41022 2000000");
        // Both drives at the lower limit bring exactly one more move.
        Assert.True(Panel.Pump(() => returns() == 2));

        // The left one alone again: no move.
        MoveStage(600000, 500000);
        // Only the left drive leaves and comes back while the right stays at 2 mm, and no third
        // move may come within a second.
        Panel.Device("set 31022 3000000");
        Panel.Device("set 31022 2000000");
        Assert.False(Panel.Pump(() => returns() > 2, 1000));
        // Both Z drives go back to 12.5 mm.
        Panel.Device("set 31022 12500000");
        Panel.Device("set 41022 12500000");
    }

    [Fact]
    public void MapShowsThePositionAndOnlyTheStoredPoints()
    {
        Assert.Equal(0, StoredPointPixels());
        MoveStage(250000, 600000);
        // The Y label is checked once MoveStage has seen the X label change.
        Assert.Equal("Y: 20.00 mm", Control<Label>("YPositionLabel").Text);

        Panel.Click(Control<BRAVOZAMiniButton>("StorePositionButton"));

        Assert.True(StoredPointPixels() > 0);
        // Back to 50, 40 mm, where the stage started.
        MoveStage(500000, 400000);
    }
}
