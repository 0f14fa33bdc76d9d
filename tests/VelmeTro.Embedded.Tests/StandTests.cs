/*
 * Drives the hardware layer against stand files named in the MICLINK_STAND environment variable,
 * checking which units each stand exposes, stage motion, function-key filtering, refused commands
 * and method-flag parsing. Most tests go through Load, which points the variable at a stand and
 * rebuilds the global HAL. Dispose runs after each test, tearing the HAL down and clearing the
 * variable so the next test starts without a stand. The method-flag test instead sets the variable
 * itself and opens a Connection directly.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using FKeyTest;
using VelmeTro.Embedded;
using VelmeTro.Embedded.Hal;
using VelmeTro.WinCE.HelperClasses;
using Xunit;
using static VelmeTro.Embedded.HardwareModel;

/// <summary>The HAL loads the stands of the MicLink stand-in (stubs/MicLink/stands) and works their units.</summary>
public class StandTests : IDisposable
{
    /// <summary>Opens a new link on the stand file and loads it as the program does.</summary>
    private static EHALMicroscope Load(string stand)
    {
        // The variable is set before the reset and reload so that Load uses this stand rather than
        // one from an earlier call.
        Environment.SetEnvironmentVariable("MICLINK_STAND", stand);
        Global.theHAL.Reset();
        Global.theHAL.Dispose();
        Assert.True(Global.theHAL.Load("waiting", "still waiting", "no stand", "locked"));
        // DemoMode has to stay off, so the assertions that follow run on the loaded stand's units.
        Assert.False(Global.DemoMode);
        return Global.theHAL.Microscope;
    }

    public void Dispose()
    {
        Global.theHAL.Reset();
        Global.theHAL.Dispose();
        Environment.SetEnvironmentVariable("MICLINK_STAND", null);
    }

    [Fact]
    public void LoadFindsEachStandWithItsUnits()
    {
        // Three stands are loaded in turn, and each Load replaces the root unit, so each group of
        // asserts checks only the stand just loaded.
        EHALMicroscope fsc = Load(Repo.Stand("fsc"));
        Assert.IsAssignableFrom<MicroscopeJanus>(HardwareModel.Instance.RootUnit);
        Assert.True(Helper.IsFSCStative());
        Assert.NotEqual("?", fsc.FirmwareVersion);
        Assert.NotNull(fsc.Stage);
        Assert.NotNull(fsc.StageRight);
        Assert.NotNull(fsc.Lamp);
        Assert.NotNull(fsc.LampRight);

        EHALMicroscope dali = Load(Repo.Stand("led4000"));
        Assert.IsAssignableFrom<iDaliLED4000Stand>(HardwareModel.Instance.RootUnit);
        Assert.True(Helper.IsDaliLED4000());
        Assert.NotEmpty(((InternalDaliLED)dali.DaliLED).LEDs);
        // Unlike the other two stands, the LED stand is expected to have no stage.
        Assert.Null(dali.Stage);

        EHALMicroscope compound = Load(Repo.Stand("compound"));
        Assert.IsAssignableFrom<Microscope>(HardwareModel.Instance.RootUnit);
        Assert.NotNull(compound.Stage);
        Assert.NotNull(compound.Lamp);
        Assert.NotNull(compound.LampSwitch);
        Assert.NotNull(compound.LEDAutofocus);
        Assert.NotNull(compound.MicroscopePorts);
        Assert.Contains(Method.TL_BF, compound.Methods.Supported.Select(m => m.Value).ToArray());
        // The filter joins a method pattern and two unit names with semicolons, and the compound
        // stand must match all of it.
        Assert.True(FKeyFilterParser.ParseAndMatch("m:TL*; u:stage; u:exact-zfocus", HardwareModel.Instance.RootUnit));
    }

    [Fact]
    public void StageMovesReportsAndReadsBackItsPosition()
    {
        Stage stage = Load(Repo.Stand("compound")).Stage;
        var reported = new ManualResetEvent(false);
        // Any other reported point is ignored, so only a report of the exact target releases the
        // wait.
        stage.PositionChanged += (unit, point) =>
        {
            if (point.X == 1000 && point.Y == 2000)
                reported.Set();
        };
        stage.Current = stage.GetNewPoint(1000, 2000);
        // The test waits up to five seconds for that report, then checks that Current reads back
        // the same coordinates.
        Assert.True(reported.WaitOne(5000));
        Assert.Equal(1000, stage.Current.X);
        Assert.Equal(2000, stage.Current.Y);
    }

    [Fact]
    public void FunctionKeyRowsNeedAnEmptyFilterOrOneTheStandMatches()
    {
        Load(Repo.Stand("compound"));
        string file = Path.GetTempFileName();
        try
        {
            // Row a has no filter attribute and row c has a filter the compound stand does not
            // match, so both are dropped. Row b, with an empty filter, and row d, with a matching
            // one, remain in file order.
            File.WriteAllText(file, "<fkeys>" +
                "<fkey shortcut='a' mic-command-down='77029 10' />" +
                "<fkey shortcut='b' mic-command-down='77029 -10' filter='' />" +
                "<fkey shortcut='c' mic-command-down='78022 1' filter='u:il-turret,&gt;99' />" +
                "<fkey shortcut='d' mic-command-down='78022 2' filter='u:il-turret,&lt;99' />" +
                "</fkeys>");
            Assert.Equal(new[] { "b", "d" }, FKeysLight.Load(file).Select(row => row[(int)FKeysLight.Cols.SHORTCUT]).ToArray());
        }
        finally
        {
            File.Delete(file);
        }
    }

    [Fact]
    public void RefusedCommandsRaiseTheirErrorCode()
    {
        Lamp lamp = Load(Repo.Stand("compound")).Lamp;
        // A current one above Max must be refused with ParameterError.
        Assert.Equal(CommunicationExceptionCode.ParameterError, Assert.Throws<CommunicationException>(() => lamp.Current = lamp.Max + 1).Code);
        using (var connection = new Connection())
        {
            // A raw command sent on a fresh Connection that the stand does not accept must yield
            // IDError.
            Assert.Equal(CommunicationExceptionCode.IDError, Assert.Throws<CommunicationException>(() => connection.SendReceive("77999")).Code);
        }
    }

    [Fact]
    public void MethodFlagsCountFromTheRight()
    {
        // There is no Load here, because the Connection is opened directly and only needs the
        // variable set.
        Environment.SetEnvironmentVariable("MICLINK_STAND", Repo.Stand("compound"));
        using (var connection = new Connection())
        {
            var gardazoe = new CompoundMethods(connection, new GardazoeMethodConverter());
            // Characters are indexed from the right. In 0101, positions 0 and 2 are set, giving
            // TL_BF and TL_DF. In x0, the x at position 1 is expected to select TL_PH. An empty
            // string gives no methods.
            Assert.Equal(new[] { Method.TL_BF, Method.TL_DF }, gardazoe.Parse("0101").Select(m => m.Value).ToArray());
            Assert.Equal(new[] { Method.TL_PH }, gardazoe.Parse("x0").Select(m => m.Value).ToArray());
            Assert.Empty(gardazoe.Parse(""));
            Assert.Equal(32, gardazoe.All.Count);

            var discovery = new CompoundMethods(connection, new DiscoveryMethodConverter());
            // The leftmost of these 16 characters is position 15, which gives RESERVED1. In the
            // Viper string 10, position 1 is set, which gives IL_UV.
            Assert.Equal(new[] { Method.RESERVED1 }, discovery.Parse("1000000000000000").Select(m => m.Value).ToArray());
            Assert.Equal(16, discovery.All.Count);
            Assert.Equal(new[] { Method.IL_UV }, new CompoundMethods(connection, new ViperMethodConverter()).Parse("10").Select(m => m.Value).ToArray());
        }
    }
}
