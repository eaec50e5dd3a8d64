/// <summary>
/// Server reply with header id 14121, one above its request, and an empty body.
/// </summary>
public class MSGSM_Check_IAP : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(14121);
    public _Null m_Data = new _Null();
}
