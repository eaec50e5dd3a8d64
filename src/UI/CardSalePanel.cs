// The game's card sale panel (PANEL_CARD_SALE, opened from the hangar and the hangar-full popup): the shared card list
// with the cards that may go enabled (not in a deck, not exploring, not locked); taps pick them, the labels show how
// many and the sum of their sale prices (nResalePrice), and the sell button asks, then sends MSGCM_SHOP_SELL_Card.
using System.Collections.Generic;
using UnityEngine;

public class CardSalePanel : BasePanel
{
	public UILabel CountLabel;
	public UILabel PriceLabel;
	public UILabel SellBtnLabel;

	PlayingCardListUI cardList;
	readonly List<PlayingCardItem> selected = new List<PlayingCardItem>();

	public int Price
	{
		get
		{
			int price = 0;
			foreach (PlayingCardItem item in selected)
				price += item.CardData.nResalePrice;
			return price;
		}
	}

	public override void ShowPanel()
	{
		base.ShowPanel();
		MainMenuPanelManager.Instance.CommonTitle.SetTitle(LanguageData.UIString(LanguageKey.Hangar_Sale_Btn), string.Empty, true);
		MainMenuPanelManager.Instance.CommonTitle.Show(true);
		SellBtnLabel.text = LanguageData.UIString(LanguageKey.Hangar_Sale_Btn);
		cardList = MainMenuPanelManager.Instance.cardList;
		cardList.SetActive(true);
		Refresh();
	}

	public override void HidePanel()
	{
		base.HidePanel();
		MainMenuPanelManager.Instance.CommonTitle.Show(false);
		cardList.onClickItem = null;
		cardList.Clear();
		cardList.SetActive(false);
	}

	void Refresh()
	{
		cardList.ResetCard(false);
		cardList.SetSize(CardListSize.SelectWithBtnPanel);
		cardList.onClickItem = OnClickItem;
		cardList.SetEnableCards(item => item.CardData != null && !UserData.Instance.IsCardInFormation(item.Key)
			&& !UserData.Instance.ExploreCards.Contains(item.Key) && !UserData.Instance.IsLockedCard(item.Key));
		selected.Clear();
		UpdateLabels();
	}

	void UpdateLabels()
	{
		CountLabel.text = selected.Count.ToString();
		PriceLabel.text = Price.ToString();
	}

	void OnClickItem(PlayingCardItem item)
	{
		if (selected.Remove(item))
			item.SetSelected(false);
		else
		{
			selected.Add(item);
			item.SetSelected(true);
		}
		UpdateLabels();
	}

	public void OnClickSellBtn()
	{
		if (selected.Count == 0)
			return;
		List<int> keys = selected.ConvertAll(i => i.Key);
		CommonPopup.Instance.SetPopup(
			LanguageData.UIString(LanguageKey.Hangar_Sale_Btn),
			LanguageData.UIString(LanguageKey.CardSale_Popup_Desc, keys.Count, Price),
			() =>
			{
				LoadingSpinner.Instance.Show();
				NetworkManager.CardSell(keys, (Protocol p) =>
				{
					LoadingSpinner.Instance.Hide();
					MSGSM_SHOP_SELL_Card msg = p as MSGSM_SHOP_SELL_Card;
					if (msg != null && msg.MSGHeader.bResult && MainMenuPanelManager.Instance.CurrentPanel == PanelNames.PANEL_CARD_SALE)
						Refresh();
				});
			},
			() => { });
	}
}
