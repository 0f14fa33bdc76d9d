using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using JALTETOR.GUI.GalriNia;
using VGA650CompactGUILibrary;
using VelmeTro.WinCE.HelperClasses;
using VelmeTro.WinCE.QVGACompactGUI;
using Xunit;

public class StartTests : IDisposable
{
    private string _splashText, _expected;

    /// <summary>
    /// A user who waits on the splash until it shows a text marked as an error or wait text
    /// ("#..."), and then touches its Cancel.
    /// </summary>
    private Thread CancelOnTheSplash(string expectedKey)
    {
        var user = new Thread(() =>
        {
            SplashForm splash = null;
            DateTime end = DateTime.Now.AddSeconds(30);
            while (_splashText == null && DateTime.Now < end)
            {
                splash = splash ?? Application.OpenForms.OfType<SplashForm>().FirstOrDefault();
                if (splash != null && Global.theInitStatus.Message.StartsWith("#"))
                {
                    _splashText = Global.theInitStatus.Message;
                    _expected = expectedKey == null ? null : "#" + ResourceManager.Instance.GetString(expectedKey);
                }
                Thread.Sleep(50);
            }
            BRAVOZASmallButton cancel = Panel.Find<BRAVOZASmallButton>(splash);
            splash.Invoke(new MethodInvoker(() => Panel.Click(cancel)));
        });
        user.Start();
        return user;
    }

    /// <summary>The next start finds a new hardware model, which opens its link on the stand.</summary>
    private static void NextStart(string stand)
    {
        Panel.NextStand(stand);
        Global.theHAL.Dispose();
    }

    public void Dispose()
    {
        foreach (Form form in Application.OpenForms.OfType<JALTETOR.MobileTouchMainForm>().ToList())
            form.Close();
        Global.theInitStatus.CancelWaitForHardware = false;
        Global.theInitStatus.InitError = false;
        Global.theInitStatus.InitErrorMessage.Length = 0;
    }

    /// <summary>
    /// With no stand answering, the splash shows the wait texts; its Cancel opens the GUI in demo
    /// mode (GalriNia, the GUI of every stand that is not FSC or LED_4000).
    /// </summary>
    [Fact]
    public void CancelledWaitOpensTheGuiInDemoMode()
    {
        NextStart(null);
        Thread user = CancelOnTheSplash("InitMessage2");

        var form = Panel.Start(null);
        user.Join();

        Assert.Equal(_expected, _splashText);
        Assert.True(Global.DemoMode);
        Assert.True(VelmeTro.Embedded.HardwareModel.Instance.DemoMode);
        var pages = Panel.Pages(form);
        Assert.Equal(6, pages.Length);
        Assert.IsType<TabPage3Form>(pages[2]);
        Assert.True(pages[0].Visible);

        Panel.Click(Panel.Find<BRAVOZAVerticalTabButton>(form, b => b.TabButtonID == 2));
        Assert.True(Panel.Pump(() => pages[2].Visible && pages[2].Activated && !pages[0].Visible));
    }

    /// <summary>
    /// A module that has not finished its initialization (the master's init status names it): the
    /// splash shows the HAL's error with its service code; after Cancel the form opens with the
    /// units that did initialize and shows the error in its message box. (On the FSC stand: a
    /// process starts each GUI once, and the demo start is GalriNia's.)
    /// </summary>
    [Fact]
    public void ModuleThatDidNotInitializeIsReportedOnTheSplashAndInTheForm()
    {
        string stand = Path.GetTempFileName();
        File.WriteAllText(stand, File.ReadAllText(Repo.Stand("fsc")).Replace("20080 = 0", "20080 = 79"));
        try
        {
            NextStart(stand);
            Thread user = CancelOnTheSplash(null);
            var box = Panel.Answer(c => c.Text == "OK" && Panel.Find<Control>(c.FindForm(), t => t.Text == "Initialize error") != null);

            var form = Panel.Start(stand);
            user.Join();

            Assert.Equal("#Subunit Init Error: 79#MAG_CHANGER ", _splashText);
            Assert.Equal("70998 / 70080", Global.theInitStatus.ServiceCode);
            Assert.Contains("Initialize error", box);
            Assert.Contains("70998 / 70080: Subunit Init Error: 79#MAG_CHANGER ", box);
            Assert.False(Global.DemoMode);
            Assert.IsType<JALTETOR.GUI.Janus.TabPage3.TabPage3FormJ>(Panel.Pages(form)[2]);
            Assert.NotNull(Global.theHAL.Microscope.Stage);
        }
        finally
        {
            File.Delete(stand);
        }
    }
}
