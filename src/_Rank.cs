/// <summary>
/// One ranking row: index, _id, nickname, score and leader card index.
/// </summary>
public class _Rank : Protocol
{
    public int nIdx;
    public string _id = string.Empty;
    public string szNickName = string.Empty;
    public int nScore = 0;
    public int nLeaderCardIdx;
}
