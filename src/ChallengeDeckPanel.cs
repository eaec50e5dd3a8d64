/*
 * Lets the player pick up to five cards for a challenge run and then starts the run. ShowPanel
 * reads the saved deck from PlayerPrefs, drops keys that no longer qualify, moves the rest to the
 * front, saves them back and hands them to the formation, while the shared card list is filtered
 * through the two static delegates. Clicks on the list and on the formation form a two-step
 * selection, and ChangeCard swaps cards and rewrites the saved keys after every change.
 * OnClickStartBtn checks the challenge, fills GlobalVariables with the stage, mission and per-slot
 * card arrays, sends the run's card records to the server and loads the mission on success.
 */
using UnityEngine;

/// <summary>
/// 챌린지 출격 카드 지정 패널입니다. 기초 정보를 담당합니다.
/// </summary>
public class ChallengeDeckPanel : BasePanel {

    /// <summary>
    /// Deck slots. Slot 0 is the leader: OnClickStartBtn refuses to start without it, and
    /// ChangeCard will not empty it.
    /// </summary>
    public FormationUI formation;

    /// <summary>
    /// Shared list taken from MainMenuPanelManager in ShowPanel. It is null until the panel is
    /// first shown, and HidePanel clears it and detaches its click handler.
    /// </summary>
    private PlayingCardListUI cardList;

    public UILabel StartBtnLabel;

    public AudioClip changeClip;

    #region CardManagement

    /// <summary>
    /// List item picked first. The next formation click puts it into that slot.
    /// </summary>
    private PlayingCardItem selectedItem;

    /// <summary>
    /// Formation slot picked first. The next list click fills it.
    /// </summary>
    private PlayingCardItem selectedFormationItem;

    #endregion

    #region Key
    /// <summary>
    /// Format for the PlayerPrefs keys, one per slot, with slot index 0 to DeckCardMax - 1 filling
    /// {0}. Each key holds a card key, or -1 for an empty slot.
    /// </summary>
    public static string DeckPrefsKey = "ChallengeDeckKey{0}";
    #endregion

    #region foreach Delegate

    /// <summary>
    /// Returns true only for a non-remove item whose card type already has a run record tied to a
    /// different copy (the record's Idx differs from the item's Key). Removed entries and card
    /// types with no record give false. ShowPanel passes it to SetHideCards.
    /// </summary>
    private static PlayingCardListUI.CardEnableDelegate cardEnableFunc = item =>
    {
        if (item.IsRemove)
        {
            return false;
        }
        int cardIdx = item.CardData.nIdx;
        if (!UserData.Instance.ChallengeUserCards.ContainsKey(cardIdx))
        {
            return false;
        }
        ChallengeCardData cardData = UserData.Instance.ChallengeUserCards[cardIdx];
        if (cardData.Idx != item.Key)
        {
            return true;
        }
        return false;
    };
        
    /// <summary>
    /// Sets each list item's state. A card type with no run record, or whose record belongs to this
    /// copy and has HP above 0, stays enabled unless the copy is out exploring. Any other copy of a
    /// recorded type is disabled and shown dead.
    /// </summary>
    private static PlayingCardListUI.ForeachDel cardEnableForFunc = item =>
        {
            if (item.IsRemove)
            {
                return;
            }
            int cardIdx = item.CardData.nIdx;
            if (!UserData.Instance.ChallengeUserCards.ContainsKey(cardIdx))
            {
                item.SetEnable(!UserData.Instance.ExploreCards.Contains(item.Key));
                item.SetDead(false);
                return;
            }
            ChallengeCardData cardData = UserData.Instance.ChallengeUserCards[cardIdx];
            if (cardData.Idx == item.Key && cardData.HP > 0)
            {
                item.SetEnable(!UserData.Instance.ExploreCards.Contains(item.Key));
                item.SetDead(false);
            }
            else
            {
                item.SetEnable(false);
                item.SetDead(true);
            }
        };

    #endregion

