/*
 * Runs the built SetAutostart.exe under mono, once per call of Run, on a temporary registry folder
 * seeded with an earlier Launch120 value. The expected programs are read from SetAutostart's own
 * source, so the test follows any rename there. Run checks the dependency values and the registry
 * flush on every start and returns the Launch120 value. The single test installs the programs one
 * at a time and checks which one Launch120 points to.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Xunit;

/// <summary>Runs SetAutostart.exe as the device would, on a Mono registry of its own.</summary>
public class SetAutostartTests : IDisposable
{
    private readonly string _registry = Path.Combine(Path.GetTempPath(), "setautostart-" + Guid.NewGuid());
    private readonly string _log = Path.GetTempFileName();
    private readonly string[] _programs;

    public SetAutostartTests()
    {
        // The two programs it looks for, as the source names them: the service mode, then STP6000Test.
        string source = File.ReadAllText(Path.Combine(Repo.Root, "SetAutostart", "src", "Program.cs"));
        // Captures each \FFSDISK\...exe verbatim literal; Distinct keeps the first occurrence
        // order, so [0] is the service mode and [1] is STP6000Test.
        _programs = Regex.Matches(source, "@\"(\\\\FFSDISK\\\\[^\"]+\\.exe)\"").Cast<Match>().Select(m => m.Groups[1].Value).Distinct().ToArray();
        Directory.CreateDirectory(Path.Combine(_registry, "LocalMachine", "init"));
        // The seeded value shows that Launch120 is left as it was when neither program is
        // installed.
        File.WriteAllText(Path.Combine(_registry, "LocalMachine", "init", "values.xml"),
            "<values><value name=\"Launch120\" type=\"string\">earlier.exe</value></values>");
    }

    public void Dispose()
    {
        foreach (string program in _programs)
        {
            // Removes whatever Install put into the device folder.
            File.Delete(Unix(program));
        }
        Directory.Delete(_registry, true);
        File.Delete(_log);
    }

    private static string Unix(string cePath)
    {
        return cePath.Replace('\\', '/');
    }

    private string Run()
    {
        var start = new ProcessStartInfo("mono", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SetAutostart.exe")) { UseShellExecute = false };
        // MONO_REGISTRY_PATH sends the program's registry writes to this test's folder.
        start.EnvironmentVariables["MONO_IOMAP"] = "all";
        start.EnvironmentVariables["MONO_REGISTRY_PATH"] = _registry;
        start.EnvironmentVariables["COREDLL_LOG"] = _log;
        using (var process = Process.Start(start))
        {
            process.WaitForExit();
            Assert.Equal(0, process.ExitCode);
        }
        var values = XDocument.Load(Path.Combine(_registry, "LocalMachine", "init", "values.xml")).Root.Elements("value")
            .ToDictionary(v => (string)v.Attribute("name"), v => v.Value);
        // Every run must write both Depend values and flush HKEY_LOCAL_MACHINE, whichever program
        // it chose.
        Assert.Equal(Convert.ToBase64String(new byte[] { 30, 0, 100, 0 }), values["Depend120"]);
        Assert.Equal(Convert.ToBase64String(new byte[] { 30, 0, 90, 0 }), values["Depend100"]);
        Assert.Contains("RegFlushKey 0x80000002", File.ReadAllText(_log));
        return values["Launch120"];
    }

    private static void Install(string cePath)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(Unix(cePath)));
        File.WriteAllText(Unix(cePath), "");
    }

    [Fact]
    public void LaunchPointsAtTheServiceModeThenTheTestProgramElseStays()
    {
        Assert.Equal(2, _programs.Length);
        Assert.Equal("earlier.exe", Run());
        // The test program is installed first, and only then the service mode, which takes
        // precedence once both exist.
        Install(_programs[1]);
        Assert.Equal(_programs[1], Run());
        Install(_programs[0]);
        Assert.Equal(_programs[0], Run());
    }
}
