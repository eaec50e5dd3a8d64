using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The game modes' set-up screens, from the home panel to the start request and the "Game" scene.
public class ModesTests
{
    static MainMenuPanelManager Menu { get { return MainMenuPanelManager.Instance; } }
    static GlobalVariables G { get { return GlobalVariables.Instance; } }
    static GameServer.Server Server { get { return Harness.Server; } }
    static _PCInfo Account { get { return Server.Accounts[Protocol.LoginKey]; } }
    static string PopupTitle { get { return CommonPopup.Instance.titleLabel.text; } }
    static string UI(string key) { return LanguageData.UIString(key); }

    // A new account (of the given exp, so of its rank), logged in, on the home panel as a tap on the title opens it.
    static MainPanel Home(int exp = 0, bool newAccount = true)
    {
        Harness.Boot();
        if (newAccount)
            Server.Accounts.Clear();
        Server.StartExp = exp;
        try { Harness.LoginToMainMenu(); } finally { Server.StartExp = 0; }
        Assert.True(Harness.Run(() => Menu.CurrentPanel == PanelNames.PANEL_TITLE && !Harness.Field<bool>(Menu, "lockChangePanel")));
        Menu.ChangePanel(PanelNames.PANEL_MAIN);
        return Shown<MainPanel>(PanelNames.PANEL_MAIN);
    }

    // The panel the manager shows once its switch has finished.
    static T Shown<T>(string name) where T : BasePanel
    {
        Assert.True(Harness.Run(() => Menu.CurrentPanel == name && Harness.Find<T>() != null && !Harness.Field<bool>(Menu, "lockChangePanel")), "panel " + name + " not shown");
        return Harness.Find<T>();
    }

    static T Row<T>(CustomDraggablePanel list, int index) where T : Component
    {
        Assert.True(Harness.Run(() => list.List.Count > index), "no row " + index);
        return list.List[index].Target.GetComponent<T>();
    }

    static bool GameLoaded() { return Harness.Run(() => EngineHost.CurrentScene == "Game"); }

    // Plays the started battle to its end, won (the boss shot down through the game's damage path) or lost (every
    // plane of the squad shot down); gives back the result screen.
    static GameResultUI PlayToEnd(bool win)
    {
        Assert.True(Harness.Run(() => PatternManager.Instance != null && !PatternManager.Instance.NowNextWave && !Player.Instance.NowPause && Player.Instance.playerPlane != null));
        Enemy boss = null;
        if (win)
        {
            Assert.True(Harness.Run(() => (boss = UnityEngine.Object.FindObjectsOfType<Enemy>().FirstOrDefault(e => e.IsBoss && e.IsOn)) != null));
            boss.Damaged(Elemental.None, 1e9f, 1, 0, false);
        }
        else
            Assert.True(Harness.Run(() => { if (!Player.Instance.NowPause) Player.Instance.Damaged(1e9f, Elemental.None); return PlayerPlanes.Instance.IsAllDie(); }));
        return GameUI.Instance.ResultUI;
    }

    static bool MenuShows(string panel) { return Harness.Run(() => EngineHost.CurrentScene == "MainMenu" && Menu != null && Menu.CurrentPanel == panel); }

    static void Set(object target, string name, object value)
    {
        var flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic;
        var field = target.GetType().GetField(name, flags);
        if (field != null) field.SetValue(target, value);
        else target.GetType().GetProperty(name, flags).SetValue(target, value);
    }

    // Replaces the stand-in's answer to a request type for the test; gives back the former one.
    static Action<Protocol, Protocol> Intercept<TRequest>(Action<Protocol, Protocol> handler)
    {
        Action<Protocol, Protocol> former = Server.Handlers[typeof(TRequest)];
        Server.Handlers[typeof(TRequest)] = handler ?? former;
        return former;
    }

    static FormationSelectPanel StoryFormation(int mission, int exp = 0)
    {
        QuestPanel.SetStage(1, 1);
        G.MissionType = MissionType.Story;
        Home(exp).OnClickStoryBtn();
        QuestPanel quest = Shown<QuestPanel>(PanelNames.PANEL_QUEST);
        quest.MissionItems[mission - 1].OnClickListItem();
        quest.OnClickStartBtn();
        return Shown<FormationSelectPanel>(PanelNames.PANEL_FORMATION_SELECT);
    }

