/// <summary>
/// Reply to MSGCM_Raid_End; its _Data declares no fields, so it returns no results.
/// </summary>
public class MSGSM_Raid_End : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(MSG.SM_Raid_End);
    public _Data m_Data = new _Data();

    #region Protocol_Data
    public class _Data : Protocol
    {

    }
    #endregion
}
