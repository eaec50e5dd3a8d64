/*
 * Wraps the fleet-level table and exposes single fields of a level row. Every field getter returns
 * -1 for an index outside the table, so callers must read -1 as "no such level" rather than as a
 * real value.
 */
using UnityEngine;

public class FleetLevelGameData {
	FleetLevel infoz;
	
	public FleetLevelGameData(FleetLevel infoz) {
		this.infoz = infoz;
	}
	public int Size { get {return infoz.dataArray.Length;}}

	/// <summary>
	/// All the getters below share this check, which gives null for negative or too-large indices.
	/// </summary>
	public FleetLevelData GetFleetLevel(int nIdx) {
		if( nIdx < 0 || nIdx >= Size) return null;

		return infoz.dataArray[nIdx];
	}
	
	public int SubMasterCount(int nIdx) {
		FleetLevelData FleetData = GetFleetLevel(nIdx);
		if( FleetData == null) return -1;

		return FleetData.nMaxSubMaster;
	}

	public int MaxMemberCount(int nIdx)
	{
		FleetLevelData FleetData = GetFleetLevel(nIdx);
		if( FleetData == null) return -1;

		return FleetData.nMaxMember;
	}

	public int NextLevelUp_Exp(int nIdx)
	{
		FleetLevelData FleetData = GetFleetLevel(nIdx);
		if( FleetData == null) return -1;

		return FleetData.nNextLvUpExp;
	}

	public int NextLevelUp_Price(int nIdx)
	{
		FleetLevelData FleetData = GetFleetLevel(nIdx);
		if( FleetData == null) return -1;

		return FleetData.nNextLvUpPrice;
	}

	public int MaxFunds(int nIdx)
	{
		FleetLevelData FleetData = GetFleetLevel(nIdx);
		if( FleetData == null) return -1;
		
		return FleetData.nMaxFunds;
	}
}
