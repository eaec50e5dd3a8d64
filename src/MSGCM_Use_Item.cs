/// <summary>
/// Client request with header id 10400 giving an item index and an amount; ResponseProtocol pairs
/// it with MSGSM_Use_Item.
/// </summary>
public class MSGCM_Use_Item : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(10400);
    public _Data m_Data = new _Data();

    public override Protocol ResponseProtocol()
    {
        return new MSGSM_Use_Item();
    }

    public class _Data : Protocol
    {
        public int nItemIdx;
        public int nAmount;
    }
}
