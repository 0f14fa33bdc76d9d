using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using VelmeTro.Embedded;
using VelmeTro.WinCE.HelperClasses;
using VelmeTro.WinCE.QVGACompactGUI;
using Xunit;

/// <summary>
/// One start of the panel test program: its Main on a thread of its own, the start message confirmed
/// as a user does; then taps on its buttons and reads of its screen.
/// </summary>
public sealed class Panel
{
    private Thread _thread;
    private Exception _failure;

    public STP6000TestForm Form { get; private set; }

    public static Panel Start()
    {
        var panel = new Panel();
        var shown = new ManualResetEvent(false);
        panel._thread = new Thread(() =>
        {
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => !f.InvokeRequired).ToList())
                {
                    foreach (BRAVOZAMessageBox message in form.Controls.OfType<BRAVOZAMessageBox>().Where(m => m.Visible))
                        Press(message.Controls.OfType<BRAVOZASmallButton>().Single());
                    if (form is STP6000TestForm && form.Visible)
                    {
                        timer.Dispose();
                        panel.Form = (STP6000TestForm)form;
                        shown.Set();
                    }
                }
            };
            timer.Start();
            try
            {
                typeof(STP6000TestForm).Assembly.EntryPoint.Invoke(null, null);
            }
            catch (Exception ex)
            {
                panel._failure = ex;
                shown.Set();
            }
        });
        panel._thread.IsBackground = true;
        panel._thread.Start();
        Assert.True(shown.WaitOne(30000), "the program did not show its form");
        Assert.Null(panel._failure);
        return panel;
    }

    public void Stop()
    {
        Ui(() => { Form.Close(); return 0; });
        Assert.True(_thread.Join(10000));
    }

    public T Ui<T>(Func<T> read)
    {
        return (T)Form.Invoke(read);
    }

    public string Text(string name)
    {
        return Ui(() => Get(name).Text);
    }

    public bool Checked(string radioButton)
    {
        return Ui(() => ((RadioButton)Get(radioButton)).Checked);
    }

    public int Value(string slider)
    {
        return Ui(() => ((DeviceApplication1.Slider)Get(slider)).Value);
    }

    public void Tap(string button)
    {
        Ui(() => { Press(Get(button)); return 0; });
    }

    private Control Get(string name)
    {
        return Form.Controls.Find(name, true).Single();
    }

    /// <summary>Waits up to ten seconds for what the device input or a background job brings.</summary>
    public static void WaitFor(Func<bool> done)
    {
        var watch = Stopwatch.StartNew();
        while (!done())
        {
            Assert.True(watch.ElapsedMilliseconds < 10000, "timed out");
            Thread.Sleep(50);
        }
    }

    private static void Press(Control button)
    {
        var args = new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0);
        typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(button, new object[] { args });
        typeof(Control).GetMethod("OnMouseUp", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(button, new object[] { args });
    }
}

/// <summary>
/// The panel's surroundings (README, "Start"): the two programs the form starts from \FFSDisk\, a
/// registry of its own for SetAutostart, a stand on the link, the logs of the stand-ins; and the
/// program started once with device input from a file.
/// </summary>
public sealed class PanelFixture : IDisposable
{
    public readonly string Input = Path.GetTempFileName(), MicLinkLog = Path.GetTempFileName(), CoreLog = Path.GetTempFileName();
    private readonly string _registry;

    public Panel Running { get; private set; }

    public PanelFixture()
    {
        _registry = DeviceFolders.InstallSetAutostart("/FFSDISK/SetAutostart.exe");
        Environment.SetEnvironmentVariable("MICLINK_STAND", Repo.Stand("compound"));
        Environment.SetEnvironmentVariable("MICLINK_LOG", MicLinkLog);
        Environment.SetEnvironmentVariable("COREDLL_LOG", CoreLog);
        Shell("install -m 755 '" + Path.Combine(Repo.Root, "stubs", "DisableMouseCursor", "DisableMouseCursor.sh") + "' /FFSDISK/DisableMouseCursor.exe");
        // Only this start reads the input file: the program never closes its link, so a later
        // start with input would share the file's lines with this one.
        Environment.SetEnvironmentVariable("MICLINK_INPUT", Input);
        Running = Panel.Start();
        Environment.SetEnvironmentVariable("MICLINK_INPUT", null);
    }

    public void Play(params string[] lines)
    {
        File.AppendAllLines(Input, lines);
    }

    [DllImport("MicLink.dll")]
    private static extern int CloseMicLink(IntPtr link);

    public void Dispose()
    {
        Running.Stop();
        // The program leaves its link open until its process ends; closed here, the link's input
        // thread ends before the tests' domain is unloaded.
        object connection = typeof(STP6000TestForm).GetField("connection", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Running.Form);
        CloseMicLink((IntPtr)connection.GetType().GetField("_handle", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(connection));
        Shell("rm -f /FFSDISK/SetAutostart.exe /FFSDISK/DisableMouseCursor.exe");
        Directory.Delete(_registry, true);
        File.Delete(Input);
        File.Delete(MicLinkLog);
        File.Delete(CoreLog);
    }

    private static void Shell(string command)
    {
        using (var shell = Process.Start(new ProcessStartInfo("sh", "-c \"" + command + "\"") { UseShellExecute = false, RedirectStandardError = true }))
        {
            string errors = shell.StandardError.ReadToEnd();
            shell.WaitForExit();
            Assert.True(shell.ExitCode == 0, errors);
        }
    }
}

/// <summary>Keeps the panel's settings file and the settings in memory, and gives both back at the end.</summary>
public sealed class SettingsKept : IDisposable
{
    private readonly string _file = (Global.sPath_Root + @"\AppSettings.xml").Replace('\\', '/');
    private readonly byte[] _earlier;
    private readonly bool _logJALTETOR = AppSettings.EnableLogJALTETOR, _logHWM = AppSettings.EnableLogHWM,
        _manualBit = AppSettings.EnableManualBit, _newStyle = AppSettings.NewStyle;

    public SettingsKept()
    {
        _earlier = File.Exists(_file) ? File.ReadAllBytes(_file) : null;
    }

    /// <summary>As a new process would, the next start knows only what the file holds.</summary>
    public void Forget()
    {
        AppSettings.EnableLogJALTETOR = _logJALTETOR;
        AppSettings.EnableLogHWM = _logHWM;
        AppSettings.EnableManualBit = _manualBit;
        AppSettings.NewStyle = _newStyle;
    }

    public void Dispose()
    {
        if (_earlier != null)
            File.WriteAllBytes(_file, _earlier);
        else
            File.Delete(_file);
        Forget();
    }
}
