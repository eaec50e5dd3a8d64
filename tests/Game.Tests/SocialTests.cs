using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Friends, fleet, chat, achievements and titles, from the main menu as a user presses them.
public class SocialTests
{
    static MainMenuPanelManager Menu { get { return MainMenuPanelManager.Instance; } }

    // Opens a panel by its handler and runs frames until the switch has finished.
    static T Open<T>(System.Action press) where T : BasePanel
    {
        press();
        Assert.True(Harness.Run(() => Harness.Find<T>() != null && !Menu.IsLock && !LoadingSpinner.Instance.obj.activeSelf));
        return Harness.Find<T>();
    }

    // Runs frames until no request is in flight.
    static void Settle() { Harness.Run(() => !NetworkManager.Instance.waitingRecv && !LoadingSpinner.Instance.obj.activeSelf); EngineHost.RunFrames(3); }

    // A user's tap on a widget bound by name (the fleet screens keep their buttons private).
    static void Press(Component screen, string button) { Harness.Field<UIButton>(screen, button).OnClick(); }

    static T Row<T>(CustomDraggablePanel list, int index) where T : Component { return list.List[index].Target.GetComponent<T>(); }

    // Another player on the stand-in: logged in with its own key, sending a request of its own.
    static string OtherPlayer(string nick)
    {
        string key = nick + System.Guid.NewGuid().ToString("N");
        Harness.Server.Answer(new MSGCM_Login { m_Data = { szLoginKey = key } }.SerializeField());
        Harness.Server.Accounts[key].szNickName = nick;
        return key;
    }

    static IDictionary As(string key, Protocol request)
    {
        ((_MSGHeader)request.GetType().GetField("MSGHeader").GetValue(request)).szSession0 = Harness.Server.Accounts[key].m_Data.szSession0;
        return Harness.Server.Answer(request.SerializeField());
    }

    [Fact]
    public void FleetIsMadeListedNoticedAndLeft()
    {
        Harness.LoginToMainMenu();
        Harness.Run(() => !Menu.IsLock);
        string bravos = "Bravos" + Harness.Server.Accounts.Count;
        As(OtherPlayer("Bravo"), new MSGCM_Fleet_Make { m_Data = { szFleetName = bravos, nMarkIdx = 10, nCountryCode = 1 } });

        // No fleet: the community screen opens the fleet list, which lists the other player's fleet.
        UI_016_200_FleetList list = Open<UI_016_200_FleetList>(Open<Community_Panel>(Menu.OnClickedFriendTab).OnClicked_FleetBtn);
        Settle();
        CustomDraggablePanel rows = Harness.Field<CustomDraggablePanel>(list, "drg_Groupitem");
        Assert.Contains(rows.List, r => Harness.Field<UILabel>(r.Target.GetComponent<UI_016_201_FleetList_Groupitem>(), "lbl_Name").text == bravos);

        // Create: name, insignia and country from their popups, then confirm twice.
        Press(list, "btn_Create");
        UI_016_300_FleetCreate create = Open<UI_016_300_FleetCreate>(CommonPopup.Instance.ClickedConfirmBtn);
        Harness.Field<UIInput>(create, "ipt_FleetName").value = "Aces" + bravos;
        PickInsigniaAndCountry(create);
        Press(create, "btn_Confirm");
        CommonPopup.Instance.ClickedConfirmBtn();
        Settle();
        Assert.Equal("Aces" + bravos, UserData.Instance.m_UserFleetInfo.szName);

        // A member: the community screen opens the fleet main screen; the notice is set from its popup.
        Assert.True(Harness.Run(() => Menu.CurrentPanel == PanelNames.PANEL_MAIN && !Menu.IsLock));
        UI_016_000_FleetMain main = Open<UI_016_000_FleetMain>(Open<Community_Panel>(Menu.OnClickedFriendTab).OnClicked_FleetBtn);
        Settle();
        Press(main, "btn_Notice");
        var notice = Harness.Find<UI_016_950_FleetPopup_Notice>();
        Harness.Field<UIInput>(notice, "ipt_Contents").value = "Meet at nine";
        Press(notice, "btn_Modified");
        Settle();
        Assert.Equal("Meet at nine", UserData.Instance.m_FleetInfo.m_Notice.szNotice);

        // Leaving: the member screen, the master's own row, where only "expel" is open, confirm.
        Press(main, "btn_Member");
        UI_016_010_FleetMember members = Open<UI_016_010_FleetMember>(() => { });
        Settle();
        Press(Row<UI_016_011_FleetMember_MemberItem>(Harness.Field<CustomDraggablePanel>(members, "drg_MemberList"), 0), "btn_Manage");
        var grade = Harness.Find<UI_016_910_FleetPopup_Grade>();
        Press(grade, "btn_Member");     // refused: a master's own grade cannot change
        Assert.Equal(0, Harness.Field<int>(grade, "nSelectType"));
        Press(grade, "btn_Banned");
        Press(grade, "btn_Confirm");
        CommonPopup.Instance.ClickedConfirmBtn();
        Settle();
        Assert.Equal(-1, UserData.Instance.m_UserFleetInfo.nIdx);
        Assert.DoesNotContain(Harness.Server.Accounts.Values, a => a.m_FleetInfo.szName == "Aces" + bravos);
    }

