using System.Collections.Generic;

public class _RaidRoomMgr : Protocol
{
	/// <summary>
	/// Running counter of room indexes; the room map is keyed by a string.
	/// </summary>
	public int nRoomMaxIdx = 0;	//	RaidRoom 최대 개수는 Int 최대값
	public Dictionary<string, _RaidRoom> m_RaidRoomz = new Dictionary<string, _RaidRoom>();
}
