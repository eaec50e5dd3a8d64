// The game's notice badge: a count shown over a button, hidden when there is nothing to notice.
using UnityEngine;

public class NoticeNumUI : MonoBehaviour
{
	public UILabel numLabel;

	public void Show(int num)
	{
		numLabel.text = num.ToString();
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}
}