    /// <summary>
    /// Number of saved deck slots. It bounds every PlayerPrefs loop and the key array that
    /// ChangeCard writes.
    /// </summary>
    private static readonly int DeckCardMax = 5;

    protected override void Start ()
    {
        this.StartBtnLabel.text = LanguageData.UIString(LanguageKey.ChallengeDeck_Start_Btn);

        // The keys read here are not used, because ShowPanel reads them again.
        GetKey();
    }

    #region Key

    /// <summary>
    /// 로컬에 저장된 챌린지 출격 카드 정보를 받아옵니다.
    /// </summary>
    private int[] GetKey()
    {
        // Slots that were never saved read back as -1, the empty marker.
        int[] datas = new int[ChallengeDeckPanel.DeckCardMax];
        for (int i = 0; i < ChallengeDeckPanel.DeckCardMax; i++)
        {
            datas[i] = PlayerPrefs.GetInt(string.Format(ChallengeDeckPanel.DeckPrefsKey, i), -1);
        }
        return datas;
    }

    /// <summary>
    /// 로컬에 챌린지 출격 카드 정보를 저장합니다.
    /// </summary>
    private void SetKey(int[] keys)
    {
        for (int i = 0; i < ChallengeDeckPanel.DeckCardMax; i++)
        {
            PlayerPrefs.SetInt(string.Format(ChallengeDeckPanel.DeckPrefsKey, i), keys[i]);
        }
    }

    /// <summary>
    /// Sets every saved slot to -1. ChallengePanel calls this after a successful reset, so a new
    /// run starts with no deck.
    /// </summary>
    public static void ResetKey()
    {
        for (int i = 0; i < ChallengeDeckPanel.DeckCardMax; i++)
        {
            PlayerPrefs.SetInt(string.Format(ChallengeDeckPanel.DeckPrefsKey, i), -1);
        }
    }

    #endregion

    public override void ShowPanel()
    {
        base.ShowPanel();

        this.cardList = MainMenuPanelManager.Instance.cardList;

        this.cardList.SetActive(true);
        this.cardList.ResetCard(true);
        this.cardList.SetSize(CardListSize.ChallengeDeckPanel);

        // Both filters read UserData at this moment, so the list reflects the current run records
        // and explore state.
        this.cardList.SetHideCards(cardEnableFunc);

        this.cardList.Foreach(cardEnableForFunc);
        this.cardList.onClickItem = OnClickItem;
        this.formation.onClickItem = OnClickFormationItem;

        // Checks the saved deck against current data. A key becomes -1 when its card is gone, when
        // its type's run record has HP 0 or less or belongs to another copy, or when the card is
        // out exploring.
        int[] keys = GetKey();

        int[] newKeys = new int[keys.Length];

        for (int i = 0; i < keys.Length; i++)
        {
            if (keys[i] < 0)
            {
                continue;
            }

            UserCardData card = UserData.Instance.GetCard(keys[i]);
            if (card == null)
            {
                keys[i] = -1;
            }
            else
            {
                if (UserData.Instance.ChallengeUserCards.ContainsKey(card.cardInfoIdx))
                {
                    ChallengeCardData challengeCard = UserData.Instance.ChallengeUserCards[card.cardInfoIdx];
                    // Cards with 0 or less HP in the current run, or whose record belongs to another copy, are removed from the deck.
                    if (challengeCard.HP <= 0 || challengeCard.Idx != keys[i])
                    {
                        keys[i] = -1;
                    }
                }
                // Cards out exploring are removed from the deck.
                if (keys[i] >= 0 && UserData.Instance.ExploreCards.Contains(keys[i]))
                {
                    keys[i] = -1;
                }
            }
        }

        // Moves the surviving keys to the front and pads with -1, so leader slot 0 is filled
        // whenever any key survives. Example: [7, -1, 12, 3, -1] with card 12 dead becomes [7, -1,
        // -1, 3, -1] and then [7, 3, -1, -1, -1].
        int newI = 0;
        for (int i = 0; i < keys.Length; i++)
        {
            if (keys[i] >= 0)
            {
                newKeys[newI] = keys[i];
                newI++;
            }
        }
        for (; newI < newKeys.Length; newI++)
        {
            newKeys[newI] = -1;
        }

        // The cleaned deck is saved back, so later reads see the same keys the formation shows.
        SetKey(newKeys);

        this.formation.Init(newKeys);

        MainMenuPanelManager.Instance.CommonTitle.Show(true);
        MainMenuPanelManager.Instance.CommonTitle.SetTitle(LanguageData.UIString(LanguageKey.ChallengeDeck_Title_Label), string.Empty, true);
    }

