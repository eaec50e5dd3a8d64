/*
 * Returns a passive-skill row by array position, with null for any idx below 0 or at least Size.
 */
using UnityEngine;

public class PassiveSkillGameData
{
	public int Size { get { return infoz.dataArray.Length; } }
	
	private PassiveSkillInfoz infoz;
	
	// constructor
	public PassiveSkillGameData(PassiveSkillInfoz infoz)	
	{
		this.infoz = infoz;
	}
	
	public PassiveSkillInfozData GetPassiveSkill(int idx)
    {
		if(idx < 0 || idx >= Size)
			return null;
			
		return infoz.dataArray[idx];
	}
}
