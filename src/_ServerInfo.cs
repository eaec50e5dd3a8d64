public class _ServerInfo : Protocol
{
    public int nIdx;    //  몇 번 째 서버인지
    public string szServerName = string.Empty;     //  서버 이름 (Cluster 이름)
    /// <summary>
    /// Private, so read it through GetIP or GetHostAddress.
    /// </summary>
    private string szIP = string.Empty; //  IP
    private string szURL = string.Empty;    //  URL
    public int nPort;   //  Port
    public int nServerType;     //  서버 타입
    /// <summary>
    /// Compared against MSGSM_ServerInfo.nServerTime, so both must use the same clock and unit.
    /// </summary>
    public long KeepAlive;  //  최종 갱신 시간

    /// <summary>
    /// Returns the same value as GetIP.
    /// </summary>
    public string GetHostAddress()
    {
        return szIP;
    }

    public string GetIP()
    {
        return szIP;
    }

    public string GetURL()
    {
        return szURL;
    }
}
