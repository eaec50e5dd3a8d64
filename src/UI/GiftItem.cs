// The game's gift box row (GiftPanel): the gift's title and text, its reward and whether it is kept; its take, keep
// and delete buttons hand the row to the panel's callbacks.
using UnityEngine;

public class GiftItem : cUIScrollListBase
{
	public UILabel TitleLabel;
	public UILabel DescLabel;
	public Reward RewardIcon;
	public GameObject SaveObj;		// shown while the gift is kept (bSave)

	public delegate void OnClickedItem(GiftItem item);
	public OnClickedItem onClickedTakeBtn;
	public OnClickedItem onClickedSaveBtn;
	public OnClickedItem onClickedDelBtn;

	public GiftData Gift { get; private set; }

	public void Init(GiftData gift)
	{
		Gift = gift;
		TitleLabel.text = gift.title;
		DescLabel.text = gift.desc;
		RewardIcon.SetReward(new RewardData(gift.rewardType, gift.rewardIdx, gift.rewardAmount, gift.rewardIdx));
		SaveObj.SetActive(gift.bSave);
	}

	public void OnClickTakeBtn()
	{
		if (onClickedTakeBtn != null)
		{
			onClickedTakeBtn(this);
		}
	}

	public void OnClickSaveBtn()
	{
		if (onClickedSaveBtn != null)
		{
			onClickedSaveBtn(this);
		}
	}

	public void OnClickDelBtn()
	{
		if (onClickedDelBtn != null)
		{
			onClickedDelBtn(this);
		}
	}
}
