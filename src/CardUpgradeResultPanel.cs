/*
 * Plays the result of a card upgrade: the material cards' effect, a success animation, then the
 * exp bar counting from start exp to end exp over two seconds, with a level-up effect at each
 * level change. The results arrive through the static SetInfo, which must run before ShowPanel
 * reads them. ShowPanel fills the labels through InitInfo and starts the Anim coroutine. Tab
 * buttons and back navigation stay disabled while it plays, and the OK button appears at the end
 * unless a tutorial is active. Hiding the panel clears the materials on the upgrade panel's
 * current instance.
 */
using System.Collections;
using UnityEngine;

public class CardUpgradeResultPanel : BasePanel
{
    public static CardUpgradeResultPanel Instance { get; private set; }

    public GameObject step1;
    public GameObject step2;
    public GameObject materialCardsEffect;
    public BigPlayingCardItem upgradeCard;
    public GameObject[] materialsEffect;
    public PlayingCardItem[] cardItems;
    public AudioClipName sound1;
    public AudioClip resultSound;

    public UILabel ModelNameLabel;
    public PlayingCardItem UpgradeCardItem;
    public UILabel[] LevelLabel;
    public UILabel[] AttackLabel;
    public UILabel[] LuckyLabel;
    public UILabel[] ExpNowLabel;
    public UILabel[] ExpRemainLabel;
    public UISlider ExpSlider;
    public UILabel ExpPercentLabel;

    public GameObject LevelUpAnim;
    public GameObject BigSuccessAnim;

    public GameObject OKButton;
    public UILabel OKButtonLabel;
    /// <summary>
    /// startExp and endExp bound the count, and expNow is the value shown on the current frame.
    /// </summary>
    int startExp;
    int endExp;
    int expNow;
    /// <summary>
    /// Holds the level at the last UpdateExp call; a change from it triggers the level-up effect.
    /// </summary>
    int prevLevel;
    PlayingCardInfozData cardData;

    private class UpgradeInfo
    {
        public PlayingCardItem item;
        public PlayingCardItem[] materials;
        public int startExp, endExp;
        public float success;
        public int lucky;

        public UpgradeInfo(PlayingCardItem item, PlayingCardItem[] materials, int startExp, int endExp, float success, int lucky)
        {
            this.item = item;
            this.materials = materials;
            this.startExp = startExp;
            this.endExp = endExp;
            this.success = success;
            this.lucky = lucky;
        }
    }

    /// <summary>
    /// Static so it can be set before this panel is shown. It is null until SetInfo is first
    /// called.
    /// </summary>
    static UpgradeInfo upgradeInfo = null;

    protected override void Awake()
    {
        base.Awake();
        Instance = this;
    }

    protected override void Start()
    {
        LevelLabel[0].text = LanguageData.UIString(LanguageKey.Status_Level);
        AttackLabel[0].text = LanguageData.UIString(LanguageKey.Status_Attack);
        LuckyLabel[0].text = LanguageData.UIString(LanguageKey.Status_Lucky);
        ExpNowLabel[0].text = LanguageData.UIString(LanguageKey.Upgrade_ExpNow_Label);
        ExpRemainLabel[0].text = LanguageData.UIString(LanguageKey.Upgrade_ExpRemain_Label);
        OKButtonLabel.text = LanguageData.UIString(LanguageKey.Common_Confirm_Btn);
    }

    protected override void Update()
    {
    }

    public override void ShowPanel()
    {
        base.ShowPanel();

        InitInfo(upgradeInfo.item, upgradeInfo.materials, upgradeInfo.startExp, upgradeInfo.endExp, upgradeInfo.success, upgradeInfo.lucky);

        MainMenuPanelManager.Instance.EnableTabBtns(false);

        // InitInfo has just activated step1, so the animation starts on every show.
        if (step1.gameObject.activeSelf)
        {
            OKButton.SetActive(false);
            MainMenuPanelManager.Instance.EnableChangePrevPanel = false;
            StartCoroutine(Anim());
        }
    }

