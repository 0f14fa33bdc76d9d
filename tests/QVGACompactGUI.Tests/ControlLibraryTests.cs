using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using VelmeTro.WinCE.QVGACompactGUI;
using Xunit;

public class ControlLibraryTests
{
    [Fact]
    public void EveryImageTheSourcesLoadIsEmbeddedInBothStyles()
    {
        var embedded = typeof(BRAVOZA2TextLinesButton).Assembly.GetManifestResourceNames();
        var loaded = Directory.GetDirectories(Repo.Root, "0*")
            .Where(d => !Path.GetFileName(d).StartsWith("010_"))
            .SelectMany(d => Directory.GetFiles(d, "*.cs", SearchOption.AllDirectories))
            .SelectMany(f => Regex.Matches(File.ReadAllText(f), "\"\\.([^\"]+\\.png)\"|LoadBitmap\\(\"([^\"]+\\.png)\"\\)").Cast<Match>())
            .Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value)
            .Distinct().ToList();
        Assert.True(loaded.Count > 250);
        var missing = loaded.SelectMany(n => new[] { "VelmeTro.QVGACompactGUI.NewStyle." + n, "VelmeTro.QVGACompactGUI.OldStyle." + n })
            .Where(n => !embedded.Contains(n)).ToList();
        Assert.Empty(missing);
    }

    [Fact]
    public void ClickedButtonRaisesClickAndChecks()
    {
        using (var form = new Form())
        {
            var button = new BRAVOZASmallButton { ButtonType = ButtonType.CheckButton, Text = "Go" };
            form.Controls.Add(button);
            form.Show();
            Assert.Equal(new System.Drawing.Size(169, 44), button.Size);
            int clicks = 0;
            button.Click += (s, e) => clicks++;
            var down = typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic);
            var up = typeof(Control).GetMethod("OnMouseUp", BindingFlags.Instance | BindingFlags.NonPublic);
            var args = new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0);
            down.Invoke(button, new object[] { args });
            up.Invoke(button, new object[] { args });
            Assert.Equal(1, clicks);
            Assert.True(button.Checked);
        }
    }

    [Fact]
    public void ResourceManagerReadsTheCultureTableAndAnnouncesTheChange()
    {
        var manager = ResourceManager.Instance;
        manager.CallingAssembly = Assembly.GetExecutingAssembly();
        int changes = 0;
        EventHandler handler = (s, e) => changes++;
        manager.CultureChanged += handler;
        try
        {
            manager.Culture = new CultureInfo("de");
            Assert.Equal("Ja", manager.GetString("General_Yes"));
            Assert.Equal("No", manager.GetString("General_No"));
            manager.Culture = new CultureInfo("en");
            Assert.Equal("Yes", manager.GetString("General_Yes"));
            Assert.Equal(2, changes);
        }
        finally
        {
            manager.CultureChanged -= handler;
        }
    }
}
