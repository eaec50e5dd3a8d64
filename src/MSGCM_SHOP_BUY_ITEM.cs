/// <summary>
/// Client request with header id 11010 naming a shop entry by index plus a use-item flag; its reply
/// goes into MSGSM_SHOP_BUY_ITEM.
/// </summary>
public class MSGCM_SHOP_BUY_ITEM : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(11010);
    public _Data m_Data = new _Data();

    public override Protocol ResponseProtocol()
    {
        return new MSGSM_SHOP_BUY_ITEM();
    }

    public class _Data : Protocol
    {
        public int nShopInfoIdx;
        public bool bIsUseItem;
    }
}
