using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

public class UserCardData
{
    public int invenIdx;
    public int cardInfoIdx;
    public int exp;
    public int lucky;
    public _CardWingman wingman;
    public int activeSkillLevel;
    public int evadeSkillLevel;
    public bool locking;

    public UserCardData( _PlayerCard card )
    {
        invenIdx = card.nIdx;
        cardInfoIdx = card.nPlayerCardInfoIdx;
        exp = card.nExp;
        lucky = card.nLuck;
        wingman = card.m_WingManInfo;
        activeSkillLevel = card.nActiveSkillLevel;
        evadeSkillLevel = card.nEvadeSkillLevel;
        locking = card.bLocking;
    }
}

/// <summary>
/// A friend's help entry together with its cool time tick.
/// </summary>
public class FriendHelpData
{
    public int idx;                 // help idx
    public string id;               // help player id
    public long coolTimeTick;       // card cool time

    public FriendHelpData( int aIdx, string aId, long aCoolTimeTick )
    {
        idx = aIdx;
        id = aId;
        coolTimeTick = aCoolTimeTick;
    }

	/// <summary>
	/// Copy constructor, so an entry can be changed without affecting the source.
	/// </summary>
	public FriendHelpData( FriendHelpData friendHelpData )
	{
		idx = friendHelpData.idx;
		id = friendHelpData.id;
		coolTimeTick = friendHelpData.coolTimeTick;
	}

    public FriendHelpData( _FriendHelpz friendHelpz )
    {
        idx = friendHelpz.nIdx;
        id = friendHelpz._id;
        coolTimeTick = friendHelpz.nCoolTimeTick;
    }
}

public class FriendData
{
    public int idx;
    public string loginKey;
    public string nickName;
    public int rank;
    public string statusMsg;
    public long lastLogin;
    public int leaderCardIdx;
    public int leaderCardExp;
    public string id;
    public bool isReal;
    public int missionIdx;
    public SimpleRaidRoomData RaidRoom;

    /// <summary>
    /// Builds a locally made friend that is not backed by a server record, so isReal is false.
    /// loginKey and id are empty here and RaidRoom is left null.
    /// </summary>
    public FriendData( int idx, string nickName, int rank, string msg, long lastLogin, int leaderCardIdx, int leaderCardExp )
    {
        this.isReal = false;
        this.idx = idx;
        this.loginKey = string.Empty;
        this.nickName = nickName;
        this.rank = rank;
        this.statusMsg = msg;
        this.lastLogin = lastLogin;
        this.leaderCardIdx = leaderCardIdx;
        this.leaderCardExp = leaderCardExp;
        this.id = string.Empty;
        this.missionIdx = 0;
    }

    /// <summary>
    /// Built from a server friend record. RaidRoom is always created from the record's raid room
    /// data.
    /// </summary>
    public FriendData( _Friend friend )
    {
        this.isReal = true;
        this.idx = friend.nIdx;
        this.loginKey = friend.szLoginKey;
        this.nickName = friend.szNickName;
        this.rank = friend.m_Data.nLevel;
        this.statusMsg = string.Empty;
        this.lastLogin = friend.m_Data.nLastRecvTime;
        this.leaderCardIdx = friend.m_LeaderCard.nPlayerCardInfoIdx;
        this.leaderCardExp = friend.m_LeaderCard.nExp;
        this.missionIdx = friend.m_Data.nFinalMissionIdx;
        this.id = friend._id;
        this.RaidRoom = new SimpleRaidRoomData( friend.m_Data.RaidRoom );
    }

