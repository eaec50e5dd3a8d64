/*
 * Drives one row of the PVP opponent list in two modes. A challenge row is built by InitMode from
 * a FriendData, and its middle button stores the opponent and cost type in GlobalVariables before
 * opening formation selection. A mission row is built by InitReward from a PVPMissionData, and its
 * bottom button follows the mission state. Mission rows show the remaining time, and Update
 * re-runs InitReward once the shown minute has passed. The static checkResult flag is shared by
 * every row: the first press on a finished mission opens the result popup and sets it, and from
 * then on finished rows show their outcome and the button claims the reward.
 */
using UnityEngine;
using System;

public class FriendListItem_PVP : cUIScrollListBase
{
    public FriendData FriendData
    {
        set;
        get;
    }

    public PlayingCardItem CardItem;
    public UILabel NickNameLabel;
    public UILabel MidBtnLabel;
    public UILabel CostLabel;
    public UISprite CostSprite1;
    public UISprite CostSprite2;
    public UILabel RewardLabel;
    public UILabel ResultLavel;
    public UILabel BottomBtnLavel;
    public GameObject TimeObj;
    public UILabel TimeHourLabel;
    public UILabel TimeMinuteLabel;
    public UISprite RewardSprite1;
    public UISprite RewardSprite2;
    public UISprite RewardSprite3;
    public UISprite RewardSprite4;

    public GameObject MidBtnObj;
    public GameObject BottomBtnObj;
    public GameObject Resultbg;
    public GameObject BottomBtnSprite;
    public GameObject QuestionMark;

    public GameObject EmptyUserObj;
    public UILabel EmptyUserLabel;

    /// <summary>
    /// Shared by all rows and not reset here. False means finished missions still offer the result
    /// button; true means results were viewed and the button claims the reward.
    /// </summary>
    public static bool checkResult = false;

    /// <summary>
    /// 1 when the row's cost is shown in cash, 0 when shown in ghem, and -1 until InitMode runs
    /// with a friend. It is copied into GlobalVariables by the middle button.
    /// </summary>
    private int PVPType = -1;
    private static int indexCheck = -1;

    public PVPMissionData PvpMissionData
    {
        set;
        get;
    }

    void Start()
    {
        MidBtnLabel.text = LanguageData.UIString(LanguageKey.PVP_Friend_Select_Btn);
        RewardLabel.text = LanguageData.UIString(LanguageKey.PVP_Reward_Label) + " :";
        EmptyUserLabel.text = LanguageData.UIString(LanguageKey.PVP_Empty_User);
    }

    /// <summary>
    /// Empty-slot overload: it only turns on the placeholder and leaves FriendData and the other
    /// widgets as they were.
    /// </summary>
    public void InitMode()
    {
        EmptyUserObj.SetActive(true);
    }

    /// <summary>
    /// Fills a challenge row: it shows the middle button and hides the result area. A random
    /// opponent gets the anonymous label, the question mark and an empty card; otherwise the row
    /// shows the friend's leader card and nickname. Index 0 selects the cash cost (PVPType 1) and
    /// any other index the ghem cost (PVPType 0), both read from PVP data entry 0.
    /// </summary>
    public void InitMode(FriendData friend, int index, bool isRandom)
    {
        FriendData = friend;
        QuestionMark.SetActive(false);
        MidBtnObj.SetActive(true);
        BottomBtnObj.SetActive(false);
        Resultbg.SetActive(false);
        if (isRandom == true)
        {
            NickNameLabel.text = LanguageData.UIString(LanguageKey.PVP_AnonymousEnemy_Label);
            QuestionMark.SetActive(true);
            CardItem.Init(-1, null, 0, false);

        }
        else
        {

            QuestionMark.SetActive(false);

            PlayingCardInfozData playingCardData = GameData.playingCards.GetPlayingCard(FriendData.leaderCardIdx);
            CardItem.Init(-1, playingCardData, FriendData.leaderCardExp, false);
            NickNameLabel.text = FriendData.nickName;
        }
        if (index == 0)
        {
            CostLabel.transform.localPosition = new Vector3(12f, -55f, 0f);
            CostLabel.text = GameData.pvps.GetPVPData(0).nNeedCash.ToString();
            index = 0;
            CostSprite1.gameObject.SetActive(true);
            CostSprite2.gameObject.SetActive(false);
            PVPType = 1;
        }
        else
        {
            CostLabel.transform.localPosition = new Vector3(24f, -55f, 0f);
            CostLabel.text = GameData.pvps.GetPVPData(0).nNeedGhem.ToString();
            CostSprite1.gameObject.SetActive(false);
            CostSprite2.gameObject.SetActive(true);
            PVPType = 0;
        }

    }

    /// <summary>
    /// Seconds until the time labels need redrawing; zero or below means no redraw is pending.
    /// </summary>
    private float updateTime = -1f;

