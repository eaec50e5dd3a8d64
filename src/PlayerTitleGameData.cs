/*
 * Looks up a player-title row by array position; positions outside 0 to Size - 1 give null.
 */
using UnityEngine;

public class PlayerTitleGameData
{
	public int Size { get { return infoz.dataArray.Length; } }
	
	private PlayerTitleInfoz infoz;
	
	// constructor
	public PlayerTitleGameData(PlayerTitleInfoz infoz)	
	{
		this.infoz = infoz;
	}
	
	public PlayerTitleInfozData GetPlayerTitle(int idx)
    {
		if(idx >= 0 && idx < Size)
			return infoz.dataArray[idx];			

		return null;
	}
}
