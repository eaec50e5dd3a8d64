/// <summary>
/// Reply to MSGCM_Raid_Start returning the started room as a _RaidRoom.
/// </summary>
public class MSGSM_Raid_Start : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(MSG.SM_Raid_Start);
    public _Data m_Data = new _Data();

    #region Protocol_Data
    public class _Data : Protocol
    {
        public _RaidRoom RaidRoom = new _RaidRoom();
    }
    #endregion
}
