// The game's card-book entry: a card of the book shown by its card item, greyed out when disabled.
using UnityEngine;

public class DictionaryCardItem : MonoBehaviour
{
	public PlayingCardItem CardItem;

	public PlayingCardInfozData CardData { get; private set; }

	public void Init(PlayingCardInfozData cardData)
	{
		CardData = cardData;
		CardItem.Init(-1, cardData, 0, false);
	}

	public void SetSortType(PlayingCardSortType sortType)
	{
		CardItem.SetSortType(sortType);
	}

	public void SetEnable(bool enable)
	{
		CardItem.SetEnable(enable);
	}
}
