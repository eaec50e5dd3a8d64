using System.Linq;
using UnityEngine;
using Xunit;

// The "Game" scene from a story mission's start to the result screen and back to the main menu.
public class BattleTests
{
    // The squad as FormationSelectPanel hands it over (owned cards in the open slots, -1 open, -2 locked, then the
    // friend's slot), then StartGame; returns once the first wave's transition is over and the player has control.
    static void StartStoryMission(int mission, bool clearedBefore = false)
    {
        Harness.Boot();
        Harness.Server.Accounts.Clear();    // a new account with the starter cards, whatever an earlier test left
        Harness.LoginToMainMenu();
        GlobalVariables gv = GlobalVariables.Instance;
        gv.MissionType = MissionType.Story;
        gv.StageId = 1;
        gv.MissionId = mission;
        int n = GlobalVariables.CardMaxInGame;
        gv.BaseCardIdxz = new int[n]; gv.CardIdxz = new int[n]; gv.CardLevelz = new int[n]; gv.CardLuckz = new int[n];
        gv.CardWingmanz = new _CardWingman[n]; gv.UserCards = new UserCardData[n];
        for (int i = 0; i < n; i++)
        {
            UserCardData card = i < n - 1 && i < UserData.Instance.CardInDeck && i < UserData.Instance.Cards.Count ? UserData.Instance.Cards[i] : null;
            gv.CardIdxz[i] = gv.BaseCardIdxz[i] = card != null ? card.cardInfoIdx : i < UserData.Instance.CardInDeck || i == n - 1 ? -1 : -2;
            gv.CardLevelz[i] = 1;
            gv.UserCards[i] = card;
        }
        if (clearedBefore)      // the start's reply carries the account to the client
            Account.m_PlayedMissionz["nIdx" + (mission - 1)] = new _PlayedMission { nIdx = mission - 1, nClearCount = 1 };
        gv.StartGame();
        Assert.True(Harness.Run(() => EngineHost.CurrentScene == "Game" && PatternManager.Instance != null, 3000));
        Assert.True(Harness.Run(() => PatternManager.Instance.NowNextWave));
        Assert.True(Harness.Run(() => !PatternManager.Instance.NowNextWave && !Player.Instance.NowPause));
    }

    static GameServer.Server Server { get { return Harness.Server; } }
    static _PCInfo Account { get { return Server.Accounts[Protocol.LoginKey]; } }
    static int Clears(int missionIdx) { return Account.m_PlayedMissionz.Values.Where(m => m.nIdx == missionIdx).Sum(m => m.nClearCount); }

    // The planes fire, the wave's enemies die, the mission ends, the server's answer is shown and the
    // confirm button goes back to the quest panel.
    [Fact]
    public void StoryMissionPlaysToTheResultAndBackToTheMenu()
    {
        StartStoryMission(1);
        int kills = Account.m_Data.Daily_nTotal_KillEnemyPlane, clears = Clears(0);
        Assert.True(Harness.Run(() => Player.Instance.IsClear(), 30 * 60));
        Assert.True(GameUI.Instance.KillCount > 0);
        GameResultUI result = GameUI.Instance.ResultUI;
        Assert.True(Harness.Run(() => result.TreasureBoxs_Quest.activeSelf && result.ReDrawPriceLabel_Quest.text != ""));
        Assert.Equal(kills + GameUI.Instance.KillCount, Account.m_Data.Daily_nTotal_KillEnemyPlane);
        Assert.Equal(clears + 1, Clears(0));
        Assert.Contains(result.RankSprite_Quest.spriteName, new[] { "MissionGrade1", "MissionGrade2", "MissionGrade3" });
        GameClearUI banner = GameUI.Instance.ClearUI;              // played before the result: the same grade, no plane change
        Assert.Equal(new[] { "LAreward_ta", "LAreward_ts", "LAreward_tss" }[result.RankSprite_Quest.spriteName[^1] - '1'], banner.GradeSprite.spriteName);
        Assert.True(banner.NoChangeCheck.activeSelf && !banner.NoChangeX.activeSelf);
        Assert.Equal("5", result.ReDrawPriceLabel_Quest.text);      // the nretrycash of the reward the server drew
        result.OnClickedSelectTreasureBox_Quest();
        EngineHost.RunFrames(60);
        result.OnClickedConfirmBtn_Quest();
        Assert.True(Harness.Run(() => EngineHost.CurrentScene == "MainMenu" && MainMenuPanelManager.Instance != null && MainMenuPanelManager.Instance.CurrentPanel == PanelNames.PANEL_QUEST));
    }

