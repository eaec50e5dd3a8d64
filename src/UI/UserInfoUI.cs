// The game's user info bar of the main menu: nickname, rank and title; the title opens the title popup.
using UnityEngine;

public class UserInfoUI : MonoBehaviour
{
	public static UserInfoUI Instance { get; private set; }

	public GameObject UIObj;
	public UILabel NickNameLabel;
	public UILabel RankLabel;
	public UILabel TitleLabel;

	void Awake()
	{
		Instance = this;
	}

	void OnDestroy()
	{
		if (Instance == this)
			Instance = null;
	}

	public void SetEnable(bool enable)
	{
		if (enable)
		{
			NickNameLabel.text = UserData.Instance.Nickname;
			RankLabel.text = UserData.Instance.Rank.ToString();
			TitleLabel.text = LanguageData.PlayerTitle(UserData.Instance.PlayerTitleIdx);
		}
		UIObj.SetActive(enable);
	}

	public void OnTitleBtnClicked()
	{
		MainMenuPanelManager.Instance.TitlePopup.Show();
	}
}
