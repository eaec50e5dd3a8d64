// The game's achievement notice: the title of a newly met achievement shown for a few seconds.
using System.Collections;
using UnityEngine;

public class AchievementNoti : MonoBehaviour
{
	public GameObject NotiObj;
	public UILabel TitleLabel;
	public float ShowTime = 3f;

	public void ShowAchievement(int idx)
	{
		TitleLabel.text = LanguageData.AchievementTitle(GameData.achievements.GetAcheievement(idx).nIdx);
		StopAllCoroutines();
		StartCoroutine(ShowFor());
	}

	IEnumerator ShowFor()
	{
		NotiObj.SetActive(true);
		yield return new WaitForSeconds(ShowTime);
		NotiObj.SetActive(false);
	}
}
