using UnityEngine;

/// <summary>
/// 소녀 이벤트 장소 게임 데이터
/// </summary>
public class GirlEventLocationGameData {
	private FavGirlEventLocationInfoz infoz;

	/// <summary>
	/// 생성자
	/// </summary>
	/// <param name="infoz">소녀 이벤트 장소 정보</param>
	public GirlEventLocationGameData(FavGirlEventLocationInfoz infoz)
	{
		this.infoz = infoz;
	}
	
	/// <summary>
	/// 총 소녀 이벤트 장소 갯수를 구한다.
	/// </summary>
	public int Size { get { return infoz.dataArray.Length; } }
	
	/// <summary>
	/// 특정 소녀 이벤트 장소 정보를 가져온다.
	/// </summary>
	/// <param name="idx">Index</param>
	/// <returns>소녀 이벤트 장소 정보</returns>
	public FavGirlEventLocationInfozData GetEventLocationData(int idx)
	{
		// Out-of-range values are rejected, so only rows within the table are
		// returned from this method.
		if (idx < 0 || idx >= infoz.dataArray.Length)
			return null;
		
		return infoz.dataArray[idx];
	}
}
