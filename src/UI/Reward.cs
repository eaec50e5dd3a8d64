// The game's reward icon: a card, an item, gems, cash or friend points with its amount.
using UnityEngine;

public class Reward : MonoBehaviour
{
	public PlayingCardItem CardItem;
	public UISprite IconSprite;
	public UILabel AmountLabel;
	public GameObject DisableObj;

	public void SetReward(RewardData reward)
	{
		// A card reward shows the PlayingCardItem built from reward.idx and hides IconSprite.
		// Every other type does the reverse, so exactly one of the two is active.
		bool isCard = reward.type == (int)RewardType.Card;
		CardItem.gameObject.SetActive(isCard);
		IconSprite.gameObject.SetActive(!isCard);
		if (isCard)
			CardItem.Init(-1, GameData.playingCards.GetPlayingCard(reward.idx), 0, false);
		else
			IconSprite.spriteName = IconName(reward);
		AmountLabel.text = "x" + reward.amount;
	}

	public void SetEnable(bool enable)
	{
		DisableObj.SetActive(!enable);
	}

	static string IconName(RewardData reward)
	{
		switch ((RewardType)reward.type)
		{
			// An item icon uses itemInfoIdx when it is zero or more, and falls back to idx when it
			// is negative.
			case RewardType.Item: return GlobalVariables.GetItemIconSpriteName(reward.itemInfoIdx >= 0 ? reward.itemInfoIdx : reward.idx);
			case RewardType.Ghem: return "icon_ghem";
			case RewardType.Cash: return "icon_cash";
			case RewardType.FP: return "icon_fp";
			case RewardType.RewardBox: return "icon_rewardbox";
			// Card and any other type not listed here get an empty sprite name.
			default: return string.Empty;
		}
	}
}
