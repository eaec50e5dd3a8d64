/// <summary>
/// One player's entry in a raid room: login key, nickname, user data, leader card, damage dealt
/// (default 0) and enter count.
/// </summary>
public class _RaidFriend : Protocol
{
    public int nIdx;
    public string szLoginKey = string.Empty;
    public string szNickName = string.Empty;
    public _UserData m_Data = new _UserData();
    public _PlayerCard m_LeaderCard = new _PlayerCard();
    public int nDamage = 0;
    public int nEnterCount;
}
