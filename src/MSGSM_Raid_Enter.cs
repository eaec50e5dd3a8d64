/// <summary>
/// Reply to MSGCM_Raid_Enter returning the entered room as a _RaidRoom.
/// </summary>
public class MSGSM_Raid_Enter : Protocol
{
	public _MSGHeader MSGHeader = new _MSGHeader(MSG.SM_Raid_Enter);
	public _Data m_Data = new _Data();

	#region Protocol_Data
	public class _Data : Protocol
	{
		public _RaidRoom RaidRoom = new _RaidRoom();
	}
	#endregion
}
