/// <summary>
/// Sends a best score for one nMissionType with an szKey, matching MSGCM_Rank's fields plus
/// nBestScore; the MSGSM_Update_Rank reply carries only a header.
/// </summary>
public class MSGCM_Update_Rank : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(MSG.CM_Update_Rank);
    public _Data m_Data = new _Data();

    public override Protocol ResponseProtocol()
    {
        return new MSGSM_Update_Rank();
    }

    #region Protocol_Data
    public class _Data : Protocol
    {
        public int nMissionType = 0;
        public int nBestScore = 0;
        public string szKey = "";
    }
    #endregion
}
