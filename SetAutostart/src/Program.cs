/*
 * Registers a startup program in the writable HKLM\init key: Launch120 is set to the first of two
 * executables found on disk, two dependency values are written, and the hive is flushed before the
 * key is closed.
 */
using System;
using Microsoft.Win32;
using System.IO;

namespace SetAutostart
{
    class Program
    {
        [System.Runtime.InteropServices.DllImportAttribute("coredll.dll")]
        internal static extern bool RegFlushKey(UInt64 hkey);

        static void Main(string[] args)
        {
            String thissrc = "";
            RegistryKey regdir = Registry.LocalMachine.OpenSubKey("init", true);
            FileInfo fi = new FileInfo(@"\FFSDISK\leicatpc\JALTETORServiceMode.exe");
            // If neither file exists, Launch120 keeps whatever value it already had.
            if (fi.Exists)
            {
                thissrc = @"\FFSDISK\leicatpc\JALTETORServiceMode.exe";
                regdir.SetValue("Launch120", thissrc);
            }
            else
            {
                fi = new FileInfo(@"\FFSDISK\STP6000Test\STP6000Test.exe");
                if (fi.Exists)
                {
                    thissrc = @"\FFSDISK\STP6000Test\STP6000Test.exe";
                    regdir.SetValue("Launch120", thissrc);
                }
            }

            // Each array holds two little-endian 16-bit numbers, here 30 and 100.
            regdir.SetValue("Depend120", new byte[] { 30, 0x00, 100, 0x00 }, RegistryValueKind.Binary);
            regdir.SetValue("Depend100", new byte[] { 30, 0x00, 90, 0x00 }, RegistryValueKind.Binary);
            // 0x80000002 is the HKEY_LOCAL_MACHINE handle, so the whole hive is flushed.
            RegFlushKey(0x80000002);
            regdir.Close();
        }
    }
}
