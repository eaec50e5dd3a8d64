// The game's operation base popup: the base's level, its next reward time and the stored rewards.
using UnityEngine;

public class OperationBase : MonoBehaviour
{
	public GameObject PopupObj;
	public UILabel LevelLabel;
	public UILabel TimeLabel;
	public UILabel RewardNumLabel;
	public Reward[] Rewards;

	public bool IsShow { get; private set; }

	public void ShowPopup()
	{
		IsShow = true;
		PopupObj.SetActive(true);
		Refresh();
	}

	// The server's reply to the open request updates UserData while the popup is shown.
	void Update()
	{
		if (IsShow)
			Refresh();
	}

	void Refresh()
	{
		_UserOperationBaseInfo info = UserData.Instance.OperationBaseInfo;
		LevelLabel.text = info.Level.ToString();
		TimeLabel.text = LAUtils.LocalTimeFromEpoch1000(info.OperationBaseTime).ToString("yyyy-MM-dd HH:mm");
		RewardNumLabel.text = info.NowRewardNum.ToString();
		for (int i = 0; i < Rewards.Length; i++)
		{
			bool has = i < info.Rewardz.Count;
			Rewards[i].gameObject.SetActive(has);
			if (has)
				Rewards[i].SetReward(new RewardData(info.Rewardz[i].RewardType, info.Rewardz[i].RewardItemInfoIdx, info.Rewardz[i].EventValue, info.Rewardz[i].RewardItemInfoIdx));
		}
	}

	public void OnClickedCloseBtn()
	{
		IsShow = false;
		PopupObj.SetActive(false);
	}
}
