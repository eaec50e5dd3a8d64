// The game's secret card result panel: the cards that opening a secret card gave, set by InitInfo.
using System.Collections.Generic;
using UnityEngine;

public class SecretCardResultPanel : BasePanel
{
	public PlayingCardItem[] cardItems;
	public UILabel NameLabel;

	/// <summary>
	/// This list is shared by every panel. InitInfo stores the caller's own list, not a copy, so it
	/// must run before ShowPanel, which reads the list as it stands at that moment.
	/// </summary>
	static List<_PlayerCard> cards = new List<_PlayerCard>();

	public static void InitInfo(List<_PlayerCard> gotCards)
	{
		cards = gotCards;
	}

	public override void ShowPanel()
	{
		base.ShowPanel();
		for (int i = 0; i < cardItems.Length; i++)
		{
			// Slots past the last card are hidden, and cards past the last slot are not shown.
			bool has = i < cards.Count;
			cardItems[i].gameObject.SetActive(has);
			if (has)
				cardItems[i].Init(cards[i].nIdx, GameData.playingCards.GetPlayingCard(cards[i].nPlayerCardInfoIdx), cards[i].nExp, false);
		}
		NameLabel.text = cards.Count > 0 ? LanguageData.CardName(GameData.playingCards.GetPlayingCard(cards[0].nPlayerCardInfoIdx).nName_Idx) : string.Empty;
	}

	public void OnClickOKBtn()
	{
		MainMenuPanelManager.Instance.ChangePrevPanel();
	}
}
