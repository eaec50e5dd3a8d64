// The game's trigger popup: one offer from the server's trigger list (title and text), opened and
// closed with SetActive; the back key closes it.
using UnityEngine;

public class TriggerPopup : MonoBehaviour
{
	public GameObject PopupObj;
	public UILabel TitleLabel;
	public UILabel DescLabel;

	public bool isShow { get; private set; }

	public void ShowPopup(_TriggerPopup info)
	{
		TitleLabel.text = LanguageData.UIString(info.szPopupTitleStringKey);
		DescLabel.text = LanguageData.UIString(info.szPopupDescStringKey);
		isShow = true;
		PopupObj.SetActive(true);
	}

	public void ClosePopup()
	{
		isShow = false;
		PopupObj.SetActive(false);
	}
}
