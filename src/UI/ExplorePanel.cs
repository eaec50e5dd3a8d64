// The game's explore panel: one ExploreItem per explore of the table, and the result of an ended
// explore (the card and the exp it gained).
using UnityEngine;

public class ExplorePanel : BasePanel
{
	public ExploreItem[] items;
	public GameObject ResultObj;
	public PlayingCardItem ResultCardItem;
	public UILabel ResultExpLabel;

	public override void ShowPanel()
	{
		base.ShowPanel();
		ResultObj.SetActive(false);
		Reset();
	}

	public void Reset()
	{
		for (int i = 0; i < items.Length; i++)
		{
			ExploreInfozData data = GameData.explores.GetExplore(i);
			items[i].gameObject.SetActive(data != null);
			if (data != null)
				items[i].Init(data);
		}
	}

	public void ShowResult(PlayingCardItem card, int prevExp, int newExp)
	{
		ResultCardItem.Init(card.Key, card.CardData, newExp, false);
		ResultExpLabel.text = "+" + (newExp - prevExp);
		ResultObj.SetActive(true);
	}

	public void OnClickResultCloseBtn()
	{
		ResultObj.SetActive(false);
	}
}
