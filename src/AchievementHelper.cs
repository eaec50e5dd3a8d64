/*
 * Caches the day's daily and weekly achievement lists and measures progress on each entry. Each
 * entry's target is read from the entry itself, and its live value is a counter on
 * UserData.Instance chosen by the entry's nType. Load fills both caches from GameData and then
 * stamps today's date through LAUtils.RefreshedAchievement. Until Load runs, IsLoaded is false and
 * the list getters return empty lists. Each ConditionSatisfied method compares the ValueMax and
 * ValueNow pair for its kind, so changing either side of a pair changes when an entry counts as
 * complete.
 */
using System.Collections.Generic;
using UnityEngine;


public class AchievementHelper
{
	/// <summary>
	/// Null until Load runs; IsLoaded checks it together with weeklyAchievements.
	/// </summary>
	private static List<_DailyAchievement> dailyAchievements = null;
	private static List<_WeeklyAchievement> weeklyAchievements;


	/// <summary>
	/// Once loaded, returns the cached list itself, so a change one caller makes is seen by every
	/// later caller. Before Load, it returns a new empty list on each call, and anything added to
	/// that list is lost.
	/// </summary>
	public static List<_DailyAchievement> GetDailyAchievementInfoz()
	{
		if (dailyAchievements != null) {
			return dailyAchievements;
		}
		
		return new List<_DailyAchievement>();
	}
	
	/// <summary>
	/// Follows the same rule as the daily getter: the shared cached list once loaded, otherwise a
	/// fresh empty list.
	/// </summary>
	public static List<_WeeklyAchievement> GetWeeklyAchievementInfoz()
	{
		if (weeklyAchievements != null) {
			return weeklyAchievements;
		}
		
		return new List<_WeeklyAchievement>();
	}
	
	/// <summary>
	/// True only after Load has stored non-null lists in both caches; if either GameData lookup
	/// returns null, it stays false.
	/// </summary>
	public static bool IsLoaded
	{ get { return dailyAchievements != null && weeklyAchievements != null; } }

	public static void Load()
	{
		dailyAchievements = GameData.gInfo_dailyAchievement.GetTodayDailyAchievements();
		weeklyAchievements = GameData.gInfo_weeklyAchievement.GetTodayWeeklyAchievements();

		// Runs after both caches are set. It records today's date, so LAUtils.DoRefreshAchievement
		// reports no refresh for the rest of the day outside hour 0.
		LAUtils.RefreshedAchievement();
	}

	/// <summary>
	/// Maps nType to the matching daily counter; for example, nType 7 returns
	/// Daily_nTotal_KillEnemyPlane. Type 0 gives 0, and so does any code without a branch, such as
	/// 21 or 24, after a debug log.
	/// </summary>
	public static int GetDailyAchievementValueNow(DailyAchievementInfozData infozData)
	{
		if (infozData == null)
			return 0;

		if (infozData.nType == 0) return 0;
		else if (infozData.nType == 1) return UserData.Instance.Daily_nTotal_NormalMissionClear;
        else if (infozData.nType == 2) return UserData.Instance.Daily_nTotal_SpecialMissionClear;
        else if (infozData.nType == 3) return UserData.Instance.Daily_nTotal_CreateRoomRaidMission;
        else if (infozData.nType == 4) return UserData.Instance.Daily_nTotal_RaidMissionClear;
        else if (infozData.nType == 5) return UserData.Instance.Daily_nTotal_ChallengeMissionClear;
        else if (infozData.nType == 6) return UserData.Instance.Daily_nTotal_AddStar;
        else if (infozData.nType == 7) return UserData.Instance.Daily_nTotal_KillEnemyPlane;
        else if (infozData.nType == 8) return UserData.Instance.Daily_nTotal_BuddyHelp;
        else if (infozData.nType == 9) return UserData.Instance.Daily_nTotal_SendFP;
        else if (infozData.nType == 10) return UserData.Instance.Daily_nTotal_Upgrade;
        else if (infozData.nType == 11) return UserData.Instance.Daily_nTotal_Evolution;
        else if (infozData.nType == 12) return UserData.Instance.Daily_nTotal_KeepAliveReward;
        else if (infozData.nType == 13) return UserData.Instance.Daily_nTotal_FPGacha;
        else if (infozData.nType == 14) return UserData.Instance.Daily_nTotal_PremiumGacha;
        else if (infozData.nType == 15) return UserData.Instance.Daily_nTotal_GirlDate;
        else if (infozData.nType == 16) return UserData.Instance.Daily_nTotal_GirlPresent;
		else if (infozData.nType == 17) return UserData.Instance.Daily_nTotal_ExploreClear;
		else if (infozData.nType == 18) return UserData.Instance.Daily_nTotal_PVPClear;
		else if (infozData.nType == 19) return UserData.Instance.Daily_nTotal_KillBoss;
		else if (infozData.nType == 20) return UserData.Instance.Daily_nTotal_AllCard;
        else if (infozData.nType == 22) return UserData.Instance.Daily_nTotal_Ghem;
        else if (infozData.nType == 23) return UserData.Instance.Daily_nTotal_DailyAchievementAllClear;
            else if (infozData.nType == 25) return UserData.Instance.Daily_nTotal_Card_Sell;

        else
		{
			DebugEx.Log("unknown daily achievement type");
			return 0;
		}
	}