    public override void HidePanel()
    {
        base.HidePanel();

        // Hides the loading spinner that OnClickStartBtn shows, in case it is still up.
        LoadingSpinner.Instance.Hide();
        
        this.cardList.SetActive(false);
        this.cardList.Clear();
        this.cardList.onClickItem = null;
        this.formation.onClickItem = null;

        // Clears both selection highlights, so the next ShowPanel starts with nothing selected.
        UnSelectItem();
        UnselectFormationItem();

        MainMenuPanelManager.Instance.CommonTitle.Show(false);
    }

    #region CardManagement

    /// <summary>
    /// If a formation slot is already selected, this click completes the pair and the list item
    /// goes into that slot. Otherwise this item becomes the list selection, replacing any earlier
    /// one.
    /// </summary>
    private void OnClickItem(PlayingCardItem item)
    {
        if (this.selectedFormationItem != null)
        {
            ChangeCard(ref this.selectedFormationItem, item);
            UnselectFormationItem();
        }
        else
        {
            UnSelectItem();
            this.selectedItem = item;
            item.SetSelected(true);
        }
    }

    /// <summary>
    /// Works like OnClickItem from the other side. With a list item pending, this slot receives it;
    /// otherwise this slot becomes the selection. The cardIdx argument is not used.
    /// </summary>
    private void OnClickFormationItem(int cardIdx, PlayingCardItem item)
    {
        if (this.selectedItem != null)
        {
            ChangeCard(ref item, this.selectedItem);
            UnSelectItem();
        }
        else
        {
            UnselectFormationItem();
            this.selectedFormationItem = item;
            item.SetSelected(true);
        }
    }

    private void UnSelectItem()
    {
        if (this.selectedItem != null)
        {
            this.selectedItem.SetSelected(false);
            this.selectedItem = null;
        }
    }

    private void UnselectFormationItem()
    {
        if (this.selectedFormationItem != null)
        {
            this.selectedFormationItem.SetSelected(false);
            this.selectedFormationItem = null;
        }
    }

    /// <summary>
    /// Puts source into target, then saves all formation keys. A source marked IsRemove empties
    /// target, except that leader slot 0 is never emptied. Otherwise, a slot that already holds the
    /// same card type (same nIdx) first takes target's old card, so the type stays in one slot.
    /// Example: with A in slot 1 and B in slot 3, placing A into slot 3 leaves B in slot 1 and A in
    /// slot 3.
    /// </summary>
    private void ChangeCard(ref PlayingCardItem target, PlayingCardItem source)
    {
        if (source.IsRemove)
        {
            int targetIdx = -1;

            for (int i = 0; i < this.formation.Cards.Length; i++)
            {
                if (this.formation.Cards[i].Key == target.Key)
                {
                    targetIdx = i;

                    break;
                }
            }

            // targetIdx stays -1 when target matches no formation key, and in that case target is
            // still emptied.
            if (targetIdx == 0)
            {
                return;
            }

            target.Init(-1, null, 0, false);
        }
        else
        {
            int originSourceIdx = -1;

            // There is no break, so the last matching slot wins.
            for (int i = 0; i < this.formation.Cards.Length; i++)
            {
                if (this.formation.Cards[i].CardData != null && this.formation.Cards[i].CardData.nIdx == source.CardData.nIdx)
                {
                    originSourceIdx = i;
                }
            }

            if (originSourceIdx >= 0)
            {
                this.formation.Cards[originSourceIdx].Init(target.Key, target.CardData, target.Exp, false);
            }

            target.Init(source.Key, source.CardData, source.Exp, false);
        }

        // Rebuilds the saved keys from the formation after every change, so PlayerPrefs follows
        // the slots.
        int[] keys = new int[ChallengeDeckPanel.DeckCardMax];

        int length = Mathf.Min(this.formation.cards.Length, ChallengeDeckPanel.DeckCardMax);

        for (int i = 0; i < length; i++)
        {
            keys[i] = this.formation.cards[i].Key;
        }

        SetKey(keys);

        AudioManager.Instance.playSoundEffect(this.changeClip, 1f);
    }

