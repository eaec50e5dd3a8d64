// The game's reward box table wrapper over src/RewardBoxInfoz.cs: a box is the rows with its nRewardBoxIdx.
using System.Collections.Generic;

public class RewardBoxGameData
{
	RewardBoxInfoz infoz;

	public RewardBoxGameData(RewardBoxInfoz infoz)
	{
		this.infoz = infoz;
	}

	public List<RewardBoxInfozData> Box(int boxIdx)
	{
		List<RewardBoxInfozData> ret = new List<RewardBoxInfozData>();
		for (int i = 0; i < infoz.dataArray.Length; i++)
		{
			if (infoz.dataArray[i].nRewardBoxIdx == boxIdx)
				ret.Add(infoz.dataArray[i]);
		}
		return ret;
	}
}