    // The plane a story mission starts with fires its main gun once the first wave gives control.
    [Fact]
    public void FirstPlaneFiresItsMainGun()
    {
        StartStoryMission(1);
        string shot = GlobalVariables.Instance.Bullet(Player.Instance.bulletLauncher.bulletIndexz[0]).name + "(Clone)";
        Assert.True(Harness.Run(() => Object.FindObjectsOfType<Bullet>().Any(b => b.name == shot), 60));
    }

    // A battle starts with the shield off, so the first hit takes HP.
    [Fact]
    public void FirstHitOfABattleTakesHP()
    {
        StartStoryMission(1);
        int hp = Player.Instance.playerPlane.CurHP;
        Player.Instance.Damaged(10, Elemental.None);
        Assert.Equal(hp - 10, Player.Instance.playerPlane.CurHP);
    }

    // A repeat clear shows and gets the mission's repeat exp, not the first clear's.
    [Fact]
    public void RepeatClearGivesTheRepeatExp()
    {
        StartStoryMission(1, clearedBefore: true);
        int exp = Account.m_Data.nExp, repeat = GameData.missions.GetMission(1, 1).nExpRepeat;
        Assert.True(repeat > 0);
        Assert.True(Harness.Run(() => Player.Instance.IsClear(), 30 * 60));
        Assert.True(Harness.Run(() => GameUI.Instance.ResultUI.ObtainEXPLabelInLabel_Quest.text == repeat.ToString()));
        Assert.Equal(exp + repeat, Account.m_Data.nExp);
    }

    // A boss kill is checked before the all-dead check, so it also sweeps the others and stops spawning.
    [Fact]
    public void BossKillEndsTheWaveAndSweepsTheRest()
    {
        StartStoryMission(3);
        int bosses = Account.m_Data.Daily_nTotal_KillBoss;
        Enemy boss = null;
        Assert.True(Harness.Run(() => (boss = Object.FindObjectsOfType<Enemy>().FirstOrDefault(e => e.IsBoss)) != null));
        boss.Damaged(Elemental.None, 1e6f, 1, 0, false);
        EngineHost.RunFrames(1);
        Assert.True(PatternManager.Instance.IsEnd);
        Assert.True(PatternManager.Instance.StopSpawn);
        Assert.Equal(0, PoolManager.Pools[ReadOnlyValues.ENEMY_POOL_NAME].Count);
        Assert.True(Harness.Run(() => Account.m_Data.Daily_nTotal_KillBoss == bosses + 1));
    }

    // A squad button changes the flying plane (with a cool time); empty and locked slots show their marks.
    [Fact]
    public void SquadButtonChangesPlaneAndSlotsShowTheirMarks()
    {
        StartStoryMission(1);
        PlayerPlanes squad = PlayerPlanes.Instance;
        Assert.True(squad.btns[2].LockObj.activeSelf && !squad.btns[2].EmptyObj.activeSelf);     // -2: past the open deck slots
        Assert.True(squad.btns[5].EmptyObj.activeSelf && !squad.btns[5].LockObj.activeSelf);     // -1: the friend's slot of a story mission
        squad.btns[1].OnBtnClicked();
        EngineHost.RunFrames(10);
        Assert.Equal(1, squad.SelectedPlaneIdx);
        Assert.Equal(1, squad.ChangeCount);
        Assert.Same(squad.planes[1].launcher, Player.Instance.bulletLauncher);
        Assert.Equal(Player.Instance.transform, squad.planes[1].transform.parent);
        squad.btns[0].OnBtnClicked();                       // still cooling down
        EngineHost.RunFrames(2);
        Assert.Equal(1, squad.SelectedPlaneIdx);
    }