    #endregion

    /// <summary>
    /// Runs its checks in order and stops at the first failure with a popup. No challenge for today
    /// returns to the main panel with the stack cleared; run records from a different challenge key
    /// go back one panel; then come missing mission data, a hangar over capacity and an empty
    /// leader slot.
    /// </summary>
    public void OnClickStartBtn()
    {
        _ChallengeInfo todayInfo = ChallengeInfoData.Instance.TodayInfo();
        if (todayInfo == null)
        {
            CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Challenge_Title_Label), LanguageData.UIString(LanguageKey.Challenge_NoChallengeInfo_PopupDesc), null, () =>
            {
                MainMenuPanelManager.Instance.StackClear();
                MainMenuPanelManager.Instance.ChangePanelWithoutStack(PanelNames.PANEL_MAIN);
            });
            return;
        }

        string challengeInfoKey = todayInfo.szKey;

        if (UserData.Instance.ChallengeUserCards.Count > 0 && challengeInfoKey != UserData.Instance.ChallengeInfoKey)
        {
            CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Challenge_Title_Label), LanguageData.UIString(LanguageKey.Challenge_ChallengeInfoError_PopupDesc), null, () =>
            {
                MainMenuPanelManager.Instance.ChangePrevPanel();
            });
            return;
        }

        // The saved stage is clamped into the challenge range. ChallengeMissions maps a stage to a
        // 1-based mission number, so stage 3 reads index 2; without loaded missions, mission 1 is
        // used.
        int stageIdx = Mathf.Clamp(UserData.Instance.ChallengeStage, GlobalVariables.ChallengeStageStart, GlobalVariables.ChallengeStageEnd);

        int missionIdx = 1;

        if (ChallengePanel.ChallengeMissions != null)
        {
            missionIdx = ChallengePanel.ChallengeMissions[stageIdx - 1];
        }

        int waveIdx = UserData.Instance.ChallengeWave;

        GlobalVariables.Instance.MissionType = MissionType.Challenge;
        GlobalVariables.Instance.ChallengeStageIdx = stageIdx;
        GlobalVariables.Instance.ChallengeMissionIdx = missionIdx;
        GlobalVariables.Instance.ChallengeWaveIdx = waveIdx;

        MissionInfozData mission = GameData.missions.GetChallengeMission(stageIdx, missionIdx);

        System.Collections.Generic.List<MissionData> missionDatas = ResourceManager.Instance.LoadChallengeDirect(stageIdx);

        if (mission == null)
        {
            CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.MissionStart_Error_MissionDataTitle),
                                          LanguageData.UIString(LanguageKey.MissionStart_Error_MissionDataDesc), null, null);
            return;
        }

        if (UserData.Instance.Cards.Count > UserData.Instance.CardMax)
        {
            MainMenuPanelManager.Instance.HangarFullPopup.Show();
            return;
        }

        if (this.formation.cards[0].CardData == null)
        {
            CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.MissionStart_Error_CardDeckTitle),
                                          LanguageData.UIString(LanguageKey.MissionStart_Error_CardDeckLeaderDesc), null, null);
            return;
        }

        #region Wing

        // Each per-slot array is one longer than the formation, and its extra last entry is filled
        // with -2 or empty values below.
        int length = GlobalVariables.CardMaxInFormation;

        int[] baseCardIdxs = new int[length + 1];
        int[] cardIdxs = new int[length + 1];
        int[] cardLevels = new int[length + 1];
        int[] cardLucks = new int[length + 1];
        _CardWingman[] cardWingmans = new _CardWingman[length + 1];
        UserCardData[] userCards = new UserCardData[length + 1];

        System.Collections.Generic.List<_ChallengeCard> cards = new System.Collections.Generic.List<_ChallengeCard>();

        // A filled slot copies its card data, and a card type with no run record yet gets a new
        // record with HP 1 and SP 0. An empty slot gets -1 when it lies within the user's
        // CardInDeck and -2 beyond it.
        for (int i = 0; i < length; i++)
        {
            int cardKey = this.formation.cards[i].Key;
            if (cardKey >= 0)
            {
                int cardIdx = this.formation.cards[i].CardData.nIdx;
                int level = this.formation.cards[i].Level;
                cardIdxs[i] = cardIdx;
                baseCardIdxs[i] = this.formation.cards[i].CardData.nBaseCardIdx;
                cardLevels[i] = level;

                UserCardData userCard = UserData.Instance.GetCard(cardKey);
                cardLucks[i] = userCard != null ? userCard.lucky : 0;
                cardWingmans[i] = userCard != null ? userCard.wingman : null;
                
                if (!UserData.Instance.ChallengeUserCards.ContainsKey(cardIdx))
                {
                    _ChallengeCard card = new _ChallengeCard();
                    card.nPlayerCardInfoIdx = cardIdx;
                    card.nIdx = cardKey;
                    card.nSP = 0;
                    card.nHP = 1;
                    cards.Add(card);
                }

                userCards[i] = userCard;
            }
            else
            {
                if (i < UserData.Instance.CardInDeck)
                {
                    cardIdxs[i] = -1;
                    cardLevels[i] = 0;
                    cardLucks[i] = 0;
                    cardWingmans[i] = null;
                    userCards[i] = null;
                }
                else
                {
                    cardIdxs[i] = -2;
                    cardLevels[i] = 0;
                    cardLevels[i] = 0;
                    cardWingmans[i] = null;
                    userCards[i] = null;
                }
            }
        }

        cardIdxs[length] = -2;
        cardLevels[length] = 0;
        cardLucks[length] = 0;
        cardWingmans[length] = null;
        userCards[length] = null;

        GlobalVariables.Instance.BaseCardIdxz = baseCardIdxs;
        GlobalVariables.Instance.CardIdxz = cardIdxs;
        GlobalVariables.Instance.CardLevelz = cardLevels;
        GlobalVariables.Instance.CardLuckz = cardLucks;
        GlobalVariables.Instance.CardWingmanz = cardWingmans;
        GlobalVariables.Instance.UserCards = userCards;

        // Every existing run record is appended after the new ones, so the request carries the
        // whole run state.
        foreach (var card in UserData.Instance.ChallengeUserCards.Values)
        {
            _ChallengeCard info = new _ChallengeCard();
            info.nIdx = card.Idx;
            info.nPlayerCardInfoIdx = card.CardInfoIdx;
            info.nHP = card.HP;
            info.nSP = card.SP;
            cards.Add(info);
        }

        #endregion

        LoadingSpinner.Instance.Show();
        // On a successful reply the mission is looked up again and loaded. A null reply only hides
        // the spinner, and a failed result shows a network error.
        NetworkManager.ChallengeUpdate(challengeInfoKey, stageIdx, waveIdx, UserData.Instance.ChallengeBestScore, UserData.Instance.ChallengeScores, cards, (p) =>
        {
            LoadingSpinner.Instance.Hide();

            MSGSM_ChallengeMissionUpdate info = p as MSGSM_ChallengeMissionUpdate;
            if (info == null)
            {
                return;
            }

            if (!info.MSGHeader.bResult)
            {
                CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Error_Title), LanguageData.UIString(LanguageKey.GameStart_NetworkError_Desc), null, null);
                return;
            }

            MissionInfozData missionData = GameData.missions.GetChallengeMission(stageIdx, missionIdx);

            if (missionData != null)
            {
                ResourceManager.Instance.LoadMission(missionData.nIdx);
            }
        });
    }
}
