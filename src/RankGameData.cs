/*
 * Converts total experience to a rank and reads per-rank limits, with rank used directly as the
 * array position.
 */
using UnityEngine;

public class RankGameData
{
	private RankInfoz infoz;
	
	public int RankMax { get { return infoz.dataArray[infoz.dataArray.Length-1].nRank; } }
	
	// constructor
	#region constructor
	public RankGameData(RankInfoz infoz)
	{
		this.infoz = infoz;
	}
	#endregion
	
	// public
	#region public
	
	public int GetRank(int exp)
	{
		for (int i = 0; i < infoz.dataArray.Length; i++)
		{
            // Zero experience gives rank 1 without checking any thresholds.
            if (exp == 0)
                return 1;
            
            // Otherwise the result is one below the rank of the first row whose nTotalExp exceeds
            // exp; if rank 3 needs 300 total, exp 250 gives 2.
            if(infoz.dataArray[i].nTotalExp > exp)
			{
				return infoz.dataArray[i].nRank - 1;
			}
		}
		
		return RankMax;
	}
	
	public int GetExp(int rank)
	{
		return infoz.dataArray[rank].nTotalExp;
	}
	
	public int GetNeedExp(int rank)
	{
		// Reads the next row's nNeedExp, returning 0 once rank is the last position.
		if((rank + 1) >= infoz.dataArray.Length)
		{
			return 0;
		}
		
		return infoz.dataArray[rank + 1].nNeedExp;
	}
	
	public int GetMaxStamina(int rank)
	{
		return infoz.dataArray[rank].nMaxSTP;
	}	
	
	public int GetMaxCard(int rank)
	{
		return infoz.dataArray[rank].nMaxHaveCard;
	}	
	
	
	public int GetMaxFriend(int rank)
	{
		return infoz.dataArray[rank].nMaxHaveBuddy;
	}	
	
	public int GetMaxFP(int rank)
	{
		return infoz.dataArray[rank].nRankFP;
	}	
	#endregion
}