    void Update()
    {
        // Once the countdown crosses zero it is parked at -1 before InitReward runs. InitReward
        // sets it again only for WAIT and ACCEPT, so a finished mission stops refreshing.
        if (updateTime > 0f)
        {
            updateTime -= Time.deltaTime;
            if (updateTime <= 0f)
            {
                updateTime = -1f;
                InitReward(PvpMissionData);
            }
        }
    }

    /// <summary>
    /// Switches the row to mission mode and lays it out from the mission state. It is called from
    /// outside and again by Update each time the countdown expires.
    /// </summary>
    public void InitReward(PVPMissionData pvpResult)
    {
        PvpMissionData = pvpResult;
        MidBtnObj.SetActive(false);
        BottomBtnObj.SetActive(true);
        Resultbg.SetActive(true);
        if (pvpResult.PVPType == 1)
        {

            NickNameLabel.text = LanguageData.UIString(LanguageKey.PVP_AnonymousEnemy_Label);
            QuestionMark.SetActive(true);
            CardItem.Init(-1, null, 0, false);

        }
        else
        {

            QuestionMark.SetActive(false);

            PlayingCardInfozData playingCardData = GameData.playingCards.GetPlayingCard(PvpMissionData.LeaderCard.nPlayerCardInfoIdx);
            CardItem.Init(-1, playingCardData, PvpMissionData.LeaderCard.nExp, false);
            NickNameLabel.text = PvpMissionData.nickName;
        }

        // Remaining time is the deadline (startTime plus time, converted to local time) minus now
        // and minus NetworkManager.ServerTimeOffset.
        System.DateTime startTime = LAUtils.LocalTimeFromEpoch1000(PvpMissionData.startTime + PvpMissionData.time);
        TimeSpan ts = startTime - System.DateTime.Now - NetworkManager.ServerTimeOffset;

        int leftTimeHour = ts.Hours;
        int leftTimeMinute = ts.Minutes;
        int leftTimeSecond = ts.Seconds;

        BottomBtnSprite.SetActive(true);

        switch (PvpMissionData.state)
        {
            // While waiting, the button widget is disabled and its sprite hidden, so the row shows
            // only the countdown and the in-progress text.
            case (int)PVP_SEARCH_STATE.WAIT:
                BottomBtnObj.GetComponent<UIWidget>().enabled = false;
                BottomBtnLavel.gameObject.SetActive(false);
                TimeHourLabel.text = leftTimeHour.ToString();
                TimeMinuteLabel.text = string.Format("{0:00}", leftTimeMinute);
                TimeObj.SetActive(true);
                // Waking after the leftover seconds plus one lands just past the next minute
                // boundary. With 1 h 23 min 40 s left, Update fires after 41 s, and InitReward
                // then draws 1 h 22 min.
                updateTime = leftTimeSecond + 1f;
                BottomBtnSprite.SetActive(false);
                ResultLavel.text = LanguageData.UIString(LanguageKey.PVP_Ing_Label);
                break;
            case (int)PVP_SEARCH_STATE.ACCEPT:
                BottomBtnLavel.gameObject.SetActive(false);
                TimeHourLabel.text = leftTimeHour.ToString();
                TimeMinuteLabel.text = string.Format("{0:00}", leftTimeMinute);
                TimeObj.SetActive(true);
                updateTime = leftTimeSecond + 1f;
                ResultLavel.text = LanguageData.UIString(LanguageKey.PVP_Accept_Label);
                // An accepted mission is recorded in GlobalVariables.PVPMission, using the same
                // fields OnClickedMidBtn fills for a new challenge.
                GlobalVariables.PVPMission.state = (int)PVP_SEARCH_STATE.ACCEPT;
                GlobalVariables.PVPMission.nIdx = PvpMissionData.idx;
                GlobalVariables.PVPMission._id = PvpMissionData.id;
                GlobalVariables.PVPMission.nPVPType = PvpMissionData.PVPType;
                break;
            case (int)PVP_SEARCH_STATE.END:
                // Before results are viewed, a finished row offers only the end button. Afterwards
                // it shows the outcome, and any resultType other than LOSE, WIN or DRAW is shown
                // as rejected.
                if (checkResult == false)
                {
                    BottomBtnLavel.text = LanguageData.UIString(LanguageKey.PVP_End_Label);
                    TimeObj.SetActive(false);
                    BottomBtnLavel.gameObject.SetActive(true);
                    ResultLavel.text = LanguageData.UIString(LanguageKey.PVP_Result_Label);
                }
                else
                {
                    if (PvpMissionData.resultType == (int)PVP_RESULT_STATE.LOSE)
                    {
                        ResultLavel.text = LanguageData.UIString(LanguageKey.PVP_Lose_Label);
                        BottomBtnLavel.text = LanguageData.UIString(LanguageKey.Common_Confirm_Btn);
                    }
                    else if (PvpMissionData.resultType == (int)PVP_RESULT_STATE.WIN)
                    {
                        ResultLavel.text = LanguageData.UIString(LanguageKey.PVP_Win_Label);
                        BottomBtnLavel.text = LanguageData.UIString(LanguageKey.PVP_Reward_Label);
                    }
                    else if (PvpMissionData.resultType == (int)PVP_RESULT_STATE.DRAW)
                    {
                        ResultLavel.text = LanguageData.UIString(LanguageKey.PVP_Draw_Label);
                        BottomBtnLavel.text = LanguageData.UIString(LanguageKey.PVP_Reward_Label);
                    }
                    else
                    {
                        ResultLavel.text = LanguageData.UIString(LanguageKey.PVP_Reject_Label);
                        BottomBtnLavel.text = LanguageData.UIString(LanguageKey.PVP_Reward_Label);
                    }
                    TimeObj.SetActive(false);
                    BottomBtnLavel.gameObject.SetActive(true);
                }
                break;
        }

    }

