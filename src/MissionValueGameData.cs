/*
 * Finds the mission-value row for one formation of a mission, keyed by mission type, stage number,
 * mission number and formation number. Every lookup scans the table and returns the first row
 * matching all four keys, or null. GetMissionValue takes the type as a parameter and the others
 * fix it. The raid variant first gets its stage and mission numbers from GameData.raids.
 */
using UnityEngine;

public class MissionValueGameData
{

    private MissionValueInfoz infoz;
	
	// constructor
	#region constructor
	public MissionValueGameData(MissionValueInfoz infoz)
	{
		this.infoz = infoz;
	}
	#endregion	
	
	// public
	#region public
	public MissionValueInfozData GetMissionValue(MissionType missionType, int stageNum, int missionNum, int formationNum)
	{
		// All four keys must match: Story, stage 2, mission 3, formation 1 returns only a row
		// carrying exactly those numbers.
		for (int i = 0; i < infoz.dataArray.Length; i++)
		{
			MissionValueInfozData data = infoz.dataArray[i];
			if (data.nMissionType == (int)missionType && data.nStageNum == stageNum && data.nMissionNum == missionNum && data.nFormationNum == formationNum)
			{
				return data;	
			}
		}		
		return null;
	}
	
	public MissionValueInfozData GetMissionValueStory(int stageNum, int missionNum, int formationNum)
	{
		for (int i = 0; i < infoz.dataArray.Length; i++)
		{
			MissionValueInfozData data = infoz.dataArray[i];
			if (data.nMissionType == (int)MissionType.Story && data.nStageNum == stageNum && data.nMissionNum == missionNum && data.nFormationNum == formationNum)
			{
				return data;	
			}
		}		
		return null;
	}
	
	public MissionValueInfozData GetMissionValueSpecial(int stageNum, int missionNum, int formationNum)
	{
		for (int i = 0; i < infoz.dataArray.Length; i++)
		{
			MissionValueInfozData data = infoz.dataArray[i];
			// Arbeit rows are accepted too, so special and arbeit values share one lookup, and the
			// first row in table order wins if both exist with the same keys.
			if(data.nMissionType == (int)MissionType.SpecialMission || data.nMissionType == (int)MissionType.Arbeit)
			{
				if (data.nStageNum == stageNum && data.nMissionNum == missionNum && data.nFormationNum == formationNum)
				{
					return data;	
				}
			}
		}		
		return null;
	}
	
	public MissionValueInfozData GetMissionValueRaid(int raidIdx, int formationNum)
	{
		// raidIdx is a position in the raid table, and GetRaid returns null outside its range; the
		// raid row's nStageNum and nMissionNum become the stage and mission keys below.
		RaidInfozData raidInfozData = GameData.raids.GetRaid(raidIdx);
		
		for (int i = 0; i < infoz.dataArray.Length; i++)
		{
			MissionValueInfozData data = infoz.dataArray[i];
			// Only Raid rows match, so a raid and a story mission with equal stage and mission
			// numbers never collide.
			if (data.nMissionType == (int)MissionType.Raid && data.nStageNum == raidInfozData.nStageNum && data.nMissionNum == raidInfozData.nMissionNum && data.nFormationNum == formationNum)
			{
				return data;	
			}
		}		
		return null;
	}
	
	public MissionValueInfozData GetMissionValuePVP(int stageNum, int missionNum, int formationNum)
	{
		for (int i = 0; i < infoz.dataArray.Length; i++)
		{
			MissionValueInfozData data = infoz.dataArray[i];
			if (data.nMissionType == (int)MissionType.PVP && data.nStageNum == stageNum && data.nMissionNum == missionNum && data.nFormationNum == formationNum)
			{
				return data;	
			}
		}		
		return null;
	}
	
	public MissionValueInfozData GetMissionValueRVR(int stageNum, int missionNum, int formationNum)
	{
		for (int i = 0; i < infoz.dataArray.Length; i++)
		{
			MissionValueInfozData data = infoz.dataArray[i];
			if (data.nMissionType == (int)MissionType.RVR && data.nStageNum == stageNum && data.nMissionNum == missionNum && data.nFormationNum == formationNum)
			{
				return data;	
			}
		}		
		return null;
	}
	
	public MissionValueInfozData GetMissionValueChallenge(int stageNum, int missionNum, int formationNum)
	{
		for (int i = 0; i < infoz.dataArray.Length; i++)
		{
			MissionValueInfozData data = infoz.dataArray[i];
			if (data.nMissionType == (int)MissionType.Challenge && data.nStageNum == stageNum && data.nMissionNum == missionNum && data.nFormationNum == formationNum)
			{
				return data;	
			}
		}		
		return null;
	}
	
	public MissionValueInfozData GetMissionValueTutorial(int stageNum, int missionNum, int formationNum)
	{
		for (int i = 0; i < infoz.dataArray.Length; i++)
		{
			MissionValueInfozData data = infoz.dataArray[i];
			if (data.nMissionType == (int)MissionType.Tutorial && data.nStageNum == stageNum && data.nMissionNum == missionNum && data.nFormationNum == formationNum)
			{
				return data;	
			}
		}		
		return null;
	}
	#endregion

}
