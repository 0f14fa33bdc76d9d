/*
 * Exercises pages 1 to 3 of the GalriNia GUI and the RFID message of the main window through the
 * shared GalriNiaPanel fixture. Each test shows a page and uses Stand to make the device report a
 * state, waiting until the log holds that report. It then touches controls through Panel and uses
 * Sends to check that the expected command line reached the log once more than before. Panel.Pump
 * polls a condition until it holds or its time runs out, so GUI changes that follow a device
 * report are waited for rather than read at once. All tests share one GUI and one device, so most
 * of them end with Stand calls that put the method, objective, cube and other positions back to
 * their starting values.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using JALTETOR.GUI.GalriNia;
using JALTETOR.GUI.GalriNia.Controls;
using JALTETOR.GUI.GalriNia.TabPage1;
using static VelmeTro.Embedded.HardwareModel;
using VelmeTro.WinCE.QVGACompactGUI;
using Xunit;
using static GalriNiaPanel;

/// <summary>
/// Pages 1 to 3 of the GalriNia GUI on the compound stand (an inverted stand: TL/IL lamp with two
/// shutters, TL filters and diaphragms, IL turret with FIM, IFW, ExM and optic grid, coded
/// nosepiece with six objectives, side and bottom port, six memory positions), and the main
/// window's message for an IL turret without RFID. Each test brings the stand to what it needs.
/// </summary>
[Collection("GalriNia")]
public class Pages1To3Tests
{
    /// <summary>
    /// The shared fixture that holds the one main form for every test in the GalriNia collection.
    /// </summary>
    private readonly GalriNiaPanel _panel;

    public Pages1To3Tests(GalriNiaPanel panel)
    {
        _panel = panel;
    }

    [Fact]
    public void WindowHoldsGalriNiasSixPagesAndATabButtonShowsItsPage()
    {
        LASSubControlClass[] pages = Panel.Pages(_panel.Form);
        // Pages come back in tab order, so index 2 below is TabPage3Form.
        Assert.Equal(new[] { typeof(TabPage1Form), typeof(TabPage2Form), typeof(TabPage3Form), typeof(TabPage4Form), typeof(TabPage5Form), typeof(TabPage6Form) },
            pages.Select(p => p.GetType()).ToArray());

        _panel.Show(2);

        // A shown page must be both visible and activated, and the page left behind must be
        // neither.
        Assert.True(pages[2].Visible && pages[2].Activated);
        Assert.False(pages[0].Visible || pages[0].Activated);
    }

    [Fact]
    public void AxisButtonsSwitchTheAxisAndItsControls()
    {
        LASSubControlClass page = _panel.Show(0);
        // Method 0 is TL_BF, as the method-button test shows by finding TL_BF checked after the
        // same call.
        Stand("70029 0", "70028 0");

        // Sends counts the log line before the click, so a line left by an earlier test does not
        // count; the button is looked up again inside Pump and must be visible there.
        Assert.True(Sends(() => Panel.Click(VisibleControl<BRAVOZAMiniButton>(page, "ILButton")), "> 77025 1"));
        Assert.True(Panel.Pump(() => VisibleControl<BRAVOZAMiniButton>(page, "ILButton").Checked && Panel.Find<ILControl>(page, c => c.Visible) != null));

        // Switching back leaves TL as the axis for the tests that follow.
        Assert.True(Sends(() => Panel.Click(VisibleControl<BRAVOZAMiniButton>(page, "TLButton")), "> 77025 0"));
        Assert.True(Panel.Pump(() => VisibleControl<BRAVOZAMiniButton>(page, "TLButton").Checked && Panel.Find<TLControl>(page, c => c.Visible) != null));
    }

    [Fact]
    public void InfoShowsTheStandAndFollowsIt()
    {
        LASSubControlClass page = _panel.Show(0);
        Stand("70029 0", "70028 0");
        // The codes 78022, 76022 and 79022 are the ones the cube, objective and mag-changer
        // buttons send in later tests, and 70029 is the method.
        Stand("78022 1", "78023 1");
        Stand("76022 2", "76023 2");
        Stand("98022 1", "98023 1");
        Stand("79022 1", "79023 1");
        // The label is read only after page 0 has been left and shown again, once all five values
        // have been reported.
        _panel.Show(1);
        _panel.Show(0);
        BRAVOZALabel info = VisibleControl<BRAVOZALabel>(VisibleControl<InfoControl>(page), "labelInfo");
        // Exact text: the first two lines end in \n and the rest in \r\n, so changing either
        // separator fails the check.
        Assert.Equal("Contrast method: TL-BF\nFilter cube: A\nObjective: 10x / 0.3 Dry\r\nMag. changer: 1.0x\r\nCondenser: BF / Polarizer\r\n", info.Text);
        Assert.NotNull(VisibleControl<AFC_StatusControl>(page));

        Stand("70029 10", "70028 10");
        Stand("78022 3", "78023 3");
        Stand("76022 5", "76023 5");
        Stand("79022 3", "79023 3");
        // Played directly rather than through Stand; the Pump below waits on the label text
        // instead of a log line and passes the current text as the failure message.
        Panel.Device("$70045 1");
        Assert.True(Panel.Pump(() => info.Text == "Contrast method: Fluo - TIRF\nFilter cube: DFT\nObjective: 63x / 1.4 Imm\r\nMag. changer: 1.6x\r\nInfinity port: Rear\r\n"), info.Text);

        Stand("45022 1", "45023 1");
        // Changing only the 45022 value turns the last line from Rear to Side.
        Assert.True(Panel.Pump(() => info.Text.EndsWith("Infinity port: Side\r\n")), info.Text);
        // Each value is put back, so later tests start from method 0, objective 2, cube 1 and mag
        // changer 1.
        Stand("45022 0", "45023 0");
        Stand("79022 1", "79023 1");
        Stand("98022 0", "98023 0");
        Stand("76022 2", "76023 2");
        Stand("78022 1", "78023 1");
        Stand("70029 0", "70028 0");
    }

    [Fact]
    public void TLSideSwitchesFiltersShutterAndDiaphragms()
    {
        LASSubControlClass page = _panel.Show(0);
        // Makes TL the axis, so TLControl is the visible control found below.
        Stand("77025 0", "77026 0");
        TLControl tl = VisibleControl<TLControl>(page);
        TLFilterControl filters = VisibleControl<TLFilterControl>(tl);

        // The log line is checked first and the checkbox state after it, since the box checks only
        // once the GUI has handled the change.
        Assert.True(Sends(() => Panel.Click(VisibleControl<BRAVOZAMiniButton>(filters, "Filter1Checkbox")), "> 61022 2"));
        Assert.True(Panel.Pump(() => VisibleControl<BRAVOZAMiniButton>(filters, "Filter1Checkbox").Checked));
        Assert.True(Sends(() => Panel.Click(VisibleControl<BRAVOZAMiniButton>(filters, "ShutterCheckbox")), "> 77032 1 2"));
        Assert.True(Panel.Pump(() => VisibleControl<BRAVOZAMiniButton>(filters, "ShutterCheckbox").Checked));

        BRAVOZACounterLargeButton field = VisibleControl<BRAVOZACounterLargeButton>(VisibleControl<TLFieldDiaphragmControl>(tl));
        // The expected command is built from the current value: a field value of 12 expects ">
        // 83022 13" for an up press, and an aperture of 12 expects "> 84022 11" for a down press.
        int fieldValue = field.DataValue;
        Assert.True(Sends(() => Panel.Count(field, true), "> 83022 " + (fieldValue + 1)));
        Assert.True(Panel.Pump(() => field.DataValue == fieldValue + 1));
        BRAVOZACounterLargeButton aperture = VisibleControl<BRAVOZACounterLargeButton>(VisibleControl<TLApertureDiaphragmControl>(tl));
        int apertureValue = aperture.DataValue;
        Assert.True(Sends(() => Panel.Count(aperture, false), "> 84022 " + (apertureValue - 1)));
        Assert.True(Panel.Pump(() => aperture.DataValue == apertureValue - 1));

        // Unchecks the filter and the shutter again so the TL side is left as it was found.
        Panel.Click(VisibleControl<BRAVOZAMiniButton>(filters, "Filter1Checkbox"));
        Panel.Click(VisibleControl<BRAVOZAMiniButton>(filters, "ShutterCheckbox"));
        Assert.True(Panel.Pump(() => !VisibleControl<BRAVOZAMiniButton>(filters, "Filter1Checkbox").Checked && !VisibleControl<BRAVOZAMiniButton>(filters, "ShutterCheckbox").Checked));
    }

    [Fact]
    public void ILSideDrivesFimDiaphragmsMirrorAndShutter()
    {
        LASSubControlClass page = _panel.Show(0);
        // Fluorescence (method 10, per the method-button test), objective 2, IL aperture 9 and IL
        // field 5 (the codes the counters send below), then the IL axis.
        Stand("70029 10", "70028 10");
        Stand("76022 2", "76023 2");
        Stand("95022 9", "95023 9");
        Stand("94022 5", "94023 5");
        Stand("77025 1", "77026 1");
        ILControl il = VisibleControl<ILControl>(page);

        BRAVOZACounterLargeButton fim = VisibleControl<BRAVOZACounterLargeButton>(VisibleControl<FIMControl>(il));
        int fimValue = fim.DataValue;
        Assert.True(Sends(() => Panel.Count(fim, true), "> 78050 " + (fimValue + 1)));
        // The FIM counter shows a percentage overlay, not its position number; the overlay text is
        // the failure message.
        Assert.True(Panel.Pump(() => fim.DataValue == fimValue + 1 && fim.DisplayOverlayText == "30%"), fim.DisplayOverlayText);

        // In fluorescence, with an objective made for it, the aperture stops at 9 of 10, and the
        // last position of the field wheel is the dark-field stop.
        BRAVOZACounterLargeButton aperture = VisibleControl<BRAVOZACounterLargeButton>(VisibleControl<JALTETOR.GUI.GalriNia.TabPage1.ILApertureDiaphragmControl>(il));
        Assert.Equal(9, aperture.DataValue);
        // At the upper stop the up press must send nothing; the 1.5 s timeout keeps the test from
        // waiting the default 10 s for a line that never comes.
        Assert.False(Sends(() => Panel.Count(aperture, true), "> 95022 10", 1500));
        Assert.True(Sends(() => Panel.Count(aperture, false), "> 95022 8"));
        BRAVOZACounterLargeButton field = VisibleControl<BRAVOZACounterLargeButton>(VisibleControl<ILFieldDiaphragmControl>(il));
        // The field counter at position 5 shows "5", and like the aperture it can only go down
        // from here.
        Assert.Equal("5", field.DisplayOverlayText);
        Assert.False(Sends(() => Panel.Count(field, true), "> 94022 6", 1500));
        Assert.True(Sends(() => Panel.Count(field, false), "> 94022 4"));

        LASSubControlClass mirror = VisibleControl<LASSubControlClass>(il, "ILMirrorHouseControl");
        BRAVOZAHorizontalToolbar mirrors = VisibleControl<BRAVOZAHorizontalToolbar>(mirror, "MirrorHouseControl");
        // Touch picks a toolbar button by index; index 1 sends mirror position 2, one more than
        // the index.
        Assert.True(Sends(() => Panel.Touch(mirrors, 1), "> 55022 2"));
        Assert.True(Panel.Pump(() => mirrors.SelectedButtonIndex == 1));
        Assert.True(Sends(() => Panel.Click(VisibleControl<BRAVOZAMiniButton>(mirror, "ShutterCheckbox")), "> 77032 2 2"));
        Assert.True(Panel.Pump(() => VisibleControl<BRAVOZAMiniButton>(mirror, "ShutterCheckbox").Checked));

        // Closes the shutter and selects mirror index 0 again, then leaves TL axis and method 0
        // for later tests.
        Panel.Click(VisibleControl<BRAVOZAMiniButton>(mirror, "ShutterCheckbox"));
        Panel.Touch(mirrors, 0);
        Assert.True(Panel.Pump(() => mirrors.SelectedButtonIndex == 0 && !VisibleControl<BRAVOZAMiniButton>(mirror, "ShutterCheckbox").Checked));
        Stand("77025 0", "77026 0");
        Stand("70029 0", "70028 0");
    }

    [Fact]
    public void MemoryPositionsAreSetClearedAndGoneTo()
    {
        LASSubControlClass page = _panel.Show(0);
        // Method 3, objective 4 and cube 2 are what the memory slot stores on Set below.
        Stand("70029 3", "70028 3");
        Stand("76022 4", "76023 4");
        Stand("78022 2", "78023 2");
        // Button 1 of the page toolbar switches page 1 to its memory view.
        Panel.Touch(VisibleControl<BRAVOZAHorizontalToolbar>(page, "bravozaHorizontalToolbar1"), 1);
        TabPage1_UserControl2 memory = VisibleControl<TabPage1_UserControl2>(page);

        BRAVOZA2TextLinesButton three = VisibleControl<BRAVOZA2TextLinesButton>(memory, "MemoryFunctionButton3");
        Panel.Click(three);
        // Set sends the slot followed by the stored method, objective and cube: slot 3 with 3, 4
        // and 2 gives "70060 3 3 4 2", and the button then names method 3 (TL-DIC) and objective 4
        // (40x/0.75).
        Assert.True(Sends(() => Panel.Click(VisibleControl<BRAVOZASmallButton>(memory, "SetPositionButton")), "> 70060 3 3 4 2"));
        Assert.True(Panel.Pump(() => three.Text == "TL-DIC" && three.Text2 == "40x/0.75"), three.Text + " " + three.Text2);
        // Clear sends -1 for the method and 0 for the other two, and the button falls back to "-".
        Assert.True(Sends(() => Panel.Click(VisibleControl<BRAVOZASmallButton>(memory, "ClearPositionButton")), "> 70060 3 -1 0 0"));
        Assert.True(Panel.Pump(() => three.Text == "-"), three.Text);

        BRAVOZA2TextLinesButton one = VisibleControl<BRAVOZA2TextLinesButton>(memory, "MemoryFunctionButton1");
        Panel.Click(one);
        // Selecting slot 1 only shows what it holds in labelInfo; the checked text has no trailing
        // newline, unlike the info label on page 1.
        Assert.Equal("Contrast method: Fluo\nFilter cube: I3\nObjective: 20x/0.5", VisibleControl<BRAVOZALabel>(memory, "labelInfo").Text);
        // Goto sends 70062 with the slot number alone.
        Assert.True(Sends(() => Panel.Click(VisibleControl<BRAVOZASmallButton>(memory, "GotoPositionButton")), "> 70062 1"));

        // Index 0 brings page 1 back from its memory view.
        Panel.Touch(VisibleControl<BRAVOZAHorizontalToolbar>(page, "bravozaHorizontalToolbar1"), 0);
        Stand("76022 2", "76023 2");
        Stand("78022 1", "78023 1");
        Stand("70029 0", "70028 0");
    }

    /// <summary>The button page 2 made for a method.</summary>
    private static BRAVOZASmallButton MethodButton(Control page, Method method)
    {
        // Single fails when no visible button, or more than one, carries the method; the is check
        // keeps buttons with another Tag type out before the cast.
        return page.Controls.OfType<BRAVOZASmallButton>().Single(b => b.Visible && b.Tag is Method && (Method)b.Tag == method);
    }

    [Fact]
    public void MethodButtonsStandInTheirColumnsAndSetTheMethod()
    {
        LASSubControlClass page = _panel.Show(1);
        Stand("70029 0", "70028 0");
        // The methods are compared after sorting by enum value, so the check does not depend on
        // the order of the controls.
        var buttons = page.Controls.OfType<BRAVOZASmallButton>().Where(b => b.Visible && b.Tag is Method).ToList();
        Assert.Equal(new[] { Method.TL_BF, Method.TL_PH, Method.TL_DF, Method.TL_DIC, Method.TL_POL, Method.IL_DIC, Method.Fluo, Method.FLUO_PH },
            buttons.Select(b => (Method)b.Tag).OrderBy(m => m).ToArray());
        // All TL methods from TL_BF to TL_POL share one Left value, and the eight buttons fall
        // into three distinct Left values, the three columns.
        Assert.Single(buttons.Where(b => (Method)b.Tag >= Method.TL_BF && (Method)b.Tag <= Method.TL_POL).Select(b => b.Left).Distinct());
        Assert.Equal(3, buttons.Select(b => b.Left).Distinct().Count());
        Assert.Equal("PH", MethodButton(page, Method.TL_PH).Text);
        Assert.True(MethodButton(page, Method.TL_BF).Checked);

        // TL_PH sends method 1, and only one method button stays checked.
        Assert.True(Sends(() => Panel.Click(MethodButton(page, Method.TL_PH)), "> 70029 1"));
        Assert.True(Panel.Pump(() => MethodButton(page, Method.TL_PH).Checked && !MethodButton(page, Method.TL_BF).Checked));

        // A method the stand switches to by itself checks its button.
        Stand("70029 10", "70028 10");
        Assert.True(Panel.Pump(() => MethodButton(page, Method.Fluo).Checked && !MethodButton(page, Method.TL_PH).Checked));
        Stand("70029 0", "70028 0");
    }

    [Fact]
    public void CubeButtonsMoveTheTurretOrAimItForFluorescence()
    {
        LASSubControlClass page = _panel.Show(1);
        Stand("78022 1", "78023 1");
        Stand("70029 0", "70028 0");
        FluoSubControl1 cubes = VisibleControl<FluoSubControl1>(page);
        // The five cube buttons are named bravozaTinyButton1 to 5 and show the cubes in turret
        // order.
        Assert.Equal(new[] { "A", "I3", "DFT", "N2.1", "TIRF" }, Enumerable.Range(1, 5).Select(i => VisibleControl<BRAVOZATinyButton>(cubes, "bravozaTinyButton" + i).Text).ToArray());

        // Outside fluorescence a cube is aimed at and the method switched to fluorescence.
        int aimed = Count("> 78026 2");
        Assert.True(Sends(() => Panel.Click(VisibleControl<BRAVOZATinyButton>(cubes, "bravozaTinyButton2")), "> 70029 10"));
        // Checked without waiting, so the aim line must already be in the log by the time the
        // method line is.
        Assert.Equal(aimed + 1, Count("> 78026 2"));
        Assert.True(Panel.Pump(() => MethodButton(page, Method.Fluo).Checked && VisibleControl<BRAVOZATinyButton>(cubes, "bravozaTinyButton2").Checked));

        // In fluorescence the turret moves.
        Assert.True(Sends(() => Panel.Click(VisibleControl<BRAVOZATinyButton>(cubes, "bravozaTinyButton4")), "> 78022 4"));
        Assert.True(Panel.Pump(() => VisibleControl<BRAVOZATinyButton>(cubes, "bravozaTinyButton4").Checked && !VisibleControl<BRAVOZATinyButton>(cubes, "bravozaTinyButton2").Checked));

        Stand("78022 1", "78023 1");
        Stand("70029 0", "70028 0");
    }

    [Fact]
    public void ShutterTilesFollowTheAxis()
    {
        LASSubControlClass page = _panel.Show(1);
        // The checks below reuse these same two references after the axis and method change.
        Control tl = page.Controls["tlFilterControl1"];
        Control il = page.Controls["ilMirrorControl1"];
        Stand("70029 0", "70028 0");
        Stand("77025 0", "77026 0");
        // Page 1 is left and shown again so the tiles are checked after a fresh show with TL axis
        // and method 0.
        _panel.Show(0);
        _panel.Show(1);
        Assert.True(tl.Visible && !il.Visible);

        Stand("77025 1", "77026 1");
        Stand("70029 10", "70028 10");
        Assert.True(Panel.Pump(() => il.Visible && !tl.Visible));
        Assert.True(Sends(() => Panel.Click(VisibleControl<BRAVOZAOptionIconButton>(il, "ShutterOptionButton")), "> 77032 2 2"));
        Assert.True(Panel.Pump(() => VisibleControl<BRAVOZAOptionIconButton>(il, "ShutterOptionButton").Checked));
        Panel.Click(VisibleControl<BRAVOZAOptionIconButton>(il, "ShutterOptionButton"));

        // Method 11 shows both tiles at once.
        Stand("70029 11", "70028 11");
        Assert.True(Panel.Pump(() => il.Visible && tl.Visible));

        Stand("77025 0", "77026 0");
        Stand("70029 0", "70028 0");
    }

    [Fact]
    public void DicPanelAdjustsThePrismAndChoosesTheShearing()
    {
        LASSubControlClass page = _panel.Show(1);
        // Objective 3 is set before DIC is chosen, so the prism toolbar offers the pairs of that
        // objective.
        Stand("76022 3", "76023 3");
        Stand("85022 2", "85023 2");
        Stand("82022 6", "82023 6");
        Stand("85050 0", "85051 0");

        Assert.True(Sends(() => Panel.Click(MethodButton(page, Method.TL_DIC)), "> 70029 3"));
        DicFineAdjustmentControl dic = VisibleControl<DicFineAdjustmentControl>(page);
        BRAVOZACounterLargeButton bias = VisibleControl<BRAVOZACounterLargeButton>(dic, "DicFineAdjustmentUpDown");
        // Only the prefix "> 85050 " is matched because the value sent is not fixed here; the
        // bias, set to 0 above, must then be above 0.
        Assert.True(Sends(() => Panel.Count(bias, true), "> 85050 "));
        Assert.True(Panel.Pump(() => bias.DataValue > 0));

        // Objective 3 has two TL pairs: prism A with condenser K2, prism B with K3.
        BRAVOZAHorizontalToolbar prisms = VisibleControl<BRAVOZAHorizontalToolbar>(dic, "PrismToolbar");
        Assert.Equal(2, prisms.NoOfButtons);
        Assert.Equal(0, prisms.SelectedButtonIndex);
        // Touching the second pair sends two lines; Sends waits on the condenser line "82022 7"
        // and the prism line "85022 3" is counted right after it.
        int prism = Count("> 85022 3");
        Assert.True(Sends(() => Panel.Touch(prisms, 1), "> 82022 7"));
        Assert.Equal(prism + 1, Count("> 85022 3"));
        Assert.True(Panel.Pump(() => prisms.SelectedButtonIndex == 1));

        // In IL DIC the IL pairs count.
        Assert.True(Sends(() => Panel.Click(MethodButton(page, Method.IL_DIC)), "> 70029 8"));
        // With IL DIC the same index 1 sends prism 4 instead of 3.
        Assert.True(Sends(() => Panel.Touch(prisms, 1), "> 85022 4"));

        Stand("70029 0", "70028 0");
        Stand("85050 0", "85051 0");
        Stand("85022 1", "85023 1");
        Stand("82022 1", "82023 1");
        Stand("76022 2", "76023 2");
    }

    [Fact]
    public void ExtendedPanelSwitchesBetweenFimIfwExmAndSid()
    {
        LASSubControlClass page = _panel.Show(1);
        // Mode 0 first, so FIM is the selected mode when the extended panel appears.
        Stand("78056 0", "78057 0");
        Stand("76022 2", "76023 2");
        Stand("78022 3", "78023 3");
        Assert.True(Sends(() => Panel.Click(MethodButton(page, Method.Fluo)), "> 70029 10"));
        JALTETOR.GUI.GalriNia.ILApertureDiaphragmControl panel = VisibleControl<JALTETOR.GUI.GalriNia.ILApertureDiaphragmControl>(page);
        BRAVOZAHorizontalToolbar modes = VisibleControl<BRAVOZAHorizontalToolbar>(panel, "ModeToolbar");
        Assert.Equal(new[] { "FIM", "IFW", "ExM" }, Enumerable.Range(0, modes.NoOfButtons).Select(i => modes.Items[i].Text).ToArray());

        Assert.True(Sends(() => Panel.Touch(modes, 1), "> 78056 1"));
        BRAVOZAHorizontalToolbar colours = null;
        // The IFW toolbar shows only after the mode change, so it is looked up inside Pump and
        // kept through the assignment in the lambda.
        Assert.True(Panel.Pump(() => (colours = Panel.Find<BRAVOZAHorizontalToolbar>(panel, c => c.Name == "IFWToolbar" && c.Visible)) != null));
        // Only the prefix is matched; the colour value sent is not fixed here.
        Assert.True(Sends(() => Panel.Touch(colours, 1), "> 54022 "));

        Assert.True(Sends(() => Panel.Touch(modes, 2), "> 78056 2"));
        BRAVOZACounterLargeButton counter = null;
        Assert.True(Panel.Pump(() => (counter = Panel.Find<BRAVOZACounterLargeButton>(panel, c => c.Name == "CounterButton" && c.Visible)) != null));
        // The ExM counter is kept in counter and used again below, where it must send the 78070
        // line once SID is active.
        Assert.True(Sends(() => Panel.Count(counter, true), "> 78060 5"));

        // With the grid slider in, the optic grid (SID) takes the counter.
        Stand("78076 1", "78075 1");
        // The toolbar grows to four modes once the grid slider is reported in.
        Assert.True(Panel.Pump(() => modes.NoOfButtons == 4 && modes.Items[3].Text == "SID"));
        // Four modes take the toolbar's scroll arrows (the first and the last place); the right
        // one brings SID, the last mode, into view.
        int places = Panel.ButtonPlaces(modes).Length;
        // The loop assumes each touch on the right arrow moves the view by one mode: with 4 places
        // two modes show, two touches move the view from FIM and IFW to ExM and SID, and place 2
        // is then SID.
        for (int shown = places - 2; shown < 4; shown++)
            Panel.Touch(modes, places - 1);
        // Selecting SID sends the same mode value 2 as ExM, yet the counter then sends 78070
        // instead of 78060.
        Assert.True(Sends(() => Panel.Touch(modes, places - 2), "> 78056 2"));
        Assert.True(Sends(() => Panel.Count(counter, true), "> 78070 "));

        // Scrolls back the same number of times, so place 1 holds FIM again and sends mode 0.
        for (int shown = places - 2; shown < 4; shown++)
            Panel.Touch(modes, 0);
        Assert.True(Sends(() => Panel.Touch(modes, 1), "> 78056 0"));
        Stand("78076 0", "78075 0");
        Stand("78022 1", "78023 1");
        Stand("70029 0", "70028 0");
    }

    [Fact]
    public void ObjectiveButtonsNameTheObjectiveAndChangeImmersionFirst()
    {
        LASSubControlClass page = _panel.Show(2);
        Stand("76040 0", "76041 0");
        Stand("76022 2", "76023 2");
        // Objectives 1 to 6 show their magnifications, and the seventh button exists but is
        // hidden; Find with [0] throws if it is missing.
        Assert.Equal(new[] { "5", "10", "20", "40", "63", "20" }, Enumerable.Range(1, 6).Select(i => VisibleControl<BRAVOZATinyButton>(page, "Objective" + i + "Button").Text).ToArray());
        Assert.False(page.Controls.Find("Objective7Button", true)[0].Visible);
        BRAVOZATinyButton forty = VisibleControl<BRAVOZATinyButton>(page, "Objective4Button");
        Assert.True(Sends(() => Panel.Click(forty), "> 76022 4"));
        Assert.True(Panel.Pump(() => forty.Checked));

        // The oil objective needs immersion: the first touch changes the mode and blinks, the
        // second brings the objective.
        BRAVOZATinyButton oil = VisibleControl<BRAVOZATinyButton>(page, "Objective5Button");
        // The first touch of the oil objective only sends the immersion change and sets the button
        // blinking; the objective itself is not sent yet.
        Assert.True(Sends(() => Panel.Click(oil), "> 76040 1"));
        Assert.True(oil.Blinking);
        Assert.True(Panel.Pump(() => VisibleControl<Label>(page, "label1").Text == "Imm / Dry: Immersion"), VisibleControl<Label>(page, "label1").Text);
        // The second touch sends objective 5 and stops the blinking.
        Assert.True(Sends(() => Panel.Click(oil), "> 76022 5"));
        Assert.True(Panel.Pump(() => oil.Checked && !oil.Blinking));
        // Objective 5 is the 63x one, and the total shows 63.00x.
        Assert.True(Panel.Pump(() => VisibleControl<Label>(page, "labelTMPortDisplayMag").Text == "63.00x"));

        Stand("76040 0", "76041 0");
        Stand("76022 2", "76023 2");
    }

    [Fact]
    public void TubeButtonsSwitchSideAndBottomPortAndTheRotateButtonGoesThroughThePorts()
    {
        LASSubControlClass page = _panel.Show(2);
        Stand("76022 2", "76023 2");
        Stand("59022 1", "59023 1");
        Stand("60022 1", "60023 1");
        BRAVOZAHorizontalToolbar tube = VisibleControl<BRAVOZAHorizontalToolbar>(page, "TubeToolbar");
        Label port = VisibleControl<Label>(page, "lblPort");
        // Six tube buttons, with index 2 for the left port and index 1 for the eyepiece position.
        Assert.Equal(6, tube.NoOfButtons);
        Assert.True(Panel.Pump(() => port.Text == "Tube: Eyepieces 100% / Top port 100%"), port.Text);

        Assert.True(Sends(() => Panel.Touch(tube, 2), "> 59022 2"));
        Assert.True(Panel.Pump(() => port.Text == "Tube: Left port 100%" && tube.SelectedButtonIndex == 2), port.Text);

        // The light of the eyepiece position goes down to the bottom port.
        int side = Count("> 59022 1");
        Assert.True(Sends(() => Panel.Touch(tube, 1), "> 60022 2"));
        Assert.Equal(side + 1, Count("> 59022 1"));
        Assert.True(Panel.Pump(() => port.Text == "Tube: Bottom port 100%" && tube.SelectedButtonIndex == 1), port.Text);

        Label text = VisibleControl<Label>(page, "labelTMPortDisplayText");
        Label magnification = VisibleControl<Label>(page, "labelTMPortDisplayMag");
        BRAVOZAMiniButton rotate = VisibleControl<BRAVOZAMiniButton>(page, "bravozaMiniButtonRotatePortInfo");
        Assert.Equal("Eyepieces", text.Text);
        var shown = new System.Collections.Generic.List<string>();
        // Each click moves the port info one step; five clicks show the other four ports and end
        // back at Eyepieces.
        for (int i = 0; i < 5; i++)
        {
            Panel.Click(rotate);
            shown.Add(text.Text + " " + magnification.Text);
        }
        Assert.Equal(new[] { "Bottom port 10.00x", "Left port 10.00x", "Right port 7.00x", "Top port 10.00x", "Eyepieces 10.00x" }, shown.ToArray());

        Stand("60022 1", "60023 1");
        Stand("59022 1", "59023 1");
    }

    [Fact]
    public void MagChangerButtonsChangeTheLensAndTheTotalMagnification()
    {
        LASSubControlClass page = _panel.Show(2);
        Stand("76022 2", "76023 2");
        Stand("79022 2", "79023 2");
        // Page 3 is left and shown again so the toolbar is read after a fresh show with mag
        // changer 2.
        _panel.Show(0);
        _panel.Show(2);
        BRAVOZAHorizontalToolbar lenses = VisibleControl<BRAVOZAHorizontalToolbar>(page, "MagChangerToolbar");
        Assert.Equal(new[] { "1.0", "1.25", "1.6" }, Enumerable.Range(0, lenses.NoOfButtons).Select(i => lenses.Items[i].Text).ToArray());
        // Value 2 is index 1, the 1.25 lens; with objective 2 (10x) the total is 10 × 1.25 =
        // 12.50x.
        Assert.Equal(1, lenses.SelectedButtonIndex);
        Assert.Equal("12.50x", VisibleControl<Label>(page, "labelTMPortDisplayMag").Text);

        Assert.True(Sends(() => Panel.Touch(lenses, 2), "> 79022 3"));
        // Index 2 sends value 3, the 1.6 lens, and the total becomes 10 × 1.6 = 16.00x.
        Assert.True(Panel.Pump(() => lenses.SelectedButtonIndex == 2 && VisibleControl<Label>(page, "labelTMPortDisplayMag").Text == "16.00x"));
        // A tap on the label (its Click) switches the toolbar to the port magnification changer
        // (52) and back.
        BRAVOZALabel label = VisibleControl<BRAVOZALabel>(page, "lblMagChanger");
        // Invokes the protected OnClick by reflection, which raises Click on the label without a
        // mouse event.
        Action tap = () => typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(label, new object[] { EventArgs.Empty });
        tap();
        Assert.Equal("Port mag. changer", label.Text);
        Assert.Equal(new[] { "0.35", "1", "4" }, Enumerable.Range(0, lenses.NoOfButtons).Select(i => lenses.Items[i].Text).ToArray());
        // The port changer's own position (value 2, index 1) is shown, not the index left by the
        // lens toolbar.
        Assert.Equal(1, lenses.SelectedButtonIndex);
        Assert.True(Sends(() => Panel.Touch(lenses, 2), "> 52022 3"));
        Assert.True(Panel.Pump(() => lenses.SelectedButtonIndex == 2));
        tap();
        Assert.Equal("Mag. changer", label.Text);
        // Back on the mag changer, index 2 still shows the 1.6 lens chosen before the switch.
        Assert.Equal(2, lenses.SelectedButtonIndex);
        Stand("52022 2", "52023 2");
        Stand("79022 1", "79023 1");
    }

    [Fact]
    public void TurretWithoutRfidShowsTheMessageUntilTheStandReportsAnotherConfiguration()
    {
        _panel.Show(0);
        // The flag stays set once the box has been seen, so the wait below still passes after the
        // box has closed again.
        bool shown = false;
        string message = null;
        // A timer polls the open forms every 100 ms, because the message box shows and closes
        // while the test waits in Pump.
        var watch = new Timer { Interval = 100 };
        watch.Tick += (sender, e) =>
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                BRAVOZAMessageBox box = Panel.Find<BRAVOZAMessageBox>(form, b => b.Visible);
                if (box != null && form.Visible)
                {
                    shown = true;
                    // The message label is a private field, so its text is read by reflection.
                    message = ((Label)typeof(BRAVOZAMessageBox).GetField("labelMessage", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(box)).Text;
                }
            }
        };
        watch.Start();

        // Reports the value 2, keeps it for 2000 ms, then reports 1.
        Panel.Device("$78040 2");
        Panel.Device("sleep 2000");
        Panel.Device("$78040 1");
        // Passes only when the box was seen, the 1 has been reported, and no visible form still
        // holds a visible message box.
        Assert.True(Panel.Pump(() => shown && Count("$ 78040 1") > 0 && !Application.OpenForms.Cast<Form>().Any(f => f.Visible && Panel.Find<BRAVOZAMessageBox>(f, b => b.Visible) != null)));
        watch.Dispose();
        Assert.Equal("IL turret without RFID. Insert the RFID turret.", message);
    }
}
