/// <summary>
/// Client request carrying one team number in _Data; ResponseProtocol pairs it with the
/// MSGSM_Change_TeamNum reply, whose payload is _Null.
/// </summary>
public class MSGCM_Change_TeamNum : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(MSG.CM_Change_TeamNum);
    public _Data m_Data = new _Data();

    public override Protocol ResponseProtocol()
    {
        return new MSGSM_Change_TeamNum();
    }

    #region Protocol_Data
    public class _Data : Protocol
    {
        public int nTeamNum;
    }
    #endregion
}
