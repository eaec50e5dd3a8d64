using System.Linq;
using UnityEngine;
using Xunit;

// The main menu's panel manager, first-run profile, home panel badges and the account popups.
public class MainMenuTests
{
    static MainMenuPanelManager Menu { get { return MainMenuPanelManager.Instance; } }

    static void Open(string panel)
    {
        Assert.True(Harness.Run(() => Menu.CurrentPanel == panel && !Menu.IsLock, 600), "panel " + panel + " not shown, at " + Menu.CurrentPanel);
        EngineHost.RunFrames(5);
    }

    // Logs a new account in (this machine's login key names one account on the server) and waits for the title.
    static void NewAccount(string nickname, int cards)
    {
        Harness.Boot();
        Harness.Server.Accounts.Clear();
        Harness.Server.StartNickname = nickname;
        try { Harness.LoginToMainMenu(cards); } finally { Harness.Server.StartNickname = ""; }
    }

    // Runs frames until the request in flight has been answered.
    static void Settle()
    {
        EngineHost.RunFrames(2);
        Assert.True(Harness.Run(() => !LoadingSpinner.Instance.obj.activeSelf, 600));
        EngineHost.RunFrames(5);
    }

    static void TypeNickname(InputUI input, string text)
    {
        input.GetComponentInChildren<UIInput>().value = text;
        UICamera.Notify(input.NickNameOKBtn.gameObject, "OnClick", null);
        Settle();
    }

    [Fact]
    public void NewAccountChoosesNicknameAndElementThenFliesTheTutorial()
    {
        NewAccount("", 0);
        Open(PanelNames.PANEL_TITLE);
        Harness.Find<TitlePanel>().OnClicked();
        Open(PanelNames.PANEL_INPUT);
        InputUI input = Harness.Find<InputUI>();
        Assert.Equal(0, TutorialUI.TutorialStep);

        TypeNickname(input, "");
        Assert.True(CommonPopup.Instance.Show);
        CommonPopup.Instance.ClosePopup();
        TypeNickname(input, "ThirteenChars");
        Assert.True(CommonPopup.Instance.Show);
        CommonPopup.Instance.ClosePopup();
        Assert.Equal("", Harness.Server.Accounts[Protocol.LoginKey].szNickName);

        TypeNickname(input, " Ace \t Pilot");
        Assert.Equal("Ace Pilot", Harness.Server.Accounts[Protocol.LoginKey].szNickName);
        Assert.Equal("Ace Pilot", UserData.Instance.Nickname);
        Assert.Equal(1, TutorialUI.TutorialStep);

        UICamera.Notify(input.ElementalBtns[1].gameObject, "OnClick", null);
        UICamera.Notify(input.ElementalBtns[1].gameObject, "OnClick", null);        // a double tap sends the element once
        Open(PanelNames.PANEL_MAIN);
        Assert.Equal(4, Harness.Server.Accounts[Protocol.LoginKey].m_PlayerCardInven.Count);     // the element's 2-star card, the tutorial's materials
        Assert.Equal(4, UserData.Instance.Cards.Count);

        // Step 30: home starts the scripted tutorial battle in "Game" with its fixed squad.
        Assert.True(Harness.Run(() => EngineHost.CurrentScene == "Game", 3000));
        Assert.Equal(MissionType.Tutorial, GlobalVariables.Instance.MissionType);
        Assert.Equal(new[] { 63, 91, -2, -2, -2, 75 }, GlobalVariables.Instance.CardIdxz);
        // Its first text closes itself after 2 s; then the tutorial waits for the player to drag the fighter.
        string drag = LanguageData.UIString(LanguageKey.Tutorial_New_12);
        Assert.True(Harness.Run(() => TutorialUI.Instance.TopTextLabel.text == drag, 3000));
        Assert.True(TutorialUI.Instance.FingerSprite.gameObject.activeSelf);
    }

    // An account that has played before (a nickname and its starter cards) taps the title into the home panel.
    static MainPanel Home()
    {
        NewAccount("Pilot", 2);
        Open(PanelNames.PANEL_TITLE);
        // MainPanel hides an offer for 30 minutes (of the day) after its close: these were closed long before, at any hour.
        GameData.popups.BuildPopupData(PopupGameData.PopupPos.Main);
        foreach (PopupInfozData p in GameData.popups.popupInfozDataList)
            PlayerPrefs.SetInt("DelayPopup_" + p.nIdx, (int)System.DateTime.Now.TimeOfDay.TotalMinutes - 31);
        Harness.Find<TitlePanel>().OnClicked();
        Open(PanelNames.PANEL_MAIN);
        Settle();
        return Harness.Find<MainPanel>();
    }