    /// <summary>
    /// The leader card is the first entry of deck "Deck0". It is then looked up in the inventory
    /// under the key "nIdx" plus its inventory index. For example, index 57 gives the key "nIdx57".
    /// </summary>
    public FriendData( _PCInfo pcInfo )
    {
        // RaidRoom is left null in this constructor, unlike the _Friend one.
        this.isReal = true;
        this.idx = pcInfo.nIdx;
        this.loginKey = pcInfo.szLoginKey;
        this.nickName = pcInfo.szNickName;
        this.rank = pcInfo.m_Data.nLevel;
        this.statusMsg = string.Empty;
        this.lastLogin = pcInfo.m_Data.nLastRecvTime;
        this.missionIdx = pcInfo.m_Data.nFinalMissionIdx;

        // When the deck is missing or empty, -1 gives the key "nIdx-1". That key is expected to
        // miss, which leads to the -1 and 0 defaults below.
        int leaderCardInvenIdx = -1;
        if ( pcInfo.m_PlayerCardIdxDeckz.ContainsKey( "Deck0" ) && pcInfo.m_PlayerCardIdxDeckz[ "Deck0" ].Count > 0 )
        {
            leaderCardInvenIdx = pcInfo.m_PlayerCardIdxDeckz[ "Deck0" ][ 0 ];
        }
        string leaderCardInvenKey = "nIdx" + leaderCardInvenIdx.ToString();

        if ( pcInfo.m_PlayerCardInven.ContainsKey( leaderCardInvenKey ) )
        {
            this.leaderCardIdx = pcInfo.m_PlayerCardInven[ leaderCardInvenKey ].nPlayerCardInfoIdx;
            this.leaderCardExp = pcInfo.m_PlayerCardInven[ leaderCardInvenKey ].nExp;
        }
        else
        {
            this.leaderCardIdx = -1;
            this.leaderCardExp = 0;
        }
        this.id = pcInfo._id;
    }
}

public class PlayedMissionData
{
    public int idx;
    public int clearCount;
    public int grade;
    public PlayedMissionData( int idx, int clearCount, int grade )
    {
        this.idx = idx;
        this.clearCount = clearCount;
        this.grade = grade;
    }
}

public class PlayedRaidData
{
    public int roomIdx;
    public int raidInfoIdx;
    public PlayedRaidData( int roomIdx, int raidInfoIdx )
    {
        this.roomIdx = roomIdx;
        this.raidInfoIdx = raidInfoIdx;
    }
}

public class CardBookData
{
    public int cardInfoIdx;
    public bool isBuddy;
    public CardBookData( int cardInfoIdx, bool isBuddy )
    {
        this.cardInfoIdx = cardInfoIdx;
        this.isBuddy = isBuddy;
    }
}

public class SimpleRaidRoomData
{
    public int RaidInfoIdx;
    public int RaidRoomIdx;
    public long StartTime;
    public int Broadcast;

    public SimpleRaidRoomData(_SimpleRaidRoom room)
    {
        this.RaidInfoIdx = room.nRaidInfoIdx;
        this.RaidRoomIdx = room.nRaidRoomIdx; 
        this.StartTime = room.nStartTime;
        this.Broadcast = room.nBroadcast;
    }

    /// <summary>
    /// The default room uses -1 indexes, which IsValid treats as having no room.
    /// </summary>
    public SimpleRaidRoomData()
    {
        this.RaidInfoIdx = -1;
        this.RaidRoomIdx = -1;
        this.StartTime = 0L;
        this.Broadcast = 0;
    }

    /// <summary>
    /// Only a strictly positive room index counts, so room index 0 is also treated as invalid.
    /// </summary>
    public bool IsValid()
    {
        return ( this.RaidRoomIdx > 0 );
    }
}

public class GiftData
{
    public int giftIdx;
    public bool apply;
    public bool read;
    public int type;
    public long recvDate;
    public string title;
    public string desc;
    public string fromPCInfo;

    public int eventType;
    public int rewardType;
    public int rewardIdx;
    public int rewardAmount;
    public int eventValue;
    public bool bSave;