	/// <summary>
	/// The daily target is nValue0; a null entry gives 0.
	/// </summary>
	public static int GetDailyAchievementValueMax(DailyAchievementInfozData infozData)
	{
		if (infozData == null)
			return 0;

		return infozData.nValue0;
	}
	
	/// <summary>
	/// Weekly counterpart of the daily lookup. Here 23 has no branch while 24 reads the weekly
	/// all-clear counter, so the two type tables are not interchangeable.
	/// </summary>
	public static int GetWeeklyAchievementValueNow(WeeklyAchievementInfozData infozData)
	{
		if (infozData == null)
			return 0;
		
		if (infozData.nType == 0) return 0;
		else if (infozData.nType == 1) return UserData.Instance.Weekly_nTotal_NormalMissionClear;
		else if (infozData.nType == 2) return UserData.Instance.Weekly_nTotal_SpecialMissionClear;
		else if (infozData.nType == 3) return UserData.Instance.Weekly_nTotal_CreateRoomRaidMission;
		else if (infozData.nType == 4) return UserData.Instance.Weekly_nTotal_RaidMissionClear;
		else if (infozData.nType == 5) return UserData.Instance.Weekly_nTotal_ChallengeMissionClear;
		else if (infozData.nType == 6) return UserData.Instance.Weekly_nTotal_AddStar;
		else if (infozData.nType == 7) return UserData.Instance.Weekly_nTotal_KillEnemyPlane;
		else if (infozData.nType == 8) return UserData.Instance.Weekly_nTotal_BuddyHelp;
		else if (infozData.nType == 9) return UserData.Instance.Weekly_nTotal_SendFP;
		else if (infozData.nType == 10) return UserData.Instance.Weekly_nTotal_Upgrade;
		else if (infozData.nType == 11) return UserData.Instance.Weekly_nTotal_Evolution;
		else if (infozData.nType == 12) return UserData.Instance.Weekly_nTotal_KeepAliveReward;
		else if (infozData.nType == 13) return UserData.Instance.Weekly_nTotal_FPGacha;
		else if (infozData.nType == 14) return UserData.Instance.Weekly_nTotal_PremiumGacha;
		else if (infozData.nType == 15) return UserData.Instance.Weekly_nTotal_GirlDate;
		else if (infozData.nType == 16) return UserData.Instance.Weekly_nTotal_GirlPresent;
		else if (infozData.nType == 17) return UserData.Instance.Weekly_nTotal_ExploreClear;
		else if (infozData.nType == 18) return UserData.Instance.Weekly_nTotal_PVPClear;
		else if (infozData.nType == 19) return UserData.Instance.Weekly_nTotal_KillBoss;
		else if (infozData.nType == 20) return UserData.Instance.Weekly_nTotal_AllCard;
		else if (infozData.nType == 22) return UserData.Instance.Weekly_nTotal_Ghem;
		else if (infozData.nType == 24) return UserData.Instance.Weekly_nTotal_WeeklyAchievementAllClear;
		else if (infozData.nType == 25) return UserData.Instance.Weekly_nTotal_Card_Sell;
		else
		{
			DebugEx.Log("unknown weekly achievement type");
			return 0;
		}
	}
	