    [Fact]
    public void StoryMissionStartsTheGameWithTheSquadAndAnOpenFriendSlot()
    {
        FormationSelectPanel formation = StoryFormation(1);
        int stamina = Account.m_Data.nSTP;
        formation.OnClickedStartBtn();
        Shown<FriendsWingmanListPanel>(PanelNames.PANEL_FRIENDS_WINGMAN_LIST).OnClickStartBtn();
        Assert.True(GameLoaded());
        Assert.Equal(1, G.MissionId);
        Assert.Equal(stamina - 5, Account.m_Data.nSTP);
        int slots = GlobalVariables.CardCountInDeck, open = UserData.Instance.CardInDeck;
        Assert.Equal(UserData.Instance.LeaderCard.cardInfoIdx, G.CardIdxz[0]);
        // Slots past the unlocked deck size are locked (-2); the friend's extra slot stays open (-1).
        Assert.All(G.CardIdxz.Skip(open).Take(slots - open), i => Assert.Equal(-2, i));
        Assert.Equal(-1, G.CardIdxz[slots]);
    }

    // With a helper: the result reports the chosen helper (who earns the player FP), the quest panel comes back with
    // the friend request for the helper, and the helper is left out of the next list while cooling down.
    [Fact]
    public void HelperIsReportedOfferedAsFriendThenCoolsDown()
    {
        FormationSelectPanel formation = StoryFormation(1);
        Server.Answer(new MSGCM_Login { m_Data = { szLoginKey = "Helper" + Guid.NewGuid().ToString("N") } }.SerializeField());
        int fp = Account.m_Data.nFP;
        formation.OnClickedStartBtn();
        Row<FriendListItem>(Shown<FriendsWingmanListPanel>(PanelNames.PANEL_FRIENDS_WINGMAN_LIST).dragPanel, 0).OnClickedMidBtn();
        Assert.True(GameLoaded());
        Assert.True(Harness.Run(() => Player.Instance.IsClear(), 30 * 60));
        GameResultUI result = GameUI.Instance.ResultUI;
        Assert.True(Harness.Run(() => result.TreasureBoxs_Quest.activeSelf && result.ReDrawPriceLabel_Quest.text != ""));
        Assert.Equal(fp + Server.HelperFP, Account.m_Data.nFP);
        result.OnClickedSelectTreasureBox_Quest();
        EngineHost.RunFrames(60);
        result.OnClickedConfirmBtn_Quest();
        Assert.True(MenuShows(PanelNames.PANEL_QUEST));
        Assert.True(Menu.reqFriendPopup.isShow);
        Shown<QuestPanel>(PanelNames.PANEL_QUEST).OnClickStartBtn();
        Shown<FormationSelectPanel>(PanelNames.PANEL_FORMATION_SELECT).OnClickedStartBtn();
        FriendsWingmanListPanel helpers = Shown<FriendsWingmanListPanel>(PanelNames.PANEL_FRIENDS_WINGMAN_LIST);
        Assert.True(Harness.Run(() => !NetworkManager.Instance.waitingRecv));
        Assert.Empty(helpers.dragPanel.List);
    }

    // A new account's later missions are locked: the start refuses them with a popup.
    [Fact]
    public void LockedMissionIsNotStarted()
    {
        QuestPanel.SetStage(1, 1);
        Home().OnClickStoryBtn();
        QuestPanel quest = Shown<QuestPanel>(PanelNames.PANEL_QUEST);
        Assert.False(quest.MissionItems[0].IsInActive);
        quest.MissionItems[2].OnClickListItem();
        quest.OnClickStartBtn();
        Assert.Equal(UI(LanguageKey.SpecialQuest_Popup_Title), PopupTitle);
        EngineHost.RunFrames(30);
        Assert.Equal(PanelNames.PANEL_QUEST, Menu.CurrentPanel);
    }

