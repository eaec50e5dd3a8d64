/*
 * Wraps the daily-achievement table and returns a row by index, or null when the index is out of
 * range.
 */
using UnityEngine;

public class DailyAchievementGameData{
	DailyAchievementInfoz infoz;

	public DailyAchievementGameData(DailyAchievementInfoz infoz){
		this.infoz = infoz;
	}
	public int Size { get { return infoz.dataArray.Length; } }
	public DailyAchievementInfozData GetDailyAcheievement(int idx) {
		if (0 <= idx && idx < Size) return infoz.dataArray[idx];
		else return null;
	}
}
