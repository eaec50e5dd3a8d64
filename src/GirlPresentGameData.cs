using UnityEngine;

/// <summary>
/// 소녀 선물 게임 데이터
/// </summary>
public class GirlPresentGameData {
	private FavGirlPresentInfoz infoz;
	
	/// <summary>
	/// 생성자
	/// </summary>
	/// <param name="infoz">소녀 선물 정보</param>
	public GirlPresentGameData(FavGirlPresentInfoz infoz)
	{
		this.infoz = infoz;
	}
	
	/// <summary>
	/// 총 갯수를 구한다.
	/// </summary>
	public int Size { get { return infoz.dataArray.Length; } }
	
	/// <summary>
	/// 특정 선물 정보를 가져온다.
	/// </summary>
	/// <param name="idx">Index</param>
	/// <returns>소녀 아이템 정보</returns>
	public FavGirlPresentInfozData GetPresent(int idx)
	{
		// An index outside 0..Size-1 returns null instead of throwing.
		if (idx < 0 || idx >= Size)
		{
			return null;
		}
		
		return infoz.dataArray[idx];
	}
}
