using UnityEngine;

/// <summary>
/// 소녀 호감도 게임 데이터
/// </summary>
public class GirlFavorabilityGameData {
	private FavGirlFavorabilityInfoz infoz;
	
	/// <summary>
	/// 생성자
	/// </summary>
	/// <param name="infoz">소녀 호감도 정보</param>
	public GirlFavorabilityGameData(FavGirlFavorabilityInfoz infoz)
	{
		this.infoz = infoz;
	}

	/// <summary>
	/// 총 등급 반환
	/// </summary>
	public int Grademax { get { return infoz.dataArray[infoz.dataArray.Length - 1].nFavorGrade; } }

	/// <summary>
	/// 총 수치 반환
	/// </summary>
	public int FavorMax { get { return infoz.dataArray[infoz.dataArray.Length - 1].nMaxFavorability; } }

	/// <summary>
	/// 현재 축적 수치를 입력받아 등급을 반환
	/// </summary>
	/// <param name="favor">호감도 수치</param>
	/// <returns>호감도 등급</returns>
	public int GetGrade(int favor)
	{
		// A negative favor gives grade 0, whatever grade the first row holds.
		if (favor < 0)
			return 0;

		// Rows must be sorted by nMinFavorability. Each row covers values from its own minimum up
		// to, but not including, the next row's minimum. Example: minimums 0, 100 and 300 for
		// grades 1, 2 and 3 give favor 150 grade 2.
		for (int i = 0; i < infoz.dataArray.Length - 1; ++i) {
			FavGirlFavorabilityInfozData curData = infoz.dataArray[i];
			FavGirlFavorabilityInfozData nextData = infoz.dataArray [i + 1];
			if (curData.nMinFavorability <= favor && favor < nextData.nMinFavorability)
				return curData.nFavorGrade;
		}

		// A value at or above the last row's minimum, or below the first row's minimum, falls
		// through to the top grade.
		return Grademax;
	}

	/// <summary>
	/// 현재 축적 수치를 입력받아 경험치를 반환
	/// </summary>
	/// <param name="favor">호감도 수치</param>
	/// <returns>호감도 경험치</returns>
	public float GetGradeExp(int favor)
	{
		if (favor < 0)
			return 0f;

		for (int i = 0; i < infoz.dataArray.Length - 1; ++i) {
			FavGirlFavorabilityInfozData curData = infoz.dataArray[i];
			FavGirlFavorabilityInfozData nextData = infoz.dataArray [i + 1];
			if (curData.nMinFavorability <= favor && favor < nextData.nMinFavorability)
			{
				// The result is the grade plus the fraction of the way to the next row. With
				// minimums 100 and 300 at grade 2, favor 150 gives 2 + 50/200 = 2.25.
				float ret = curData.nFavorGrade + (float)(favor - curData.nMinFavorability) / (nextData.nMinFavorability - curData.nMinFavorability);
				return ret;
			}
		}

		// When no band matches, this returns Grademax, the last row's nFavorGrade, as a
		// grade value.
		return Grademax;
	}
}
