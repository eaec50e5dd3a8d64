/// <summary>
/// Request to start a raid for one nRaidInfoIdx, also sending an IP, port and nBroadcast value that
/// default to empty or 0; MSGSM_Raid_Start returns a _RaidRoom.
/// </summary>
public class MSGCM_Raid_Start : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(MSG.CM_Raid_Start);
    public _Data m_Data = new _Data();

    public override Protocol ResponseProtocol()
    {
        return new MSGSM_Raid_Start();
    }

    #region Protocol_Data
    public class _Data : Protocol
    {
        public int nRaidInfoIdx;
		public string szIP = string.Empty;
		public int nPort = 0;
		public int nBroadcast = 0;
    }
    #endregion
}
