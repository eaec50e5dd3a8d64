/*
 * Tests run the login scene against Harness.Server until MainMenu loads, compare the client's
 * session and UserData with the server's account, and cover saved-login restarts and the
 * version-block popup; the server fields they change are put back in finally blocks.
 */
using UnityEngine;
using Xunit;

// The login scene through the EULA, server list, version, bundles, tables and login to MainMenu.
public class StartChainTests
{
    [Fact]
    public void GuestLoginReachesMainMenuWithTheServersAccount()
    {
        Harness.LoginToMainMenu();
        Assert.Equal("MainMenu", EngineHost.CurrentScene);
        Assert.True(Harness.Run(() => MainMenuPanelManager.Instance.CurrentPanel == PanelNames.PANEL_TITLE));
        // The server's account for this login is looked up by the client's LoginKey, so every
        // field below is compared with the same record.
        _PCInfo account = Harness.Server.Accounts[Protocol.LoginKey];
        Assert.Equal(account.m_Data.szSession0, Protocol.Session0);
        Assert.Equal(account.nIdx, UserData.Instance.Idx);
        Assert.Equal(account._id, UserData.Instance.Id);
        Assert.Equal(account.m_Data.nGhem, UserData.Instance.Money);
        Assert.Equal(account.m_Data.nCash, UserData.Instance.Cash);
        Assert.NotEmpty(UserData.Instance.Cards);
        Assert.Equal(account.m_PlayerCardInven.Count, UserData.Instance.Cards.Count);
        // Saved only once the server accepted the login.
        Assert.True(GlobalVariables.IsAutoLogin());
    }

    [Fact]
    public void ASecondStartSkipsTheAcceptedEulaAndLogsInAgain()
    {
        Harness.LoginToMainMenu();
        // Reopening with the persistent data path reuses what the first login saved, including the
        // EULA acceptance.
        LoginUI login = Harness.OpenLogin(EngineHost.PersistentDataPath);
        Assert.True(Harness.Run(() => Harness.Field<bool>(login, "versionCheck")));
        Assert.False(login.Eula.activeSelf);
        login.LoginGuest();
        Assert.True(Harness.Run(() => EngineHost.CurrentScene == "MainMenu", 6000));
    }

    [Fact]
    public void AMajorVersionAboveTheClientsStopsAtTheUpdatePopup()
    {
        // Opened without a saved path, the EULA is shown as on a first run.
        LoginUI login = Harness.OpenLogin();
        GameServer.Server server = Harness.Server;
        var handleLogin = server.Handlers[typeof(MSGCM_Login)];
        bool loginSent = false;
        // The wrapper records whether a login request ever arrives while still answering it
        // through the original handler.
        server.Handlers[typeof(MSGCM_Login)] = (q, r) => { loginSent = true; handleLogin(q, r); };
        // One major version above the client's is enough to block the start.
        server.MajorVersion = VersionHelper.ClientMajorVersion + 1;
        try
        {
            login.OnClickAgree();
            Assert.True(Harness.Run(() => CommonPopup.Instance.Show));
            Assert.Equal(LanguageData.UIString(LanguageKey.Error_Version_Desc), CommonPopup.Instance.Desc);
            login.LoginGuest();
            EngineHost.RunFrames(60);
            Assert.False(Harness.Field<bool>(login, "versionCheck"));
            Assert.False(loginSent);
            // While the update popup is up, LoginGuest sends nothing: versionCheck stays false and
            // the scene does not change.
            Assert.Equal(Scenes.First, EngineHost.CurrentScene);
            // The popup's only button opens the store page and quits.
            CommonPopup.Instance.ClickedCancelBtn();
            Assert.True(EngineHost.QuitRequested);
        }
        finally
        {
            // Version and handler are restored so later tests can log in again.
            server.MajorVersion = VersionHelper.ClientMajorVersion;
            server.Handlers[typeof(MSGCM_Login)] = handleLogin;
        }
    }

    // A player whose last login was through Facebook: the failed sign-in at the next start shows the login buttons.
    [Fact]
    public void AFailedFacebookAutoLoginShowsTheLoginButtons()
    {
        Harness.OpenLogin().OnClickAgree();
        GlobalVariables.AutoLogin(true);
        GlobalVariables.LoginSite(GlobalVariables.LoginSiteType.Facebook);
        // The auto-login flag and Facebook site saved above are read back when the screen reopens
        // from persistent data.
        LoginUI login = Harness.OpenLogin(EngineHost.PersistentDataPath);
        Assert.True(Harness.Run(() => Harness.Field<bool>(login, "versionCheck")));
        // An active googleLoginBtn shows that the login buttons came up after the failed sign-in.
        Assert.True(login.googleLoginBtn.activeSelf);
    }
}