    // Short of stamina: closing the shortage popup shows the server's stamina offer in the menu's trigger popup,
    // which the back key declines; past its daily limit of one the next shortage shows no offer.
    [Fact]
    public void AStaminaShortageShowsTheServersOfferOncePerDay()
    {
        Harness.Boot();
        var offer = new _TriggerPopup { nApply = 1, nType = (int)TriggerPopupType.Stamina, nProbability = 100, nMaxShowPerDay = 1, szPopupTitleStringKey = "Shop_StaminaCharge_PopupTitle", szPopupDescStringKey = "Shop_BuyItem_PopupDesc" };
        bool listed = false;
        Server.Handlers[typeof(MSGCM_Trigger_Popup)] = (q, r) => { ((MSGSM_Trigger_Popup)r).m_Data.gInfo_TriggerPopUpz["1"] = offer; listed = true; };
        MainPanel home;
        try { home = Home(); Assert.True(Harness.Run(() => listed)); EngineHost.RunFrames(3); }
        finally { Server.Handlers.Remove(typeof(MSGCM_Trigger_Popup)); }
        QuestPanel.SetStage(1, 1);
        home.OnClickStoryBtn();
        QuestPanel quest = Shown<QuestPanel>(PanelNames.PANEL_QUEST);
        quest.OnClickStartBtn();
        FormationSelectPanel formation = Shown<FormationSelectPanel>(PanelNames.PANEL_FORMATION_SELECT);
        Set(UserData.Instance, "StaminaNow", 0);
        formation.OnClickedStartBtn();
        CommonPopup.Instance.ClickedCancelBtn();
        Assert.True(Menu.TriggerPopup.isShow);
        Assert.Equal(UI("Shop_StaminaCharge_PopupTitle"), Menu.TriggerPopup.TitleLabel.text);
        Input.PressedKeys.Add(KeyCode.Escape);
        try { EngineHost.RunFrames(1); } finally { Input.PressedKeys.Remove(KeyCode.Escape); }
        Assert.False(Menu.TriggerPopup.isShow);
        formation.OnClickedStartBtn();
        CommonPopup.Instance.ClickedCancelBtn();
        Assert.False(Menu.TriggerPopup.isShow);
    }

    // The squad checks run in order (stamina, hangar cap, leader card) and the first failure shows its popup.
    [Fact]
    public void SquadChecksRefuseInOrderAndEqualStaminaIsEnough()
    {
        FormationSelectPanel formation = StoryFormation(1);
        UserData user = UserData.Instance;
        int[] deck = user.Formations[user.SelectedDeck];
        int leader = deck[0], cardMax = user.CardMax;
        deck[0] = -1;
        Set(user, "CardMaxLevel", 0);
        Set(user, "CardMaxBuy", 0);
        Set(user, "StaminaNow", 4);
        formation.OnClickedStartBtn();
        Assert.Equal(UI(LanguageKey.MissionStart_Error_StaminaTitle), PopupTitle);
        Assert.False(Menu.HangarFullPopup.isShow);

        Set(user, "StaminaNow", 5);
        formation.OnClickedStartBtn();
        Assert.True(Menu.HangarFullPopup.isShow);

        Set(user, "CardMaxLevel", cardMax);
        formation.OnClickedStartBtn();
        Assert.Equal(UI(LanguageKey.MissionStart_Error_CardDeckTitle), PopupTitle);
        Assert.Equal(PanelNames.PANEL_FORMATION_SELECT, Menu.CurrentPanel);

        deck[0] = leader;
        formation.OnClickedStartBtn();
        Shown<FriendsWingmanListPanel>(PanelNames.PANEL_FRIENDS_WINGMAN_LIST);
    }

    // After the last mission of a stage comes mission 1 of the next; a stage with no data shows the mission-data error.
    [Fact]
    public void NextMissionWrapsToTheNextStage()
    {
        Home();
        G.MissionType = MissionType.Story;
        G.StageId = 1;
        G.MissionId = 4;
        Menu.ChangePanelToNextMission();
        Shown<FormationSelectPanel>(PanelNames.PANEL_FORMATION_SELECT);
        Assert.Equal(5, G.MissionId);

        Menu.ChangePanelToNextMission();
        Assert.Equal(2, G.StageId);
        Assert.Equal(1, G.MissionId);
        Shown<FormationSelectPanel>(PanelNames.PANEL_FORMATION_SELECT);

        G.StageId = GameData.missions.StageMax;
        Menu.ChangePanelToNextMission();
        Assert.Equal(UI(LanguageKey.MissionStart_Error_MissionDataTitle), PopupTitle);
    }

    // The world panel opens the hard dungeons; an open one leads through its missions to the squad set-up of that mission.
    [Fact]
    public void OpenHardDungeonLeadsToItsMissionSetUp()
    {
        Home();
        Menu.OnClickEtcTab();
        Shown<WorldPanel>(PanelNames.PANEL_WORLD).OnClickHardDungeonBtn();
        HardDungeonList list = Shown<HardDungeonList>(PanelNames.PANEL_HARDDUNGEON_LIST);
        Assert.True(Harness.Run(() => GameData.specialMissionInfoList.Any(i => i.nMissionType == (int)MissionType.HardMission)));
        // Button 3 is stage 4, the stage of the table's hard mission.
        list.OnClickButton(3);
        SpecialQuestPanel quest = Shown<SpecialQuestPanel>(PanelNames.PANEL_SPECIAL_QUEST);
        quest.OnClickStartBtn();
        FormationSelectPanel formation = Shown<FormationSelectPanel>(PanelNames.PANEL_FORMATION_SELECT);
        Assert.Equal(MissionType.HardMission, G.MissionType);
        Assert.Equal(4, G.StageId);
        Assert.Equal("8", formation.MissionInfoLabel.text);
    }