    /// <summary>
    /// Title and description depend on nSourceIdx. Source 0 uses the server's own text. Other
    /// sources build localized text from szSourceKey, an underscore-separated key whose field 1
    /// onward holds values.
    /// </summary>
    public GiftData( _Gift gift )
    {
        giftIdx = gift.nIdx;
        apply = gift.bApply;
        read = gift.bRead;
        type = gift.nType;
        recvDate = gift.RecvDate;

        if ( gift.nSourceIdx == 0 )
        {
            title = gift.szTitle;
            desc = gift.szDesc;
        }
        else if ( gift.nSourceIdx == 10 )
        {
            // The login event key needs at least three fields. day and loginType are parsed, but
            // the localized strings below are formatted without them.
            string[] valueStrings = gift.szSourceKey.Split( new char[]{'_'} );
            int day = 0;
            int loginType = 0;
            if ( valueStrings.Length >= 3 )
            {
                int.TryParse( valueStrings[ 1 ], out day );
                int.TryParse( valueStrings[ 2 ], out loginType );
            }
            title = string.Format( LanguageData.UIString( LanguageKey.Gift_LoginEvent_Title ) );
            desc = string.Format( LanguageData.UIString( LanguageKey.Gift_LoginEvent_Desc ) );
        }
        else if ( gift.nSourceIdx == (int)GiftType.KeepAlive )
        {
            // The value is a count of minutes shown as hours plus the remaining minutes. For
            // example, 135 gives hour 2 and value 15, joined by a space. If parsing fails or the
            // value is 0, the time text is empty.
            string[] valueStrings = gift.szSourceKey.Split( new char[] { '_' } );
            int value = 0;
            if ( valueStrings.Length >= 2 )
            {
                int.TryParse( valueStrings[ 1 ], out value );
            }
            int hour = value / 60;
            value %= 60;
            StringBuilder sb = new StringBuilder();
            if ( hour > 0 )
            {
                sb.Append( string.Format( LanguageData.UIString( LanguageKey.Common_Time_Hour ), hour ) );
            }

            if ( value > 0 )
            {
                if ( hour > 0 )
                {
                    sb.Append( " " );
                }
                sb.Append( string.Format( LanguageData.UIString( LanguageKey.Common_Time_Minute ), value ) );
            }

            string valueString = sb.ToString();

            title = string.Format( LanguageData.UIString( LanguageKey.Gift_KeepAlive_Title ), valueString );
            desc = string.Format( LanguageData.UIString( LanguageKey.Gift_KeepAlive_Desc ), valueString );
        }
        else if ( gift.nSourceIdx == (int)GiftType.Raid || gift.nSourceIdx == (int)GiftType.RaidTicket || gift.nSourceIdx == (int)GiftType.RaidHard || gift.nSourceIdx == (int)GiftType.RaidHardTicket )
        {
            // The language keys are built from the enum name. Each of the four raid GiftType names
            // therefore needs matching Gift_<name>_Title and Gift_<name>_Desc entries.
            string titleLanguageKey = string.Format( "Gift_{0}_Title", ( ( GiftType )gift.nSourceIdx ).ToString() );
            string descLanguageKey = string.Format( "Gift_{0}_Desc", ( ( GiftType )gift.nSourceIdx ).ToString() );

            string valueString = string.Empty;
            string[] values = gift.szSourceKey.Split( new char[] { '_' } );
            // If the key has too few fields, value stays at -1 and that is what gets passed to
            // raidName. If TryParse fails, it sets value to 0.
            int value = -1;
            if ( values.Length >= 2 )
            {
                int.TryParse( values[ 1 ], out value );
            }

            valueString = LanguageData.raidName( value );

            title = string.Format( LanguageData.UIString( titleLanguageKey ), valueString );
            desc = string.Format( LanguageData.UIString( descLanguageKey ), valueString );
        }
        else if ( gift.nSourceIdx == (int)GiftType.Explore )
        {
            string[] valueStrings = gift.szSourceKey.Split( new char[] { '_' } );
            int value = -1;
            if ( valueStrings.Length >= 2 )
            {
                int.TryParse( valueStrings[ 1 ], out value );
            }
            string valueString = string.Empty;
            // A failed parse yields 0, which passes this check. Only a key with too few fields
            // skips the name lookup.
            if ( value >= 0 )
            {
                valueString = LanguageData.UIString( string.Format( LanguageKey.Explore_Name_x, value ) );
            }
            title = string.Format( LanguageData.UIString( LanguageKey.Gift_Explore_Title ), valueString );
            desc = string.Format( LanguageData.UIString( LanguageKey.Gift_Explore_Desc ), valueString );
        }
        else if ( gift.nSourceIdx == (int)GiftType.PVPDefeat )
        {
            string[] valueStrings = gift.szSourceKey.Split( new char[] { '_' } );
            int value = -1;
            if ( valueStrings.Length >= 2 )
            {
                int.TryParse( valueStrings[ 1 ], out value );
            }
            string valueString = string.Empty;
            if ( value >= 0 )
			{
				// Only the PvP branches resolve a mission name here. valueString is not used in
				// the title or description that follow.
				MissionInfozData missionInfoz = GameData.missions.GetMission(value);
                if ( missionInfoz != null )
                {
                    valueString = LanguageData.MissionNameString( string.Format( LanguageKey.Mission_x_y, missionInfoz.nStageNum, missionInfoz.nMissionNum ) );
                }
            }
            title = string.Format( LanguageData.UIString( LanguageKey.PVP_Title_Label ) + " " + LanguageData.UIString( LanguageKey.PVP_Reward_Label ) );
            desc = string.Format( LanguageData.UIString( LanguageKey.Gift_PVP ) );
        }
        else if ( gift.nSourceIdx == (int)GiftType.PVPVictory )
        {
            string[] valueStrings = gift.szSourceKey.Split( new char[] { '_' } );
            int value = -1;
            if ( valueStrings.Length >= 2 )
            {
                int.TryParse( valueStrings[ 1 ], out value );
            }
            string valueString = string.Empty;
            if ( value >= 0 )
            {
                MissionInfozData missionInfoz = GameData.missions.GetMission( value );
                if ( missionInfoz != null )
                {
                    valueString = LanguageData.MissionNameString( string.Format( LanguageKey.Mission_x_y, missionInfoz.nStageNum, missionInfoz.nMissionNum ) );
                }
            }
            title = string.Format( LanguageData.UIString( LanguageKey.PVP_Title_Label ) + " " + LanguageData.UIString( LanguageKey.PVP_Reward_Label ) );
            desc = string.Format( LanguageData.UIString( LanguageKey.Gift_PVP ) );
        }
        else if ( gift.nSourceIdx == (int)GiftType.VIPBonusCash )
        {
            title = LanguageData.UIString( LanguageKey.Gift_VIPBonusCash_Title );
            desc = LanguageData.UIString( LanguageKey.Gift_VIPBonusCash_Desc );
        }
        else if ( gift.nSourceIdx == (int)GiftType.TimeEvent )
        {
            title = LanguageData.UIString( LanguageKey.Gift_TimeEvent_Title );
            desc = LanguageData.UIString( LanguageKey.Gift_TimeEvent_Desc );
        }
        else if ( gift.nSourceIdx == (int)GiftType.FixedMonthlyPay )
        {
            title = LanguageData.UIString( LanguageKey.Gift_FixedMonthlyPay_Title );
            desc = LanguageData.UIString( LanguageKey.Gift_FixedMonthlyPay_Desc );
        }
        else if ( gift.nSourceIdx == (int)GiftType.SourceIdx_Coupon )
        {
            title = LanguageData.UIString( LanguageKey.Gift_Coupon_Title );
            desc = LanguageData.UIString( LanguageKey.Gift_Coupon_Desc );
        }
        else if ( gift.nSourceIdx == (int)GiftType.Package )
        {
            title = LanguageData.UIString( LanguageKey.Gift_Package_Common_Title_7 );
            desc = LanguageData.UIString( LanguageKey.Gift_Package_Common_Desc_1 );
        }
        else if ( gift.nSourceIdx == (int)GiftType.OrderOfArrival )
        {
            title = LanguageData.UIString( LanguageKey.Gift_OrderOfArrival_Title );
            desc = LanguageData.UIString( LanguageKey.Gift_OrderOfArrival_Desc );
        }
        else if ( gift.nSourceIdx == (int)GiftType.BugFix )
        {
            title = LanguageData.UIString( LanguageKey.Gift_BugFix_Title );
            desc = LanguageData.UIString( LanguageKey.Gift_BugFix_Desc );
        }
        else if ( gift.nSourceIdx == (int)GiftType.GameInstall )
        {
            title = LanguageData.UIString( LanguageKey.Gift_GameInstall_Title );
            desc = LanguageData.UIString( LanguageKey.Gift_GameInstall_Desc );
        }
        else if ( gift.nSourceIdx == (int)GiftType.OperationBaseBonus )
        {
            title = LanguageData.UIString( LanguageKey.Command_Center_Supplies );
            desc = LanguageData.UIString( LanguageKey.Command_Center_Supplies_Desc );
        }
        else if ( gift.nSourceIdx == (int)GiftType.GM )
        {
            title = LanguageData.UIString( LanguageKey.Gift_GM_Title );
            desc = LanguageData.UIString( LanguageKey.Gift_GM_Desc );
        }
        else if ( gift.nSourceIdx == (int)GiftType.GM2 )
        {
            title = LanguageData.UIString( LanguageKey.Gift_GM_Title );
            desc = LanguageData.UIString( LanguageKey.Gift_GM_Desc );
        }
        else if ( gift.nSourceIdx == ( int )GiftType.HiddenQuestReward )
        {
            title = LanguageData.UIString( LanguageKey.Gift_HiddenQuestReward_Title );
            desc = LanguageData.UIString( LanguageKey.Gift_HiddenQuestReward_Desc );
        }
        else if ( gift.nSourceIdx == ( int )GiftType.ChallengeAddedReward )
        {
            title = LanguageData.UIString( LanguageKey.Gift_ChallengeAddedReward_Title );
            desc = LanguageData.UIString( LanguageKey.Gift_ChallengeAddedReward_Desc );
        }
        else if ( gift.nSourceIdx == ( int )GiftType.RaidTeamReward )
        {
            title = LanguageData.UIString( LanguageKey.Gift_RaidTeamReward_Title );
            desc = LanguageData.UIString( LanguageKey.Gift_RaidTeamReward_Desc );
        }
        else if ( gift.nSourceIdx == ( int )GiftType.RankUp )
        {
            title = LanguageData.UIString( LanguageKey.Rank_Compensation );
            desc = LanguageData.UIString( LanguageKey.Rank_Compensation_Desc );
        }
        else if ( gift.nSourceIdx == ( int )GiftType.SteamPayment )
        {
            title = LanguageData.UIString( LanguageKey.Steam_First_Payment );
            desc = LanguageData.UIString( LanguageKey.Steam_First_Payment_Desc );
        }
        else
        {
            // An unknown source falls back to generic text and logs an error, so the gift can
            // still be shown.
            title = LanguageData.UIString( LanguageKey.Gift_Common_Title );
            desc = LanguageData.UIString( LanguageKey.Gift_Common_Desc );
            DebugEx.LogError( "unknown gift source : " + gift.nSourceIdx );
        }
        fromPCInfo = gift.szFromPCInfo;
        // rewardType holds the same value as type. Both come from nType.
        rewardType = gift.nType;
        rewardIdx = gift.nRewardItemInfoIdx;
        rewardAmount = gift.nRewardItemAmount;
        eventValue = gift.nEventValue;
        bSave = gift.bSave;
    }
}

