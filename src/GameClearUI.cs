/*
 * Runs the stage-clear presentation as coroutines that the caller must start and can chain: a
 * victory effect, a graded result with three condition checks, and a challenge score tally. Each
 * step activates an object, plays its Animation and polls isPlaying every frame until it stops.
 * Fixed WaitForSeconds delays then hold, so a caller that yields on a coroutine resumes only after
 * the whole sequence. Start fills the static captions from localized strings, while scores, grades
 * and flags arrive as method arguments.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// 클리어 연출 연출 시퀸스 담당 컴포넌트
/// </summary>
public class GameClearUI : MonoBehaviour {

    private static readonly string Grade0SpriteName = "LAreward_tb";
    private static readonly string Grade1SpriteName = "LAreward_ta";
    private static readonly string Grade2SpriteName = "LAreward_ts";
    private static readonly string Grade3SpriteName = "LAreward_tss";

    /// <summary>
    /// Grades outside the range are clamped to the ends: -1 maps to Grade0SpriteName and 5 to
    /// Grade3SpriteName, while 1 and 2 map to their own sprites.
    /// </summary>
    private static string GetGradeSpriteName(int grade)
    {
        if (grade <= 0) return Grade0SpriteName;
        if (grade == 1) return Grade1SpriteName;
        if (grade == 2) return Grade2SpriteName;
        if (grade >= 3) return Grade3SpriteName;

        return Grade0SpriteName;
    }
    public GameObject VictoryEffect = null;
    public GameObject VictoryEffectIdle = null;
    public GameObject GradeObj = null;
    public UISprite GradeSprite = null;
    public GameObject DetailObj = null;
    public UILabel KillAllLabel = null;
    public UILabel NoChangeLabel = null;
    public UILabel BossTimeLabel = null;
    public GameObject KillAllCheck = null;
    public GameObject NoChangeCheck = null;
    public GameObject BossTimeCheck = null;
    public GameObject KillAllX = null;
    public GameObject NoChangeX = null;
    public GameObject BossTimeX = null;
    public GameObject ChallengeDetailObj = null;
    public UILabel KillScoreLabel = null;
    public UILabel LiveScoreLabel = null;
    public UILabel StarScoreLabel = null;
    public UILabel TotalScoreLabel = null;
    public UILabel KillScoreValueLabel = null;
    public UILabel LiveScoreValueLabel = null;
    public UILabel StarScoreValueLabel = null;
    public UILabel TotalScoreValueLabel = null;

    void Start()
    {
        KillAllLabel.text = LanguageData.UIString(LanguageKey.Ingame_ClearRank_KillAll);
        NoChangeLabel.text = LanguageData.UIString(LanguageKey.Ingame_ClearRank_NoChange);
        KillScoreLabel.text = LanguageData.UIString(LanguageKey.Ingame_ChallengeScore_KillScore);
        StarScoreLabel.text = LanguageData.UIString(LanguageKey.Ingame_ChallengeScore_StarScore);
        LiveScoreLabel.text = LanguageData.UIString(LanguageKey.Ingame_ChallengeScore_LiveScore);
        TotalScoreLabel.text = LanguageData.UIString(LanguageKey.Ingame_ChallengeScore_TotalScore);
    }

    public IEnumerator ShowClear()
    {
        VictoryEffect.SetActive(true);
        VictoryEffect.GetComponent<Animation>().Play();
        while (VictoryEffect.GetComponent<Animation>().isPlaying)
            yield return null;
        // Once the one-shot effect ends, the idle effect stays on to hold the victory visual.
        VictoryEffect.SetActive(false);
        VictoryEffectIdle.SetActive(true);

        // This pause makes a caller yielding on this coroutine wait before its next step.
        yield return new WaitForSeconds(1.5f);
    }


    public IEnumerator ShowClearWithGrade(int grade, bool killAll, bool NoChange, bool BossTime, int bossTimeMax)
    {
        // Each condition shows either its check or its X, never both, and one flag drives the
        // pair.
        KillAllCheck.SetActive(killAll);
        KillAllX.SetActive(!killAll);
        NoChangeCheck.SetActive(NoChange);
        NoChangeX.SetActive(!NoChange);
        BossTimeCheck.SetActive(BossTime);
        BossTimeX.SetActive(!BossTime);
        // String.Format inserts bossTimeMax into the format items of the localized boss-time
        // pattern.
        BossTimeLabel.text = String.Format(LanguageData.UIString(LanguageKey.Ingame_ClearRank_BossTime), bossTimeMax);

        DetailObj.SetActive(true);
        DetailObj.GetComponent<Animation>().Play();
        while (DetailObj.GetComponent<Animation>().isPlaying)
            yield return null;

        // The whole sequence lasts the detail animation, then 1 second, then the grade animation,
        // then 2 seconds.
        yield return new WaitForSeconds(1.0f);

        // The grade sprite is set before GradeObj is activated, so its animation starts with the
        // right image.
        GradeSprite.spriteName = GetGradeSpriteName(grade);
        GradeObj.SetActive(true);
        GradeObj.GetComponent<Animation>().Play();
        while (GradeObj.GetComponent<Animation>().isPlaying)
            yield return null;

        yield return new WaitForSeconds(2.0f);
    }

    public IEnumerator ShoeClearChallengeScore(int killScore, int liveScore, int starScore)
    {
        // This plays the same victory effect as ShowClear but goes straight into the score tally
        // without the 1.5 second pause.
        VictoryEffect.SetActive(true);
        VictoryEffect.GetComponent<Animation>().Play();
        while (VictoryEffect.GetComponent<Animation>().isPlaying)
            yield return null;
        VictoryEffect.SetActive(false);
        VictoryEffectIdle.SetActive(true);
        // All eight captions and values are hidden before ChallengeDetailObj appears, so the panel
        // opens empty and the rows are revealed one at a time.
        KillScoreLabel.gameObject.SetActive(false);
        LiveScoreLabel.gameObject.SetActive(false);
        StarScoreLabel.gameObject.SetActive(false);
        TotalScoreLabel.gameObject.SetActive(false);
        KillScoreValueLabel.gameObject.SetActive(false);
        LiveScoreValueLabel.gameObject.SetActive(false);
        StarScoreValueLabel.gameObject.SetActive(false);
        TotalScoreValueLabel.gameObject.SetActive(false);

        KillScoreValueLabel.text = killScore.ToString();
        LiveScoreValueLabel.text = liveScore.ToString();
        StarScoreValueLabel.text = starScore.ToString();
        // The total is the plain sum of the three scores: 100, 50 and 30 display 180.
        TotalScoreValueLabel.text = (killScore + liveScore + starScore).ToString();

        ChallengeDetailObj.gameObject.SetActive(true);

        // A row appears every 0.5 seconds in kill, live, star, total order, followed by a final
        // 0.5 second hold, about 2.5 seconds after the panel shows.
        yield return new WaitForSeconds(0.5f);
        KillScoreLabel.gameObject.SetActive(true);
        KillScoreValueLabel.gameObject.SetActive(true);

        yield return new WaitForSeconds(0.5f);
        LiveScoreLabel.gameObject.SetActive(true);
        LiveScoreValueLabel.gameObject.SetActive(true);

        yield return new WaitForSeconds(0.5f);
        StarScoreLabel.gameObject.SetActive(true);
        StarScoreValueLabel.gameObject.SetActive(true);

        yield return new WaitForSeconds(0.5f);
        TotalScoreLabel.gameObject.SetActive(true);
        TotalScoreValueLabel.gameObject.SetActive(true);

        yield return new WaitForSeconds(0.5f);
    }
}
