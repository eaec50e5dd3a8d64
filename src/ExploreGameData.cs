/*
 * Reads explore-table rows and flattens one of a row's three time options into an ExploreTimeData.
 * That object holds the option's duration, card experience, ghem and reward index.
 */
using UnityEngine;

public class ExploreTimeData {
	public long time;
	public int cardExp;
	public int ghem;
	public int rewardInfoIdx;

	public ExploreTimeData(long time, int cardExp, int ghem, int rewardInfoIdx) {
		this.time = time;
		this.cardExp = cardExp;
		this.ghem = ghem;
		this.rewardInfoIdx = rewardInfoIdx;
	}
}

public class ExploreGameData {
	ExploreInfoz infoz;
	
	public ExploreGameData(ExploreInfoz infoz){
		this.infoz = infoz;
	}
	
	public ExploreInfozData GetExplore(int idx) {
		if (idx < 0 || idx >= infoz.dataArray.Length) return null;
		return infoz.dataArray[idx];
	}

	public ExploreTimeData GetExploreForTime(int idx, int time) {
		ExploreInfozData exploreData = GetExplore(idx);
		if (exploreData == null) return null;

		// Only time options 0, 1 and 2 exist, and each reads its own set of columns. Any other
		// value logs an error and returns null.
		if (time == 0) {
			return new ExploreTimeData(exploreData.nTime0, exploreData.nCardExp0, exploreData.nGhem0, exploreData.nRewardInfoIdx0_0);
		} else if (time == 1) {
			return new ExploreTimeData(exploreData.nTime1, exploreData.nCardExp1, exploreData.nGhem1, exploreData.nRewardInfoIdx0_1);
		} else if (time == 2) {
			return new ExploreTimeData(exploreData.nTime2, exploreData.nCardExp2, exploreData.nGhem2, exploreData.nRewardInfoIdx0_2);
		} else {
			DebugEx.LogError("unknown time");
			return null;
		}
	}
}
