/*
 * Returns a moving-pattern row by array position, or null when idx falls outside 0 to Size - 1.
 */
using UnityEngine;

public class MovingPatternGameData
{
	public int Size { get { return infoz.dataArray.Length; } }
	
	private MovingPatternInfoz infoz;
	
	// constructor
	public MovingPatternGameData(MovingPatternInfoz infoz)	
	{
		this.infoz = infoz;
	}
	
	public MovingPatternInfozData GetMovingPattern(int idx)
    {
		if(idx < 0 || idx >= Size)
			return null;
			
		return infoz.dataArray[idx];
	}
}
