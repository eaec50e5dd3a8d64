/// <summary>
/// Requests ranking for one nMissionType with szKey defaulting to empty; the MSGSM_Rank reply
/// returns string-keyed _Rank entries plus the caller's score and rank.
/// </summary>
public class MSGCM_Rank : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(MSG.CM_Rank);
    public _Data m_Data = new _Data();

    public override Protocol ResponseProtocol()
    {
        return new MSGSM_Rank();
    }

    #region Protocol_Data
    public class _Data : Protocol
    {
        public int nMissionType = 0;
        public string szKey = "";
    }
    #endregion
}
