/*
 * Shows the outcome of a card upgrade. ShowPopUp stores the start and end experience, fills the
 * level, attack and lucky labels with their new values and gains, and then starts ShowEnumerator.
 * That coroutine plays the open animation forward and scales in a result text chosen from success.
 * It then sweeps expNow from startExp to endExp over two seconds, calling UpdateExp each frame to
 * move the slider and fire the level-up effect. prevLevel is shared between ShowPopUp and
 * UpdateExp so that a level change is noticed from one frame to the next. The confirm button
 * appears at the end unless a tutorial is running, and closing plays the same animation in
 * reverse.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 카드 업그레이드 결과창
/// </summary>
public class CardUpgradeResultPopup : MonoBehaviour
{
    // 컴포넌트
    public AudioClip resultAudioClip;
    public PlayingCardItem resultCardItem;                      // 결과 카드아이템
    public UILabel popupTitleNameLabel;                         // 팝업 타이틀
    public UILabel titleLevelLabel, descLevelLabel, upLevelLabel;    // 레벨 UI
    public UILabel titleAttackLabel, descAttackLabel, upAttackLabel; // 어택 UI
    public UILabel titleLuckyLabel, descLuckyLabel, upLuckyLabel;    // 럭키 UI
    public UILabel expNowNameLabel, expNowValueLabel;                // 현재 경험치 UI
    public UILabel expRemainNameLabel, expRemainValueLabel;          // 다음 레벨까지 남은 경험치 UI
    public UILabel confirmBtnLabel;                             // 확인 버튼 라벨
    public UILabel expPercentLabel;                             // Exp 퍼센테이지 라벨
    public UISlider expSlider;                                  // Exp 슬라이더
    public UILabel successLabel;                                // 업그레이드 성공 라벨
    public GameObject levelUpAnim;                              // 레벨업 애니메이션
    public GameObject confirmBtn;                               // 확인 버튼

    // 강화 카드 액션
    private int startExp;           // 베이스 카드 시작 EXP
    private int endExp;             // 베이스 카드 마지막 EXP
    private int expNow;             // 베이스 카드 현재 EXP
    private int prevLevel;          // 이전 레벨
    /// <summary>
    /// ShowEnumerator compares this with exact float equality against 2 and 1.5, and any other
    /// value shows the normal result text.
    /// </summary>
    private float success;          // 강화 결과 확률 0 =  일반, 1.5 = 강화, 2 = 대성공

    public void Start()
    {
        titleLevelLabel.text = LanguageData.UIString(LanguageKey.Status_Level);
        titleAttackLabel.text = LanguageData.UIString(LanguageKey.Status_Attack);
        titleLuckyLabel.text = LanguageData.UIString(LanguageKey.Status_Lucky);
        expNowNameLabel.text = LanguageData.UIString(LanguageKey.Upgrade_ExpNow_Label);
        expRemainNameLabel.text = LanguageData.UIString(LanguageKey.Upgrade_ExpRemain_Label);
        confirmBtnLabel.text = LanguageData.UIString(LanguageKey.Common_Confirm_Btn);
    }

    public void HidePopUp()
    {
        ActiveAnimation anim = ActiveAnimation.Play(GetComponent<Animation>(), AnimationOrTween.Direction.Reverse);
    }

    public void ShowPopUp(PlayingCardItem item, PlayingCardItem[] materials, 
        int startExp, int endExp, float success, int lucky)
    {
        // 초기화
        this.startExp = startExp;
        this.endExp = endExp;
        expNow = startExp;
        // Seeded from the starting experience so that UpdateExp's first comparison is made against
        // the level the card started at.
        prevLevel = GameData.levels.GetLevel(expNow);
        this.success = success;

        // 카드 정보 및 결과 항목 UI 초기화
        resultCardItem.Init(item.Key, item.CardData, endExp, false);
        resultCardItem.IsLongTouch(false);
        popupTitleNameLabel.text = LanguageData.CardName(item.CardData.nName_Idx);
        // The level at endExp is clamped to the card's nMaxLevel. For example, if endExp maps to
        // level 12 and the max is 10, the label shows 10 and the gain is 10 minus the level at
        // startExp.
        int newLevel = (GameData.levels.GetLevel(endExp) >= item.CardData.nMaxLevel) ?
            item.CardData.nMaxLevel : GameData.levels.GetLevel(endExp);
        descLevelLabel.text = newLevel.ToString();
        upLevelLabel.text = string.Format("+ {0}", newLevel - GameData.levels.GetLevel(startExp));
        descAttackLabel.text = resultCardItem.Damage.ToString();
        upAttackLabel.text = string.Format("+ {0}", resultCardItem.Damage - item.Damage);
        // The lucky total comes from the user's stored card, while the shown gain is the lucky
        // argument passed in.
        descLuckyLabel.text = UserData.Instance.GetCard(item.Key).lucky.ToString();
        upLuckyLabel.text = string.Format("+ {0}", lucky);
        expNowValueLabel.text = startExp.ToString();
        expRemainValueLabel.text = endExp.ToString();

        // Draws the starting state once before the coroutine runs, although ShowEnumerator later
        // resets the slider to 0 before the sweep.
        UpdateExp();

        StartCoroutine(ShowEnumerator());
    }

    IEnumerator ShowEnumerator()
    {
        confirmBtn.SetActive(false);
        successLabel.gameObject.SetActive(false);   // 강화 결과 라벨
        
        // 팝업 오픈 애니메이션
        ActiveAnimation anim = ActiveAnimation.Play(GetComponent<Animation>(), AnimationOrTween.Direction.Forward);
        // Waits frame by frame until the open animation finishes before the result is revealed.
        while (anim.isPlaying)
        {
            yield return null;
        }
        successLabel.gameObject.SetActive(true);    // 강화 결과 라벨

        // 강화 결과
        AudioManager.Instance.playSoundEffect(resultAudioClip, 1f);
        if (success == 2)
        {
            successLabel.text = LanguageData.UIString(LanguageKey.Upgrade_Success_2);
        }
        else if (success == 1.5)
        {
            successLabel.text = LanguageData.UIString(LanguageKey.Upgrade_Success_1);
        }
        else
        {
            successLabel.text = LanguageData.UIString(LanguageKey.Upgrade_Success_0);
        }
        // Scales the label from 5 down to 1 over 0.2 seconds, and the wait that follows matches
        // this so the experience sweep starts once the label has settled.
        TweenScale ts = TweenScale.Begin(successLabel.gameObject, 0.2f, Vector3.one);
        ts.from = new Vector3(5.0f, 5.0f, 5.0f);
        yield return new WaitForSeconds(0.2f);
        expSlider.value = 0;

        // 경험치 증가 로직
        float duration = 2;
        float time = 0;
        expNow = startExp;
        while (time < duration)
        {
            time += Time.deltaTime;
            // Linear interpolation. With startExp 100, endExp 300 and time 0.5, the value is 100 +
            // 200 * 0.5 / 2 = 150.
            expNow = (int)(startExp + ((endExp - startExp) * time / duration));
            UpdateExp();
            yield return null;
        }
        // Pins the final value to endExp, because the last loop step can use a time past the
        // two-second duration.
        expNow = endExp;
        UpdateExp();

        // 확인 버튼 생성
        if (TutorialUI.TutorialStep == 4)
        {
            // In tutorial step 4, registers a tutorial click on the confirm button whose action
            // switches to the main panel.
            TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ClickBtn, true, true,
                LanguageData.TutorialString(LanguageKey.Tutor_12_5), confirmBtn, new Vector3(0, 100, 0), () => { MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_MAIN); }, null, false));
        }
        // While any tutorial is active, the coroutine ends here and leaves the confirm button
        // hidden.
        if (TutorialUI.TutorialNow()) { yield break; }
        confirmBtn.SetActive(true);
    }

    // 강화 이펙트 갱신
    void UpdateExp()
    {
        // 경험치 업데이트
        int maxLevel = resultCardItem.CardData.nMaxLevel;
        // The level is looked up with the card's max level passed in. Reaching or passing that max
        // fills the slider and shows MAX.
        int level = GameData.levels.GetLevel(expNow, maxLevel);

        if (level >= maxLevel)
        {
            expSlider.value = 1;
            expPercentLabel.text = "MAX";
            // This branch runs on every UpdateExp call made at max level and starts a showLevelUp
            // coroutine each time. prevLevel is not updated here.
            StartCoroutine(showLevelUp());
        }
        else
        {
            // When the level changed since the last call, the slider restarts from 0 and the
            // level-up effect plays. The labels are left unchanged for this frame.
            if (prevLevel != level)
            {
                expSlider.value = 0;
                StartCoroutine(showLevelUp());
            }
            else
            {
                // The target is the experience for the next level, or for maxLevel when the next
                // level is the max. With a level start of 100, a next level of 200 and expNow 150,
                // the ratio is 0.5 and the label reads "50.00 %".
                int requireExp = (level + 1 >= maxLevel) ? GameData.levels.GetExp(maxLevel) : GameData.levels.GetExp(level + 1);
                float ratio = (float)(expNow - GameData.levels.GetExp(level)) / (requireExp - GameData.levels.GetExp(level));
                expSlider.value = ratio;
                expPercentLabel.text = string.Format("{0:0.00} %", ratio * 100);
                expNowValueLabel.text = expNow.ToString();
                expRemainValueLabel.text = requireExp.ToString();
            }
            prevLevel = level;
        }
    }

    // 레벨업 이펙트 프로세스
    IEnumerator showLevelUp()
    {
        // If the effect is already playing, this waits a single frame and then restarts it anyway.
        if (levelUpAnim.GetComponent<Animation>().isPlaying)
        {
            yield return null;
        }
        levelUpAnim.SetActive(true);
        levelUpAnim.GetComponent<Animation>().Play();
        // Hides the effect object only after its animation stops.
        while (levelUpAnim.GetComponent<Animation>().isPlaying)
        {
            yield return null;
        }
        levelUpAnim.SetActive(false);
    }

    // 확인 버튼
    public void OnClickConfirmBtn()
    {
        // Confirm only reverses the popup animation.
        HidePopUp();
    }
}
