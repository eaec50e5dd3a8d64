/*
 * Answers mission queries over the MissionInfoz rows by nMissionType, nStageNum and nMissionNum.
 * Single lookups return the first matching row or null. The Get...Stage methods gather every row
 * of one type and stage, sorted by nMissionNum, into the one shared listMissionInfozData. Each of
 * those calls clears and refills that same list, so a list returned earlier changes on the next
 * stage call, including the one inside IsLastMissionInStage; copy it if it must outlive another
 * query. StageMax is computed once in the constructor.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissionGameData
{
    private MissionInfoz infoz;
	/// <summary>
	/// Every Get...Stage method reuses this list and returns it as it is; callers never receive a
	/// fresh list.
	/// </summary>
	private List<MissionInfozData> listMissionInfozData = new List<MissionInfozData>();
	
	public int StageMax { get; private set; }
	
	// constructor
	#region constructor
	public MissionGameData(MissionInfoz infoz)
	{
		this.infoz = infoz;

		// StageMax starts at 1, so a table with no story rows still reports one stage; otherwise
		// it becomes the highest story nStageNum, so story rows in stages 1, 3 and 2 give 3.
		StageMax = 1;
		for (int i = 0; i < infoz.dataArray.Length; i++)
		{
			if (infoz.dataArray[i].nMissionType == (int)MissionType.Story && StageMax < infoz.dataArray[i].nStageNum)
			{
				StageMax = infoz.dataArray[i].nStageNum;
			}
		}	
	}
	#endregion	
	
	// public
	#region public
	public int Size { get { return infoz.dataArray.Length; } }
	
	/// <summary>
	/// Story missions only; a stage and mission pair with no story row gives null.
	/// </summary>
	public MissionInfozData GetMission(int stageIdx, int missionIdx)
	{
		for (int i = 0; i < infoz.dataArray.Length; i++)
		{
			if (infoz.dataArray[i].nMissionType == (int)MissionType.Story && infoz.dataArray[i].nStageNum == stageIdx && infoz.dataArray[i].nMissionNum == missionIdx)
			{
				return infoz.dataArray[i];
			}
		}
		return null;
	}
	
	public MissionInfozData GetSpecialMission(int stageIdx, int missionIdx)
	{
		for (int i = 0; i < infoz.dataArray.Length; i++)
		{
			// Arbeit rows match here as well as special ones, so when a special and an arbeit row
			// share stage and mission numbers, whichever comes first in the table is returned.
			if(infoz.dataArray[i].nMissionType == (int)MissionType.SpecialMission || infoz.dataArray[i].nMissionType == (int)MissionType.Arbeit)
			{
				if (infoz.dataArray[i].nStageNum == stageIdx && infoz.dataArray[i].nMissionNum == missionIdx)
				{
					return infoz.dataArray[i];
				}
			}
		}
		return null;
	}
	
	public MissionInfozData GetArbeitMission(int stageIdx, int missionIdx)
	{
		for (int i = 0; i < infoz.dataArray.Length; i++)
		{
			// Only Arbeit rows are accepted.
			if(infoz.dataArray[i].nMissionType == (int)MissionType.Arbeit || infoz.dataArray[i].nMissionType == (int)MissionType.Arbeit)
			{
				if (infoz.dataArray[i].nStageNum == stageIdx && infoz.dataArray[i].nMissionNum == missionIdx)
				{
					return infoz.dataArray[i];
				}
			}
		}
		return null;
	}
	
	public MissionInfozData GetHardMission(int stageIdx, int missionIdx)
	{
		for (int i = 0; i < infoz.dataArray.Length; i++)
		{
			if (infoz.dataArray[i].nMissionType == (int)MissionType.HardMission && infoz.dataArray[i].nStageNum == stageIdx && infoz.dataArray[i].nMissionNum == missionIdx)
			{
				return infoz.dataArray[i];
			}
		}
		return null;
	}
	
	public MissionInfozData GetChallengeMission(int stageIdx, int missionIdx)
	{
		for( int i = 0; i < infoz.dataArray.Length; i++)
		{
			if (infoz.dataArray[i].nMissionType == (int)MissionType.Challenge && infoz.dataArray[i].nStageNum == stageIdx && infoz.dataArray[i].nMissionNum == missionIdx)
			{
				return infoz.dataArray[i];
			}
		}
		return null;
	}

    public MissionInfozData GetMission(int nIdx)
    {
        // Unlike the overload above, the argument is an array position, not a stage and mission
        // pair; an out-of-range position returns null.
        if (0 <= nIdx && nIdx < infoz.dataArray.Length)
            return infoz.dataArray[nIdx];

        return null;
    }
	
	public List<MissionInfozData> GetChallengeStage(int stageIdx)
	{
		// Clearing first drops the previous query's rows, which also empties any list a caller
		// kept from an earlier stage call.
		listMissionInfozData.Clear();
		for (int i = 0; i < infoz.dataArray.Length; i++)
		{
			if (infoz.dataArray[i] == null)
			{
				continue;
			}
			if (infoz.dataArray[i].nMissionType == (int)MissionType.Challenge && infoz.dataArray[i].nStageNum == stageIdx)
			{
				listMissionInfozData.Add(infoz.dataArray[i]);
			}
		}
		// Sorting is ascending by nMissionNum through the difference a - b; List.Sort is not
		// stable, so rows with equal mission numbers have no promised order.
		listMissionInfozData.Sort(delegate(MissionInfozData a, MissionInfozData b) { return a.nMissionNum - b.nMissionNum; });
		return listMissionInfozData;
	}
	
	public List<MissionInfozData> GetTutorialStage(int stageIdx)
	{
		listMissionInfozData.Clear();
		for (int i = 0; i < infoz.dataArray.Length; i++)
		{
			if (infoz.dataArray[i] == null)
			{
				continue;
			}
			if (infoz.dataArray[i].nMissionType == (int)MissionType.Tutorial && infoz.dataArray[i].nStageNum == stageIdx)
			{
				listMissionInfozData.Add(infoz.dataArray[i]);
			}
		}		
		listMissionInfozData.Sort(delegate(MissionInfozData a, MissionInfozData b) { return a.nMissionNum - b.nMissionNum; });
		return listMissionInfozData;
	}
	
	public List<MissionInfozData> GetStoryStage(int stageIdx)
	{
		listMissionInfozData.Clear();
		for (int i = 0; i < infoz.dataArray.Length; i++)
		{
			if (infoz.dataArray[i] == null)
			{
				continue;
			}
			if (infoz.dataArray[i].nMissionType == (int)MissionType.Story && infoz.dataArray[i].nStageNum == stageIdx)
			{
				listMissionInfozData.Add(infoz.dataArray[i]);
			}
		}		
		listMissionInfozData.Sort(delegate(MissionInfozData a, MissionInfozData b) { return a.nMissionNum - b.nMissionNum; });
		return listMissionInfozData;
	}
	
	public List<MissionInfozData> GetStoryStageWithoutHidden(int stageIdx)
	{
		listMissionInfozData.Clear();
		for (int i = 0; i < infoz.dataArray.Length; i++)
		{
			if (infoz.dataArray[i] == null)
			{
				continue;
			}
			// Only rows with nHidden equal to 0 are kept; any other value counts as hidden.
			if (infoz.dataArray[i].nMissionType == (int)MissionType.Story && infoz.dataArray[i].nStageNum == stageIdx && infoz.dataArray[i].nHidden == 0)
			{
				listMissionInfozData.Add(infoz.dataArray[i]);
			}
		}		
		listMissionInfozData.Sort(delegate(MissionInfozData a, MissionInfozData b) { return a.nMissionNum - b.nMissionNum; });
		return listMissionInfozData;
	}
	
	public List<MissionInfozData> GetSpecialStage(int stageIdx)
	{
		listMissionInfozData.Clear();
		for (int i = 0; i < infoz.dataArray.Length; i++)
		{
			if (infoz.dataArray[i] == null)
			{
				continue;
			}
			// Only SpecialMission rows are kept here; unlike GetSpecialMission, arbeit rows are
			// left out and gathered by GetArbeitStage instead.
			if (infoz.dataArray[i].nMissionType == (int)MissionType.SpecialMission && infoz.dataArray[i].nStageNum == stageIdx)
			{
				listMissionInfozData.Add(infoz.dataArray[i]);
			}
		}
		listMissionInfozData.Sort(delegate(MissionInfozData a, MissionInfozData b) { return a.nMissionNum - b.nMissionNum; });
		return listMissionInfozData;
	}	
	
	public List<MissionInfozData> GetHardStage(int stageIdx)
	{
		listMissionInfozData.Clear();
		for (int i = 0; i < infoz.dataArray.Length; i++)
		{
			if (infoz.dataArray[i] == null)
			{
				continue;
			}
			if (infoz.dataArray[i].nMissionType == (int)MissionType.HardMission && infoz.dataArray[i].nStageNum == stageIdx)
			{
				listMissionInfozData.Add(infoz.dataArray[i]);
			}
		}
		listMissionInfozData.Sort(delegate(MissionInfozData a, MissionInfozData b) { return a.nMissionNum - b.nMissionNum; });
		return listMissionInfozData;
	}

	public List<MissionInfozData> GetArbeitStage(int stageIdx)
	{
		listMissionInfozData.Clear();
		for (int i = 0; i < infoz.dataArray.Length; i++)
		{
			if (infoz.dataArray[i] == null)
			{
				continue;
			}
			if (infoz.dataArray[i].nMissionType == (int)MissionType.Arbeit && infoz.dataArray[i].nStageNum == stageIdx)
			{
				listMissionInfozData.Add(infoz.dataArray[i]);
			}
		}
		listMissionInfozData.Sort(delegate(MissionInfozData a, MissionInfozData b) { return a.nMissionNum - b.nMissionNum; });
		return listMissionInfozData;
	}	

	public List<MissionInfozData> GetPVPStage(int stageIdx)
	{
		listMissionInfozData.Clear();
		for (int i = 0; i < infoz.dataArray.Length; i++)
		{
			if (infoz.dataArray[i] == null)
			{
				continue;
			}
			if (infoz.dataArray[i].nMissionType == (int)MissionType.PVP && infoz.dataArray[i].nStageNum == stageIdx)
			{
				listMissionInfozData.Add(infoz.dataArray[i]);
			}
		}
		listMissionInfozData.Sort(delegate(MissionInfozData a, MissionInfozData b) { return a.nMissionNum - b.nMissionNum; });
		return listMissionInfozData;
	}
	
	public bool IsLastMissionInStage(int stageIdx, int missionIdx)
	{
		// This call refills the shared list, so a list the caller got from any Get...Stage method
		// now holds this stage's story rows.
		List<MissionInfozData> list = GetStoryStage(stageIdx);
		
		// A mission is last when no story row of the stage has a higher nMissionNum. With missions
		// 1, 2 and 3, mission 3 gives true and mission 2 gives false, and an empty stage gives
		// true for any missionIdx.
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i].nMissionNum > missionIdx)
			{
				return false;
			}
		}
		
		return true;
	}
	
	public bool IsLastMissionInStageWithoutHidden(int stageIdx, int missionIdx)
	{
		// Same test with hidden missions ignored, so a visible mission followed only by hidden
		// ones counts as last.
		List<MissionInfozData> list = GetStoryStageWithoutHidden(stageIdx);
		
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i].nMissionNum > missionIdx)
			{
				return false;
			}
		}
		
		return true;
	}
	
	public int GetNumMissionCount(MissionType type, int stageId)
	{
		int count = 0;
		
		// Counts straight from the table without touching the shared list.
		for (int i = 0; i < infoz.dataArray.Length; i++)
		{
			if (infoz.dataArray[i].nMissionType == (int)type && infoz.dataArray[i].nStageNum == stageId)
			{
				count++;
			}
		}
			
		return count;
	}
	#endregion
}
