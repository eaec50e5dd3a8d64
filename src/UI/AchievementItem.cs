// The game's achievement row: one basic, daily or weekly achievement with its progress and the
// button that takes its reward once met; a taken reward rebuilds the list through the callback it was given.
using System;
using UnityEngine;

public class AchievementItem : MonoBehaviour
{
	public UILabel TitleLabel;
	public UILabel DescLabel;
	public UILabel ProgressLabel;
	public GameObject TakeRewardBtnObj;
	public GameObject DoneObj;

	int category = -1;		// 0 basic, 1 daily, 2 weekly (ReqAchievement's categories)
	int achievementIdx = -1;
	/// <summary>
	/// The callback is kept from the last Init call and runs only after a successful reward
	/// request.
	/// </summary>
	Action onTaken;

	public void InitBasic(AchievementInfozData data, Action onTaken)
	{
		SetTexts(LanguageData.AchievementTitle(data.nIdx), LanguageData.AchievementDesc(data.nIdx));
		// For a basic achievement, the reward counts as taken when the user's Achievements
		// collection contains its index.
		Set(0, data.nIdx, onTaken, AchievementHelper.GetAchievementValueNow(data), AchievementHelper.GetAchievementValueMax(data),
			UserData.Instance.Achievements.Contains(data.nIdx), AchievementHelper.AchievementConditionSatisfied(data));
	}

	public void InitDaily(int idx, DailyAchievementInfozData data, Action onTaken)
	{
		// A missing key counts as not taken, and the ContainsKey test avoids a lookup failure on
		// that key.
		bool taken = UserData.Instance.DailyAchievements.ContainsKey(idx) && UserData.Instance.DailyAchievements[idx];
		Set(1, idx, onTaken, AchievementHelper.GetDailyAchievementValueNow(data), AchievementHelper.GetDailyAchievementValueMax(data),
			taken, AchievementHelper.DailyAchievementConditionSatisfied(data));
	}

	public void InitWeekly(int idx, WeeklyAchievementInfozData data, Action onTaken)
	{
		bool taken = UserData.Instance.WeeklyAchievements.ContainsKey(idx) && UserData.Instance.WeeklyAchievements[idx];
		Set(2, idx, onTaken, AchievementHelper.GetWeeklyAchievementValueNow(data), AchievementHelper.GetWeeklyAchievementValueMax(data),
			taken, AchievementHelper.WeeklyAchievementConditionSatisfied(data));
	}

	// A row whose table data is missing.
	public void InitNull()
	{
		// A category of -1 makes OnClickTakeRewardBtn return at once, so an empty row never sends
		// a request.
		category = -1;
		SetTexts(string.Empty, string.Empty);
		ProgressLabel.text = string.Empty;
		TakeRewardBtnObj.SetActive(false);
		DoneObj.SetActive(false);
	}

	public void OnClickTakeRewardBtn()
	{
		if (category < 0)
			return;
		// The spinner is hidden in the callback whatever the result. onTaken runs only when the
		// reply is an MSGSM_Req_Achievement whose header reports success.
		LoadingSpinner.Instance.Show();
		NetworkManager.ReqAchievement(category, achievementIdx, (Protocol p) =>
		{
			LoadingSpinner.Instance.Hide();
			MSGSM_Req_Achievement msg = p as MSGSM_Req_Achievement;
			if (msg != null && msg.MSGHeader.bResult && onTaken != null)
				onTaken();
		});
	}

	void SetTexts(string title, string desc)
	{
		TitleLabel.text = title;
		DescLabel.text = desc;
	}

	void Set(int category, int idx, Action onTaken, int now, int max, bool taken, bool satisfied)
	{
		this.category = category;
		achievementIdx = idx;
		this.onTaken = onTaken;
		// Progress is clamped to the maximum: now 7 with max 5 shows "5/5".
		ProgressLabel.text = Mathf.Min(now, max) + "/" + max;
		// The button appears only when the goal is met and not yet taken. For example, taken true
		// with satisfied true shows only DoneObj.
		TakeRewardBtnObj.SetActive(!taken && satisfied);
		DoneObj.SetActive(taken);
	}
}
