/// <summary>
/// Client request with header id 14120 that names one IAP entry by index; its reply is read into
/// MSGSM_Check_IAP.
/// </summary>
public class MSGCM_Check_IAP : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(14120);
    public _Data m_Data = new _Data();

    public override Protocol ResponseProtocol()
    {
        return new MSGSM_Check_IAP();
    }

    public class _Data : Protocol
    {
        public int nIAPInfoIdx;
    }
}