    static void PickInsigniaAndCountry(UI_016_300_FleetCreate create)
    {
        Press(create, "btn_Mark");
        var insignia = Harness.Find<UI_016_920_FleetPopup_Insignia>();
        EngineHost.RunFrames(2);
        Press(Row<UI_016_921_FleetPopup_Insignia_InsigniaIcon>(Harness.Field<CustomDraggablePanel>(insignia, "drg_InsigniaList"), 1), "btn_FrameBG");
        Press(insignia, "btn_Confirm");
        Press(create, "btn_Country");
        var country = Harness.Find<UI_016_930_FleetPopup_Country>();
        EngineHost.RunFrames(2);
        Press(Row<UI_016_931_FleetPopup_Country_CountryIcon>(Harness.Field<CustomDraggablePanel>(country, "drg_CountryList"), 2), "btn_FrameBG");
        Press(country, "btn_Confirm");
    }

    // A fleet's name typed after the insignia and country are picked is the name sent.
    [Fact]
    public void FleetNameTypedAfterThePicksIsSent()
    {
        Harness.LoginToMainMenu();
        Harness.Run(() => !Menu.IsLock);
        UI_016_200_FleetList list = Open<UI_016_200_FleetList>(Open<Community_Panel>(Menu.OnClickedFriendTab).OnClicked_FleetBtn);
        Settle();
        Press(list, "btn_Create");
        UI_016_300_FleetCreate create = Open<UI_016_300_FleetCreate>(CommonPopup.Instance.ClickedConfirmBtn);
        PickInsigniaAndCountry(create);
        string name = "Late" + Harness.Server.Accounts.Count;
        Harness.Field<UIInput>(create, "ipt_FleetName").value = name;
        Press(create, "btn_Confirm");
        CommonPopup.Instance.ClickedConfirmBtn();
        Settle();
        Assert.Equal(name, UserData.Instance.m_UserFleetInfo.szName);
    }

