/// <summary>
/// One raid schedule entry: start and end times split into six int fields each, year down to
/// second, plus a description and the IP and port for that raid.
/// </summary>
public class _RaidInfo : Protocol
{
    public int nIdx;
    public int nRaidInfoIdx;
    public int nStart_Year;
    public int nStart_Month;
    public int nStart_Day;
    public int nStart_Hour;
    public int nStart_Minute;
    public int nStart_Second;
    public int nEnd_Year;
    public int nEnd_Month;
    public int nEnd_Day;
    public int nEnd_Hour;
    public int nEnd_Minute;
    public int nEnd_Second;
    public string sz_Desc = string.Empty;
	public string szIP = string.Empty;
	public int nPort = 0;
}
