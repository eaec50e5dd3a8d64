/*
 * Client request to enter a raid room, sending indexes, item indexes, a buddy payment type and an
 * address; the MSGSM_Raid_Enter reply returns a _RaidRoom.
 */
using System.Collections.Generic;

//  레이드룸 입장
public class MSGCM_Raid_Enter : Protocol
{
	public _MSGHeader MSGHeader = new _MSGHeader(MSG.CM_Raid_Enter);
	public _Data m_Data = new _Data();

	public override Protocol ResponseProtocol()
	{
		return new MSGSM_Raid_Enter();
	}

	#region Protocol_Data
	public class _Data : Protocol
	{
		public int nRaidInfoIdx;
		public int nRaidRoomIdx;

		public List<int> nItemIdxz = new List<int>();

		public int nBuddyPaymentType = 0;

		/// <summary>
		/// Empty string and port 0 until the caller fills them in.
		/// </summary>
		public string szIP = string.Empty;
		public int nPort = 0;
	}
	#endregion
}
