// The game's message data structs (_PCInfo, _PlayerCard, _Gift ...): fields as the game's scripts read and write them.
using System;
using System.Collections.Generic;

/// <summary>
/// A player's personal info: identity, the account record in m_Data and the keyed collections
/// (keys are strings, as JSON object keys are). Every collection starts empty.
/// </summary>
public class _PCInfo : Protocol
{
    public int nIdx;
    /// <summary>
    /// The string fields start as string.Empty rather than null, so they can be read before any
    /// data has been filled in.
    /// </summary>
    public string _id = string.Empty;
    public string szChannelName = string.Empty;
    public string szLoginKey = string.Empty;
    public string szNickName = string.Empty;
    public long nMakeCharaterTime;

    /// <summary>
    /// m_Data and every collection below are created along with the object, so a fresh _PCInfo
    /// never needs null checks on them.
    /// </summary>
    public _Data m_Data = new _Data();

    /// <summary>
    /// Inventory keyed "nIdx" plus the card's inventory index, e.g. "nIdx57".
    /// </summary>
    public Dictionary<string, _PlayerCard> m_PlayerCardInven = new Dictionary<string, _PlayerCard>();
    /// <summary>
    /// Decks "Deck0".."Deck4", each a list of inventory indexes.
    /// </summary>
    public Dictionary<string, List<int>> m_PlayerCardIdxDeckz = new Dictionary<string, List<int>>();
    public Dictionary<string, _PlayedMission> m_PlayedMissionz = new Dictionary<string, _PlayedMission>();
    public Dictionary<string, _PlayedRaid> m_PlayedRaidz = new Dictionary<string, _PlayedRaid>();
    /// <summary>
    /// The three friend dictionaries share the _Friend type, so only the dictionary an entry sits
    /// in tells these lists apart.
    /// </summary>
    public Dictionary<string, _Friend> m_Friendz = new Dictionary<string, _Friend>();
    public Dictionary<string, _Friend> m_Friendz_Req = new Dictionary<string, _Friend>();
    public Dictionary<string, _Friend> m_Friendz_Req_Send = new Dictionary<string, _Friend>();
    public Dictionary<string, _Gift> m_GiftBox = new Dictionary<string, _Gift>();
    public Dictionary<string, _UserItemInfo> m_Inven = new Dictionary<string, _UserItemInfo>();
    public Dictionary<string, _CardBook> m_CardBookMgr = new Dictionary<string, _CardBook>();
    /// <summary>
    /// Unlike its neighbours, the challenge mission is a single object, not a keyed collection.
    /// </summary>
    public _ChallengeMission m_ChallengeMission = new _ChallengeMission();
    public Dictionary<string, _Achievement> m_Achievementz = new Dictionary<string, _Achievement>();
    public Dictionary<string, _UserDailyWeeklyAchievement> m_DailyAchievementz = new Dictionary<string, _UserDailyWeeklyAchievement>();
    public Dictionary<string, _UserDailyWeeklyAchievement> m_WeeklyAchievementz = new Dictionary<string, _UserDailyWeeklyAchievement>();
    public Dictionary<string, _PlayerTitle> m_PlayerTitlez = new Dictionary<string, _PlayerTitle>();
    public Dictionary<string, _Girl> m_Girlz = new Dictionary<string, _Girl>();
    public Dictionary<string, _ExploreMission> m_ExploreMission = new Dictionary<string, _ExploreMission>();
    /// <summary>
    /// The three PVP mission dictionaries share _PVPMission; which dictionary holds an entry is the
    /// only thing that separates them.
    /// </summary>
    public Dictionary<string, _PVPMission> m_Req_PVP_Mission = new Dictionary<string, _PVPMission>();
    public Dictionary<string, _PVPMission> m_Accept_PVP_Mission = new Dictionary<string, _PVPMission>();
    public Dictionary<string, _PVPMission> m_Result_PVP_Mission = new Dictionary<string, _PVPMission>();
    public Dictionary<string, _BuyIAPInfo> m_BuyIAPInfo = new Dictionary<string, _BuyIAPInfo>();
    public Dictionary<string, _CardPiece> m_CardPieceMgr = new Dictionary<string, _CardPiece>();
    public Dictionary<string, _UseItem> m_UseItem = new Dictionary<string, _UseItem>();
    /// <summary>
    /// Like m_Data, these two records are created empty. m_FleetInfo starts with nIdx -1, which
    /// means no fleet.
    /// </summary>
    public _OperationBaseInfo m_OperationBaseInfo = new _OperationBaseInfo();
    public _UserFleetInfo m_FleetInfo = new _UserFleetInfo();

