/*
 * Looks up raid rows by array position, or collects one stage's raids into a shared list sorted by
 * nMissionNum.
 */
using UnityEngine;
using System.Collections.Generic;

public class RaidGameData
{
    private RaidInfoz infoz;
	public List<RaidInfozData> listRaidInfozData = new List<RaidInfozData>();
	
	// constructor
	#region constructor
	public RaidGameData(RaidInfoz infoz)
	{
		this.infoz = infoz;
	}
	#endregion
	
	// public
	#region public
	public int Size { get { return infoz.dataArray.Length; } }
	
	public RaidInfozData GetRaid(int idx)
	{
		if (idx < 0 || idx >= Size)
		{
			return null;
		}

		return infoz.dataArray[idx];
	}
	
	public List<RaidInfozData> GetStage(int stageIdx)
	{
		// listRaidInfozData is public and reused, so each GetStage call clears and refills the
		// list returned by the previous call; null rows are skipped.
		listRaidInfozData.Clear();
		for (int i = 0; i < infoz.dataArray.Length; i++)
		{
			if (infoz.dataArray[i] == null)
			{
				continue;
			}
			if (infoz.dataArray[i].nStageNum == stageIdx)
			{
				listRaidInfozData.Add(infoz.dataArray[i]);
			}
		}
		
		listRaidInfozData.Sort(delegate(RaidInfozData a, RaidInfozData b) { return a.nMissionNum - b.nMissionNum; });
		return listRaidInfozData;
	}
	#endregion
}
