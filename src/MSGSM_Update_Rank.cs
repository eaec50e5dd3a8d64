/// <summary>
/// Reply to MSGCM_Update_Rank with only a header; no m_Data field is declared.
/// </summary>
public class MSGSM_Update_Rank : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(MSG.SM_Update_Rank);

    #region Protocol_Data
    public class _Data : Protocol
    {
    }
    #endregion
}
