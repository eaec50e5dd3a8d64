/*
 * Exposes global tuning values from one row of the GlobalInfo table, and the row is picked once
 * per region. The constructor fixes areaIdx, and every property afterwards reads the same row's
 * field.
 */
using UnityEngine;

/// <summary>
/// 전역변수 데이터
/// </summary>
public class GlobalGameData {

    private GlobalInfo info;
    /// <summary>
    /// This is the row position used by every property below; it is set only in the constructor.
    /// </summary>
    private int areaIdx;
    
    public GlobalGameData(GlobalInfo info)
    {
        this.info = info;
        
        // KR uses row 0. JP uses row 1 only when the table has at least two rows and falls back to
        // row 0 otherwise. Any other area code leaves areaIdx at its default of 0.
        if(GlobalVariables.areaCode == AreaCode.KR)
        {
            areaIdx = 0;
        }
        else if(GlobalVariables.areaCode == AreaCode.JP)
        {
        	if( info.dataArray.Length >= 2 )
            	areaIdx = 1;
            else
            	areaIdx = 0;
        }
        
    }
    
    /// <summary>
    /// 인포즈 버전
    /// </summary>
    /// <value>
    /// The infoz version.
    /// </value>
    public int InfozVersion {
    	get
    	{
    		// Each getter indexes dataArray on every read, so it reflects the table's current
    		// contents instead of a copied value.
    		return info.dataArray[areaIdx].nInfozVersion;
    	}
    }
    
    public int ActiveSkillCoolTime {
        get
        {
            return info.dataArray[areaIdx].nActiveSkillCooltime;
        }
    }

    /// <summary>
    /// This is the only getter exposed as long; it returns the row's nFriendHelpCooltimeTick as
    /// stored.
    /// </summary>
    public long FriendHelpCooltimeTick {
        get  { return info.dataArray[areaIdx].nFriendHelpCooltimeTick; }
    }

    public int StaminaChargeTick {
        get  { return info.dataArray[areaIdx].nSTPChargeTick; }
    }
    public int StaminaChargeNum {
        get  { return info.dataArray[areaIdx].nSTPCharge; }
    }

    public int ChallengeResetCash {
        get  { return info.dataArray[areaIdx].nChallengeResetCash; }
    }

    public int FireBeginCardInfoIdx {
        get  { return info.dataArray[areaIdx].nFireBeginCardInfoIdx4; }
    }

    public int WaterBeginCardInfoIdx {
        get  { return info.dataArray[areaIdx].nWaterBeginCardInfoIdx4; }
    }

    public int TreeBeginCardInfoIdx {
        get  { return info.dataArray[areaIdx].nTreeBeginCardInfoIdx4; }
    }

    public int GirlCooltimeTick {
        get  { return info.dataArray[areaIdx].nGirlCooltimeTick; }
    }

    public int MaxVIPLevel {
        get  { return info.dataArray[areaIdx].nMaxVIPLevel; }
    }

    public int UseBuddyHelpGhem {
        get  { return info.dataArray[areaIdx].nUseBuddyHelpGhem; }
    }

    public int UseBuddyHelpCash {
        get  { return info.dataArray[areaIdx].nUseBuddyHelpCash; }
    }

    public int MaxOperationBaseRewardCnt {
        get  { return info.dataArray[areaIdx].nMaxOperationBaseRewardCnt; }
    }

    public int OperationBaseChargeTick {
        get  { return info.dataArray[areaIdx].nOperationBaseChargeTick; }
    }
}
