/*
 * Shows the end-of-mission result screen: mission name, money and experience counting up, reward
 * boxes, and the buttons that leave the screen. ShowPanel creates the reward box UI, calls
 * SetResult with the stored GameResultData, then runs the ResultAnim coroutine. SetResult saves
 * the final money and experience from UserData and rolls UserData back to the pre-game values, so
 * ResultAnim can count them up and end by writing the saved values back. Opening a reward box
 * requests it from the server, slides the panel aside for RewardBoxUI, and its OK button slides
 * the panel back and queues tutorial or friend-request prompts. A left click anywhere sets
 * skipTime to 0.01, which shortens every later wait and count-up.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameResultPanel : BasePanel {
	public GameObject clearObj;
	public GameObject failObj;
	public UILabel MissionNameLabel;

	public UILabel MoneyLabel;
	public UILabel MoneyValueLabel;
	public UILabel ExpLabel;
	public UILabel ExpValueLabel;
	public UILabel ExpPercentLabel;
	public UIProgressBar ExpBar;

	public GameObject Btns;
	public GameObject RestartBtn;
	public GameObject NextBtn;
	public GameObject MainMenuBtn;
	public GameObject ToListBtn;

	public UILabel RestartBtnLabel;
	public UILabel NextBtnLabel;
	public UILabel MainMenuBtnLabel;
	public UILabel ToListBtnLabel;

	public GameObject RewardBoxBtn;
	public GameObject RewardBoxOpen;
	public GameObject GhemObj;
	public GameObject ExpObj;

	public GameObject RewardBoxPrefab;
	private RewardBoxUI RewardBoxUI;

	/// <summary>
	/// Reward slots filled in selection order by OnSelectReward and laid out by
	/// SetRewardObjsPosition.
	/// </summary>
	public Reward[] rewardObjs;

	/// <summary>
	/// Money before the game; the count-up adds gains on top of it.
	/// </summary>
	private int prevGhem = 0;
	private int gainGhem; // 증가하는 금액
	/// <summary>
	/// Money not earned from play time, counted first; gainGhem minus playGhem.
	/// </summary>
	private int missionGhem; // 스테이지에서 얻은 금액
	private int playGhem; // 플레이시간으로 얻은 금액

	private int prevExp = 0;
	private int gainExp;
	/// <summary>
	/// Values read from UserData before SetResult rolls it back; ResultAnim writes them back when
	/// each count ends.
	/// </summary>
	private int finalExp = 0;
	private int finalGhem = 0;

	private MissionType missionType;
	private int missionIdx;
	private int clearCount;

	private bool clear;
	private int grade;
	private List<RewardData> gainRewards = new List<RewardData>();

	public AudioClipName ClearSound;
    public AudioClipName FailSound;
	public AudioClip CountClip;

	/// <summary>
	/// Tutorial step saved in SetResult, -1 before that; HideRewardAndShowGameResult reads this
	/// saved value.
	/// </summary>
	private int TutorialStep = -1;
	/// <summary>
	/// Multiplier on every wait and count duration: 1 by default, 0.01 after a tap.
	/// </summary>
	private float skipTime = 1f;
	/// <summary>
	/// Multiplier on most waits; SetResult sets it to 0.2 for a failed result.
	/// </summary>
	private float resultTime = 1f;

	protected override void Start() {
		MoneyLabel.text = LanguageData.UIString(LanguageKey.GameResult_GainGhem_Label);
		ExpLabel.text = LanguageData.UIString(LanguageKey.GameResult_GainExp_Label);
		RestartBtnLabel.text = LanguageData.UIString(LanguageKey.GameResult_Restart_Btn);
		NextBtnLabel.text = LanguageData.UIString(LanguageKey.GameResult_Next_Btn);
		MainMenuBtnLabel.text = LanguageData.UIString(LanguageKey.GameResult_MainMenu_Btn);
		ToListBtnLabel.text = LanguageData.UIString(LanguageKey.GameResult_ToList_Btn);
	}

	/**
	 * 게임 결과를 보여준다.
	 */
	private void SetResult(GameResultData data) {
		// Saves the current tutorial step so later prompts match the step that was active when the
		// result opened.
		TutorialStep = TutorialUI.TutorialStep;

		missionType = data.missionType;
		missionIdx = data.missionIdx;

		clear = data.clear;
		grade = data.grade;

		// Only Story and SpecialMission read a clear count; it is passed on to
		// RewardBoxUI.SetRewards.
		if (missionType == MissionType.Story || missionType == MissionType.SpecialMission) {
			clearCount = UserData.Instance.ClearCount(missionIdx);
		}

        if (clear)
        {
            clearObj.SetActive(true);
            failObj.SetActive(false);
        } else {
			// A failed result makes each resultTime-scaled wait one fifth as long.
			resultTime = 0.2f;
			clearObj.SetActive(false);
            failObj.SetActive(true);
        }

		if (data != null) {
			// Puts each " - " separated part on its own line, so "A - B" shows as two lines.
			string txt = data.missionName.Replace(" - ", "\n");
			MissionNameLabel.text = txt;

			gainGhem = data.gainGhem;
			gainExp = data.gainExp;

			playGhem = data.playGhem;
			// Example: gainGhem 500 and playGhem 120 give missionGhem 380, counted first, then 120
			// more.
			missionGhem = gainGhem - playGhem;

			prevExp = data.prevExp;
			prevGhem = data.prevGhem;
		}
		else {
			MissionNameLabel.text = string.Empty;

			gainGhem = 0;
			gainExp = 0;
			prevExp = UserData.Instance.Exp;
			prevGhem = UserData.Instance.Money;
		}

		finalExp = UserData.Instance.Exp;
		finalGhem = UserData.Instance.Money;

        // The rollback lets the count-up show money and experience rising from the old values.
        // ResultAnim restores finalGhem and finalExp, so ending it early leaves UserData at the
        // old values.
        UserData.Instance.SetMoney(prevGhem);
        UserData.Instance.SetExp(prevExp);

        MoneyValueLabel.text = 0.ToString();
		ExpValueLabel.text = 0.ToString();

		// Draws the bar at the prevExp position with 0 gained.
		SetExpGain( 0 );

		gainRewards.Clear();
		this.RewardBoxUI.setUserCardBooks();

		// Resets positions and labels on each call, because the Raid branch moves the buttons up
		// to -350 and the Challenge branch relabels them.
		MainMenuBtn.transform.localPosition = new Vector3(-115, -420, 0);
		ToListBtn.transform.localPosition = new Vector3(115, -420, 0);
		NextBtnLabel.text = LanguageData.UIString(LanguageKey.GameResult_Next_Btn);
		ToListBtnLabel.text = LanguageData.UIString(LanguageKey.GameResult_ToList_Btn);
		RestartBtn.gameObject.SetActive(true);
		NextBtn.gameObject.SetActive(true);

		if (missionType == MissionType.Story) {
			EnableRestartBtn(true);

			int stageId = GlobalVariables.Instance.StageId;
			int missionId = GlobalVariables.Instance.MissionId;

			if (!clear) {
				EnableNextBtn(false);
			}
			else {
				// A cleared story mission disables Next only when it is the last mission of the
				// last stage.
				if (stageId == GlobalVariables.StageMax && GameData.missions.IsLastMissionInStage(stageId, missionId)) {
					EnableNextBtn(false);
				}
				else {
					EnableNextBtn(true);
				}
			}
		}
		else if (missionType == MissionType.Challenge) {
			if (clear) {
				EnableRestartBtn(false);
			}
			else {
				EnableRestartBtn(true);
			}

			NextBtnLabel.text = LanguageData.UIString(LanguageKey.GameResult_Next_Challenge_Btn);
			ToListBtnLabel.text = LanguageData.UIString(LanguageKey.GameResult_ToList_Challenge_Btn);
			// Challenge allows Next only after a clear while ChallengeStage is still at or below
			// ChallengeStageEnd.
			if (clear && UserData.Instance.ChallengeStage <= GlobalVariables.ChallengeStageEnd) {
				EnableNextBtn(true);
			}
			else {
				EnableNextBtn(false);
			}
		}
		else if (missionType == MissionType.Raid) {
			RestartBtn.gameObject.SetActive(false);
			NextBtn.gameObject.SetActive(false);
			ToListBtnLabel.text = LanguageData.UIString(LanguageKey.GameResult_ToList_Raid_Btn);
			MainMenuBtn.transform.localPosition = new Vector3(-115, -350, 0);
			ToListBtn.transform.localPosition = new Vector3(115, -350, 0);
		}
		else {
			// Remaining types, SpecialMission among them, keep both buttons visible but disabled.
			EnableNextBtn(false);
			EnableRestartBtn(false);
		}
	}

	private void EnableRestartBtn(bool enable) {
		// Disables by turning off the collider and graying the label; the button stays visible.
		RestartBtn.GetComponent<Collider>().enabled = enable;
		RestartBtnLabel.color = enable ? Color.white : Color.gray;
	}

	private void EnableNextBtn(bool enable) {
		NextBtn.GetComponent<Collider>().enabled = enable;
		NextBtnLabel.color = enable ? Color.white : Color.gray;
	}

	/**
	 * 게임에서 얻은 경험치를 누적시킨다.
	 */
	public void SetExpGain(int exp) {
		// Finds the rank of prevExp + exp and places the bar between that rank's threshold and the
		// next one. Example: prevExp 150, exp 50, thresholds 100 and 300 give (200-100)/(300-100)
		// = 0.5 and "50.00%". The value label shows only the gained amount, not the total.
		int total = prevExp + exp;
		int rank = GameData.ranks.GetRank(total);
		int prevRankExp = GameData.ranks.GetExp(rank);
		int rankExp = GameData.ranks.GetExp(rank + 1);

		float progress = (float)(total - prevRankExp) / (float)(rankExp - prevRankExp);
		ExpBar.value = progress;

		ExpValueLabel.text = exp.ToString();
		// "00.00" pads to two integer digits, so 5.5 shows as "05.50%".
		ExpPercentLabel.text = string.Format("{0:00.00}%", progress*100);
	}

	public override void ShowPanel() {
		base.ShowPanel();

		// Tab buttons and user info stay disabled while this panel is shown; HidePanel turns them
		// back on.
		MainMenuPanelManager.Instance.EnableTabBtns(false);
		UserInfoUI.Instance.SetEnable(false);

		// With DoNotInitPanel set, only the existing reward box UI is shown again, and the results
		// are not rebuilt or replayed.
		if (DoNotInitPanel) {
			RewardBoxUI.ShowRewardBoxUI(true);
			return;
		}

		// Must come before SetResult, which calls setUserCardBooks on RewardBoxUI.
		CreateRewardBoxUI();
		SetResult(GlobalVariables.Instance.GameResultData);

		StartCoroutine(ResultAnim());

        if (GlobalVariables.Instance.GameResultData.clear)
        {
            AudioManager.Instance.playSoundEffect(ClearSound);
        }
        else
        {
            AudioManager.Instance.playSoundEffect(FailSound);
        }
        // Background music stays off until ResultAnim restarts it after the experience count.
        AudioManager.Instance.stopBGM();
	}

	public override void HidePanel() {
		base.HidePanel();
		MainMenuPanelManager.Instance.EnableTabBtns(true);
		UserInfoUI.Instance.SetEnable(true);
	}

	public override IEnumerator ShowPanelPostProcess() {
		yield return null;
	}

	private IEnumerator ResultAnim() {
		// Hides every part first, then reveals them one by one with waits scaled by skipTime and
		// resultTime.
		MissionNameLabel.gameObject.SetActive(false);
		GhemObj.SetActive(false);
		ExpObj.SetActive(false);
		RewardBoxBtn.SetActive(false);
		RewardBoxOpen.SetActive(false);
		Btns.SetActive(false);
		for (int i = 0; i < rewardObjs.Length; i++)
			rewardObjs[i].gameObject.SetActive(false);

		yield return new WaitForSeconds(0.5f * skipTime * resultTime);
		MissionNameLabel.gameObject.SetActive(true);
		yield return new WaitForSeconds(0.5f * skipTime * resultTime);
		GhemObj.SetActive(true);
		yield return new WaitForSeconds(0.5f * skipTime * resultTime);

		AudioSource ghemCountSource = null;
		// The repeating count sound plays only when there is money to count, and stops after the
		// money count.
		if (gainGhem > 0) {
			ghemCountSource = AudioManager.Instance.PlaySoundEffectRepeat(CountClip);
		}

		// 스테이지에서 얻은 금액만큼 올라가는 모션
		float time = 0;
		int gainNow = 0;
		// Counts missionGhem up linearly with elapsed time. The loop ends at the scaled limit, so
		// at a 0.2 limit a 380 gain shows about 76 before the lines after the loop set it to the
		// full amount.
		while (time < 1f * skipTime * resultTime) {
			gainNow = (int)(missionGhem * time);
			MoneyValueLabel.text = gainNow.ToString();
			UserData.Instance.SetMoney(prevGhem + gainNow);
			time += Time.deltaTime;
			yield return null;
		}
		gainNow = missionGhem;
		MoneyValueLabel.text = gainNow.ToString();
		UserData.Instance.SetMoney(prevGhem + gainNow);

		yield return new WaitForSeconds(0.7f * skipTime * resultTime);

		// 게임플레이(시간)으로 얻은 금액만큼 올라가는 모션
		time = 0;
		while (time < 1f * skipTime * resultTime) {
			// Second count adds play-time money on top of missionGhem.
			gainNow = missionGhem + (int)(playGhem * time);
			MoneyValueLabel.text = gainNow.ToString();
			UserData.Instance.SetMoney(prevGhem + gainNow);
			time += Time.deltaTime;
			yield return null;
		}
		// Ends on gainGhem and finalGhem rather than the last interpolated value.
		MoneyValueLabel.text = gainGhem.ToString();
		UserData.Instance.SetMoney(finalGhem);

		if (ghemCountSource != null) {
			AudioManager.Instance.StopSoundEffect(ghemCountSource);
		}

		yield return new WaitForSeconds(0.5f * skipTime * resultTime);
		ExpObj.SetActive(true);
		yield return new WaitForSeconds(0.5f * skipTime * resultTime);

		AudioSource expCountSource = null;
		if (gainExp > 0) {
			expCountSource = AudioManager.Instance.PlaySoundEffectRepeat(CountClip);
		}

		time = 0;
		// Scaled by skipTime only, so the experience count takes one second even after a failure.
		while (time < 1f * skipTime) {
			int expNow = (int)(gainExp * time);
			SetExpGain(expNow);
			UserData.Instance.SetExp(prevExp + expNow);
			time += Time.deltaTime;
			yield return null;
		}
		SetExpGain(gainExp);
		UserData.Instance.SetExp(finalExp);

		if (expCountSource != null) {
			AudioManager.Instance.StopSoundEffect(expCountSource);
		}

		yield return new WaitForSeconds(0.5f * skipTime * resultTime);
		AudioManager.Instance.playBGM(BGM);

		// Cleared Story or SpecialMission shows the reward box button and keeps the other buttons
		// hidden until a reward is handled. A cleared Challenge requests its reward right away.
		// Any other result shows the buttons at once.
		if ((missionType == MissionType.Story || missionType == MissionType.SpecialMission) && clear) {
			RewardBoxBtn.SetActive(true);
		}
		else if (missionType == MissionType.Challenge && clear) {
			LoadingSpinner.Instance.Show();
			NetworkManager.RewardBox(missionIdx, UserData.Instance.ClearCount(missionIdx), grade, (Protocol p) => {
				LoadingSpinner.Instance.Hide();

				// Buttons come back even when the response fails or is not a reward-box message;
				// then no reward is added.
				Btns.SetActive(true);
				var msg = p as MSGSM_RewardBox;
				if(msg == null || !msg.MSGHeader.bResult) {
					return;
				}
				// Builds the reward from the returned card index with fixed values 1, 1 and -1.
				var t = 1;
				var idx = msg.m_Data.Card.nPlayerCardInfoIdx;
				var vc = 1;
				OnSelectReward(new RewardData(t, idx, vc, -1));
			});
		}
		else {
			Btns.SetActive(true);
		}

		// Checks the live tutorial step. A popup is added here, and a click on the reward box
		// button also advances the tutorial.
		if (TutorialUI.TutorialStep == 2 && GlobalVariables.Instance.MissionId == 1) {
			TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.Popup, true, true, LanguageData.TutorialString(LanguageKey.Tutor_6_0), gameObject,
				Vector3.zero));

			var button = RewardBoxBtn.GetComponent<UIButton>();
			TutorialUI.Instance.AddEventDelegate(button.onClick, () => {
				TutorialUI.Instance.OnClick();
			});
		}
		yield return null;
	}

	public void OnClickRestartBtn() {
		// Each exit destroys the reward box UI, so the next ShowPanel builds a new one in
		// CreateRewardBoxUI.
		DestroyRewardBoxUI();

		MainMenuPanelManager.Instance.ChangePanelToRestartMission();
	}

	public void OnClickNextBtn() {
		DestroyRewardBoxUI();

		MainMenuPanelManager.Instance.ChangePanelToNextMission();
	}

	public void OnClickMainMenuBtn() {
		DestroyRewardBoxUI();

		// Clears the panel stack before switching, so the main panel opens without a back history.
		MainMenuPanelManager.Instance.StackClear();
		MainMenuPanelManager.Instance.ChangePanelWithoutStack(PanelNames.PANEL_MAIN);
	}

	public void OnClickToListBtn() {
		DestroyRewardBoxUI();

		MainMenuPanelManager.Instance.ChangePanelToLastMissionEnter();
	}

	private void DestroyRewardBoxUI() {
		// The null check lets this run more than once without error.
		if (RewardBoxUI != null) {
			Destroy(RewardBoxUI.gameObject);
			RewardBoxUI = null;
		}
	}

	private void CreateRewardBoxUI() {
		// Builds the UI only when none exists, as a child of this panel at unit scale.
		if (RewardBoxUI == null) {
			var obj = Instantiate(RewardBoxPrefab) as GameObject;
			obj.transform.parent = this.transform;
			obj.transform.localScale = Vector3.one;

			RewardBoxUI = obj.GetComponent<RewardBoxUI>();
		}
	}

	public void OnClickRewardBoxBtn() {
		// Shared callback for the story and raid requests. On failure it shows the buttons and
		// keeps the box button. On success it gives RewardBoxUI the current boxes and the card
		// reward, sets its callbacks, slides the panel to x=640 over 0.2 s, and then plays the box
		// animation.
		var del = new NetworkManager.EventHandler((Protocol p) => {
				LoadingSpinner.Instance.Hide();

				var msg = p as MSGSM_RewardBox;
				if (msg == null || !msg.MSGHeader.bResult) {
					Btns.SetActive(true);
					return;
				}

				RewardBoxBtn.SetActive(false);

				Btns.SetActive(true);

				var t = 1;
				var idx = msg.m_Data.Card.nPlayerCardInfoIdx;
				var vc = 1;
				RewardBoxUI.SetRewards(msg.m_Data.m_PCInfo.m_Data.CurrentRewardBoxz,
					new RewardData(t, idx, vc, -1),
					missionType, missionIdx, clearCount, grade);
				RewardBoxUI.SelectRewardDel = this.OnSelectReward;
				RewardBoxUI.clickOKBtnDel = this.OnClickRewardBoxUIOKBtn;

				var tweener = TweenPosition.Begin(UIObj, 0.2f, new Vector3(640, 0, 0));
				// Clearing first stops delegates left from earlier tweens on UIObj from firing.
				tweener.onFinished.Clear();
				EventDelegate.Add(tweener.onFinished, () => {
					RewardBoxUI.ShowAnim();
				});
		});

		// Only Story, SpecialMission and Raid send a request; for other types the click does
		// nothing.
		if (missionType == MissionType.Story || missionType == MissionType.SpecialMission) {
			LoadingSpinner.Instance.Show();
			NetworkManager.RewardBox(missionIdx, UserData.Instance.ClearCount(missionIdx), grade, del);
		}
		else if (missionType == MissionType.Raid) {
			LoadingSpinner.Instance.Show();
			NetworkManager.RewardBoxRaid(missionIdx, del);
		}
	}

	private void OnSelectReward(RewardData reward) {
		RewardBoxBtn.SetActive(false);

		// gainRewards.Count is the index of the next free slot, so no more than rewardObjs.Length
		// rewards fit.
		rewardObjs[gainRewards.Count].SetReward(reward);

		gainRewards.Add(reward);
		SetRewardObjsPosition(gainRewards.Count);

		Btns.SetActive(true);
	}

	private void SetRewardObjsPosition(int num) {
		// Shows the first num slots and hides the rest. Slots sit in a centered row 110 apart; num
		// 5 uses 90 apart, and num 6 uses two rows of three at y = ±55. Example num 4: x = -165,
		// -55, 55, 165. Other counts change only visibility.
		int xOffset = 110;
		int yOffset = 110;
		for (int i = 0; i < num; i++)
			rewardObjs[i].gameObject.SetActive(true);
		for (int i = num; i < rewardObjs.Length; i++)
			rewardObjs[i].gameObject.SetActive(false);

		if (num == 1) {
			rewardObjs[0].transform.localPosition = new Vector3(0, 0, 0); 
		}
		else if (num == 2) {
			rewardObjs[0].transform.localPosition = new Vector3(-xOffset / 2, 0, 0);
			rewardObjs[1].transform.localPosition = new Vector3(xOffset / 2, 0, 0);
		}
		else if (num == 3) {
			rewardObjs[0].transform.localPosition = new Vector3(-xOffset, 0, 0);
			rewardObjs[1].transform.localPosition = new Vector3(0, 0, 0);
			rewardObjs[2].transform.localPosition = new Vector3(xOffset, 0, 0);
		}
		else if (num == 4) {
			rewardObjs[0].transform.localPosition = new Vector3(-xOffset + -xOffset / 2, 0, 0);
			rewardObjs[1].transform.localPosition = new Vector3(-xOffset / 2, 0, 0);
			rewardObjs[2].transform.localPosition = new Vector3(xOffset / 2, 0, 0);
			rewardObjs[3].transform.localPosition = new Vector3(xOffset + xOffset / 2, 0, 0);
		}
		else if (num == 5) {
			xOffset = 90;
			rewardObjs[0].transform.localPosition = new Vector3(-xOffset * 2, 0, 0);
			rewardObjs[1].transform.localPosition = new Vector3(-xOffset * 1, 0, 0);
			rewardObjs[2].transform.localPosition = new Vector3(0, 0, 0);
			rewardObjs[3].transform.localPosition = new Vector3(xOffset * 1, 0, 0);
			rewardObjs[4].transform.localPosition = new Vector3(xOffset * 2, 0, 0);
		}
		else if (num == 6) {
			rewardObjs[0].transform.localPosition = new Vector3(-xOffset, +yOffset / 2, 0);
			rewardObjs[1].transform.localPosition = new Vector3(0, +yOffset / 2, 0);
			rewardObjs[2].transform.localPosition = new Vector3(xOffset, +yOffset / 2, 0);
			rewardObjs[3].transform.localPosition = new Vector3(-xOffset, -yOffset / 2, 0);
			rewardObjs[4].transform.localPosition = new Vector3(0, -yOffset / 2, 0);
			rewardObjs[5].transform.localPosition = new Vector3(xOffset, -yOffset / 2, 0);
		}
	}

	private void OnClickRewardBoxUIOKBtn() {
		// Started as a coroutine because it waits for RewardBoxUI to hide before the panel slides
		// back.
		StartCoroutine( HideRewardAndShowGameResult() );
	}

	private IEnumerator HideRewardAndShowGameResult() {
		yield return StartCoroutine( RewardBoxUI.Hide() );

		// Slides the panel back to the origin, undoing the slide to x=640 from
		// OnClickRewardBoxBtn.
		var tweener = TweenPosition.Begin(UIObj, 0.2f, new Vector3(0, 0, 0));
		tweener.onFinished.Clear();

		yield return new WaitForSeconds(0.2f * skipTime);

		// Fixed tutorial step and mission pairs queue their prompts. Otherwise a friend request
		// popup appears when the helper is real, not a friend, no request has been sent, and the
		// friend list is below FriendMax.
		if (TutorialStep == 2 && GlobalVariables.Instance.MissionId == 1) {
			TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ShowText, true, true, LanguageData.TutorialString(LanguageKey.Tutor_7_0)));
			TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ClickBtn, true, true, LanguageData.TutorialString(LanguageKey.Tutor_7_1), NextBtn, new Vector3(0, 90, 0)));
		}
		else if (TutorialStep == 2 && GlobalVariables.Instance.MissionId == 2) {
			TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ClickBtn, true, true, LanguageData.TutorialString(LanguageKey.Tutor_9_0), MainMenuBtn, new Vector3(0, 90, 0)));
		}
		else if (TutorialStep == 4 && GlobalVariables.Instance.MissionId == 3) {
			TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ClickBtn, true, true, LanguageData.TutorialString(LanguageKey.Tutor_16_0), MainMenuBtn, new Vector3(0, 90, 0)));
		}
		else if (TutorialStep == 6 && GlobalVariables.Instance.MissionId == 4) {
			TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ClickBtn, true, true, LanguageData.TutorialString(LanguageKey.Tutor_24_0), NextBtn, new Vector3(0, 90, 0)));
		}
		else if (TutorialStep == 6 && GlobalVariables.Instance.MissionId == 5) {
			TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ShowText, false, true, LanguageData.TutorialString(LanguageKey.Tutor_26_0)));
			TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ClickBtn, false, true, LanguageData.TutorialString(LanguageKey.Tutor_26_1), MainMenuBtn, new Vector3(0, 90, 0)));
		}
		else if (!UserData.Instance.IsFriend(GlobalVariables.Instance.FriendHelper.idx) &&
			!UserData.Instance.IsFriendRequestSend(GlobalVariables.Instance.FriendHelper.idx) &&
			UserData.Instance.Friends.Count < UserData.Instance.FriendMax &&
			GlobalVariables.Instance.FriendHelper.isReal) {
			MainMenuPanelManager.Instance.reqFriendPopup.ShowPopup(GlobalVariables.Instance.FriendHelper);
		}
	}

	protected override void Update() {
		// Any left mouse press during the panel speeds up what is left of the animation.
		if (Input.GetMouseButtonDown(0)) {
			OnMouseDown();
		}
	}

	private void OnMouseDown() {
		// 0.01 makes each later wait 1% as long, so a 0.5 s step takes 0.005 s.
		skipTime = 0.01f;
	}
}
