// The game's evolve base-card picker (PANEL_CARD_EVOLVE_SELECT), the evolve twin of CardUpgradeSelectPanel and
// CardEvolveSelectMaterialPanel: the card list, a card's info popup, and its select button, which makes the card the
// evolve base (CardEvolvePanel.SetKey) and opens the evolve panel.
using UnityEngine;

public class CardEvolveSelectPanel : BasePanel
{
	PlayingCardListUI cardList;
	SimpleCardInfoUI simpleCardInfo;
	PlayingCardItem selectedItem;

	public override void ShowPanel()
	{
		base.ShowPanel();

		MainMenuPanelManager.Instance.CommonTitle.SetTitle(LanguageData.UIString(LanguageKey.Evolve_Title_Label), string.Empty, true);
		MainMenuPanelManager.Instance.CommonTitle.Show(true);
		cardList = MainMenuPanelManager.Instance.cardList;
		simpleCardInfo = MainMenuPanelManager.Instance.simpleCardInfo;
		cardList.SetActive(true);
		cardList.ResetCard(false);
		cardList.SetSize(CardListSize.SelectPanel);
		cardList.onClickItem = OnClickItem;
		// As in the upgrade picker: exploring cards and special cards (nTag other than 0) cannot be picked; nor can a card
		// that neither evolves nor transcends (CardEvolvePanel.Init: nEvolveIdx and nTranscend below 0 mean none).
		cardList.SetEnableCards(item => !UserData.Instance.ExploreCards.Contains(item.Key) && item.CardData != null && item.CardData.nTag == 0
			&& (item.CardData.nEvolveIdx >= 0 || item.CardData.nTranscend >= 0));
		simpleCardInfo.onClickSelectBtn = OnClickSelectBtn;
	}

	public override void HidePanel()
	{
		base.HidePanel();
		MainMenuPanelManager.Instance.CommonTitle.Show(false);
		cardList.onClickItem = null;
		cardList.Clear();
		cardList.SetActive(false);
		simpleCardInfo.onClickSelectBtn = null;
		simpleCardInfo.SetActive(false);
		selectedItem = null;
	}

	void OnClickItem(PlayingCardItem item)
	{
		simpleCardInfo.InitDefault(item);
		simpleCardInfo.SetActive(true);
		selectedItem = item;
	}

	void OnClickSelectBtn()
	{
		CardEvolvePanel.SetKey(selectedItem.Key);
		MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_CARD_EVOLVE);
	}
}
