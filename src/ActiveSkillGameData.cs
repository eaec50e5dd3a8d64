/*
 * Wraps the active-skill table and returns rows by index, with null outside the range. It also
 * computes a skill's damage from its row's damage factor.
 */
using UnityEngine;

public class ActiveSkillGameData {
	ActiveSkillInfoz infoz;

	public ActiveSkillGameData(ActiveSkillInfoz infoz){
		this.infoz = infoz;
	}
	public int Size { get { return infoz.dataArray.Length; } }
	public ActiveSkillInfozData GetActiveSkill(int idx) {
		if (0 <= idx && idx < Size) return infoz.dataArray[idx];
		else return null;
	}

	public float GetDamage(int idx, int baseLevel, int level)
	{
		ActiveSkillInfozData info = GetActiveSkill(idx);
		if (info == null) return 0;
		
		// Level is divided by 4 before the call, so level 8 passes 2.0. An unknown skill index
		// gives 0 damage instead.
		return info.fDamageFactor * LAUtils.BaseDamageValue(baseLevel, level/4.0f);
	}
}