    public override void HidePanel()
    {
        base.HidePanel();

        // Needs an upgrade panel instance to exist when this panel is hidden.
        CardUpgradePanel.Instance.ResetMaterials();

        MainMenuPanelManager.Instance.EnableTabBtns(true);
    }

    void Init()
    {
    }

    IEnumerator Anim()
    {
        AudioManager.Instance.playSoundEffect(sound1.clipName);

        materialCardsEffect.SetActive(true);
        materialCardsEffect.GetComponent<Animation>().Play();

        while (materialCardsEffect.GetComponent<Animation>().isPlaying)
        {
            yield return null;
        }

        step1.SetActive(false);
        step2.SetActive(true);

        MainMenuPanelManager.Instance.CommonTitle.SetTitle(LanguageData.UIString(LanguageKey.Upgrade_Title_Label), string.Empty, false);
        MainMenuPanelManager.Instance.CommonTitle.Show(true);
        yield return new WaitForSeconds(0.3f);
        BigSuccessAnim.SetActive(true);
        BigSuccessAnim.GetComponent<Animation>().Play();

        while (BigSuccessAnim.GetComponent<Animation>().isPlaying)
        {
            yield return null;
        }

        ExpSlider.value = 0;

        // Interpolates linearly over 2 seconds. With a start of 100 and an end of 300, a time of
        // 1.0 gives 200.
        float duration = 2.0f;
        float time = 0;

        expNow = startExp;

        while (time < duration)
        {
            time += Time.deltaTime;
            expNow = (int)(startExp + ((endExp - startExp) * time / duration));
            UpdateExp();
            yield return null;
        }

        // The last frame can overshoot duration, so expNow is set to exactly endExp after the
        // loop.
        expNow = endExp;
        UpdateExp();
        
        AudioManager.Instance.playSoundEffect(resultSound, 1f);

        // Tutorial step 4 points at the OK button, and its action switches to the main panel.
        if (TutorialUI.TutorialStep == 4)
        {
            TutorialUI.Instance.AddTutorial(new TutorialData(
                TutorialType.ClickBtn,
                true, true,
                LanguageData.TutorialString(LanguageKey.Tutor_12_5),
                OKButton,
                new Vector3(0, -200, 0),
                () => { MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_MAIN); }));
        }
        UpgradeCardItem.IsLongTouch(true);
        MainMenuPanelManager.Instance.EnableChangePrevPanel = true;

        // While a tutorial is active the OK button stays hidden, and the tutorial hint handles
        // leaving the panel.
        if (TutorialUI.TutorialNow())
            yield break;

