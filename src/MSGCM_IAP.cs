/// <summary>
/// Client request with header id 11000 that carries a purchase receipt with its type, transaction
/// id, signature string, cash amount and IAP info index; ResponseProtocol supplies an MSGSM_IAP to
/// hold the reply.
/// </summary>
public class MSGCM_IAP : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(11000);
    public _Data m_Data = new _Data();

    public override Protocol ResponseProtocol()
    {
        return new MSGSM_IAP();
    }

    public class _Data : Protocol
    {
        public int nReciptType;
        public int nIAPInfoIdx;
        public int nCash;
        public string szSignature4GoogleString = string.Empty;
        public string szRecipt = string.Empty;
        public string szTXID = string.Empty;
    }
}
