/*
 * Wraps the ad-reward table and returns a row by index, or null when the index is out of range.
 */
using UnityEngine;

public class AdRewardGameData {
	AdRewardInfoz infoz;

	public AdRewardGameData(AdRewardInfoz infoz){
		this.infoz = infoz;
	}
	public int Size { get { return infoz.dataArray.Length; } }
	public AdRewardInfozData GetAdReward(int idx) {
		if (0 <= idx && idx < Size) return infoz.dataArray[idx];
		else return null;
	}
}
