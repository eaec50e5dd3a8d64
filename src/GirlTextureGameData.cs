using UnityEngine;

/// <summary>
/// 소녀 게임 데이터
/// </summary>
public class GirlTextureGameData {
	private GirlTextureInfoz infoz;

	/// <summary>
	/// 생성자
	/// </summary>
	/// <param name="infoz">소녀 어둡, 밝은 버전 정보</param>
	public GirlTextureGameData(GirlTextureInfoz infoz)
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
	public GirlTextureInfozData GetGirlTexture(int idx)
	{
		// The index is an array position. Out of range gives null.
		if (idx < 0 || idx >= Size)
		{
			return null;
		}
		
		return infoz.dataArray[idx];
	}

	/// <summary>
	/// The name must match exactly, including case, since the plain string == is used. The first
	/// match wins and no match gives null.
	/// </summary>
	public GirlTextureInfozData GetGirlTexture(string name)
	{
		for (int i = 0; i < infoz.dataArray.Length; ++i)
		{
			if (infoz.dataArray[i].szName == name)
			{
				return infoz.dataArray[i];
			}			
		}
		
		return null;
	}
}
