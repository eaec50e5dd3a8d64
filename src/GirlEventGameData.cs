/*
 * Serves per-girl event and script tables that are loaded by name from the infoz bundle.
 * GetEventInfoz and GetScriptInfoz load a table once and cache it per girl index. The GetEventFor
 * methods instead load the event table on every call and filter its rows by event type and favor
 * grade, plus try count and location or gift.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 소녀 이벤트 게임데이터
/// </summary>
public class GirlEventGameData {
	
	public GirlEventGameData()
	{
		// The list is built anew for each instance, and callers see the indices in the order they
		// are added here.
		AvailableGirls = new List<int>();
		
		AvailableGirls.Add(2);
		AvailableGirls.Add(5);
		AvailableGirls.Add(20);
		AvailableGirls.Add(21);
		AvailableGirls.Add(23);
		AvailableGirls.Add(26);
		AvailableGirls.Add(27);
		AvailableGirls.Add(38);
		AvailableGirls.Add(84);
		AvailableGirls.Add(94);
		AvailableGirls.Add(95);
	}

	public List<int> AvailableGirls { get; private set; }

	/// <summary>
	/// These caches are filled lazily by GetEventInfoz and GetScriptInfoz, keyed by girl index.
	/// </summary>
	Dictionary<int, GirlEventInfoz> girlEvents = new Dictionary<int, GirlEventInfoz>();
	Dictionary<int, GirlScriptInfoz> girlScripts = new Dictionary<int, GirlScriptInfoz>();

	/// <summary>
	/// {0:000} pads the index to three digits, so girl 5 becomes "Girl_005_EventInfoz" and girl 84
	/// becomes "Girl_084_EventInfoz".
	/// </summary>
	static string eventInfozFormat = "Girl_{0:000}_EventInfoz";
	static string scriptInfozFormat = "Girl_{0:000}_ScriptInfoz";

	public GirlEventInfoz GetEventInfoz(int girlIdx)
	{
		if (girlEvents.ContainsKey(girlIdx))
			return girlEvents[girlIdx];

		// A null load result is cached as well, so later calls for that girl return null without
		// trying to load again.
		GirlEventInfoz infoz = LoadGirlEventInfoz(girlIdx);
		girlEvents.Add(girlIdx, infoz);

		return infoz;
	}

	public GirlScriptInfoz GetScriptInfoz(int girlIdx)
	{
		if (girlScripts.ContainsKey(girlIdx))
			return girlScripts[girlIdx];

		GirlScriptInfoz infoz = LoadGirlScriptInfoz(girlIdx);
		girlScripts.Add(girlIdx, infoz);

		return infoz;
	}

	public GirlEventInfozData GetEventForLocation(int girlIdx, int favorGrade, int count, int locationIdx)
	{
		// This calls LoadGirlEventInfoz directly, so the girlEvents cache is neither read nor
		// filled here.
		GirlEventInfoz infoz = LoadGirlEventInfoz(girlIdx);
		if (infoz == null)
			return null;

		for (int i = 0; i < infoz.dataArray.Length; ++i)
		{
			GirlEventInfozData data = infoz.dataArray[i];
			if (data.nType != 2)
				continue;			// 생방이벤트가 아님

			// The favor range is inclusive at both ends; with min 2 and max 4, grades 2, 3 and 4
			// all pass.
			if (data.nConditionFavorMin > favorGrade || favorGrade > data.nConditionFavorMax)
				continue;		// 호감도 등급에 해당하지 않음

			// A nTryCount of zero or less matches any count; a positive value must equal count +
			// 1, so count 2 matches only nTryCount 3.
			if (data.nTryCount > 0 && data.nTryCount != count + 1)
				continue;		// 횟수 스킵

			if (locationIdx != data.nBackground)
				continue;		// 위치 정보가 일치하지 않음

			// The first row in table order that passes every check wins, and later matching rows
			// are never seen.
			return data;
		}

		return null;
	}

	public GirlEventInfozData GetEventForGift(int girlIdx, int favorGrade, int count, int giftIdx)
	{
		GirlEventInfoz infoz = LoadGirlEventInfoz(girlIdx);
		if (infoz == null)
			return null;

		for (int i = 0; i < infoz.dataArray.Length; ++i)
		{
			GirlEventInfozData data = infoz.dataArray[i];
			if (data.nType != 0)
				continue;			// 선물이벤트가 아님
				
			if (data.nConditionFavorMin > favorGrade || favorGrade > data.nConditionFavorMax)
				continue;		// 호감도 등급에 해당하지 않음
				
			if (data.nTryCount > 0 && data.nTryCount != count + 1)
				continue;		// 횟수 스킵
				
			if (giftIdx != data.nPresentIdx)
				continue;		// 선물 정보가 일치하지 않음
				
			return data;
		}
		
		return null;
	}

	/// <summary>
	/// Unlike the other two lookups, this collects every matching type-1 row, and it returns an
	/// empty list rather than null when the asset is missing.
	/// </summary>
	public List<GirlEventInfozData> GetEventForScenario(int girlIdx, int favorGrade)
	{
		GirlEventInfoz infoz = LoadGirlEventInfoz(girlIdx);
		List<GirlEventInfozData> ret = new List<GirlEventInfozData>();
		if (infoz == null)
			return ret;
		
		for (int i = 0; i < infoz.dataArray.Length; ++i)
		{
			GirlEventInfozData data = infoz.dataArray[i];
			if (data.nType != 1)
				continue;		// 개요이벤트가 아님
				
			if (data.nConditionFavorMin > favorGrade || favorGrade > data.nConditionFavorMax)
				continue;		// 호감도 등급에 해당하지 않음
				
			ret.Add(data);
		}
		
		return ret;
	}

	static GirlEventInfoz LoadGirlEventInfoz(int girlIdx)
	{
		// The as cast yields null when the loaded asset is missing or is of another type.
		GirlEventInfoz infoz = ResourceManager.LoadInfozAsset(GameData.infozBundleName, string.Format(eventInfozFormat, girlIdx)) as GirlEventInfoz;
		return infoz;
	}

	static GirlScriptInfoz LoadGirlScriptInfoz(int girlIdx)
	{
		GirlScriptInfoz infoz = ResourceManager.LoadInfozAsset(GameData.infozBundleName, string.Format(scriptInfozFormat, girlIdx)) as GirlScriptInfoz;
		return infoz;
	}
}
