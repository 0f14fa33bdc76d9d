using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using JALTETOR.GUI.GalriNia;
using JALTETOR.GUI.GalriNia.Controls;
using JALTETOR.GUI.GalriNia.MainForm;
using JALTETOR.GUI.GalriNia.TabPage4;
using JALTETOR.GUI.GalriNia.TabPage5;
using VelmeTro.QVGACompactGUI;
using VelmeTro.WinCE.HelperClasses;
using VelmeTro.WinCE.QVGACompactGUI;
using Xunit;
using static GalriNiaPanel;

/// <summary>
/// Pages 4 to 6 of the GalriNia GUI on the compound stand (focus drive 71 with its limits, stage
/// 72/73, LED autofocus 48, the LMD axes 91/92, twelve function keys) and the function keys on the
/// stand. Each test brings the stand to what it needs.
/// </summary>
[Collection("GalriNia")]
public class Pages4To6Tests
{
    /// <summary>
    /// The one running program shared by every test in the "GalriNia" collection, so any state a
    /// test leaves behind is seen by the tests that run after it.
    /// </summary>
    private readonly GalriNiaPanel _panel;

    public Pages4To6Tests(GalriNiaPanel panel)
    {
        _panel = panel;
    }

    /// <summary>The stand sends an event ("$48039 2 1") and the program has had it.</summary>
    private static void Event(string evt)
    {
        // The expected log text is the event prefixed with "# evt: ", so the call returns only
        // once the program has logged receiving that event.
        PlayUntilLogged(evt, "# evt: " + evt);
    }

    /// <summary>Page 4 with the panel of the given toolbar button (0 focus, 1 stage, 2 autofocus).</summary>
    private LASSubControlClass Page4(int panel)
    {
        // Index 3 is page 4, since page indices count from zero.
        LASSubControlClass page = _panel.Show(3);
        // Touch clicks the middle of the toolbar button with this index, so the index picks the
        // panel by its position in the bar.
        Panel.Touch(Panel.Control<BRAVOZAHorizontalToolbar>(page, "StageToolbar"), panel);
        // The array maps the toolbar index to the type of the panel it shows (0 is the focus
        // panel, 1 the stage map, 2 the LED autofocus). Any other index throws here.
        Type type = new[] { typeof(TabPage4_SubControl1), typeof(StageXYControl), typeof(LED_AF) }[panel];
        LASSubControlClass shown = (LASSubControlClass)Panel.Find<Control>(page, c => c.GetType() == type);
        // The panel must be both visible and activated before any control is touched; otherwise a
        // touch could land before the page handles input.
        Assert.True(Panel.Pump(() => shown.Visible && shown.Activated));
        return shown;
    }

    #region page 4: focus drive

    /// <summary>
    /// The stand reports the focus position as 15000000, so the set button sends that value as the
    /// focus limit. The label then reads relative to that limit: 15000000 - 15000000 = "0 µm".
    /// </summary>
    [Fact]
    public void FocusLimitIsSetToTheCurrentPositionAndCleared()
    {
        LASSubControlClass z = Page4(0);
        Stand("71022 15000000", "71023 15000000");
        var limits = Panel.Control<BRAVOZAHorizontalToolbar>(z, "LimitsToolbar");
        var set = Panel.Control<BRAVOZASmallButton>(z, "LimitsSetButton");
        var position = Panel.Control<Label>(z, "label4");

        Panel.Touch(limits, 0);
        Assert.True(set.Enabled);
        Assert.True(Sends(() => Panel.Click(set), "> 71027 15000000"));
        Assert.True(Panel.Pump(() => position.Text == "0 µm"), position.Text);
        Assert.False(set.Enabled);

        // The second touch of the limits toolbar opens it again for the clear button. A limit of
        // -1 clears it, and the label falls back to the absolute position, 15000000 shown as
        // "15.000 mm".
        Panel.Touch(limits, 0);
        Assert.True(Sends(() => Panel.Click(Panel.Control<BRAVOZASmallButton>(z, "LimitsClearButton")), "> 71027 -1"));
        Assert.True(Panel.Pump(() => position.Text == "15.000 mm"), position.Text);
        Assert.False(Panel.Control<BRAVOZAMiniButton>(z, "bravozaLargeIconButtonUp").Enabled);

        // Puts a focus limit back at 23000000, because the tests that follow expect one and this
        // test has just cleared it.
        Stand("71027 23000000", "71029 23000000");
    }

