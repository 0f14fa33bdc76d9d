using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using JALTETOR;
using VelmeTro.WinCE.HelperClasses;
using VelmeTro.WinCE.QVGACompactGUI;
using Xunit;

[CollectionDefinition("Janus")]
public class JanusCollection : ICollectionFixture<JanusPanel>
{
}

/// <summary>
/// The main program as a user starts it on the FSC stand file (the Janus GUI), shared by all
/// tests: one process holds one GUI.
/// </summary>
public sealed class JanusPanel : IDisposable
{
    public MobileTouchMainForm Form { get; private set; }

    /// <summary>The number of lines the stand-in's log held when the last page was shown.</summary>
    private int _mark;

    public JanusPanel()
    {
        Form = Panel.Start("fsc");
    }

    /// <summary>Touches the tab button of a page and waits until the page shows.</summary>
    public LASSubControlClass Show(int page)
    {
        LASSubControlClass shown = Panel.Show(Form, page);
        _mark = File.ReadAllLines(Panel.Log).Length;
        return shown;
    }

    /// <summary>
    /// Waits until the stand-in's log holds a line that starts with the text, written since the
    /// last page was shown (so by the test that showed it); a command the stand carried out as
    /// device input ("# input: set ...") does not count as received from the program.
    /// </summary>
    public bool Received(string line, int timeoutMs = 10000)
    {
        return Panel.Pump(() =>
        {
            string[] log = File.ReadAllLines(Panel.Log);
            for (int i = Math.Max(_mark, 1); i < log.Length; i++)
                if (log[i].StartsWith(line) && log[i - 1] != "# input: set " + log[i].Substring(2))
                    return true;
            return false;
        }, timeoutMs);
    }

    public static void Press(Control bar, int index)
    {
        Point p = Panel.Button(bar, index);
        Panel.Press(bar, p.X, p.Y);
    }

    public static void Release(Control bar, int index)
    {
        Point p = Panel.Button(bar, index);
        Panel.Release(bar, p.X, p.Y);
    }

    /// <summary>
    /// Closes the panel and lets the hardware model go, which closes the link to the stand.
    /// </summary>
    public void Dispose()
    {
        Form.Close();
        Global.theHAL.Reset();
    }
}
