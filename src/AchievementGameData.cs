/*
 * Wraps the achievement table and returns a row by index, or null when the index is outside the
 * array.
 */
using UnityEngine;

public class AchievementGameData {
	AchievementInfoz infoz;

	public AchievementGameData(AchievementInfoz infoz){
		this.infoz = infoz;
	}
	public int Size { get { return infoz.dataArray.Length; } }
	public AchievementInfozData GetAcheievement(int idx) {
		if (0 <= idx && idx < Size) return infoz.dataArray[idx];
		else return null;
	}
}
