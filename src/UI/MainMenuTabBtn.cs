// The game's main menu tab button: its button object and the look of the selected tab.
using UnityEngine;

public class MainMenuTabBtn : MonoBehaviour
{
	public UIButton mainMenuTabBtn;
	public UISprite BgSprite;
	public GameObject SelectedObj;
	public string NormalSpriteName = "tab_off";
	public string SelectedSpriteName = "tab_on";

	public bool IsSelected { get; private set; }

	public void SetSelect(bool select)
	{
		IsSelected = select;
		BgSprite.spriteName = select ? SelectedSpriteName : NormalSpriteName;
		SelectedObj.SetActive(select);
	}
}
