// The game's in-battle UI ("Game" scene): HUD (coins, HP, raid boss bar, raid score and
// timer), the pause and continue panels, the tutorial buttons and boss text frames, the mission result
// (reported to the server, then shown by GameResultUI), and the way back to the main menu.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameUI : MonoBehaviour
{
	//! Raid boss HP bar; the other players' hits show on the second bar
	public class BossHPBar : MonoBehaviour
	{
		public UISprite Foreground;
		public UISprite OthersForeground;

		public void SetHPBar(float ratio)
		{
			Foreground.fillAmount = ratio;
		}

		public void SetHPBarByOthers(float ratio)
		{
			OthersForeground.fillAmount = ratio;
			Foreground.fillAmount = Mathf.Min(Foreground.fillAmount, ratio);
		}
	}

	//! Raid room score: members in the room and the boss HP taken so far
	public class ScoreUI : MonoBehaviour
	{
		public UILabel MemberLabel;
		public UILabel DamageLabel;

		public void UpdateUI(_RaidRoom room, int maxHP)
		{
			MemberLabel.text = room.PCInfoz.Count.ToString();
			DamageLabel.text = (maxHP - room.nCurrentBossHP).ToString("#,##0") + " / " + maxHP.ToString("#,##0");
		}
	}

	public static GameUI Instance { get; private set; }

	public GameObject BombBtn;
	public GameObject HelperBtn;
	public GameObject SkillBtn;
	public GameObject SecondUnitBtn;
	public BoxCollider BombCollider;
	public BoxCollider HelperCollider;
	public BoxCollider SkillCollider;
	public BoxCollider SecondUnitCollider;
	public GameObject PauseBtn;
	public GameObject PausePanel;
	public ContinueMenu ContinuePanel;
	public GameObject WaveCloudEffect;
	public GameObject BossTextFrame;
	public UILabel BossTextLabel;
	public UITexture BossTextGirl;
	public UILabel CoinLabel;
	public UISprite HPBar;
	public UILabel TimeLabel;
	public BossHPBar RaidBossHPBar;
	public ScoreUI RaidScoreUI;
	public GameResultUI ResultUI;
	public GameClearUI ClearUI;

	public bool iSContinue { get; set; }
	public bool IsPause { get; private set; }
	public int KillCount { get; private set; }
	public int BossKillCount { get; private set; }

	readonly Queue<KeyValuePair<int, string>> bossTexts = new Queue<KeyValuePair<int, string>>();
	float bossTextTime;
	float startTime;
	bool ended;
	int continueCount;

	static readonly float BossTextDuration = 3f;

	void Awake()
	{
		Instance = this;
	}

	void OnDestroy()
	{
		Instance = null;
	}

	void Start()
	{
		startTime = Time.time;
		bool raid = GlobalVariables.Instance.MissionType == MissionType.Raid;
		RaidBossHPBar.gameObject.SetActive(raid);
		RaidScoreUI.gameObject.SetActive(raid);
		TimeLabel.gameObject.SetActive(raid);
		PausePanel.SetActive(false);
		ContinuePanel.gameObject.SetActive(false);
		BossTextFrame.SetActive(false);
		WaveCloudEffect.SetActive(false);
		ResultUI.gameObject.SetActive(false);
		ClearUI.gameObject.SetActive(false);
		SetCoin(0);
	}

	void Update()
	{
		// A boss text closes itself after a few seconds if it is not tapped.
		if (BossTextFrame.activeSelf)
		{
			bossTextTime -= Time.deltaTime;
			if (bossTextTime <= 0f)
				OnClickBossTextFrame();
		}
	}

	#region HUD
	public void SetCoin(int coin)
	{
		CoinLabel.text = coin.ToString("#,##0");
	}

	public void SetHP(int cur, int max)
	{
		HPBar.fillAmount = max > 0 ? (float)cur / max : 0f;
	}

	//! Raid time left, m:ss
	public void SetTime(int seconds)
	{
		seconds = Mathf.Max(0, seconds);
		TimeLabel.text = string.Format("{0}:{1:00}", seconds / 60, seconds % 60);
	}

	public void AddKill(bool boss)
	{
		KillCount++;
		if (boss) BossKillCount++;
	}

	public void PlayWaveCloudEffect()
	{
		WaveCloudEffect.SetActive(true);
	}

	public void StopWaveCloudEffect()
	{
		WaveCloudEffect.SetActive(false);
	}
	#endregion

	#region Tutorial
	public void DisablePauseBtn()
	{
		PauseBtn.SetActive(false);
	}

	//! Queues a line said by the girl of the given index
	public void addBossTextFrame(int girlIdx, string text)
	{
		bossTexts.Enqueue(new KeyValuePair<int, string>(girlIdx, text));
	}

	public void enableBossTextFrame()
	{
		if (bossTexts.Count == 0) return;
		KeyValuePair<int, string> line = bossTexts.Dequeue();
		BossTextGirl.mainTexture = ResourceManager.Instance.LoadIllustIdx(line.Key);
		BossTextLabel.text = line.Value;
		BossTextFrame.SetActive(true);
		bossTextTime = BossTextDuration;
	}

	public void OnClickBossTextFrame()
	{
		BossTextFrame.SetActive(false);
		enableBossTextFrame();
	}

	//! True while a boss text is on screen
	public bool TutorialNow()
	{
		return BossTextFrame.activeSelf;
	}
	#endregion

	#region Pause / continue
	public void OnClickPause()
	{
		if (ended || Player.Instance.NowPause) return;
		IsPause = true;
		PausePanel.SetActive(true);
		PauseGame();
	}

	public void OnClickResume()
	{
		IsPause = false;
		PausePanel.SetActive(false);
		ResumeGame();
	}

	//! Gives up from the pause panel
	public void OnClickGiveUp()
	{
		IsPause = false;
		PausePanel.SetActive(false);
		GameEnd(false);
	}

	void PauseGame()
	{
		Player.Instance.Pause();
		PatternManager.Instance.Pause();
		BackgroundManager.Instance.Pause();
	}

	void ResumeGame()
	{
		Player.Instance.Resume();
		PatternManager.Instance.Resume();
		BackgroundManager.Instance.Resume();
	}

	//! Every plane is down: continue (not in raid or PVP) or end
	public void ShowContinue()
	{
		MissionType type = GlobalVariables.Instance.MissionType;
		if (type == MissionType.Raid || type == MissionType.PVP || type == MissionType.Tutorial)
		{
			GameEnd(false);
			return;
		}
		PauseGame();
		ShopInfozData price = ContinuePrice();
		ContinuePanel.UserCashLabel.text = UserData.Instance.Cash.ToString("#,##0");
		ContinuePanel.ContinueBtnLabel.text = price != null ? price.nBuyValue.ToString("#,##0") : string.Empty;
		ContinuePanel.gameObject.SetActive(true);
	}

	//! The shop row of the next continue: GameContinue_1 for the first, up to GameContinue_5 for the fifth and later
	ShopInfozData ContinuePrice()
	{
		return GameData.shops.GetShopItem((int)ShopItemType.GameContinue_1 + Mathf.Min(continueCount, 4));
	}

	//! A continue is bought (and used at once) with cash; the squad comes back when the server takes the payment.
	//! The battle holds the request queue, so this one request is let through.
	public void OnClickContinue()
	{
		ShopInfozData price = ContinuePrice();
		if (!GameData.shops.CanBuyItem(price))
		{
			CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Shop_InsufficientCash_PopupTitle), LanguageData.UIString(LanguageKey.Shop_InsufficientCash_PopupDesc));
			return;
		}
		LoadingSpinner.Instance.Show();
		NetworkManager.PushSendState(true);
		NetworkManager.BuyItem(price.nIdx, true, delegate(Protocol p)
		{
			LoadingSpinner.Instance.Hide();
			NetworkManager.PopSendState();
			MSGSM_SHOP_BUY_ITEM reply = p as MSGSM_SHOP_BUY_ITEM;
			if (reply == null || !reply.MSGHeader.bResult) return;		// the menu stays up
			continueCount++;
			ContinuePanel.gameObject.SetActive(false);
			iSContinue = false;
			ResumeGame();
			PlayerPlanes.Instance.ContinueStart();
		});
	}

	public void OnClickEnd()
	{
		ContinuePanel.gameObject.SetActive(false);
		GameEnd(false);
	}
	#endregion

	#region Result
	/// <summary>
	/// Ends the battle once: stops play, reports the result for the mission type and shows its result
	/// screen when the reply comes. A tutorial battle goes straight back to the main menu.
	/// </summary>
	public void GameEnd(bool clear)
	{
		if (ended) return;
		ended = true;
		PauseGame();
		if (!clear && !PatternManager.Instance.IsEnd)
			PatternManager.Instance.StopFail();
		// The battle held the request queue (one hold per pattern, so per round in PvP); its end lets the result through.
		NetworkManager.PopAllSendState();

		float playTime = Time.time - startTime;
		int hour = (int)(playTime / 3600f);
		float minute = (playTime % 3600f) / 60f;
		int coins = Player.Instance.Coin;
		float bonusGhem = PlayerPlanes.Instance.PassiveBonusGhem;
		float bonusExp = PlayerPlanes.Instance.PassiveBonusExp;
		GlobalVariables gv = GlobalVariables.Instance;
		// The helper chosen on the friend wingman panel (none when the battle was set up without it).
		FriendData helper = gv.FriendHelper ?? new FriendData(-1, string.Empty, 0, string.Empty, 0, -1, 0);
		ResultUI.gameObject.SetActive(true);

		switch (gv.MissionType)
		{
			case MissionType.Tutorial:
				gv.MainMenuPanelName = PanelNames.PANEL_MAIN;
				LoadMainMenu();
				break;
			case MissionType.Raid:
				int score = (int)RaidManager.Instance.GetCurrentScore();
				NetworkManager.RaidEnd(gv.RaidInfoIdx, gv.RaidRoomIdx, KillCount, coins, bonusGhem, bonusExp, clear, PlayerPlanes.Instance.IsAllDie(), helper.idx, delegate(Protocol p)
				{
					ResultUI.InitRaid();
					StartCoroutine(clear ? ResultUI.ShowClearRaid(score, coins) : ResultUI.ShowDefeatRaid(score));
				});
				break;
			case MissionType.PVP:
				NetworkManager.PVPResult(GlobalVariables.PVPMission, BossKillCount, delegate(Protocol p)
				{
					ResultUI.InitPVP();
					StartCoroutine(ResultUI.ShowResultPVP(Player.Instance.Coin, hour, minute, 0, coins));
				});
				break;
			case MissionType.Challenge:
				StartCoroutine(ChallengeEnd(clear, coins, Grade(clear, playTime, null)));
				break;
			default:
				MissionInfozData mission = gv.MissionType == MissionType.Story
					? GameData.missions.GetMission(gv.StageId, gv.MissionId)
					: GameData.missions.GetMission(gv.SpecialMissionIdx);
				bool killAll = KillAll();
				bool noChange = PlayerPlanes.Instance.ChangeCount == 0;
				bool bossTime = BossKillCount > 0 && playTime <= mission.nBossClearTime;
				int grade = Grade(clear, playTime, mission);
				bool first = !UserData.Instance.IsClearedMission(mission.nIdx);
				int exp = clear ? (first ? mission.nExp : mission.nExpRepeat) : 0;
				NetworkManager.GameResult(mission.nIdx, grade, KillCount, BossKillCount, coins, bonusGhem, bonusExp, clear, helper.idx, (int)gv.FriendHelperType, helper.id, delegate(Protocol p)
				{
					MSGSM_GAME_RESULT msg = p as MSGSM_GAME_RESULT;
					ResultUI.InitQuest();
					if (clear)
						StartCoroutine(ShowClearThen(grade, killAll, noChange, bossTime, mission.nBossClearTime,
							ResultUI.ShowClearPreQuest(mission.nIdx, UserData.Instance.ClearCount(mission.nIdx), grade, hour, minute, killAll, noChange, bossTime, exp, coins,
							msg != null ? msg.m_Data.nCardPieceIdx : -1, msg != null ? msg.m_Data.nCardPieceAmount : 0)));
					else
						StartCoroutine(ResultUI.ShowDeafeatQuest(mission.nIdx, grade, hour, minute, killAll, noChange, bossTime));
				});
				break;
		}
	}

	//! The clear banner and its grade rows (GameClearUI) play before the result screen
	IEnumerator ShowClearThen(int grade, bool killAll, bool noChange, bool bossTime, int bossTimeMax, IEnumerator result)
	{
		ClearUI.gameObject.SetActive(true);
		yield return StartCoroutine(ClearUI.ShowClear());
		yield return StartCoroutine(ClearUI.ShowClearWithGrade(grade, killAll, noChange, bossTime, bossTimeMax));
		ClearUI.gameObject.SetActive(false);
		yield return StartCoroutine(result);
	}

	/// <summary>
	/// A challenge stage's end: a clear shows its score rows (kills, planes alive, stars; the total is their sum) and the
	/// result, a loss the result with the kill score; then the run's progress goes to the server: after a clear the next
	/// stage and the stage's best score, after a loss the same stage; the squad's cards keep HP 1 alive, 0 down.
	/// </summary>
	IEnumerator ChallengeEnd(bool clear, int coins, int grade)
	{
		GlobalVariables gv = GlobalVariables.Instance;
		PlayerPlanes squad = PlayerPlanes.Instance;
		int kill = KillCount * ChallengeKillScore, live = 0;
		for (int i = 0; i < GlobalVariables.CardCountInDeck; i++)
			if (gv.CardIdxz[i] >= 0 && squad.planes[i].CurHP > 0)
				live += ChallengeLiveScore;
		int star = grade * ChallengeStarScore, total = kill + live + star;
		if (clear)
		{
			ClearUI.gameObject.SetActive(true);
			yield return StartCoroutine(ClearUI.ShoeClearChallengeScore(kill, live, star));
			ClearUI.gameObject.SetActive(false);
			yield return StartCoroutine(ResultUI.ShowClearChallengePreStep(total, coins, gv.ChallengeStageIdx, grade));
		}
		else
			yield return StartCoroutine(ResultUI.ShowDefeatChallenge(kill));

		UserData user = UserData.Instance;
		List<int> scores = new List<int>(user.ChallengeScores);
		if (clear)
			scores[gv.ChallengeStageIdx - 1] = Mathf.Max(scores[gv.ChallengeStageIdx - 1], total);
		int best = 0;
		scores.ForEach(score => best += score);
		List<_ChallengeCard> cards = new List<_ChallengeCard>();
		foreach (ChallengeCardData card in user.ChallengeUserCards.Values)
		{
			int slot = System.Array.IndexOf(gv.CardIdxz, card.CardInfoIdx);
			bool flew = slot >= 0 && slot < GlobalVariables.CardCountInDeck;
			cards.Add(new _ChallengeCard { nIdx = card.Idx, nPlayerCardInfoIdx = card.CardInfoIdx, nSP = card.SP, nHP = flew ? (squad.planes[slot].CurHP > 0 ? 1 : 0) : card.HP });
		}
		NetworkManager.ChallengeUpdate(user.ChallengeInfoKey, clear ? gv.ChallengeStageIdx + 1 : gv.ChallengeStageIdx, 0, Mathf.Max(user.ChallengeBestScore, best), scores, cards, null);
	}

	static readonly int ChallengeKillScore = 100;
	static readonly int ChallengeLiveScore = 1000;
	static readonly int ChallengeStarScore = 1000;

	bool KillAll()
	{
		EnemyFormationWave wave = PatternManager.Instance.formationWave;
		return wave != null && KillCount >= wave.entries.Count;
	}

	//! 0 on a loss; a clear earns one star for each of kill-all, no plane change and boss time, at least 1
	int Grade(bool clear, float playTime, MissionInfozData mission)
	{
		if (!clear) return 0;
		int grade = 0;
		if (KillAll()) grade++;
		if (PlayerPlanes.Instance.ChangeCount == 0) grade++;
		if (mission != null && BossKillCount > 0 && playTime <= mission.nBossClearTime) grade++;
		return Mathf.Max(grade, 1);
	}

	//! Leaves the battle for the main menu, which opens GlobalVariables.MainMenuPanelName; what the battle left spawned
	//! (coins, items, bullets) goes back to the pools, which live on across scenes.
	public void LoadMainMenu()
	{
		Time.timeScale = 1f;
		foreach (string pool in new[] { ReadOnlyValues.BULLET_POOL_NAME, ReadOnlyValues.ENEMY_POOL_NAME, ReadOnlyValues.ITEM_POOL_NAME, ReadOnlyValues.SKILL_POOL_NAME })
			if (PoolManager.Pools.ContainsKey(pool))
				PoolManager.Pools[pool].DespawnAll();
		ResourceManager.Instance.LoadMainMenuScene();
	}
	#endregion
}