	/// <summary>
	/// The weekly target is nValue0; a null entry gives 0.
	/// </summary>
	public static int GetWeeklyAchievementValueMax(WeeklyAchievementInfozData infozData)
	{
		if (infozData == null)
			return 0;
		
		return infozData.nValue0;
	}

	/// <summary>
	/// For nType 1, nValue0 is passed into ClearCount as an argument instead of serving as the
	/// target. Types 2 to 11 read lifetime totals, and 0 or an unknown code gives 0.
	/// </summary>
	public static int GetAchievementValueNow(AchievementInfozData infozData)
	{
		if (infozData == null)
			return 0;

		if (infozData.nType == 1) return UserData.Instance.ClearCount(infozData.nValue0);
		else if (infozData.nType == 2) return UserData.Instance.TotalInviteBuddy;
        else if (infozData.nType == 3) return UserData.Instance.TotalAddBuddy;
        else if (infozData.nType == 4) return UserData.Instance.TotalBigSuccessUpgrade;
        else if (infozData.nType == 5) return UserData.Instance.TotalGreatSuccessUpgrade;
        else if (infozData.nType == 6) return UserData.Instance.TotalEvolution;
        else if (infozData.nType == 7) return UserData.Instance.TotalUpgrade;
        else if (infozData.nType == 8) return UserData.Instance.TotalGacha;
        else if (infozData.nType == 9) return UserData.Instance.TotalGhem;
		else if (infozData.nType == 10) return UserData.Instance.TotalUseExtendCardinven;
		else if (infozData.nType == 11) return UserData.Instance.TotalAttend;
		else if (infozData.nType == 0) return 0;
		else
		{
			DebugEx.Log("unknown achievement type");
			return 0;
		}
	}

	/// <summary>
	/// For nType 1 the target is fixed at 1, so a ClearCount of 1 or more completes it; every other
	/// type uses nValue0.
	/// </summary>
	public static int GetAchievementValueMax(AchievementInfozData infozData)
	{
		if (infozData == null)
			return 0;

		if (infozData.nType == 1)
			return 1;


		return infozData.nValue0;
	}

	/// <summary>
	/// Complete when the current value has reached the target. Example: nType 8 with nValue0 30 and
	/// TotalGacha 30 gives 30 &lt;= 30, so true. A null entry gives 0 &lt;= 0, so it also returns
	/// true.
	/// </summary>
	public static bool AchievementConditionSatisfied(AchievementInfozData infozData)
	{
		return GetAchievementValueMax(infozData) <= GetAchievementValueNow(infozData);
	}

	/// <summary>
	/// Same comparison for daily entries. An unknown nType gives a current value of 0, so that
	/// entry is satisfied only when nValue0 is 0 or less.
	/// </summary>
	public static bool DailyAchievementConditionSatisfied(DailyAchievementInfozData infozData)
	{
		return GetDailyAchievementValueMax(infozData) <= GetDailyAchievementValueNow(infozData);
	}
	
	/// <summary>
	/// Same comparison for weekly entries, using the weekly type table.
	/// </summary>
	public static bool WeeklyAchievementConditionSatisfied(WeeklyAchievementInfozData infozData)
	{
		return GetWeeklyAchievementValueMax(infozData) <= GetWeeklyAchievementValueNow(infozData);
	}
}
