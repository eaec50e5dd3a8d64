/*
 * Drives the end-of-match result screen for four modes: challenge, raid, PVP and quest. Each
 * mode's parts are revealed one after another by coroutines that the caller starts with the match
 * outcome. Every Show coroutine first calls its Init method, which fills localized captions and
 * raises a mode flag; while any flag is set, a mouse press in Update shrinks skipTime so the
 * remaining staged waits pass almost instantly. Challenge and quest clears ask the server for a
 * reward box through NetworkManager and fill card items in its callback. These clear screens are
 * split into a pre step and a post step, joined by a button press or the end of an animation.
 * Button handlers write a panel name into GlobalVariables and load the main menu, first setting
 * static flags such as reStartCheck or nextStageCheck.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameResultUI : MonoBehaviour
{
    /// <summary>
    /// Set by the matching Init method and never cleared in this class; while any of the four is
    /// true, a left mouse press speeds up the staged reveal.
    /// </summary>
    private bool inChallengeCheck;
    private bool inRaidCheck;
    private bool inPVPCheck;
    private bool inQuestCheck;

    /// <summary>
    /// Static flags raised by the retry, next and upgrade buttons just before the main menu loads;
    /// being static they keep their value after this object is destroyed, and Start clears all five
    /// each time a result screen starts.
    /// </summary>
    public static bool reStartCheck;
    public static bool reStartCheck_Raid;
    public static bool nextStageCheck;
    public static bool challengeCheck;
    public static bool questCheck;
    
    /// <summary>
    /// Multiplier for most reveal delays: at 0.33 a 0.5 step waits 0.165 s; a tap sets it to 0.01
    /// (0.005 s per step) and ShowClearPostQuest sets it to 1. Only waits created after a change
    /// use the new value, since each WaitForSeconds takes its length when constructed.
    /// </summary>
    float skipTime = 0.33f;
    float value;

    public GameObject Challenge_ResultObj;
    public GameObject SparkEffectObj_Challenge;
    public UILabel MainLabel_Challenge;
    public UISprite ResultSprite_Challenge;
    public GameObject ResultLabelObj_Challenge;
    public UILabel ResultLabel_Challenge;

    public UILabel BestRecordLabel_Challenge;//(字)
    public GameObject BestRecordLabelInLabelObj_Challenge;
    public UILabel BestRecordLabelInLabel_Challenge;//得点数

    public GameObject ObtainGhemLabelInLabelObj_Challenge;//獲得ジェム(下)
    public UILabel ObtainGhemLabel_Challenge;//獲得ジェム(左)
    public UILabel ObtainGhemLabelInLabel_Challenge;//獲得ジェム(右)

    public GameObject TotallScoreLabelObj_Challenge;
    public UILabel TotallScoreLabel_Challenge;

    public GameObject ShopBtn_Challenge;
    public UILabel ShopBtnLabel_Challenge;

    public GameObject BuildUpBtn_Challenge;
    public UILabel BuildUpBtnLabel_Challenge;

    public GameObject GachaBtn_Challenge;
    public UILabel GachaBtnLabel_Challenge;

    public GameObject ConfirmBtn_Challenge;
    public UILabel ConfirmBtnLabel_Challenge;

    public GameObject ReTryBtn_Challenge;
    public UILabel ReTryBtnLabel_Challenge;

    public GameObject ConfirmBtn2_Challenge;
    public UILabel ConfirmBtnLabel2_Challenge;

    public GameObject CardItem_Challenge;
    /// <summary>
    /// Card item shown in the challenge panel once the reward box reply names the earned card.
    /// </summary>
    public DictionaryCardItem dictionaryCardItem;

    // 襲撃
    public GameObject Raid_ResultObj;
    public GameObject SparkEffectObj_Raid;
    public UILabel MainLabel_Raid;
    public GameObject ResultLabelObj_Raid;
    public UILabel ResultLabel_Raid;

    public GameObject ObtainGhemLableInLabelObj_Raid;
    public UILabel ObtainGhemLabel_Raid;
    public UILabel ObtainGhemLabelInLabel_Raid;

    public GameObject ConfirmBtn_Raid;
    public UILabel ConfirmBtnLabel_Raid;

    public GameObject ConfirmBtn2_Raid;
    public UILabel ConfirmBtnLabel2_Raid;

    public GameObject ReTryBtn_Raid;
    public UILabel ReTryBtnLabel_Raid;

    public GameObject BossHPSpriteObj_Raid;
    public UISprite BossHPSprite_Raid;
    public GameObject BossHPLabelObj_Raid;
    public UILabel BossHPLabel_Raid;

    public GameObject BossClearObj_Raid;

    // PVP
    public GameObject PVP_ResultObj;
    public UILabel MainLabel_PVP;
    public GameObject ResultLabelObj_PVP;
    public UILabel ResultLabel_PVP;

    public UILabel BestRecordLabel_PVP;
    public GameObject BestRecordLabelInLabelObj_PVP;
    public UILabel BestRecordLabelInLabel_PVP;

    public UILabel PlayTimeLabel_PVP;
    public GameObject PlayTimeLableInLabelObj_PVP;
    public UILabel PlayTimeLabelInLabel_PVP;

    public UILabel ObtainEXPLabel_PVP;
    public GameObject ObtainEXPLableInLabelObj_PVP;
    public UILabel ObtainEXPLabelInLabel_PVP;

    public UILabel ObtainGhemLabel_PVP;
    public GameObject ObtainGhemLableInLabelObj_PVP;
    public UILabel ObtainGhemLabelInLabel_PVP;

    public GameObject ConfirmBtn_PVP;
    public UILabel ConfirmBtnLabel_PVP;

    // 任務
    public GameObject Quest_ResultObj;
    public UILabel MainLabel_Quest;
    public GameObject SparkEffectObj_Quest;
    public GameObject ResultSpriteObj_Quest;
    public UISprite ResultSprite_Quest;

    public GameObject RankSprite_QuestOBj;
    public UISprite RankSprite_Quest;

    public GameObject FailSprite_QuestOBj;
    public UISprite FailSprite_Quest;

    public GameObject DefeatEnemyLabelObj_Quest;
    public UILabel DefeatEnemyLabel_Quest;

    public GameObject DefeatEnemySpriteObj_Quest;
    public UISprite DefeatEnemySprite_Quest;

    public GameObject ObtainStarLabelObj_Quest;
    public UILabel ObtainStarLabel_Quest;

    public GameObject ObtainStarSpriteObj_Quest;
    public UISprite ObtainStarSprite_Quest;

    public GameObject DefeatBossLabelObj_Quest;
    public UILabel DefeatBossLabel_Quest;

    public GameObject DefeatBossSpriteObj_Quest;
    public UISprite DefeatBossSprite_Quest;

    public GameObject PlayTimeLabelObj_Quest;
    public UILabel PlayTimeLabel_Quest;
    public UILabel PlayTimeLabelInLabel_Quest;

    public GameObject ObtainEXPLabelObj_Quest;
    public UILabel ObtainEXPLabel_Quest;
    public UILabel ObtainEXPLabelInLabel_Quest;

    public GameObject ObtainGhemLabelObj_Quest;
    public UILabel ObtainGhemLabel_Quest;
    public UILabel ObtainGhemLabelInLabel_Quest;

    public GameObject TreasureBoxs_Quest;
    public GameObject TreasureBoxSelected_Quest;
    public GameObject CardItemSelected_Quest;
    /// <summary>
    /// Card item under the selected treasure box; it always receives the earned card, whichever
    /// slot of dictionaryCardItems got the same card.
    /// </summary>
    public DictionaryCardItem dictionaryCardItem_F;

    public GameObject ReDrawBtn_Quest;
    public UILabel ReDrawBtnLabel_Quest;
    public GameObject ReDrawPriceOBj_Quest;
    public UILabel ReDrawPriceLabel_Quest;

    public GameObject ConfirmBtn_Quest;
    public UILabel ConfirmLabel_Quest;

    public GameObject ReTryBtn_Quest;
    public UILabel ReTryBtnLabel_Quest;

    public GameObject NextBtn_Quest;
    public UILabel NextBtnLabel_Quest;

    public GameObject ShopBtn_Quest;
    public UILabel ShopBtnLabel_Quest;

    public GameObject BuildUpBtn_Quest;
    public UILabel BuildUpLabel_Quest;

    public GameObject GachaBtn_Quest;
    public UILabel GachaBtnLabel_Quest;

    public GameObject ConfirmBtn2_Quest;
    public UILabel ConfirmBtn2Label_Quest;

    public GameObject ReTryBtn2_Quest;
    public UILabel ReTryBtnLabel2_Quest;

    /// <summary>
    /// Card piece reveal used in place of treasure boxes for HardMission clears; labelNumPiece is
    /// filled with the piece count but stays hidden until ShowClearPostQuest.
    /// </summary>
    public GameObject CardPieceAnim;
    public DictionaryCardItem Card4Piece;
    public UILabel labelNumPiece;

    /// <summary>
    /// Rows for the raid ranking, filled in damage order; the raid loops index them by player, so
    /// they cover at most five players.
    /// </summary>
    public GameObject[] UserObj = new GameObject[5];
    public UILabel[] UserNameLabel = new UILabel[5];
    public UILabel[] UserScoreLabel = new UILabel[5];

    /// <summary>
    /// One slot per treasure box, sized from totalReward, which is 6 when these arrays are created;
    /// index i of both arrays belongs to the same box.
    /// </summary>
    public GameObject[] CardItems_Quest = new GameObject[totalReward];
    public DictionaryCardItem[] dictionaryCardItems = new DictionaryCardItem[totalReward];

    public UILabel labelGhemDouble;

    /// <summary>
    /// Mission, grade and clear count kept from ShowClearPreQuest so Redraw can send the same
    /// values in its retry request; each is -1 until a quest screen sets it, and ShowDeafeatQuest
    /// sets only the first two.
    /// </summary>
    private int MissionIdx = -1;
    private int Grade = -1;
    private int ClearCount = -1;
    /// <summary>
    /// Price of one redraw, taken from the reward's nRetryCash when the reward box reply arrives;
    /// it stays 0 until then.
    /// </summary>
    private int cash = 0;
    /// <summary>
    /// Sum of all listed raid players' damage, accumulated in ShowClearRaid.
    /// </summary>
    private int totalDamage = 0;

    /// <summary>
    /// Number of treasure box slots in play. It is static, reset to 6 in Start and lowered by one
    /// per redraw. ShowClearPostQuest offers a redraw only while it is above 4, so starting from 6
    /// the player gets two redraws, 6 to 5 and 5 to 4, after which the button stays hidden.
    /// </summary>
    private static int totalReward = 6;

    /// <summary>
    /// Quest bonus conditions copied from the Show arguments; each picks a Clear_Check or Clear_X
    /// sprite for its row.
    /// </summary>
    private bool KillAll;
    private bool NoChage;
    private bool BossTime;

    /// <summary>
    /// Clearing the static flags here keeps a flag raised on an earlier screen from carrying into
    /// this one, and resetting totalReward restores any boxes that earlier redraws removed.
    /// </summary>
    void Start()
    {
        reStartCheck = false;
        reStartCheck_Raid = false;
        nextStageCheck = false;
        challengeCheck = false;
        questCheck = false;

        totalReward = 6;

        labelGhemDouble.gameObject.SetActive(false);
    }

    /// <summary>
    /// First half of a challenge clear: reveals score, best record, gems and total in timed steps,
    /// then requests the reward box. ConfirmBtn2_Challenge leads on to ShowClearChallengePostStep.
    /// missionIdx is one-based, as the BestScores lookup subtracts one.
    /// </summary>
    public IEnumerator ShowClearChallengePreStep(int totalScore, int gainGhem, int missionIdx, int grade)
    {
        InitChalllenge();
        yield return new WaitForSeconds(0.3f * skipTime);
        ResultSprite_Challenge.spriteName = "ms_result_bg2";
        Challenge_ResultObj.SetActive(true);
        SparkEffectObj_Challenge.SetActive(true);
        yield return new WaitForSeconds(0.5f * skipTime);
        // #,##0 groups thousands and always shows at least one digit, so 1234567 becomes 1,234,567
        // under an English culture and 0 stays 0.
        ResultLabel_Challenge.text = totalScore.ToString("#,##0");
        ResultLabelObj_Challenge.SetActive(true);
        yield return new WaitForSeconds(0.5f * skipTime);

        // Only a score strictly above this mission's stored best shows NEW!!! in the highlight
        // tint; an equal or lower score shows ChallengeBestScore instead, so best 12,000 with
        // score 12,000 is not new.
        if (totalScore > UserData.Instance.PCInfo.m_ChallengeMission.BestScores[missionIdx - 1])
        {
            BestRecordLabelInLabel_Challenge.color = new Color(1f, 0.96f, 0.63f, 1f);
            BestRecordLabelInLabel_Challenge.text = "NEW!!!";
        }
        else
        {

            BestRecordLabelInLabel_Challenge.text = UserData.Instance.ChallengeBestScore.ToString("#,##0"); ;
        }

        BestRecordLabelInLabelObj_Challenge.SetActive(true);
        yield return new WaitForSeconds(0.5f * skipTime);

        ObtainGhemLabelInLabel_Challenge.text = gainGhem.ToString("#,##0");
        ObtainGhemLabelInLabelObj_Challenge.SetActive(true);
        yield return new WaitForSeconds(0.5f * skipTime);
        TotallScoreLabel_Challenge.text = totalScore.ToString("#,##0") + " " + LanguageData.UIString(LanguageKey.PVP_Popup_Point_Label);
        TotallScoreLabelObj_Challenge.SetActive(true);
        yield return new WaitForSeconds(0.5f * skipTime);

        // The spinner covers the server wait; the callback hides it whether or not the reply
        // succeeded.
        LoadingSpinner.Instance.Show();

        // The coroutine continues after this call returns without waiting for the callback.
        NetworkManager.RewardBox(missionIdx, UserData.Instance.ClearCount(missionIdx), grade, delegate(Protocol p)
        {
            LoadingSpinner.Instance.Hide();

            // The confirm button is enabled before the reply is checked, so a failed or empty
            // reply still leaves a way forward; on success the earned card is looked up by its
            // player card index and shown sorted by get time.
            ConfirmBtn2_Challenge.SetActive(true);

            var msg = p as MSGSM_RewardBox;
            if (msg == null || msg.MSGHeader.bResult == false)
                return;

            int cardIdx = msg.m_Data.Card.nPlayerCardInfoIdx;

            dictionaryCardItem.Init(GameData.playingCards.GetPlayingCard(cardIdx));
            dictionaryCardItem.SetSortType(PlayingCardSortType.GetTime);
            dictionaryCardItem.SetEnable(true);
            CardItem_Challenge.SetActive(true);
        });
        // Shows the confirm button after a short delay regardless of the reply, so the player can
        // move on even if the callback has not run yet.
        yield return new WaitForSeconds(0.5f * skipTime);
        ConfirmBtn2_Challenge.SetActive(true);

        yield return null;
    }
    /// <summary>
    /// Second half of a challenge clear, started by OnClickedConfirmBtn2_Challenge: hides the
    /// reward card and swaps in the shop, upgrade, gacha and OK buttons. Its first wait is a fixed
    /// half second that a tap does not shorten.
    /// </summary>
    public IEnumerator ShowClearChallengePostStep()
    {
        yield return new WaitForSeconds(0.5f);

        CardItem_Challenge.SetActive(false);
        ConfirmBtn2_Challenge.SetActive(false);

        ShopBtn_Challenge.SetActive(true);
        BuildUpBtn_Challenge.SetActive(true);
        GachaBtn_Challenge.SetActive(true);
        ConfirmBtn_Challenge.SetActive(true);

        // While stages remain, the retry button becomes a next-challenge button, and
        // OnClickedReTryBtn_Challenge tells the two apart by this label text. On the last stage
        // the retry button is hidden and OK is centred at (0, -350).
        if (GlobalVariables.Instance.ChallengeStageIdx < ReadOnlyValues.MaxChallengeStage)
        {
            ReTryBtnLabel_Challenge.text = LanguageData.UIString(LanguageKey.GameResult_Next_Challenge_Btn);
            ReTryBtn_Challenge.SetActive(true);
        }
        else
        {
            ConfirmBtn_Challenge.transform.localPosition = new Vector3(0, -350f, 0);
            ReTryBtn_Challenge.SetActive(false);
        }

        yield return null;
    }

    #region 失敗結果表示
    /// <summary>
    /// Defeat version of the challenge panel: same reveal order as a clear, but with the defeat
    /// background, the stored best score, zero gems and no server request, ending with a retry
    /// button labelled as restart.
    /// </summary>
    public IEnumerator ShowDefeatChallenge(int totalScore)
    {
        InitChalllenge();

        ResultSprite_Challenge.spriteName = "ms_result_bg3";
        yield return new WaitForSeconds(0.5f * skipTime);
        Challenge_ResultObj.SetActive(true);

        yield return new WaitForSeconds(0.5f * skipTime);
        ResultLabel_Challenge.text = totalScore.ToString("#,##0");
        ResultLabelObj_Challenge.SetActive(true);

        yield return new WaitForSeconds(0.5f * skipTime);
        BestRecordLabelInLabel_Challenge.text = UserData.Instance.ChallengeBestScore.ToString("#,##0");
        BestRecordLabelInLabelObj_Challenge.SetActive(true);
        yield return new WaitForSeconds(0.5f * skipTime);

        ObtainGhemLabelInLabel_Challenge.text = "0";
        ObtainGhemLabelInLabelObj_Challenge.SetActive(true);
        yield return new WaitForSeconds(0.5f * skipTime);

        TotallScoreLabel_Challenge.text = totalScore.ToString("#,##0") + " " + LanguageData.UIString(LanguageKey.PVP_Popup_Point_Label);
        TotallScoreLabelObj_Challenge.SetActive(true);

        // Fixed 0.3 s pause not scaled by skipTime, so it stays the same even after a tap.
        yield return new WaitForSeconds(0.3f);

        CardItem_Challenge.SetActive(false);
        ConfirmBtn2_Challenge.SetActive(false);

        ShopBtn_Challenge.SetActive(true);
        BuildUpBtn_Challenge.SetActive(true);
        GachaBtn_Challenge.SetActive(true);
        ConfirmBtn_Challenge.SetActive(true);
        // This label text is what makes OnClickedReTryBtn_Challenge treat the press as a restart
        // rather than a next stage.
        ReTryBtnLabel_Challenge.text = LanguageData.UIString(LanguageKey.GameResult_Restart_Btn);
        ReTryBtn_Challenge.SetActive(true);

        yield return null;
    }
    #endregion

    #region 襲撃結果表示
    /// <summary>
    /// Raid clear screen: ranks the room's players by damage, fills their rows, and reveals them
    /// along with the player's own score, gained gems and the boss clear mark. Room, HP and score
    /// are read from RaidManager, so that raid state must still be in place when this starts.
    /// </summary>
    public IEnumerator ShowClearRaid(int totalScore, int gainGhem)
    {
        InitRaid();

        _RaidRoom raidRoom = RaidManager.Instance.RaidRoom;
        int hpMax = RaidManager.Instance.MaxHP;
        float hpNow = RaidManager.Instance.CurHP;

        List<_RaidFriend> playerList = new List<_RaidFriend>();
        playerList.AddRange(raidRoom.PCInfoz.Values);
        // Sorts by nDamage descending: the comparator returns b minus a, so a player with 900
        // damage comes before one with 300.
        playerList.Sort((a, b) => b.nDamage - a.nDamage);

        for (int i = 0; i < playerList.Count; i++)
        {
            // Rows follow the sort order, so row 0 is the top damage dealer; the local player is
            // found by comparing nicknames.
            UserNameLabel[i].text = playerList[i].szNickName;
			if (playerList[i].szNickName == UserData.Instance.Nickname)
			{
				// Shortens large numbers: below 100,000 the full value, below 100,000,000
				// thousands with a K, otherwise millions with an M. For example, 2,345,678 divides
				// to 2,345.678, truncates to 2,345 and shows 2,345K; 150,000,000 shows 150M.
				if (RaidManager.Instance.GetCurrentScore() < 100000)
					ResultLabel_Raid.text = string.Format("{0}", ((int)RaidManager.Instance.GetCurrentScore()).ToString("#,##0"));
				else if (RaidManager.Instance.GetCurrentScore() < 100000000)
                    ResultLabel_Raid.text = string.Format("{0}K", ((int)(RaidManager.Instance.GetCurrentScore() / 1000f)).ToString("#,##0"));
				else
                    ResultLabel_Raid.text = string.Format("{0}M", ((int)(RaidManager.Instance.GetCurrentScore() / 1000000f)).ToString("#,##0"));

				// The local player's own row shows the larger of the room's recorded damage and
				// RaidManager's current score: with nDamage 40,000 and a current score of 55,000,
				// the row shows 55,000.
				if (playerList[i].nDamage < RaidManager.Instance.GetCurrentScore())
				{
					if (RaidManager.Instance.GetCurrentScore() < 100000)
                        UserScoreLabel[i].text = string.Format("{0}", ((int)RaidManager.Instance.GetCurrentScore()).ToString("#,##0"));
					else if (RaidManager.Instance.GetCurrentScore() < 100000000)
                        UserScoreLabel[i].text = string.Format("{0}K", ((int)(RaidManager.Instance.GetCurrentScore() / 1000f)).ToString("#,##0"));
					else
                        UserScoreLabel[i].text = string.Format("{0}M", ((int)(RaidManager.Instance.GetCurrentScore() / 1000000f)).ToString("#,##0"));
				}
				else
				{
					if (playerList[i].nDamage < 100000)
						UserScoreLabel[i].text = string.Format("{0}", playerList[i].nDamage.ToString("#,##0"));
					else if (playerList[i].nDamage < 100000000)
						UserScoreLabel[i].text = string.Format("{0}K", (playerList[i].nDamage / 1000).ToString("#,##0"));
					else
						UserScoreLabel[i].text = string.Format("{0}M", (playerList[i].nDamage / 1000000).ToString("#,##0"));
				}
			}
			else
			{
                // Other players' rows use their room damage with the same K and M thresholds, but
                // through integer division: 123,456 / 1000 is 123, shown as 123K.
                if (playerList[i].nDamage < 100000)
                    UserScoreLabel[i].text = string.Format("{0}", playerList[i].nDamage.ToString("#,##0"));
                else if (playerList[i].nDamage < 100000000)
                    UserScoreLabel[i].text = string.Format("{0}K", (playerList[i].nDamage / 1000).ToString("#,##0"));
                else
                    UserScoreLabel[i].text = string.Format("{0}M", (playerList[i].nDamage / 1000000).ToString("#,##0"));
			}
            // Adds each listed player's damage into the shared totalDamage field.
            totalDamage += playerList[i].nDamage;
        }

        // All labels are filled before the panel is activated, so its first visible frame already
        // has names and scores.
        yield return new WaitForSeconds(0.5f * skipTime);
        Raid_ResultObj.SetActive(true);

        yield return new WaitForSeconds(0.5f * skipTime);
        SparkEffectObj_Raid.SetActive(true);

        yield return new WaitForSeconds(0.5f * skipTime);
        ResultLabelObj_Raid.SetActive(true);

        yield return new WaitForSeconds(0.5f * skipTime);
        // Activates only as many rows as there are players.
        for (int i = 0; i < playerList.Count; i++)
            UserObj[i].SetActive(true);

        yield return new WaitForSeconds(0.5f * skipTime);
        ObtainGhemLabelInLabel_Raid.text = gainGhem.ToString();
        ObtainGhemLableInLabelObj_Raid.SetActive(true);

        yield return new WaitForSeconds(0.5f * skipTime);
        // The boss clear mark and the OK button appear together in the same step.
        BossClearObj_Raid.SetActive(true);

        ConfirmBtn_Raid.SetActive(true);
        yield return null;
    }

    #region 失敗結果表示
    /// <summary>
    /// Raid defeat screen: same ranking rows and score formatting as ShowClearRaid, then zero gems,
    /// the boss's remaining HP as a bar and a label, and OK and retry buttons. Unlike the clear
    /// screen it adds nothing to totalDamage and shows no spark effect.
    /// </summary>
    public IEnumerator ShowDefeatRaid(int totalScore)
    {
        InitRaid();

        DebugEx.Log("222");

        // Room reference and the two HP values are read once here, before any wait, and the later
        // HP steps use these copies.
        _RaidRoom raidRoom = RaidManager.Instance.RaidRoom;
        int hpMax = RaidManager.Instance.MaxHP;
        float hpNow = RaidManager.Instance.CurHP;

        List<_RaidFriend> playerList = new List<_RaidFriend>();
        playerList.AddRange(raidRoom.PCInfoz.Values);
        playerList.Sort((a, b) => b.nDamage - a.nDamage);

        for (int i = 0; i < playerList.Count; i++)
        {
            UserNameLabel[i].text = playerList[i].szNickName;
			if (playerList[i].szNickName == UserData.Instance.Nickname)
			{
				if (RaidManager.Instance.GetCurrentScore() < 100000)
					ResultLabel_Raid.text = string.Format("{0}", ((int)RaidManager.Instance.GetCurrentScore()).ToString("#,##0"));
				else if (RaidManager.Instance.GetCurrentScore() < 100000000)
                    ResultLabel_Raid.text = string.Format("{0}K", ((int)(RaidManager.Instance.GetCurrentScore() / 1000f)).ToString("#,##0"));
				else
                    ResultLabel_Raid.text = string.Format("{0}M", ((int)(RaidManager.Instance.GetCurrentScore() / 1000000f)).ToString("#,##0"));

				if (playerList[i].nDamage < RaidManager.Instance.GetCurrentScore())
				{
					if (RaidManager.Instance.GetCurrentScore() < 100000)
                        UserScoreLabel[i].text = string.Format("{0}", ((int)RaidManager.Instance.GetCurrentScore()).ToString("#,##0"));
					else if (RaidManager.Instance.GetCurrentScore() < 100000000)
                        UserScoreLabel[i].text = string.Format("{0}K", ((int)(RaidManager.Instance.GetCurrentScore() / 1000f)).ToString("#,##0"));
					else
                        UserScoreLabel[i].text = string.Format("{0}M", ((int)(RaidManager.Instance.GetCurrentScore() / 1000000f)).ToString("#,##0"));
				}
				else
				{
					if (playerList[i].nDamage < 100000)
						UserScoreLabel[i].text = string.Format("{0}", playerList[i].nDamage.ToString("#,##0"));
					else if (playerList[i].nDamage < 100000000)
						UserScoreLabel[i].text = string.Format("{0}K", (playerList[i].nDamage / 1000).ToString("#,##0"));
					else
						UserScoreLabel[i].text = string.Format("{0}M", (playerList[i].nDamage / 1000000).ToString("#,##0"));
				}
			}
			else
			{
                if (playerList[i].nDamage < 100000)
                    UserScoreLabel[i].text = string.Format("{0}", playerList[i].nDamage.ToString("#,##0"));
                else if (playerList[i].nDamage < 100000000)
                    UserScoreLabel[i].text = string.Format("{0}K", (playerList[i].nDamage / 1000).ToString("#,##0"));
                else
                    UserScoreLabel[i].text = string.Format("{0}M", (playerList[i].nDamage / 1000000).ToString("#,##0"));
			}
        }

        yield return new WaitForSeconds(0.5f * skipTime);
        Raid_ResultObj.SetActive(true);

        yield return new WaitForSeconds(0.5f * skipTime);
        ResultLabelObj_Raid.SetActive(true);

        yield return new WaitForSeconds(0.5f * skipTime);
        for (int i = 0; i < playerList.Count; i++)
            UserObj[i].SetActive(true);

        yield return new WaitForSeconds(0.5f * skipTime);
        ObtainGhemLabelInLabel_Raid.text = "0";
        ObtainGhemLableInLabelObj_Raid.SetActive(true);

        yield return new WaitForSeconds(0.5f * skipTime);
        // Scales the sprite's current width by remaining HP: a 400-wide bar with 30,000 of 120,000
        // HP left becomes 100 wide, with the result truncated to an int.
        float HPBar = BossHPSprite_Raid.width * hpNow / hpMax;
        BossHPSprite_Raid.width = (int)HPBar;
        BossHPSpriteObj_Raid.SetActive(true);
        // The K and M forms round up with CeilToInt, so 12,345 of 250,000 HP reads 13K / 250K, and
        // any positive HP never shows as 0K. Below 100,000 both values are printed as they are.
        if (hpMax < 100000)
            BossHPLabel_Raid.text = string.Format("{0} / {1}", hpNow, hpMax);
        else if (hpMax < 100000000)
            BossHPLabel_Raid.text = string.Format("{0}K / {1}K", Mathf.CeilToInt(hpNow / 1000f), Mathf.CeilToInt(hpMax / 1000f));
        else
            BossHPLabel_Raid.text = string.Format("{0}M / {1}M", Mathf.CeilToInt(hpNow / 1000000f), Mathf.CeilToInt(hpMax / 1000000f));
        BossHPLabelObj_Raid.SetActive(true);

        // Fixed 0.3 s pause before the OK and retry buttons, unaffected by skipTime.
        yield return new WaitForSeconds(0.3f);
        ConfirmBtn2_Raid.SetActive(true);

        ReTryBtn_Raid.SetActive(true);

        yield return null;
    }
    #endregion
    #endregion

    #region pvp
    /// <summary>
    /// PVP result screen: reveals the score, a best-record cell and the play time, then the OK
    /// button.
    /// </summary>
    public IEnumerator ShowResultPVP(int totalScore, int playTime_hour, float playTime_minute, int exp, int ghem)
    {
        InitPVP();

        yield return new WaitForSeconds(0.5f * skipTime);
        PVP_ResultObj.SetActive(true);

        yield return new WaitForSeconds(0.5f * skipTime);
        ResultLabel_PVP.text = totalScore.ToString("#,##0");
        ResultLabelObj_PVP.SetActive(true);

        yield return new WaitForSeconds(0.5f * skipTime);
        // Any positive score shows NEW in the highlight tint; zero or below shows 0.
        if (totalScore > 0)
        {
            BestRecordLabelInLabel_PVP.color = new Color(1f, 0.96f, 0.63f, 1f);
            BestRecordLabelInLabel_PVP.text = "NEW";
        }
        else
        {
            BestRecordLabelInLabel_PVP.text = "0";
        }
        BestRecordLabelInLabelObj_PVP.SetActive(true);

        yield return new WaitForSeconds(0.5f * skipTime);
        // Play time as hour:minute; minutes are truncated and then padded to two digits by 0#, so
        // 1 h 7.9 min shows 1:07 and 2 h 12 min shows 2:12.
        PlayTimeLabelInLabel_PVP.text = playTime_hour.ToString() + ":" + ((int)playTime_minute).ToString("0#");
        PlayTimeLableInLabelObj_PVP.SetActive(true);
        
        yield return new WaitForSeconds(0.5f * skipTime);

        ConfirmBtn_PVP.SetActive(true);

        yield return null;
    }
    #endregion

    #region 任務結果表示
    /// <summary>
    /// First half of a quest clear: stores mission, clear count, grade and bonus flags, then
    /// reveals the rank and checklist. It then either plays the card piece animation (HardMission)
    /// and starts ShowClearPostQuest itself, or requests the reward box and shows the treasure
    /// boxes. cardPieceIdx and cardPieceAmount are used only on the HardMission path.
    /// </summary>
    public IEnumerator ShowClearPreQuest(int missionIdx, int clearCount, int grade, int playTime_hour, float playTime_minute, bool killAll, bool noChange, bool bossTime, int gainExp, int gainGhem, int cardPieceIdx = -1, int cardPieceAmount = 0)
    {
        this.MissionIdx = missionIdx;
        this.Grade = grade;
        this.ClearCount = clearCount;

        KillAll = killAll;
        NoChage = noChange;
        BossTime = bossTime;
        InitQuest();
        yield return new WaitForSeconds(0.5f * skipTime);
        Quest_ResultObj.SetActive(true);

        SparkEffectObj_Quest.SetActive(true);

        yield return new WaitForSeconds(0.5f * skipTime);
        ResultSprite_Quest.spriteName = "ms_result_bg2";
        ResultSpriteObj_Quest.SetActive(true);

        yield return new WaitForSeconds(0.5f * skipTime);
        // The rank sprite name is built from the grade, so grade 3 picks MissionGrade3; the atlas
        // needs a sprite for every grade passed in.
        RankSprite_Quest.spriteName = "MissionGrade" + Grade.ToString();
        RankSprite_QuestOBj.SetActive(true);

        yield return new WaitForSeconds(0.5f * skipTime);
        DefeatEnemyLabelObj_Quest.SetActive(true);

        yield return new WaitForSeconds(0.5f * skipTime);
        // Each bonus row shows a check when its condition held and an X otherwise.
        if (KillAll)
            DefeatEnemySprite_Quest.spriteName = "Clear_Check";
        else
            DefeatEnemySprite_Quest.spriteName = "Clear_X";
        DefeatEnemySpriteObj_Quest.SetActive(true);

        yield return new WaitForSeconds(0.5f * skipTime);
        ObtainStarLabelObj_Quest.SetActive(true);

        yield return new WaitForSeconds(0.5f * skipTime);
        if (NoChage)
            ObtainStarSprite_Quest.spriteName = "Clear_Check";
        else
            ObtainStarSprite_Quest.spriteName = "Clear_X";
        ObtainStarSpriteObj_Quest.SetActive(true);

        yield return new WaitForSeconds(0.5f * skipTime);
        DefeatBossLabelObj_Quest.SetActive(true);

        yield return new WaitForSeconds(0.5f * skipTime);
        if (BossTime)
            DefeatBossSprite_Quest.spriteName = "Clear_Check";
        else
            DefeatBossSprite_Quest.spriteName = "Clear_X";
        DefeatBossSpriteObj_Quest.SetActive(true);

        yield return new WaitForSeconds(0.5f * skipTime);
        PlayTimeLabelInLabel_Quest.text = playTime_hour.ToString() + ":" + ((int)playTime_minute).ToString("0#");
        PlayTimeLabelObj_Quest.SetActive(true);

        yield return new WaitForSeconds(0.5f * skipTime);
        ObtainEXPLabelInLabel_Quest.text = gainExp.ToString("#,##0");
        ObtainEXPLabelObj_Quest.SetActive(true);

        yield return new WaitForSeconds(0.5f * skipTime);
        ObtainGhemLabelInLabel_Quest.text = gainGhem.ToString("#,##0");
        ObtainGhemLabelObj_Quest.SetActive(true);

        // On this path no reward box request is sent; the card piece reveal takes its place.
        if (GlobalVariables.Instance.MissionType == MissionType.HardMission)
        {
            PlayingCardInfozData playinCardInfozData = GameData.playingCards.GetPlayingCard(cardPieceIdx);

            CardPieceAnim.SetActive(true);

            // If the lookup for cardPieceIdx returns null, the card image is hidden and the
            // animation still plays.
            if (playinCardInfozData != null)
            {
                Card4Piece.gameObject.SetActive(true);
                Card4Piece.Init(playinCardInfozData);
            }
            else
            {
                Card4Piece.gameObject.SetActive(false);
            }
            // The piece count is written now but kept hidden until ShowClearPostQuest reveals it.
            labelNumPiece.gameObject.SetActive(false);
            labelNumPiece.text = cardPieceAmount.ToString();
            CardPieceAnim.GetComponent<Animation>().Play();

            // Polls once per frame until the animation stops, then hands over to the post step
            // without needing a tap.
            while(CardPieceAnim.GetComponent<Animation>().isPlaying)
            {
                yield return new WaitForEndOfFrame();
            }
            StartCoroutine(ShowClearPostQuest());
        }
        else
        {
            // Outside HardMission, the reward box reply decides which cards sit in the treasure
            // boxes.
            LoadingSpinner.Instance.Show();
            //get reward
            NetworkManager.RewardBox(missionIdx, UserData.Instance.ClearCount(missionIdx), grade, delegate (Protocol p)
            {
                LoadingSpinner.Instance.Hide();
                var msg = p as MSGSM_RewardBox;
                if (msg == null || msg.MSGHeader.bResult == false)
                    return;
                // The reply's current reward info gives the redraw price, shown at once on the
                // price label.
                int retryRewardIndex = msg.m_Data.m_PCInfo.m_Data.nCurrentRewardInfoIdx;
                cash = GameData.rewards.GetReward(retryRewardIndex).nRetryCash;
                ReDrawPriceLabel_Quest.text = cash.ToString();

                int playingCardIdx = msg.m_Data.Card.nPlayerCardInfoIdx;

                // Places the earned card in a random slot from 0 to totalReward - 1 (the int
                // Random.Range excludes its upper bound) and fills the other slots from
                // CurrentRewardBoxz in order. With randomRange 2 and six slots, slots 0 and 1 get
                // entries 0 and 1, slot 2 gets the earned card, and slots 3 to 5 get entries 2 to
                // 4. The reply therefore needs at least totalReward - 1 box entries.
                int j = 0;
                int randomRange = UnityEngine.Random.Range(0, totalReward);
                for (int i = 0; i < totalReward; i++)
                {
                    if (i == randomRange)
                    {
                        dictionaryCardItems[i].Init(GameData.playingCards.GetPlayingCard(playingCardIdx));
                        dictionaryCardItem_F.Init(GameData.playingCards.GetPlayingCard(playingCardIdx));
                    }
                    else
                    {
                        dictionaryCardItems[i].Init(GameData.playingCards.GetPlayingCard(msg.m_Data.m_PCInfo.m_Data.CurrentRewardBoxz[j].nPlayingCardIdx));
                        j++;
                    }
                }
            });
            // The boxes appear on a timer, whether or not the reply has arrived; on this path the
            // post step is started by OnClickedSelectTreasureBox_Quest.
            yield return new WaitForSeconds(0.5f * skipTime);
            TreasureBoxs_Quest.GetComponent<Animation>().Play();
            TreasureBoxs_Quest.SetActive(true);
        }
        // When a video ad is ready, a popup is raised with the gained gems; on the hard path this
        // runs only after the card piece animation ends.
        if (VideoAdsManager.Instance.isReady)
        {
            CommonPopup.Instance.SetPopupVideo(gainGhem);
        }

        yield return null;
    }
    /// <summary>
    /// Second half of a quest clear. It sets skipTime to 1, so its waits are full half seconds
    /// until a tap lowers it again. Outside HardMission it swaps the closed boxes for the selected
    /// box and card animations, then shows the buttons for the mission type.
    /// </summary>
    public IEnumerator ShowClearPostQuest()
    {
        skipTime = 1f;
        if (GlobalVariables.Instance.MissionType != MissionType.HardMission)
        {
            yield return new WaitForSeconds(0.5f * skipTime);
            TreasureBoxs_Quest.SetActive(false);
            TreasureBoxSelected_Quest.SetActive(true);
            CardItemSelected_Quest.SetActive(true);
            TreasureBoxSelected_Quest.GetComponent<Animation>().Play();
            CardItemSelected_Quest.GetComponent<Animation>().Play();
        }

        yield return new WaitForSeconds(0.5f * skipTime);
        // Special, Arbeit and Hard missions get a single centred OK button with no redraw, retry
        // or next; HardMission also reveals the piece count here.
        if (GlobalVariables.Instance.MissionType == MissionType.SpecialMission || GlobalVariables.Instance.MissionType == MissionType.Arbeit || GlobalVariables.Instance.MissionType == MissionType.HardMission)
        {
            if (GlobalVariables.Instance.MissionType == MissionType.HardMission)
            {
                labelNumPiece.gameObject.SetActive(true);
            }
            ConfirmBtn_Quest.SetActive(true);
            ConfirmBtn_Quest.transform.localPosition = new Vector3(0, -350f, 0);
        }
        else
        {
            // Redraw is offered only while more than four boxes remain.
            if (totalReward > 4)
            {
                ReDrawBtn_Quest.SetActive(true);
                ReDrawPriceOBj_Quest.SetActive(true);
            }
            else
            {
                ReDrawBtn_Quest.SetActive(false);
                ReDrawPriceOBj_Quest.SetActive(false);
            }

            // OK, retry and next appear together after one more wait.
            yield return new WaitForSeconds(0.5f * skipTime);
            ConfirmBtn_Quest.SetActive(true);

            ReTryBtn_Quest.SetActive(true);

            NextBtn_Quest.SetActive(true);
        }
    }

    #region 任務失敗結果表示
    /// <summary>
    /// Quest defeat screen: same checklist reveal as a clear but with the defeat background and
    /// fail mark, zero EXP and gems, and no reward request. It ends with the shop, upgrade, gacha
    /// and OK buttons. ClearCount is not stored here.
    /// </summary>
    public IEnumerator ShowDeafeatQuest(int missionIdx, int grade, int playTime_hour, float playTime_minute, bool killAll, bool noChange, bool bossTime)
    {
        this.MissionIdx = missionIdx;
        this.Grade = grade;

        KillAll = killAll;
        NoChage = noChange;
        BossTime = bossTime;
        InitQuest();
        yield return new WaitForSeconds(0.5f * skipTime);
        Quest_ResultObj.SetActive(true);

        yield return new WaitForSeconds(0.5f * skipTime);
        ResultSprite_Quest.spriteName = "ms_result_bg3";
        ResultSpriteObj_Quest.SetActive(true);

        yield return new WaitForSeconds(0.5f * skipTime);
        FailSprite_QuestOBj.SetActive(true);

        yield return new WaitForSeconds(0.5f * skipTime);
        DefeatEnemyLabelObj_Quest.SetActive(true);

        yield return new WaitForSeconds(0.5f * skipTime);
        if (KillAll)
            DefeatEnemySprite_Quest.spriteName = "Clear_Check";
        else
            DefeatEnemySprite_Quest.spriteName = "Clear_X";
        DefeatEnemySpriteObj_Quest.SetActive(true);

        yield return new WaitForSeconds(0.5f * skipTime);
        ObtainStarLabelObj_Quest.SetActive(true);

        yield return new WaitForSeconds(0.5f * skipTime);
        if (NoChage)
            ObtainStarSprite_Quest.spriteName = "Clear_Check";
        else
            ObtainStarSprite_Quest.spriteName = "Clear_X";
        ObtainStarSpriteObj_Quest.SetActive(true);

        yield return new WaitForSeconds(0.5f * skipTime);
        DefeatBossLabelObj_Quest.SetActive(true);

        yield return new WaitForSeconds(0.5f * skipTime);
        if (BossTime)
            DefeatBossSprite_Quest.spriteName = "Clear_Check";
        else
            DefeatBossSprite_Quest.spriteName = "Clear_X";
        DefeatBossSpriteObj_Quest.SetActive(true);

        yield return new WaitForSeconds(0.5f * skipTime);
        PlayTimeLabelInLabel_Quest.text = playTime_hour.ToString() + ":" + ((int)playTime_minute).ToString("0#");
        PlayTimeLabelObj_Quest.SetActive(true);

        yield return new WaitForSeconds(0.5f * skipTime);
        ObtainEXPLabelInLabel_Quest.text = "0";
        ObtainEXPLabelObj_Quest.SetActive(true);

        yield return new WaitForSeconds(0.5f * skipTime);
        ObtainGhemLabelInLabel_Quest.text = "0";
        ObtainGhemLabelObj_Quest.SetActive(true);

        yield return new WaitForSeconds(0.5f * skipTime);

        ShopBtn_Quest.SetActive(true);
        BuildUpBtn_Quest.SetActive(true);
        GachaBtn_Quest.SetActive(true);
        ConfirmBtn_Quest.SetActive(true);

        // Special, Hard and Arbeit missions get no retry, with OK centred; other mission types
        // place OK and retry side by side at x -95 and 95.
        if (GlobalVariables.Instance.MissionType == MissionType.SpecialMission || GlobalVariables.Instance.MissionType == MissionType.HardMission || GlobalVariables.Instance.MissionType == MissionType.Arbeit)
        {
            ConfirmBtn_Quest.transform.localPosition = new Vector3(0, -350f, 0);
            ReTryBtn_Quest.SetActive(false);
        }
        else
        {
            ConfirmBtn_Quest.transform.localPosition = new Vector3(-95f, -350f, 0f);
            ReTryBtn_Quest.SetActive(true);
            ReTryBtn_Quest.transform.localPosition = new Vector3(95f, -350f, 0f);
        }

        yield return null;
    }
    #endregion

    /// <summary>
    /// Starts the challenge post step; each press starts another run of the coroutine.
    /// </summary>
    public void OnClickedConfirmBtn2_Challenge()
    {
        StartCoroutine(ShowClearChallengePostStep());
    }

    public void OnClickedShopBtn_Challenge()
    {
        GlobalVariables.Instance.MainMenuPanelName = PanelNames.PANEL_SHOP;
        GameUI.Instance.LoadMainMenu();
    }

    public void OnClickedBuildUpBtn_Challenge()
    {
        challengeCheck = true;
        GlobalVariables.Instance.MainMenuPanelName = PanelNames.PANEL_CARD_UPGRADE_SELECT;
        GameUI.Instance.LoadMainMenu();
    }

    public void OnClickedGachaBtn_Challenge()
    {
        GlobalVariables.Instance.MainMenuPanelName = PanelNames.PANEL_GACHA;
        GameUI.Instance.LoadMainMenu();
    }

    public void OnClickedConfirmBtn_Challenge()
    {
        GlobalVariables.Instance.MainMenuPanelName = PanelNames.PANEL_CHALLENGE;
        GameUI.Instance.LoadMainMenu();
    }

    /// <summary>
    /// Chooses restart or next stage by comparing the button label to the localized restart string
    /// set in ShowDefeatChallenge. Any other label, such as the next-challenge text from the post
    /// step, counts as next stage. Both paths load the game result panel and differ only in the
    /// static flag raised.
    /// </summary>
    public void OnClickedReTryBtn_Challenge()
    {
        if (ReTryBtnLabel_Challenge.text == LanguageData.UIString(LanguageKey.GameResult_Restart_Btn))
        {
            reStartCheck = true;
            GlobalVariables.Instance.MainMenuPanelName = PanelNames.PANEL_GAME_RESULT;
            GameUI.Instance.LoadMainMenu();
        }
        else
        {
            nextStageCheck = true;
            GlobalVariables.Instance.MainMenuPanelName = PanelNames.PANEL_GAME_RESULT;
            GameUI.Instance.LoadMainMenu();
        }
    }

    public void OnClickedConfirmBtn2_Raid()
    {
        GlobalVariables.Instance.MainMenuPanelName = PanelNames.PANEL_RAID;
        GameUI.Instance.LoadMainMenu();
    }
    /// <summary>
    /// Raises reStartCheck_Raid, which InitRaid clears, before reloading the game result panel.
    /// </summary>
    public void OnClickedReTryBtn_Raid()
    {
        reStartCheck_Raid = true;
        GlobalVariables.Instance.MainMenuPanelName = PanelNames.PANEL_GAME_RESULT;
        GameUI.Instance.LoadMainMenu();
    }
    public void OnClickedConfirmBtn_PVP()
    {
        GlobalVariables.Instance.MainMenuPanelName = PanelNames.PANEL_PVP;
        GameUI.Instance.LoadMainMenu();
    }
    /// <summary>
    /// Starts the quest post step after a treasure box pick; the HardMission path starts the same
    /// coroutine on its own.
    /// </summary>
    public void OnClickedSelectTreasureBox_Quest()
    {
        StartCoroutine(ShowClearPostQuest());
    }

    /// <summary>
    /// Checks the player's cash against the redraw price from the reward reply. Too little shows an
    /// error popup and stops; enough shows a confirmation popup whose callback is Redraw, with the
    /// price formatted into the localized message.
    /// </summary>
    public void OnClickedRedReDraw_Quest()
    {
        if (UserData.Instance.Cash < cash)
        {
            CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.RewardBox_RetryPopup_Title), LanguageData.UIString(LanguageKey.RewardBox_RetryError_Cash));
            return;
        }
        CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.GameResultUI_ReDraw), string.Format(LanguageData.UIString(LanguageKey.GameResultUI_ReDraw_Popup), cash), new CommonPopup.OnCallBack(Redraw));
    }
    /// <summary>
    /// Resets the quest panel to the closed boxes and hides every result button. It then asks the
    /// server to redraw using the mission, clear count and grade stored by ShowClearPreQuest, so it
    /// relies on a quest clear having run on this object.
    /// </summary>
    public void Redraw()
    {
        TreasureBoxs_Quest.SetActive(true);
        TreasureBoxSelected_Quest.SetActive(false);
        CardItemSelected_Quest.SetActive(false);
        ReDrawBtn_Quest.SetActive(false);
        ReDrawPriceOBj_Quest.SetActive(false);
        ConfirmBtn_Quest.SetActive(false);
        ReTryBtn_Quest.SetActive(false);
        NextBtn_Quest.SetActive(false);

        // The reply handler rebuilds the boxes the same way as the first reward reply, but over
        // one slot fewer.
        NetworkManager.EventHandler listen = delegate(Protocol p)
        {
            LoadingSpinner.Instance.Hide();
            var msg = p as MSGSM_RewardBox;
            if (msg == null || msg.MSGHeader.bResult == false)
                return;
            int itemType = 1;
            int playingCardIdx = msg.m_Data.Card.nPlayerCardInfoIdx;
            int itemCount = 1;

            RewardData reward = new RewardData(itemType, playingCardIdx, itemCount, -1);

            int j = 0;
            // Drops one slot before the random pick. Going from 6 to 5, the earned card lands in a
            // slot from 0 to 4, the other four slots take box entries, and CardItems_Quest[5] is
            // hidden.
            totalReward--;
            int randomRange = UnityEngine.Random.Range(0, totalReward);
            for (int i = 0; i < totalReward; i++)
            {
                if (i == randomRange)
                {
                    dictionaryCardItems[i].Init(GameData.playingCards.GetPlayingCard(playingCardIdx));
                    dictionaryCardItem_F.Init(GameData.playingCards.GetPlayingCard(playingCardIdx));
                }
                else
                {
                    dictionaryCardItems[i].Init(GameData.playingCards.GetPlayingCard(msg.m_Data.m_PCInfo.m_Data.CurrentRewardBoxz[j].nPlayingCardIdx));
                    j++;
                }
            }
            CardItems_Quest[totalReward].SetActive(false);
        };
        NetworkManager.RewardBoxRetry(MissionIdx, ClearCount, Grade, listen);
    }

    /// <summary>
    /// Raises questCheck before opening the card upgrade selection panel.
    /// </summary>
    public void OnClickedBuildUpBtn_Quest()
    {
        questCheck = true;
        GlobalVariables.Instance.MainMenuPanelName = PanelNames.PANEL_CARD_UPGRADE_SELECT;
        GameUI.Instance.LoadMainMenu();
    }

    /// <summary>
    /// Story returns to the quest panel; Special, Hard and Arbeit missions all return to the
    /// special quest panel; any other mission type makes the press do nothing.
    /// </summary>
    public void OnClickedConfirmBtn_Quest()
    {
        if(GlobalVariables.Instance.MissionType == MissionType.Story)
        {
            GlobalVariables.Instance.MainMenuPanelName = PanelNames.PANEL_QUEST;
            GameUI.Instance.LoadMainMenu();
        }
        else if (GlobalVariables.Instance.MissionType == MissionType.SpecialMission)
        {
            GlobalVariables.Instance.MainMenuPanelName = PanelNames.PANEL_SPECIAL_QUEST;
            GameUI.Instance.LoadMainMenu();
        }
        else if (GlobalVariables.Instance.MissionType == MissionType.HardMission)
        {
            GlobalVariables.Instance.MainMenuPanelName = PanelNames.PANEL_SPECIAL_QUEST;
            GameUI.Instance.LoadMainMenu();
        }
        else if (GlobalVariables.Instance.MissionType == MissionType.Arbeit)
        {
            GlobalVariables.Instance.MainMenuPanelName = PanelNames.PANEL_SPECIAL_QUEST;
            GameUI.Instance.LoadMainMenu();
        }
    }

    public void OnClickedReTryBtn_Quest()
    {
        reStartCheck = true;
        GlobalVariables.Instance.MainMenuPanelName = PanelNames.PANEL_GAME_RESULT;
        GameUI.Instance.LoadMainMenu();
    }

    public void OnClickedNextStageBtn_Quest()
    {
        nextStageCheck = true;
        GlobalVariables.Instance.MainMenuPanelName = PanelNames.PANEL_GAME_RESULT;
        GameUI.Instance.LoadMainMenu();
    }
    #endregion
    /// <summary>
    /// Watches for a left mouse press, which Unity also reports for a touch by default, but only
    /// once some Init method has run.
    /// </summary>
    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            if (inChallengeCheck || inRaidCheck || inPVPCheck || inQuestCheck)
            {
                OnMouseDown();
            }
        }
    }
    /// <summary>
    /// Called directly from Update. It only lowers skipTime, so steps not yet started pass in about
    /// 0.005 s for a 0.5 step.
    /// </summary>
    private void OnMouseDown()
    {
        skipTime = 0.01f;
    }
    #region init
    /// <summary>
    /// Fills the challenge captions and button labels in the current language and marks the
    /// challenge screen active for tap skipping. For Indonesian the result word comes before the
    /// title; for other languages it comes after.
    /// </summary>
    public void InitChalllenge()
    {
        inChallengeCheck = true;
        if (LanguageData.Language == Language.Indonesia)
        {
            MainLabel_Challenge.text = LanguageData.UIString(LanguageKey.PVP_Result_Label) + " " + LanguageData.UIString(LanguageKey.Challenge_Title_Label);
        }
        else
        {
            MainLabel_Challenge.text = LanguageData.UIString(LanguageKey.Challenge_Title_Label) + " " + LanguageData.UIString(LanguageKey.PVP_Result_Label);
        }
        // Same warm highlight tint as the NEW record text.
        MainLabel_Challenge.color = new Color(1f, 0.96f, 0.63f, 1f);
        BestRecordLabel_Challenge.text = LanguageData.UIString(LanguageKey.GameResultUI_BestRecord);

        ObtainGhemLabel_Challenge.text = LanguageData.UIString(LanguageKey.GameResult_GainGhem_Label);

        ShopBtnLabel_Challenge.text = LanguageData.UIString(LanguageKey.Shop_Title_Label);
        BuildUpBtnLabel_Challenge.text = LanguageData.UIString(LanguageKey.Upgrade_Title_Label);
        GachaBtnLabel_Challenge.text = LanguageData.UIString(LanguageKey.Gacha_Title_Label);
        ConfirmBtnLabel_Challenge.text = LanguageData.UIString(LanguageKey.GameResult_Ok_Btn);
        ConfirmBtnLabel2_Challenge.text = LanguageData.UIString(LanguageKey.GameResult_Ok_Btn);

    }
    /// <summary>
    /// Raid captions, with the same language ordering; it also clears reStartCheck_Raid so a
    /// restart raised on an earlier screen is not carried over.
    /// </summary>
    public void InitRaid()
    {
        inRaidCheck = true;
        reStartCheck_Raid = false;
        if (LanguageData.Language == Language.Indonesia)
        {
            MainLabel_Raid.text = LanguageData.UIString(LanguageKey.PVP_Result_Label) + " " + LanguageData.UIString(LanguageKey.RaidPanel_Title_Label);
        }
        else
        {
            MainLabel_Raid.text = LanguageData.UIString(LanguageKey.RaidPanel_Title_Label) + " " + LanguageData.UIString(LanguageKey.PVP_Result_Label);
        }
        MainLabel_Raid.color = new Color(1f, 0.96f, 0.63f, 1f);
        ObtainGhemLabel_Raid.text = LanguageData.UIString(LanguageKey.GameResult_GainGhem_Label);
        ConfirmBtnLabel_Raid.text = LanguageData.UIString(LanguageKey.GameResult_Ok_Btn);
        ConfirmBtnLabel2_Raid.text = LanguageData.UIString(LanguageKey.GameResult_Ok_Btn);
        ReTryBtnLabel_Raid.text = LanguageData.UIString(LanguageKey.GameResult_Restart_Btn);
    }
    /// <summary>
    /// PVP captions, including the EXP and gem captions, with the same language ordering.
    /// </summary>
    public void InitPVP()
    {
        inPVPCheck = true;
        if (LanguageData.Language == Language.Indonesia)
        {
            MainLabel_PVP.text = LanguageData.UIString(LanguageKey.PVP_Result_Label) + " " + LanguageData.UIString(LanguageKey.PVP_Title_Label);
        }
        else
        {
            MainLabel_PVP.text = LanguageData.UIString(LanguageKey.PVP_Title_Label) + " " + LanguageData.UIString(LanguageKey.PVP_Result_Label);
        }
        MainLabel_PVP.color = new Color(1f, 0.96f, 0.63f, 1f);
        BestRecordLabel_PVP.text = LanguageData.UIString(LanguageKey.GameResultUI_BestRecord);
        PlayTimeLabel_PVP.text = LanguageData.UIString(LanguageKey.GameResultUI_PlayTime);
        ObtainEXPLabel_PVP.text = LanguageData.UIString(LanguageKey.GameResult_GainExp_Label);
        ObtainGhemLabel_PVP.text = LanguageData.UIString(LanguageKey.GameResult_GainGhem_Label);
        ConfirmBtnLabel_PVP.text = LanguageData.UIString(LanguageKey.GameResult_Ok_Btn);
    }
    /// <summary>
    /// Quest captions for every row and button, including the second set of OK and restart labels.
    /// </summary>
    public void InitQuest()
    {
        inQuestCheck = true;
        if (LanguageData.Language == Language.Indonesia)
        {
            MainLabel_Quest.text = LanguageData.UIString(LanguageKey.PVP_Result_Label) + " " + LanguageData.UIString(LanguageKey.Quest_Title_Label);
        }
        else
        {
            MainLabel_Quest.text = LanguageData.UIString(LanguageKey.Quest_Title_Label) + " " + LanguageData.UIString(LanguageKey.PVP_Result_Label);
        }
        MainLabel_Quest.color = new Color(1f, 0.96f, 0.63f, 1f);
        DefeatEnemyLabel_Quest.text = LanguageData.UIString(LanguageKey.GameResultUI_DefeatEnemy);
        ObtainStarLabel_Quest.text = LanguageData.UIString(LanguageKey.GameResultUI_ObtainStar);
        DefeatBossLabel_Quest.text = LanguageData.UIString(LanguageKey.GameResultUI_DefeatBoss);
        PlayTimeLabel_Quest.text = LanguageData.UIString(LanguageKey.GameResultUI_PlayTime);
        ObtainEXPLabel_Quest.text = LanguageData.UIString(LanguageKey.GameResultUI_ObtainEXP);
        ObtainGhemLabel_Quest.text = LanguageData.UIString(LanguageKey.GameResultUI_ObtainGhem);
        ReDrawBtnLabel_Quest.text = LanguageData.UIString(LanguageKey.GameResultUI_ReDraw);
        ConfirmLabel_Quest.text = LanguageData.UIString(LanguageKey.GameResult_Ok_Btn);
        ReTryBtnLabel_Quest.text = LanguageData.UIString(LanguageKey.GameResult_Restart_Btn);
        NextBtnLabel_Quest.text = LanguageData.UIString(LanguageKey.GameResult_Next_Btn);
        ShopBtnLabel_Quest.text = LanguageData.UIString(LanguageKey.Shop_Title_Label);
        BuildUpLabel_Quest.text = LanguageData.UIString(LanguageKey.Upgrade_Title_Label);
        GachaBtnLabel_Quest.text = LanguageData.UIString(LanguageKey.Gacha_Title_Label);
        ConfirmBtn2Label_Quest.text = LanguageData.UIString(LanguageKey.GameResult_Ok_Btn);
        ReTryBtnLabel2_Quest.text = LanguageData.UIString(LanguageKey.GameResult_Restart_Btn);
    }
    #endregion
}