    // A raid's sortie once its room is chosen: the squad, no helper, the pre-battle shop's start.
    static void RaidSortie()
    {
        Shown<FormationSelectPanel>(PanelNames.PANEL_FORMATION_SELECT).OnClickedStartBtn();
        Shown<FriendsWingmanListPanel>(PanelNames.PANEL_FRIENDS_WINGMAN_LIST).OnClickStartBtn();
        Shown<IngameShopPanel>(PanelNames.PANEL_INGAME_SHOP).OnClickStartBtn();
        Assert.True(GameLoaded());
    }

    static void NewRaidRoom()
    {
        Home(140000).OnClickRaidBtn();
        Shown<RaidPanel>(PanelNames.PANEL_RAID).OnNewRoomBtnClicked();
        Row<RaidRoomItem>(Shown<RaidNewRoomPanel>(PanelNames.PANEL_RAID_NEWROOM).dragPanel, 0).OnClickItem();
        RaidSortie();
    }

    // A raid room is made from the new-room list, then entered again from the raid list after the next login.
    [Fact]
    public void RaidRoomIsMadeThenEntered()
    {
        NewRaidRoom();
        Assert.Equal(UserData.Instance.LeaderCard.cardInfoIdx, G.CardIdxz[0]);
        int room = G.RaidRoomIdx;
        Assert.True(room > 0);
        // The battle's raid requests go to the room's raid server: the stand-in on 127.0.0.1.
        Assert.Equal("127.0.0.1", GlobalVariables.IP);
        Assert.Equal(Server.Port, GlobalVariables.Port);

        Home(newAccount: false).OnClickRaidBtn();
        Row<RaidRoomItem>(Shown<RaidPanel>(PanelNames.PANEL_RAID).dragPanel, 0).OnClickItem();
        Shown<RaidRoomPanel>(PanelNames.PANEL_RAID_ROOM).OnClickEnterBtn();
        int stamina = Account.m_Data.nSTP;
        RaidSortie();
        Assert.Equal(room, G.RaidRoomIdx);
        Assert.Equal(stamina - 10, Account.m_Data.nSTP);
    }

    // Raid: the boss shot down ends the raid with Raid_End (counted as a raid clear) and the damage ranking;
    // the confirm goes back to the raid list.
    [Fact]
    public void WonRaidIsReportedAndItsConfirmReturnsToTheRaidList()
    {
        NewRaidRoom();
        int clears = Account.m_Data.Daily_nTotal_RaidMissionClear;
        GameResultUI result = PlayToEnd(true);
        Assert.True(Harness.Run(() => Account.m_Data.Daily_nTotal_RaidMissionClear == clears + 1));
        Assert.True(Harness.Run(() => result.ResultLabel_Raid.text == "1,000M"));     // the player's damage, shortened
        result.OnClickedConfirmBtn2_Raid();
        Assert.True(MenuShows(PanelNames.PANEL_RAID));
    }

    // A lost raid shows the boss HP left; its retry (reStartCheck_Raid) opens the room again.
    [Fact]
    public void LostRaidsRetryOpensItsRoomAgain()
    {
        NewRaidRoom();
        int clears = Account.m_Data.Daily_nTotal_RaidMissionClear;
        GameResultUI result = PlayToEnd(false);
        Assert.True(Harness.Run(() => result.BossHPLabel_Raid.text.EndsWith(" / 50000")));
        Assert.Equal(clears, Account.m_Data.Daily_nTotal_RaidMissionClear);
        result.OnClickedReTryBtn_Raid();
        Assert.True(MenuShows(PanelNames.PANEL_RAID_ROOM));
    }

    // The player's own raid room, within its time (RaidInfoz ntime) and its boss alive, blocks a second one.
    [Fact]
    public void OwnOpenRaidRoomBlocksASecond()
    {
        NewRaidRoom();
        Home(newAccount: false).OnClickRaidBtn();
        RaidPanel raid = Shown<RaidPanel>(PanelNames.PANEL_RAID);
        Row<RaidRoomItem>(raid.dragPanel, 0);
        raid.OnNewRoomBtnClicked();
        Assert.Equal(UI(LanguageKey.Raid_AlreadyMakeRoom_PopupTitle), PopupTitle);
    }

