/*
 * Reads the card index and weapon description keys of a loading-card row chosen by array position.
 */
using UnityEngine;

public class LoadingCardGameData
{
	/// <summary>
	/// Size is the row count, so valid idx values are 0 to Size - 1.
	/// </summary>
	public int Size { get { return infoz.dataArray.Length; } }
	
	private LoadingCardInfoz infoz;
	
	
	// constructor
	public LoadingCardGameData(LoadingCardInfoz infoz)	
	{
		this.infoz = infoz;
	}
	
	public int                  GetCardIdx                  ( int idx )     
    {
		// An out-of-range position returns -1 here and null in the two key getters, instead of
		// throwing.
		if(idx < 0 || idx >= infoz.dataArray.Length)	
			return -1;
			
		return infoz.dataArray[idx].nCardIdx;
	}
	
	public string                  GetWeaponDescKey                  ( int idx )     
    {
		if(idx < 0 || idx >= infoz.dataArray.Length)	
			return null;
			
		return infoz.dataArray[idx].szWeaponDescKey;
	}
	
	public string                  GetSubWeaponDescKey                  ( int idx )     
    {
		if(idx < 0 || idx >= infoz.dataArray.Length)	
			return null;
			
		return infoz.dataArray[idx].szSubWeaponDescKey;
	}
}
