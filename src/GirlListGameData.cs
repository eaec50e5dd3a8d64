using UnityEngine;

/// <summary>
/// 소녀 게임 데이터
/// </summary>
public class GirlListGameData {
	private FavGirlListInfoz infoz;

	/// <summary>
	/// 생성자
	/// </summary>
	/// <param name="infoz">소녀 관계 정보</param>
	public GirlListGameData(FavGirlListInfoz infoz)
	{
		this.infoz = infoz;
	}
	
	/// <summary>
	/// 총 소녀 갯수를 구한다.
	/// </summary>
	public int Size { get { return infoz.dataArray.Length; } }
	
	/// <summary>
	/// 특정 소녀 정보를 가져온다.
	/// </summary>
	/// <param name="idx">Index</param>
	/// <returns>소녀 아이템 정보</returns>
	public FavGirlListInfozData GetFavGirlData(int idx)
	{
		// Out-of-range values are rejected and give null.
		if (idx < 0 || idx >= infoz.dataArray.Length)
			return null;
		
		return infoz.dataArray[idx];
	}

	/// <summary>
	/// Searches by the nGirlIdx field, not by array position. The first match wins and no match
	/// gives null.
	/// </summary>
	public FavGirlListInfozData FindFavGirlFromGirlIdx(int girlIdx)
	{
		for (int i = 0; i < infoz.dataArray.Length; ++i)
		{
			if (infoz.dataArray[i].nGirlIdx == girlIdx) 
				return infoz.dataArray[i];
		}

		return null;
	}

	/// <summary>
	/// This uses the same test as FindFavGirlFromGirlIdx and returns true exactly when that method
	/// would return a row.
	/// </summary>
	public bool IsFavGirl(int girlIdx)
	{
		for (int i = 0; i < infoz.dataArray.Length; ++i)
		{
			if (infoz.dataArray[i].nGirlIdx == girlIdx) 
				return true;
		}
		
		return false;
	}
}
