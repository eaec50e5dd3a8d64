/*
 * Reads the plane and girl texture indices of a boss cut scene by row. A row outside the table
 * gives texture index 0 instead of failing.
 */
using UnityEngine;

public class BossCutSceneGameData {
	BossCutSceneInfoz infoz;
	
	public BossCutSceneGameData(BossCutSceneInfoz aInfoz)
	{
		infoz = aInfoz; 
	}

	public int GetPlaneTextureIdx (int idx){
		if (idx<0 || idx >= infoz.dataArray.Length)
			return 0;

		return infoz.dataArray[idx].nPlaneTextureIdx;
	}
	
	public int GetGirlTextureIdx (int idx){
		if (idx<0 || idx >= infoz.dataArray.Length)
			return 0;

		return infoz.dataArray[idx].nGirlTextureIdx;
	}
}
