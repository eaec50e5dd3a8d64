/*
 * Runs one of two card upgrades, chosen by the base card's nEvolveIdx: evolution when it is zero
 * or more, transcendence when it is negative. Init reads the base card through the static baseKey,
 * which SetKey must set before the panel is shown, then sets up the result preview and cost.
 * Transcendence slots are filled automatically from owned cards matching nMaterialIdx0..4.
 * Evolution slots are filled by the player through CardEvolveSelectMaterialPanel, which calls
 * SetMaterial back, and doNotResetMaterial keeps those picks when ShowPanel runs Init again.
 * Starting sends the request; on success ChangeDeckCard swaps the new card into formations and
 * CardEvolveResultPanel receives the cards to show.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CardEvolvePanel : BasePanel
{
    public UILabel EvolveResultFrameTitleLabel;

    public PlayingCardItem baseCardItem;
    public PlayingCardItem resultCardItem;
    public UILabel materialMoneyLabel;
    public PlayingCardItem[] materialItems;
    public GameObject[] NeedCardInfos;
    public UILabel MaterialTitleLabel;
    public UILabel EvolveStartBtnLabel;
    public GameObject EvolveBtn;
    public GameObject BtnDisableObj;
    public Collider BtnCollider;

    public EvolvePlaneView BaseEvolvePlaneView;
    public EvolvePlaneView ResultEvolvePlaneView;

    /// <summary>
    /// Static so it outlives panel instances and the material selection panel can read it to
    /// exclude the base card.
    /// </summary>
    private static int baseKey = -1;
    /// <summary>
    /// Per transcend slot: the inventory key of the owned card used (-1 when none was found) and
    /// the required card info idx (-1 for an unused slot).
    /// </summary>
    public int[] invenIdx = new int[5];
    public int[] nMaterialIdx = new int[5];
    
    /// <summary>
    /// Set when leaving to pick a material, and cleared by the next Init so that run keeps the
    /// chosen cards.
    /// </summary>
    private bool doNotResetMaterial = false;
    private int needMoney = 0;

    protected override void Start()
    {
        EvolveResultFrameTitleLabel.text = LanguageData.UIString(LanguageKey.Evolve_ResultPanel_Title);
        MaterialTitleLabel.text = LanguageData.UIString(LanguageKey.Evolove_MaterialSelect_Label);
        EvolveStartBtnLabel.text = LanguageData.UIString(LanguageKey.Evolve_Start_Btn);
    }

    public static int BaseKey
    {
        get { return baseKey; }
    }

    public static void SetKey(int key)
    {
        baseKey = key;
    }

    /// <summary>
    /// Each failed lookup (owned card, card info, result card, transcend target) returns to the
    /// previous panel before the slots are set up.
    /// </summary>
    public void Init()
    {
        UserCardData card = UserData.Instance.GetCard(baseKey);
        if (card == null)
        {
            MainMenuPanelManager.Instance.ChangePrevPanel();
            return;
        }

        PlayingCardInfozData basePlayingCardData = GameData.playingCards.GetPlayingCard(card.cardInfoIdx);
        if (basePlayingCardData == null)
        {
            MainMenuPanelManager.Instance.ChangePrevPanel();
            return;
        }

        PlayingCardInfozData result;
        //card에 들어있는 evolveIdx는 -1인 상태이므로 평가 조건만 변경
        if (basePlayingCardData.nEvolveIdx < 0)
        {
            result = GameData.playingCards.GetPlayingCard(basePlayingCardData.nTranscend);
            needMoney = basePlayingCardData.nTranscendCost;
            materialMoneyLabel.text = needMoney.ToString();
        }
        else
        {
            result = GameData.playingCards.GetPlayingCard(basePlayingCardData.nEvolveIdx);
            needMoney = GameData.playingCards.GetEvolveNeedMoney(card.cardInfoIdx);
            materialMoneyLabel.text = needMoney.ToString();
        }

        if (result == null)
        {
            MainMenuPanelManager.Instance.ChangePrevPanel();
            return;
        }

        baseCardItem.Init(baseKey, basePlayingCardData, card.exp);
        resultCardItem.Init(-1, result, 0);

        // Red only warns; OnClickedStartEvolveBtn checks the money again before sending.
        if (needMoney <= UserData.Instance.Money)
        {
            materialMoneyLabel.color = Color.white;
        }
        else
        {
            materialMoneyLabel.color = Color.red;
        }

        if (basePlayingCardData.nEvolveIdx < 0)
        {
            // The button text depends on nSubStar: below 2 uses the first transcend label, 2 or
            // more the second.
            if (basePlayingCardData.nSubStar < 2)
            {
                EvolveStartBtnLabel.text = LanguageData.UIString(LanguageKey.Transcend_Start_Btn);
            }
            else
            {
                EvolveStartBtnLabel.text = LanguageData.UIString(LanguageKey.Transcend2_Start_Btn);
            }

            // A negative nTranscend means there is no transcend target, so the panel is left.
            if (basePlayingCardData.nTranscend < 0)
            {
                MainMenuPanelManager.Instance.ChangePrevPanel();
                return;
            }
            else
            {
                // Every slot is reset to no owned card, and the five material fields are copied
                // in; the default case only applies if the arrays are longer than five.
                for (int i = 0; i < invenIdx.Length; ++i)
                {
                    invenIdx[i] = -1;
                    switch (i)
                    {
                        case 0:
                            nMaterialIdx[i] = basePlayingCardData.nMaterialIdx0;
                            break;
                        case 1:
                            nMaterialIdx[i] = basePlayingCardData.nMaterialIdx1;
                            break;
                        case 2:
                            nMaterialIdx[i] = basePlayingCardData.nMaterialIdx2;
                            break;
                        case 3:
                            nMaterialIdx[i] = basePlayingCardData.nMaterialIdx3;
                            break;
                        case 4:
                            nMaterialIdx[i] = basePlayingCardData.nMaterialIdx4;
                            break;
                        default:
                            nMaterialIdx[i] = -1;
                            break;
                    }
                }

                //check
                for (int i = 0; i < UserData.Instance.Cards.Count; ++i)
                {
                    int ownedKey = UserData.Instance.Cards[i].invenIdx;
                    if (ownedKey == baseKey || UserData.Instance.IsCardInFormation(ownedKey) || UserData.Instance.ExploreCards.Contains(ownedKey))
                    {
                        continue;
                    }
                    for (int j = 0; j < invenIdx.Length; ++j)
                    {
                        if (invenIdx[j] == -1 && nMaterialIdx[j] != -1 && nMaterialIdx[j] == UserData.Instance.Cards[i].cardInfoIdx)
                        {
                            invenIdx[j] = UserData.Instance.Cards[i].invenIdx;
                            break;
                        }
                    }
                }

                // The fixed count of 5 requires at least five materialItems and NeedCardInfos.
                // Required slots show the needed card, greyed when no copy was found; unused slots
                // are cleared and disabled. Clicks are removed because these materials are not
                // picked by hand.
                for (int i = 0; i < 5; ++i)
                {
                    if (nMaterialIdx[i] > -1)
                    {
                        PlayingCardInfozData playingCard = GameData.playingCards.GetPlayingCard(nMaterialIdx[i]);
                        materialItems[i].Init(invenIdx[i], playingCard, 0);
                        if (invenIdx[i] == -1)
                        {
                            materialItems[i].disableSprite.gameObject.SetActive(true);
                        }
                        else
                        {
                            materialItems[i].disableSprite.gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        materialItems[i].Init(-1, null, 0);
                        materialItems[i].SetEnable(false);
                    }

                    NeedCardInfos[i].SetActive(false);
                    materialItems[i].onClickDel = null;
                }

                BaseEvolvePlaneView.Init(basePlayingCardData);
                ResultEvolvePlaneView.Init(result);
            }
        }
        else
        {
        // Evolution needs one material slot per star of the base card. Example: nStar 2 opens
        // slots 0 and 1, which call OnClickMaterialCard with 1 and 2, and disables slots 2 to 4.
        int needStar = basePlayingCardData.nStar;

            if (!doNotResetMaterial)
            {
                for (int i = 0; i < 5; ++i)
                {
                    // Copied per iteration because the for-loop variable is shared, so a lambda
                    // capturing i would see its final value.
                    int starNow = i + 1;
                    if (i < needStar)
                    {
                        materialItems[i].Init(-1, null, 0);
                        materialItems[i].SetEnable(true);
                        materialItems[i].onClickDel = (PlayingCardItem item) => { OnClickMaterialCard(starNow); };

                        NeedCardInfos[i].SetActive(true);
                    }
                    else
                    {
                        materialItems[i].Init(-1, null, 0);
                        materialItems[i].SetEnable(false);
                        materialItems[i].onClickDel = null;

                        NeedCardInfos[i].SetActive(false);
                    }
                }
                BaseEvolvePlaneView.Init(basePlayingCardData);
                ResultEvolvePlaneView.Init(result);
                // The button stays off until every needed slot holds a card.
                DisableBtn();
            }
            else
            {
                // On return from material selection the picks stay; the flag is cleared and the
                // button rechecked.
                doNotResetMaterial = false;
                UpdateBtnEnable(needStar);
            }
        }
    }

    public override void ShowPanel()
    {
        base.ShowPanel();

        // Runs on every show, including the return from the material selection panel.
        Init();

        MainMenuPanelManager.Instance.CommonTitle.SetTitle(LanguageData.UIString(LanguageKey.Evolve_Title_Label));
        MainMenuPanelManager.Instance.CommonTitle.Show(true);
    }

    public override void HidePanel()
    {
        base.HidePanel();
        MainMenuPanelManager.Instance.CommonTitle.Show(false);
    }

    public override IEnumerator ShowPanelPostProcess()
    {
        CheckTutorial();
        yield return null;
    }

    /// <summary>
    /// Entry point for the selection panel, passing the picked item's key, data and exp.
    /// </summary>
    public void SetMaterial(int star, PlayingCardItem item)
    {
        SetMaterial(star, item.Key, item.CardData, item.Exp);
    }

    /// <summary>
    /// star is a 1-based slot number, so slot star-1 receives the card and its need hint is hidden.
    /// Zero or below is logged and ignored; larger values are not checked.
    /// </summary>
    private void SetMaterial(int star, int key, PlayingCardInfozData cardData, int exp)
    {
        if (star <= 0)
        {
            DebugEx.LogError("star num error");
            return;
        }

        int idx = star - 1;
        materialItems[idx].Init(key, cardData, exp);
        NeedCardInfos[idx].SetActive(false);
    }

    private void OnClickMaterialCard(int star)
    {
        // Must be set before the panel change so the Init that runs on return keeps the current
        // picks.
        doNotResetMaterial = true;
        CardEvolveSelectMaterialPanel.SetStar(star);
        MainMenuPanelManager.Instance.ChangePanelWithoutDestroy(PanelNames.PANEL_CARD_EVOLVE_SELECT_MATERIAL);
    }

    public void OnClickedStartEvolveBtn()
    {
        // needMoney comes from the last Init; a shortfall shows a popup and sends nothing.
        if (UserData.Instance.Money < needMoney)
        {
            CommonPopup.Instance.ShowInsufficientGhemPopup();
            return;
        }

        // Before sending, the transcend branch checks that each slot still holds its required
        // card. A used slot with no owned card stops it with the material popup; unused slots are skipped.
        if (baseCardItem.CardData.nEvolveIdx < 0)
        {
            List<PlayingCardInfozData> materialCards = new List<PlayingCardInfozData>();
            bool isSameCards = true;

            for (int i = 0; i < invenIdx.Length; ++i)
            {
                UserCardData card = UserData.Instance.GetCard(invenIdx[i]);
                if (card == null)
                {
                    if (nMaterialIdx[i] != -1)
                    {
                        isSameCards = false;
                        break;
                    }
                    continue;
                }
                PlayingCardInfozData playingCardData = GameData.playingCards.GetPlayingCard(card.cardInfoIdx);

                if (playingCardData.nIdx != nMaterialIdx[i])
                {
                    isSameCards = false;
                    break;
                }
            }

            if (!isSameCards)
            {
                CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Transcend_Start_Btn), LanguageData.UIString(LanguageKey.Evolve_Error_MaterialDesc), () => { });

                return;
            }

            // All five slots are sent in order, including -1 for unused ones.
            List<int> materialCardInvenIndex = new List<int>();
            materialCardInvenIndex.Clear();
            for (int i = 0; i < invenIdx.Length; ++i)
            {
                materialCardInvenIndex.Add(invenIdx[i]);
            }

            LoadingSpinner.Instance.Show();
            // The spinner is hidden on any reply; a failed or unparsed reply leaves the player on
            // this panel.
            NetworkManager.CardTranscend(baseKey, materialCardInvenIndex, (Protocol p) =>
            {
                LoadingSpinner.Instance.Hide();

                MSGSM_Card_Transcend recv = p as MSGSM_Card_Transcend;
                if (recv != null && recv.MSGHeader.bResult)
                {
                    // The formation update runs as a coroutine on this panel, and the panel change
                    // below does not wait for it.
                    StartCoroutine(ChangeDeckCard(baseKey, recv.m_Data.nCardIdx));

                    CardEvolveResultPanel.SetEvolveInfo(baseCardItem.CardData, resultCardItem.CardData, materialCards);

                    MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_CARD_EVLOVE_RESULT);
                }
            });
        }
        else
        {
            // Only slots holding a card (key 0 or more) are sent, in slot order, and their data is
            // passed to the result panel.
            List<int> cardList = new List<int>();
            List<PlayingCardInfozData> materialCards = new List<PlayingCardInfozData>();
            for (int i = 0; i < materialItems.Length; ++i)
            {
                if (materialItems[i].Key >= 0)
                {
                    cardList.Add(materialItems[i].Key);
                    materialCards.Add(materialItems[i].CardData);
                }
            }

            LoadingSpinner.Instance.Show();
            NetworkManager.CardEvolution(baseKey, cardList, (Protocol p) =>
            {
                LoadingSpinner.Instance.Hide();

                MSGSM_Player_Evolution recv = p as MSGSM_Player_Evolution;
                if (recv != null && recv.MSGHeader.bResult)
                {
                    StartCoroutine(ChangeDeckCard(baseKey, recv.m_Data.nCardIdx));

                    CardEvolveResultPanel.SetEvolveInfo(baseCardItem.CardData, resultCardItem.CardData, materialCards);

                    MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_CARD_EVLOVE_RESULT);
                }
            });
        }

    }

    private void EnableBtn()
    {
        BtnCollider.enabled = true;
        BtnDisableObj.SetActive(false);
    }

    private void DisableBtn()
    {
        BtnCollider.enabled = false;
        BtnDisableObj.SetActive(true);
    }

    /// <summary>
    /// Enabled only when each of the first star slots holds card data.
    /// </summary>
    private void UpdateBtnEnable(int star)
    {
        bool isPossibleMaterial = true;
        for (int i = 0; i < star; ++i)
        {
            if (materialItems[i].CardData == null)
            {
                isPossibleMaterial = false;
                break;
            }
        }

        if (isPossibleMaterial)
        {
            EnableBtn();
        }
        else
        {
            DisableBtn();
        }
    }

    /// <summary>
    /// Rebuilds every formation with the base key replaced by the new card's key, dropping keys of
    /// 0 or less. Example: [12, 0, 7] with baseKey 7 and resKey 30 becomes [12, 30]. It then sends
    /// formations 0 to 4, so at least five must exist, and yields each frame until the reply
    /// arrives.
    /// </summary>
    public IEnumerator ChangeDeckCard(int baseKey, int resKey)
    {
        List<List<int>> formations = new List<List<int>>();
        for (int fIdx = 0; fIdx < UserData.Instance.Formations.Count; ++fIdx)
        {
            List<int> formation = new List<int>();
            for (int cIdx = 0; cIdx < UserData.Instance.Formations[fIdx].Length; ++cIdx)
            {
                int key = UserData.Instance.Formations[fIdx][cIdx];
                if (key == baseKey)
                {
                    key = resKey;
                }

                if (key > 0)
                {
                    formation.Add(key);
                }
            }

            formations.Add(formation);
        }

        bool end = false;
        NetworkManager.CardzSet(formations[0], formations[1], formations[2], formations[3], formations[4], (Protocol p) =>
        {
            end = true;
        });

        while (!end)
        {
            yield return null;
        }
    }

    /// <summary>
    /// At tutorial step 4 the first free max-level 1-star and 2-star cards (not in a formation, not
    /// the base, not exploring) fill slots 1 and 2. The button is then checked for two slots, and a
    /// guided click is added on it that starts the evolution, moves the tutorial to step 7 and
    /// resets the panel stack to main.
    /// </summary>
    private void CheckTutorial()
    {
        if (TutorialUI.TutorialStep == 4)
        {
            int invenIDX1 = -1;
            int invenIDX2 = -1;
            List<UserCardData> cardDatas = UserData.Instance.Cards;
            for (int i = 0; i < cardDatas.Count; ++i)
            {
                UserCardData card = cardDatas[i];
                PlayingCardInfozData cardInfoz = GameData.playingCards.GetPlayingCard(card.cardInfoIdx);

                // Cards below their max level cannot be materials and are skipped.
                int level = GameData.levels.GetLevel(card.exp);
                if (level < cardInfoz.nMaxLevel)
                {
                    continue;
                }
                if (UserData.Instance.IsCardInFormation(card.invenIdx))
                {
                    continue;
                }
                if (card.invenIdx == BaseKey)
                {
                    continue;
                }
                if (UserData.Instance.ExploreCards.Contains(card.invenIdx))
                {
                    continue;
                }

                if (cardInfoz.nStar == 1 && invenIDX1 < 0)
                {
                    SetMaterial(1, card.invenIdx, cardInfoz, card.exp);
                    invenIDX1 = card.invenIdx;
                }

                if (cardInfoz.nStar == 2 && invenIDX2 < 0)
                {
                    SetMaterial(2, card.invenIdx, cardInfoz, card.exp);
                    invenIDX2 = card.invenIdx;
                }

                if (invenIDX1 >= 0 && invenIDX2 >= 0)
                {
                    break;
                }
            }

            UpdateBtnEnable(2);

            TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ClickBtn, true, true, LanguageData.TutorialString(LanguageKey.Tutor_19_1), EvolveBtn,
                new Vector3(0f, 90f, 0f), delegate()
                {
                    OnClickedStartEvolveBtn();
                    TutorialUI.TutorialStep = 7;

                    MainMenuPanelManager.Instance.StackClear();
                    MainMenuPanelManager.Instance.AddToStack(PanelNames.PANEL_MAIN);
                }));
        }
    }
}