    // A wave enemy starts at its curve's first point (plus its spawn offset) and follows the curve's bend.
    [Fact]
    public void WaveEnemyFollowsItsCurve()
    {
        StartStoryMission(1);
        Enemy enemy = null;
        Assert.True(Harness.Run(() => (enemy = Object.FindObjectsOfType<Enemy>().FirstOrDefault()) != null, 60));
        Vector3 start = enemy.transform.position;
        EngineHost.RunFrames(20);
        Assert.True(enemy.transform.position.z > start.z);        // down the screen
        Assert.True(enemy.transform.position.x > start.x);        // the S-curve first bends to +x
    }

    // Damage rules. An enemy takes the hit less its defence (lowered by armour penetration, skipped by
    // ignore-defence); the bomb's damage is fixed at its start from the plane's shot; a laser burns a fragment only
    // after 0.15 s of contact.
    [Fact]
    public void DamageRulesAndLaserContact()
    {
        StartStoryMission(3);
        Enemy boss = null;
        Assert.True(Harness.Run(() => (boss = Object.FindObjectsOfType<Enemy>().FirstOrDefault(e => e.IsBoss)) != null));
        Player.Instance.bulletLauncher.Stop();
        int hp = boss.CurHP;
        boss.Damaged(Elemental.None, 100, 0, 0, false);        // defence 10
        boss.Damaged(Elemental.None, 100, 0, 0.5f, false);
        boss.Damaged(Elemental.None, 100, 1, 0, false);
        Assert.Equal(hp - 90 - 95 - 100, boss.CurHP);
        // A counter-shot hits with the element set on its look; its damage number stays up until its clip ends (1 s).
        Transform shot = PoolManager.Pools[ReadOnlyValues.BULLET_POOL_NAME].Spawn(GlobalVariables.Instance.Bullet(28), new Vector3(-1.8f, 0, -4f), Quaternion.identity);
        shot.GetComponent<Bullet3>().SetElemental(Elemental.Blue, 0);
        shot.GetComponent<Bullet>().HitEnemy(boss.gameObject, boss.elemental, boss.Damaged, false, true);
        EngineHost.RunFrames(20);                               // 0.67 s
        EnemyHUDDamage number = Object.FindObjectsOfType<EnemyHUDDamage>().Single(h => h.spriteLabel.prefix == "num_blue_");
        EngineHost.RunFrames(15);                               // 1.17 s: back in the pool (or reused by another hit)
        Assert.False(number.gameObject.activeSelf && number.spriteLabel.prefix == "num_blue_");

        Player.Instance.GetItem(ItemType.Bomb);
        Assert.Equal(Player.Instance.playerPlane.Damage * 30f, Harness.Field<float>(BombManager.Instance.bombAction, "damage"));

        BulletPattern still = new GameObject("Still", typeof(BulletPattern)).GetComponent<BulletPattern>();
        still.initSpeedSplitter = still.endSpeedSplitter = 0;
        Transform fragment = PoolManager.Pools[ReadOnlyValues.BULLET_POOL_NAME].Spawn(GlobalVariables.Instance.SplittedBullet(), new Vector3(1.8f, 0, -1f), Quaternion.identity);
        fragment.GetComponent<SplittedBullet>().Init(still, 0, Elemental.None, 1);
        PoolManager.Pools[ReadOnlyValues.BULLET_POOL_NAME].Spawn(GlobalVariables.Instance.Missile2(), new Vector3(1.8f, 0, -1f), Quaternion.identity);
        EngineHost.RunFrames(4);                                // 0.133 s of contact
        Assert.True(fragment.gameObject.activeSelf);
        EngineHost.RunFrames(1);                                // 0.167 s
        Assert.False(fragment.gameObject.activeSelf);
    }

    // The reward box is drawn by the first request (bDefault) as the result shows; each repeat (redraw) is paid
    // with the reward's retry cash and takes one box away.
    [Fact]
    public void RewardBoxRedrawIsTheRepeatRequestAndCostsCash()
    {
        StartStoryMission(1);
        Assert.True(Harness.Run(() => Player.Instance.IsClear(), 30 * 60));
        GameResultUI result = GameUI.Instance.ResultUI;
        Assert.True(Harness.Run(() => result.ReDrawPriceLabel_Quest.text != ""));
        int cash = Account.m_Data.nCash;
        result.OnClickedRedReDraw_Quest();
        CommonPopup.Instance.ClickedConfirmBtn();
        Assert.True(Harness.Run(() => UserData.Instance.Cash == cash - 5));
        Assert.True(Harness.Run(() => !result.CardItems_Quest[5].activeSelf));   // one box fewer after the redraw
        result.OnClickedRedReDraw_Quest();                                          // a second redraw is paid again
        CommonPopup.Instance.ClickedConfirmBtn();
        Assert.True(Harness.Run(() => UserData.Instance.Cash == cash - 10 && !result.CardItems_Quest[4].activeSelf));
    }

