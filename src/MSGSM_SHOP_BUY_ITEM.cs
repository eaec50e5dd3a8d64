/// <summary>
/// Server reply with header id 11011, one above its request, and an empty body.
/// </summary>
public class MSGSM_SHOP_BUY_ITEM : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(11011);
    public _Null m_Data = new _Null();
}
