// The game's card book (PANEL_CARD_DICTIONARY, opened from the hangar): one entry (a copy of ItemTemplate, a
// DictionaryCardItem with a "Piece" label) per card of the table that has a star count, greyed out until the account
// has had that card (UserData.CardBooks); the label shows the pieces held of it (UserData.GetNumCardPiece) against
// nCompletePiece. Tapping an entry with enough pieces (UserData.CanUseCardPiece) asks, then sends MSGCM_UseCardPiece
// and shows the card it made on CardPieceResultPanel; tapping any other entry shows its card info.
using System.Collections.Generic;
using UnityEngine;

public class CardDictionaryPanel : BasePanel
{
	public UIGrid grid;
	public GameObject ItemTemplate;

	readonly List<DictionaryCardItem> items = new List<DictionaryCardItem>();

	public List<DictionaryCardItem> Items { get { return items; } }

	public override void ShowPanel()
	{
		base.ShowPanel();
		MainMenuPanelManager.Instance.CommonTitle.SetTitle(LanguageData.UIString(LanguageKey.Hangar_Dictionary_Btn), string.Empty, true);
		MainMenuPanelManager.Instance.CommonTitle.Show(true);
		if (items.Count == 0)
		{
			for (int i = 0; i < GameData.playingCards.Size; i++)
			{
				PlayingCardInfozData card = GameData.playingCards.GetPlayingCard(i);
				if (card == null || card.nStar <= 0)
					continue;
				GameObject go = Instantiate(ItemTemplate);
				go.transform.parent = grid.transform;
				DictionaryCardItem item = go.GetComponent<DictionaryCardItem>();
				item.gameObject.SetActive(true);
				item.Init(card);
				item.CardItem.onClickDel = OnClickItem;
				items.Add(item);
			}
			grid.Reposition();
		}
		foreach (DictionaryCardItem item in items)
			UpdateItem(item);
	}

	public override void HidePanel()
	{
		base.HidePanel();
		MainMenuPanelManager.Instance.CommonTitle.Show(false);
	}

	void UpdateItem(DictionaryCardItem item)
	{
		int idx = item.CardData.nIdx;
		// Disabled entries keep taking taps: an unknown card may still be made from its pieces.
		item.SetEnable(UserData.Instance.CardBooks.ContainsKey(idx));
		item.CardItem.GetComponent<Collider>().enabled = true;
		UILabel pieceLabel = item.transform.Find("Piece").GetComponent<UILabel>();
		pieceLabel.text = item.CardData.nCompletePiece > 0
			? string.Format("{0} / {1}", UserData.Instance.GetNumCardPiece(idx), item.CardData.nCompletePiece) : string.Empty;
	}

	void OnClickItem(PlayingCardItem cardItem)
	{
		PlayingCardInfozData card = cardItem.CardData;
		if (!UserData.Instance.CanUseCardPiece(card.nIdx))
		{
			CardInfoPanel.UpdateInfo(-1, card, 0, false);
			MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_CARD_INFO);
			return;
		}
		CommonPopup.Instance.SetPopup(
			LanguageData.CardName(card.nName_Idx),
			LanguageData.UIString(LanguageKey.CardPiece_Use_Desc, card.nCompletePiece),
			() =>
			{
				LoadingSpinner.Instance.Show();
				NetworkManager.UseCardPiece(card.nIdx, (Protocol p) =>
				{
					LoadingSpinner.Instance.Hide();
					MSGSM_UseCardPiece msg = p as MSGSM_UseCardPiece;
					if (msg == null || !msg.MSGHeader.bResult)
						return;
					CardPieceResultPanel.InitInfo(msg.m_Data.Card);
					MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_CARD_PIECE_RESULT);
				});
			},
			() => { });
	}
}