    // A friend who joined the player's own raid room: the room is listed once and the list comes up.
    [Fact]
    public void OwnRaidRoomSharedWithAFriendIsListedOnce()
    {
        NewRaidRoom();
        MainPanel main = Home(newAccount: false);
        FriendData friend = new FriendData(999, "friend", 10, string.Empty, 0, 0, 0);
        friend.RaidRoom = UserData.Instance.RaidRoom;
        UserData.Instance.Friends.Add(friend);
        main.OnClickRaidBtn();
        RaidPanel raid = Shown<RaidPanel>(PanelNames.PANEL_RAID);
        Assert.True(Harness.Run(() => !LoadingSpinner.Instance.obj.activeSelf && raid.dragPanel.List.Count == 1));
    }

    // Friends' raid rooms are listed until 30 minutes past the raid's end.
    [Fact]
    public void FriendsRaidRoomsAreListedForThirtyMinutesPastTheirEnd()
    {
        MainPanel main = Home(140000);
        int open = GameData.raids.GetRaid(0).nTime / 60;     // the raid's time, in minutes
        foreach (int minutesAgo in new[] { open + 29, open + 31 })
        {
            FriendData friend = new FriendData(900 + minutesAgo, "friend" + minutesAgo, 10, string.Empty, 0, 0, 0);
            friend.RaidRoom = new SimpleRaidRoomData(new _SimpleRaidRoom { nRaidInfoIdx = 0, nRaidRoomIdx = 900 + minutesAgo,
                nStartTime = DateTimeOffset.UtcNow.AddMinutes(-minutesAgo).ToUnixTimeMilliseconds() - (long)NetworkManager.ServerTimeOffset.TotalMilliseconds });
            UserData.Instance.Friends.Add(friend);
        }
        List<int> asked = new List<int>();
        Action<Protocol, Protocol> status = null;
        status = Intercept<MSGCM_Raid_REQ_Status>((q, r) => { asked.Add(((MSGCM_Raid_REQ_Status)q).m_Data.nRaidRoomIdx); status(q, r); });
        try
        {
            main.OnClickRaidBtn();
            Shown<RaidPanel>(PanelNames.PANEL_RAID);
            Assert.True(Harness.Run(() => asked.Count > 0));
            EngineHost.RunFrames(30);
            Assert.Equal(new[] { 929 + open }, asked);
        }
        finally { Intercept<MSGCM_Raid_REQ_Status>(status); }
    }

    // The first challenge stage's deck, with the leader card in it.
    static ChallengeDeckPanel ChallengeDeck()
    {
        MainPanel main = Home(140000);
        PlayerPrefs.SetInt(string.Format(ChallengeDeckPanel.DeckPrefsKey, 0), UserData.Instance.LeaderCard.invenIdx);
        main.OnClickChallengeBtn();
        ChallengePanel challenge = Shown<ChallengePanel>(PanelNames.PANEL_CHALLENGE);
        Assert.True(Harness.Run(() => ChallengePanel.ChallengeMissions != null));
        challenge.stages[0].OnClicked();
        challenge.challengePopup.OnClickedOKBtn();
        return Shown<ChallengeDeckPanel>(PanelNames.PANEL_CHALLENGE_DECK);
    }

    // A challenge stage starts only once the server accepts the progress update.
    [Fact]
    public void ChallengeStageStartsAfterTheServerAcceptsTheProgress()
    {
        ChallengeDeckPanel deck = ChallengeDeck();

        Action<Protocol, Protocol> update = Intercept<MSGCM_ChallengeMissionUpdate>((q, r) => { throw new GameServer.ServerError(GameServer.Server.Refused); });
        try
        {
            deck.OnClickStartBtn();
            Assert.False(Harness.Run(() => EngineHost.CurrentScene == "Game", 300));
        }
        finally { Intercept<MSGCM_ChallengeMissionUpdate>(update); }

        deck.OnClickStartBtn();
        Assert.True(GameLoaded());
        Assert.Equal(MissionType.Challenge, G.MissionType);
        Assert.Equal(ChallengeInfoData.Instance.TodayInfo().szKey, Account.m_ChallengeMission.szChallengeInfoKey);
        Assert.Equal(UserData.Instance.LeaderCard.invenIdx, Account.m_ChallengeMission.UsedCards.Single().nIdx);
    }