    /// <summary>
    /// Writes the opponent, cost type and leader card to GlobalVariables before the balance check,
    /// so they stay set even when the popup stops the flow. PVPType 1 needs 5 Cash, otherwise 500
    /// Money is needed.
    /// </summary>
    public void OnClickedMidBtn()
    {
        GlobalVariables.PVPMission.nPVPType = PVPType;
        GlobalVariables.PVPMission.nIdx = FriendData.idx;
        GlobalVariables.PVPMission._id = FriendData.id;
        GlobalVariables.Instance.MissionType = MissionType.PVP;
        GlobalVariables.pvpinfo.nPVPType = PVPType;
        GlobalVariables.pvpinfo.szNickName = FriendData.nickName;

        GlobalVariables.pvpinfo.nleaderCardIdx = FriendData.leaderCardIdx;
        GlobalVariables.pvpinfo.nleaderCardExp = FriendData.leaderCardExp;

        if (PVPType == 1)
        {
            if (UserData.Instance.Cash - 5 < 0)
            {
                CommonPopup.Instance.ShowInsufficientCashPopup();
                return;
            }

            MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_FORMATION_SELECT);
        }
        else
        {
            if (UserData.Instance.Money - 500 < 0)
            {
                CommonPopup.Instance.ShowInsufficientGhemPopup();
                return;
            }
            MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_FORMATION_SELECT);
        }
    }

    /// <summary>
    /// Acts on the mission state: WAIT does nothing, and ACCEPT asks for confirmation before
    /// setting the PVP mission type and opening formation selection.
    /// </summary>
    public void OnClickedResultBtn()
    {
        switch (PvpMissionData.state)
        {
            case (int)PVP_SEARCH_STATE.WAIT:
                break;

            case (int)PVP_SEARCH_STATE.ACCEPT:
                {
                    CommonPopup.Instance.SetPopup
                    (
                       LanguageData.UIString(LanguageKey.PVP_Popup_Accept_Title_Label),
                        PvpMissionData.nickName + LanguageData.UIString(LanguageKey.PVP_Popup_Accept_Content_Label),
                        () =>
                        {
                            GlobalVariables.Instance.MissionType = MissionType.PVP;
                            MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_FORMATION_SELECT);
                        },
                        () =>
                        {
                        }
                    );
                }
                break;
            case (int)PVP_SEARCH_STATE.END:
                // The first press on any finished row opens the result popup and flips the shared
                // flag, so rows drawn later show outcome text instead.
                if (checkResult == false)
                {
                    PVPResultPopup.Instance.ShowPopup(PvpMissionData);

                    checkResult = true;
                }
                else
                {
                    // The reward request is sent without waiting for its reply; the callback only
                    // logs a failure.
                    NetworkManager.PVPReward(PvpMissionData.idx, (Protocol p) =>
                    {
                        MSGSM_PVP_Reward msg = p as MSGSM_PVP_Reward;
                        ASSERT(msg != null && msg.MSGHeader.bResult, "PVPReward Failed");
                    });
                    
                    // A lost mission gets no reward popup; any other result offers a jump to the
                    // gift panel.
                    if ( PvpMissionData.resultType != (int)PVP_RESULT_STATE.LOSE )
                    {
                        CommonPopup.Instance.SetPopup
                        (
                           LanguageData.UIString(LanguageKey.PVP_Popup_Reward_Title_Label),
                            LanguageData.UIString(LanguageKey.PVP_Popup_Reward_Content_Label),
                            () =>
                            {
                                MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_GIFT);
                            },
                            () =>
                            {
                            }
                        );
                    }
                    
                    // Runs right after the request is sent, not inside its callback, so the panel
                    // updates before the server answers.
                    GetComponentInParent<PVPPanel>().SetPVPResult();
                }
                break;

        }
    }

    /// <summary>
    /// Logs the message when the condition is false; execution continues either way.
    /// </summary>
    private void ASSERT(bool b, string message)
    {
        if (!b)
            DebugEx.LogError(message);
    }
}
