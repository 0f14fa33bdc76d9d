/*
 * Holds global style settings: two freely settable colors, and a new/old style switch from which
 * the resource name prefix, color scheme and icon size are derived.
 */
using System.Drawing;

namespace VelmeTro.QVGACompactGUI
{
  public class CurrentStyleAssemblyName
  {
    private static bool _isNewStyle;

    private static Color _panelBackColor = Color.FromArgb(212, 211, 204);
    public static Color PanelBackColor
    {
      get { return _panelBackColor; }
      set { _panelBackColor = value; }
    }

    private static Color _lineBackColor = Color.FromArgb(108, 108, 108);
    public static Color LineBackColor
    {
      get { return _lineBackColor; }
      set { _lineBackColor = value; }
    }

    static CurrentStyleAssemblyName()
    {
      // Setting the property, not the field, runs UpdateStyle, so the derived values are filled
      // before any static member is read.
      IsNewStyle = true;
    }

    public static bool IsNewStyle
    {
      get { return _isNewStyle; }
      // Every assignment reruns UpdateStyle, even one that repeats the current value.
      set { _isNewStyle = value; UpdateStyle(); }
    }

    /// <summary>
    /// Set only by UpdateStyle: 58 for the new style, 48 for the old.
    /// </summary>
    public static int IconSize { get; private set; }

    public static string CurrentAssemblyName { get; private set; }

    public static Color CurrentColorScheme { get; private set; }

    private static void UpdateStyle()
    {
      if (IsNewStyle == true)
      {
        // CurrentAssemblyName is used as the prefix of embedded resource names, e.g.
        // "VelmeTro.QVGACompactGUI.NewStyle.2TextLinesButton_standard.png".
        CurrentAssemblyName = "VelmeTro.QVGACompactGUI.NewStyle";
        CurrentColorScheme = Color.FromArgb(216, 216, 216);
        IconSize = 58;
      }
      else
      {
        CurrentAssemblyName = "VelmeTro.QVGACompactGUI.OldStyle";
        CurrentColorScheme = Color.FromArgb(165, 166, 161);
        IconSize = 48;
      }
    }
  }
}
