// The game's reward table wrapper over src/RewardInfoz.cs (row i = reward i).
public class RewardGameData
{
	RewardInfoz infoz;

	public RewardGameData(RewardInfoz infoz)
	{
		this.infoz = infoz;
	}

	public int Size { get { return infoz.dataArray.Length; } }

	public RewardInfozData GetReward(int idx)
	{
		if (0 <= idx && idx < Size) return infoz.dataArray[idx];
		else return null;
	}
}
