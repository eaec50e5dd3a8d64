/*
 * Runs the card upgrade screen. It shows a base card, chosen by key, and a fixed array of material
 * slots, and previews level, attack, lucky, exp and money cost from the filled slots. The base key
 * and the material list are static, so they outlive the panel; Start can rebuild the slots from
 * the last recorded selection, and UpdateInfo rewrites that list each time it runs. Material
 * picking happens on a separate panel opened through the panel manager. Starting an upgrade checks
 * level, material count and money, then sends the material keys to the server. On success it plays
 * two animations, hands the results to the result popup and clears the slots.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CardUpgradePanel : BasePanel
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so it is null whenever no panel exists.
    /// </summary>
    public static CardUpgradePanel Instance { get; private set; }

    static readonly string defaultBtnSpriteName = "mshangar_bt5";
    static readonly string helperBtnSpriteName = "mshangar_bt4";

    static readonly string animCardUpgradeStep01Name = "CardUpgrade_Step_01";
    static readonly string animCardUpgradeStep02Name = "CardUpgrade_Step_02";

    public CardUpgradeResultPopup upgradePopup;

    public PlayingCardItem cardItem;

    public UILabel BaseTitle;
    public UILabel LabelLevel;
    public UILabel LabelAttack;
    public UILabel LabelLucky;
    public UILabel LabelMaxLevel;
    public UILabel LabelExpNow;
    public UILabel LabelExpNeed;
    public UILabel LabelExpGet;
    public UILabel LabelLevelNow;
    public UILabel LabelLevelNew;
    public UILabel LabelAttackNow;
    public UILabel LabelAttackNew;
    public UILabel LabelLuckyNow;
    public UILabel LabelLuckyNew;
    public UILabel LabelExpNowValue;
    public UILabel LabelExpNeedValue;
    public UILabel LabelExpGetValue;
    public UILabel LabelExpPercent;

    public UILabel MaterialTitle;
    public UILabel LabelMoneyNeed;
    public UILabel LabelMoneyNeedValue;

    public UISprite SliderExpNow;
    public UISprite SliderExpNew;

    public UISprite BuffIcon;
    public UILabel BuffLabel;

    public UILabel SelectMaterialBtnLabel;
    public UILabel ResetMaterialBtnLabel;
    public UILabel StartUpgradeBtnLabel;
    public UIButton selectMaterialBtn;
    public UIButton startUpgradeBtn;
    public GameObject UpgradeStartBtnObj;

    public PlayingCardItem[] MaterialCards;

    public UISprite[] CardUpgradeBGz;


    /// <summary>
    /// Width range for both exp bars. A fraction f maps to (390-8)*f+8, so 0.5 gives a width of
    /// 199.
    /// </summary>
    static readonly int expSliderMin = 8;
    static readonly int expSliderMax = 390;

    /// <summary>
    /// Holds the slot components that were filled at the last UpdateInfo. Because it is static, it
    /// survives the panel being destroyed and rebuilt, and ResetMaterialCards can empty it from
    /// outside.
    /// </summary>
    static List<PlayingCardItem> currentMaterialCards = new List<PlayingCardItem>();

    public static int BaseKey { get { return baseKey; } }
    /// <summary>
    /// Stays -1 until SetKey is called. UpdateInfo returns early while no user card matches the
    /// key.
    /// </summary>
    static int baseKey = -1;

    protected override void Awake()
    {
        base.Awake();
        Instance = this;
    }

    private void OnDestroy()
    {
        Instance = null;
    }

    public static void ResetMaterialCards()
    {
        currentMaterialCards.Clear();
    }

    protected override void Start()
    {
        BaseTitle.text = LanguageData.UIString(LanguageKey.Upgrade_Base_Title);

        LabelLevel.text = LanguageData.UIString(LanguageKey.Status_Level);
        LabelAttack.text = LanguageData.UIString(LanguageKey.Status_Attack);
        LabelLucky.text = LanguageData.UIString(LanguageKey.Status_Lucky);

        LabelExpNow.text = LanguageData.UIString(LanguageKey.Upgrade_ExpNow_Label);
        LabelExpGet.text = LanguageData.UIString(LanguageKey.Upgrade_ExpGain_Label);
        LabelExpNeed.text = LanguageData.UIString(LanguageKey.Upgrade_ExpRemain_Label);

        MaterialTitle.text = LanguageData.UIString(LanguageKey.Upgrade_MaterialSelect_Label);

        SelectMaterialBtnLabel.text = LanguageData.UIString(LanguageKey.Upgrade_SelectAll_Btn);
        ResetMaterialBtnLabel.text = LanguageData.UIString(LanguageKey.Upgrade_ResetMaterial_Btn);
        StartUpgradeBtnLabel.text = LanguageData.UIString(LanguageKey.Upgrade_Start_Btn);


        // Reset
        if (currentMaterialCards.Count > 0)
        {
            // Slots are restored from the static list only when it has entries. Otherwise
            // ResetMaterials empties every slot, which also runs UpdateInfo and CheckHelperBtn.
            for (int i = 0; i < currentMaterialCards.Count; ++i)
            {
                MaterialCards[i].Init(currentMaterialCards[i].Key, currentMaterialCards[i].CardData, currentMaterialCards[i].Exp);
                // Every slot click opens the same select-all panel, and OnClickMaterialCard does
                // not use the index.
                MaterialCards[i].onClickDel = item => { OnClickMaterialCard(i); };
            }

            UpdateInfo();
            CheckHelperBtn();
        }
        else
        {
            ResetMaterials();
        }

        // 강화 버프
        BuffIcon.gameObject.SetActive(false);
        // The buff stays hidden unless the loop below finds a matching used item.
        BuffLabel.gameObject.SetActive(false);

        // Scans the user's active items. Each match overwrites the icon and label, so the last
        // matching item in the list is the one shown.
        for (int i = 0; i < UserData.Instance.UseItemList.Count; ++i)
        {
            if (UserData.Instance.UseItemList[i] == null)
                continue;

            int nType = GameData.items.GetType(UserData.Instance.UseItemList[i].Idx);

            if (nType == 32 || nType == 33) // 카드 강화 성공 보너스, 카드 배틀 성공 보너스
            {
                ItemInfozData item = GameData.items.GetItem(UserData.Instance.UseItemList[i].Idx);

                BuffIcon.spriteName = GlobalVariables.GetItemIconSpriteName(item.nIdx);
                // fValue acts as a multiplier, so 1.5 is shown as "+50%".
                BuffLabel.text = "+" + (int)(100 * (item.fValue - 1)) + "%";
                BuffIcon.gameObject.SetActive(true);
                BuffLabel.gameObject.SetActive(true);
            }
        }
    }

    public static void SetKey(int key)
    {
        baseKey = key;
    }

    /// <summary>
    /// The index argument is ignored. Every slot, and OnClickMaterial, open the same material
    /// selection panel without destroying this one.
    /// </summary>
    private void OnClickMaterialCard(int i)
    {
        MainMenuPanelManager.Instance.ChangePanelWithoutDestroy(PanelNames.PANEL_CARD_UPGRADE_SELECT_MATERIAL_ALL);
    }
    private void OnClickMaterial()
    {
        OnClickMaterialCard(0);
    }

    public override void ShowPanel()
    {
        base.ShowPanel();

        MainMenuPanelManager.Instance.CommonTitle.SetTitle(LanguageData.UIString(LanguageKey.Upgrade_Title_Label), string.Empty, true);
        MainMenuPanelManager.Instance.CommonTitle.Show(true);

        // The button highlight is refreshed on every show because the slots may have changed while
        // the panel was hidden.
        CheckHelperBtn();
    }
    public override IEnumerator ShowPanelPostProcess()
    {
        CheckTutorial();

        yield return null;
    }
    public override void HidePanel()
    {
        base.HidePanel();

        MainMenuPanelManager.Instance.CommonTitle.Show(false);
    }

    /// <summary>
    /// Recomputes every preview from the base card in UserData and the current slots, and rebuilds
    /// the static material list from the filled slots. If the card or its info lookup fails, it
    /// returns early and leaves the labels as they were.
    /// </summary>
    public void UpdateInfo()
    {
        UserCardData card = UserData.Instance.GetCard(BaseKey);

        if (card == null)
            return;

        int nIdx = card.cardInfoIdx;
        PlayingCardInfozData data = GameData.playingCards.GetPlayingCard(nIdx);

        if (data == null)
            return;

        int exp = card.exp;
        cardItem.Init(BaseKey, data, exp);

        int maxLevel = data.nMaxLevel;
        // The level derived from exp is capped at the card's max level.
        int level = Mathf.Min(GameData.levels.GetLevel(exp), maxLevel);
        int atk = GameData.playingCards.GetDamage(nIdx, level);
        int lucky = card.lucky;
        int expRemain = (level >= maxLevel) ? 0 : (GameData.levels.GetExp(level + 1) - exp);
        // Measures progress through the current level. With thresholds of 1000 and 1500 and exp of
        // 1200, (1200-1000)/(1500-1000) gives 0.4. At max level the value is 1 and the remaining
        // exp is 0.
        float expPercent = (level >= maxLevel) ? 1 : (float)(exp - GameData.levels.GetExp(level)) / (GameData.levels.GetExp(level + 1) - GameData.levels.GetExp(level));

        LabelLevelNow.text = level.ToString();
        LabelAttackNow.text = atk.ToString();
        LabelLuckyNow.text = lucky.ToString();

        LabelMaxLevel.text = string.Format(LanguageData.UIString(LanguageKey.Upgrade_MaxLevel_Format), maxLevel);
        LabelExpNowValue.text = exp.ToString();
        LabelExpNeedValue.text = expRemain.ToString();
        SetExpNowSlider(expPercent);

        int increaseExp = 0;
        int material = 0;
        int materialCount = 0;
        // Starts from the base card's own lucky, so the new lucky label shows the total after the
        // upgrade, not only the gain.
        int increaseLucky = card.lucky;
        currentMaterialCards.Clear();

        for (int i = 0; i < MaterialCards.Length; ++i)
        {
            if (MaterialCards[i].CardData != null)
            {
                // Each filled slot adds a table-based gain plus a bonus taken from the exp
                // threshold of the material's level.
                increaseExp += GameData.playingCards.GetExpIncrease(nIdx, MaterialCards[i].CardData.nIdx, MaterialCards[i].Exp);

                // The bonus is 10% of that threshold when the material has at least as many stars
                // as the base. Otherwise it is divided by the star gap: a threshold of 1000 with a
                // 5-star base and a 3-star material gives 1000*0.1/2 = 50.
                if (MaterialCards[i].CardData.nStar >= data.nStar)
                    increaseExp += (int)(GameData.levels.GetExp(MaterialCards[i].Level) * 0.1f);
                else
                    increaseExp += (int)(GameData.levels.GetExp(MaterialCards[i].Level) * 0.1f / (data.nStar - MaterialCards[i].CardData.nStar));

                // The cost per material depends only on the base's stars and level, so every
                // filled slot adds the same amount.
                material += GameData.UpgradeMaterialCosts.GetCost(data.nStar, GameData.levels.GetLevel(card.exp));
                
                // Only materials of the same card type as the base add their lucky.
                if (data.nIdx == MaterialCards[i].CardData.nIdx)
                {
                    increaseLucky += UserData.Instance.GetCard(MaterialCards[i].Key).lucky;
                }

                ++materialCount;
                currentMaterialCards.Add(MaterialCards[i]);
            }
        }

        // Applies the VIP discount percent with integer division. A cost of 1000 at 10 gives
        // 1000-100 = 900.
        material = material - (material * GameData.VIPLevels.GetUpgradeGhem(UserData.Instance.VIPLevel) / 100);

        // Predicts the level after adding the gain, capped at max level.
        int levelNew = GameData.levels.GetLevel(exp + increaseExp, maxLevel);
        int atkNew = GameData.playingCards.GetDamage(nIdx, levelNew);
        // Adds the gain as a fraction of the current level's span and clamps the result at 1. The
        // bar therefore never goes past the next level, even when levelNew is several levels
        // higher.
        float expPercentNew = (level >= maxLevel) ? 1 : Mathf.Clamp01(expPercent + (float)increaseExp / (GameData.levels.GetExp(level + 1) - GameData.levels.GetExp(level)));

        LabelLevelNew.text = levelNew.ToString();
        LabelAttackNew.text = atkNew.ToString();
        LabelLuckyNew.text = increaseLucky.ToString();

        LabelExpGetValue.text = increaseExp.ToString();

        // The NGUI colour markup turns the cost red when the user has less money than it.
        if (UserData.Instance.Money < material)
            LabelMoneyNeedValue.text = "[ff0000]" + material.ToString() + "[-]";
        else
            LabelMoneyNeedValue.text = material.ToString();

        LabelExpPercent.text = string.Format("{0:0.00} %", expPercentNew * 100);

        SetExpNewSlider(expPercentNew);
    }

    /// <summary>
    /// Compares only against slot keys, whether or not a slot currently holds card data.
    /// </summary>
    public bool IsCardInMaterial(int key)
    {
        for (int i = 0; i < MaterialCards.Length; ++i)
        {
            if (MaterialCards[i].Key == key)
                return true;
        }

        return false;
    }

    /// <summary>
    /// Empties every slot and rebinds its click. It then recomputes the previews, which also
    /// empties the static list, and refreshes the button highlight.
    /// </summary>
    public void ResetMaterials()
    {
        for (int i = 0; i < MaterialCards.Length; ++i)
        {
            MaterialCards[i].Init(-1);
            MaterialCards[i].onClickDel = item => { OnClickMaterialCard(i); };
        }

        UpdateInfo();
        CheckHelperBtn();
    }

    public void SetMaterial(int i, PlayingCardItem item)
    {
        MaterialCards[i].Init(item.Key, item.CardData, item.Exp);
    }

    /// <summary>
    /// Clamps the value to 0..1. Below 0.0003 the bar is hidden instead of being drawn at its
    /// minimum width of 8.
    /// </summary>
    void SetExpNowSlider(float value)
    {
        value = Mathf.Clamp01(value);

        if (value < 0.0003f)
        {
            SliderExpNow.gameObject.SetActive(false);
            return;
        }

        SliderExpNow.gameObject.SetActive(true);

        SliderExpNow.width = (int)((expSliderMax - expSliderMin) * value + expSliderMin);
    }
    /// <summary>
    /// Uses the same mapping and hide threshold as SetExpNowSlider, for the predicted bar.
    /// </summary>
    void SetExpNewSlider(float value)
    {
        value = Mathf.Clamp01(value);

        if (value < 0.0003f)
        {
            SliderExpNew.gameObject.SetActive(false);
            return;
        }

        SliderExpNew.gameObject.SetActive(true);
        SliderExpNew.width = (int)((expSliderMax - expSliderMin) * value + expSliderMin);
    }


    #region 버튼 핸들러

    public void OnClickedResetMaterialsBtn()
    {
        ResetMaterials();
    }

    public void OnClickedSelectAllBtn()	// 카드 선택 - 전체 일괄 선택
    {
        MainMenuPanelManager.Instance.ChangePanelWithoutDestroy(PanelNames.PANEL_CARD_UPGRADE_SELECT_MATERIAL_ALL);
    }

    /// <summary>
    /// Checks run in this order: base card present, card info present, below max level, cost
    /// summed, at least one material, enough money. Each failure shows a popup or logs, then
    /// returns before any request is sent.
    /// </summary>
    public void OnClickedStartUpgradeBtn()
    {
        UserCardData baseCard = UserData.Instance.GetCard(BaseKey);
        if (baseCard == null) { DebugEx.LogError("CardUpgradePanel.OnClickedStartUpgradeBtn : null UserCardData Error. Key : " + BaseKey); return; }

        int baseCardInfoIdx = baseCard.cardInfoIdx;
        PlayingCardInfozData baseCardInfo = GameData.playingCards.GetPlayingCard(baseCardInfoIdx);
        if (baseCardInfo == null) { DebugEx.LogError("CardUpgradePanel.OnClickedStartUpgradeBtn : null cardData Error. Index : " + baseCardInfoIdx); return; }

        int baseCurrentLevel = GameData.levels.GetLevel(baseCard.exp, baseCardInfo.nMaxLevel);

        if (baseCurrentLevel >= baseCardInfo.nMaxLevel)
        {
            CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Upgrade_Error_PopupTitle), LanguageData.UIString(LanguageKey.Upgrade_Error_MaxLevelDesc));
            return;
        }

        int materialCount = 0;
        int upgradeMaterialCostSum = 0;

        for (int i = 0; i < MaterialCards.Length; ++i)
        {
            if (MaterialCards[i].CardData != null)
            {
                materialCount++;
                upgradeMaterialCostSum += GameData.UpgradeMaterialCosts.GetCost(baseCardInfo.nStar, GameData.levels.GetLevel(baseCard.exp));
            }
        }

        // Applies the VIP discount to the sum as (100 - percent)/100 with integer division.
        upgradeMaterialCostSum = upgradeMaterialCostSum * (100 - GameData.VIPLevels.GetUpgradeGhem(UserData.Instance.VIPLevel)) / 100;

        if (materialCount == 0)
        {
            CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Upgrade_Error_PopupTitle), LanguageData.UIString(LanguageKey.Upgrade_Error_MaterialDesc));
            return;
        }

        if (upgradeMaterialCostSum > UserData.Instance.Money)
        {
            // Closing the not-enough-money popup triggers popup 1.
            CommonPopup.Instance.SetPopup(
                LanguageData.UIString(LanguageKey.Upgrade_Error_PopupTitle),
                LanguageData.UIString(LanguageKey.Upgrade_Error_MoneyDesc),
                null,
                () => { TriggerPopupManager.CheckPopupAndShow(1); });
            return;
        }

        int nLucky = 0;

        List<int> listMaterialKeys = new List<int>();

        // Clears all five slot backgrounds, then re-enables them for slots whose key is 0 or
        // above. Those keys are the ones sent to the server.
        for (int i = 0; i < 5; ++i)
            CardUpgradeBGz[i].enabled = false;

        for (int i = 0; i < 5; ++i)
        {
            if (MaterialCards[i].Key >= 0)
            {
                CardUpgradeBGz[i].enabled = true;
                listMaterialKeys.Add(MaterialCards[i].Key);
            }

            if (MaterialCards[i].CardData == null)
                continue;

            // nLucky sums the lucky of materials that share the base's card type, and it is passed
            // on to the result animation.
            if (baseCard.cardInfoIdx == MaterialCards[i].CardData.nIdx)
            {
                UserCardData uc = UserData.Instance.GetCard(MaterialCards[i].Key);
                nLucky += uc.lucky;
            }
        }
                
        // Nothing is sent while the panel manager is locked.
        if (MainMenuPanelManager.Instance.IsLock)
            return;

        LoadingSpinner.Instance.Show();
        // The spinner is hidden on every response. Success needs a non-null MSGSM_Player_Upgrade
        // whose header result is true.
        NetworkManager.CardUpgrade(BaseKey, listMaterialKeys, (Protocol p) =>
        {
            LoadingSpinner.Instance.Hide();
            MSGSM_Player_Upgrade res = p as MSGSM_Player_Upgrade;

            if (res != null && res.MSGHeader.bResult)
            {
                StartCoroutine(ShowUpgradeAnim(res.m_Data.fProb, nLucky));
            }
            else
            {
                CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Upgrade_Error_PopupTitle), LanguageData.UIString(LanguageKey.Upgrade_NetworkError_Desc));
            }
        });
    }
    /// <summary>
    /// Plays the first animation and waits for it to stop, empties the slots, then plays the second
    /// and waits again. It then opens the popup with cardItem.Exp, still the value from the last
    /// UpdateInfo, as start exp, and the card's exp in UserData as end exp. ResetMaterials runs
    /// last and refreshes the previews with that exp.
    /// </summary>
    IEnumerator ShowUpgradeAnim(float success, int lucky)
    {
        GetComponent<Animation>().Play(animCardUpgradeStep01Name);

        while (GetComponent<Animation>().isPlaying)
        {
            yield return null;
        }

        for (int i = 0; i < MaterialCards.Length; ++i)
        {
            MaterialCards[i].Init(-1);
        }

        GetComponent<Animation>().Play(animCardUpgradeStep02Name);

        while (GetComponent<Animation>().isPlaying)
        {
            yield return null;
        }
        upgradePopup.ShowPopUp(cardItem, MaterialCards, cardItem.Exp, UserData.Instance.GetCard(BaseKey).exp, success, lucky);
        ResetMaterials();
    }
    #endregion

    static CommonPopup.OnCallBack arp;

    #region 튜토리얼

    /// <summary>
    /// Only tutorial step 3 adds a hint. It points at slot 0 while that slot is empty; otherwise it
    /// points at the start button, whose action runs the upgrade and moves the step on through
    /// NextTutorial(3).
    /// </summary>
    void CheckTutorial()
    {
        if (TutorialUI.TutorialStep == 3)
        {
            if (MaterialCards[0].CardData == null)
            {
                TutorialUI.Instance.AddTutorial(new TutorialData(
                        TutorialType.ClickBtn,
                        false, true,
                        LanguageData.TutorialString(LanguageKey.Tutor_12_2),
                        MaterialCards[0].gameObject,
                        new Vector3(0, 130, 0),
                        () => { OnClickMaterialCard(0); }));
            }
            else
            {
                TutorialUI.Instance.AddTutorial(new TutorialData(
                        TutorialType.ClickBtn,
                        true, true,
                        LanguageData.TutorialString(LanguageKey.Tutor_12_4),
                        UpgradeStartBtnObj,
                        new Vector3(0, 100, 0),
                        () =>
                        {
                            OnClickedStartUpgradeBtn();
                            TutorialUI.TutorialStep = GameData.tutorialInfoz.NextTutorial(3);
                        }));
            }
        }
    }

    #endregion

    /// <summary>
    /// isBlank becomes true when any slot holds card data. In that case the start button gets the
    /// helper sprite and the select button the default one, and otherwise the other way round, so
    /// the helper sprite marks the next action.
    /// </summary>
    void CheckHelperBtn()
    {
        bool isBlank = false;

        for (int i = 0; i < MaterialCards.Length; ++i)
        {
            if (MaterialCards[i].CardData == null)
                continue;

            isBlank = true;
        }

        if (isBlank)
        {
            selectMaterialBtn.normalSprite = defaultBtnSpriteName;
            selectMaterialBtn.hoverSprite = defaultBtnSpriteName;
            selectMaterialBtn.pressedSprite = defaultBtnSpriteName;
            startUpgradeBtn.normalSprite = helperBtnSpriteName;
            startUpgradeBtn.hoverSprite = helperBtnSpriteName;
            startUpgradeBtn.pressedSprite = helperBtnSpriteName;
        }
        else
        {
            selectMaterialBtn.normalSprite = helperBtnSpriteName;
            selectMaterialBtn.hoverSprite = helperBtnSpriteName;
            selectMaterialBtn.pressedSprite = helperBtnSpriteName;
            startUpgradeBtn.normalSprite = defaultBtnSpriteName;
            startUpgradeBtn.hoverSprite = defaultBtnSpriteName;
            startUpgradeBtn.pressedSprite = defaultBtnSpriteName;
        }
    }
}