    // The HUD's skill button fires the flying plane's active skill, which hits the enemies on screen with
    // the skill's table damage; a second press inside the shared cooldown fires nothing.
    [Fact]
    public void SkillButtonFiresTheActiveSkillOncePerCooldown()
    {
        StartStoryMission(3);
        Enemy boss = null;
        Assert.True(Harness.Run(() => (boss = Object.FindObjectsOfType<Enemy>().FirstOrDefault(e => e.IsBoss)) != null));
        Player.Instance.bulletLauncher.Stop();
        PlayerPlaneData plane = Player.Instance.playerPlane.PlaneData;
        int hp = boss.CurHP, hit = Mathf.RoundToInt(GameData.activeSkills.GetDamage(0, plane.BaseLevel, plane.activeSkillLevel)) - 10;
        UIButton button = GameUI.Instance.SkillBtn.GetComponent<UIButton>();
        button.OnClick();
        EngineHost.RunFrames(1);
        Assert.Single(Object.FindObjectsOfType<ActiveSkillBase>());
        Assert.True(boss.CurHP <= hp - hit);
        button.OnClick();                                   // cooling down
        EngineHost.RunFrames(1);
        Assert.Single(Object.FindObjectsOfType<ActiveSkillBase>());
        Assert.Equal(0f, GameUI.Instance.SkillBtn.GetComponent<ActiveSkillBtnUI>().foreground.fillAmount, 1);
    }

    // Every live plane of the squad shot down through the player's own damage path, until the continue menu shows.
    static ContinueMenu DownTheSquad()
    {
        ContinueMenu menu = GameUI.Instance.ContinuePanel;
        Assert.True(Harness.Run(() => { if (!Player.Instance.NowPause) Player.Instance.Damaged(1e6f, Elemental.None); return menu.gameObject.activeSelf; }, 300));
        Assert.True(GameUI.Instance.iSContinue);
        return menu;
    }

    // The continue is bought with cash (the shop row of the n-th continue) and brings every plane back with
    // 1 HP on slot 0; play goes on, and the next continue costs the second row's price.
    [Fact]
    public void ContinueIsPaidAndRevivesTheSquad()
    {
        StartStoryMission(1);
        int cash = Account.m_Data.nCash;
        ContinueMenu menu = DownTheSquad();
        Assert.Equal("10", menu.ContinueBtnLabel.text);
        GameUI.Instance.OnClickContinue();
        Assert.True(Harness.Run(() => !menu.gameObject.activeSelf && !Player.Instance.NowPause));
        Assert.Equal(cash - 10, Account.m_Data.nCash);
        Assert.Equal(0, PlayerPlanes.Instance.SelectedPlaneIdx);
        Assert.Equal(new[] { 1, 1 }, PlayerPlanes.Instance.planes.Take(2).Select(p => p.CurHP));
        Assert.False(PatternManager.Instance.IsEnd);
        Assert.Equal("20", DownTheSquad().ContinueBtnLabel.text);
    }

    // Declining the continue ends the mission in defeat: reported as not cleared, the defeat screen shows.
    [Fact]
    public void DecliningTheContinueEndsInDefeat()
    {
        StartStoryMission(1);
        int clears = Clears(0);
        DownTheSquad();
        GameUI.Instance.OnClickEnd();
        GameResultUI result = GameUI.Instance.ResultUI;
        Assert.True(Harness.Run(() => result.ReTryBtn_Quest.transform.localPosition.x == 95f));    // the defeat's last step
        Assert.Equal("ms_result_bg3", result.ResultSprite_Quest.spriteName);
        Assert.Equal("0", result.ObtainEXPLabelInLabel_Quest.text);
        Assert.Equal(clears, Clears(0));
    }
}
