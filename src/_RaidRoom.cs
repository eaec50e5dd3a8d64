using System.Collections.Generic;

//  동시에 들어와 있는 유저
public class _RaidRoom : Protocol
{
	/// <summary>
	/// The client echoes this index in attack and status requests to name the room.
	/// </summary>
	public int nRaidRoomIdx;
	public int nRaidInfoIdx;
    public int nCurrentBossHP;
	public string szIP = string.Empty;
	public int nPCCount;
	public long nStartTime;

	public int nPort = 0;

	//	플레이어가 속해 있는 정보는 Key = LoginKey를 갖는다
	public Dictionary<string, _RaidFriend> PCInfoz = new Dictionary<string, _RaidFriend>();
}
