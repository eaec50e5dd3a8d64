/*
 * Finds an enemy row by exact name with a linear scan, returning the first match or null if none
 * matches.
 */
using UnityEngine;

public class EnemyGameData {

	EnemyInfoz infoz;

	public EnemyGameData(EnemyInfoz infoz){
		this.infoz = infoz;
	}
	public int Size { get { return infoz.dataArray.Length; } }
	
	public EnemyInfozData GetEnemy(string name) {
		for (int i = 0; i < infoz.dataArray.Length; i++) {
			if (infoz.dataArray[i].szName == name) {
				return infoz.dataArray[i];
			}
		}
		return null;
	}


}
