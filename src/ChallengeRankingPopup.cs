/*
 * Shows a challenge leaderboard popup that switches between the current and the previous season.
 * Opening plays the animation forward and, once it ends, selects the current season. That clears
 * the list, draws the remaining-time bar and requests rankings from the server; the response
 * callback fills rankList, the scrolling panel and the player's own row. The waitRank flag is set
 * before each request and cleared in its callback, and while it is set, season switches and
 * closing are blocked. InitInfo must be called before the popup is shown, since both season views
 * read the stored challenge info.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ChallengeRankingPopup : MonoBehaviour {
    public UILabel PopupTitleLabel;
    public UILabel CloseBtnLabel;
    public UILabel LastSeasonBtnLabel;
    public UILabel ThisSeasonBtnLabel;
    public UILabel RemainTimeLabel;
    public UISprite LastSeasonBtn;
    public UISprite ThisSeasonBtn;
    public UISlider RemainTimeSlider;

    public GameObject AnimObj;
    public ChallengeRankingItem MyItem;
    public CustomDraggablePanel dragPanel;

    public bool IsShow { get; private set; }

    /// <summary>
    /// Starts at 0, which equals THIS_SEASON, so pressing the current-season button before any
    /// selection is ignored.
    /// </summary>
    private int selectedSeason;
    private static readonly int LAST_SEASON = 1;
    private static readonly int THIS_SEASON = 0;

    private static readonly string normalBtnName = "mshangar_bt5";
    private static readonly string selectedBtnName = "mshangar_bt4";

    private _ChallengeInfo info;

    /// <summary>
    /// Lower bound for the time bar so a season that has just begun still shows a sliver; a ratio
    /// of 0.01 is drawn as 0.04.
    /// </summary>
    private static readonly float RemainTimeSliderMin = 0.04f;

    private bool waitRank = false;

    private List<ChallengeRankData> rankList = new List<ChallengeRankData>();

    void Start() {
        PopupTitleLabel.text = LanguageData.UIString(LanguageKey.ChallengeRankingPopup_Title_Label);
        CloseBtnLabel.text = LanguageData.UIString(LanguageKey.Common_Close_Btn);
        LastSeasonBtnLabel.text = LanguageData.UIString(LanguageKey.ChallengeRankingPopup_LastSeason_Btn);
        ThisSeasonBtnLabel.text = LanguageData.UIString(LanguageKey.ChallengeRankingPopup_ThisSeason_Btn);

        IsShow = false;
    }

    public void InitInfo(_ChallengeInfo info) {
        this.info = info;
    }

    /// <summary>
    /// IsShow flips as soon as the coroutine starts rather than when the animation ends, so a
    /// second call during the opening animation does nothing.
    /// </summary>
    public void ShowPopup() {
        if (IsShow)
            return;

        StartCoroutine(ShowEnumerator());
        IsShow = true;

		// 팝업이 호출 될 때, 팝업 참조를 저장하고 팝업이 닫히면 삭제하는 코드
		MainMenuPanelManager.Instance.challengeRankingPopup = this;
    }

    public void HidePopup() {
        if (!IsShow)
            return;

        StartCoroutine(HideEnumerator());
        IsShow = false;

		// 팝업이 호출 될 때, 팝업 참조를 저장하고 팝업이 닫히면 삭제하는 코드
		MainMenuPanelManager.Instance.challengeRankingPopup = null;
    }

    /// <summary>
    /// Swaps the two button sprites so the current-season button shows the selected look, then
    /// loads that season's ranking.
    /// </summary>
    private void SelectThisSeason() {
        selectedSeason = THIS_SEASON;
        LastSeasonBtn.spriteName = normalBtnName;
        ThisSeasonBtn.spriteName = selectedBtnName;

        StartCoroutine(ShowThisSeason());
    }

    private void SelectLastSeason() {
        selectedSeason = LAST_SEASON;
        LastSeasonBtn.spriteName = selectedBtnName;
        ThisSeasonBtn.spriteName = normalBtnName;

        StartCoroutine(ShowLastSeason());
    }

    IEnumerator ShowEnumerator() {
        AnimObj.SetActive(true);
        var anim = ActiveAnimation.Play(AnimObj.GetComponent<Animation>(), AnimationOrTween.Direction.Forward);
        while (anim.isPlaying)
            yield return null;

        SelectThisSeason();

        yield return null;
    }

    IEnumerator HideEnumerator() {
        // Empties the list and hides the player's row so neither is visible while the popup
        // animates closed.
        dragPanel.Init(0, delegate(UIListItem item, int idx) { });
        MyItem.gameObject.SetActive(false);

        var anim = ActiveAnimation.Play(AnimObj.GetComponent<Animation>(), AnimationOrTween.Direction.Reverse);
        while (anim.isPlaying)
            yield return null;
        // Not deactivated if the popup was shown again while closing.
        if (!IsShow)
            AnimObj.SetActive(false);
    }

    IEnumerator ShowThisSeason() {
        dragPanel.Init(0, delegate(UIListItem item, int idx) { });
        MyItem.gameObject.SetActive(false);

        // The season runs from midnight of the start day to midnight after the end day, hence the
        // added day; a start day 1 and end day 7 give a span of exactly 7 days.
        var StartTime = 
            new System.DateTime(
                info.nStartYear, info.nStartMonth, info.nStartDay,
                0, 0, 0);
        var EndTime =
            new System.DateTime(
                info.nEndYear, info.nEndMonth, info.nEndDay,
                0, 0, 0) + new System.TimeSpan(1, 0, 0, 0);

        // Local clock shifted by the server offset, so the countdown and progress follow server
        // time.
        var NowTime = System.DateTime.Now + NetworkManager.ServerTimeOffset;

        var RemainTime = EndTime - NowTime;
        RemainTimeLabel.text = string.Format(LanguageData.UIString(LanguageKey.ChallengeRankingPopup_RemainTime_Format), remainTimeStr(RemainTime));

        // Fraction of the season already elapsed: 3.5 days into a 7-day season gives 0.5. Before
        // the start it is negative and after the end above 1, so the clamp keeps it between 0.04
        // and 1.
        var ratio = (float)((NowTime - StartTime).TotalSeconds / (EndTime - StartTime).TotalSeconds);
        RemainTimeSlider.value = Mathf.Clamp(ratio, RemainTimeSliderMin, 1.0f);

        var end = false;
        // Cleared only in the response callback; until then the season and close buttons do
        // nothing.
        waitRank = true;
        LoadingSpinner.Instance.Show();
        NetworkManager.Rank(info.szLeaderBoardKey,
            delegate(Protocol p) {
                LoadingSpinner.Instance.Hide();
                end = true;
                var pp = p as MSGSM_Rank;
                // On a failed or non-ranking response the list stays empty and the player's row
                // stays hidden, but the spinner and waitRank are still reset.
                if (pp != null && pp.MSGHeader.bResult) {
                    InitRankList(pp);
                }
                waitRank = false;
            });
        // 결과값을 기다린다.
        if (!end) {
            yield return null;
        }
    }
	
	
    IEnumerator ShowLastSeason() {
        dragPanel.Init(0, delegate(UIListItem item, int idx) { });
        MyItem.gameObject.SetActive(false);

        // The previous season is over, so the bar is drawn full with a fixed label instead of a
        // countdown.
        RemainTimeLabel.text = LanguageData.UIString(LanguageKey.ChallengeRankingPopup_Timeover_Label);
        RemainTimeSlider.value = 1.0f;

        var end = false;
        waitRank = true;
        LoadingSpinner.Instance.Show();
        NetworkManager.Rank(info.szPrevLeaderBoardKey,
            delegate(Protocol p) {
                end = true;
                LoadingSpinner.Instance.Hide();
                var pp = p as MSGSM_Rank;
                if (pp != null && pp.MSGHeader.bResult) {
                    InitRankList(pp);
                }
                waitRank = false;
            });
        // 결과값을 기다린다.
        if (!end) {
            yield return null;
        }
    }


    /// <summary>
    /// Rebuilds rankList from the response before initializing the panel, because the panel's item
    /// callback reads rankList by index.
    /// </summary>
    void InitRankList(MSGSM_Rank pp) {
        rankList.Clear();

        var cnt = pp.m_Data.m_Rank.Count;
        for (int i = 0; i < cnt; ++i) {
            // Entries are looked up by "nRankIdx" plus a counter running from 0 to the entry count
            // minus one; the counter plus 1 is the displayed rank.
            var key = "nRankIdx" + i;
            var item = pp.m_Data.m_Rank[key];
            var rank = i + 1;
            var cardIdx = item.nLeaderCardIdx;
            var nickName = item.szNickName;
            var score = item.nScore;
            rankList.Add(new ChallengeRankData(rank, nickName, score, cardIdx));
        }

        // Each visible row is filled from rankList at its index, then the panel's scroll position
        // is reset.
        dragPanel.Init(rankList.Count, delegate(UIListItem item, int index) {
            var itemScript = item.Target.GetComponent<ChallengeRankingItem>();
            itemScript.InitInfo(rankList[index]);
        });
        dragPanel.ResetPosition();

        // The player's own row uses the local nickname and leader card, with rank and score taken
        // from the response.
        MyItem.InitInfo(new ChallengeRankData(
            pp.m_Data.nMyRank + 1, // 서버에서 가저오는 등수는 0 base
            UserData.Instance.Nickname,
            pp.m_Data.nMyScore,
            UserData.Instance.LeaderCard.cardInfoIdx));
        MyItem.gameObject.SetActive(true);
    }



    /// <summary>
    /// Ignored while a request is pending or when that season is already shown; the current-season
    /// handler below follows the same rule.
    /// </summary>
    public void OnClickedLastSeasonBtn() {
        if (waitRank)
            return;

        if (selectedSeason == LAST_SEASON)
            return;

        SelectLastSeason();
    }

    public void OnClickedThisSeasonBtn() {
        if (waitRank)
            return;

        if (selectedSeason == THIS_SEASON)
            return;

        SelectThisSeason();
    }

    /// <summary>
    /// Closing is also blocked while a ranking request is pending.
    /// </summary>
    public void OnClickedCloseBtn() {
        if (waitRank)
            return;

        HidePopup();
    }

    /// <summary>
    /// Days appear only above one full day, hours when days appear or at least one hour remains,
    /// and minutes always. For 2 days 5 hours 30 minutes this gives day 2, hour 5, minute 30; for
    /// 45 minutes only the minute part.
    /// </summary>
    static string remainTimeStr(System.TimeSpan remainTime) {
        var sb = new System.Text.StringBuilder();
        if (remainTime.TotalDays > 1) {
            var remainDays = (int)remainTime.TotalDays;
            sb.Append(string.Format(LanguageData.UIString(LanguageKey.Common_Time_Day), remainDays));
            sb.Append(" ");
        }

        if (remainTime.TotalDays > 1 || remainTime.Hours >= 1) {
            var remainHours = remainTime.Hours;
            sb.Append(string.Format(LanguageData.UIString(LanguageKey.Common_Time_Hour), remainHours));
            sb.Append(" ");
        }

        var remainMinutes = remainTime.Minutes;
        sb.Append(string.Format(LanguageData.UIString(LanguageKey.Common_Time_Minute), remainMinutes));

        return sb.ToString();
    }
}
