/*
 * Tests drive NetworkManager against Harness.Server, an in-process game server whose fields and
 * per-message Handlers dictionary the tests change and then put back in finally blocks, so later
 * tests see the defaults. Most tests first open the login screen, accept the EULA and wait for
 * LoginUI's private versionCheck flag, so the screen's own version exchange is over before the
 * test sends its own requests. The last test skips the network and feeds Protocol.Process
 * hand-written JSON replies that Reply wraps in a successful header.
 */
using System.Collections;
using UnityEngine;
using Xunit;

// NetworkManager's requests to the game server and its replies.
public class NetworkTests
{
    [Fact]
    public void AWrapperRequestReachesTheServerAndTheCallbackGetsItsReply()
    {
        Harness.OpenLogin().OnClickAgree();
        // Waiting for versionCheck makes sure the login screen's own Version request has finished,
        // so the reply caught below can only belong to this test's call.
        Assert.True(Harness.Run(() => Harness.Field<bool>(Harness.Find<LoginUI>(), "versionCheck")));
        // 7 differs from the default of 1 restored in finally, so the assertion on nInfozVersion
        // proves the value came from this server setting.
        Harness.Server.InfozVersion = 7;
        try
        {
            Protocol reply = null;
            // The callback gets the reply typed as the base Protocol; storing it gives the wait
            // below something to poll.
            NetworkManager.Version(p => reply = p);
            Assert.True(Harness.Run(() => reply != null));
            // IsType checks the exact reply type and returns it already cast.
            MSGSM_Version version = Assert.IsType<MSGSM_Version>(reply);
            Assert.True(version.MSGHeader.bResult);
            Assert.Equal(7, version.m_Data.GlobalData.nInfozVersion);
            // Every bundle version the server holds comes back as one AssetBundleData entry.
            Assert.Equal(Harness.Server.BundleVersions.Count, version.m_Data.AssetBundleData.Count);
        }
        finally
        {
            Harness.Server.InfozVersion = 1;
        }
    }

    // A known kind opens its popup; an unknown one sends the bug report; neither reaches the callback.
    [Fact]
    public void AFailedReplyWithAKindTakesTheErrorPathInsteadOfTheCallback()
    {
        Harness.OpenLogin().OnClickAgree();
        Assert.True(Harness.Run(() => Harness.Field<bool>(Harness.Find<LoginUI>(), "versionCheck")));
        var handlers = Harness.Server.Handlers;
        // The original handler is kept so finally can put it back.
        var version = handlers[typeof(MSGCM_Version)];
        // The throwing handler captures this variable, so setting kind to 999 later changes what
        // it throws without registering it again.
        int kind = 5;
        bool called = false, reported = false;
        handlers[typeof(MSGCM_Version)] = (q, r) => { throw new GameServer.ServerError(kind); };
        // Records whether the client sent a bug report for a failed reply.
        handlers[typeof(MSGCM_Dev_Client_BugReport)] = (q, r) => reported = true;
        try
        {
            NetworkManager.Version(p => called = true);
            // With kind 5 the client is expected to open the popup titled with the
            // Shop_InsufficientCash_PopupTitle string.
            Assert.True(Harness.Run(() => CommonPopup.Instance.Show));
            Assert.Equal(LanguageData.UIString(LanguageKey.Shop_InsufficientCash_PopupTitle), CommonPopup.Instance.Title);
            // Closing the popup here lets the later check of Show prove that kind 999 opens none.
            CommonPopup.Instance.ClickedCancelBtn();

            kind = 999;
            NetworkManager.Version(p => called = true);
            Assert.True(Harness.Run(() => reported));
            Assert.False(CommonPopup.Instance.Show);
            // called stayed false across both requests, so neither failure reached the callback.
            Assert.False(called);
        }
        finally
        {
            handlers[typeof(MSGCM_Version)] = version;
            // The bug-report handler is removed rather than restored, leaving the dictionary
            // without that entry.
            handlers.Remove(typeof(MSGCM_Dev_Client_BugReport));
        }
    }

    // The server picked from the list serves the whole run; a refusal finds its string.
    [Fact]
    public void TheChosenServerIsKeptAfterLoginAndARefusalFindsItsString()
    {
        Harness.LoginToMainMenu();
        // Both singletons share one GameObject.
        Assert.Same(GlobalVariables.Instance.gameObject, NetworkManager.Instance.gameObject);
        // The address in use after login is the harness server's loopback address and port, the
        // entry picked from the server list.
        Assert.Equal("127.0.0.1:" + Harness.Server.Port, NetworkManager.Instance.Url + ":" + NetworkManager.Instance.Port);
        var log = new System.IO.StringWriter();
        var console = System.Console.Out;
        // Console output is captured to read the client's error log; finally restores the old
        // writer even when the wait fails.
        System.Console.SetOut(log);
        try
        {
            // The server refuses this request, and the client logs "Error: " followed by the
            // Refused value.
            NetworkManager.UpgradeActiveSkill(-5, 0, p => { });
            Assert.True(Harness.Run(() => log.ToString().Contains("Error: " + GameServer.Server.Refused)));
        }
        finally
        {
            System.Console.SetOut(console);
        }
        // The refusal's text was found in the language table; a missing entry would have logged
        // "can't find string".
        Assert.DoesNotContain("can't find string", log.ToString());
    }