    static void Back()
    {
        Input.PressedKeys.Add(KeyCode.Escape);
        try { EngineHost.RunFrames(1); } finally { Input.PressedKeys.Remove(KeyCode.Escape); }
    }

    [Fact]
    public void HomeShowsTheAccountsBadgesAndTodaysLoginStamp()
    {
        MainPanel home = Home();
        // The day's attendance reward and a new account's four gifts wait unread in the gift box; 200 FP buy one friend gacha.
        Assert.Equal("5", home.noticeGift.numLabel.text);
        Assert.True(home.noticeGift.gameObject.activeSelf);
        Assert.True(home.noticeStory.activeSelf);
        Assert.True(Menu.noticeGachaObj.gameObject.activeSelf);
        Assert.Equal("1", Menu.noticeGachaObj.numLabel.text);
        Assert.True(Menu.TabBtns[(int)MainMenuTab.Main].IsSelected);
        // The first home visit of the login fetches the login events and stamps today.
        Assert.True(home.loginEventPopup.IsShow);
        Assert.Equal(90, UserData.Instance.GotLoginEvent.Count);
        Assert.True(home.loginEventPopup.todayItem.StampObj.activeSelf);
        Assert.False(home.loginEventPopup.tomorrowItem.StampObj.activeSelf);
        // Back closes the login event popup before anything else on home.
        Back();
        Assert.True(Harness.Run(() => !home.loginEventPopup.IsShow, 30));
        Assert.True(System.Array.Exists(Menu.PackagePopupObjs, p => p.activeSelf));
    }

    [Fact]
    public void TabsAndTheBackKeyFollowTheBackStack()
    {
        MainPanel home = Home();
        home.OnClickStoryBtn();
        Menu.OnClickMainTab();              // dropped: a switch is running
        Open(PanelNames.PANEL_QUEST);
        Back();
        Open(PanelNames.PANEL_MAIN);
        Assert.True(Menu.TabBtns[(int)MainMenuTab.Main].IsSelected);
        // On home, back first closes the open package offers one by one, then, with nothing behind home, asks to quit.
        System.Func<int> offers = () => System.Array.FindAll(Menu.PackagePopupObjs, p => p.activeSelf).Length;
        int open = offers();
        Assert.True(open > 0);
        Back();
        Assert.Equal(open - 1, offers());
        while (offers() > 0) Back();
        Assert.False(CommonPopup.Instance.Show);
        Back();
        Settle();
        Assert.True(CommonPopup.Instance.Show);
        Assert.Equal(PanelNames.PANEL_MAIN, Menu.CurrentPanel);
    }

    static PopupInfozData Offer(int idx, PopupGameData.PopupPos pos, int action)
    {
        return new PopupInfozData { nIdx = idx, nPos = (int)pos, nAction = action, nTargetIdx = 0, szTextureName = "ms_popup_bg0",
            nStart_Year = 2020, nStart_Month = 1, nStart_Day = 1, nEnd_Year = 2099, nEnd_Month = 12, nEnd_Day = 31 };
    }

    // An offer marked "not today" gives its slot to the next offer: that slot keeps no product of the hidden one,
    // on home and in the shop.
    [Fact]
    public void AnOfferHiddenTodayLeavesItsProductOutOfTheNextOffersSlot()
    {
        Home();
        PopupInfoz table = Harness.Field<PopupInfoz>(GameData.popups, "infoz");
        PopupInfozData[] rows = table.dataArray;
        // The list is walked from its end: the hidden product offer (action 0) comes before the shown one.
        table.dataArray = new[] { Offer(11, PopupGameData.PopupPos.Main, 1), Offer(12, PopupGameData.PopupPos.Main, 0),
            Offer(13, PopupGameData.PopupPos.Shop, 1), Offer(14, PopupGameData.PopupPos.Shop, 0) };
        try
        {
            foreach (int idx in new[] { 12, 14 }) PlayerPrefs.SetInt("NotPopup_" + idx, System.DateTime.Now.Day);
            foreach (int idx in new[] { 11, 13 }) PlayerPrefs.SetInt("DelayPopup_" + idx, (int)System.DateTime.Now.TimeOfDay.TotalMinutes - 31);
            Menu.OnClickShopTab();
            Open(PanelNames.PANEL_SHOP);
            Assert.True(Menu.PackagePopupObjs[0].activeSelf);
            Assert.Equal(-1, Menu.iapIdx[0]);
            Menu.OnClickMainTab();
            Open(PanelNames.PANEL_MAIN);
            Assert.True(Harness.Run(() => Menu.PackagePopupObjs[0].activeSelf));
            Assert.Equal(-1, Menu.iapIdx[0]);
        }
        finally { table.dataArray = rows; }
    }

