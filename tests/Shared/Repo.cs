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
}
