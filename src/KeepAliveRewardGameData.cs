/*
 * Hands out every keep-alive reward row from its table as a new list, in table order.
 */
using UnityEngine;
using System.Collections.Generic;

public class KeepAliveRewardGameData
{
	private KeepAliveRewardInfoz infoz;
	
	// constuctor
	#region constuctor
	public KeepAliveRewardGameData(KeepAliveRewardInfoz infoz)
	{
		this.infoz = infoz;
	}
	#endregion
	
	// public
	#region public
	public List<KeepAliveRewardInfozData> GetKeepAliveReward()
	{
		List<KeepAliveRewardInfozData> RewardItems = new List<KeepAliveRewardInfozData>();
		
		// A fresh list is built on each call, so adding or removing entries does not touch the
		// table's array.
		for(int itemCount = 0 ; itemCount < infoz.dataArray.Length ; itemCount++)
		{
			RewardItems.Add(infoz.dataArray[itemCount]);
		}
		
		return RewardItems;
	}
	#endregion
}
