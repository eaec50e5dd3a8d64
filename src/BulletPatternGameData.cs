/*
 * Wraps the bullet-pattern table; GetBulletPattern returns the row at an index, or null outside
 * 0..Size-1.
 */
using UnityEngine;

public class BulletPatternGameData {
	BulletPatternInfoz infoz;

	public BulletPatternGameData(BulletPatternInfoz infoz){
		this.infoz = infoz;
	}
	public int Size { get { return infoz.dataArray.Length; } }
	public BulletPatternInfozData GetBulletPattern(int idx) {
		if (0 <= idx && idx < Size) return infoz.dataArray[idx];
		else return null;
	}
}
