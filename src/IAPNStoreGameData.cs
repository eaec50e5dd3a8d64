using UnityEngine;

/// <summary>
/// IAP 정보 게임 데이터
/// </summary>
public class IAPNStoreGameData 
{
	private IAPNStoreInfoz infoz;
	
	/// <summary>
	/// 생성자
	/// </summary>
	/// <param name="infoz">IAP 정보</param>
	public IAPNStoreGameData(IAPNStoreInfoz infoz)
	{
		this.infoz = infoz;
	}
	
	/// <summary>
	/// IAPCode를 구한다
	/// </summary>
	/// <param name="idx">Index</param>
	/// <returns>iap코드 정보</returns>
	public string GetProductCode(int idx)
	{
		for(int i = 0; i < infoz.dataArray.Length; i++)
		{
			// Searches by the nIdx field. The first match wins and no match gives an empty string.
			if(infoz.dataArray[i].nIdx == idx)
			{
				return infoz.dataArray[i].szIAPCode;
			}
		}
		
		return string.Empty;
	}
	
	/// <summary>
	/// iap만 있는 상품코드의 인덱스값을 돌려준다.
	/// </summary>
	public int GetIndexFromProductCode(string productCode)
	{
		for(int i = 0; i < infoz.dataArray.Length; i++)
		{
			// Matches product codes exactly. An unknown code gives -1.
			if(infoz.dataArray[i].szIAPCode == productCode)
			{
				return infoz.dataArray[i].nIdx;
			}
		}
		
		return -1;
	} 
}
