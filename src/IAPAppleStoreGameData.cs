/*
 * Maps between numeric product indices and store product codes for one IAP table. It also builds
 * the list of codes that can be requested from the store. Lookups scan rows linearly, and the
 * first match wins.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// IAP 정보 게임 데이터
/// </summary>
public class IAPAppleStoreGameData
{
    private IAPAppleStoreInfoz infoz;

    /// <summary>
    /// 생성자
    /// </summary>
    /// <param name="infoz">IAP 정보</param>
    public IAPAppleStoreGameData(IAPAppleStoreInfoz infoz)
    {
        this.infoz = infoz;
        // The constructor logs each non-null row's code once, at creation.
        for (int i = 0; i < this.infoz.dataArray.Length; ++i)
        {
            if (this.infoz.dataArray[i] != null)
            {
                DebugEx.Log("IAP Code : " + this.infoz.dataArray[i].szIAPCode);
            }
        }

    }

    /// <summary>
    /// IAPCode를 구한다
    /// </summary>
    /// <param name="idx">Index</param>
    /// <returns>iap코드 정보</returns>
    public string GetProductCode(int idx)
    {
        // This matches on the row's nIdx field rather than the array position, and gives an empty
        // string when nothing matches.
        for (int i = 0; i < infoz.dataArray.Length; i++)
        {
            if (infoz.dataArray[i].nIdx == idx)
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
        // Equality is ordinal string comparison, and -1 means no row carries this code.
        for (int i = 0; i < infoz.dataArray.Length; i++)
        {
            if (infoz.dataArray[i].szIAPCode == productCode)
            {
                return infoz.dataArray[i].nIdx;
            }
        }

        return -1;
    }

    /// <summary>
    ///IAPCode List 구성
    /// </summary>
    /// <returns>iap코드 정보 리스트</returns>
    public List<string> GetProductList()
    {
        List<string> ret = new List<string>();

        for (int i = 0; i < infoz.dataArray.Length; i++)
        {
            // Rows whose code is null, empty, "-" or "N/A" are left out; duplicate codes would
            // each be added.
            if (!string.IsNullOrEmpty(infoz.dataArray[i].szIAPCode)
            	&& infoz.dataArray[i].szIAPCode != "-" 
            	&& infoz.dataArray[i].szIAPCode != "N/A")
            {
                ret.Add(infoz.dataArray[i].szIAPCode);
            }
        }

        return ret;
    }
}
