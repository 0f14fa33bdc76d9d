using System;
using System.IO;

/// <summary>Where the checkout lies, found from the test assembly upwards.</summary>
static class Repo
{
    public static string Root
    {
        get
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "JALTETOR.sln")))
            {
                dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            }
            return dir;
        }
    }

    /// <summary>The file of a stand of the MicLink stand-in (stubs/MicLink/stands).</summary>
    public static string Stand(string name)
    {
        return Path.Combine(Root, "stubs", "MicLink", "stands", name + ".stand");
    }
}

/// <summary>The device's folders: \FFSDISK, which the code also writes \FFSDisk (one folder on the device's file system).</summary>
static class DeviceFolders
{
    public static void Create()
    {
        using (var shell = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("sh", "-c \"mkdir -p /FFSDISK; [ -e /FFSDisk ] || ln -s FFSDISK /FFSDisk\"") { UseShellExecute = false }))
        {
            shell.WaitForExit();
        }
    }

    /// <summary>
    /// Puts the device's program that makes a program start at the next boot (the SetAutostart
    /// program) into the device folder under the given name, on a registry of its own. Gives
    /// the registry's folder.
    /// </summary>
    public static string InstallSetAutostart(string program)
    {
        string bin = AppDomain.CurrentDomain.BaseDirectory;
        string registry = Path.Combine(Path.GetTempPath(), "setautostart-registry-" + Guid.NewGuid());
        Directory.CreateDirectory(Path.Combine(registry, "LocalMachine", "init"));
        Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", registry);
        Environment.SetEnvironmentVariable("LD_LIBRARY_PATH", bin);
        Create();
        File.Copy(Path.Combine(bin, "SetAutostart.exe"), program, true);
        return registry;
    }
}
