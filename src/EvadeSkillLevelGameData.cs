/*
 * Looks up evade-skill rows by level. Negative levels give null, and levels past the end of the
 * table clamp to the last row.
 */
using UnityEngine;

public class EvadeSkillLevelGameData {
	EvadeSkillLevelInfoz infoz;

	public EvadeSkillLevelGameData(EvadeSkillLevelInfoz infoz){
		this.infoz = infoz;
	}

	public EvadeSkillLevelInfozData GetEvadeSkillLevel(int level) {
		if (level < 0) return null;
		// With 5 rows, level 9 reads row 4.
		if (level >= infoz.dataArray.Length) level = infoz.dataArray.Length -1;
		return infoz.dataArray[level];
	}
}
