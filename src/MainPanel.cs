/*
 * Drives the main menu tab. Start localizes the labels and locks or unlocks the raid, challenge
 * and PvP buttons by player rank. ShowPanel rebuilds the badges for gifts, raids, finished
 * explores, achievements, PvP tickets and girl events from UserData each time the panel opens.
 * ShowPanelPostProcess then either queues the tutorial step chosen by TutorialUI.TutorialStep or
 * runs the login-event, server-status and package-popup coroutines in that order. ShowEventPopup
 * fills up to ten package popup slots owned by MainMenuPanelManager, and the callbacks it installs
 * write PlayerPrefs keys that later calls read back to hold popups back.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MainPanel : BasePanel, ITabPanel {
	
	/// <summary>
	/// Shown by ShowPanel and hidden by HidePanel, so it is visible only while this tab is active.
	/// </summary>
	public MainMenuFormationUI formationUI;

	/// <summary>
	/// Highlight target for tutorial steps 2 and 6 in CheckTutorial.
	/// </summary>
	public GameObject StoryBtnObj;
	public GameObject PVPBtnObj;
	
	/// <summary>
	/// Filled both by OnClickLoginEventBtn and by CheckLoginEvent after login. TapBackButton closes
	/// it first when it is open.
	/// </summary>
	public LoginEventPopup loginEventPopup;
	
	/// <summary>
	/// On/off badges set by ShowPanel. noticeChallenge is always switched off there.
	/// </summary>
	public GameObject noticeRaid;
	public GameObject noticeStory;
	public GameObject noticeChallenge;
	
	/// <summary>
	/// May be unassigned. ShowPanel reactivates it only when it is set.
	/// </summary>
	public GameObject btnCoupon;	
	/// <summary>
	/// Count badges: Show takes a positive count, and ShowPanel calls Hide instead of showing zero.
	/// </summary>
	public NoticeNumUI noticeGift;
	public NoticeNumUI noticePVP;
	
	/// <summary>
	/// Shows the sum of regular, daily and weekly achievements that are ready to claim.
	/// </summary>
	public NoticeNumUI noticeAchievement4DropDownButton;
	/// <summary>
	/// Tutorial step 7 detaches this sprite's anchor and scales the object up by 0.15 on x and y
	/// before pointing at it.
	/// </summary>
	public GameObject AchievementObj;	
	
	public GameObject noticeGirlEvent;

	public NoticeNumUI noticeExplore;

	public UILabel NoticeLabel;
	public UILabel GiftLabel;
	public UILabel ExploreLabel;
	public UILabel RankingLabel;
	public UISprite PVPBtnSprite;
	public UILabel PVPLabel;

	public UILabel StoryBtnLabel;
	public UISprite ChallengeBtnSprite;
	public UILabel ChallengeBtnLabel;
	public UISprite RaidBtnSprite;
	public UILabel RaidBtnLabel;
	public UILabel GirlEventBtnLabel;

	public UILabel menuNoticeLabel;
	public UILabel menuAchievementLabel;
	public UILabel menuAttendanceLabel;
	public UILabel menuCouponLabel;

	public UISprite menuArrowSprite;
	public Animation menuAnim;
	
	/// <summary>
	/// Start deactivates the item sprite, the timer labels, the colon and the video button.
	/// </summary>
	public UISprite ItemSprite;
	public UILabel HourTimeUILabel;
	public UILabel MinTimeUILabel;
	public GameObject ColonObj;
	public UIButton ShowVideoBtn;
	public UILabel KeepAliveRewardUILabel;
	public UILabel ShowVideoBtnUILabel;
	
	/// <summary>
	/// Closed by OnClieckedClose.
	/// </summary>
	public GameObject KeepAlivePopupObj;
	public UISprite KeepAliveRewardForPopupUISprite;
	public UILabel KeepAlivePopupTitleLabel;
	public UILabel KeepAlivePopupDescLabel;
	public UILabel Close_BtnLabel;
	/// <summary>
	/// Passed to Init by Update at the end of every 60-second countdown.
	/// </summary>
	private List<KeepAliveRewardInfozData> keepAliveRewardData;
	
	/// <summary>
	/// Holds whatever list the last Init call passed in.
	/// </summary>
	private List<KeepAliveRewardInfozData> Infoz;
	
	/// <summary>
	/// Filled and opened by OnClickedRankingBtn.
	/// </summary>
	public ChallengeRankingPopup rankingPopup;
	
	/// <summary>
	/// Captured once when the component is created and not on each ShowPanel. The daily and weekly
	/// achievement checks compare against this instant.
	/// </summary>
	private System.DateTime NowDate = System.DateTime.Now;
	
	/// <summary>
	/// Countdown in seconds. Update adds 60 back each time it reaches zero, so it never stays at or
	/// below zero.
	/// </summary>
	private float updateTime = 60f;

    /// <summary>
    /// Awake deactivates it.
    /// </summary>
    public GameObject GoogleController;
    public UIButton btn_GoogleAchieve;
    /// <summary>
    /// Flipped on each authenticated click of the Google controller. True means the next click
    /// plays the tweens forward and disables the achievement button's collider.
    /// </summary>
    private bool bGoogleShow = false;

    /// <summary>
    /// Cached by OnClickedRankingBtn and exposed read-only through TodayInfo.
    /// </summary>
    private _ChallengeInfo todayInfo;
    
    public _ChallengeInfo TodayInfo{ get{ return todayInfo; } }
	
	protected override void Awake ()
	{
		// Runs at load, before Start, so the video ad call and hiding the Google controller happen
		// before the first frame.
		VideoAdsManager.Instance.VideoReady();
        GoogleController.SetActive(false);
    }
	
	/// <summary>
	/// Runs once, so the locked or unlocked look of the three rank-gated buttons is fixed for the
	/// life of the component. The click handlers repeat the rank check at click time. Each gated
	/// button gets either its normal sprite, with SelectColor for default, hover and pressed and a
	/// visible label, or a question-mark sprite with DisableColor and a hidden label.
	/// </summary>
	protected override void Start ()
	{
		Close_BtnLabel.text = LanguageData.UIString(LanguageKey.Common_Close_Btn);
		KeepAliveRewardUILabel.text = LanguageData.UIString(LanguageKey.Main_Menu_KeepAliveReward);
		ShowVideoBtnUILabel.text = LanguageData.UIString(LanguageKey.World_FreeCharge_Btn);
		RankingLabel.text = LanguageData.UIString(LanguageKey.Challenge_Ranking_Btn);
		
		NoticeLabel.text = LanguageData.UIString(LanguageKey.Main_Notice_Btn);
		PVPLabel.text = LanguageData.UIString(LanguageKey.PVP_Title_Label);
		GiftLabel.text = LanguageData.UIString(LanguageKey.Main_Gift_Btn);
		
		StoryBtnLabel.text = LanguageData.UIString(LanguageKey.Main_Story_Btn);
		ChallengeBtnLabel.text = LanguageData.UIString(LanguageKey.Main_Challenge_Btn);
		RaidBtnLabel.text = LanguageData.UIString(LanguageKey.Main_Raid_Btn);
		GirlEventBtnLabel.text = LanguageData.UIString(LanguageKey.Main_FavorGirlEvent_Btn);
		ExploreLabel.text = LanguageData.UIString(LanguageKey.Main_Explore_Btn);

		menuNoticeLabel.text = LanguageData.UIString(LanguageKey.Menu_Item_NoticeBtn_Label);
		menuAchievementLabel.text = LanguageData.UIString(LanguageKey.Menu_Item_AchievementBtn_Label);
		menuAttendanceLabel.text = LanguageData.UIString(LanguageKey.Menu_Item_AttendanceBtn_Label);
		menuCouponLabel.text = LanguageData.UIString(LanguageKey.Menu_Item_CouponBtn_Label);

		// The comparison is >=, so a player whose rank equals RankEnableRaid counts as unlocked.
		if(UserData.Instance.Rank >= GlobalVariables.RankEnableRaid){
			RaidBtnSprite.GetComponent<UISprite>().spriteName = "main2_bt3";
			RaidBtnSprite.GetComponent<UIButton>().defaultColor = GlobalVariables.SelectColor;
			RaidBtnSprite.GetComponent<UIButton>().hover = GlobalVariables.SelectColor;
			RaidBtnSprite.GetComponent<UIButton>().pressed = GlobalVariables.SelectColor;
			RaidBtnLabel.gameObject.SetActive(true);
		} else {
			RaidBtnSprite.GetComponent<UISprite>().spriteName = "main2_bt_question";
			RaidBtnSprite.GetComponent<UIButton>().defaultColor = GlobalVariables.DisableColor;
			RaidBtnSprite.GetComponent<UIButton>().hover = GlobalVariables.DisableColor;
			RaidBtnSprite.GetComponent<UIButton>().pressed = GlobalVariables.DisableColor;
			RaidBtnLabel.gameObject.SetActive(false);
		}
		
		if(UserData.Instance.Rank >= GlobalVariables.RankEnableChallenge){
			ChallengeBtnSprite.GetComponent<UISprite>().spriteName = "main2_bt4";
			ChallengeBtnSprite.GetComponent<UIButton>().defaultColor = GlobalVariables.SelectColor;
			ChallengeBtnSprite.GetComponent<UIButton>().hover = GlobalVariables.SelectColor;
			ChallengeBtnSprite.GetComponent<UIButton>().pressed = GlobalVariables.SelectColor;
			ChallengeBtnLabel.gameObject.SetActive(true);
		} else {
			ChallengeBtnSprite.GetComponent<UISprite>().spriteName = "main2_bt_question";
			ChallengeBtnSprite.GetComponent<UIButton>().defaultColor = GlobalVariables.DisableColor;
			ChallengeBtnSprite.GetComponent<UIButton>().hover = GlobalVariables.DisableColor;
			ChallengeBtnSprite.GetComponent<UIButton>().pressed = GlobalVariables.DisableColor;
			ChallengeBtnLabel.gameObject.SetActive(false);
		}
		
		if(UserData.Instance.Rank >= GlobalVariables.RankEnablePvP){
			PVPBtnSprite.GetComponent<UISprite>().spriteName = "main2_mainbt_S3";
			PVPBtnSprite.GetComponent<UIButton>().defaultColor = GlobalVariables.SelectColor;
			PVPBtnSprite.GetComponent<UIButton>().hover = GlobalVariables.SelectColor;
			PVPBtnSprite.GetComponent<UIButton>().pressed = GlobalVariables.SelectColor;
			PVPLabel.gameObject.SetActive(true);
		} else {
			PVPBtnSprite.GetComponent<UISprite>().spriteName = "main2_bt_Squestion";
			PVPBtnSprite.GetComponent<UIButton>().defaultColor = GlobalVariables.DisableColor;
			PVPBtnSprite.GetComponent<UIButton>().hover = GlobalVariables.DisableColor;
			PVPBtnSprite.GetComponent<UIButton>().pressed = GlobalVariables.DisableColor;
			PVPLabel.gameObject.SetActive(false);
		}

		// Start deactivates all keep-alive timer and video-ad widgets.
		ItemSprite.gameObject.SetActive(false);
		HourTimeUILabel.gameObject.SetActive(false);
		ColonObj.SetActive(false);
		MinTimeUILabel.gameObject.SetActive(false);
		ShowVideoBtn.gameObject.SetActive(false);
	}
	
	public override void HidePanel ()
	{
		// Calls the base first, then hides the formation UI and the VIP button that ShowPanel
		// turned on.
		base.HidePanel ();
		formationUI.Hide();
		MainMenuPanelManager.Instance.VIPBtn.HideVIPBtn();
	}
	
	public override void ShowPanel()
	{
		// Every badge below is recomputed from current UserData on each show. Nothing is carried
		// over between shows except NowDate.
		base.ShowPanel ();
		
		if(btnCoupon != null){
			btnCoupon.SetActive(true);
		}
		
		MainMenuPanelManager.Instance.Tabs.SetActive(true);
		MainMenuPanelManager.Instance.Common.SetActive(true);
		
		// Marks the Main tab as selected and shows the VIP button, which HidePanel hides again.
		MainMenuPanelManager.Instance.SelectTab(MainMenuTab.Main);
		MainMenuPanelManager.Instance.VIPBtn.ShowVIPBtn();
		
		formationUI.Show();

		// One shared index, reused by each counting loop below.
		int i;

		// 선물 표시(하단 왼쪽)
		int nCountUnreadGifts = 0;
		// Counts gifts whose read flag is false. With none, the badge is hidden rather than
		// showing 0.
		for(i = 0; i < UserData.Instance.Gifts.Count; ++i){
			GiftData data = UserData.Instance.Gifts[i];
			if(data.read == false){
				++nCountUnreadGifts;
			}
		}
		if(nCountUnreadGifts > 0){
			noticeGift.Show(nCountUnreadGifts);
		} else {
			noticeGift.Hide();
		}
		
		// 레이드 표시(중앙)
		bool isRaidAvailable = false;
		// A raid room counts while its end time is less than 30 minutes in the past. StartTime is
		// epoch milliseconds and nTime is added as seconds. For example, a room that ended 20
		// minutes ago gives ts of -20 minutes, which is more than -30, so the badge shows. One
		// that ended 40 minutes ago gives -40 and does not count.
		if(UserData.Instance.RaidRoom.IsValid()){
			System.DateTime startTime = LAUtils.LocalTimeFromEpoch1000(UserData.Instance.RaidRoom.StartTime);
			RaidInfozData raidData = GameData.raids.GetRaid(UserData.Instance.RaidRoom.RaidInfoIdx);
			System.DateTime endTime = startTime.AddSeconds(raidData.nTime);
			System.TimeSpan ts = endTime - LAUtils.CurrentDateTime;
			if(ts.TotalMinutes > -30){
				isRaidAvailable = true;
			}
		} 
		
		// Friends' rooms are checked only when the player's own room does not qualify. The loop
		// stops at the first friend room that passes the same 30-minute test.
		if(!isRaidAvailable){
			for(i = 0; i < UserData.Instance.Friends.Count; ++i){
				SimpleRaidRoomData raidRoom = UserData.Instance.Friends[i].RaidRoom;
				if(raidRoom.IsValid()){
					System.DateTime startTime = LAUtils.LocalTimeFromEpoch1000(raidRoom.StartTime);
					RaidInfozData raidData = GameData.raids.GetRaid(raidRoom.RaidInfoIdx);
					System.DateTime endTime = startTime.AddSeconds(raidData.nTime);
					System.TimeSpan ts = endTime - LAUtils.CurrentDateTime;
					if(ts.TotalMinutes > -30){
						isRaidAvailable = true;
						break;
					}
				}
			}
		}
		
		noticeRaid.SetActive(isRaidAvailable);

		// 스토리 표시(중앙)
		if(UserData.Instance.PlayedMission(0) == null){
			// The story badge stays lit until PlayedMission(0) returns a record.
			noticeStory.SetActive(true);
		} else {
			noticeStory.SetActive(false);	
		}
		
		// 챌린지 표시(중앙)
		noticeChallenge.SetActive(false);
		
		// 탐색 횟수(하단 오른쪽)
		int nSlot = UserData.Instance.ExploreSlot;
		// Counts explore slots 0 to ExploreSlot-1 that hold a mission with a card assigned
		// (cardInvenIdx >= 0) whose end time has been reached. End time is the start plus
		// exploreTime in milliseconds. Now is device time shifted by the server offset. For
		// example, a start at 10:00:00 with exploreTime 1800000 counts from 10:30:00 on.
		int nCount = 0;
		for(i = 0; i < nSlot; ++i){
			if(UserData.Instance.ExploreMissions.ContainsKey(i)){
				ExploreData missionData = UserData.Instance.ExploreMissions[i];
				if(missionData.cardInvenIdx >= 0){
					System.DateTime startTime = LAUtils.LocalTimeFromEpoch1000(missionData.startTime);
					System.DateTime endTime = startTime.AddMilliseconds(missionData.exploreTime);
					System.DateTime currTime = System.DateTime.Now + NetworkManager.ServerTimeOffset;
					if(currTime.Ticks >= endTime.Ticks)
					{
						++nCount;
					}
				}
			}
		}
		if(nCount > 0){
			noticeExplore.Show(nCount);
		} else {
			noticeExplore.Hide();
		}
		
		// 달성과제(하단 왼쪽2번째) 표시
		int sa = UserData.Instance.SatisfiedAchievementNum - UserData.Instance.ClearAchievementNum;
		
		// sa is satisfied minus cleared regular achievements. da counts daily entries whose flag
		// is false, whose nStart_Day equals NowDate's day of the month, and whose condition
		// AchievementHelper reports as met. Only the day of the month is compared, so an
		// nStart_Day of 5 matches the 5th of any month.
		int da = 0;
		List<_DailyAchievement> dailyAchievementList = AchievementHelper.GetDailyAchievementInfoz();
		for (i=0; i<dailyAchievementList.Count; ++i)
		{
			int achievementIdx = dailyAchievementList[i].nIdx;
		 	if(UserData.Instance.DailyAchievements.ContainsKey(achievementIdx))
			{
				if(UserData.Instance.DailyAchievements[achievementIdx] == false &&
					NowDate.Day == dailyAchievementList[i].nStart_Day)
				{
					DailyAchievementInfozData dailyAchievementInfozData = GameData.dailyAchievements.GetDailyAcheievement(dailyAchievementList[i].nDailyAchievementInfozIdx);
					if (dailyAchievementInfozData != null && AchievementHelper.DailyAchievementConditionSatisfied(dailyAchievementInfozData))
					{	
						++da;
					}
				}
			}
		}
		
		// wa counts weekly entries whose flag is false, whose window contains NowDate and whose
		// condition is met. Entries missing from the UserData dictionary are skipped, as with
		// daily entries.
		int wa = 0;
		List<_WeeklyAchievement> weeklyAchievementList = AchievementHelper.GetWeeklyAchievementInfoz();
		for (i=0; i<weeklyAchievementList.Count; ++i)
		{
			int achievementIdx = weeklyAchievementList[i].nIdx;
		 	if(UserData.Instance.WeeklyAchievements.ContainsKey(achievementIdx))
			{
				if(UserData.Instance.WeeklyAchievements[achievementIdx] == false )
				{						
					System.DateTime StartDate = new System.DateTime(weeklyAchievementList[i].nStart_Year, weeklyAchievementList[i].nStart_Month, weeklyAchievementList[i].nStart_Day);
					// The end is pushed to the last tick of the end day: one day is added, then
					// one tick removed. An end day of the 7th therefore covers up to
					// 23:59:59.9999999 on the 7th. The DateTime constructor throws
					// ArgumentOutOfRangeException if the stored year, month or day fields are out
					// of range.
					System.DateTime EndDate = new System.DateTime(weeklyAchievementList[i].nEnd_Year, weeklyAchievementList[i].nEnd_Month, weeklyAchievementList[i].nEnd_Day).AddDays(1).AddTicks(-1);
					
					if(NowDate.Ticks >= StartDate.Ticks && NowDate.Ticks <= EndDate.Ticks)
					{
						WeeklyAchievementInfozData weeklyAchievementInfozData = GameData.weeklyAchievements.GetWeeklyAcheievement(weeklyAchievementList[i].nWeeklyAchievementInfozIdx);
						if (weeklyAchievementInfozData != null && AchievementHelper.WeeklyAchievementConditionSatisfied(weeklyAchievementInfozData))
						{	
							++wa;
						}
					}
				}
			}
		}
		
		// A single badge total, shown only when positive.
		int nAchievement = sa + da + wa;
		
		if (nAchievement > 0) 
		{
			noticeAchievement4DropDownButton.Show(nAchievement);
		}
		else 
		{
			noticeAchievement4DropDownButton.Hide();
		}
		
		// 도전권(하단 의뢰 숫자)
		if(UserData.Instance.Rank >= GlobalVariables.RankEnablePvP){
			// The ticket count is accepted plus result PvP missions. It is shown only once PvP is
			// unlocked by rank, otherwise the badge is hidden.
			int nReceivedTicket = UserData.Instance.AcceptPVPMissions.Count + UserData.Instance.ResultPVPMissions.Count;
			if(nReceivedTicket > 0){
				noticePVP.Show(nReceivedTicket);
			} else {
				noticePVP.Hide();
			}
		} else {
			noticePVP.Hide();
		}

		// 교류 표기(중앙)
		CheckGirlScenarioData();		
		// CheckGirlScenarioData has just refreshed eventData. The badge is lit only when some
		// available girl has scenario data, and OnClickGirlsEventBtn reuses the same value.
		if (eventData != null) {
			noticeGirlEvent.SetActive(true);
		} else {
			noticeGirlEvent.SetActive(false);
		}
		
	}	
	
	protected override void Update()
	{	
		// Counts down by frame time. When the countdown reaches zero it is reset to 60 and Init
		// runs, so Init fires about once a minute.
		if(updateTime > 0) {
			updateTime -= Time.deltaTime;
			
			if(updateTime <= 0) {
				updateTime = 60f;
				Init(keepAliveRewardData);
			}
		}	
	}
	
	public void CheckGirlScenarioData()
	{
		// Resets both fields first so data from an earlier call cannot survive. The first girl in
		// AvailableGirls order whose GirlScenarioData is non-null wins.
		eventGirl = -1;
		eventData = null;

		for (int i = 0; i < GameData.girlEvents.AvailableGirls.Count; i++) {
			int girlIdx = GameData.girlEvents.AvailableGirls[i];
			GirlEventInfozData data = UserData.Instance.GirlScenarioData(girlIdx);
			if (data != null) {
				eventGirl = girlIdx;
				eventData = data;
				break;
			}
		}
	}
	
	/// <summary>
	/// Written only by CheckGirlScenarioData. Read by the ShowPanel badge and by
	/// OnClickGirlsEventBtn.
	/// </summary>
	int eventGirl = -1;
	GirlEventInfozData eventData;
	
	public override IEnumerator ShowPanelPostProcess ()
	{	
		// 튜토리얼 체크
		bool tutorial = CheckTutorial();
		// CheckTutorial returns true when it handled a tutorial step, and then all server checks
		// are skipped. Otherwise each yield return StartCoroutine waits for that coroutine to
		// finish, so login event, server status and package popup run strictly in turn before
		// TriggerPopupManager.Init and ProcTemporaryUserData.
		if(!tutorial){
			yield return StartCoroutine(CheckLoginEvent());
			yield return StartCoroutine(CheckStatusFromServer());
        	yield return StartCoroutine(CheckPackagePopup());	
			TriggerPopupManager.Init();
		    UserData.Instance.ProcTemporaryUserData();
		}
		yield return null;
    }
	
	public void OnClickCard(int i)
	{
		// The card index is ignored. Every card opens the explore panel.
		MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_EXPLORE);
	}
	
	public void OnClickStoryBtn()
	{
		// MissionType is set to Story before the panel switch.
		GlobalVariables.Instance.MissionType = MissionType.Story;
		MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_QUEST);
	}
	
	public void OnClickRaidBtn()
	{
		// The rank is checked at click time. Below the threshold, a localized notice popup is
		// shown instead of switching panels.
		if (UserData.Instance.Rank >= GlobalVariables.RankEnableRaid) {
			MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_RAID);
		} else {
			CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Notice_0), LanguageData.UIString(LanguageKey.Notice_Raid), null, null, false);
		}	
	}
	
	public void OnClickRVRBtn()
	{
		// Shows a fixed-text popup and does not change panels.
		CommonPopup.Instance.SetPopup("準備中", "準備中です", null, null, false);
	}
	
	public void OnClickChallengeBtn()
	{
		if (UserData.Instance.Rank >= GlobalVariables.RankEnableChallenge) {
			MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_CHALLENGE);
		} else {
			CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Notice_0), LanguageData.UIString(LanguageKey.Notice_Challenge), null, null, false);
		}	
	}
	
	public void OnClickNoticeBtn()
	{
		WebView.Instance.Show(0);
	}
	
	public void OnClickGiftBtn()
	{
		MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_GIFT);
	}
	
	public void OnClickPVPBtn()
	{	
		if (UserData.Instance.Rank >= GlobalVariables.RankEnablePvP) {
			MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_PVP);
		} else {
			CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Notice_0), LanguageData.UIString(LanguageKey.Notice_PVP), null, null, false);
		}		
	}

	public void OnClickAchievementBtn()
	{
		MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_ACHIEVEMENT);
	}
	
	public void OnClickSurveyBtn()
	{
		MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_SERIAL_NUMBER);
	}
	
	public void OnClickExploreBtn()
	{
		MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_EXPLORE);
	}
	
	public void OnClickGirlsEventBtn()
	{
		// Uses eventData cached by the last ShowPanel. With no pending scenario it opens the girl
		// event list. Otherwise it hands the girl index and data to GirlScriptPanel before
		// switching, so the script panel opens straight on that scenario.
		if (eventData == null) {
			MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_GIRL_EVENT);
		} else {
			// 바로 본격스토리
			GirlScriptPanel.SetScenario(eventGirl, eventData);
			MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_GIRL_SCRIPT);
		}		
	}
	
	public void OnClickLoginEventBtn()
	{
		// The spinner stays up until the server replies. On failure the popup stays closed.
		// Entries are copied out of the dictionary values and sorted ascending by nIdx, because
		// dictionary order is not defined. Unlike CheckLoginEvent, this path does not write
		// UserData.GotLoginEvent and does not run the stamp animation.
		LoadingSpinner.Instance.Show();
		NetworkManager.GMGetLoginEventInfo(delegate (Protocol p) {
			LoadingSpinner.Instance.Hide();
			
			MSGSM_GM_GetLoginEventInfo MSGData = p as MSGSM_GM_GetLoginEventInfo;
			if(MSGData != null && MSGData.MSGHeader.bResult){
				List<_LoginEventInfo> list = new List<_LoginEventInfo>();
				foreach(_LoginEventInfo data in MSGData.m_Data.LoginEventInfo.Values){
					list.Add(data);
				}
				list.Sort(delegate(_LoginEventInfo c1, _LoginEventInfo c2) {
                    return c1.nIdx.CompareTo(c2.nIdx);
                });
				
				loginEventPopup.UpdateInfo(list);
				loginEventPopup.ShowPopup();
			}
			
		});
	}
	
	public void OnClickFacebookBtn()
	{
		WebView.Instance.Show(1);
	}
	
	private IEnumerator TitleTutorial()
	{
		// First phase: the player is pointed at the title label, and the loop waits until
		// TutorialUI reports that no tutorial is running.
		TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ClickBtn, false, false, LanguageData.TutorialString(LanguageKey.Tutor_29_0), 
			UserInfoUI.Instance.TitleLabel.gameObject, new Vector3(30, -70, 0), UserInfoUI.Instance.OnTitleBtnClicked, null, true));
	
		while(TutorialUI.TutorialNow()){
			yield return null;
		}
		
		// Turns off both UI event receivers and waits 0.3 s before queueing the second phase on
		// the title popup's item and OK button.
		GlobalVariables.Instance.SetUIEventReceiver(false);
		GlobalVariables.Instance.SetUI2EventReceiver(false);
		
		yield return new WaitForSeconds(0.3f);
		
		TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ShowText, false, false, LanguageData.TutorialString(LanguageKey.Tutor_30_0), null, Vector3.zero, null));
		
		string desc = string.Format(LanguageData.TutorialString(LanguageKey.Tutor_30_1), LanguageData.AchievementTitle(1));
		TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ClickBtn, false, false, desc, MainMenuPanelManager.Instance.TitlePopup.tutoItem.gameObject, new Vector3(0, 100, 0), MainMenuPanelManager.Instance.TitlePopup.tutoItem.OnClicked, null, false));
		TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ClickBtn, false, false, desc, MainMenuPanelManager.Instance.TitlePopup.OKBtnLabel.transform.parent.gameObject, new Vector3(0, 100, 0), null, null, false));
		
		while(TutorialUI.TutorialNow()){
			yield return null;
		}
		
		// After the second phase the step is forced to 12, and CheckTutorial then queues the
		// prompt on the tab at index 3. Its return value is not needed here.
		TutorialUI.TutorialStep = 12;
		CheckTutorial();		
	}
	
	
	bool CheckTutorial()
	{
		bool bProcTutotial = false;
		// Handles step 30 and steps 2 to 12. Each handled step returns true, and any other value
		// returns false. Step 30 loads tutorial mission data directly and installs a fixed
		// six-slot formation into GlobalVariables instead of the player's own cards.
		if(TutorialUI.TutorialStep == 30){
	        GlobalVariables.Instance.MissionType = MissionType.Tutorial;
			
			List<MissionData> missions = ResourceManager.Instance.LoadTutorialDirect(1);
			int nMissionIdx = 1;
			
	        // Six parallel arrays indexed by formation slot. Slots 0, 1 and 5 get card indices and
	        // levels. Slots 2 to 4 get -2, level 0 and no wingman. UserCards is null in every
	        // slot.
	        int[] nBaseCardIdx = new int[6];
	        int[] nCardIdx = new int[6];
	        int[] nCardLevelz = new int[6];
	        int[] nCardLuckzAdd = new int[6];
	        _CardWingman[] CardWingmanz = new _CardWingman[6];
	        UserCardData[] UserCards = new UserCardData[6];
			
	        nBaseCardIdx[0] = 63;
	        nCardIdx[0] = 63;
	        nCardLevelz[0] = 1;
	        nCardLuckzAdd[0] = 0;
	        CardWingmanz[0] = new _CardWingman();
	        CardWingmanz[0].nIdx = 1;
	        CardWingmanz[0].nLevel = 1;
	        CardWingmanz[0].nElementalType = 1;
	        UserCards[0] = null;
	        
	        nBaseCardIdx[1] = 91;
	        nCardIdx[1] = 91;
	        nCardLevelz[1] = 1;
	        nCardLuckzAdd[1] = 0;
	        CardWingmanz[1] = new _CardWingman();
	        CardWingmanz[1].nIdx = 2;
	        CardWingmanz[1].nLevel = 1;
	        CardWingmanz[1].nElementalType = 1;
	        UserCards[1] = null;
	
	        nBaseCardIdx[2] = -2;
	        nCardIdx[2] = -2;
	        nCardLevelz[2] = 0;
	        nCardLuckzAdd[2] = 0;
	        CardWingmanz[2] = null;
	        UserCards[2] = null;
	
	        nBaseCardIdx[3] = -2;
	        nCardIdx[3] = -2;
	        nCardLevelz[3] = 0;
	        nCardLuckzAdd[3] = 0;
	        CardWingmanz[3] = null;
	        UserCards[3] = null;
	
	        nBaseCardIdx[4] = -2;
	        nCardIdx[4] = -2;
	        nCardLevelz[4] = 0;
	        nCardLuckzAdd[4] = 0;
	        CardWingmanz[4] = null;
	        UserCards[4] = null;
	
	        nBaseCardIdx[5] = 75;
	        nCardIdx[5] = 75;
	        nCardLevelz[5] = 60;
	        nCardLuckzAdd[5] = 0;
	        CardWingmanz[5] = null;
	        UserCards[5] = null;
	
	        GlobalVariables.Instance.BaseCardIdxz = nBaseCardIdx;
	        GlobalVariables.Instance.CardIdxz = nCardIdx;
	        GlobalVariables.Instance.CardLevelz = nCardLevelz;
	        GlobalVariables.Instance.CardLuckz = nCardLuckzAdd;
	        GlobalVariables.Instance.CardWingmanz = CardWingmanz;
	        GlobalVariables.Instance.UserCards = UserCards;
		
			// Uses the first mission from LoadTutorialDirect(1), with mission index 1.
			ResourceManager.Instance.LoadForTutorial(missions[0], nMissionIdx);
			bProcTutotial = true;
		} else if(TutorialUI.TutorialStep == 2){
			TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ClickBtn, false, true, LanguageData.TutorialString(LanguageKey.Tutor_2_0), 
				StoryBtnObj, new Vector3(0, 130, 0), null));
			bProcTutotial = true;
		} else if(TutorialUI.TutorialStep == 3){
			TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ClickBtn, false, true, LanguageData.UIString(LanguageKey.Tutorial_New_6), 
				HangarBtnObj(), new Vector3(0, 100, 0), null));
			bProcTutotial = true;
		} else if(TutorialUI.TutorialStep == 4){
			TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ClickBtn, false, true, LanguageData.TutorialString(LanguageKey.Tutor_17_0), 
				HangarBtnObj(), new Vector3(0, 100, 0), null));	
			bProcTutotial = true;
		} else if(TutorialUI.TutorialStep == 5){
			TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ClickBtn, false, true, LanguageData.TutorialString(LanguageKey.Tutor_17_0), 
				HangarBtnObj(), new Vector3(0, 100, 0), null));	
			bProcTutotial = true;
		} else if(TutorialUI.TutorialStep == 6){
			TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ClickBtn, false, true, LanguageData.TutorialString(LanguageKey.Tutor_20_0), 
				StoryBtnObj, new Vector3(0, 130, 0), null));
			bProcTutotial = true;
		} else if(TutorialUI.TutorialStep == 7){
			TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ShowText, true, true, LanguageData.TutorialString(LanguageKey.Tutor_27_0), null, Vector3.zero, null));
			AchievementObj.GetComponent<UISprite>().SetAnchor((Transform)null);
			AchievementObj.transform.localScale += new Vector3(0.15f, 0.15f, 0f );
			TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ClickBtn, true, false, LanguageData.UIString(LanguageKey.Tutorial_New_10), 
				AchievementObj, new Vector3(0,100,0), null));
			bProcTutotial = true;
		} else if(TutorialUI.TutorialStep == 8){
			// Step 8 runs as a coroutine. TitleTutorial sets step 12 itself when it finishes.
			StartCoroutine(TitleTutorial());
			bProcTutotial = true;
		} else if(TutorialUI.TutorialStep == 9){
			TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ShowText, true, true, LanguageData.UIString(LanguageKey.Tutorial_New_11), null, Vector3.zero, 
				delegate () {
					TutorialUI.TutorialStep = -1;
				}, null));
			bProcTutotial = true;
		} else if(TutorialUI.TutorialStep == 10){
			TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ClickBtn, false, true, LanguageData.TutorialString(LanguageKey.Tutor_33_0), 
				HangarBtnObj(), new Vector3(0, 100, 0), null));			
			bProcTutotial = true;
		} else if(TutorialUI.TutorialStep == 11){
			TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ShowText, false, false, LanguageData.TutorialString(LanguageKey.Tutor_35_1), null, Vector3.zero, null));			
			TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ShowText, false, false, LanguageData.TutorialString(LanguageKey.Tutor_35_2), null, Vector3.zero, 
				delegate (){
					// Only the second message's callback advances the step, using the tutorial
					// table's successor of 11.
					TutorialUI.TutorialStep = GameData.tutorialInfoz.NextTutorial(11);
				}, null));
			bProcTutotial = true;
		} else if(TutorialUI.TutorialStep == 12){
			TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ClickBtn, true, true, LanguageData.UIString(LanguageKey.Tutorial_3_1), 
				GachaBtnObj(), new Vector3(0, 100, 0), null));					
			bProcTutotial = true;
		}
		return bProcTutotial;
	}
	
	GameObject HangarBtnObj()
	{
		// Tab button at index 1 of MainMenuPanelManager.TabBtns.
		return MainMenuPanelManager.Instance.TabBtns [1].mainMenuTabBtn.gameObject;
	}
	
	GameObject GachaBtnObj()
	{
		// Tab button at index 3 of MainMenuPanelManager.TabBtns, used by step 12.
		return MainMenuPanelManager.Instance.TabBtns[3].mainMenuTabBtn.gameObject;
	}
	
	
	private IEnumerator CheckPackagePopup()
	{
		// Runs ShowEventPopup with the "not today" and 30-minute delay filters on, then yields one
		// frame.
		ShowEventPopup(true, -1);
		yield return null;
	}
	
	private IEnumerator CheckLoginEvent()
	{
		// Runs only when NowLoginGift is set. The flag is cleared right after the request is sent,
		// so later shows do not request again. The coroutine loops until the callback sets end.
		// ShowPopupAndStamp is started but not awaited.
		if(GlobalVariables.Instance.NowLoginGift){
			LoadingSpinner.Instance.Show();
			
			bool end = false;
			
			NetworkManager.GMGetLoginEventInfo(delegate (Protocol p) {
				end = true;
				LoadingSpinner.Instance.Hide();
			
				MSGSM_GM_GetLoginEventInfo MSGData = p as MSGSM_GM_GetLoginEventInfo;
				if(MSGData != null && MSGData.MSGHeader.bResult){
					List<_LoginEventInfo> list = new List<_LoginEventInfo>();
					foreach(_LoginEventInfo data in MSGData.m_Data.LoginEventInfo.Values){
						list.Add(data);
					}
					list.Sort(delegate(_LoginEventInfo c1, _LoginEventInfo c2) {
	                    return c1.nIdx.CompareTo(c2.nIdx);
	                });
					
					loginEventPopup.UpdateInfo(list);
					// Stores the sorted list on UserData as well as in the popup.
					UserData.Instance.GotLoginEvent = list;
					StartCoroutine(loginEventPopup.ShowPopupAndStamp());
				}
			});
			
			GlobalVariables.Instance.NowLoginGift = false;
			
			while(!end){
				yield return null;
			}
		} else {
			yield return null;
		}
	}
	
	private IEnumerator CheckStatusFromServer()
	{
		//유저 정보 갱신
		LoadingSpinner.Instance.Show();
			
		bool end = false;
		bool show = false;
		// Waits first for the reply, then for as long as the received-FP popup is open. show is
		// set false in the popup's close callback. When nReceivedFP is 0 or the call fails, no
		// popup opens and the coroutine goes on as soon as the reply arrives.
		NetworkManager.ReceivedFPInfo(delegate (Protocol p) {
			end = true;
			LoadingSpinner.Instance.Hide();
		
			MSGSM_ReceivedFPInfo MSGData = p as MSGSM_ReceivedFPInfo; 
			if(MSGData != null && MSGData.MSGHeader.bResult){
				if(MSGData.m_Data.nReceivedFP > 0){
					show = true;
					CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Main_ReceivedFP_PopupTitle), 
						string.Format(LanguageData.UIString(LanguageKey.Main_ReceivedFP_PopupDesc), MSGData.m_Data.nReceivedFP), 
						null, 
						delegate (){show = false;}, 
						false);
				}
			}
		});
		
		while(!end){
			yield return null;
		}
		
		while(show){
			yield return null;
		}
		
		// The daily event quest request is not awaited. On success the GlobalVariables list is
		// cleared and refilled from the reply.
		NetworkManager.DailyEventQuestList(delegate (Protocol p) {
			MSGSM_DailyEventQuestList MSGData = p as MSGSM_DailyEventQuestList;
			if(MSGData != null && MSGData.MSGHeader.bResult){
				GlobalVariables.Instance.ClearDailyEventQuest();			
				foreach(var quest in MSGData.m_Data.DailyQuestz.Values) {
					GlobalVariables.Instance.AddDailyEventQuest(quest);
				}
			}
		});
	}
	
	/// <summary>
	/// Starts true. Each click flips it and plays the menu animation in the matching direction.
	/// </summary>
	bool isMenuOpen = true;
	public void OnClickMenuBtn()
	{
		if(isMenuOpen)
		    isMenuOpen = false;
		else
            isMenuOpen = true;

      StartCoroutine(OpenMenuAnimator(isMenuOpen));
	}
	
	private IEnumerator OpenMenuAnimator( bool isShow )
	{
		// Opening plays forward and sets the arrow to -180 degrees. Closing plays in reverse and
		// sets it to 0. The arrow turns only after the animation stops playing, and not at all if
		// ActiveAnimation.Play returns null.
		ActiveAnimation ani = null;
		Vector3 rotArrow = new Vector3(0, 0, 0);
		
		if(isShow){
			ani = ActiveAnimation.Play(menuAnim, AnimationOrTween.Direction.Forward);
			rotArrow.z = -180;
		} else {
			ani = ActiveAnimation.Play(menuAnim, AnimationOrTween.Direction.Reverse);			
			rotArrow.z = 0;
		}
		
		if(ani == null){
			yield break;
		}
		
		while(ani.isPlaying){
			yield return null;
		}
		
		menuArrowSprite.transform.localRotation = Quaternion.Euler(rotArrow);
	}

	
	public override bool TapBackButton ()
	{
		// Returns true when the back press was used up by closing the login event popup, and false
		// so the caller can handle it otherwise.
		if(loginEventPopup.IsShow)
		{
			loginEventPopup.HidePopup();
			return true;
		}
		return false;
	}
	
	public void OnClickedAccessBtn()
	{
		MainMenuPanelManager.Instance.ShowOperationBase();
	}
	
	public void ShowEventPopup(bool checkTodayView, int popupIdx = -1)
	{
		System.DateTime now = System.DateTime.Now; 
		System.TimeSpan timeOfDay = now.TimeOfDay;
		// Minutes since local midnight. For example, 13:45 gives 825.
		int totalMinutes = (int)timeOfDay.TotalMinutes;
		
		bool bHaveEventPakcage = true;
		bool bHaveVIP = false;
		// Each of the ten slots starts at -1. A slot whose popup has nAction other than 0 keeps
		// -1, and the buy callback then looks up -1.
		MainMenuPanelManager.Instance.iapIdx = new int[]{-1,-1,-1,-1,-1,-1,-1,-1,-1,-1};
		
		GameData.popups.BuildPopupData(PopupGameData.PopupPos.Main);
		
		System.DateTime timeNow = LAUtils.CurrentDateTime;
		
		int nPopupCount = 0;			
			
		// Item type 27 with an end time still in the future clears bHaveEventPakcage. Any item
		// type 29 sets bHaveVIP. The flags skip popups whose target IAP has the same item type.
		for (int i = 0; i < UserData.Instance.BuyIAPInfo.Count; i++) {
			int iapType = UserData.Instance.BuyIAPInfo[i].ItemType;
			switch(iapType){
			case 27:
				System.DateTime endTime = LAUtils.LocalTimeFromEpoch1000(UserData.Instance.BuyIAPInfo[i].EndTime);
				if ((endTime - timeNow).TotalMinutes > 0) {
					bHaveEventPakcage = false;
				}
				break;
			case 29:
				bHaveVIP = true;
				break;
			}
		}
		
		// Walks the popup list from last to first, so later entries fill the lower slots.
		for(int i = GameData.popups.popupInfozDataList.Count-1; i >= 0; i--){
			PopupInfozData popupData = GameData.popups.popupInfozDataList[i];
			if (popupData == null) {
				continue;
			}
			string key = "NotPopup_";
			int nPopupIdx = popupData.nIdx;
			// bShowToday is false when NotPopup_<nIdx> holds today's day of the month, written by
			// the check toggle. Only the day number is stored, so a value written on the 5th also
			// matches on the 5th of a later month.
			bool bShowToday = (PlayerPrefs.GetInt(key + nPopupIdx.ToString(), 0) != System.DateTime.Now.Day);
			
			if(!bHaveEventPakcage && GameData.iaps.GetItemType(popupData.nTargetIdx) == 27){
				continue;
			}
			
			if(bHaveVIP && GameData.iaps.GetItemType(popupData.nTargetIdx) == 29){
				continue;
			}
			
			// With checkTodayView, a popup is skipped if it is marked for today or if 30 minutes
			// or fewer have passed since DelayPopup_<nIdx>. For example, closed at 825 and shown
			// again at 850 gives 25 and is skipped, while 856 gives 31 and is shown. With no
			// stored stamp, anything before 00:31 is skipped.
			if(checkTodayView) {
				if(!bShowToday)
					continue;
				
				int nDelayPopup = totalMinutes - PlayerPrefs.GetInt("DelayPopup_" + popupData.nIdx.ToString(), 0);
				if(nDelayPopup <= 30)
					continue;
			}	
			
			// -1 selects every popup that passes the filters. Any other value selects only the
			// entry at that list index.
			if (popupIdx == -1 || popupIdx == i) {				
				if (popupData.nAction == 0) {
					MainMenuPanelManager.Instance.iapIdx[nPopupCount] = popupData.nTargetIdx;
				}
				MainMenuPanelManager.Instance.PackagePopupObjs[nPopupCount].SetActive(true);
				MainMenuPanelManager.Instance.PackagePopupTexture [nPopupCount].mainTexture = ResourceManager.Instance.PackagePopupTexture (popupData.szTextureName);
				// The three callbacks are installed again on every matching iteration. They
				// capture no loop variables and read the slot tables by the clicked slot index, so
				// repeated installs act the same.
				MainMenuPanelManager.Instance.SetClickedPackgePopup (delegate(int nIdx) {
					if(nIdx >= 0 && nIdx < MainMenuPanelManager.Instance.iapIdx.Length)
						CashShopHelper.Instance.BuyIAP (GameData.iaps.GetIAPInfozData (MainMenuPanelManager.Instance.iapIdx[nIdx]));
				});	
				
				MainMenuPanelManager.Instance.SetClickedPackgePopupClose (delegate(int nIdx) {
					if(nIdx > -1 && nIdx < GameData.popups.popupInfozDataList.Count)
					{
						// Maps the clicked slot to its popup through PackagePopupIdx, then stores
						// the current minute of the day under DelayPopup_<nIdx>. That stamp drives
						// the 30-minute check above.
						PopupInfozData popupInfo = GameData.popups.popupInfozDataList.Find (x => x.nIdx == MainMenuPanelManager.Instance.PackagePopupIdx[nIdx]);
						string noPopupKey = string.Empty;
						
						if(popupInfo != null)
						{
							noPopupKey = "DelayPopup_" + popupInfo.nIdx.ToString();
							PlayerPrefs.SetInt(noPopupKey, (int)System.DateTime.Now.TimeOfDay.TotalMinutes);
						}
					}
					MainMenuPanelManager.Instance.PackagePopupObjs[nIdx].SetActive(false);
				});
				
				MainMenuPanelManager.Instance.SetClickedPackgeCheckPopup(delegate (int nIdx) {
					if (nIdx > -1 && nIdx < GameData.popups.popupInfozDataList.Count)
					{
						PopupInfozData popupInfo = GameData.popups.popupInfozDataList.Find (x => x.nIdx == MainMenuPanelManager.Instance.PackagePopupIdx[nIdx]);
						
						string noPopupKey = string.Empty;

						if(popupInfo != null)
						{
							noPopupKey = "NotPopup_" + popupInfo.nIdx.ToString();
						}
						
						// Flips the slot's toggle state. Turning it on writes today's day of the
						// month to NotPopup_<nIdx>, and turning it off writes 0, which lets the
						// popup show again today.
						if(!MainMenuPanelManager.Instance.PackagePopupToggles[nIdx].startsActive)
						{
							MainMenuPanelManager.Instance.PackagePopupToggles[nIdx].startsActive = true;
							
							if(noPopupKey != null && noPopupKey != string.Empty)
								PlayerPrefs.SetInt(noPopupKey, System.DateTime.Now.Day);
						}
						else
						{
							MainMenuPanelManager.Instance.PackagePopupToggles[nIdx].startsActive = false;
							
							if(noPopupKey != null && noPopupKey != string.Empty)
								PlayerPrefs.SetInt(noPopupKey, 0);
						}	
					}
				});	
				
				// The named backgrounds and the default branch each hide both price labels.
				if( popupData.szTextureName=="ms_popup_bg4" ) {
					MainMenuPanelManager.Instance.PackagePopup_PrePrice[nPopupCount].gameObject.SetActive(false);
					MainMenuPanelManager.Instance.PackagePopup_Price[nPopupCount].gameObject.SetActive(false);
				} else if( popupData.szTextureName=="ms_popup_bg5" ) {
					MainMenuPanelManager.Instance.PackagePopup_PrePrice[nPopupCount].gameObject.SetActive(false);
					MainMenuPanelManager.Instance.PackagePopup_Price[nPopupCount].gameObject.SetActive(false);
				} else if( popupData.szTextureName=="ms_popup_bg6" ) {
					MainMenuPanelManager.Instance.PackagePopup_PrePrice[nPopupCount].gameObject.SetActive(false);
					MainMenuPanelManager.Instance.PackagePopup_Price[nPopupCount].gameObject.SetActive(false);
				} else if( popupData.szTextureName=="ms_popup_bg7" ) {
					MainMenuPanelManager.Instance.PackagePopup_PrePrice[nPopupCount].gameObject.SetActive(false);
					MainMenuPanelManager.Instance.PackagePopup_Price[nPopupCount].gameObject.SetActive(false);
				} else if( popupData.szTextureName=="ms_popup_bg20" ) {
					MainMenuPanelManager.Instance.PackagePopup_PrePrice[nPopupCount].gameObject.SetActive(false);
					MainMenuPanelManager.Instance.PackagePopup_Price[nPopupCount].gameObject.SetActive(false);
				} else {
					MainMenuPanelManager.Instance.PackagePopup_PrePrice[nPopupCount].gameObject.SetActive(false);
					MainMenuPanelManager.Instance.PackagePopup_Price[nPopupCount].gameObject.SetActive(false);
				}
				
				if(MainMenuPanelManager.Instance.PackagePopupTexture[nPopupCount].mainTexture == null)
				{
					DebugEx.LogF("{0} is NULL", popupData.szTextureName);
				}
												
				// Slot-to-popup mapping that the close and check callbacks read.
				MainMenuPanelManager.Instance.PackagePopupIdx[nPopupCount] = popupData.nIdx;
				
				// Pre-checks the toggle for popups already marked for today. These can appear only
				// when checkTodayView is false.
				MainMenuPanelManager.Instance.PackagePopupToggles[nPopupCount].Set(!bShowToday);
				
				nPopupCount++;
				// Stops at ten, the size of iapIdx.
				if(nPopupCount >= 10){
					break;
				}
			}
		}
	}
	
	public void OnClickedPackageBtn()
	{
		// Manual opening turns off the "not today" and delay filters.
		ShowEventPopup(false, -1);
	}
	
	public void OnClickedShowVideo()
	{
		DebugEx.Log("Click Show Video Button");
		
		// On success the whole local item list is replaced by the inventory in the reply. The
		// spinner is hidden whether the call succeeded or not.
		NetworkManager.ViewMovieAD( Video_RewardType.Cash_Piece, 10, 0, delegate(Protocol p){
			MSGSM_ViewMovieAD MSGData = p as MSGSM_ViewMovieAD; 
			if(MSGData != null && MSGData.MSGHeader.bResult){
				UserData.Instance.Items.Clear();
	            foreach (_UserItemInfo data in MSGData.m_Data.m_Inven.Values)
	            {
	                UserData.Instance.Items.Add(new UserItemData(data));
	            }
			}
			LoadingSpinner.Instance.Hide();
		});
	}
	
    public void Init(List<KeepAliveRewardInfozData> infozData)
	{
		// Replaces the stored list with whatever is passed, null included.
		Infoz = infozData;
	}
	

	public void OnClickedRankingBtn()
	{
		// Uses the cached challenge info when available. Otherwise it fetches it, updates
		// ChallengeInfoData and reads it again before opening the popup. On failure the spinner is
		// hidden and no popup opens.
		todayInfo = ChallengeInfoData.Instance.TodayInfo();
		
		if(todayInfo == null)
		{
			LoadingSpinner.Instance.Show();
					
			NetworkManager.ChallengeInfo(delegate (Protocol p) {
				LoadingSpinner.Instance.Hide();
						
				MSGSM_ChallengeMission_Info msgData = p as MSGSM_ChallengeMission_Info; 
				if(msgData == null || !msgData.MSGHeader.bResult){
				}
				else
				{
					ChallengeInfoData.Instance.UpdateInfo(msgData);
					todayInfo = ChallengeInfoData.Instance.TodayInfo();
					rankingPopup.InitInfo(todayInfo);
					rankingPopup.ShowPopup();	
				
				}
			});
		}
		else
		{
			rankingPopup.InitInfo(todayInfo);
			rankingPopup.ShowPopup();
		}
	}
	
	public void OnClieckedClose()
	{
		KeepAlivePopupObj.SetActive(false);
	}
	
	public void OnClickClan()
	{
	}

    public void OnClick_GoogleController()
    {
        // When not authenticated, the click only starts authentication, and the menu toggles on a
        // later click.
        if(GlobalVariables.GPGS_Authenticated)
        {
            TweenPosition tp = btn_GoogleAchieve.transform.GetComponent<TweenPosition>();
            TweenScale ts = btn_GoogleAchieve.transform.GetComponent<TweenScale>();

            // Both tweens must be present, otherwise nothing plays and bGoogleShow keeps its
            // value.
            if(tp != null && ts != null)
            {
                // Clears earlier finish handlers so collider re-enable callbacks do not pile up
                // across toggles.
                tp.onFinished.Clear();
                if (bGoogleShow == true)
                {
                    tp.PlayForward();
                    ts.PlayForward();
                    btn_GoogleAchieve.GetComponent<BoxCollider>().enabled = false;
                }
                else
                {
                    tp.PlayReverse();
                    ts.PlayReverse();
                    // The collider is disabled at once when hiding but re-enabled only after the
                    // position tween finishes its reverse play.
                    tp.AddOnFinished(() => { btn_GoogleAchieve.GetComponent<BoxCollider>().enabled = true; });
                }
                bGoogleShow = !bGoogleShow;
            }
        }
        else
        {
            GlobalVariables.GPGS_Authenticate();
        }
    }

    public void OnClick_GoogleAchievement()
    {
        // Runs the Google Play Games achievements UI as a coroutine.
        StartCoroutine(GlobalVariables.GPGS_ShowAchievementsUI());
    }
}
