// The game's friend request popup shown after a battle with a helper who is not a friend yet:
// the helper's card and name, and a button that sends the request.
using UnityEngine;

public class ReqFriendPopup : MonoBehaviour
{
	public GameObject PopupObj;
	public PlayingCardItem CardItem;
	public UILabel NickNameLabel;
	public UILabel RankLabel;

	public bool isShow { get; private set; }
	FriendData friend;

	public void ShowPopup(FriendData friendData)
	{
		friend = friendData;
		CardItem.Init(-1, GameData.playingCards.GetPlayingCard(friend.leaderCardIdx), friend.leaderCardExp, false);
		NickNameLabel.text = friend.nickName;
		RankLabel.text = friend.rank.ToString();
		isShow = true;
		PopupObj.SetActive(true);
	}

	// Reopens the popup for the same helper (coming back to the panel with the back key).
	public void ShowAgain()
	{
		if (friend != null)
			ShowPopup(friend);
	}

	public void HidePopup()
	{
		isShow = false;
		PopupObj.SetActive(false);
	}

	public void OnClickReqBtn()
	{
		LoadingSpinner.Instance.Show();
		NetworkManager.BuddyReqAdd(friend.idx, friend.id, (Protocol p) =>
		{
			LoadingSpinner.Instance.Hide();
			HidePopup();
		});
	}
}
