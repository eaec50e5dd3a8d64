/*
 * Holds the item-type and item-ID numbers the game uses and answers lookups on the ItemInfoz rows.
 * Most methods take idx as an array position checked by IsValidIdx, while GetItemIdxByType and
 * GetIconType read the rows' own nItemType and nIdx fields.
 */
using UnityEngine;

public class ItemGameData
{
	/// <summary>
	/// GetItemIdxByType compares these values directly with each row's nItemType, so they must
	/// match the table's numbers.
	/// </summary>
	public enum Type
	{
		InstantShield = 13,
		LuckyCharm = 14,
		ExpansionTrainingSlot = 25,
		ContinueGame = 26,
		MonthlyPayment = 27,
		Package = 28,
		FirstOneTime = 29,
		StartPackage = 30,
		IdentifyScroll = 31,
		EnchantBonus_1_5 = 32,
		EnchantBonus_2 = 33,
		TrainingBonus_1_5 = 34,
		FavoriteBonus_1_5 = 35,
		ChangeNickname = 36,
		ArbeitTicket = 37,
		Unknown = 99999999,
	}
	
	// Define for Game Function 
	public const int Stamina = 0;
	public const int AddInventory = 1;
	public const int FriendSlot = 2;
	public const int Cash = 3;
	public const int Ghem = 4;
	public const int RaidTicket = 5;
	public const int ChallengeTicket = 6;
	public const int PremiumTicket = 17;
	public const int CardDeckSlot = 21;
	public const int IngameBomb = 22;
	public const int IngameAntiDamage = 24;
	public const int MonthlyPayment = 27;
	public const int PackageItem = 28;
	public const int FirstPayment = 29;
	public const int IngamePowerUp = 33;
	public const int IngameSubPowerUp = 34;
	public const int IngameReduceCooltime = 35;
	public const int GoldPiece = 39;
	
	// ItemInfoz's index
	public enum ID
	{
		InstantShield = 24,
		LuckyCharm = 25,
		SuperPowerUp = 26,
		SuperMagnet = 27,
		
		PowerUp = 33,
		SecondaryPowerUp = 34,
		ReduceCooltime = 35,		
	}
	
	private ItemInfoz infoz;
	
	// constuctor
	#region constuctor
	public ItemGameData(ItemInfoz infoz)
	{
		this.infoz = infoz;
	}
	#endregion
	
	// public
	#region public
	public bool IsValidIdx(int idx)
	{
		// Valid positions run from 0 to Length - 1; with 40 rows, 40 is rejected.
		if (idx < 0 || idx >= infoz.dataArray.Length)
		{
			return false;
		}
		return true;
	}
	
	public ItemInfozData GetItem(int idx)
	{
		if (!IsValidIdx(idx))
		{
			return null;
		}
		
		return infoz.dataArray[idx];
	}
	
	public int GetItemIdxByType(ItemGameData.Type type)
	{
		for (int i = 0; i < infoz.dataArray.Length; i++)
		{
			// Null rows are skipped; the first row whose nItemType equals the enum value gives its
			// nIdx, or -1 if none does.
			if(infoz.dataArray[i] != null && infoz.dataArray[i].nItemType == (int)type)
				return infoz.dataArray[i].nIdx;
		}
		
		return -1;
	}
	
	public int GetType(int idx)
	{
		if (!IsValidIdx(idx))
		{
			return -1;
		}
		return infoz.dataArray[idx].nItemType;	
	}
	
	public int GetIconType(int idx)
	{
		if (!IsValidIdx(idx))
		{
			return -1;
		}
		
		// After the position range check, idx is matched against each row's nIdx field, and the
		// first match's nIconType is returned, or -1 if there is none.
		for (int i = 0; i < infoz.dataArray.Length; i++)
		{
			if (infoz.dataArray[i].nIdx == idx)
			{
				return infoz.dataArray[i].nIconType;
			}
		}
		return -1;
	}	
	#endregion
}
