using UnityEngine;

/// <summary>
/// IAP 정보 게임 데이터
/// </summary>
public class IAPCulturelandGameData
{
    private IAPCulturelandInfoz infoz;

    /// <summary>
    /// 생성자
    /// </summary>
    /// <param name="infoz">IAP 정보</param>
    public IAPCulturelandGameData(IAPCulturelandInfoz infoz)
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
        for (int i = 0; i < infoz.dataArray.Length; i++)
        {
            // Searches by the nIdx field. The first match wins and no match gives an empty string.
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
        // Matches product codes exactly. An unknown code gives -1.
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
    /// productCode를 통해서 지급량을 반환
    /// </summary>
    public int GetValueFromProductCode(string productCode)
    {
        // Translates the code to nIdx here and then reads the amount from GameData.iaps. An
        // unknown code gives -1 here. A known code whose nIdx is missing from iaps also gives -1,
        // from IAPGameData.GetValue.
        for (int i = 0; i < infoz.dataArray.Length; i++)
        {
            if (infoz.dataArray[i].szIAPCode == productCode)
            {
                return GameData.iaps.GetValue(infoz.dataArray[i].nIdx);
            }
        }

        return -1;
    }

    /// <summary>
    /// productCode를 통해서 아이템종류를 반환
    /// </summary>
    public int GetItemTypeFromProductCode(string productCode)
    {
        // An unknown code gives -1. A known code whose nIdx is missing from GameData.iaps also
        // gives -1, so the two cases look the same.
        for (int i = 0; i < infoz.dataArray.Length; i++)
        {
            if (infoz.dataArray[i].szIAPCode == productCode)
            {
                return GameData.iaps.GetItemType(infoz.dataArray[i].nIdx);
            }
        }

        return -1;
    }

    /// <summary>
    /// pructCode를 통해서 아이템 이름을 반환
    /// </summary>
    public string GetItemNameFromProductCode(string productCode)
    {
        // An unknown code, or an nIdx that is missing from GameData.iaps, gives an empty string.
        for (int i = 0; i < infoz.dataArray.Length; i++)
        {
            if (infoz.dataArray[i].szIAPCode == productCode)
            {
                return GameData.iaps.GetItemName(infoz.dataArray[i].nIdx);
            }
        }

        return string.Empty;
    }

    /// <summary>
    /// productCode를 통해서 IAPGameData를 돌려준다.
    /// </summary>
    public IAPInfozData GetIAPInfozDataFromProductCode(string productCode)
    {
        // Returns the shared IAP row with the same nIdx. An unknown code, or an nIdx missing from
        // GameData.iaps, gives null.
        for (int i = 0; i < infoz.dataArray.Length; i++)
        {
            if (infoz.dataArray[i].szIAPCode == productCode)
            {
                return GameData.iaps.GetIAPInfozData(infoz.dataArray[i].nIdx);
            }
        }
        return null;
    }
}
