// The game's formation (deck) setup panel, PANEL_FORMATIONFLIGHT: the shared formation list shows the
// selected deck, a slot press picks the slot, a card press from the shared card list puts that card in it (a card
// already in the deck swaps places). The five decks are sent to the server (CardzSet) when the panel is left after a
// change, and at once when a preset deck was applied from outside (GlobalVariables.ChangedFormationExternal).
using System.Collections.Generic;
using UnityEngine;

public class FormationFlightPanel : BasePanel
{
	FormationListUI formationList;
	PlayingCardListUI cardList;
	int selectedSlot = -1;
	bool changed;

	public override void ShowPanel()
	{
		base.ShowPanel();
		MainMenuPanelManager.Instance.CommonTitle.SetTitle(LanguageData.UIString(LanguageKey.Hangar_Formation_Btn), string.Empty, true);
		MainMenuPanelManager.Instance.CommonTitle.Show(true);

		formationList = MainMenuPanelManager.Instance.formationList;
		formationList.SetActive(true);
		formationList.Reset();
		formationList.onClickItem = OnClickFormationItem;
		formationList.onChangeFormation = f => { selectedSlot = -1; };

		cardList = MainMenuPanelManager.Instance.cardList;
		cardList.SetActive(true);
		cardList.ResetCard(false);
		cardList.SetSize(CardListSize.SelectPanel);
		cardList.onClickItem = OnClickCardItem;
		cardList.SetEnableCards(item => item.CardData != null && item.CardData.nTag == 0 && !UserData.Instance.ExploreCards.Contains(item.Key));

		if (GlobalVariables.Instance.ChangedFormationExternal)
		{
			GlobalVariables.Instance.ChangedFormationExternal = false;
			changed = true;
			Save();
		}
	}

	public override void HidePanel()
	{
		base.HidePanel();
		MainMenuPanelManager.Instance.CommonTitle.Show(false);
		if (changed)
			Save();
		formationList.onClickItem = null;
		formationList.onChangeFormation = null;
		formationList.SetActive(false);
		cardList.onClickItem = null;
		cardList.Clear();
		cardList.SetActive(false);
	}

	void OnClickFormationItem(int formationIndex, int slot, PlayingCardItem item)
	{
		selectedSlot = slot < UserData.Instance.CardInDeck ? slot : -1;
	}

	void OnClickCardItem(PlayingCardItem item)
	{
		if (selectedSlot < 0 || item.CardData == null)
			return;
		int[] deck = (int[])UserData.Instance.Formations[UserData.Instance.SelectedDeck].Clone();
		int at = System.Array.IndexOf(deck, item.Key);
		if (at >= 0)
			deck[at] = deck[selectedSlot];
		deck[selectedSlot] = item.Key;
		UserData.Instance.SetFormation(deck);
		formationList.Reset();
		changed = true;
	}

	// Sends all five decks, each as its cards' keys (empty slots dropped), the spinner up until the answer.
	void Save()
	{
		changed = false;
		LoadingSpinner.Instance.Show();
		List<List<int>> decks = new List<List<int>>();
		for (int i = 0; i < GlobalVariables.DeckCount; ++i)
			decks.Add(new List<int>(System.Array.FindAll(UserData.Instance.Formations[i], key => key > 0)));
		NetworkManager.CardzSet(decks[0], decks[1], decks[2], decks[3], decks[4], p => LoadingSpinner.Instance.Hide());
	}
}
