using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using JALTETOR;
using VelmeTro.QVGACompactGUI;
using VelmeTro.WinCE.HelperClasses;
using VelmeTro.WinCE.QVGACompactGUI;

/// <summary>
/// Starts JALTETOR as its Main does, on a stand file of the MicLink stand-in, and touches its
/// controls as a finger would (press, release), pumping the window's messages meanwhile.
/// </summary>
static class Panel
{
    /// <summary>What the stand-in received and sent (MICLINK_LOG).</summary>
    public static readonly string Log = Path.Combine(Path.GetTempPath(), "miclink-" + Process.GetCurrentProcess().Id + ".log");

    /// <summary>Device input the stand-in plays (MICLINK_INPUT): key presses, hand-wheel turns, stand events.</summary>
    public static readonly string Input = Path.Combine(Path.GetTempPath(), "miclink-" + Process.GetCurrentProcess().Id + ".input");

    /// <summary>What the CE core stand-in recorded (COREDLL_LOG): backlight, touch calibration, registry flush.</summary>
    public static readonly string CoreLog = Path.Combine(Path.GetTempPath(), "coredll-" + Process.GetCurrentProcess().Id + ".log");

    private static MobileTouchMainForm _form;
    private static string _stand;

    /// <summary>
    /// The main window on the stand (a name in stubs/MicLink/stands, or a file's full path), started
    /// once: the tests of a test project share it. Restart starts it on another stand.
    /// </summary>
    public static MobileTouchMainForm Start(string stand)
    {
        if (_form != null && !_form.IsDisposed && stand == _stand)
            return _form;
        _stand = stand;
        File.Delete(Log);
        File.Delete(CoreLog);
        File.WriteAllText(Input, "");
        Environment.SetEnvironmentVariable("MICLINK_STAND", StandFile(stand));
        Environment.SetEnvironmentVariable("MICLINK_LOG", Log);
        Environment.SetEnvironmentVariable("MICLINK_INPUT", Input);
        Environment.SetEnvironmentVariable("COREDLL_LOG", CoreLog);
        // The F-key database that a device holds in its data folder, installed as the README's start does.
        Directory.CreateDirectory(Global.sPath_Root);
        File.Copy(Path.Combine(Repo.Root, "JALTETOR", "fkeys-light.xml"), Global.sPath_Root + Global.sFile_FKeyDB, true);
        _form = Program.CreateMainForm();
        _form.Show();
        Pump(() => !Global.theInitStatus.Splash.Visible);
        return _form;
    }

    /// <summary>
    /// Sets the stand of the next start and lets the hardware model go, as a new start of the
    /// device would: the model opens its next link, on that stand, while it lets the old one go.
    /// </summary>
    public static void NextStand(string stand)
    {
        Environment.SetEnvironmentVariable("MICLINK_STAND", StandFile(stand));
        Global.theHAL.Reset();
    }

    /// <summary>
    /// Starts the program again on another stand, as a new start of the device would: the main
    /// window is closed and the hardware model let go.
    /// </summary>
    public static MobileTouchMainForm Restart(string stand)
    {
        _form.Close();
        _form.Dispose();
        NextStand(stand);
        return Start(stand);
    }

    /// <summary>The file of the stand: a name in stubs/MicLink/stands, or a file's full path.</summary>
    private static string StandFile(string stand)
    {
        return stand == null || Path.IsPathRooted(stand) ? stand : Repo.Stand(stand);
    }

    /// <summary>Touches the tab button of a page and waits until the page shows.</summary>
    public static LASSubControlClass Show(MobileTouchMainForm form, int page)
    {
        Click(Find<BRAVOZAVerticalTabButton>(form, b => b.TabButtonID == page));
        LASSubControlClass shown = Pages(form)[page];
        Xunit.Assert.True(Pump(() => shown.Visible && shown.Activated));
        return shown;
    }

