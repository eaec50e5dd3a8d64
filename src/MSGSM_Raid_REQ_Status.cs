/// <summary>
/// Reply to MSGCM_Raid_REQ_Status returning the requested room's state as a _RaidRoom, created
/// empty by default.
/// </summary>
public class MSGSM_Raid_REQ_Status : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(MSG.SM_Raid_REQ_Staus);
    public _Data m_Data = new _Data();

    #region Protocol_Data
    public class _Data : Protocol
    {
        public _RaidRoom RaidRoom = new _RaidRoom();
    }
    #endregion
}
