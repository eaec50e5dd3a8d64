/*
 * Builds and maintains a scrollable NGUI grid of pooled card items: one per owned user card, plus
 * an optional leading "remove" entry, which the player can re-sort through a popup. ResetCard
 * respawns every item and then calls Sort. Sort orders the items by the single sort type chosen
 * with a Sort* button, or by the type saved in PlayerPrefs, renames them in that order and saves
 * the type back. SetSize picks a fixed panel position and clip region for each list size, and
 * LateUpdate re-applies them every frame. Callers filter, select or visit items through delegates,
 * and item clicks are forwarded to onClickItem.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayingCardListUI : MonoBehaviour
{
	public Transform PlayingCardItemPrefab;
	public SpawnPool pool;
	public UIGrid grid;

	#region WidgetSortBtn
	public GameObject sortBtn;
	public UILabel sortBtnLabel;

	public GameObject SortPopup;
	public UILabel SortLabelGetTime;
	public UILabel SortLabelStar;
	public UILabel SortLabelElemental;
    public UILabel SortLabelType;
	public UILabel SortLabelLevel;
	public UILabel SortLabelHp;
	public UILabel SortLabelAttack;

	public UILabel SortLabelSalePrice;
    public UILabel SortLabelEnchantExp;
	public UILabel SortLabelLocking;
	public UILabel SortPopupDescLabel;

	/// <summary>
	/// Set true by ShowSortPopup; cleared at the end of HideSortPopup and by SetActive(false).
	/// </summary>
	private bool __isShow_Popup = false;
	public bool isShow_Popup { get { return __isShow_Popup; } }
	#endregion

	#region Effect
	public GameObject DragCollider;
	/// <summary>
	/// Local position of DragCollider captured in SetSize; LateUpdate writes it back every frame,
	/// so any movement of the collider is undone.
	/// </summary>
	private Vector3 posDrag = new Vector3();

	[HideInInspector]
	public UIPanel panel;
	/// <summary>
	/// Copy of the baseClipRegion chosen by SetSize; LateUpdate re-applies it every frame.
	/// </summary>
	private Vector4 clipRegion = new Vector4();
	#endregion

	public UILabel lbl_Check;

	/// <summary>
	/// PlayerPrefs key holding the last primary sort type as an int; Init and Sort read it, and
	/// every Sort call writes it.
	/// </summary>
	private static readonly string PrefsSortTypeKey = "Card_List_Sort_Type";

	private List<PlayingCardItem> items = new List<PlayingCardItem>();
	/// <summary>
	/// Pending sort keys: each Sort* method puts exactly one entry here, and Sort consumes the list
	/// and clears it. A non-empty list is also how HideSortPopup tells that a sort is about to run.
	/// </summary>
	private List<PlayingCardSortType> SortTypeList = new List<PlayingCardSortType>();

	/// <summary>
	/// Indexes the current sorted order, so the remove entry, when present, is index 0; an index
	/// out of range throws from the List indexer.
	/// </summary>
	public PlayingCardItem Item(int idx)
	{
		return items[idx];
	}

    /// <summary>
    /// The parent object is toggled, not this one; when hiding, the popup is closed at once with no
    /// reverse animation.
    /// </summary>
    public void SetActive(bool active)
    {
        transform.parent.gameObject.SetActive(active);

        if (!active) {
			SortPopup.SetActive(active);
			__isShow_Popup = active;
		}
    }

	/// <summary>
	/// Each size writes the same number with opposite signs into localPosition.y and clipOffset.y
	/// (e.g. SalePanel: -19 and 19), which is the pairing LateUpdate keeps. A size not listed
	/// leaves the panel as it is, but its current region is still copied into clipRegion.
	/// </summary>
	public void SetSize(CardListSize size)
	{
		// Captures where the collider currently sits so LateUpdate can hold it there after the
		// panel moves.
		if (DragCollider != null)
		{
			posDrag.x = DragCollider.transform.localPosition.x;
			posDrag.y = DragCollider.transform.localPosition.y;
			posDrag.z = DragCollider.transform.localPosition.z;
		}

		// SetSize can run before Start has cached the panel.
		if (panel == null)
		{
			panel = GetComponent<UIPanel>();
		}

		if (size == CardListSize.Full)
		{
			transform.localPosition = new Vector3(0, 7, 0);
			panel.clipOffset = new Vector2(0, -7);
			panel.baseClipRegion = new Vector4() { x = 0, y = -55, z = 540, w = 672 };
		}
		else if (size == CardListSize.FormationPanel)
		{
			transform.localPosition = new Vector3(0, -213.5f, 0);
			panel.clipOffset = new Vector2(0, 213.5f);
			panel.baseClipRegion = new Vector4() { x = 0, y = -162, z = 540, w = 445 };
		}
		else if (size == CardListSize.SalePanel)
		{
			transform.localPosition = new Vector3(0, -19, 0);
			panel.clipOffset = new Vector2(0, 19);
			panel.baseClipRegion = new Vector4() { x = 0, y = 23, z = 540, w = 464 };
		}
		else if (size == CardListSize.SelectPanel)
		{
			transform.localPosition = new Vector3(0, -31.5f, 0);
			panel.clipOffset = new Vector2(0, 31.5f);
			panel.baseClipRegion = new Vector4() { x = 0, y = -60, z = 540, w = 605 };
		}
        else if (size == CardListSize.SelectWithBtnPanel)
        {
            transform.localPosition = new Vector3(0, -20, 0);
            panel.clipOffset = new Vector2(0, 20);
            panel.baseClipRegion = new Vector4() { x = 0, y = -20, z = 540, w = 530 };
        }
		else if (size == CardListSize.ChallengeDeckPanel)
		{
			transform.localPosition = new Vector3(0, -199f, 0);
			panel.clipOffset = new Vector2(0, 199f);
			panel.baseClipRegion = new Vector4() { x = 0, y = -112f, z = 540, w = 374f };
		}

		// Saved so that LateUpdate can restore this region if the scroll view or panel changes it
		// later.
		clipRegion.x = panel.baseClipRegion.x;
		clipRegion.y = panel.baseClipRegion.y;
		clipRegion.z = panel.baseClipRegion.z;
		clipRegion.w = panel.baseClipRegion.w;

		// Assumes a UIScrollView on the same object; ResetPosition brings the content back into
		// view after the clip region changed.
		UIScrollView scrollView = GetComponent<UIScrollView>();
		scrollView.ResetPosition();
	}

	/// <summary>
	/// Applies the font and localized text to the sort popup labels; Start also registers this
	/// method in LabelUpdateDelegate so it can be re-run through that dictionary.
	/// </summary>
	private void SetLabel()
	{
		SortLabelGetTime.SetFont();
		SortLabelStar.SetFont();
		SortLabelElemental.SetFont();
        SortLabelType.SetFont();
		SortLabelLevel.SetFont();
		SortLabelAttack.SetFont();
		SortLabelSalePrice.SetFont();
        SortLabelEnchantExp.SetFont();
		SortLabelLocking.SetFont();
		SortPopupDescLabel.SetFont();

		SortLabelGetTime.text = LanguageData.UIString(LanguageKey.Card_SortType_GetTime);
		SortLabelStar.text = LanguageData.UIString(LanguageKey.Card_SortType_Star);
		SortLabelElemental.text = LanguageData.UIString(LanguageKey.Card_SortType_Elemental);
        SortLabelType.text = LanguageData.UIString(LanguageKey.Card_SortType_Type);
		SortLabelLevel.text = LanguageData.UIString(LanguageKey.Card_SortType_Level);
		SortLabelAttack.text = LanguageData.UIString(LanguageKey.Card_SortType_Attack);
		SortLabelSalePrice.text = LanguageData.UIString(LanguageKey.Card_SortType_SalePrice);
        SortLabelEnchantExp.text = LanguageData.UIString(LanguageKey.Card_SortType_EnchantExp);
		SortLabelLocking.text = LanguageData.UIString(LanguageKey.Card_SortType_Locking);
		SortPopupDescLabel.text = LanguageData.UIString(LanguageKey.Card_SortPopup_Desc);
	}

	// Use this for initialization
	public void Start()
	{
		if (lbl_Check != null)
		{
			lbl_Check.gameObject.SetActive(false);
		}

		SetLabel();

		// Because the key is a fixed string, only the first instance to start registers its
		// SetLabel, and OnDestroy removes the entry under that same key whichever instance is
		// destroyed.
		if (!GlobalVariables.Instance.LabelUpdateDelegate.ContainsKey("PlayingCardListUI"))
		{
			GlobalVariables.Instance.LabelUpdateDelegate.Add("PlayingCardListUI", SetLabel);
		}

		panel = GetComponent<UIPanel>();
	}

	void OnDestroy()
	{
		GlobalVariables.Instance.LabelUpdateDelegate.Remove("PlayingCardListUI");
	}


	/// <summary>
	/// Runs after the frame's updates, so it overrides changes made elsewhere that frame: the clip
	/// region returns to what SetSize chose, and localPosition.y is forced to -clipOffset.y (offset
	/// 213.5 gives position -213.5).
	/// </summary>
	public void LateUpdate()
	{
		if (DragCollider != null)
		{
			DragCollider.transform.localPosition = posDrag;
		}
		//윈도우 크기 고정
		if (panel != null)
		{
			panel.baseClipRegion = clipRegion;
			transform.localPosition = new Vector3(0, panel.clipOffset.y * -1, 0);
		}
	}

	/// <summary>
	/// Returns every spawned object to the pool and empties the list; nothing is shown until
	/// ResetCard runs again.
	/// </summary>
	public void Clear()
	{
		pool.DespawnAll();
		items.Clear();
	}

	/// <summary>
	/// Rebuilds the list from UserData cards, reusing pooled instances; any earlier enable, select
	/// or hide state is reset on every item.
	/// </summary>
	public void ResetCard(bool showRemoveCard = false)
	{
		pool.DespawnAll();
		items.Clear();

		List<UserCardData> usercards = UserData.Instance.Cards;

		// The remove entry is added first, and the comparer in Sort keeps it in front whatever the
		// sort type.
		if (showRemoveCard)
		{
			Transform cardTransform = pool.Spawn(PlayingCardItemPrefab);
			cardTransform.localScale = new Vector3(0.8f, 0.8f, 1);

			PlayingCardItem card = cardTransform.GetComponent<PlayingCardItem>();
			card.InitRemove();
			card.SetEnable(true);
			card.SetSelected(false);
			card.SetDead(false);
			card.onClickDel = OnClickItem;
			items.Add(card);

			// A pooled instance may already carry UIDragScrollView from an earlier spawn, so it is
			// added only when missing; binding it to this scroll view lets a drag that starts on a
			// card scroll the list.
			UIDragScrollView dragScrollView = cardTransform.GetComponent<UIDragScrollView>();
			if (dragScrollView == null)
			{
				dragScrollView = cardTransform.gameObject.AddComponent<UIDragScrollView>();
			}
			dragScrollView.scrollView = this.GetComponent<UIScrollView>();
		}

        for (int i = 0; i < usercards.Count; i++)
        {
			// data is dereferenced on the next line, so GetPlayingCard must return an entry for
			// every owned card.
			PlayingCardInfozData data = GameData.playingCards.GetPlayingCard(usercards[i].cardInfoIdx);
			if (MainMenuPanelManager.Instance.CurrentPanel == PanelNames.PANEL_CHALLENGE_DECK && data.nTag == 3) //챌린지 모드의 카드면 리스트에 등록X
				continue;

			Transform cardTransform = pool.Spawn(PlayingCardItemPrefab);
            cardTransform.localScale = new Vector3(0.8f, 0.8f, 1);

            PlayingCardItem card = cardTransform.GetComponent<PlayingCardItem>();
			card.Init(usercards[i].invenIdx, data, usercards[i].exp, usercards[i].locking);
            card.SetEnable(true);
            card.SetSelected(false);
            card.SetDead(false);
            card.onClickDel = OnClickItem;
			items.Add(card);

            UIDragScrollView dragScrollView = cardTransform.GetComponent<UIDragScrollView>();
            if (dragScrollView == null)
            {
                dragScrollView = cardTransform.gameObject.AddComponent<UIDragScrollView>();
            }
            dragScrollView.scrollView = this.GetComponent<UIScrollView>();
        }

		// SortTypeList is empty here, so Sort falls back to the sort type stored in PlayerPrefs.
		Sort();
		grid.Reposition();
    }


	/// <summary>
	/// Per-item predicates used by the SetEnable/SetHide/SetSelected helpers; the tri-state form
	/// returns an int that goes straight to SetEnableTriState.
	/// </summary>
	public delegate bool CardEnableDelegate(PlayingCardItem item);
	public delegate int CardEnableTriStateDelegate(PlayingCardItem item);

	/// <summary>
	/// External click handler; while it is null, item clicks are ignored.
	/// </summary>
	public PlayingCardItem.OnClickDel onClickItem = null;

	private void OnClickItem(PlayingCardItem item)
	{
		if (onClickItem != null)
			onClickItem(item);
	}

	/// <summary>
	/// Calls del once for each item in the current order, the remove entry included.
	/// </summary>
	public void SetEnableCards(CardEnableDelegate del)
	{
		for (int i = 0; i < items.Count; i++)
		{
			items[i].SetEnable(del(items[i]));
		}
	}

	public void SetEnableCardsTriState(CardEnableTriStateDelegate del)
	{
		for (int i = 0; i < items.Count; i++)
		{
			items[i].SetEnableTriState(del(items[i]));
		}
	}

	/// <summary>
	/// Only deactivates items and never reactivates them; they stay hidden until the next Sort,
	/// which sets every item active again.
	/// </summary>
	public void SetHideCards(CardEnableDelegate del)
	{
		for (int i = 0; i < items.Count; i++)
		{
			if (del(items[i]) == true)
				items[i].gameObject.SetActive(false);
		}
		grid.Reposition();
	}

	public void SetSelectedCards(CardEnableDelegate del)
	{
		for (int i = 0; i < items.Count; i++)
		{
			items[i].SetSelected(del(items[i]));
		}
	}

	/// <summary>
	/// Every Sort* method follows this order. StartCoroutine runs HideSortPopup up to its first
	/// yield at once, so it still sees the one pending key and deactivates all items; Sort then
	/// reactivates them and clears the list.
	/// </summary>
	public void SortGetTime()
	{
		SortTypeList.Clear();
		SortTypeList.Add(PlayingCardSortType.GetTime);

		StartCoroutine(HideSortPopup());
		Sort();
	}

	public void SortStar()
	{
		SortTypeList.Clear();
		SortTypeList.Add(PlayingCardSortType.Star);

		StartCoroutine(HideSortPopup());
		Sort();
	}

	public void SortElemental()
	{
		SortTypeList.Clear();
		SortTypeList.Add(PlayingCardSortType.Elemental);

		StartCoroutine(HideSortPopup());
		Sort();
	}
    
    public void SortType()
    {
        SortTypeList.Clear();
        SortTypeList.Add(PlayingCardSortType.Type);

        StartCoroutine(HideSortPopup());
        Sort();
    }

    public void SortLevel()
	{
		SortTypeList.Clear();
		SortTypeList.Add(PlayingCardSortType.Level);

		StartCoroutine(HideSortPopup());
		Sort();
	}

	public void SortAttack()
	{
		SortTypeList.Clear();
		SortTypeList.Add(PlayingCardSortType.Attack);

		StartCoroutine(HideSortPopup());
		Sort();
	}

	public void SortSalePrice()
	{
		SortTypeList.Clear();
		SortTypeList.Add(PlayingCardSortType.SalePrice);

		StartCoroutine(HideSortPopup());
		Sort();
	}

    public void SortEnchantExp()
    {
        SortTypeList.Clear();
        SortTypeList.Add(PlayingCardSortType.EnchantExp);

        StartCoroutine(HideSortPopup());
        Sort();
    }

	public void SortLocking()
	{
		SortTypeList.Clear();
		SortTypeList.Add(PlayingCardSortType.Locking);

		StartCoroutine(HideSortPopup());
		Sort();
	}

	/// <summary>
	/// Returns a negative value when a goes first. Fields compared as b - a sort in descending
	/// order, and fields compared as a - b sort in ascending order. Example for Star: a has 5 stars
	/// and b has 3, so b - a = -2 and a comes first. Ties fall through the secondary fields and end
	/// on Key in ascending order, which is all that GetTime compares.
	/// </summary>
	int SortComparision(PlayingCardSortType sortType, PlayingCardItem a, PlayingCardItem b)
	{
		switch (sortType)
		{
			case PlayingCardSortType.GetTime:
				return a.Key - b.Key;

			case PlayingCardSortType.Star:
				if (b.CardData.nStar - a.CardData.nStar != 0) return (b.CardData.nStar - a.CardData.nStar);
				if (b.CardData.nSubStar - a.CardData.nSubStar != 0) return (b.CardData.nSubStar - a.CardData.nSubStar);
				if (a.CardData.nElementalType - b.CardData.nElementalType != 0) return (a.CardData.nElementalType - b.CardData.nElementalType);
				if (b.Level - a.Level != 0) return (b.Level - a.Level);
				return a.Key - b.Key;

			case PlayingCardSortType.Elemental:
				if (a.CardData.nElementalType - b.CardData.nElementalType != 0) return (a.CardData.nElementalType - b.CardData.nElementalType);
				if (b.CardData.nStar - a.CardData.nStar != 0) return (b.CardData.nStar - a.CardData.nStar);
				if (b.CardData.nSubStar - a.CardData.nSubStar != 0) return (b.CardData.nSubStar - a.CardData.nSubStar);
				if (b.Level - a.Level != 0) return (b.Level - a.Level);
				return a.Key - b.Key;

            case PlayingCardSortType.Type:
                if (a.CardData.nType - b.CardData.nType != 0) return (a.CardData.nType - b.CardData.nType);
                if (a.CardData.nElementalType - b.CardData.nElementalType != 0) return (a.CardData.nElementalType - b.CardData.nElementalType);
                if (b.CardData.nStar - a.CardData.nStar != 0) return (b.CardData.nStar - a.CardData.nStar);
                if (b.CardData.nSubStar - a.CardData.nSubStar != 0) return (b.CardData.nSubStar - a.CardData.nSubStar);
                if (b.Level - a.Level != 0) return (b.Level - a.Level);
                return a.Key - b.Key;

			case PlayingCardSortType.Level:
				if (b.Level - a.Level != 0) return (b.Level - a.Level);
				if (a.CardData.nElementalType - b.CardData.nElementalType != 0) return (a.CardData.nElementalType - b.CardData.nElementalType);
				if (b.CardData.nStar - a.CardData.nStar != 0) return (b.CardData.nStar - a.CardData.nStar);
				if (b.CardData.nSubStar - a.CardData.nSubStar != 0) return (b.CardData.nSubStar - a.CardData.nSubStar);
				if (b.Level - a.Level != 0) return (b.Level - a.Level);
				return a.Key - b.Key;

			case PlayingCardSortType.Attack:
				if (b.Damage - a.Damage != 0) return (b.Damage - a.Damage);
				if (a.CardData.nElementalType - b.CardData.nElementalType != 0) return (a.CardData.nElementalType - b.CardData.nElementalType);
				if (b.CardData.nStar - a.CardData.nStar != 0) return (b.CardData.nStar - a.CardData.nStar);
				if (b.CardData.nSubStar - a.CardData.nSubStar != 0) return (b.CardData.nSubStar - a.CardData.nSubStar);
				if (b.Level - a.Level != 0) return (b.Level - a.Level);
				return a.Key - b.Key;

			case PlayingCardSortType.SalePrice:
				if (b.CardData.nResalePrice - a.CardData.nResalePrice != 0) return (b.CardData.nResalePrice - a.CardData.nResalePrice);
				if (a.CardData.nElementalType - b.CardData.nElementalType != 0) return (a.CardData.nElementalType - b.CardData.nElementalType);
				if (b.CardData.nStar - a.CardData.nStar != 0) return (b.CardData.nStar - a.CardData.nStar);
				if (b.CardData.nSubStar - a.CardData.nSubStar != 0) return (b.CardData.nSubStar - a.CardData.nSubStar);
				if (b.Level - a.Level != 0) return (b.Level - a.Level);
				return a.Key - b.Key;

            case PlayingCardSortType.EnchantExp:
                if (b.CardData.nExp - a.CardData.nExp != 0) return (b.CardData.nExp - a.CardData.nExp);
                if (a.CardData.nElementalType - b.CardData.nElementalType != 0) return (a.CardData.nElementalType - b.CardData.nElementalType);
                if (b.CardData.nStar - a.CardData.nStar != 0) return (b.CardData.nStar - a.CardData.nStar);
                if (b.CardData.nSubStar - a.CardData.nSubStar != 0) return (b.CardData.nSubStar - a.CardData.nSubStar);
                if (b.Level - a.Level != 0) return (b.Level - a.Level);
                return a.Key - b.Key;

			case PlayingCardSortType.Locking:
				// Locked cards come before unlocked ones; when both match, the chain continues
				// with elemental type.
				if (a.Locking != b.Locking) return (a.Locking == true ? -1 : 1);
				if (a.CardData.nElementalType - b.CardData.nElementalType != 0) return (a.CardData.nElementalType - b.CardData.nElementalType);
				if (b.CardData.nStar - a.CardData.nStar != 0) return (b.CardData.nStar - a.CardData.nStar);
				if (b.CardData.nSubStar - a.CardData.nSubStar != 0) return (b.CardData.nSubStar - a.CardData.nSubStar);
				if (b.Level - a.Level != 0) return (b.Level - a.Level);
				return a.Key - b.Key;
		}

		// Reached for an enum value not handled above, for example an out-of-range int loaded from
		// PlayerPrefs; returning 0 makes Sort try the next key, or leaves the pair unordered.
		DebugEx.LogError("Unknown SortType");
		return 0;
	}


	/// <summary>
	/// Guards Init so the stored sort type is loaded only once per instance; if no key is saved,
	/// enum value 0 is used.
	/// </summary>
	private bool isInit = false;
	private void Init()
	{
		if (isInit)
			return;
		isInit = true;

		SortTypeList.Clear();

		PlayingCardSortType type = (PlayingCardSortType)PlayerPrefs.GetInt(PrefsSortTypeKey, 0);
		SortTypeList.Add(type);
	}

	void Sort()
	{
		Init();

		// After the first call the list is always cleared at the end, so a Sort not started by a
		// Sort* button, such as the one from ResetCard, reloads the stored type here.
		if (SortTypeList.Count < 1)
		{
			PlayingCardSortType type = (PlayingCardSortType)PlayerPrefs.GetInt(PrefsSortTypeKey, 0);
			SortTypeList.Add(type);
		}

		// Only the first key is saved, so the chosen type is restored the next time the list sorts
		// with nothing pending.
		PlayerPrefs.SetInt(PrefsSortTypeKey, (int) SortTypeList[0]);

		// List.Sort is not stable, so any order among items that compare equal is not kept; the
		// final Key comparison is what separates equal cards.
		items.Sort(delegate(PlayingCardItem a, PlayingCardItem b)
			{
				if (a.IsRemove)	// 제거는 항상 맨앞
					return -1000;
				if (b.IsRemove)	// 제거는 항상 맨앞
					return 1000;

				for (int j = 0; j < SortTypeList.Count; j++)
				{
					int result = SortComparision(SortTypeList[j], a, b);
					if (result != 0)
					{
						return result;
					}
				}
				return 0;
			}
		);

		// Zero-padded names (item 7 becomes "007") make name order match list order for up to 1000
		// items; setting every item active also undoes HideSortPopup and SetHideCards.
		for (int i = 0; i < items.Count; i++)
		{
			items[i].name = string.Format("{0:000}", i);
			items[i].SetSortType(SortTypeList[0]);
			items[i].gameObject.SetActive(true);
		}
		grid.repositionNow = true;
		grid.Reposition();

        sortBtnLabel.text = stringForSortType(SortTypeList[0]);

		// Cleared so that the next Sort without a button press falls back to the stored type.
		SortTypeList.Clear();
	}

	/// <summary>
	/// Acts as a toggle: a second press closes the popup through the same animated path as
	/// HideSortPopup.
	/// </summary>
	public void ShowSortPopup()
	{
		if (SortPopup.activeSelf)
		{
			StartCoroutine(HideSortPopup());
		}
		else
		{
			SortPopup.SetActive(true);
			__isShow_Popup = true;

            if (SortPopup.GetComponent<Animation>() != null)
            {
				ActiveAnimation.Play(SortPopup.GetComponent<Animation>(), AnimationOrTween.Direction.Forward);
			}
		}
	}

	/// <summary>
	/// Items are hidden only when a sort is pending; the popup then plays its Animation in reverse,
	/// checking once per frame until it stops, before being deactivated.
	/// </summary>
	IEnumerator HideSortPopup()
	{
		if (SortTypeList.Count > 0)
		{
			for (int i = 0; i < items.Count; i++)
			{
				items[i].gameObject.SetActive(false);
			}
		}

		if (SortPopup.GetComponent<Animation>() != null)
		{
			ActiveAnimation anim = ActiveAnimation.Play(SortPopup.GetComponent<Animation>(), AnimationOrTween.Direction.Reverse);
			while (anim.isPlaying == true)
			{
				yield return new WaitForEndOfFrame();
			}
		}
		SortPopup.SetActive(false);
		__isShow_Popup = false;
	}

	/// <summary>
	/// SortTypeList is empty outside a Sort* call, so closing the popup this way leaves every item
	/// visible.
	/// </summary>
	public void OnClickHideSortPopup()
	{
		StartCoroutine(HideSortPopup());
	}

    /// <summary>
    /// Static so other code can get the label for a sort type; a value not listed returns an empty
    /// string.
    /// </summary>
    public static string stringForSortType(PlayingCardSortType sortType)
    {
        switch (sortType)
        {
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
            case PlayingCardSortType.EnchantExp:
                return LanguageData.UIString(LanguageKey.Card_SortType_EnchantExp);
            case PlayingCardSortType.Locking:
                return LanguageData.UIString(LanguageKey.Card_SortType_Locking);
        }

        return string.Empty;
    }

	public delegate void ForeachDel(PlayingCardItem item);
	/// <summary>
	/// Visits items in the current sorted order, hidden items and the remove entry included.
	/// </summary>
	public void Foreach(ForeachDel del)
	{
		for (int i = 0; i < items.Count; i++)
		{
			del(items[i]);
		}
	}
}
