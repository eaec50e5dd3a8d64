/// <summary>
/// Asks for one raid room's state by nRaidRoomIdx under the MSG.CM_Raid_REQ_Staus header; the
/// MSGSM_Raid_REQ_Status reply returns that room as a _RaidRoom.
/// </summary>
public class MSGCM_Raid_REQ_Status : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(MSG.CM_Raid_REQ_Staus);
    public _Data m_Data = new _Data();

    public override Protocol ResponseProtocol()
    {
        return new MSGSM_Raid_REQ_Status();
    }

    #region Protocol_Data
    public class _Data : Protocol
    {
        public int nRaidRoomIdx;
    }
    #endregion
}