    [Fact]
    public void LowerLimitAboveTheFocusLimitIsRefused()
    {
        LASSubControlClass z = Page4(0);
        Stand("71027 20000000", "71029 20000000");
        Stand("71022 21000000", "71023 21000000");
        // The timer is armed before the set button is clicked, because the refusal box is modal.
        // The box's texts are collected into the list before OK is pressed.
        var box = Panel.Answer(c => c.Text == "OK");

        Panel.Touch(Panel.Control<BRAVOZAHorizontalToolbar>(z, "LimitsToolbar"), 1);
        Panel.Click(Panel.Control<BRAVOZASmallButton>(z, "LimitsSetButton"));

        Assert.Contains("The lower limit could not be set.", box);
        // Zero matching log lines shows the refused lower limit of 21000000 was never sent to the
        // stand.
        Assert.Equal(0, Count("> 71026 21000000"));
        Stand("71027 23000000", "71029 23000000");
    }

    [Fact]
    public void UpAndDownMoveToTheLimitsWhileHeld()
    {
        LASSubControlClass z = Page4(0);
        // The lower limit is 2000000 and the focus limit is 23000000. Up drives to 23000000, so
        // the label reads 0 µm. Down drives to 2000000, so it reads 2000000 - 23000000 =
        // -21000000, shown as "-21.000 mm".
        Stand("71026 2000000", "71028 2000000");
        Stand("71027 23000000", "71029 23000000");
        var up = Panel.Control<BRAVOZAMiniButton>(z, "bravozaLargeIconButtonUp");
        var down = Panel.Control<BRAVOZAMiniButton>(z, "bravozaLargeIconButtonDown");
        Assert.True(up.Enabled && down.Enabled);

        Assert.True(Sends(() => Panel.Press(up), "> 71022 23000000"));
        // Releasing the held button sends the stop command without a value.
        Assert.True(Sends(() => Panel.Release(up), "> 71021"));
        Assert.True(Panel.Pump(() => Panel.Control<Label>(z, "label4").Text == "0 µm"));

        Assert.True(Sends(() => Panel.Press(down), "> 71022 2000000"));
        Assert.True(Sends(() => Panel.Release(down), "> 71021"));
        Assert.True(Panel.Pump(() => Panel.Control<Label>(z, "label4").Text == "-21.000 mm"));
    }

    [Fact]
    public void CoarseAndFineSetTheFocusHandWheelAndFollowTheStand()
    {
        LASSubControlClass z = Page4(0);
        var coarse = Panel.Control<BRAVOZASmallButton>(z, "SpeedCoarseButton");
        var fine = Panel.Control<BRAVOZASmallButton>(z, "SpeedFineButton");

        Assert.True(Sends(() => Panel.Click(coarse), "> 71050 1"));
        Assert.True(coarse.Checked && !fine.Checked);

        // The stand reporting fine mode by itself must flip the buttons, which shows the page
        // follows the stand and not only its own clicks.
        Stand("71050 0", "71051 0");
        Assert.True(Panel.Pump(() => fine.Checked && !coarse.Checked));
    }

    [Fact]
    public void DipDipsTheObjective()
    {
        // The page shows Dip on EP stands only; on this stand the button is there but hidden.
        LASSubControlClass z = Page4(0);

        Assert.True(Sends(() => Panel.Click(Panel.Control<BRAVOZASmallButton>(z, "bravozaSmallButtonDIP")), "> 76045"));
    }

    [Fact]
    public void LmdInspectionModePutsTheHandWheelsOnTheLmdAxesAndBack()
    {
        Page4(0);
        // This is the number of decoder setup lines already logged, so the next wait counts only
        // the ones that event 71047 adds.
        int configured = Count("# decoder 0: move");

        Event("$71047 1");
        Assert.True(Panel.Pump(() => Count("# decoder 0: move") > configured));
        // With inspection mode on, a turn of hand wheel 0 moves LMD axis 91 rather than the stage.
        Assert.True(Sends(() => Panel.Device("turn 0 1"), "> 91025 100"));

        Event("$71047 0");
        // Only the command of stage axis 72 is named here, not the value. It shows that ending
        // inspection mode gives wheel 0 back to the stage.
        Assert.True(Sends(() => Panel.Device("turn 0 1"), "> 72025 "));
    }