    /// <summary>
    /// The account record: session, currencies, stamina, limits, counters. Times are epoch milliseconds.
    /// </summary>
    public class _Data : Protocol
    {
        /// <summary>
        /// Both session strings start empty, so they are never null before the first login data
        /// arrives.
        /// </summary>
        public string szSession0 = string.Empty;
        public string szSession1 = string.Empty;

        public int nLevel;
        public int nExp;
        public int nVIPLevel;
        public int nVIPPoint;
        public int nGhem;
        public int nCash;
        public int nFP;
        public int nSTP;
        /// <summary>
        /// nSTPTime and NowDate4STP are longs because, like every time in this record, they hold
        /// epoch milliseconds.
        /// </summary>
        public long nSTPTime;
        public long NowDate4STP;
        public long nLastRecvTime;
        public int nTeam;
        public int nFinalMissionIdx;
        public int nPlayerTitleInfoIdx;
        public int nGirlCashGiftCnt;
        public int nMaxHaveCard;
        public int nAdditionalCard;
        public int nMaxHaveBuddy;
        public int nAdditionalBuddy;
        public int nDeckSlot;
        public int nExploreSlot;
        public int nChallengeTicket;
        public int nRemainChallengeReset;
        public int nRemainChallengeReset_Cash;
        public int nRaidReset;
        public int nRaidCashReset;
        public int nPartTimeReset;
        public int nKeepAliveCnt;
        public int nKeepAliveIdx;
        public int nLoginEventInfoIdx;
        public int nCurrentRewardInfoIdx;
        /// <summary>
        /// This holds table rows (RewardBoxInfozData) directly, not indexes, and starts as an empty
        /// list.
        /// </summary>
        public List<RewardBoxInfozData> CurrentRewardBoxz = new List<RewardBoxInfozData>();
        /// <summary>
        /// A new _SimpleRaidRoom has both raid indexes at -1, so the account starts in no raid
        /// room.
        /// </summary>
        public _SimpleRaidRoom RaidRoom = new _SimpleRaidRoom();

        /// <summary>
        /// The nTotal_ counters have no Daily_ or Weekly_ prefix. The Daily_ and Weekly_ groups
        /// below repeat most of the same names as separate fields.
        /// </summary>
        public int nTotal_InviteBuddy;
        public int nTotal_AddBuddy;
        public int nTotal_BigSuccessUpgrade;
        public int nTotal_GreatSuccessUpgrade;
        public int nTotal_Evolution;
        public int nTotal_Upgrade;
        public int nTotal_Gacha;
        public int nTotal_Ghem;
        public int nTotal_UseExtendCardInven;
        public int nTotal_Attend;

