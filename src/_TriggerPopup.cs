/// <summary>
/// Data record for one trigger popup entry: a key, type, probability, daily show and purchase
/// limits, a total purchase limit, linked shop, gacha and item indices, and texture and string
/// keys.
/// </summary>
public class _TriggerPopup : Protocol
{
    //TriggerPopupInfo
    public int nIdx;
    public string szKey;
    public int nApply;
    public int nType;
    public int nProbability;
    public int nMaxShowPerDay;
    public int nMaxBuyPerDay;
    public int nMaxBuy;
    public int nShopInfoIdx;
    public int nGachaInfoIdx;
    public int nUseItemIdx;
    public string szGirlTexture;
    public string szPopupTitleStringKey;
    public string szPopupDescStringKey;
}
