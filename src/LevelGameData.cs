/*
 * Converts accumulated experience to a level, reading rows in order of rising nAccEXP with the top
 * level in the last row.
 */
using UnityEngine;

public class LevelGameData
{
	private LevelInfoz infoz;
	
	public int LevelMax { get { return infoz.dataArray[infoz.dataArray.Length-1].nLevel; } }
	
	// constructor
	#region constructor
	public LevelGameData(LevelInfoz infoz)
	{
		this.infoz = infoz;
	}
	#endregion
	
	// public
	#region public
	public int GetLevel(int exp)
	{
		for (int i = 0; i < infoz.dataArray.Length; i++)
		{
			// The result is the level of the row before the first one whose nAccEXP exceeds exp;
			// with thresholds 0, 100 and 250, exp 120 stops at 250 and gives the level of the 100
			// row.
			if(infoz.dataArray[i].nAccEXP > exp)
			{
				return infoz.dataArray[i - 1].nLevel;
			}
		}
		
		return LevelMax;
	}
	
	public int GetLevel(int exp, int maxLevel)
	{
		return Mathf.Min(GetLevel(exp), maxLevel);
	}
	
	public int GetExp(int level)
	{
		return infoz.dataArray[level].nAccEXP;
	}
	#endregion
}