public class UserItemData
{
    public int Idx;
    public int ItemInfoIdx;
    public int Amount;
    public long StartDate;
    public long EndDate;
    public int Upgrade;

    public UserItemData( _UserItemInfo itemInfo )
    {
        Idx = itemInfo.nIdx;
        ItemInfoIdx = itemInfo.nItemInfoIdx;
        Amount = itemInfo.nAmount;
        StartDate = itemInfo.StartDate;
        EndDate = itemInfo.EndDate;
        Upgrade = itemInfo.Upgrade;
    }
}

public class ChallengeCardData
{
    public int CardInfoIdx;
    public int Idx;
    public int HP;
    public int SP;

    public ChallengeCardData( _ChallengeCard card )
    {
        this.CardInfoIdx = card.nPlayerCardInfoIdx;
        this.Idx = card.nIdx;
        this.HP = card.nHP;
        this.SP = card.nSP;
    }
}

public class ExploreData
{
    public int missionIdx;
    public long startTime;
    public long exploreTime;
    public int cardInvenIdx;

    public ExploreData( _ExploreMission explore )
    {
        missionIdx = explore.nIdx;
        startTime = explore.nStartTime;
        exploreTime = explore.nTime;
        cardInvenIdx = explore.nUseCardInvenIdx;
    }
}

