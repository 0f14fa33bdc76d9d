/*
 * Tests of the control library. One test checks that each PNG name loaded by the sources outside
 * the library, tests and stubs is embedded in both styles. The others build a control, usually on
 * a shown form, and drive it through Control's protected mouse and paint handlers by reflection,
 * then check public state; two also read private fields to aim their taps. The resource test uses
 * the shared ResourceManager instance and unsubscribes in finally.
 */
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
        // A name is taken either from a literal such as ".name.png" (group 1, without the leading
        // dot) or from LoadBitmap("name.png") (group 2), then duplicates are dropped.
        var loaded = Directory.GetDirectories(Repo.Root)
            .Where(d => !new[] { "010_VelmeTroWinCEQVGACompactGUI", "tests", "stubs" }.Contains(Path.GetFileName(d)) && !Path.GetFileName(d).StartsWith("."))
            .SelectMany(d => Directory.GetFiles(d, "*.cs", SearchOption.AllDirectories))
            .SelectMany(f => Regex.Matches(File.ReadAllText(f), "\"\\.([^\"]+\\.png)\"|LoadBitmap\\(\"([^\"]+\\.png)\"\\)").Cast<Match>())
            .Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value)
            .Distinct().ToList();
        // The lower bound keeps the test from passing on an empty scan, for example a wrong root
        // or a pattern that stopped matching, which would leave nothing missing.
        Assert.True(loaded.Count > 250);
        // Each loaded name must exist under both the NewStyle and the OldStyle prefix, so one name
        // yields two required resource names.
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
            // The handlers are protected, so they are invoked by reflection; the call dispatches
            // virtually to the button's overrides, and a down then up at the same point counts as
            // one click.
            var down = typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic);
            var up = typeof(Control).GetMethod("OnMouseUp", BindingFlags.Instance | BindingFlags.NonPublic);
            var args = new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0);
            down.Invoke(button, new object[] { args });
            up.Invoke(button, new object[] { args });
            Assert.Equal(1, clicks);
            // For a CheckButton the same tap also turns Checked from false to true.
            Assert.True(button.Checked);
        }
    }

    [Fact]
    public void PlainButtonPaintsItsBackgroundBeforeAnyBackColorIsSet()
    {
        var button = new BRAVOZAButtonBase { Size = new System.Drawing.Size(40, 20) };
        using (var bitmap = new System.Drawing.Bitmap(40, 20))
        using (var graphics = System.Drawing.Graphics.FromImage(bitmap))
        {
            // Paints into a 40x20 bitmap with no form; the centre pixel (20,10) must match
            // BackColor although BackColor was never assigned.
            typeof(Control).GetMethod("OnPaint", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(button, new object[] { new PaintEventArgs(graphics, button.ClientRectangle) });
            Assert.Equal(button.BackColor.ToArgb(), bitmap.GetPixel(20, 10).ToArgb());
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
            // Each of the two Culture assignments must raise CultureChanged once.
            Assert.Equal(2, changes);
        }
        finally
        {
            manager.CultureChanged -= handler;
        }
    }

    /// <summary>
    /// Sends one left-button down and up at (x, y) in client coordinates, in that order.
    /// </summary>
    private static void Tap(Control control, int x, int y)
    {
        var args = new MouseEventArgs(MouseButtons.Left, 1, x, y, 0);
        typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { args });
        typeof(Control).GetMethod("OnMouseUp", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { args });
    }

    [Fact]
    public void ListboxSelectsOnlyItsItemsAndOnlyWhileEnabled()
    {
        using (var form = new Form())
        {
            var list = new BRAVOZAListbox { Size = new System.Drawing.Size(280, 286) };
            list.Items.Clear();
            list.Items.Add(1, "One");
            list.Items.Add(2, "Two");
            form.Controls.Add(list);
            form.Show();
            list.Refresh();
            int clicks = 0;
            list.Click += (s, e) => clicks++;
            // Row k is hit at rows.Top + height * k + 5, so height * 4 lands on the fifth row,
            // past the two items, and height lands on the second item.
            var rows = (System.Drawing.Rectangle)typeof(BRAVOZAListbox).GetField("_rcIR", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(list);
            int height = (int)typeof(BRAVOZAListbox).GetField("_iRowHeight", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            // While disabled, a tap on the first item leaves SelectedIndex at -1.
            list.Enabled = false;
            Tap(list, 20, rows.Top + 5);
            Assert.Equal(-1, list.SelectedIndex);
            list.Enabled = true;
            Tap(list, 20, rows.Top + height * 4 + 5);
            Assert.Equal(-1, list.SelectedIndex);
            Assert.Equal(0, clicks);
            Tap(list, 20, rows.Top + height + 5);
            Assert.Equal(1, list.SelectedIndex);
            Assert.Equal(1, clicks);
        }
    }

    [Fact]
    public void ToolbarScrolledByItsArrowsKeepsItsSelectionOrItsLackOfOne()
    {
        using (var form = new Form())
        {
            // Four buttons in a width of 234 make the scroll arrows visible; the test treats the
            // first and last rectangles as the left and right arrows.
            var bar = new BRAVOZAHorizontalToolbar { Width = 234, NoOfButtons = 4 };
            form.Controls.Add(bar);
            form.Show();
            bar.SelectedButtonIndex = -1;
            var places = (System.Drawing.Rectangle[])typeof(BRAVOZAHorizontalToolbar)
                .GetField("_toolbarButtonsRects", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(bar);
            Assert.True(bar.IsScrollbarVisible);
            Action<int> touch = i => Tap(bar, places[i].Left + places[i].Width / 2, places[i].Top + places[i].Height / 2);
            int left = 0, right = places.Length - 1;
            // The right arrow with no selection must keep -1. After the left arrow, place 1
            // selects button 0, and two scrolls right then two left must keep it.
            touch(right);
            Assert.Equal(-1, bar.SelectedButtonIndex);
            touch(left);
            touch(1);
            Assert.Equal(0, bar.SelectedButtonIndex);
            touch(right);
            touch(right);
            touch(left);
            touch(left);
            Assert.Equal(0, bar.SelectedButtonIndex);
        }
    }
}