    [Fact]
    public void AnObjectiveChangeSetsTheFocusHandWheelForTheObjective()
    {
        Page4(0);

        // objective 4 has the Z step index 1 (speed 750 x 8), objective 2 the index 3 (4200 x 8)
        Stand("76022 4", "76023 4");
        // 750 x 8 = 6000 for objective 4 and 4200 x 8 = 33600 for objective 2. The trailing 50 is
        // the same for both.
        Assert.True(Sends(() => Panel.Device("turn 2 1"), "> 71025 6000 50"));
        Stand("76022 2", "76023 2");
        Assert.True(Sends(() => Panel.Device("turn 2 1"), "> 71025 33600 50"));
    }

    [Fact]
    public void ZTileOfPageOneShowsTheHeightOverTheFocusLimitInMicrons()
    {
        // The focus limit is set before page one is shown, so the tile reads relative to it from
        // the start.
        Stand("71027 23000000", "71029 23000000");
        LASSubControlClass page = _panel.Show(0);
        Label value = Panel.Control<Label>(Panel.Find<Z_Value_StatusControl>(page), "labelValue");

        Stand("71022 23250000", "71023 23250000");

        // 23250000 - 23000000 = 250000 stand units, which the tile shows as "250 µm". The label
        // text is passed as the failure message.
        Assert.True(Panel.Pump(() => value.Text == "250 µm"), value.Text);
    }

    #endregion

    #region page 4: stage

    [Fact]
    public void TapOnTheStageMapLeavesTheStageWhereItIs()
    {
        LASSubControlClass stage = Page4(1);
        // This is the number of stage X commands before the tap, so only new ones count.
        int moves = Count("> 72022");

        Panel.Press(Panel.Control<Control>(stage, "StagePanel"), 50, 50);

        // This negative check waits the full 1000 ms timeout. It passes only if no new X move
        // appears in that time.
        Assert.False(Panel.Pump(() => Count("> 72022") > moves, 1000));
    }

    [Fact]
    public void StageCoarseAndFineSetTheStepModeTheStageConfirms()
    {
        LASSubControlClass stage = Page4(1);
        var coarse = Panel.Control<BRAVOZASmallButton>(stage, "SpeedCoarseButton");
        var fine = Panel.Control<BRAVOZASmallButton>(stage, "SpeedFineButton");

        Assert.True(Sends(() => Panel.Click(coarse), "> 72050 1"));
        Assert.True(Panel.Pump(() => coarse.Checked && !fine.Checked));

        Assert.True(Sends(() => Panel.Click(fine), "> 72050 0"));
        Assert.True(Panel.Pump(() => fine.Checked && !coarse.Checked));
    }

    [Fact]
    public void StoredPositionsAreGoneToTheLastAfterLoweringTheFocusAndDeleted()
    {
        LASSubControlClass stage = Page4(1);
        // The lower focus limit of 2000000 is where the focus is driven before a stored position
        // is approached (see the log order checked below).
        Stand("71026 2000000", "71028 2000000");
        var slot = Panel.Control<BRAVOZACounterLargeButton>(stage, "StoredPositionControl");
        var store = Panel.Control<Control>(stage, "StorePositionButton");
        var go = Panel.Control<Control>(stage, "GotoPositionButton");
        // The slot counter starts at 1, so the first store fills slot 1 with X 100000 and Y
        // 200000.
        Assert.Equal(1, slot.DataValue);

        Stand("72022 100000", "72023 100000");
        Stand("73022 200000", "73023 200000");
        Panel.Click(store);
        while (slot.DataValue < 6)
            Panel.Count(slot, true);
        // Slot 6 carries the overlay "L". The store that follows puts X 300000 there; Y is still
        // 200000.
        Assert.Equal("L", slot.DisplayOverlayText);
        Stand("72022 300000", "72023 300000");
        Panel.Click(store);

        Stand("72022 900000", "72023 900000");
        // The focus is raised to 12000000, so going to the position has to lower it first.
        Stand("71022 12000000", "71023 12000000");
        Assert.True(Sends(() => Panel.Click(go), "> 72022 300000"));
        // The whole log is read once and compared by last occurrence: the lowering to 2000000 must
        // come after the raise to 12000000 and before the X move. If the lowering is missing,
        // LastIndexOf gives -1 and the second check fails.
        string[] log = File.ReadAllLines(Panel.Log);
        Assert.True(Array.LastIndexOf(log, "> 71022 2000000") < Array.LastIndexOf(log, "> 72022 300000"));
        Assert.True(Array.LastIndexOf(log, "> 71022 2000000") > Array.LastIndexOf(log, "> 71022 12000000"));

        while (slot.DataValue > 1)
            Panel.Count(slot, false);
        // Counting back down to slot 1 and going there sends its Y of 200000.
        Assert.True(Sends(() => Panel.Click(go), "> 73022 200000"));

        Panel.Click(Panel.Control<Control>(stage, "DeletePositionsButton"));
        int moves = Count("> 72022");
        Panel.Click(go);
        // After the positions are deleted, going sends no X move within one second.
        Assert.False(Panel.Pump(() => Count("> 72022") > moves, 1000));
    }