    // Challenge: a cleared stage shows its score rows (kills, planes alive, stars; the total their sum) and the
    // result, then ChallengeUpdate records the next stage and the stage's score; the confirms go back to the challenge.
    [Fact]
    public void ClearedChallengeStageRecordsTheNextStageAndItsScore()
    {
        ChallengeDeck().OnClickStartBtn();
        Assert.True(GameLoaded());
        GameResultUI result = PlayToEnd(true);
        Assert.True(Harness.Run(() => Account.m_ChallengeMission.nStage == 2));
        GameClearUI rows = GameUI.Instance.ClearUI;
        int total = new[] { rows.KillScoreValueLabel, rows.LiveScoreValueLabel, rows.StarScoreValueLabel }.Sum(l => int.Parse(l.text));
        Assert.Equal(total.ToString(), rows.TotalScoreValueLabel.text);
        Assert.Equal(total.ToString("#,##0"), result.ResultLabel_Challenge.text);
        Assert.Equal("NEW!!!", result.BestRecordLabelInLabel_Challenge.text);
        Assert.Equal(total, Account.m_ChallengeMission.BestScores[0]);
        result.OnClickedConfirmBtn2_Challenge();
        EngineHost.RunFrames(30);
        result.OnClickedConfirmBtn_Challenge();
        Assert.True(MenuShows(PanelNames.PANEL_CHALLENGE));
        Assert.Equal(2, UserData.Instance.ChallengeStage);
    }

    // The home panel's ranking button asks MSGCM_Rank for this season and lists its rows and the player's own.
    [Fact]
    public void ChallengeRankingListsTheSeasonsRows()
    {
        MainPanel main = Home(140000);
        Account.m_ChallengeMission.szChallengeInfoKey = DateTime.Today.ToString("yyyyMM");     // the stand-in's season key
        Account.m_ChallengeMission.nBestScore = 900;
        main.OnClickedRankingBtn();
        Assert.Equal("900", Row<ChallengeRankingItem>(main.rankingPopup.dragPanel, 0).scoreLabel.text);
        Assert.Equal("1", main.rankingPopup.MyItem.rankLabel.text);
    }

    // Challenge dates compare at day precision with both ends inclusive.
    [Fact]
    public void ChallengeOfTodayIncludesBothEndDays()
    {
        DateTime today = DateTime.Now + NetworkManager.ServerTimeOffset;
        foreach (var days in new[] { new { from = 0, to = 0, open = true }, new { from = -3, to = -1, open = false }, new { from = 1, to = 3, open = false } })
        {
            DateTime from = today.AddDays(days.from), to = today.AddDays(days.to);
            MSGSM_ChallengeMission_Info reply = new MSGSM_ChallengeMission_Info();
            reply.m_Data.gInfo_ChallengeMissionInfo["0"] = new _ChallengeInfo { szKey = "k", nStartYear = from.Year, nStartMonth = from.Month, nStartDay = from.Day, nEndYear = to.Year, nEndMonth = to.Month, nEndDay = to.Day };
            ChallengeInfoData data = new ChallengeInfoData();
            data.UpdateInfo(reply);
            Assert.Equal(days.open, data.TodayInfo() != null);
        }
    }

    // The anonymous opponent is chosen for 5 cash and the PvP battle starts without a friend.
    [Fact]
    public void PvPOpponentIsChosenAndTheBattleStarts()
    {
        Home(140000).OnClickPVPBtn();
        PVPPanel pvp = Shown<PVPPanel>(PanelNames.PANEL_PVP);
        int cash = Account.m_Data.nCash;
        Row<FriendListItem_PVP>(pvp.opponentDragPanel, 0).OnClickedMidBtn();
        Shown<FormationSelectPanel>(PanelNames.PANEL_FORMATION_SELECT).OnClickedStartBtn();
        Assert.True(GameLoaded());
        Assert.Equal(MissionType.PVP, G.MissionType);
        Assert.Equal(cash - 5, Account.m_Data.nCash);
        Assert.Single(Account.m_Req_PVP_Mission);
        // PvP marks the friend's extra slot -2: no friend comes along.
        Assert.Equal(-2, G.CardIdxz[GlobalVariables.CardCountInDeck]);

        // The rounds go on until the squad is down; PVP_Result makes the challenge a result, listed back on the
        // PvP panel that the confirm opens.
        GameResultUI result = PlayToEnd(false);
        Assert.True(Harness.Run(() => Account.m_Result_PVP_Mission.Count == 1 && result.PlayTimeLabelInLabel_PVP.text != ""));
        Assert.Empty(Account.m_Req_PVP_Mission);
        result.OnClickedConfirmBtn_PVP();
        Assert.True(MenuShows(PanelNames.PANEL_PVP));
        Row<FriendListItem_PVP>(Harness.Find<PVPPanel>().resultDragPanel, 0);
    }

