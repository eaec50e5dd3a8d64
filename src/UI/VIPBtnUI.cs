// The game's VIP button of the main menu: shows the player's VIP level and opens the VIP popup.
using UnityEngine;

public class VIPBtnUI : MonoBehaviour
{
	public GameObject BtnObj;
	public UILabel LevelLabel;

	public void ShowVIPBtn()
	{
		LevelLabel.text = UserData.Instance.VIPLevel.ToString();
		BtnObj.SetActive(true);
	}

	public void HideVIPBtn()
	{
		BtnObj.SetActive(false);
	}

	public void OnClickVIPBtn()
	{
		MainMenuPanelManager.Instance.vipPopup.Show();
	}
}
