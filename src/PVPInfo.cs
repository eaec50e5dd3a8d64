/// <summary>
/// One entry for a versus opponent.
/// </summary>
public class PVPInfo
{
    public int nPVPType;
    public string szNickName;   //닉네임
    public int nleaderCardIdx;  //카드번호
    public int nleaderCardExp;  //카드레벨
}