    [Fact]
    public void FriendIsSearchedAskedAcceptedAndDeleted()
    {
        Harness.LoginToMainMenu();
        Harness.Run(() => !Menu.IsLock);
        string keyA = Protocol.LoginKey, keyB = OtherPlayer("Bravo");

        // A: friend tab, community, friend list, search tab; an empty name sends nothing.
        Open<FriendListPanel>(Open<Community_Panel>(Menu.OnClickedFriendTab).OnClicked_FriendBtn);
        FriendSearchPanel search = Open<FriendSearchPanel>(Menu.friendMenu.OnClickedSearchFriendBtn);
        Settle();
        search.inputLabel.text = "";
        search.OnClickedSearchBtn();    // an empty name is refused before any request
        Assert.False(LoadingSpinner.Instance.obj.activeSelf || NetworkManager.Instance.waitingRecv);
        search.GetComponentInChildren<UIInput>().value = Harness.Server.Accounts[keyB].szNickName = "Bravo" + Harness.Server.Accounts.Count;
        search.OnClickedSearchBtn();
        Settle();
        FriendListItem row = search.dragPanel.List.Single().Target.GetComponent<FriendListItem>();
        Assert.Equal(search.inputLabel.text, row.NickNameLabel.text);
        row.OnClickedMidBtn();
        CommonPopup.Instance.ClickedConfirmBtn();
        Settle();
        Assert.Contains(Harness.Server.Accounts[keyB].m_Friendz_Req.Values, f => f.szLoginKey == keyA);

        // B logs in on this device and accepts on the request tab, then deletes A from the list.
        NetworkManager.Login(keyB, "", p => { });
        Settle();
        FriendRequestAcceptPanel accept = Open<FriendRequestAcceptPanel>(Menu.friendMenu.OnClickedRequestAcceptBtn);
        accept.dragPanel.List.Single().Target.GetComponent<FriendListItem>().OnClickedTopBtn();
        CommonPopup.Instance.ClickedConfirmBtn();
        Settle();
        Assert.Single(UserData.Instance.Friends);
        FriendListPanel list = Open<FriendListPanel>(Menu.friendMenu.OnClickedFriendListBtn);
        list.dragPanel.List.Single().Target.GetComponent<FriendListItem>().OnClickedMidBtn();
        CommonPopup.Instance.ClickedConfirmBtn();
        Settle();
        Assert.Empty(UserData.Instance.Friends);
        Assert.Empty(Harness.Server.Accounts[keyA].m_Friendz);
    }

    [Fact]
    public void ChatLineIsSentAndAnotherPlayersLineComesWithTheNextPoll()
    {
        Harness.LoginToMainMenu();
        var kinds = new List<string>();
        var poll = Harness.Server.Handlers[typeof(MSGCM_SystemMsg)];
        var send = Harness.Server.Handlers[typeof(MSGCM_CHAT_SEND)];
        Harness.Server.Handlers[typeof(MSGCM_SystemMsg)] = (q, r) => { kinds.Add("poll " + ((MSGCM_SystemMsg)q).m_Data.nChatKind); poll(q, r); };
        Harness.Server.Handlers[typeof(MSGCM_CHAT_SEND)] = (q, r) => { kinds.Add("send " + ((MSGCM_CHAT_SEND)q).m_Data.m_Chat.nChatKind); send(q, r); };
        try
        {
            ChatBoxUI chat = Menu.chatBoxUI;
            System.Func<string, bool> shown = text => chat.table.GetComponentsInChildren<ChatItem>().Any(i => i.label.text.Contains(text));
            chat.Show();
            Settle();
            chat.inputLabel.GetComponentInParent<UIInput>().value = "hello fleet";
            chat.OnSendBtnClicked();
            Settle();
            Assert.True(Harness.Run(() => shown("hello fleet"), 100));

            As(OtherPlayer("Bravo"), new MSGCM_CHAT_SEND { m_Data = { m_Chat = { szChat = "hi all", nChatKind = 3 } } });
            Assert.True(Harness.Run(() => shown("hi all"), 600));
            // The general channel is polled as -1 but sent to as 3.
            Assert.Contains("poll -1", kinds);
            Assert.Equal(new[] { "send 3" }, kinds.Where(k => k.StartsWith("send") || k == "poll 3").Distinct());
        }
        finally
        {
            Harness.Server.Handlers[typeof(MSGCM_SystemMsg)] = poll;
            Harness.Server.Handlers[typeof(MSGCM_CHAT_SEND)] = send;
        }
    }

