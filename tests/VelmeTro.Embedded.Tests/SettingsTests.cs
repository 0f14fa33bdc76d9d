/*
 * Checks that a favourite language set for the current user is stored under that user's name and
 * restores the earlier value afterwards.
 */
using VelmeTro.WinCE.HelperClasses;
using Xunit;

/// <summary>The panel's user preferences, in the device folder (MONO_IOMAP=all).</summary>
public class SettingsTests
{
    [Fact]
    public void FavoriteLanguageIsKeptForTheUser()
    {
        TCPUser user = Global.theUserManager.CurrentUser;
        string earlier = user.FavoriteLanguage;
        try
        {
            user.FavoriteLanguage = "fr";
            // A fresh TCPUser with the same name must read back fr, while a different name still
            // gets the default en.
            Assert.Equal("fr", new TCPUser(user.Name, TCPUserLevel.User).FavoriteLanguage);
            Assert.Equal("en", new TCPUser("Someone else", TCPUserLevel.User).FavoriteLanguage);
        }
        finally
        {
            user.FavoriteLanguage = earlier;
        }
    }
}