        public int Daily_nTotal_NormalMissionClear;
        public int Daily_nTotal_SpecialMissionClear;
        public int Daily_nTotal_CreateRoomRaidMission;
        public int Daily_nTotal_RaidMissionClear;
        public int Daily_nTotal_ChallengeMissionClear;
        public int Daily_nTotal_AddStar;
        public int Daily_nTotal_KillEnemyPlane;
        public int Daily_nTotal_BuddyHelp;
        public int Daily_nTotal_SendFP;
        public int Daily_nTotal_Upgrade;
        public int Daily_nTotal_Evolution;
        public int Daily_nTotal_KeepAliveReward;
        public int Daily_nTotal_FPGacha;
        public int Daily_nTotal_PremiumGacha;
        public int Daily_nTotal_GirlDate;
        public int Daily_nTotal_GirlPresent;
        public int Daily_nTotal_ExploreClear;
        public int Daily_nTotal_PVPClear;
        public int Daily_nTotal_KillBoss;
        public int Daily_nTotal_AllCard;
        public int Daily_nTotal_Ghem;
        /// <summary>
        /// The daily group counts its own all-clear through Daily_nTotal_DailyAchievementAllClear
        /// and has no weekly all-clear field.
        /// </summary>
        public int Daily_nTotal_DailyAchievementAllClear;
        public int Daily_nTotal_Card_Sell;

        public int Weekly_nTotal_NormalMissionClear;
        public int Weekly_nTotal_SpecialMissionClear;
        public int Weekly_nTotal_CreateRoomRaidMission;
        public int Weekly_nTotal_RaidMissionClear;
        public int Weekly_nTotal_ChallengeMissionClear;
        public int Weekly_nTotal_AddStar;
        public int Weekly_nTotal_KillEnemyPlane;
        public int Weekly_nTotal_BuddyHelp;
        public int Weekly_nTotal_SendFP;
        public int Weekly_nTotal_Upgrade;
        public int Weekly_nTotal_Evolution;
        public int Weekly_nTotal_KeepAliveReward;
        public int Weekly_nTotal_FPGacha;
        public int Weekly_nTotal_PremiumGacha;
        public int Weekly_nTotal_GirlDate;
        public int Weekly_nTotal_GirlPresent;
        public int Weekly_nTotal_ExploreClear;
        public int Weekly_nTotal_PVPClear;
        public int Weekly_nTotal_KillBoss;
        public int Weekly_nTotal_AllCard;
        public int Weekly_nTotal_Ghem;
        public int Weekly_nTotal_DailyAchievementAllClear;
        /// <summary>
        /// The weekly group has a field for the weekly all-clear, which the daily group does not.
        /// </summary>
        public int Weekly_nTotal_WeeklyAchievementAllClear;
        public int Weekly_nTotal_Card_Sell;
    }
}

public class _PlayerCard : Protocol
{
    public int nIdx;
    /// <summary>
    /// nPlayerCardInfoIdx is a separate field from nIdx, so two cards can share one card-info index
    /// and still be distinct entries.
    /// </summary>
    public int nPlayerCardInfoIdx;
    public int nExp;
    public int nLuck;
    public int nActiveSkillLevel;
    public int nEvadeSkillLevel;
    public bool bLocking;
    /// <summary>
    /// A new card's wingman starts with nIdx -1, which means no wingman.
    /// </summary>
    public _CardWingman m_WingManInfo = new _CardWingman();
}

/// <summary>
/// A card's wingman; nIdx -1 means none.
/// </summary>
public class _CardWingman : Protocol
{
    /// <summary>
    /// A default instance means none, so code must test for -1 rather than 0.
    /// </summary>
    public int nIdx = -1;
    public int nLevel;
    public int nElementalType;
}

public class _Gift : Protocol
{
    public int nIdx;
    public int nType;
    public bool bApply;
    public bool bRead;
    public bool bSave;
    /// <summary>
    /// RecvDate is a long time value, unlike the int fields around it.
    /// </summary>
    public long RecvDate;
    /// <summary>
    /// 0: szTitle/szDesc are the text; other sources build their text from szSourceKey.
    /// </summary>
    public int nSourceIdx;
    /// <summary>
    /// Read only when nSourceIdx is not 0. At 0, szTitle and szDesc are shown as they are.
    /// </summary>
    public string szSourceKey = string.Empty;
    public string szTitle = string.Empty;
    public string szDesc = string.Empty;
    public string szFromPCInfo = string.Empty;
    /// <summary>
    /// The reward is given as an item-info index and an amount. nEventValue is kept separately.
    /// </summary>
    public int nRewardItemInfoIdx;
    public int nRewardItemAmount;
    public int nEventValue;
}