    [Fact]
    public void AchievementIsClaimedAndItsTitleSet()
    {
        Harness.LoginToMainMenu();
        Harness.Run(() => !Menu.IsLock);
        // A player who has asked five friends (achievement 2) logs in on this device and goes home.
        string key = OtherPlayer("Charlie");
        Harness.Server.Accounts[key].m_Data.nTotal_InviteBuddy = 5;
        for (int i = 0; i < 2; i++)
            Harness.Server.Accounts[key].m_DailyAchievementz["nIdx" + i] = new _UserDailyWeeklyAchievement { nIdx = i };
        NetworkManager.Login(key, "", p => { });
        Settle();
        MainPanel home = Open<MainPanel>(Menu.OnClickMainTab);

        AchievementPanel panel = Open<AchievementPanel>(home.OnClickAchievementBtn);
        AchievementItem item = panel.dragPanel.List.Select(r => r.Target.GetComponent<AchievementItem>()).Single(i => i.TakeRewardBtnObj.activeSelf);
        item.OnClickTakeRewardBtn();
        Settle();
        Assert.Contains(2, UserData.Instance.Achievements);
        Assert.Contains(3, UserData.Instance.PlayerTitles);

        Menu.TitlePopup.Show();     // what the profile's title button calls
        Harness.Run(() => Menu.TitlePopup.dragPanel.List.Count == 2);
        Menu.TitlePopup.dragPanel.List[1].Target.GetComponent<TitleItem>().OnClicked();
        Menu.TitlePopup.OnClickConfirmBtn();
        Settle();
        Assert.Equal(3, UserData.Instance.PlayerTitleIdx);
        Assert.Equal(3, Harness.Server.Accounts[key].m_Data.nPlayerTitleInfoIdx);

        // Daily entries: only the day of the month is compared, so one dated this day of another month is listed
        // and one dated another day is not.
        var daily = AchievementHelper.GetDailyAchievementInfoz();
        System.DateTime lastMonth = LAUtils.CurrentDateTime.AddMonths(-1);
        daily[0].nStart_Month = lastMonth.Month;
        daily[1].nStart_Day = LAUtils.CurrentDateTime.AddDays(1).Day;
        panel.OnClickedBasicTab();
        panel.OnClickedDailyTab();
        Assert.Single(panel.dragPanel.List);
    }

    static string Recommended(string loginKey, long lastRecv, string nick)
    {
        var f = new _Friend { szLoginKey = loginKey, szNickName = nick };
        f.m_Data.nLastRecvTime = lastRecv;
        return MiniJSON.Json.Serialize(f.SerializeField());
    }

    [Fact]
    public void RecommendsAreDedupedByLoginKeyKeepingTheLatest()
    {
        Harness.LoginToMainMenu();
        var reply = new MSGSM_Buddyz_Recommend();
        reply.m_Data.Buddyz["all"] = new List<string> { Recommended("k1", 1, "old"), Recommended("k2", 1, "other"), Recommended(Protocol.LoginKey, 9, "me") };
        reply.m_Data.Buddyz["today"] = new List<string> { Recommended("k1", 5, "new"), Recommended("k2", 0, "older") };
        reply.PostProcess();
        Assert.Equal(new[] { "other", "new" }, UserData.Instance.FriendRecommend.Select(f => f.nickName));
    }

    // The fleet screens bind private fields to children named <screen>_<field's second part>_<type suffix>, in groups
    // by the field's exact type: a label and an input of the same part each get their own child, a child of another
    // screen is skipped, and a button child without a UIButton gets one.
    [Fact]
    public void FleetWidgetsAreBoundByNameSuffixPerExactType()
    {
        Harness.Boot();
        GameObject root = new GameObject("Notice");
        System.Func<string, System.Type[], GameObject> child = (name, types) => { var go = new GameObject(name, types); go.transform.parent = root.transform; return go; };
        GameObject contentsLabel = child("Notice_Contents_Lbl", new[] { typeof(UILabel) });
        GameObject contentsInput = child("Notice_Contents_Ipt", new[] { typeof(UIInput) });
        GameObject close = child("Notice_Close_Btn", new System.Type[0]);
        child("Join_Title_Lbl", new[] { typeof(UILabel) });
        UI_016_950_FleetPopup_Notice notice = root.AddComponent<UI_016_950_FleetPopup_Notice>();

        Assert.Same(contentsLabel.GetComponent<UILabel>(), Harness.Field<UILabel>(notice, "lbl_Contents"));
        Assert.Same(contentsInput.GetComponent<UIInput>(), Harness.Field<UIInput>(notice, "ipt_Contents"));
        Assert.Same(close.GetComponent<UIButton>(), Harness.Field<UIButton>(notice, "btn_Close"));
        Assert.NotNull(close.GetComponent<UIButton>());
        Assert.Null(Harness.Field<UILabel>(notice, "lbl_Title"));
        UnityEngine.Object.Destroy(root);
    }
}
