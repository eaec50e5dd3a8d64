/// <summary>
/// Request with a _Null payload; the MSGSM_Raid_Info_List reply returns _RaidInfo entries.
/// </summary>
public class MSGCM_Raid_Info_List : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(MSG.CM_Raid_Info_List);
    public _Null m_Data = new _Null();

    public override Protocol ResponseProtocol()
    {
        return new MSGSM_Raid_Info_List();
    }
}