public class _Deckz : Protocol
{
    /// <summary>
    /// These five fixed lists match the keys Deck0 to Deck4 of m_PlayerCardIdxDeckz, and each
    /// starts empty.
    /// </summary>
    public List<int> Deck0 = new List<int>();
    public List<int> Deck1 = new List<int>();
    public List<int> Deck2 = new List<int>();
    public List<int> Deck3 = new List<int>();
    public List<int> Deck4 = new List<int>();
}

public class _CardPiece : Protocol
{
    public int nPlayerCardInfoIdx;
    /// <summary>
    /// nAmount counts the pieces held for the card row in nPlayerCardInfoIdx, so one entry covers
    /// all pieces of that card.
    /// </summary>
    public int nAmount;
}

public class _CardBook : Protocol
{
    public int nPlayerCardInfoIdx;
    public bool bIsBuddy;
}

public class _BuyIAPInfo : Protocol
{
    public int nIAPInfozIdx;
    public int nItemType;
    /// <summary>
    /// nStartTime and nEndTime are longs, while nReceiveUpdateDate beside them is an int.
    /// </summary>
    public long nStartTime;
    public long nEndTime;
    public int nReceiveUpdateDate;
}

public class _OperationBaseInfo : Protocol
{
    public int nLevel;
    public long OperationBaseTime;
    public int nNowRewardNum;
    /// <summary>
    /// The reward list starts empty. Each entry pairs a reward type with an item-info index and a
    /// value.
    /// </summary>
    public List<_Rewardz> Rewardz = new List<_Rewardz>();

    public class _Rewardz : Protocol
    {
        public int nRewardType;
        public int nRewardItemInfoIdx;
        public int nEventValue;
    }
}

public class _PlayedMission : Protocol
{
    public int nIdx;
    public int nClearCount;
    public int nGrade;
}

public class _PlayedRaid : Protocol
{
    public int nIdx;
    public int nRaidInfoIdx;
}

/// <summary>
/// The raid room a player is in; -1 indexes mean none.
/// </summary>
public class _SimpleRaidRoom : Protocol
{
    public int nRaidInfoIdx = -1;
    public int nRaidRoomIdx = -1;
    /// <summary>
    /// nStartTime is kept even when the raid indexes are -1, so callers should check the indexes
    /// first.
    /// </summary>
    public long nStartTime;
    public int nBroadcast;
}

public class _UseItem : Protocol
{
    public int nIdx;
    public int nPeriod;
    public long nStartDate;
    public long nEndDate;
}

/// <summary>
/// The part of another player's account record shown to friends.
/// </summary>
public class _UserData : Protocol
{
    public int nLevel;
    public long nLastRecvTime;
    public int nFinalMissionIdx;
    /// <summary>
    /// As in the account record, this room defaults to -1 indexes, so a friend shows no raid room
    /// until the data says otherwise.
    /// </summary>
    public _SimpleRaidRoom RaidRoom = new _SimpleRaidRoom();
}

/// <summary>
/// The player's fleet (guild); nIdx -1 means no fleet.
/// </summary>
public class _UserFleetInfo : Protocol
{
    public int nIdx = -1;
    public string szName = string.Empty;
    public bool bIsJoinApply;
    /// <summary>
    /// nLastLeaveTime is a long time value that sits beside nIdx, so it can be kept while nIdx
    /// reads -1.
    /// </summary>
    public long nLastLeaveTime;
}

public class _UserItemInfo : Protocol
{
    public int nIdx;
    public int nItemInfoIdx;
    public int nAmount;
    /// <summary>
    /// StartDate and EndDate are longs. Upgrade is an int stored with the item, separate from
    /// nAmount.
    /// </summary>
    public long StartDate;
    public long EndDate;
    public int Upgrade;
}
