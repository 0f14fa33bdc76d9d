using System.IO;
using VelmeTro.WinCE.HelperClasses;
using Xunit;

/// <summary>The panel's settings and user preferences, in the device folder (MONO_IOMAP=all).</summary>
public class SettingsTests
{
    [Fact]
    public void AppSettingsAreSavedAndLoadedBack()
    {
        string file = (Global.sPath_Root + @"\AppSettings.xml").Replace('\\', '/');
        byte[] earlier = File.Exists(file) ? File.ReadAllBytes(file) : null;
        int brightness = AppSettings.DisplayBrightnes;
        bool newStyle = AppSettings.NewStyle;
        try
        {
            AppSettings.DisplayBrightnes = 9;
            AppSettings.NewStyle = true;
            AppSettings.Save();
            AppSettings.DisplayBrightnes = 3;
            AppSettings.NewStyle = false;
            AppSettings.Load();
            Assert.Equal(9, AppSettings.DisplayBrightnes);
            Assert.True(AppSettings.NewStyle);
            Assert.Contains("<DisplayBrightnes>9</DisplayBrightnes>", File.ReadAllText(file));
        }
        finally
        {
            if (earlier != null)
                File.WriteAllBytes(file, earlier);
            else
                File.Delete(file);
            AppSettings.DisplayBrightnes = brightness;
            AppSettings.NewStyle = newStyle;
        }
    }

    [Fact]
    public void FavoriteLanguageIsKeptForTheUser()
    {
        TCPUser user = Global.theUserManager.CurrentUser;
        string earlier = user.FavoriteLanguage;
        try
        {
            user.FavoriteLanguage = "fr";
            Assert.Equal("fr", new TCPUser(user.Name, TCPUserLevel.User).FavoriteLanguage);
            Assert.Equal("en", new TCPUser("Someone else", TCPUserLevel.User).FavoriteLanguage);
        }
        finally
        {
            user.FavoriteLanguage = earlier;
        }
    }
}
