// The game's PvP result popup: the opponent, the outcome and the score of a finished PvP mission.
using UnityEngine;

public class PVPResultPopup : MonoBehaviour
{
	public static PVPResultPopup Instance { get; private set; }

	public GameObject PopupObj;
	public UILabel NickNameLabel;
	public UILabel ResultLabel;
	public UILabel ScoreLabel;

	public bool IsShow { get; private set; }

	void Awake()
	{
		Instance = this;
	}

	void OnDestroy()
	{
		if (Instance == this)
			Instance = null;
	}

	public void ShowPopup(PVPMissionData data)
	{
		NickNameLabel.text = data.nickName;
		ResultLabel.text = ((PVP_RESULT_STATE)data.resultType).ToString();
		ScoreLabel.text = data.score + " : " + data.buddyScore;
		IsShow = true;
		PopupObj.SetActive(true);
	}

	public void HidePopup()
	{
		IsShow = false;
		PopupObj.SetActive(false);
	}
}
