/*
 * Holds a currency choice and returns price strings from the matching regional price columns.
 * Initialize must run first; until then every price getter and GetCurrencyCode returns "NI". The
 * index overloads read dataArray by position. The product-code overloads scan rows for the first
 * matching szIAPCode.
 */
using UnityEngine;

/// <summary>
/// IAP 화폐 게임 데이터
/// </summary>
public class IAPCurrency2GameData
{
    private IAPCurrency2Infoz infoz;
    /// <summary>
    /// This starts false and becomes true only through Initialize; nothing here sets it back.
    /// </summary>
    private bool bInit;
    private CurrencyCode eCode;

    /// <summary>
    /// 생성자
    /// </summary>
    /// <param name="infoz">지역별 IAP 화폐 정보</param>
    public IAPCurrency2GameData(IAPCurrency2Infoz infoz)
    {
        this.infoz = infoz;
        bInit = false;
    }

    /// <summary>
    /// 초기화 완료 확인
    /// </summary>
    public bool isInit
    {
        get
        {
            return bInit;
        }
    }

    /// <summary>
    /// 화폐 초기화
    /// </summary>
    /// <param name="code">화폐 코드</param>
    public void Initialize(string code)
    {
        // The flag is set before the switch, so any code string, even an unknown one, counts as
        // initialized.
        bInit = true;
        switch(code)
        {
            case "KRW": 
                eCode = CurrencyCode.KRW; 
                break;
            case "JPY": 
                eCode = CurrencyCode.JPY; 
                break;
            case "USD": 
                eCode = CurrencyCode.USD; 
                break;
            case "EUR": 
                eCode = CurrencyCode.EUR;
                break;
            case "GBP": 
                eCode = CurrencyCode.GBP; 
                break;
            // Unrecognized codes, including null, fall back to USD; for example, Initialize("CAD")
            // makes GetCurrencyCode return "USD".
            default:
                eCode = CurrencyCode.USD;
                break;
        }
        
        DebugEx.LogF("IAPCurrency2 Init [{0}]", eCode);
    }
    
    /// <summary>
    /// 가격 반환
    /// </summary>
    public string GetPriceValue(int idx)
    {
        // "NI" is returned unchanged when Initialize has not been called.
        string render = "NI";
        
        if (bInit)
        {
            switch(eCode)
            {
                case CurrencyCode.KRW: 
                    // idx is used directly as an array position, so a value outside 0..Length-1
                    // throws IndexOutOfRangeException.
                    render = infoz.dataArray[idx].szPrice_kr;
                    break; 
                case CurrencyCode.JPY: 
                    render = infoz.dataArray[idx].szPrice_jp; 
                    break; 
                case CurrencyCode.USD: 
                    render = infoz.dataArray[idx].szPrice_USD; 
                    break; 
                case CurrencyCode.EUR: 
                    render = infoz.dataArray[idx].szPrice_EUR; 
                    break; 
                case CurrencyCode.GBP: 
                    render = infoz.dataArray[idx].szPrice_GBP;
                    break;
            }
        }
            
        return render;
    }

    /// <summary>
    /// 가격 반환
    /// </summary>
    public string GetPriceValue(string productCode)
    {
        string render = "NI";

        if (bInit)
        {
            // When no row's code matches, render keeps "NI" even after initialization.
            foreach(IAPCurrency2InfozData data in infoz.dataArray)
            {
                if(data.szIAPCode == productCode)
                {
                    switch(eCode)
                    {
                        case CurrencyCode.KRW: 
                            render = data.szPrice_kr;
                            break; 
                        case CurrencyCode.JPY: 
                            render = data.szPrice_jp; 
                            break; 
                        case CurrencyCode.USD: 
                            render = data.szPrice_USD; 
                            break; 
                        case CurrencyCode.EUR: 
                            render = data.szPrice_EUR; 
                            break; 
                        case CurrencyCode.GBP: 
                            render = data.szPrice_GBP;
                            break;
                    }
                    // Leaving the loop here makes the first matching row win; without it a later
                    // row with the same code would overwrite render.
                    break;
                }
            }
        }
            
        return render;
    }
    
    /// <summary>
    /// This follows the same pattern as GetPriceValue(int) but reads the szPrePrice_* columns, with
    /// the same "NI" result before Initialize.
    /// </summary>
    public string GetPrePriceValue(int idx)
    {
        string render = "NI";
        
        if (bInit)
        {
            switch(eCode)
            {
                case CurrencyCode.KRW: 
                    render = infoz.dataArray[idx].szPrePrice_kr;
                    break; 
                case CurrencyCode.JPY: 
                    render = infoz.dataArray[idx].szPrePrice_jp; 
                    break; 
                case CurrencyCode.USD: 
                    render = infoz.dataArray[idx].szPrePrice_USD; 
                    break; 
                case CurrencyCode.EUR: 
                    render = infoz.dataArray[idx].szPrePrice_EUR; 
                    break; 
                case CurrencyCode.GBP: 
                    render = infoz.dataArray[idx].szPrePrice_GBP;
                    break;
            }
        }
            
        return render;
    }

    /// <summary>
    /// 가격 반환
    /// </summary>
    public string GetPrePriceValue(string productCode)
    {
        string render = "NI";

        if (bInit)
        {
            // This is a product-code lookup over the szPrePrice_* columns; all five currencies are
            // handled, and the first match wins.
            foreach (IAPCurrency2InfozData data in infoz.dataArray)
            {
                if (data.szIAPCode == productCode)
                {
                    switch (eCode)
                    {
                        case CurrencyCode.KRW:
                            render = data.szPrePrice_kr;
                            break;
                        case CurrencyCode.JPY:
                            render = data.szPrePrice_jp;
                            break;
                        case CurrencyCode.USD:
                            render = data.szPrePrice_USD;
                            break;
                        case CurrencyCode.EUR:
                            render = data.szPrePrice_EUR;
                            break;
                        case CurrencyCode.GBP:
                            render = data.szPrePrice_GBP;
                            break;
                    }
                    break;
                }
            }
        }

        return render;
    }

    public string GetCurrencyCode
    {
        get
        {
            string code = "NI";
            
            if (bInit)
            {
                // ToString gives the enum member name, such as "KRW" or "GBP".
                code = eCode.ToString();
            }
            
            return code;
        }
    }
}