    // A package offer's buttons pass their popup to the handler (NGUI's serialized argument): Close closes that
    // offer; home's mode buttons answer (PvP is locked below its rank).
    [Fact]
    public void PackageOfferAndModeButtonsAnswerPresses()
    {
        Home();
        int open = System.Array.FindIndex(Menu.PackagePopupObjs, p => p.activeSelf);
        UICamera.Notify(Menu.PackagePopupCloseButton[open].gameObject, "OnClick", null);
        Assert.False(Menu.PackagePopupObjs[open].activeSelf);
        UICamera.Notify(Harness.Find<MainPanel>().PVPBtnSprite.gameObject, "OnClick", null);
        Assert.Equal(LanguageData.UIString(LanguageKey.Notice_PVP), CommonPopup.Instance.Desc);
    }

    [Fact]
    public void AccountAndProfilePopupsShowTheAccount()
    {
        Home();
        Menu.ShowMyAccount();
        EngineHost.RunFrames(2);
        MyAccountPopup account = Menu.myAccountPopup;
        Assert.True(account.IsShow);
        Assert.Equal("Pilot", account.labelNickname.text);
        Assert.True(account.btnFacebookLink.gameObject.activeSelf);   // a guest may link an account
        account.OnClickedCloseBtn();
        Assert.Null(Menu.myAccountPopup);

        Menu.OnClickedRank();
        Assert.True(Menu.myInfoPopup.IsShow);
        Assert.Equal("Pilot", Menu.myInfoPopup.NickNameLabel.text);
        Back();
        Assert.False(Menu.myInfoPopup.IsShow);

        // The supply base opens at once; the server's answer (one reward an hour, three hours stored) fills it in.
        Harness.Server.Accounts[Protocol.LoginKey].m_OperationBaseInfo.OperationBaseTime -= 3 * 3600 * 1000L + 1000;
        Menu.ShowOperationBase();
        Assert.True(Menu.operationBasePopup.IsShow);
        Settle();
        Assert.Equal("1", Menu.operationBasePopup.LevelLabel.text);
        Assert.Equal("3", Menu.operationBasePopup.RewardNumLabel.text);
        Back();
        Assert.False(Menu.operationBasePopup.IsShow);
    }

    // The guided tutorial's achievement and title steps (7, 8), each prompt tapped and each highlighted button
    // pressed: the tutorial achievement is claimed, its title (2) chosen and set, and the tutorial goes on to the gacha (12).
    [Fact]
    public void GuidedTutorialClaimsTheAchievementAndSetsItsTitle()
    {
        NewAccount("Ace", 2);
        Harness.Server.Accounts[Protocol.LoginKey].m_Data.nTotal_Evolution = 1;     // the tutorial achievement: one evolve
        NetworkManager.Login(Protocol.LoginKey, "", p => { });
        Settle();
        TutorialUI.TutorialStep = 7;
        Open(PanelNames.PANEL_TITLE);
        Harness.Find<TitlePanel>().OnClicked();
        Assert.True(Harness.Run(() =>
        {
            TutorialData step = Harness.Field<TutorialData>(TutorialUI.Instance, "current");
            if (step != null && !Menu.IsLock && !LoadingSpinner.Instance.obj.activeSelf)
            {
                if (step.type == TutorialType.ShowText) TutorialUI.Instance.OnClickedScreen();
                else TutorialUI.Instance.OnClick();
            }
            return TutorialUI.TutorialStep == 12;
        }));
        Settle();
        Assert.Contains(1, UserData.Instance.Achievements);
        Assert.Equal(2, UserData.Instance.PlayerTitleIdx);
        Assert.Equal(2, Harness.Server.Accounts[Protocol.LoginKey].m_Data.nPlayerTitleInfoIdx);
    }

