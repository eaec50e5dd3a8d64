/*
 * Wraps the enemy-phase table; rows are fetched by index, with null for any invalid index.
 */
using UnityEngine;

public class EnemyPhaseGameData {
	EnemyPhaseInfoz infoz;

	public EnemyPhaseGameData(EnemyPhaseInfoz infoz){
		this.infoz = infoz;
	}
	public int Size { get { return infoz.dataArray.Length; } }
	public EnemyPhaseInfozData GetEnemyPhase(int idx) {
		if (0 <= idx && idx < Size) return infoz.dataArray[idx];
		else return null;
	}
}
