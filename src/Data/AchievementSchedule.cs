// The game's schedule of today's daily and this week's weekly achievements: every row of the
// daily/weekly achievement table is on today (daily) or this Monday-to-Sunday week (weekly), as the
// server-side _DailyAchievement/_WeeklyAchievement entries that AchievementHelper keeps.
using System;
using System.Collections.Generic;

public class DailyAchievementSchedule
{
	DailyAchievementInfoz infoz;

	public DailyAchievementSchedule(DailyAchievementInfoz infoz)
	{
		this.infoz = infoz;
	}

	public List<_DailyAchievement> GetTodayDailyAchievements()
	{
		DateTime today = LAUtils.CurrentDateTime.Date;
		List<_DailyAchievement> ret = new List<_DailyAchievement>();
		for (int i = 0; i < infoz.dataArray.Length; i++)
		{
			_DailyAchievement a = new _DailyAchievement();
			a.nIdx = i;
			a.nDailyAchievementInfozIdx = infoz.dataArray[i].nIdx;
			a.nStart_Year = today.Year;
			a.nStart_Month = today.Month;
			a.nStart_Day = today.Day;
			ret.Add(a);
		}
		return ret;
	}
}

public class WeeklyAchievementSchedule
{
	WeeklyAchievementInfoz infoz;

	public WeeklyAchievementSchedule(WeeklyAchievementInfoz infoz)
	{
		this.infoz = infoz;
	}

	public List<_WeeklyAchievement> GetTodayWeeklyAchievements()
	{
		DateTime today = LAUtils.CurrentDateTime.Date;
		DateTime start = today.AddDays(-(((int)today.DayOfWeek + 6) % 7));
		DateTime end = start.AddDays(6);
		List<_WeeklyAchievement> ret = new List<_WeeklyAchievement>();
		for (int i = 0; i < infoz.dataArray.Length; i++)
		{
			_WeeklyAchievement a = new _WeeklyAchievement();
			a.nIdx = i;
			a.nWeeklyAchievementInfozIdx = infoz.dataArray[i].nIdx;
			a.nStart_Year = start.Year;
			a.nStart_Month = start.Month;
			a.nStart_Day = start.Day;
			a.nEnd_Year = end.Year;
			a.nEnd_Month = end.Month;
			a.nEnd_Day = end.Day;
			ret.Add(a);
		}
		return ret;
	}
}