public class PVPMissionData
{
    public int state;
    public int idx;
    public _PlayerCard LeaderCard = new _PlayerCard();
    public int score;
    public int PVPType;
    public long startTime;
    public long time;
    public int buddyScore;
    public int resultType;
    public string id = string.Empty;
    public string nickName = string.Empty;

    public PVPMissionData( _PVPMission pvpMission, int state )
    {
        this.state = state;
        this.idx = pvpMission.nIdx;
        this.nickName = pvpMission.szNickName;
        // LeaderCard is assigned the server object itself rather than a copy, so the _PlayerCard
        // made by the field initializer is discarded.
        this.LeaderCard = pvpMission.m_LeaderCard;
        this.id = pvpMission._id;
        this.score = pvpMission.nScore;
        this.PVPType = pvpMission.nPVPType;
        this.startTime = pvpMission.nStartTime;
        this.time = pvpMission.nTime;
        this.buddyScore = pvpMission.nBuddyScore;
        this.resultType = pvpMission.nResultType;
    }
}

public class BuyIAPInfoData
{
    public int IAPInfozIdx;
    public int ItemType;
    public long StartTime;
    public long EndTime;
    public int ReceiveUpdateDate;

    public BuyIAPInfoData( _BuyIAPInfo info )
    {
        this.IAPInfozIdx = info.nIAPInfozIdx;
        this.ItemType = info.nItemType;
        this.StartTime = info.nStartTime;
        this.EndTime = info.nEndTime;
        this.ReceiveUpdateDate = info.nReceiveUpdateDate;
    }
}

