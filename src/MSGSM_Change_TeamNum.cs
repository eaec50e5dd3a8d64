/// <summary>
/// Acknowledgement for a team number change: a header and a _Null payload.
/// </summary>
public class MSGSM_Change_TeamNum : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(MSG.SM_Change_TeamNum);
    public _Null m_Data = new _Null();
}
