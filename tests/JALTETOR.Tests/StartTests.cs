using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using JALTETOR.GUI.GalriNia;
using VGA650CompactGUILibrary;
using VelmeTro.WinCE.HelperClasses;
using VelmeTro.WinCE.QVGACompactGUI;
using Xunit;

public class StartTests
{
    /// <summary>
    /// With no stand answering, the splash shows the wait texts; its Cancel opens the GUI in demo
    /// mode (GalriNia, the GUI of every stand that is not FSC or LED_4000).
    /// </summary>
    [Fact]
    public void CancelledWaitOpensTheGuiInDemoMode()
    {
        string waitText = null, expected = null;
        var user = new Thread(() =>
        {
            SplashForm splash = null;
            DateTime end = DateTime.Now.AddSeconds(30);
            while (waitText == null && DateTime.Now < end)
            {
                splash = splash ?? Application.OpenForms.OfType<SplashForm>().FirstOrDefault();
                if (splash != null && Global.theInitStatus.Message.StartsWith("#"))
                {
                    waitText = Global.theInitStatus.Message;
                    expected = "#" + ResourceManager.Instance.GetString("InitMessage2");
                }
                Thread.Sleep(50);
            }
            BRAVOZASmallButton cancel = Panel.Find<BRAVOZASmallButton>(splash);
            splash.Invoke(new MethodInvoker(() => Panel.Click(cancel)));
        });
        user.Start();

        var form = Panel.Start(null);
        user.Join();

        Assert.Equal(expected, waitText);
        Assert.True(Global.DemoMode);
        var pages = Panel.Pages(form);
        Assert.Equal(6, pages.Length);
        Assert.IsType<TabPage3Form>(pages[2]);
        Assert.True(pages[0].Visible);

        Panel.Click(Panel.Find<BRAVOZAVerticalTabButton>(form, b => b.TabButtonID == 2));
        Assert.True(Panel.Pump(() => pages[2].Visible && pages[2].Activated && !pages[0].Visible));
    }
}
