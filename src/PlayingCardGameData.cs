/*
 * Answers card queries on the PlayingCardInfoz rows and works out a card's raid damage and its
 * upgrade and evolution costs. Most methods go through GetPlayingCard, which treats idx as an
 * array position and returns null when it is out of range, so those methods fall back to -1 or 0.
 * The star and type searches scan every row instead. GetDamage starts from a base value from
 * LAUtils, and two bitmasks in GlobalVariables decide whether it stays or drops to 1.
 */
using UnityEngine;
using System.Collections.Generic;


public class PlayingCardGameData
{
	private PlayingCardInfoz infoz;
	
	// constructor
	#region constructor
	public PlayingCardGameData(PlayingCardInfoz infoz)
	{
		this.infoz = infoz;
	}
	#endregion	
	
	// public
	#region public
	public int Size { get { return infoz.dataArray.Length; } }

	
	/// <summary>
	/// Returns the card's nGirlIdx, or -1 when idx is not a valid position.
	/// </summary>
	public int GetGirlIdx(int idx)
	{
		PlayingCardInfozData playingCardInfozData = GetPlayingCard(idx);

		if (playingCardInfozData == null)
		{
			return -1;
		}
		
		return playingCardInfozData.nGirlIdx;
	}
	
	public List<int> GetCardIdxzFromStar(int star)
    {
		List<int> list = new List<int>();
		// Collects each matching card's nIdx, not its array position; a star with no cards gives
		// an empty list.
		for (int i = 0; i < Size; i++)
		{
            if (infoz.dataArray[i].nStar == star)
            {
                list.Add(infoz.dataArray[i].nIdx);
            }
		}
        return list;
	}
    public List<int> GetCardIdxzFromStarNormalCard(int star)
    {
        List<int> list = new List<int>();
        for (int i = 0; i < Size; i++)
        {
            // Same as above, but only rows whose nTag is 0 are kept.
            if (infoz.dataArray[i].nStar == star && infoz.dataArray[i].nTag == 0)
            {
                list.Add(infoz.dataArray[i].nIdx);
            }
        }
        return list;
    }

	public PlayingCardInfozData GetPlayingCard(int idx)
	{
		if (idx < 0 || idx >= Size)
		{
			return null;
		}
		return infoz.dataArray[idx];
	}
	
	public PlayingCardInfozData GetPlaingCardFromTypeNStar(int type, int star)
	{
		for (int i = 0; i < Size; i++)
		{
			// Returns the first row in table order that matches both card type and star, or null.
			if (infoz.dataArray[i].nType == type && infoz.dataArray[i].nStar == star)
			{
				return infoz.dataArray[i];
			}
		}

		return null;
	}
    public int GetDamage(int idx, int level)
    {
        PlayingCardInfozData playingCardInfozData = GetPlayingCard(idx);
        if (playingCardInfozData == null)
        {
            return 0;
        }
        uint nDataArrayType = 0;

        // Base damage comes from the card's nBaseLevel and the requested level; the two mask
        // checks below may replace it with 1.
        int dmg = (int)LAUtils.BaseDamageValue(playingCardInfozData.nBaseLevel, level);

        // Elements outside the five listed map to bit 0, which no mask contains, so such cards
        // always end up at 1.
        switch ((ElementalType)playingCardInfozData.nElementalType)
        {
            case ElementalType.Aqua:
                {
                    nDataArrayType = 1u;
                }
                break;
            case ElementalType.Flame:
                {
                    nDataArrayType = 2u;
                }
                break;
            case ElementalType.Aero:
                {
                    nDataArrayType = 4u;
                }
                break;
            case ElementalType.Earth:
                {
                    nDataArrayType = 8u;
                }
                break;
            case ElementalType.Light:
                {
                    nDataArrayType = 16u;
                }
                break;
            default:
                {
                    nDataArrayType = 0u;
                }
                break;
        }
        // Full damage needs the element's bit in RaidType0; with RaidType0 of 5, only Aqua and
        // Aero pass, so a Flame card gives 5 & 2 = 0 and damage 1.
        if ((GlobalVariables.Instance.RaidType0 & nDataArrayType) == 0)
        {
            dmg = 1;
        }
        // The same variable is reused for the card-type bit, which is checked against RaidType1;
        // both checks must pass, and failing either one yields 1.
        switch (playingCardInfozData.nType)
        {
            case (int)CardType.Attack:
                {
                    nDataArrayType = 1u;
                }
                break;
            case (int)CardType.Barrier:
                {
                    nDataArrayType = 2u;
                }
                break;
            case (int)CardType.Support:
                {
                    nDataArrayType = 4u;
                }
                break;
            case (int)CardType.Item:
                {
                    nDataArrayType = 8u;
                }
                break;
            default:
                {
                    nDataArrayType = 0u;
                }
                break;
        }

        if ((GlobalVariables.Instance.RaidType1 & nDataArrayType) == 0)
        {
            dmg = 1;
        }

        return dmg;
    }
    public float GetIgnoreDefense(int idx)
    {
        PlayingCardInfozData playingCardInfozData = GetPlayingCard(idx);
        if (playingCardInfozData == null)
        {
            return 0f;
        }

        return playingCardInfozData.fIgnoreDefense;
    }
    public int GetInitLucky(int idx)
    {
        PlayingCardInfozData playingCardInfozData = GetPlayingCard(idx);
        if (playingCardInfozData == null)
        {
            return 0;
        }
        return playingCardInfozData.nInitLuck;
    }

    public int GetExpIncrease(int baseIdx, int materialIdx, int materialExp)
    {
        // The gain is the material card's nExp, or 0 when materialIdx is out of range.
        PlayingCardInfozData playingCardInfozData = GetPlayingCard(materialIdx);
        if (playingCardInfozData == null)
        {
            return 0;
        }
        return playingCardInfozData.nExp;
    }
	
	public int GetUpgradeNeedMoney(int level)
    {
		// The cost grows linearly with level: level 5 costs 500 and level 0 costs 0.
		return level * 100;
	}
	
	public int GetEvolveNeedMoney(int baseIdx)
    {
		PlayingCardInfozData playingCardInfozData = GetPlayingCard(baseIdx);
		if (playingCardInfozData == null)
		{
			return 0;
		}
		
		return playingCardInfozData.nEvolutionCost;
	}
	#endregion

	/// <summary>
	/// Maps each plane type to a one-letter code, with an empty string for any other value.
	/// </summary>
	public static string TypeChar(PlaneType type)
	{
		switch(type)
		{
		case PlaneType.SF:
			return "S";			
		case PlaneType.NF:
			return "F";			
		case PlaneType.PF:
			return "P";			
		case PlaneType.AC:
			return "A";			
		case PlaneType.SC:
			return "C";			
		case PlaneType.MB:
			return "M";			
		case PlaneType.DB:
			return "D";			
		default:
			return string.Empty;			
		}
	}
}
