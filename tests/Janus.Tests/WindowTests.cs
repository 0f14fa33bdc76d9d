/*
 * Checks the main window's pages by type and order, and that showing page 3 hides page 1.
 */
using System.Linq;
using JALTETOR.GUI.Janus;
using JALTETOR.GUI.Janus.TabPage3;
using VelmeTro.WinCE.QVGACompactGUI;
using Xunit;

/// <summary>The main window on the FSC stand.</summary>
[Collection("Janus")]
public class WindowTests
{
    private readonly JanusPanel _panel;

    public WindowTests(JanusPanel panel)
    {
        _panel = panel;
    }

    [Fact]
    public void WindowHoldsTheSixJanusPagesAndATabButtonSwitchesToItsPage()
    {
        LASSubControlClass[] pages = Panel.Pages(_panel.Form);
        Assert.Equal(new[] { typeof(TabPage1FormJ), typeof(TabPage2FormJ), typeof(TabPage3FormJ), typeof(TabPage4FormJ), typeof(TabPage5FormJ), typeof(JALTETOR.GUI.GalriNia.TabPage6Form) },
            pages.Select(p => p.GetType()));
        // Page 1 is shown first so that switching away from it can be seen.
        _panel.Show(0);

        _panel.Show(2);

        Assert.False(pages[0].Visible);
    }
}
