/// <summary>
/// Reports a finished raid in one payload: raid and room indexes, success, ghem gained with float
/// bonuses, buddy use, death and enemy planes killed. Defaults describe a success with no buddy
/// (index -1) and zero gains; the MSGSM_Raid_End reply's _Data declares no fields.
/// </summary>
public class MSGCM_Raid_End : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(MSG.CM_Raid_End);
    public _Data m_Data = new _Data();

    public override Protocol ResponseProtocol()
    {
        return new MSGSM_Raid_End();
    }

    #region Protocol_Data
    public class _Data : Protocol
    {
        public int nRaidInfoIdx;
        public int nRaidRoomIdx;
        public bool bSuccess = true;
        public int nGainGhem = 0;
        public float fBonusGhem = 0;
        public float fBonusExp = 0;
        public bool bIsBuddy = false;
        public int nBuddyIdx = -1;
        public bool bIsDead = false;
        public int nKillEnemyPlaneCnt = 0;
    }
    #endregion
}
