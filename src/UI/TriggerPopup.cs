// The game's trigger popup: one offer from the server's trigger list (title and text), opened and
// closed with SetActive; the back key closes it. TriggerPopupManager shows the offers in it.
using UnityEngine;

public class TriggerPopup : MonoBehaviour
{
	public GameObject PopupObj;
	public UILabel TitleLabel;
	public UILabel DescLabel;

	public bool isShow { get; private set; }

	System.Action onConfirm, onClose;

	public void ShowPopup(_TriggerPopup info, System.Action onConfirm, System.Action onClose)
	{
		TitleLabel.text = LanguageData.UIString(info.szPopupTitleStringKey);
		DescLabel.text = LanguageData.UIString(info.szPopupDescStringKey);
		this.onConfirm = onConfirm;
		this.onClose = onClose;
		isShow = true;
		PopupObj.SetActive(true);
	}

	// The confirm button takes the offer; closing (its button or the back key) declines it.
	public void OnClickConfirmBtn()
	{
		Hide(onConfirm);
	}

	public void ClosePopup()
	{
		Hide(onClose);
	}

	void Hide(System.Action then)
	{
		isShow = false;
		PopupObj.SetActive(false);
		if (then != null)
			then();
	}
}
