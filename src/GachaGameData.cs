/*
 * Wraps the gacha table. Fixed rows are exposed as named properties, any row can be read through a
 * bounds-checked lookup, and the buy-type codes are public.
 */
using UnityEngine;

public class GachaGameData{
	GachaInfoz infoz;

	static readonly int FriendOnceIdx = 9;
	static readonly int RareOnceIdx = 10;
	static readonly int FriendElevenIdx = 11;
	static readonly int RareElevenIdx = 12;
	
	static readonly int TutorialIdx = 4;
	
	public static readonly int BuyTypeCash = 4;
	public static readonly int BuyTypeGhem = 2;
	public static readonly int BuyTypeFP = 5;

	public GachaGameData(GachaInfoz infoz){
		this.infoz = infoz;
	}

	/// <summary>
	/// Unlike GetGacha, these properties index the array directly, so the table must hold at least
	/// 13 rows (the highest fixed index is 12).
	/// </summary>
	public GachaInfozData FriendOnceGacha { get { return infoz.dataArray [FriendOnceIdx]; } }
	public GachaInfozData RareOnceGacha { get { return infoz.dataArray [RareOnceIdx]; } }
	public GachaInfozData FriendElevenGacha { get { return infoz.dataArray [FriendElevenIdx]; } }
	public GachaInfozData RareElevenGacha { get { return infoz.dataArray [RareElevenIdx]; } }
	public GachaInfozData TutorialGacha { get { return infoz.dataArray [TutorialIdx]; } }

	public GachaInfozData GetGacha(int idx) {
		if (idx < 0 || idx >= infoz.dataArray.Length) return null;
		return infoz.dataArray[idx];
	}
}