    // A PvP squad screen left for a card's info (a long press on a squad card) and back still starts the battle.
    [Fact]
    public void PvPStartsAfterACardInfoFromItsSquadScreen()
    {
        Home(140000).OnClickPVPBtn();
        Row<FriendListItem_PVP>(Shown<PVPPanel>(PanelNames.PANEL_PVP).opponentDragPanel, 0).OnClickedMidBtn();
        Shown<FormationSelectPanel>(PanelNames.PANEL_FORMATION_SELECT);
        Menu.formationList.GetComponentsInChildren<PlayingCardItem>().First(i => i.CardData != null).OnPressBtn();
        Shown<CardInfoPanel>(PanelNames.PANEL_CARD_INFO);
        Menu.ChangePrevPanel();
        Shown<FormationSelectPanel>(PanelNames.PANEL_FORMATION_SELECT).OnClickedStartBtn();
        Assert.True(GameLoaded());
        Assert.Equal(MissionType.PVP, G.MissionType);
    }

    // A finished PvP mission: the first tap on its row shows the result, the next claims the reward into the gift box.
    [Fact]
    public void PvPResultIsShownThenItsRewardIsClaimed()
    {
        Home(140000);
        Account.m_Result_PVP_Mission["nIdx1"] = new _PVPMission { nIdx = 1, szNickName = "Rival", nPVPType = 1, nResultType = 1, nScore = 900 };
        int gifts = Account.m_GiftBox.Count;
        Home(newAccount: false).OnClickPVPBtn();
        FriendListItem_PVP row = Row<FriendListItem_PVP>(Shown<PVPPanel>(PanelNames.PANEL_PVP).resultDragPanel, 0);
        row.OnClickedResultBtn();
        Assert.True(PVPResultPopup.Instance.IsShow);
        Assert.Equal("Rival", PVPResultPopup.Instance.NickNameLabel.text);
        row.OnClickedResultBtn();
        Assert.True(Harness.Run(() => Account.m_Result_PVP_Mission.Count == 0));
        Harness.Run(() => !NetworkManager.Instance.waitingRecv);    // the stand-in drops the result before it adds the gift: its reply ends both
        Assert.Equal(gifts + 1, Account.m_GiftBox.Count);
    }

    // A card not in the squad is sent exploring by its time tier's button, then brought back at once for cash;
    // the second slot is bought.
    [Fact]
    public void ExplorationIsStartedAndEnded()
    {
        Home().OnClickExploreBtn();
        ExplorePanel explore = Shown<ExplorePanel>(PanelNames.PANEL_EXPLORE);
        explore.items[0].OnClickedExploreStartBtn();
        Shown<ExploreCardPanel>(PanelNames.PANEL_EXPLORE_CARD);
        UserCardData card = UserData.Instance.Cards.First(c => !UserData.Instance.IsCardInFormation(c.invenIdx));
        PlayingCardItem item = Menu.cardList.GetComponentsInChildren<PlayingCardItem>(true).First(i => i.Key == card.invenIdx);
        Menu.cardList.onClickItem(item);
        Menu.simpleCardInfo.onClickSelectBtn();
        Shown<ExploreTimePanel>(PanelNames.PANEL_EXPLORE_TIME);
        UICamera.Notify(GameObject.Find("TimeBtn0"), "OnClick", null);      // the first time tier's button
        explore = Shown<ExplorePanel>(PanelNames.PANEL_EXPLORE);
        Assert.Equal(card.invenIdx, Account.m_ExploreMission.Values.Single().nUseCardInvenIdx);

        int cash = Account.m_Data.nCash;
        explore.items[0].OnClickedExploreClearNowBtn();
        CommonPopup.Instance.ClickedConfirmBtn();
        Assert.True(Harness.Run(() => explore.ResultObj.activeSelf));
        Assert.Empty(Account.m_ExploreMission);
        Assert.Equal(cash - 5, Account.m_Data.nCash);

        // The second slot is bought for its ShopInfoz row's cash.
        explore.items[1].OnClickedBuySlotBtn();
        CommonPopup.Instance.ClickedConfirmBtn();
        Assert.True(Harness.Run(() => Account.m_Data.nExploreSlot == 2));
        Assert.Equal(cash - 5 - GameData.shops.GetShopItemByItemNameKey("Shop_BuyItem_ExploreSlot2").nBuyValue, Account.m_Data.nCash);
    }

