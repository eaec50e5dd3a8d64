using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// IAP 정보 게임 데이터
/// </summary>
public class IAPGameData
{
    private IAPInfoz infoz;

    /// <summary>
    /// 생성자
    /// </summary>
    /// <param name="infoz">IAP 정보</param>
    public IAPGameData(IAPInfoz infoz)
    {
        this.infoz = infoz;
    }

    /// <summary>
    /// 특정 IAP 정보를 가져온다.
    /// </summary>
    /// <param name="idx">Index</param>
    /// <returns>IAP 정보</returns>
    public IAPInfozData GetIAPInfozData(int idx)
    {
        // Searches by the nIdx field, not by array position. The first match wins and no match
        // gives null.
        for (int i = 0; i < infoz.dataArray.Length; i++)
        {
            if (infoz.dataArray[i].nIdx == idx)
            {
                return infoz.dataArray[i];
            }
        }

        return null;
    }

    /// <summary>
    /// idx값에 해당하는 보석 아이템 이름을 반환한다.
    /// </summary>
    public string GetItemName(int idx)
    {
        // An unknown nIdx gives an empty string.
        for (int i = 0; i < infoz.dataArray.Length; i++)
        {
            if (infoz.dataArray[i].nIdx == idx)
            {
                return infoz.dataArray[i].szItemName;
            }
        }

        return string.Empty;
    }

    /// <summary>
    /// idx 값에 해당하는 보석 아이템의 종류를 반환한다.
    /// </summary>
    public int GetItemType(int idx)
    {
        // -1 means no row has this nIdx. Callers should not treat it as an item type.
        for (int i = 0; i < infoz.dataArray.Length; i++)
        {
            if (infoz.dataArray[i].nIdx == idx)
            {
                return infoz.dataArray[i].nItemType;
            }
        }

        return -1;
    }

    /// <summary>
    /// idx 값에 해당하는 보석 지급량을 반환한다.
    /// </summary>
    public int GetValue(int idx)
    {
        // -1 means no row has this nIdx. A row whose amount is really -1 would look the same.
        for (int i = 0; i < infoz.dataArray.Length; i++)
        {
            if (infoz.dataArray[i].nIdx == idx)
            {
                return infoz.dataArray[i].nValue;
            }
        }

        return -1;
    }

    /// <summary>
    /// idx값에 해당하는 보석가격을 반환한다.
    /// </summary>
    public int GetPrice(int idx)
    {
        // Returns nNeedCash for the row, or -1 when no row has this nIdx.
        for (int i = 0; i < infoz.dataArray.Length; i++)
        {
            if (infoz.dataArray[i].nIdx == idx)
            {
                return infoz.dataArray[i].nNeedCash;
            }
        }

        return -1;
    }

    /// <summary>
    /// 사용 가능한 교역품 데이터를 반환한다.
    /// </summary>
    public List<IAPInfozData> GetFilteredList(int used)
    {
        // Keeps rows whose nUsed equals the argument exactly, in table order. An empty result is
        // an empty list, never null.
        List<IAPInfozData> render = new List<IAPInfozData>();

        for (int i = 0; i < infoz.dataArray.Length; ++i)
        {
            if (infoz.dataArray[i].nUsed == used)
            {
                render.Add(infoz.dataArray[i]);
            }
        }

        return render;
    }

    /// <summary>
    /// [중지] 보석아이템 리스트.	// 2014.04.15 타입 변경
    /// </summary>
    public List<IAPInfozData> CashInfoz()
    {
        List<IAPInfozData> ret = new List<IAPInfozData>();

        for (int i = 0; i < infoz.dataArray.Length; ++i)
        {
            // Only CASH items are kept, and only those whose nUsed is SHOP or ALL.
            if (infoz.dataArray[i].nItemType == (int)GamePurchase.ItemType.CASH)	//nItemType이 보석인 3
            {
                if (infoz.dataArray[i].nUsed == (int)GamePurchase.AvailableType.SHOP	||	//보여야하고
                    infoz.dataArray[i].nUsed == (int)GamePurchase.AvailableType.ALL)	//보여야하는데 가리고
                {
                    ret.Add(infoz.dataArray[i]);			//리턴
                }
            }
        }
        return ret;
    }

    /// <summary>
    /// [중지] 안드로이드 스토어의 돈으로 구매하는 목록을 돌려준다.
    /// 2014.04.15	//미사용
    /// </summary>
    public IAPInfozData GetIAPByAndroidKey(string androidKey)
    {
        // Exact string match on szAndroidKey. The first match wins and no match gives null.
        for (int i = 0; i < infoz.dataArray.Length; ++i)
        {
            if (infoz.dataArray[i].szAndroidKey == androidKey)
            {
                return infoz.dataArray[i];
            }
        }

        return null;
    }

    /// <summary>
    /// [중지] 월간정액권패키지
    /// </summary>
    public List<IAPInfozData> MonthlyFixedPackageInfoz()
    {
        List<IAPInfozData> ret = new List<IAPInfozData>();

        for (int i = 0; i < infoz.dataArray.Length; ++i)
        {
            // Filters on item type only. nUsed is not checked here.
            if (infoz.dataArray[i].nItemType == (int)GamePurchase.ItemType.MONTHLY_FIXED_PACKAGE)
            {
                ret.Add(infoz.dataArray[i]);
            }
        }

        return ret;
    }

    /// <summary>
    /// [중지] 월간정액권 - 보석 무제한
    /// 2014.04.15	
    /// </summary>
    public List<IAPInfozData> MonthPackageInfoz()
    {
        List<IAPInfozData> ret = new List<IAPInfozData>();

        for (int i = 0; i < infoz.dataArray.Length; ++i)
        {
            // Unlike the other package lists, this one also requires nUsed to equal 1.
            if (infoz.dataArray[i].nItemType == (int)GamePurchase.ItemType.MONTHLY_PACKAGE &&
                infoz.dataArray[i].nUsed == 1)
            {
                ret.Add(infoz.dataArray[i]);
            }
        }

        return ret;
    }

    /// <summary>
    /// [중지] 첫결제쿠폰
    /// 타입 = IAP_OBJECT_Cash_Theme3
    /// 2014.04.15 미사용
    /// </summary>
    public List<IAPInfozData> TheFirstTimePackageInfoz()
    {
        List<IAPInfozData> ret = new List<IAPInfozData>();

        for (int i = 0; i < infoz.dataArray.Length; ++i)
        {
            // Filters on item type only. nUsed is not checked here.
            if (infoz.dataArray[i].nItemType == (int)GamePurchase.ItemType.THE_FIRST_TIME_PACKAGE)
            {
                ret.Add(infoz.dataArray[i]);
            }
        }

        return ret;
    }

    /// <summary>
    /// [중지] 스타터팩
    /// 타입 = IAP_OBJECT_Cash_Theme4
    /// 2014.04.15 미사용
    /// </summary>
    public List<IAPInfozData> StartPackageInfoz()
    {
        List<IAPInfozData> ret = new List<IAPInfozData>();

        for (int i = 0; i < infoz.dataArray.Length; ++i)
        {
            // Filters on item type only. nUsed is not checked here.
            if (infoz.dataArray[i].nItemType == (int)GamePurchase.ItemType.START_PACKAGE)
            {
                ret.Add(infoz.dataArray[i]);
            }
        }

        return ret;
    }
}
