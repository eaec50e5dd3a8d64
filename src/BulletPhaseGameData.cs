/*
 * Wraps the bullet-phase table, returning the row at a valid index and null for any other index.
 */
using UnityEngine;

public class BulletPhaseGameData {
	BulletPhaseInfoz infoz;

	public BulletPhaseGameData(BulletPhaseInfoz infoz){
		this.infoz = infoz;
	}
	public int Size { get { return infoz.dataArray.Length; } }
	public BulletPhaseInfozData GetBulletPhase(int idx) {
		if (0 <= idx && idx < Size) return infoz.dataArray[idx];
		else return null;
	}
}