    // The girl's pending scenario plays line by line from the home panel, is recorded on the server with
    // MSGCM_Update_Girl, and the home panel then offers her next unseen scenario.
    [Fact]
    public void GirlScenarioPlaysAndIsRecordedThenTheNextIsOffered()
    {
        Home();
        Account.m_Girlz["nIdx2"] = new _Girl { nGirlIdx = 2 };
        MainPanel main = Home(newAccount: false);
        Assert.True(main.noticeGirlEvent.activeSelf);
        main.OnClickGirlsEventBtn();
        GirlScriptPanel script = Shown<GirlScriptPanel>(PanelNames.PANEL_GIRL_SCRIPT);
        Assert.Equal("Commander, you came.", script.ScriptLabel.text);
        script.OnClickScreen();
        Assert.Equal("Shall we fly together?", script.ScriptLabel.text);
        script.OnClickScreen();
        main = Shown<MainPanel>(PanelNames.PANEL_MAIN);
        Assert.Equal(1, Account.m_Girlz["nIdx2"].GirlEvent["nIdx0"].nCount);
        Assert.Equal(3, Harness.Field<GirlEventInfozData>(main, "eventData").nIdx);
    }

    // The girls' panel of an account that has seen Cora's (girl 2) events 0 and 3, so no scenario is pending.
    static GirlEventPanel GirlsPanelOfCoraSeen(int ghem = 5000)
    {
        Home();
        _Girl seen = new _Girl { nGirlIdx = 2 };
        foreach (int e in new[] { 0, 3 }) seen.GirlEvent["nIdx" + e] = new _GirlEvent { nEventIdx = e, nCount = 1 };
        Account.m_Girlz["nIdx2"] = seen;
        Account.m_Data.nGhem = ghem;
        Home(newAccount: false).OnClickGirlsEventBtn();
        return Shown<GirlEventPanel>(PanelNames.PANEL_GIRL_EVENT);
    }

    // With no scenario pending the girls' panel opens: a date is recorded on the server, and only the date whose try
    // count her table names (the second here) plays the location's event.
    [Fact]
    public void GirlDateIsRecordedAndItsSecondTryPlaysTheLocationEvent()
    {
        GirlEventPanel girls = GirlsPanelOfCoraSeen();
        Assert.Equal(new[] { 2 }, girls.Girls);
        girls.OnClickDateBtn(1);
        Assert.True(Harness.Run(() => Account.m_Girlz["nIdx2"].GirlDate.ContainsKey("nIdx1")));
        EngineHost.RunFrames(10);
        Assert.Equal(PanelNames.PANEL_GIRL_EVENT, Menu.CurrentPanel);
        girls.OnClickDateBtn(1);
        GirlScriptPanel script = Shown<GirlScriptPanel>(PanelNames.PANEL_GIRL_SCRIPT);
        Assert.Equal("Here again? I like this place.", script.ScriptLabel.text);
        Assert.Equal(2, Account.m_Girlz["nIdx2"].GirlDate["nIdx1"].nCount);
    }

    // Dates and presents by their buttons raise her favourability by their table rows' amounts, for their ghem, on the server too.
    [Fact]
    public void GirlDateAndPresentRaiseHerFavourability()
    {
        GirlEventPanel girls = GirlsPanelOfCoraSeen();
        int ghem = Account.m_Data.nGhem;
        UICamera.Notify(GameObject.Find("DateBtn2"), "OnClick", null);
        int favor = GameData.girlEventLocations.GetEventLocationData(2).nFavorability;
        Assert.True(Harness.Run(() => Account.m_Girlz["nIdx2"].nFavor == favor && girls.FavorLabel.text == favor.ToString()));
        UICamera.Notify(GameObject.Find("GiftBtn0"), "OnClick", null);
        favor += GameData.girlPresents.GetPresent(0).nFavorability;
        Assert.True(Harness.Run(() => Account.m_Girlz["nIdx2"].nFavor == favor && girls.FavorLabel.text == favor.ToString()));
        Assert.Equal(ghem - GameData.girlEventLocations.GetEventLocationData(2).nGhem - GameData.girlPresents.GetPresent(0).nGhem, Account.m_Data.nGhem);
    }

    // A date short of its ghem shows the insufficient-ghem popup and sends nothing.
    [Fact]
    public void GirlDateShortOfGhemSendsNothing()
    {
        GirlsPanelOfCoraSeen(ghem: 150);
        UICamera.Notify(GameObject.Find("DateBtn2"), "OnClick", null);
        Assert.Equal(LanguageData.UIString(LanguageKey.Common_InsufficientGhem_PopupDesc), CommonPopup.Instance.Desc);
        EngineHost.RunFrames(10);
        Assert.Empty(Account.m_Girlz["nIdx2"].GirlDate);
        Assert.Equal(150, Account.m_Data.nGhem);
    }
}
