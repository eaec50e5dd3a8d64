/// <summary>
/// Reply to MSGCM_Raid_Attack returning the whole _RaidRoom, including its PCInfoz dictionary.
/// </summary>
public class MSGSM_Raid_Attack : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(MSG.SM_Raid_Attack);
    public _Data m_Data = new _Data();

    #region Protocol_Data
    public class _Data : Protocol
    {
        public _RaidRoom RaidRoom = new _RaidRoom();
    }
    #endregion
}
