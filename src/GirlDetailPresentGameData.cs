/*
 * Wraps the per-girl present table and answers which of its rows belong to a given girl index.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 소녀 상세 선물 게임 데이터
/// </summary>
public class GirlDetailPresentGameData {
	private FavGirlDetailPresentInfoz infoz;

	/// <summary>
	/// 생성자
	/// </summary>
	/// <param name="infoz">소녀 정보</param>
	public GirlDetailPresentGameData(FavGirlDetailPresentInfoz infoz)
	{
		this.infoz = infoz;
	}

	public List<FavGirlDetailPresentInfozData> GetPresents(int girlIdx)
	{
		List<FavGirlDetailPresentInfozData> ret = new List<FavGirlDetailPresentInfozData>();
		// Scans the whole table on each call and keeps every row whose nGirlIdx matches, in table
		// order; no match yields an empty list, never null.
		for (int i = 0; i < infoz.dataArray.Length; ++i) {
			FavGirlDetailPresentInfozData presentInfoz = infoz.dataArray[i];
			if (presentInfoz.nGirlIdx == girlIdx)
				ret.Add(presentInfoz);
		}

		return ret;
	}
}
