/*
 * Returns the PVP row at array position idx, or null when idx is out of range.
 */
using UnityEngine;

public class PVPGameData
{
	private PVPInfoz infoz;
	
	public PVPGameData(PVPInfoz infoz)
	{
		this.infoz = infoz;
	}

	public PVPInfozData GetPVPData(int idx)
	{
		if (idx < 0 || idx >= infoz.dataArray.Length)
		{
			return null;
		}

		return infoz.dataArray[idx];
	}
}