    // A gacha draw reaches the main menu's ticker as the stand-in's system line (kind 0).
    [Fact]
    public void AGachaDrawShowsOnTheTicker()
    {
        // Sets the account's cash to 100 before logging in, so the paid draw below has cash to
        // spend.
        EconomyTests.LoginWith(pc => pc.m_Data.nCash = 100);
        MainMenuPanelManager menu = MainMenuPanelManager.Instance;
        // The menu has to show a panel and be unlocked before the tab click is issued.
        Assert.True(Harness.Run(() => menu.CurrentPanel != "" && !menu.IsLock, 600));
        menu.OnClickGachaTab();
        Assert.True(Harness.Run(() => menu.CurrentPanel == PanelNames.PANEL_GACHA && !menu.IsLock, 600));
        Harness.Find<GachaPanel>().OnClickedRareOnceBtn();
        // Confirms the purchase popup that the draw button opens.
        CommonPopup.Instance.ClickedConfirmBtn();
        AutoScrollMessage ticker = Harness.Find<AutoScrollMessage>();
        // Only the text before the first '{' placeholder is compared, since the rest is filled at
        // runtime; for "A {0} B" the match is "A ".
        string line = LanguageData.UIString(LanguageKey.SystemMsg_Gacha).Split('{')[0];
        // The ticker scrolls through two labels, so the line may be on either.
        Assert.True(Harness.Run(() => ticker.label_1.text.Contains(line) || ticker.label_2.text.Contains(line), 3000));
    }

    [Fact]
    public void ProcessFillsNestedClassesListsAndStringKeyedDictionaries()
    {
        Harness.Boot();
        var version = (MSGSM_Version)Protocol.Process(new MSGCM_Version(), Reply(
            @"{'GlobalData': {'nMajorVersion': 37, 'nInfozVersion': 4},
               'AssetBundleData': {'Fonts': {'nIdx': 2, 'szName': 'Fonts', 'nVersion': 3}}}"));
        Assert.True(version.MSGHeader.bResult);
        Assert.Equal(4, version.m_Data.GlobalData.nInfozVersion);
        Assert.Equal(3, version.m_Data.AssetBundleData["Fonts"].nVersion);

        // The list is filled whole; PostProcess passes on only live servers whose name has the key.
        string key = ServerKey.serverKey;
        var info = (MSGSM_ServerInfo)Protocol.Process(new MSGCM_ServerInfo(), Reply(
            @"{'nServerTime': 100000, 'ServerList': [
                {'nIdx': 1, 'szServerName': '" + key + @"_A', 'szIP': '127.0.0.1', 'nPort': " + Harness.Server.Port + @", 'KeepAlive': 99000},
                {'nIdx': 2, 'szServerName': 'Other', 'szIP': '127.0.0.1', 'KeepAlive': 99000},
                {'nIdx': 3, 'szServerName': '" + key + @"_C', 'szIP': '127.0.0.1', 'KeepAlive': 40000}]}"));
        // ConvertAll maps each entry to its nIdx; all three entries are kept in order, whatever
        // their names or KeepAlive values.
        Assert.Equal(new[] { 1, 2, 3 }, info.m_Data.ServerList.ConvertAll(s => s.nIdx));
        Assert.Equal("127.0.0.1", info.m_Data.ServerList[0].GetIP());
        // Of the three, only server 1 reaches ServerInfoz: server 2 lacks the key in its name, and
        // server 3 has the key but a KeepAlive of 40000 against nServerTime 100000.
        Assert.Equal(new[] { 1 }, NetworkManager.Instance.ServerInfoz.ConvertAll(s => s.nIdx));
    }

    /// <summary>
    /// Wraps data in a successful MSGHeader as m_Data and returns MiniJSON's dictionary form, which
    /// Process reads; single quotes become double quotes so tests can write JSON in verbatim
    /// strings, which means data cannot hold a literal apostrophe.
    /// </summary>
    static IDictionary Reply(string data)
    {
        string json = "{\"MSGHeader\": {\"bResult\": true, \"nTimeStamp\": 1}, \"m_Data\": " + data.Replace('\'', '"') + "}";
        return (IDictionary)MiniJSON.Json.Deserialize(json);
    }
}
