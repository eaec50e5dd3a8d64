/*
 * Collects static helpers shared across the game. They cover stage-to-act math, an integer hash, a
 * clock corrected by a server offset, and conversions between pattern space and Unity space. A
 * once-per-day achievement refresh stamp is also kept in PlayerPrefs. SetServerTime must run
 * before CurrentEpoch1000 or CurrentDateTime give server-aligned values; until then the offset is
 * 0 and both follow the device clock. RefreshedAchievement and ClearRefreshedAchievement write the
 * stamp that DoRefreshAchievement compares with today.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PlayerPrefsKeys
{
	/// <summary>
	/// PlayerPrefs key holding the date stamp of the last achievement refresh.
	/// </summary>
	public static string RefreshAchievement = "RefreshAchievement";
}

public class LAUtils
{
	public static readonly int StagePerAct = 6;

	/// <summary>
	/// Pattern units per Unity unit, used by every conversion below.
	/// </summary>
	public static readonly float distUnit = 30f;

	public static int ActForStage(int stage)
	{
		// Acts of six stages from 0: stages 1-6 give 0, stage 7 gives 1.
		return (stage - 1) / StagePerAct;
	}

	public static int Hash(int x)
	{
		// Mixes bits with rounds of xor-shift-by-16 and multiplication. The multiplication wraps
		// on overflow in the default unchecked context, and >> keeps the sign bit on negative
		// input.
		x = ((x >> 16) ^ x) * 0x45d9f3b;
		x = ((x >> 16) ^ x) * 0x45d9f3b;
		x = (x >> 16) ^ x;
		return x;
	}

	/// <summary>
	/// Milliseconds added to the device clock to match the server; 0 until SetServerTime runs.
	/// </summary>
	private static long serverToClientTimeOffset;

	public static void SetServerTime(long serverTime)
	{
		// Example: a server time of 1,000,500 with the device at 1,000,000 stores 500, and every
		// later CurrentEpoch1000 is the device time plus 500.
		serverToClientTimeOffset = serverTime - Epoch1000FromDateTime(DateTime.Now);
	}

	public static DateTime CurrentDateTime
	{
		get
		{
			return LocalTimeFromEpoch1000(CurrentEpoch1000);
		}
	}

	public static long CurrentEpoch1000
	{
		get
		{
			DateTime timePasted = DateTime.Now;

			return Epoch1000FromDateTime(timePasted) + serverToClientTimeOffset;
		}
	}

	public static DateTime LocalTimeFromEpoch1000(long epoch)
	{
		// Treats epoch as milliseconds since the Unix epoch in UTC, then converts to the device's
		// local zone.
		return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(epoch).ToLocalTime();
	}

	public static long Epoch1000FromDateTime(DateTime time)
	{
		DateTime timePasted = time.ToUniversalTime();
		// The cast truncates fractional milliseconds.
		long epoch = (long)(timePasted - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
		return epoch;
	}
	
	public static int ParseInt(string s, int defaultValue)
	{
		int ret = defaultValue;
		// TryParse writes 0 to ret on failure, including for a null string, so defaultValue is
		// returned explicitly instead of being read from ret.
		if (Int32.TryParse(s, out ret))
		{
			return ret;
		}
		else
		{
			return defaultValue;
		}
		
	}

	public static bool isAvailableVersion( int majorVersion, int minorVersion )
	{
		return true;
	}
	
	/// <summary>
	/// 0 or below gives grey, 1 to 4 orange-yellow, 5 to 9 red, and 10 and up pink-magenta.
	/// </summary>
	public static Color VIPLevelColor(int vipLevel)
	{
		if (vipLevel <= 0) return new Color(0.6f, 0.6f, 0.6f);
		if (vipLevel <= 4) return new Color(1f, 0.8f, 0f);
		if (vipLevel <= 9) return new Color(1f, 0f, 0f);
		return new Color(1f, 0f, 0.8f);
	}

	/// <summary>
	/// Returns count distinct values from 0 to max-1 in ascending order, or an empty list when
	/// count exceeds max or is 0.
	/// </summary>
	public static List<int> RandomCombination(int count, int max)
	{
		List<int> v = new List<int>();
		
		if (count > max)
		{
			return v;
		}
		
		for (int i = 0; i < count; i++)
		{
			// The i-th draw picks among the max-i values not yet taken.
			v.Add(UnityEngine.Random.Range(0, max - i));
		}
		
		// Each draw is shifted past every already-chosen value at or below it, then moved into
		// sorted position. Example with max 5 and draws 3 and 3: the first stays 3, and the second
		// is shifted past 3 to 4, giving [3, 4].
		for (int i = 0; i < count; i++)
		{
			int index = 0;
			for (index = 0; index < i; index++)
			{
				if (v[index] <= v[i])
				{
					v[i]++;
				}
				else
				{
					break;
				}
			}
			
			int temp = v[i];
			v.RemoveAt(i);
			v.Insert(index, temp);
		}
		
		return v;
	}
	
	public static string GetMissionName()
	{
		// Builds the display name for the current mission type from GlobalVariables. An unknown
		// type logs an error and returns an empty string.
		if (GlobalVariables.Instance.MissionType == MissionType.Story)
		{
			int stageId = GlobalVariables.Instance.StageId;
			int missionId = GlobalVariables.Instance.MissionId;
			return string.Format("{0} - {1}", LanguageData.MissionNameString(string.Format(LanguageKey.Stage_x, stageId)), LanguageData.MissionNameString(string.Format(LanguageKey.Mission_x_y, stageId, missionId)));
		}
		else if (GlobalVariables.Instance.MissionType == MissionType.SpecialMission)
		{
			int missionIdx = GlobalVariables.Instance.SpecialMissionIdx;
			MissionInfozData missionInfozData = GameData.missions.GetMission(missionIdx);

			return LanguageData.UIString(string.Format(LanguageKey.SpecialMission_x_y, missionInfozData.nStageNum, missionInfozData.nMissionNum));
		}
		else if (GlobalVariables.Instance.MissionType == MissionType.HardMission)
		{
			// Hard and Arbeit missions also look up SpecialMissionIdx and use the special-mission
			// text key, so they produce the same style of name.
			int missionIdx = GlobalVariables.Instance.SpecialMissionIdx;
			MissionInfozData missionInfozData = GameData.missions.GetMission(missionIdx);
			
			return LanguageData.UIString(string.Format(LanguageKey.SpecialMission_x_y, missionInfozData.nStageNum, missionInfozData.nMissionNum));
		}
		else if (GlobalVariables.Instance.MissionType == MissionType.Arbeit)
		{
			int missionIdx = GlobalVariables.Instance.SpecialMissionIdx;
			MissionInfozData missionInfozData = GameData.missions.GetMission(missionIdx);
			
			return LanguageData.UIString(string.Format(LanguageKey.SpecialMission_x_y, missionInfozData.nStageNum, missionInfozData.nMissionNum));
		}
		else if (GlobalVariables.Instance.MissionType == MissionType.Raid)
		{
			int raidInfoIdx = GlobalVariables.Instance.RaidInfoIdx;

			return LanguageData.raidName(raidInfoIdx);
		}
		else if (GlobalVariables.Instance.MissionType == MissionType.RVR)
		{
			int nodeIdx = GlobalVariables.Instance.RVRNodeIdx;
			string str_nodeName = LanguageData.UIString(string.Format(LanguageKey.RVR_NodeName_x, nodeIdx));

			return string.Format(LanguageData.UIString(LanguageKey.RVR_MissionName_Format), str_nodeName);
		}
		else if (GlobalVariables.Instance.MissionType == MissionType.Challenge)
		{
			int nodeIdx = GlobalVariables.Instance.ChallengeStageIdx;

			// Fills the format with the current stage index and the constant final stage.
			return string.Format(LanguageData.UIString(LanguageKey.Challenge_MissionName_Format), nodeIdx, GlobalVariables.ChallengeStageEnd);
		}
		else if (GlobalVariables.Instance.MissionType == MissionType.PVP)
		{
			return LanguageData.UIString(LanguageKey.PVP_Hangar_Title_Label);
		}
		else
		{
			DebugEx.LogError("unknown MissionType");
			return string.Empty;
		}
	}

	public static Vector3 UnityCordFromPatternCord( Vector2 vp )
	{
		// Negates x, and shifts y down by 100 before dividing by distUnit. Pattern (30, 130)
		// becomes Unity (-1, 0, 1), and PatternCordFromUnityCord maps it back.
		return new Vector3(-vp.x / distUnit, 0f, (vp.y - 100f) / distUnit);
	}

	public static Vector2 PatternCordFromUnityCord( Vector3 vu )
	{
		return new Vector2(-vu.x * distUnit, (vu.z * distUnit) + 100f );
	}	

	public static Vector3 UnityVecFromPatternVec( Vector3 vp )
	{
		// Direction vectors are mirrored and scaled without the 100 offset that positions use.
		return new Vector3( -vp.x / distUnit, 0f, vp.y / distUnit );
	}

	public static Vector2 PatternVecFromUnityVec( Vector3 vu )
	{
		return new Vector2(-vu.x * distUnit, vu.z * distUnit);
	}

	public static float PatternYFromUnityZ( float z )
	{
		return z * distUnit + 100f;
	}

	public static float UnityZFromPatternY( float y )
	{
		return (y - 100f) / distUnit;
	}

	public static void Vibrate()
	{
		//진동 옵션 허용
		if (PlayerPrefs.GetInt(GameOptionKey.Vibrate, 1) == 1)
		{
			// The PlayerPrefs default of 1 means vibration is on until the option stores another
			// value.
			Handheld.Vibrate();
		}
	}

	public static float BaseDamageValue(int baseLevel, float level)
	{
		float constant = 100f;

		// Grows 5 percent per combined level: baseLevel 1 with level 1 gives 100, and level 2
		// gives 105.
		return constant * Mathf.Pow(1.05f, baseLevel + level - 2f);
	}
	
	public static bool DoRefreshAchievement()
	{
		int year = System.DateTime.Now.Year;
		int month = System.DateTime.Now.Month;
		int day = System.DateTime.Now.Day;
		// Year followed by zero-padded month and day, the same form RefreshedAchievement writes.
		string strToday = string.Format("{0}{1:00}{2:00}", year, month, day);
		string lastRefresh = PlayerPrefs.GetString( PlayerPrefsKeys.RefreshAchievement );
		if (lastRefresh == null)
		{
			return true;
		}
		
		if (lastRefresh != strToday)
		{
			return true;
		}
		
		// During hour 0 of the local day, this returns true even when today's stamp is already
		// stored.
		if ( System.DateTime.Now.Hour == 0)
		{
			return true;
		}
		
		return false;
	}
	
	public static void RefreshedAchievement()
	{
		int year = System.DateTime.Now.Year;
		int month = System.DateTime.Now.Month;
		int day = System.DateTime.Now.Day;
		string strToday = string.Format("{0}{1:00}{2:00}", year, month, day);
		PlayerPrefs.SetString( PlayerPrefsKeys.RefreshAchievement, strToday );
	}
	
	public static void ClearRefreshedAchievement()
	{
		// An empty stamp never equals today's string, so the next DoRefreshAchievement returns
		// true.
		PlayerPrefs.SetString( PlayerPrefsKeys.RefreshAchievement, string.Empty );
	}
}
