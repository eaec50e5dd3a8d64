/// <summary>
/// Server reply with header id 11001, answering MSGCM_IAP with one coupon string.
/// </summary>
public class MSGSM_IAP : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(11001);
    public _Data m_Data = new _Data();

    public class _Data : Protocol
    {
        public string szCouponNum = string.Empty;
    }
}