    /// <summary>The page controls of the main form, as its connector created them.</summary>
    public static LASSubControlClass[] Pages(MobileTouchMainForm form)
    {
        return (LASSubControlClass[])typeof(MobileTouchMainForm).GetField("_tabpages", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
    }

    /// <summary>The first control of type T below the given one.</summary>
    public static T Find<T>(Control parent, Func<T, bool> match = null) where T : Control
    {
        foreach (Control child in parent.Controls)
        {
            T found = child as T;
            if (found != null && (match == null || match(found)))
                return found;
            found = Find(child, match);
            if (found != null)
                return found;
        }
        return null;
    }

    /// <summary>The control of the given name below a control.</summary>
    public static T Control<T>(Control parent, string name) where T : Control
    {
        T found = Find<T>(parent, c => c.Name == name);
        Xunit.Assert.NotNull(found);
        return found;
    }

    public static void Press(Control control, int x = 10, int y = 10)
    {
        Mouse(control, "OnMouseDown", x, y);
    }

    public static void Release(Control control, int x = 10, int y = 10)
    {
        Mouse(control, "OnMouseUp", x, y);
    }

    public static void Click(Control control, int x = 10, int y = 10)
    {
        Press(control, x, y);
        Release(control, x, y);
    }

    /// <summary>The places of the buttons of a toolbar or slide bar, as it drew them (index 0 is the leftmost).</summary>
    public static Rectangle[] ButtonPlaces(Control bar)
    {
        return (Rectangle[])bar.GetType().GetField("_toolbarButtonsRects", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(bar);
    }

    /// <summary>
    /// The middle of a button of a toolbar or slide bar (index 0 is the leftmost), where a finger
    /// touches it.
    /// </summary>
    public static Point Button(Control bar, int index)
    {
        Rectangle r = ButtonPlaces(bar)[index];
        return new Point(r.Left + r.Width / 2, r.Top + r.Height / 2);
    }

    /// <summary>Touches button index of a toolbar.</summary>
    public static void Touch(Control bar, int index)
    {
        Point p = Button(bar, index);
        Click(bar, p.X, p.Y);
    }

    /// <summary>Touches the right (more) or left (less) end of a counter.</summary>
    public static void Count(BRAVOZACounterLargeButton counter, bool more)
    {
        Click(counter, more ? counter.Width - 10 : 10, counter.Height / 2);
    }

    private static void Mouse(Control control, string method, int x, int y)
    {
        typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic)
            .Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
        Application.DoEvents();
    }

    /// <summary>Pumps the window's messages until the condition holds; false after the timeout.</summary>
    public static bool Pump(Func<bool> until, int timeoutMs = 10000)
    {
        DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
        while (!until())
        {
            if (DateTime.Now > end)
                return false;
            Application.DoEvents();
            Thread.Sleep(20);
        }
        return true;
    }

    /// <summary>Lets the stand do something by itself, e.g. "press 3" or "$77021 100".</summary>
    public static void Device(string line)
    {
        File.AppendAllText(Input, line + "\n");
    }

    /// <summary>Waits until the stand-in's log holds a line that starts with the text.</summary>
    public static bool Received(string line, int timeoutMs = 10000)
    {
        return Pump(() => File.Exists(Log) && File.ReadAllLines(Log).Any(l => l.StartsWith(line)), timeoutMs);
    }

    /// <summary>Waits until the CE core stand-in's log holds a line that starts with the text.</summary>
    public static bool CoreReceived(string line, int timeoutMs = 10000)
    {
        return Pump(() => File.Exists(CoreLog) && File.ReadAllLines(CoreLog).Any(l => l.StartsWith(line)), timeoutMs);
    }

    /// <summary>
    /// Touches the version button of a settings page, with the device's program that makes the
    /// service-mode program start at the next boot (the SetAutostart program) under the name
    /// the page starts, on a registry of its own; answers the version box and its confirmation.
    /// Gives the version box's text once SetAutostart has written the key.
    /// </summary>
    public static List<string> TouchVersionButton(Control page)
    {
        string program = @"\FFSDisk\SetAutostartSTP6000ServiceMode.exe";
        string registry = DeviceFolders.InstallSetAutostart(program);
        try
        {
            var box = Answer(c => c.Text == "S");
            Answer(c => c.Text == "OK" && c.FindForm() is BRAVOZAConfirmationBox);

            Click(Find<BRAVOZAMiniButton>(page, c => c.Name == "VersionButton" && c.Visible));

            string values = Path.Combine(registry, "LocalMachine", "init", "values.xml");
            Xunit.Assert.True(Pump(() => File.Exists(values) && File.ReadAllText(values).Contains("Depend120")));
            return box;
        }
        finally
        {
            File.Delete(program);
            Directory.Delete(registry, true);
        }
    }

    /// <summary>
    /// Readies a finger for a dialog that the next touch opens and runs modally: once a visible
    /// form holds a control that matches, the texts of that form's controls are kept and the
    /// control is clicked. Returns the list that receives those texts.
    /// </summary>
    public static List<string> Answer(Func<Control, bool> match)
    {
        var texts = new List<string>();
        var timer = new System.Windows.Forms.Timer { Interval = 100 };
        timer.Tick += (sender, e) =>
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList())
            {
                Control found = Find(form, match);
                if (found != null)
                {
                    timer.Dispose();
                    texts.AddRange(Texts(form));
                    Click(found);
                    return;
                }
            }
        };
        timer.Start();
        return texts;
    }

    private static IEnumerable<string> Texts(Control parent)
    {
        foreach (Control child in parent.Controls)
        {
            yield return child.Text;
            foreach (string text in Texts(child))
                yield return text;
        }
    }
}
