//  유저 공격
public class MSGCM_Raid_Attack : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(MSG.CM_Raid_Attack);
    public _Data m_Data = new _Data();

    public override Protocol ResponseProtocol()
    {
        // The paired MSGSM_Raid_Attack reply carries a whole _RaidRoom.
        return new MSGSM_Raid_Attack();
    }

    #region Protocol_Data
    public class _Data : Protocol
    {
        public int nRaidRoomIdx;
		/// <summary>
		/// Defaults to 0, so an attack sent without setting it reports no damage; nRaidRoomIdx is
		/// also 0 unless set.
		/// </summary>
		public int nDamage = 0;
    }
    #endregion
}
