// The game's weekly achievement table wrapper (as src/DailyAchievementGameData.cs for the daily one).
public class WeeklyAchievementGameData
{
	WeeklyAchievementInfoz infoz;

	public WeeklyAchievementGameData(WeeklyAchievementInfoz infoz)
	{
		this.infoz = infoz;
	}

	public int Size { get { return infoz.dataArray.Length; } }

	public WeeklyAchievementInfozData GetWeeklyAcheievement(int idx)
	{
		if (0 <= idx && idx < Size) return infoz.dataArray[idx];
		else return null;
	}
}