        OKButton.SetActive(true);
    }

    /// <summary>
    /// Stores the values that the next ShowPanel displays.
    /// </summary>
    public static void SetInfo(PlayingCardItem item, PlayingCardItem[] materials, int startExp, int endExp, float success, int lucky)
    {
        upgradeInfo = new UpgradeInfo(item, materials, startExp, endExp, success, lucky);
    }

    /// <summary>
    /// Resets to step1 and shows as many material items and effects as the smaller of the materials
    /// and cardItems lengths. UpgradeCardItem shows the card at end exp.
    /// </summary>
    void InitInfo(PlayingCardItem item, PlayingCardItem[] materials, int startExp, int endExp, float success, int lucky)
    {
        step1.SetActive(true);
        step2.SetActive(false);
        cardData = item.CardData;
        upgradeCard.Init(item.Key, item.CardData, startExp);
        upgradeCard.showStar();
        upgradeCard.IsLongTouch(false);

        this.startExp = startExp;
        this.endExp = endExp;
        expNow = startExp;
        prevLevel = GameData.levels.GetLevel(expNow);
        for (int i = 0; i < materialsEffect.Length; ++i)
        {
            materialsEffect[i].SetActive(false);
        }
        for (int i = 0; i < cardItems.Length; ++i)
        {
            cardItems[i].gameObject.SetActive(false);
        }
        for (int i = 0, len = Mathf.Min(materials.Length, cardItems.Length); i < len; ++i)
        {
            cardItems[i].Init(materials[i].Key, materials[i].CardData, materials[i].Exp);
            cardItems[i].gameObject.SetActive(true);
            cardItems[i].IsLongTouch(false);

            // materialsEffect uses the same index, so it needs at least as many entries as the
            // items shown.
            materialsEffect[i].gameObject.SetActive(true);
        }

        UpgradeCardItem.Init(item.Key, item.CardData, endExp);
        UpgradeCardItem.IsLongTouch(false);

        ModelNameLabel.text = LanguageData.CardName(item.CardData.nName_Idx);

        // The end level is capped at max level, but the "+" difference uses uncapped levels.
        int endLevel = (GameData.levels.GetLevel(endExp) >= item.CardData.nMaxLevel) ? item.CardData.nMaxLevel : GameData.levels.GetLevel(endExp);
        LevelLabel[1].text = endLevel.ToString();
        LevelLabel[2].text = string.Format("+ {0}", GameData.levels.GetLevel(endExp) - GameData.levels.GetLevel(startExp));

        AttackLabel[1].text = UpgradeCardItem.Damage.ToString();
        // The attack gain is the damage at end exp minus the passed item's damage.
        AttackLabel[2].text = string.Format("+ {0}", UpgradeCardItem.Damage - item.Damage);

        // The total lucky is read from UserData, and the gain is the lucky value passed in.
        LuckyLabel[1].text = UserData.Instance.GetCard(item.Key).lucky.ToString();
        LuckyLabel[2].text = string.Format("+ {0}", lucky);

        ExpNowLabel[1].text = startExp.ToString();
        ExpRemainLabel[1].text = endExp.ToString();

        UpdateExp();
    }

    /// <summary>
    /// Shows progress within the current level as (expNow - threshold(level)) / (next -
    /// threshold(level)). At max level it shows a full bar and "MAX". Any level change since the
    /// last call starts the level-up effect.
    /// </summary>
    void UpdateExp()
    {
        int maxLevel = cardData.nMaxLevel;
        int level = GameData.levels.GetLevel(expNow, maxLevel);

        if (level >= maxLevel)
        {
            ExpSlider.value = 1;
            ExpPercentLabel.text = "MAX";
            if (prevLevel != level)
                StartCoroutine(showLevelUp());
        }
        else
        {
            if (prevLevel != level)
            {
                ExpSlider.value = 0;
                StartCoroutine(showLevelUp());
            }
            // The next threshold is capped at the max-level threshold, and ExpRemainLabel then
            // shows that threshold.
            int next = (level + 1) >= maxLevel ? GameData.levels.GetExp(maxLevel) : GameData.levels.GetExp(level + 1);
            float percent = (float)(expNow - GameData.levels.GetExp(level)) / (next - GameData.levels.GetExp(level));
            ExpSlider.value = percent;
            ExpPercentLabel.text = string.Format("{0:0.00} %", percent * 100);
            ExpNowLabel[1].text = expNow.ToString();
            ExpRemainLabel[1].text = next.ToString();
        }


        prevLevel = level;
    }

    /// <summary>
    /// Activates the level-up effect, waits until its animation stops, then hides it again.
    /// </summary>
    IEnumerator showLevelUp()
    {
        if (LevelUpAnim.GetComponent<Animation>().isPlaying)
        {
            yield return null;
        }
        LevelUpAnim.SetActive(true);
        LevelUpAnim.GetComponent<Animation>().Play();

        while (LevelUpAnim.GetComponent<Animation>().isPlaying)
        {
            yield return null;
        }

        LevelUpAnim.SetActive(false);
    }


    #region 버튼 핸들러

    /// <summary>
    /// Returns to the previous panel.
    /// </summary>
    public void OnClickButton()
    {
        MainMenuPanelManager.Instance.ChangePrevPanel();
    }

    #endregion
}
