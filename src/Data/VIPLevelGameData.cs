// The game's VIP level table wrapper: one VIPLevelInfozData row per VIP level (row i = level i).
public class VIPLevelGameData
{
	private VIPLevelInfoz infoz;

	public VIPLevelGameData(VIPLevelInfoz infoz)
	{
		this.infoz = infoz;
	}

	public int Size { get { return infoz.dataArray.Length; } }

	public VIPLevelInfozData GetVIPLevel(int level)
	{
		if (level < 0 || level >= Size)
			return null;
		return infoz.dataArray[level];
	}

	//! VIP 포인트 누적 요구량
	public int GetVIPPointForLevel(int level)
	{
		VIPLevelInfozData data = GetVIPLevel(level);
		return data == null ? 0 : data.nNeedPoint;
	}

	public int GetMaxStamina(int level)
	{
		VIPLevelInfozData data = GetVIPLevel(level);
		return data == null ? 0 : data.nMaxSTP;
	}

	public int GetMaxFP(int level)
	{
		VIPLevelInfozData data = GetVIPLevel(level);
		return data == null ? 0 : data.nMaxFP;
	}

	public int GetMaxHaveCard(int level)
	{
		VIPLevelInfozData data = GetVIPLevel(level);
		return data == null ? 0 : data.nMaxHaveCard;
	}

	//! 강화 비용 할인율(%)
	public int GetUpgradeGhem(int level)
	{
		VIPLevelInfozData data = GetVIPLevel(level);
		return data == null ? 0 : data.nUpgradeGhem;
	}

	//! 데이트 쿨타임 비율(%)
	public double GetGirlDateCoolTimeRate(int level)
	{
		VIPLevelInfozData data = GetVIPLevel(level);
		return data == null ? 100.0 : data.nGirlDateCoolTimeRate;
	}
}
