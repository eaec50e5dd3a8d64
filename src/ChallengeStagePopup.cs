/*
 * Fills and controls the popup that describes one challenge stage before it is played. UpdateInfo
 * writes the stage number, element, the player's best score, and the boss's name, HP and defence.
 * It also lays out up to rewardCards.Length reward cards in a centered row. The OK button is
 * enabled only for the player's current stage. Show and Hide play the popup animation, and OK
 * checks today's challenge info before moving to the challenge deck panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChallengeStagePopup : MonoBehaviour {
    public Animation anim;
    public UILabel TitleLabel;
    public UILabel StageLabel;
    public UISprite ElementalSprite;
    public UITexture BossTexture;

    public UILabel RewardTitleLabel;
    public PlayingCardItem[] rewardCards;

    public UILabel CancelBtnLabel;
    public UILabel OKBtnLabel;

    public UILabel BossNameLabel;
    public UILabel BossHPLabel;

    public GameObject OkBtnObj;

    private UIButton OkBtn;

    public UILabel ScoreLabel;

    void Start() {
        TitleLabel.text = LanguageData.UIString(LanguageKey.ChallengePopup_Title_Label);
        RewardTitleLabel.text = LanguageData.UIString(LanguageKey.ChallengePopup_RewardTitle_Label);
        CancelBtnLabel.text = LanguageData.UIString(LanguageKey.ChallengePopup_Cancel_Btn);
        OKBtnLabel.text = LanguageData.UIString(LanguageKey.ChallengePopup_Ok_Btn);

        // Cached here because UpdateInfo reads its default and disabled colors, so UpdateInfo must
        // not run before Start.
        OkBtn = OkBtnObj.GetComponent<UIButton>();
    }

    public void UpdateInfo(int stageNum, MissionData mission, MissionInfozData missionInfozData) {
        StageLabel.text = string.Format(LanguageData.UIString(LanguageKey.ChallengePopup_Stage_Format), stageNum);
        ElementalSprite.spriteName = ElementalHelper.ElementalBallSpriteName(mission.Elemental);

        // Only the stage the player is currently on can be started; other stages keep the collider
        // off and the label in the disabled color.
        if (stageNum == UserData.Instance.ChallengeStage) {
            OkBtnObj.GetComponent<Collider>().enabled = true;
            OKBtnLabel.color = OkBtn.defaultColor;
        } else {
            OkBtnObj.GetComponent<Collider>().enabled = false;
            OKBtnLabel.color = OkBtn.disabledColor;
        }

        // Scores are stored per stage from index 0, so stage 3 reads index 2 and needs at least 3
        // entries; a missing entry or a score of 0 leaves the label empty.
        if (UserData.Instance.ChallengeScores.Count >= stageNum && UserData.Instance.ChallengeScores[stageNum - 1] > 0) {
            var score = UserData.Instance.ChallengeScores[stageNum - 1];
            ScoreLabel.text = string.Format(LanguageData.UIString(LanguageKey.ChallengePopup_Score_Format), score);
        } else {
            ScoreLabel.text = string.Empty;
        }

        // boss 정보
        var bossIdx = mission.BossIdx;
        var formNum = mission.BossFormationNum;
        if (bossIdx >= 0) {
            var bossTex = ResourceManager.Instance.BossPlaneTexture(bossIdx);
            BossTexture.mainTexture = bossTex;

            // Enemy ids use two-digit boss numbers, so index 7 becomes "Boss07".
            var bossIdStr = string.Format("Boss{0:00}", bossIdx);
            var enemy = GameData.enemies.GetEnemy(bossIdStr);

            var missionNum = missionInfozData.nMissionNum;
            var miv = GameData.MissionValues.GetMissionValueChallenge(stageNum, missionNum, formNum);

            if (miv == null)
                miv = GameData.MissionValues.GetMissionValueChallenge(stageNum, missionNum, formNum);

            // Stage-specific HP multiplier; without a matching mission value the base HP is used
            // unchanged.
            var factor = miv != null ? miv.fHpFactor : 1.0f;

            var bossName = LanguageData.EnemyName(bossIdStr);
            // Truncated to an integer: base HP 1000 with factor 1.2555 shows 1255.
            var bossHp = (int)(enemy.nHp * factor);
            var bossDf = enemy.nDefence;

            BossNameLabel.text = bossName;
            BossNameLabel.gameObject.SetActive(true);

            BossHPLabel.text = string.Format("{0} : {1}, {2} : {3}",
                LanguageData.UIString(LanguageKey.Status_Hp),
                bossHp,
                LanguageData.UIString(LanguageKey.Status_Defence),
                bossDf);
            BossHPLabel.gameObject.SetActive(true);
        } else {
            BossTexture.mainTexture = null;
            BossNameLabel.gameObject.SetActive(false);
            BossHPLabel.gameObject.SetActive(false);
        }



        // 스테이지 보상 정보
        var rd = GameData.rewards.GetReward(missionInfozData.nRewardInfoIdx);
        // Each of the six reward slots is kept only if its probability is positive; only type and
        // index matter for the cards shown below.
        List<RewardData> rewardList = new List<RewardData>();
        if (rd.nProbability0 > 0) rewardList.Add(new RewardData(rd.nIdxType0, rd.nIdx0, rd.nAmount0, -1));
        if (rd.nProbability1 > 0) rewardList.Add(new RewardData(rd.nIdxType1, rd.nIdx1, rd.nAmount1, -1));
        if (rd.nProbability2 > 0) rewardList.Add(new RewardData(rd.nIdxType2, rd.nIdx2, rd.nAmount2, -1));
        if (rd.nProbability3 > 0) rewardList.Add(new RewardData(rd.nIdxType3, rd.nIdx3, rd.nAmount3, -1));
        if (rd.nProbability4 > 0) rewardList.Add(new RewardData(rd.nIdxType4, rd.nIdx4, rd.nAmount4, -1));
        if (rd.nProbability5 > 0) rewardList.Add(new RewardData(rd.nIdxType5, rd.nIdx5, rd.nAmount5, -1));


        // Collects distinct card indices in order of first appearance. Type 1 rewards name a card
        // directly. Type 3 rewards name a box whose first entry supplies the card. Other types add
        // nothing.
        List<int> cardIdxList = new List<int>();
        for (int i = 0; i < rewardList.Count; i++) {
            if (rewardList[i].type == 1) {
                var idx = rewardList[i].idx;
                if (!cardIdxList.Contains(idx)) {
                    cardIdxList.Add(idx);
                }
            } else if (rewardList[i].type == 3) {
                var boxList = GameData.rewardBoxes.Box(rewardList[i].idx);
                if (boxList != null && boxList.Count > 0) {
                    var idx = boxList[0].nPlayingCardIdx;
                    if (!cardIdxList.Contains(idx)) {
                        cardIdxList.Add(idx);
                    }
                }
            }
        }


        // Cards are spaced 120 apart and centered on 0, so three cards sit at -120, 0 and 120 and
        // a single card sits at 0; slots beyond the count are hidden.
        var cnt = Mathf.Min(cardIdxList.Count, rewardCards.Length);
        var x = 120.0f;
        for (int i = 0; i < cnt; ++i) {
            var cardInfo = GameData.playingCards.GetPlayingCard(cardIdxList[i]);
            rewardCards[i].Init(-1, cardInfo, 0, false);
            rewardCards[i].gameObject.SetActive(true);
            rewardCards[i].transform.localPosition = new Vector3((cnt - 1) * -x / 2 + i * x, 0.0f, 0.0f);
        }
        for (int i = cnt; i < rewardCards.Length; i++) {
            rewardCards[i].gameObject.SetActive(false);
        }



    }




    public bool IsShow { get; private set; }

    /// <summary>
    /// IsShow changes as soon as the animation starts, not when it ends.
    /// </summary>
    public void Show() {
        ActiveAnimation.Play(anim, AnimationOrTween.Direction.Forward);
        IsShow = true;
    }

    public void Hide() {
        ActiveAnimation.Play(anim, AnimationOrTween.Direction.Reverse);
        IsShow = false;
    }

    /// <summary>
    /// Hides the popup first. It then shows an error if there is no challenge for today, or if the
    /// player already has challenge cards saved under a different challenge key; otherwise it opens
    /// the challenge deck panel.
    /// </summary>
    public void OnClickedOKBtn() {
        Hide();

        var challengeInfo = ChallengeInfoData.Instance.TodayInfo();
        if (challengeInfo == null) {
            CommonPopup.Instance.SetPopup(
                LanguageData.UIString(LanguageKey.Challenge_Title_Label), 
                LanguageData.UIString(LanguageKey.Challenge_NoChallengeInfo_PopupDesc),
                null, null, false);
        } else if (
            UserData.Instance.ChallengeUserCards.Count > 0 &&
            challengeInfo.szKey != UserData.Instance.ChallengeInfoKey) {
            CommonPopup.Instance.SetPopup(
                LanguageData.UIString(LanguageKey.Challenge_Title_Label),
                LanguageData.UIString(LanguageKey.Challenge_ChallengeInfoError_PopupDesc),
                null, null, false);
        } else {
            MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_CHALLENGE_DECK);
        }
    }

    public void OnClickedCancelBtn() {
        Hide();
    }
}