    #endregion

    #region page 4: LED autofocus

    [Fact]
    public void AutofocusOnOffAndHoldFollowTheStand()
    {
        // Objective 2 is selected before the page opens, so the autofocus panel starts with that
        // objective.
        Stand("76022 2", "76023 2");
        LASSubControlClass af = Page4(2);
        var onOff = Panel.Control<BRAVOZASmallButton>(af, "ButtonActivate");
        var hold = Panel.Control<BRAVOZASmallButton>(af, "ButtonHold");
        Event("$48039 2 1");
        // The button is switched off first only if an earlier state left it on, so the checks
        // below always start from off.
        if (onOff.Checked)
            Assert.True(Sends(() => Panel.Click(onOff), "> 48031 2"));
        Assert.True(Panel.Pump(() => !onOff.Checked && !hold.Enabled));

        Assert.True(Sends(() => Panel.Click(onOff), "> 48031 2"));
        Assert.True(Panel.Pump(() => onOff.Checked && hold.Enabled));

        // Clicking hold sends 48042 0, but the button turns checked only once the stand confirms
        // 48020 1. A second click releases hold with 48020 0.
        Assert.True(Sends(() => Panel.Click(hold), "> 48042 0"));
        Stand("48020 1", "48021 1");
        Assert.True(Panel.Pump(() => hold.Checked));
        Assert.True(Sends(() => Panel.Click(hold), "> 48020 0"));
        Assert.True(Panel.Pump(() => !hold.Checked));

        Assert.True(Sends(() => Panel.Click(onOff), "> 48031 2"));
        Assert.True(Panel.Pump(() => !onOff.Checked && !hold.Enabled));
    }

    [Fact]
    public void AutofocusShowsStatusOffsetAndZoneFromTheStand()
    {
        Stand("76022 3", "76023 3");
        LASSubControlClass af = Page4(2);
        BRAVOZALabel info = Panel.Control<BRAVOZALabel>(af, "LabelInfo");
        var zone = Panel.Control<LMSCLEDAFZoneDisplay>(af, "ZoneDisplay");
        var offset = Panel.Control<LMSFocusDisplay>(af, "OffsetDisplay");

        Event("$48039 2 2");
        // Each status line of the info text is checked against the status the stand sent in event
        // 48039; the zone count and offset range come from objective 3.
        Assert.True(Panel.Pump(() => info.Text.Contains("Activated\n   Inside range\n   Set\n   Running")), info.Text);
        Assert.StartsWith("Objective: 20x/0.5\r\nAutofocus possible: Yes", info.Text);
        Assert.Equal(2, zone.MaxZone);
        Assert.Equal(200, offset.ZMin);
        Assert.Equal(8000, offset.ZMax);

        Event("$48023 24000");
        // An offset event of 24000 puts the zone display in zone 2 and shows it.
        Assert.True(Panel.Pump(() => zone.Visible && zone.CurrentZone == 2));

        Event("$48039 1 0");
        Assert.True(Panel.Pump(() => info.Text.Contains("Activated\n   Outside range\n   Not set\n   Not running") && !zone.Visible), info.Text);
        // Resets the autofocus status, the offset and the objective to objective 2, so later tests
        // find the stand as before.
        Event("$48039 0 0");
        Event("$48023 15000");
        Stand("76022 2", "76023 2");
    }

