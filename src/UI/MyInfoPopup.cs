// The game's "my info" popup: the player's nickname, rank, exp, VIP level and title.
using UnityEngine;

public class MyInfoPopup : MonoBehaviour
{
	public GameObject PopupObj;
	public UILabel NickNameLabel;
	public UILabel RankLabel;
	public UILabel ExpLabel;
	public UILabel VIPLabel;
	public UILabel TitleLabel;

	/// <summary>
	/// True from ShowPopup until OnClickedCloseBtn, the only two methods that change it, so it
	/// follows PopupObj's active state.
	/// </summary>
	public bool IsShow { get; private set; }

	/// <summary>
	/// The labels are filled from UserData once per opening, so values that change while the popup
	/// is shown stay as they were until it is opened again.
	/// </summary>
	public void ShowPopup()
	{
		UserData user = UserData.Instance;
		NickNameLabel.text = user.Nickname;
		RankLabel.text = user.Rank.ToString();
		ExpLabel.text = user.Exp.ToString();
		VIPLabel.text = user.VIPLevel.ToString();
		TitleLabel.text = LanguageData.PlayerTitle(user.PlayerTitleIdx);
		IsShow = true;
		PopupObj.SetActive(true);
	}

	public void OnClickedCloseBtn()
	{
		IsShow = false;
		PopupObj.SetActive(false);
	}
}