public class CardPieceData
{
    public int PlayerCardInfoIdx = -1;
    public int Amount;

    public CardPieceData( _CardPiece cardPiece )
    {
        this.PlayerCardInfoIdx = cardPiece.nPlayerCardInfoIdx;
        this.Amount = cardPiece.nAmount;
    }
}

public class UseItemData
{
    public int Idx = -1;
    public int Period;
    public long StartDate;
    public long EndDate;

    /// <summary>
    /// Items made locally have no period, so Period is 0.
    /// </summary>
    public UseItemData( int aIdx, long aStartDate, long aEndDate )
    {
        Idx = aIdx;
        Period = 0;
        StartDate = aStartDate;
        EndDate = aEndDate;
    }

    public UseItemData( _UseItem useItem )
    {
        Idx = useItem.nIdx;
        Period = useItem.nPeriod;
        StartDate = useItem.nStartDate;
        EndDate = useItem.nEndDate;
    }
}

/// <summary>
/// Holds the level, base time, current reward number and reward list for the user's operation base.
/// </summary>
public class _UserOperationBaseInfo
{
    public int Level;
    public long OperationBaseTime;
    public int NowRewardNum;
    public class _Rewardz
    {
        public _Rewardz( int type, int itemInfoIdx, int eventValue) 
        {
            this.RewardType = type;
            this.RewardItemInfoIdx = itemInfoIdx;
            this.EventValue = eventValue;
        }
        public int RewardType;
        public int RewardItemInfoIdx;
        public int EventValue;
    }
    public List<_Rewardz> Rewardz = new List<_Rewardz>();
}