    #endregion

    #region page 5: function keys

    /// <summary>
    /// Readies a finger for the set-F-key dialog the next touch opens: it goes to the top of the
    /// list, takes the first row and touches the button of the given text. Returns the description
    /// the dialog showed for the row.
    /// </summary>
    private static System.Collections.Generic.List<string> Choose(string button)
    {
        // The list is empty when returned and is filled only when the timer finds the dialog, so
        // callers read it after the touch that ran the dialog has returned.
        var texts = new System.Collections.Generic.List<string>();
        // This is the Windows Forms timer, so its ticks run on the UI thread, including inside the
        // modal loop of the dialog.
        var timer = new Timer { Interval = 100 };
        timer.Tick += (sender, e) =>
        {
            TabPage5_SetFKeyDialog dialog = Application.OpenForms.OfType<TabPage5_SetFKeyDialog>().FirstOrDefault(f => f.Visible);
            if (dialog == null)
                return;
            // The timer is disposed at the first tick that finds a visible dialog, so the dialog
            // is answered once.
            timer.Dispose();
            Panel.Click(Panel.Control<Control>(dialog, "bravozaMiniButtonUp"));
            // The header height comes from a private static field of the list box. Clicking 10
            // pixels below it hits the first row after the list is scrolled to the top.
            int top = (int)typeof(BRAVOZAListbox).GetField("_iHeaderLineOffset", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            Panel.Click(Panel.Control<Control>(dialog, "bravozaListbox1"), 10, top + 10);
            // The description is read after the row is selected and before the button closes the
            // dialog.
            texts.Add(Panel.Control<BRAVOZALabel>(dialog, "labelDescription").Text);
            Panel.Click(Panel.Find<BRAVOZASmallButton>(dialog, c => c.Text == button));
        };
        timer.Start();
        return texts;
    }

    [Fact]
    public void FunctionKeyPageShowsTheKeysAndSetsOneFromTheDatabase()
    {
        LASSubControlClass page = _panel.Show(4);
        var keys = VisibleControl<BRAVOZAHorizontalToolbar>(page, "bravozaHorizontalToolbarFKeys");
        var function = VisibleControl<BRAVOZALabel>(page, "labelFKFunctionValue");
        var description = VisibleControl<BRAVOZALabel>(page, "labelFKDescValue");

        // Key index 3 of the front keys is preset to TL in the database copied at start.
        Panel.Touch(keys, 3);
        Assert.Equal("TL", function.Text);
        Assert.Equal("Switch to transmitted light", description.Text);

        Panel.Click(VisibleControl<BRAVOZAMiniButton>(page, "bravozaMiniButtonToggle"));
        Assert.Equal("Side keys", VisibleControl<Control>(page, "labelFKType").Text);
        Panel.Touch(keys, 3);
        // The toggle switches the page to the side keys, where the same index has no function yet.
        Assert.Equal("", function.Text);

        var shown = Choose("Set");
        // Choose is armed before the set button opens the modal dialog. The wait ends when the
        // program logs that the button configuration was flushed.
        Assert.True(Sends(() => Panel.Click(VisibleControl<Control>(page, "bravozaMiniButtonSet")), "# button configuration flushed"));
        Assert.Equal(new[] { "Autofocus hold on" }, shown);
        Assert.Equal("AFC", function.Text);
        Assert.Equal("Autofocus hold on", description.Text);
        // The setting lands on entry 10 of the microscope's key list, with external key "9".
        var key = Global.theHAL.Microscope.FKeys.Keys[10].Config;
        Assert.Equal(new[] { "AFC", "48020 1", "", "9" }, new[] { key.Name, key.PressedCommand, key.ReleasedCommand, key.ExternalKey });
        // Pressing key 10 on the stand now runs the stored command 48020 1.
        Assert.True(Sends(() => Panel.Device("press 10"), "> 48020 1"));

        Choose("Clear");
        Assert.True(Sends(() => Panel.Click(VisibleControl<Control>(page, "bravozaMiniButtonSet")), "# button configuration flushed"));
        Assert.Equal(new[] { "", "" }, new[] { key.Name, key.PressedCommand });
        // Turns off the autofocus hold that pressing key 10 switched on.
        Stand("48020 0", "48021 0");
    }

    [Fact]
    public void FKeyDatabaseOffersTheFunctionsOfTheUnitsOfTheStand()
    {
        string[][] rows = Global.theDBManager.ArrayFKeys;

        // The checks use fixed column indices of the database rows; column 1 holds the function
        // name.
        Assert.Equal(12, rows.Length);
        Assert.Equal("AFC", rows[0][1]);
        Assert.Contains(rows, r => r[1] == "Lower Z" && r[5] == "71035");
    }

    #endregion

    #region function keys on the stand

    [Fact]
    public void AKeyOnTheStandRunsItsCommandAndTheInfoKeyShowsTheKeys()
    {
        _panel.Show(0);
        FKeyInfoForm2 info = Panel.Find<FKeyInfoForm2>(_panel.Form);

        // Key 1 runs its stored command as soon as the stand reports the press.
        Assert.True(Sends(() => Panel.Device("press 1"), "> 77029 10"));
        Panel.Device("press 2");

        BRAVOZALabel keys = Panel.Control<BRAVOZALabel>(info, "labelInfo");
        Assert.False(info.Visible);
        Panel.Device("press 0");
        // Key 0 opens the info form, which lists each key with its function in key order.
        Assert.True(Panel.Pump(() => info.Visible && keys.Text.StartsWith(" 1  -  Lamp +\n 2  -  Lamp -\n 3  -  TL\n")), keys.Text);

        Panel.Click(Panel.Control<Control>(info, "bravozaMiniButton1"));
        Assert.False(info.Visible);
    }

    #endregion

    #region page 6: settings

    [Fact]
    public void LanguageFlagSwitchesTheCultureAndTheTexts()
    {
        LASSubControlClass page = _panel.Show(5);
        var flags = VisibleControl<BRAVOZAHorizontalToolbar>(page, "LanguageToolbar");
        var language = VisibleControl<Label>(page, "labelLanguage");
        var save = VisibleControl<BRAVOZAMediumButton>(page, "SaveButton");

        // Flag 1 switches to German; the culture, the language label, the button texts and the
        // user's saved favorite all change at once.
        Panel.Touch(flags, 1);
        Assert.Equal("de", ResourceManager.Instance.Culture.Name);
        Assert.Equal("German", language.Text);
        Assert.Equal("Speichern", save.Text);
        Assert.Equal("de", Global.theUserManager.CurrentUser.FavoriteLanguage);

        // Switching back to flag 0 leaves the program in English for later tests.
        Panel.Touch(flags, 0);
        Assert.Equal("en", ResourceManager.Instance.Culture.Name);
        Assert.Equal("Save", save.Text);
    }

    [Fact]
    public void SettingsAreSavedToXmlAndRestored()
    {
        string disk = @"\Hard Disk";
        // The folder is removed at the end only if this test created it, so an existing folder is
        // kept.
        bool diskExisted = Directory.Exists(disk);
        Directory.CreateDirectory(disk);
        try
        {
            LASSubControlClass page = _panel.Show(5);
            var save = VisibleControl<BRAVOZAMediumButton>(page, "SaveButton");
            Assert.True(Panel.Pump(() => save.Enabled));

            Assert.True(Sends(() => Panel.Click(save), "> 70040 6"));
            // Single fails if the save wrote no file or more than one file of this name.
            string file = Directory.GetFiles(disk, "JALTETORUserSettings-SIM-DMI-COMPOUND (SN 30004711).xml").Single();
            Assert.Contains("<CustomerSettings>[SIM-DMI-COMPOUND simulated stand@!]</CustomerSettings>", File.ReadAllText(file));
            Assert.True(Count("> 70040 5") > 0 && Count("> 70040 1") > 0);

            var restore = VisibleControl<BRAVOZAMediumButton>(page, "RestoreButton");
            Assert.True(Panel.Pump(() => restore.Enabled));
            // Restoring is given 15000 ms, more than the 10000 ms default.
            Assert.True(Sends(() => Panel.Click(restore), "> 70041 0 1", 15000));
            Assert.True(Count("> 70038 0 64 [SIM-DMI-COMPOUND simulated stand@!]") >= 2 && Count("> 70040 2") > 0);
            // The file is deleted only after all checks have passed.
            File.Delete(file);
        }
        finally
        {
            if (!diskExisted)
                Directory.Delete(disk, true);
        }
    }

    [Fact]
    public void DisplayOffDarkensTheScreenUntilItIsTouched()
    {
        LASSubControlClass page = _panel.Show(5);
        var off = VisibleControl<BRAVOZAMediumButton>(page, "DisplayOffButton");

        // This is the number of backlight-on entries before the test; the later wait looks for one
        // more.
        int on = Count("ExtEscape backlight on", Panel.CoreLog);

        Assert.True(Sends(() => Panel.Click(off), "# backlight off"));
        Assert.True(Panel.CoreReceived("ExtEscape backlight off"));
        TabPage6_FullScreenForm dark = Application.OpenForms.OfType<TabPage6_FullScreenForm>().Single(f => f.Visible);

        // A press on the dark full-screen form turns the backlight back on and hides the form.
        Panel.Press(dark);

        Assert.True(Panel.Pump(() => Count("ExtEscape backlight on", Panel.CoreLog) > on));
        Assert.False(dark.Visible);
    }

    [Fact]
    public void BrightnessIsSetAndSaved()
    {
        LASSubControlClass page = _panel.Show(5);
        var brightness = VisibleControl<BRAVOZACounterLargeButton>(page, "BrightnessUpDown");
        // At the maximum, the counter is stepped down first so that one step up is still possible.
        if (brightness.DataValue == brightness.DataMax)
            Panel.Count(brightness, false);
        int before = brightness.DataValue;

        Panel.Count(brightness, true);

        Assert.Equal(before + 1, brightness.DataValue);
        Assert.Equal(before + 1, Global.theHAL.Display.Brightness);
        // The new value must appear in the counter, in the display model and in AppSettings.xml.
        Assert.Contains("<DisplayBrightnes>" + (before + 1) + "</DisplayBrightnes>", File.ReadAllText(Global.sPath_Root + @"\AppSettings.xml"));
    }

    [Fact]
    public void CalibrateRunsTheTouchCalibrationOfTheCore()
    {
        LASSubControlClass page = _panel.Show(5);
        var calibrate = VisibleControl<BRAVOZAMiniButton>(page, "CalibrateButton");
        // The confirmation is answered by its OK before the click opens it; only an OK on a
        // confirmation box matches.
        Panel.Answer(c => c.Text == "OK" && c.FindForm() is BRAVOZAConfirmationBox);

        Panel.Click(calibrate);

        Assert.True(Panel.CoreReceived("TouchCalibrate"));
        Assert.False(calibrate.Checked);
    }

    [Fact]
    public void VersionBoxListsTheVersionsAndStartsTheServiceMode()
    {
        // TouchVersionButton answers the version box and its confirmation and returns the box's
        // texts.
        var box = Panel.TouchVersionButton(_panel.Show(5));

        Assert.Contains("Touch Panel:  " + Global.sVersion + "\nSIM-DMI-COMPOUND Master:  V03.21\nCondenser:  V01.08\nCTR:  V01.40", box);
    }

    [Fact]
    public void ExitReachesTheHostWhichClosesTheWindow()
    {
        // The designer hides the page's X button and nothing shows it; the test touches it as it is.
        LASSubControlClass page = _panel.Show(5);
        Color color = _panel.Form.BackColor;
        bool closing = false;
        // The handler records the close and cancels it, so the shared window stays open for later
        // tests.
        FormClosingEventHandler keepOpen = (sender, e) => { closing = true; e.Cancel = true; };
        _panel.Form.FormClosing += keepOpen;
        try
        {
            Panel.Click(Panel.Control<BRAVOZAMiniButton>(page, "bravozaMiniButton1"));

            Assert.True(closing);
            // The host paints the window black as it closes. The color saved above is restored in
            // the finally block.
            Assert.Equal(Color.Black, _panel.Form.BackColor);
        }
        finally
        {
            _panel.Form.FormClosing -= keepOpen;
            _panel.Form.BackColor = color;
        }
    }

    #endregion
}
