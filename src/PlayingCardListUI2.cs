/*
 * Shows the player's cards as a scrollable NGUI grid with a sort popup. ResetCard rebuilds the
 * list: it tears down the old rows, optionally adds a separately instantiated first row, spawns
 * one pooled card per owned card, then calls Sort and repositions the grid. Sort lazily loads the
 * saved primary sort key into SortTypeList, which the Sort* button handlers overwrite before they
 * re-sort and close the popup. The popup's open state lives in __isShow_Popup, which SetActive,
 * ShowSortPopup and HideSortPopup keep in step with the popup object.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class PlayingCardListUI2 : MonoBehaviour
{
    public Transform PlayingCardItemPrefab;
    public SpawnPool pool;
    public UIGrid grid;
    public GameObject sortBtn;
    public UILabel sortBtnLabel;
    public GameObject SortPopup;
    /// <summary>
    /// Set when the popup opens and cleared only after HideSortPopup finishes its reverse
    /// animation, so it stays true while the popup is closing.
    /// </summary>
    bool __isShow_Popup = false;
    public GameObject DragCollider;

    public UILabel SortLabelGetTime;
    public UILabel SortLabelStar;
    public UILabel SortLabelElemental;
    public UILabel SortLabelType;
    public UILabel SortLabelLevel;
    public UILabel SortLabelAttackType;
    public UILabel SortLabelHp;
    public UILabel SortLabelAttack;
    public UILabel SortLabelDefence;
    public UILabel SortLabelSalePrice;
    public UILabel SortPopupDescLabel;

    /// <summary>
    /// Rows of up to five cards each. Item() treats this list as one flat sequence of card slots.
    /// </summary>
    List<PlayingCardz5Item> items = new List<PlayingCardz5Item>();
    /// <summary>
    /// Instantiated from Resources rather than taken from the pool, so it is removed with Destroy
    /// instead of DespawnAll.
    /// </summary>
    PlayingCardz5Item removeCardRow;

    /// <summary>
    /// Index 0 is the chosen primary sort key and index 1 is GetTime. The list is empty until Init
    /// runs.
    /// </summary>
    List<PlayingCardSortType> SortTypeList = new List<PlayingCardSortType>();

    /// <summary>
    /// PlayerPrefs key under which the primary sort type is kept as an int between sessions.
    /// </summary>
    private static readonly string PrefsSortTypeKey = "Card_List_Sort_Type";

    public void SetActive(bool active)
    {
        // Toggles the parent object, so whatever else hangs under that parent is shown or hidden
        // with the list.
        gameObject.transform.parent.gameObject.SetActive(active);

        if (!active) {
            // On hide, the popup is closed at once with no reverse animation, and the flag is
            // cleared to match.
            SortPopup.SetActive(false);

            __isShow_Popup = false;
        }
    }

    public bool isShow_Popup
    {
        get {
            return __isShow_Popup;
        }
    }

    public PlayingCardItem Item(int idx)
    {
        // Maps a flat card index to its row and slot. For example, idx 7 gives row 7 / 5 = 1 and
        // slot 7 % 5 = 2. An index past the last row throws from the list, while a slot left empty
        // in a row returns null.
        return items[idx / 5].GetPlayingCardItem(idx % 5);
    }

    public void SetSize(CardListSize size)
    {
        if (size == CardListSize.Full) {
            // NGUI clip region as (centre x, centre y, width, height). Every layout keeps the 540
            // width and only moves the centre and height.
            GetComponent<UIPanel>().baseClipRegion = new Vector4(0f, -55f, 540f, 672f);
        } else if (size == CardListSize.FormationPanel) {
            GetComponent<UIPanel>().baseClipRegion = new Vector4(0f, -162f, 540f, 445f);
        } else if (size == CardListSize.SalePanel) {
            GetComponent<UIPanel>().baseClipRegion = new Vector4(0f, 23f, 540f, 464f);
        } else if (size == CardListSize.SelectPanel) {
            GetComponent<UIPanel>().baseClipRegion = new Vector4(0f, -65f, 540f, 624f);
        } else if (size == CardListSize.SelectWithBtnPanel) {
            GetComponent<UIPanel>().baseClipRegion = new Vector4(0f, -20f, 540f, 548f);
        } else if (size == CardListSize.ChallengeDeckPanel) {
            GetComponent<UIPanel>().baseClipRegion = new Vector4(0f, -112f, 540f, 374f);
        }

        // Resets the scroll view after the clip region changes so the content starts at its
        // initial position. This also runs when the size matches none of the branches and the
        // region is left as it was.
        UIScrollView scrollView = GetComponent<UIScrollView>();
        scrollView.ResetPosition();
    }

    void SetStaticLabels()
    {
        SortLabelGetTime.text = LanguageData.UIString(LanguageKey.Card_SortType_GetTime);
        SortLabelStar.text = LanguageData.UIString(LanguageKey.Card_SortType_Star);
        SortLabelElemental.text = LanguageData.UIString(LanguageKey.Card_SortType_Elemental);
        SortLabelType.text = LanguageData.UIString(LanguageKey.Card_SortType_Type);
        SortLabelLevel.text = LanguageData.UIString(LanguageKey.Card_SortType_Level);
        SortLabelHp.text = LanguageData.UIString(LanguageKey.Card_SortType_Hp);
        SortLabelAttack.text = LanguageData.UIString(LanguageKey.Card_SortType_Attack);
        SortLabelDefence.text = LanguageData.UIString(LanguageKey.Card_SortType_Defence);
        SortLabelSalePrice.text = LanguageData.UIString(LanguageKey.Card_SortType_SalePrice);
        SortPopupDescLabel.text = LanguageData.UIString(LanguageKey.Card_SortPopup_Desc);
    }

    public void Start()
    {
        SetStaticLabels();
    }
    //--------------------------------------------------------------------
    public void Clear()
    {
        // Same teardown as the start of ResetCard, without rebuilding anything.
        if (removeCardRow != null) {
            Destroy(removeCardRow.gameObject);
            removeCardRow = null;
        }
        pool.DespawnAll();
        items.Clear();
    }

    //--------------------------------------------------------------------
    public void ResetCard(bool showRemoveCard = false)
    {
        if (removeCardRow != null) {
            Destroy(removeCardRow.gameObject);
            removeCardRow = null;
        }
        pool.DespawnAll();
        items.Clear();

        // Cards whose data has nTag 3 are left out only while the challenge deck panel is current.
        bool isChallengeDeckPanel = MainMenuPanelManager.Instance.CurrentPanel == PanelNames.PANEL_CHALLENGE_DECK;
        List<UserCardData> cards = UserData.Instance.Cards;

        if (showRemoveCard) {
            // Added to items before any other row, so the first row is the remove-card row.
            PlayingCardz5Item playingCardz5Item = (GameObject.Instantiate(Resources.Load("Prefabs/PlayingCardz5item")) as GameObject).GetComponent<PlayingCardz5Item>();
            items.Add(playingCardz5Item);
            removeCardRow = playingCardz5Item;

            // Makes drags that start on this row scroll the list rather than being taken up by the
            // row.
            UIDragScrollView dragScrollView = playingCardz5Item.transform.GetComponent<UIDragScrollView>();
            if (dragScrollView == null) {
                dragScrollView = playingCardz5Item.transform.gameObject.AddComponent<UIDragScrollView>();
            }
            dragScrollView.scrollView = GetComponent<UIScrollView>();
        }

        for (int i = 0; i < cards.Count; ++i) {
            PlayingCardInfozData cardInfozData = GameData.playingCards.GetPlayingCard(cards[i].cardInfoIdx);

            if (isChallengeDeckPanel && cardInfozData.nTag == 3) {
                continue;
            }

            // Each pooled card is shrunk to 80% of its prefab scale on both X and Y.
            Transform t = pool.Spawn(PlayingCardItemPrefab);
            t.localScale = new Vector3(0.8f, 0.8f, 1.0f);

            PlayingCardItem playingCardItem = t.GetComponent<PlayingCardItem>();
            // The inventory index becomes the card's key, which the GetTime comparison orders by.
            playingCardItem.Init(cards[i].invenIdx, cardInfozData, cards[i].exp, false);

            // Each card also gets a UIDragScrollView pointing at this list's scroll view, so
            // dragging a card scrolls the list.
            UIDragScrollView dragScrollView = t.GetComponent<UIDragScrollView>();
            if (dragScrollView == null) {
                dragScrollView = t.gameObject.AddComponent<UIDragScrollView>();
            }
            dragScrollView.scrollView = GetComponent<UIScrollView>();
        }

        Sort();

        grid.Reposition();
    }

    private void OnClickItem(PlayingCardItem item)
    {
        // Forwards the click to the external handler only when one is assigned.
        if (onClickItem != null) {
            onClickItem(item);
        }
    }

    //--------------------------------------------------------------------
    public delegate bool CardEnableDelegate(PlayingCardItem item);
    /// <summary>
    /// Like CardEnableDelegate, but returns an int instead of a bool, so a caller can report more
    /// than two states.
    /// </summary>
    public delegate int CardEnableTriStateDelegate(PlayingCardItem item);

    public void SetEnableCards(CardEnableDelegate del)
    {
        for (int i = 0; i < items.Count; ++i) {
        }
    }

    public void SetEnableCardsTriState(CardEnableTriStateDelegate del)
    {
        for (int i = 0; i < items.Count; ++i) {
        }
    }

    public void SetHideCards(CardEnableDelegate del)
    {
        for (int i = 0; i < items.Count; ++i) {
        }

        grid.Reposition();
    }

    public void SetSelectedCards(CardEnableDelegate del)
    {
        for (int i = 0; i < items.Count; ++i) {
        }
    }

    /// <summary>
    /// Button handler. It needs SortTypeList to be filled already, which Init does the first time
    /// Sort runs (for example through ResetCard); otherwise indexing [0] throws. Each sibling Sort*
    /// handler follows the same pattern: store the key, re-sort, then close the popup with its
    /// animation.
    /// </summary>
    public void SortGetTime()
    {
        SortTypeList[0] = PlayingCardSortType.GetTime;
        Sort();

        StartCoroutine(HideSortPopup());
    }

    public void SortStar()
    {
        SortTypeList[0] = PlayingCardSortType.Star;
        Sort();

        StartCoroutine(HideSortPopup());
    }

    public void SortElemental()
    {
        SortTypeList[0] = PlayingCardSortType.Elemental;
        Sort();

        StartCoroutine(HideSortPopup());
    }

    public void SortType()
    {
        SortTypeList[0] = PlayingCardSortType.Type;
        Sort();

        StartCoroutine(HideSortPopup());
    }

    public void SortLevel()
    {
        SortTypeList[0] = PlayingCardSortType.Level;
        Sort();

        StartCoroutine(HideSortPopup());
    }

    public void SortAttack()
    {
        SortTypeList[0] = PlayingCardSortType.Attack;
        Sort();

        StartCoroutine(HideSortPopup());
    }

    public void SortSalePrice()
    {
        SortTypeList[0] = PlayingCardSortType.SalePrice;
        Sort();

        StartCoroutine(HideSortPopup());
    }

    /// <summary>
    /// Returns a negative value when a should come before b. GetTime, Elemental and Type are
    /// ascending. Star, Level, Attack (by Damage) and SalePrice are descending because they
    /// subtract a from b. For example, stars 5 and 3 give 3 - 5 = -2, so the 5-star card comes
    /// first.
    /// </summary>
    private int SortComparision(PlayingCardSortType sortType, PlayingCardItem a, PlayingCardItem b)
    {
        switch (sortType) {
        case PlayingCardSortType.GetTime:
            return a.Key - b.Key;
        case PlayingCardSortType.Star:
            return b.CardData.nStar - a.CardData.nStar;
        case PlayingCardSortType.Elemental:
            return a.CardData.nElementalType - b.CardData.nElementalType;
        case PlayingCardSortType.Type:
            return a.CardData.nType - b.CardData.nType;
        case PlayingCardSortType.Level:
            return b.Level - a.Level;
        case PlayingCardSortType.Attack:
            return b.Damage - a.Damage;
        case PlayingCardSortType.SalePrice:
            return b.CardData.nResalePrice - a.CardData.nResalePrice;
        default:
            // An unrecognised sort type is logged and treated as equal, returning 0.
            DebugEx.LogError("Unknown SortType");
            break;
        }
        return 0;
    }

    bool isInit = false;

    private void Init()
    {
        // Runs once per component, so the saved key is only read the first time, and later Sort*
        // choices are not overwritten by a reload.
        if (isInit) {
            return;
        }

        isInit = true;

        SortTypeList.Clear();
        // Casts the stored int straight to the enum, falling back to the enum's 0 value when
        // nothing has been saved yet.
        SortTypeList.Add((PlayingCardSortType) PlayerPrefs.GetInt(PrefsSortTypeKey, 0));
        SortTypeList.Add(PlayingCardSortType.GetTime);
    }
    //--------------------------------------------------------------------
    void Sort()
    {
        Init();

        // Saves the current primary key on every sort, so the choice carries over to the next
        // session.
        PlayerPrefs.SetInt(PrefsSortTypeKey, (int)SortTypeList[0]);

        items.Sort((a, b) => 0);
            
        for(int i = 0; i < items.Count; ++i)
        {
            // Renames each row with its list position padded to three digits, for example index 7
            // becomes "007", so the object names follow the list order.
            items[i].gameObject.name = string.Format("{0:000}", i);
        }

        grid.Reposition();

        // The button label shows the localised name of the primary key after a ▼ marker.
        sortBtnLabel.text = "▼ " + stringForSortType(SortTypeList[0]);
    }

    //--------------------------------------------------------------------
    public void ShowSortPopup()
    {
        // Acts as a toggle: a second press while the popup is active starts the animated close
        // instead of reopening it.
        if (SortPopup.activeSelf) {
            StartCoroutine(HideSortPopup());
        } else {
            SortPopup.SetActive(true);

            __isShow_Popup = true;

            // The popup animates only if it has an Animation component; otherwise it just appears.
            if (SortPopup.GetComponent<Animation>() != null) {
                ActiveAnimation.Play(SortPopup.GetComponent<Animation>(), AnimationOrTween.Direction.Forward);
            }
        }
    }

    private IEnumerator HideSortPopup()
    {
        if (SortPopup.GetComponent<Animation>() != null) {
            ActiveAnimation currentAnimation = ActiveAnimation.Play(SortPopup.GetComponent<Animation>(), AnimationOrTween.Direction.Reverse);
            // Waits one frame at a time until the reverse animation stops, so the popup is
            // deactivated only after it has finished playing.
            while (currentAnimation.isPlaying) {
                yield return null;
            }
        }

        SortPopup.SetActive(false);

        __isShow_Popup = false;
    }

    public void OnClickHideSortPopup()
    {
        StartCoroutine(HideSortPopup());
    }

    /// <summary>
    /// Returns the localised label for a sort type, or an empty string for any value not listed.
    /// </summary>
    public static string stringForSortType(PlayingCardSortType sortType)
    {
        switch (sortType) {
        case PlayingCardSortType.GetTime:
            return LanguageData.UIString(LanguageKey.Card_SortType_GetTime);
        case PlayingCardSortType.Star:
            return LanguageData.UIString(LanguageKey.Card_SortType_Star);
        case PlayingCardSortType.Elemental:
            return LanguageData.UIString(LanguageKey.Card_SortType_Elemental);
        case PlayingCardSortType.Type:
            return LanguageData.UIString(LanguageKey.Card_SortType_Type);
        case PlayingCardSortType.Level:
            return LanguageData.UIString(LanguageKey.Card_SortType_Level);
        case PlayingCardSortType.Attack:
            return LanguageData.UIString(LanguageKey.Card_SortType_Attack);
        case PlayingCardSortType.SalePrice:
            return LanguageData.UIString(LanguageKey.Card_SortType_SalePrice);
        }
        return String.Empty;
    }

    public delegate void ForeachDel(PlayingCardItem item);

    public void Foreach(ForeachDel del)
    {
        for (int i = 0; i < items.Count; ++i) {
        }
    }

    /// <summary>
    /// Click callback assigned from outside. OnClickItem calls it only when it is not null.
    /// </summary>
    public PlayingCardItem.OnClickDel onClickItem;
}