    // The guided tutorial from step 3 on home, each prompt tapped: hangar, upgrade (the starter card fed the
    // tutorial's material card 444), back home at step 4, hangar, evolve (the base card picked as a user picks it), and
    // home again at step 7 with the achievement prompt.
    [Fact]
    public void GuidedTutorialUpgradesAndEvolvesByTapsUpToTheAchievementPrompt()
    {
        NewAccount("Ace", 2);
        _PCInfo pc = Harness.Server.Accounts[Protocol.LoginKey];
        GameServer.Server.AddCard(pc, 444).nExp = GameData.levels.GetExp(20);     // the evolve step's material, as the element choice gives it
        GameServer.Server.AddCard(pc, 444);
        NetworkManager.Login(Protocol.LoginKey, "", p => { });
        Settle();
        TutorialUI.TutorialStep = 3;
        Open(PanelNames.PANEL_TITLE);
        Harness.Find<TitlePanel>().OnClicked();
        TutorialData step = null;
        Assert.True(Harness.Run(() =>
        {
            step = Harness.Field<TutorialData>(TutorialUI.Instance, "current");
            if (Menu.CurrentPanel == PanelNames.PANEL_CARD_EVOLVE_SELECT && !Menu.IsLock) return true;
            if (step == null || Menu.IsLock || LoadingSpinner.Instance.obj.activeSelf) return false;
            if (step.type == TutorialType.ShowText) TutorialUI.Instance.OnClickedScreen();
            else TutorialUI.Instance.OnClick();
            return false;
        }));
        Assert.Equal(4, TutorialUI.TutorialStep);
        int evolved = GameData.playingCards.GetPlayingCard(UserData.Instance.GetCard(1).cardInfoIdx).nEvolveIdx;
        Menu.cardList.Foreach(i => { if (i.Key == 1) i.OnClickCard(); });
        Menu.simpleCardInfo.OnClickSelectBtn();
        Assert.True(Harness.Run(() =>
        {
            step = Harness.Field<TutorialData>(TutorialUI.Instance, "current");
            if (TutorialUI.TutorialStep == 7) return Menu.CurrentPanel == PanelNames.PANEL_CARD_INFO && !Menu.IsLock;
            if (step != null && !Menu.IsLock) TutorialUI.Instance.OnClick();
            return false;
        }));
        // The evolved card's info is shown; the home tab brings step 7's first prompt.
        Menu.OnClickMainTab();
        Assert.True(Harness.Run(() => Harness.Field<TutorialData>(TutorialUI.Instance, "current") != null));
        Assert.Equal(LanguageData.TutorialString(LanguageKey.Tutor_27_0), Harness.Field<TutorialData>(TutorialUI.Instance, "current").text);
        // The material card went into the upgrade; the evolved card took the picked card's place in the squad.
        Assert.DoesNotContain(pc.m_PlayerCardInven.Values, c => c.nPlayerCardInfoIdx == 444);
        Assert.Contains(UserData.Instance.Formations[0], key => UserData.Instance.GetCard(key)?.cardInfoIdx == evolved);
    }

    // A login gives the day's daily and the week's weekly quests; a met quest is claimed and its reward (the row's
    // 100 ghem) waits in the gift box, an unmet one is refused.
    [Fact]
    public void QuestsAreListedAndAMetOneIsClaimedIntoTheGiftBox()
    {
        MainPanel home = Home();
        Harness.Server.Accounts[Protocol.LoginKey].m_Data.Daily_nTotal_NormalMissionClear = 3;     // daily quest 0: three clears
        NetworkManager.Login(Protocol.LoginKey, "", p => { });
        Settle();
        home.OnClickAchievementBtn();
        Open(PanelNames.PANEL_ACHIEVEMENT);
        AchievementPanel panel = Harness.Find<AchievementPanel>();
        AchievementItem[] rows = panel.dragPanel.List.Select(r => r.Target.GetComponent<AchievementItem>()).ToArray();
        Assert.Equal(2, rows.Length);
        int gifts = UserData.Instance.Gifts.Count;
        rows.Single(i => !i.TakeRewardBtnObj.activeSelf).OnClickTakeRewardBtn();      // as a call of the hidden button would
        rows.Single(i => i.TakeRewardBtnObj.activeSelf).OnClickTakeRewardBtn();
        Settle();
        Assert.True(UserData.Instance.DailyAchievements[0]);
        Assert.False(UserData.Instance.DailyAchievements[1]);
        Assert.Equal(gifts + 1, UserData.Instance.Gifts.Count);
        Assert.Contains(UserData.Instance.Gifts, g => g.type == 2 && g.rewardAmount == 100);
        panel.OnClickedWeeklyTab();
        Assert.Equal(2, panel.dragPanel.List.Count);
    }

    // On the last day of its week a weekly quest is still listed (its end date counts to that day's end).
    [Fact]
    public void WeeklyQuestIsListedOnTheLastDayOfItsWeek()
    {
        MainPanel home = Home();
        home.OnClickAchievementBtn();
        Open(PanelNames.PANEL_ACHIEVEMENT);
        AchievementPanel panel = Harness.Find<AchievementPanel>();
        System.DateTime start = System.DateTime.Today.AddDays(-6), end = System.DateTime.Today;
        foreach (_WeeklyAchievement w in AchievementHelper.GetWeeklyAchievementInfoz())
        {
            w.nStart_Year = start.Year; w.nStart_Month = start.Month; w.nStart_Day = start.Day;
            w.nEnd_Year = end.Year; w.nEnd_Month = end.Month; w.nEnd_Day = end.Day;
        }
        panel.OnClickedWeeklyTab();
        Assert.Equal(2, panel.dragPanel.List.Count);
    }
}
