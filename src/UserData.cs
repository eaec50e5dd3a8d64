/*
 * Holds the signed-in player's state as a lazily created singleton that is rebuilt from each
 * server _PCInfo snapshot by UpdateData. UpdateData copies counters and turns server records into
 * client data lists. It also derives the next story stage and mission, rebuilds deck formations,
 * raises achievement notices, and notifies OnChanged listeners last. Query methods scan these
 * collections linearly and combine them with GameData tables. Stamina and girl cooldowns are
 * computed from stored timestamps against DateTime.Now. Bomb item uses are counted locally,
 * persisted in PlayerPrefs, and reported to the server in a batch.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UserData
{
	public delegate void voidDelNoArg();
	
	public _UserOperationBaseInfo OperationBaseInfo = new _UserOperationBaseInfo();
	public _UserFleetInfo m_UserFleetInfo = new _UserFleetInfo();
	public _FleetInfo m_FleetInfo = new _FleetInfo();
	public List<_FleetPCInfo> m_FleetMemeberList = new List<_FleetPCInfo>();
	
	/// <summary>
	/// Becomes true at the end of the first UpdateData. Before that, rank changes are not reported
	/// as rank-ups.
	/// </summary>
	bool __initialized = false;
	
	bool __isRankUp = false;
	
	/// <summary>
	/// Last known satisfied state per achievement table index. It is used to notify only when an
	/// achievement turns satisfied between two updates.
	/// </summary>
	Dictionary<int, bool> achievementSatisfiedDict = new Dictionary<int, bool>();

	/// <summary>
	/// Listeners called by OnChanged in list order after a full update, a stamina tick, SetExp or
	/// SetMoney.
	/// </summary>
	public List<voidDelNoArg> OnChangeDelegate = new List<voidDelNoArg>();
	
	/// <summary>
	/// Every collection starts empty, so queries made before the first UpdateData return empty or
	/// default results instead of failing on null.
	/// </summary>
	public UserData()
	{
		Friends = new List<FriendData>();
		Cards = new List<UserCardData>();
		PlayedMissions = new List<PlayedMissionData>();
		FriendReceive = new List<FriendData>();
		FriendRequestSend = new List<FriendData>();
		FriendRecommend = new List<FriendData>();
		FriendHelps = new List<FriendHelpData>();
		PlayedRaids = new List<PlayedRaidData>();
		Items = new List<UserItemData>();
		GotLoginEvent = new List<_LoginEventInfo>();
		Gifts = new List<GiftData>();
		CardBooks = new Dictionary<int, CardBookData>();
		Formations = new List<int[]>();
		ChallengeUserCards = new Dictionary<int, ChallengeCardData>();
		ChallengeScores = new List<int>();
		RaidRoom = new SimpleRaidRoomData();
		Achievements = new List<int>();
		DailyAchievements = new Dictionary<int, bool>();
		WeeklyAchievements = new Dictionary<int, bool>();
		PlayerTitles = new List<int>();
		Girls = new Dictionary<int, _Girl>();

		ExploreMissions = new Dictionary<int, ExploreData>();
		ExploreCards = new List<int>();

		ReqPVPMissions = new List<PVPMissionData>();
		AcceptPVPMissions = new List<PVPMissionData>();
		ResultPVPMissions = new List<PVPMissionData>();

		BuyIAPInfo = new List<BuyIAPInfoData>();

		CardPieceManager = new List<CardPieceData>();
		UseItemList = new List<UseItemData>();
	}

	public string Nickname { get; private set; }
	
	public int Exp { get; private set; }
	
	public int Money { get; private set; }

	public int Cash { get; private set; }
	public int Team { get; private set; }
	
	const string SelectedDeckPref = "SelectedDeck";
	/// <summary>
	/// Stored on the device in PlayerPrefs, not in the server snapshot. Reads and writes are
	/// clamped to 0..DeckCount-1: with DeckCount 3, a stored 5 reads back as 2.
	/// </summary>
	public int SelectedDeck
	{
		get
		{
			int selectedDeckIdx = PlayerPrefs.GetInt(SelectedDeckPref, 0);
			return Mathf.Clamp(selectedDeckIdx, 0, GlobalVariables.DeckCount-1);
		}
		
		set
		{
			int selectedDeckIdx = Mathf.Clamp(value, 0, GlobalVariables.DeckCount-1);
			PlayerPrefs.SetInt(SelectedDeckPref, selectedDeckIdx);
		}
	}

	public int ChallengeStage { get; private set; }
	
	public int ChallengeWave { get; private set; }
	
	public string ChallengeInfoKey { get; private set; }
	
	public List<int> ChallengeScores { get; private set; }
	
	public int ChallengeBestScore { get; private set; }
	
	public int ChallengeRemainCashReset { get; private set; }
	
	public int ChallengeRemainDefaultReset { get; private set; }

	public int VIPLevel { get; private set; }
	public int VIPPoint { get; private set; }

	public int GirlCashGiftCnt { get; private set; }

	public int PlayerTitleIdx { get; private set; }

	public int KeepAliveCount { get; private set; }

	public int KeepAliveIdx { get; private set; }

	public int RaidReset { get; private set; }

	public int RaidCashReset { get; private set; }

	public int ChallengeTicket { get; private set; }

	public Dictionary<int, ChallengeCardData> ChallengeUserCards { get; private set; }
	
	public List<UserCardData> Cards { get; private set; }
	
	public List<FriendData> Friends { get; private set; }
	
	public List<FriendData> FriendRecommend { get; private set; }
	
	public List<FriendHelpData> FriendHelps { get; private set; }
	
	public List<PlayedMissionData> PlayedMissions { get; private set; }
	
	public List<PlayedRaidData> PlayedRaids { get; private set; }
	
	public List<GiftData> Gifts { get; private set; }
	
	public Dictionary<int, CardBookData> CardBooks { get; private set; }
	
	public List<FriendData> FriendRequestSend { get; private set; }
	public List<FriendData> FriendReceive { get; private set; }
	
	public List<UserItemData> Items { get; private set; }
	
	public List<_LoginEventInfo> GotLoginEvent { get; set; }
	
	public List<int> Achievements { get; private set; }

	public Dictionary<int, bool> DailyAchievements { get; private set; }
	public Dictionary<int, bool> WeeklyAchievements { get; private set; }
	
	public Dictionary<int, ExploreData> ExploreMissions { get; private set; }
	public List<int> ExploreCards { get; private set; }

	public List<PVPMissionData> ReqPVPMissions { get; private set; }
	public List<PVPMissionData> AcceptPVPMissions { get; private set; }
	public List<PVPMissionData> ResultPVPMissions { get; private set; }

	public List<BuyIAPInfoData> BuyIAPInfo { get; private set; }

	public long MakeCharacterTime { get; private set; }
    
    /// <summary>
    /// Counts owned achievements that exist in the GameData table and have a nonzero nType. Unknown
    /// indices and type-0 entries are skipped.
    /// </summary>
    public int ClearAchievementNum
    {
        get
        {
            var count = 0;
            for (int i = 0; i < Achievements.Count; i++)
            {
                var achievement = GameData.achievements.GetAcheievement(Achievements[i]);
                if (achievement == null || achievement.nType == 0)
                    continue;
                count++;
            }
            return count;
        }
    }

	public List<int> PlayerTitles { get; private set; }

	public Dictionary<int, _Girl> Girls { get; private set; }

	/// <summary>
	/// With no record for the girl, lastTime stays 0, so the result is the epoch time shifted by
	/// the server offset and any cooldown has long passed.
	/// </summary>
	public System.DateTime LastGirlDateTime (int girlIdx)
	{
		long lastTime = 0;
		if( Girls.ContainsKey(girlIdx) )
			lastTime = Girls[girlIdx].nLastDate;
		return LAUtils.LocalTimeFromEpoch1000(lastTime) - NetworkManager.ServerTimeOffset;
	}
	/// <summary>
	/// The VIP rate is a percentage cut of the base cooldown. With a tick of 3,600,000 ms and a
	/// rate of 20, vipCoolTime is 720,000 and the next date comes 2,880,000 ms after the last.
	/// </summary>
	public System.DateTime NextGirlDateTime(int girlIdx)
	{
		double vipCoolTime = GameData.globals.GirlCooltimeTick * (GameData.VIPLevels.GetGirlDateCoolTimeRate(VIPLevel) * 0.01);
		return LastGirlDateTime(girlIdx) + System.TimeSpan.FromMilliseconds(GameData.globals.GirlCooltimeTick - vipCoolTime);
	}
	
	/// <summary>
	/// Despite its name, now holds the next allowed date. The +1 second keeps a countdown from
	/// showing zero while time still remains.
	/// </summary>
	public float GirlRemainTime (int girlIdx)
	{
		System.DateTime now = NextGirlDateTime(girlIdx);
		if( now < System.DateTime.Now )
			return 0.0f;
		
		return (float)((now - System.DateTime.Now).TotalSeconds + 1);
	}

	public int Rank
	{
		get
		{
			if (GameData.ranks == null)
				return 1;
			
			return GameData.ranks.GetRank(Exp);
		}
	}
	
	/// <summary>
	/// Read-once flag: the getter returns the pending rank-up and clears it, so only the first
	/// caller after an update sees true.
	/// </summary>
	public bool IsRankUp
	{
		get
		{
			bool isRankUp = __isRankUp;
			__isRankUp = false;
			return isRankUp;
		}
	}
	
	public int StaminaNow { get; private set; }
	
	/// <summary>
	/// Adds the rank-based cap and the VIP bonus. Returns 1 when the rank table is not loaded.
	/// </summary>
	public int StaminaMax
	{
		get
		{
			if (GameData.ranks == null)
				return 1;
			
			return  GameData.ranks.GetMaxStamina(Rank) + GameData.VIPLevels.GetMaxStamina(VIPLevel);
		}
	}
	
	public int FriendPointNow { get; private set; }
	
	/// <summary>
	/// Time of the last stamina charge on the device clock. UpdateData sets it, and
	/// UpdateStaminaTime advances it by one tick per charge.
	/// </summary>
	DateTime prevStaminaCharge { get; set; }
	
	DateTime NextStaminaCharge
	{
		get { return prevStaminaCharge + TimeSpan.FromMilliseconds(GameData.globals.StaminaChargeTick); }
	}
	
	public float StaminaRemainTime
	{
		get
		{
			if (NextStaminaCharge < DateTime.Now)
				return 0.0f;
			
			return (float)((NextStaminaCharge - DateTime.Now).TotalSeconds + 1);
		}
	}

	/// <summary>
	/// Applies at most one charge per call and advances the base time by exactly one tick, not to
	/// now. Repeated calls, for example every frame, catch up after a long pause. With StaminaNow
	/// 48, ChargeNum 5 and max 50, the result is 50.
	/// </summary>
	public void UpdateStaminaTime()
	{
		if (DateTime.Now > NextStaminaCharge)
		{
			StaminaNow = Mathf.Min(StaminaNow + GameData.globals.StaminaChargeNum, StaminaMax);
			prevStaminaCharge += TimeSpan.FromMilliseconds(GameData.globals.StaminaChargeTick);
			OnChanged();
		}
	}
	
	/// <summary>
	/// Linear filter over Friends by missionIdx. It always returns a new list, which is empty when
	/// none match.
	/// </summary>
	public List<FriendData> GetMissionFriends(int missionIdx)
	{
		List<FriendData> list = new List<FriendData>();
		for (int i = 0; i < Friends.Count; i++)
		{
			if (Friends[i].missionIdx == missionIdx)
				list.Add(Friends[i]);
		}
		
		return list;
	}
	
	public int StageId { get; private set; }

	public int MissionId { get; private set; }

	public int MissionInfoIdx { get; private set; }

	/// <summary>
	/// A negative index counts as cleared, so a mission with no prerequisite passes. Any played
	/// record counts, even with clearCount 0.
	/// </summary>
	public bool IsClearedMission(int missionIdx)
	{
		if (missionIdx < 0)
			return true;
		
		if (PlayedMission(missionIdx) != null)
			return true;
		
		return false;
	}

	public int Idx
	{
		get; private set;
	}

	public string Id { get; private set; }

	public int FriendMax
	{
		get { return nFriendMaxCount; }
	}
	/// <summary>
	/// Sum of base and extra friend slots, set in UpdateData.
	/// </summary>
	private int nFriendMaxCount;

	private int CardMaxBuy = 0;
	private int CardMaxLevel = 0;

	/// <summary>
	/// Total card capacity: slots bought plus slots granted by level, both set in UpdateData.
	/// </summary>
	public int CardMax
	{
		get { return CardMaxBuy + CardMaxLevel; }
	}

	public int CardInDeck { get; private set; }
	
	public int ExploreSlot { get; private set; }

	public int PartTimeReset { get; private set; }
	
	public int LoginEventInfoIdx { get; private set; }
	
	public SimpleRaidRoomData RaidRoom { get; private set; }

	/// <summary>
	/// Always reads the first slot of deck 0, whatever deck is selected, and returns null if no
	/// owned card has that inventory index.
	/// </summary>
	public UserCardData LeaderCard
	{
		get
		{
			int leaderInvenIdx = Formations[0][0];
			return GetCard(leaderInvenIdx);
		}
	}

	public int TotalInviteBuddy { get; private set; }
	public int TotalAddBuddy { get; private set; }
	public int TotalBigSuccessUpgrade { get; private set; }
	public int TotalGreatSuccessUpgrade { get; private set; }
	public int TotalEvolution { get; private set; }
	public int TotalUpgrade { get; private set; }
	public int TotalGacha { get; private set; }
	public int TotalGhem { get; private set; }
	public int TotalUseExtendCardinven { get; private set; }
	public int TotalAttend { get; private set; }

    public int Daily_nTotal_NormalMissionClear { get; private set; }
    public int Daily_nTotal_SpecialMissionClear { get; private set; }
    public int Daily_nTotal_CreateRoomRaidMission { get; private set; }
    public int Daily_nTotal_RaidMissionClear { get; private set; }
    public int Daily_nTotal_ChallengeMissionClear { get; private set; }
    public int Daily_nTotal_AddStar { get; private set; }
    public int Daily_nTotal_KillEnemyPlane { get; private set; }
    public int Daily_nTotal_BuddyHelp { get; private set; }
    public int Daily_nTotal_SendFP { get; private set; }
    public int Daily_nTotal_Upgrade { get; private set; }
    public int Daily_nTotal_Evolution { get; private set; }
    public int Daily_nTotal_KeepAliveReward { get; private set; }
    public int Daily_nTotal_FPGacha { get; private set; }
    public int Daily_nTotal_PremiumGacha { get; private set; }
    public int Daily_nTotal_GirlDate { get; private set; }
    public int Daily_nTotal_GirlPresent { get; private set; }
    public int Daily_nTotal_ExploreClear { get; private set; }
    public int Daily_nTotal_PVPClear { get; private set; }
    public int Daily_nTotal_KillBoss { get; private set; }
    public int Daily_nTotal_AllCard { get; private set; }
    public int Daily_nTotal_Ghem { get; private set; }
	public int Daily_nTotal_DailyAchievementAllClear { get; private set; }
    public int Daily_nTotal_Card_Sell { get; private set; }

    public int Weekly_nTotal_NormalMissionClear { get; private set; }
    public int Weekly_nTotal_SpecialMissionClear { get; private set; }
    public int Weekly_nTotal_CreateRoomRaidMission { get; private set; }
    public int Weekly_nTotal_RaidMissionClear { get; private set; }
    public int Weekly_nTotal_ChallengeMissionClear { get; private set; }
    public int Weekly_nTotal_AddStar { get; private set; }
    public int Weekly_nTotal_KillEnemyPlane { get; private set; }
    public int Weekly_nTotal_BuddyHelp { get; private set; }
    public int Weekly_nTotal_SendFP { get; private set; }
    public int Weekly_nTotal_Upgrade { get; private set; }
    public int Weekly_nTotal_Evolution { get; private set; }
    public int Weekly_nTotal_KeepAliveReward { get; private set; }
    public int Weekly_nTotal_FPGacha { get; private set; }
    public int Weekly_nTotal_PremiumGacha { get; private set; }
    public int Weekly_nTotal_GirlDate { get; private set; }
    public int Weekly_nTotal_GirlPresent { get; private set; }
    public int Weekly_nTotal_ExploreClear { get; private set; }
    public int Weekly_nTotal_PVPClear { get; private set; }
    public int Weekly_nTotal_KillBoss { get; private set; }
    public int Weekly_nTotal_AllCard { get; private set; }
    public int Weekly_nTotal_Ghem { get; private set; }
    public int Weekly_nTotal_DailyAchievementAllClear { get; private set; }
    public int Weekly_nTotal_WeeklyAchievementAllClear { get; private set; }
	public int Weekly_nTotal_Card_Sell { get; private set; }

	public List<CardPieceData> CardPieceManager { get; private set; }

	public List<UseItemData> UseItemList { get; private set; }

	public List<int[]> Formations { get; private set; }

	/// <summary>
	/// Writes into the selected deck and fills the remaining slots with -1. A formation longer than
	/// the deck array throws IndexOutOfRangeException.
	/// </summary>
	public void SetFormation(int[] formation)
	{
		int i = 0 ;
		for (; i < formation.Length; ++i)
		{
			Formations[SelectedDeck][i] = formation[i];
		}

		for ( ; i < Formations[SelectedDeck].Length; ++i)
		{
			Formations[SelectedDeck][i] = -1;
		}
	}

	public UserItemData GetItem(int itemInfoIdx)
	{
		for (int i = 0; i < Items.Count; ++i)
		{
			if (Items[i].ItemInfoIdx == itemInfoIdx)
				return Items[i];
		}
		
		return null;
	}
	
	public PlayingCardInfozData GetLeaderCardInfozData()
	{
		UserCardData ucd = GetLeaderCard();
		if( ucd != null )
		{
			PlayingCardInfozData pcd = GameData.playingCards.GetPlayingCard(ucd.cardInfoIdx);
			if( pcd != null )
				return pcd;
		}
		return null;
	}
	
	/// <summary>
	/// When the selected deck index is within Formations, the leader comes from the first slot of
	/// deck 0. Otherwise it is the first owned card. Returns null when there are no cards or the
	/// chosen index matches none.
	/// </summary>
	public UserCardData GetLeaderCard()
	{
		int leaderInvenIdx;
		if( SelectedDeck >= 0 && SelectedDeck < Formations.Count )
		{
			if(Formations.Count > 0)
				leaderInvenIdx = Formations[0][0];
            else
            {
                if (Cards.Count > 0)
                    leaderInvenIdx = Cards[0].invenIdx;
                else
                    return null;
            }
		}
		else
		{
            if(Cards.Count > 0)
			    leaderInvenIdx = Cards[0].invenIdx;
            else
                return null;
		}
		
		int i = 0;
		for( ; i < Cards.Count; i++ )
		{
			if( Cards[i].invenIdx == leaderInvenIdx )
				return Cards[i];
		}
		return null;
	}

	public UserCardData GetCard(int invenIdx)
	{
		for (int i = 0; i < Cards.Count; ++i)
		{
			if (Cards[i].invenIdx == invenIdx)
				return Cards[i];
		}
		
		return null;
	}
	
	/// <summary>
	/// Searches every deck, not only the selected one, for the inventory index.
	/// </summary>
	public bool IsCardInFormation(int key)
	{
		for( int i = 0; i < Formations.Count; i++ )
		{
			for(int j = 0; j < Formations[i].Length; j++)
			{
				if(Formations[i][j] == key)
					return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Reports true as soon as any slot fails to resolve to an owned card, so a deck with one empty
	/// or unknown slot counts as empty.
	/// </summary>
	public bool IsDeckEmpty(int deckIdx)
	{
		for(int i =0 ; i <Formations[deckIdx].Length ; i++)
		{
			if(GetCard(Formations[deckIdx][i]) == null)
			{	
				return true;
			}
		}
		return false;
	}
	
	public bool IsFriend(int idx)
	{
		for (int i = 0; i < Friends.Count; ++i)
		{
			if (Friends[i].idx == idx)
				return true;
		}
		return false;
	}
	
	public bool IsFriendRequestSend(int idx)
	{
		for (int i = 0; i < FriendRequestSend.Count; ++i)
		{
			if (FriendRequestSend[i].idx == idx)
				return true;
		}
		return false;
	}
	
	public List<UserCardData> FindCardsWithIndex(int idx)
	{
		List<UserCardData> list = new List<UserCardData>();
		for (int i = 0; i < Cards.Count; ++i)
		{
			if (Cards[i].cardInfoIdx == idx)
			{
				list.Add(Cards[i]);
			}
		}
		return list;
	}

	/// <summary>
	/// Returns the highest room index among played raids with this raid info index, or -1 when none
	/// match.
	/// </summary>
	public int GetRaidRoom(int raidInfoIdx)
	{
		int roomIdx = -1;
		
		for (int i = 0; i < PlayedRaids.Count; ++i)
		{
			if (PlayedRaids[i].raidInfoIdx == raidInfoIdx)
			{
				if (PlayedRaids[i].roomIdx > roomIdx)
					roomIdx = PlayedRaids[i].roomIdx;
			}
		}
		
		return roomIdx;
	}

	public int ClearCount(int idx)
	{
		PlayedMissionData mission = PlayedMission(idx);

		if (mission != null)
			return mission.clearCount;
		
		return 0;
	}
	
	/// <summary>
	/// -1 means no played record, which keeps it apart from a real grade of 0.
	/// </summary>
	public int Grade(int idx)
	{
		PlayedMissionData mission = PlayedMission(idx);
		
		if (mission != null)
			return mission.grade;

		return -1;
	}
	
	/// <summary>
	/// List.Find returns the first record with this idx, or null when there is none. ClearCount,
	/// Grade and the clear checks all build on it.
	/// </summary>
	public PlayedMissionData PlayedMission(int idx)
	{
		return PlayedMissions.Find(delegate(PlayedMissionData t) {
			return t.idx == idx;
		});
	}

	public _PCInfo PCInfo { get; private set; }

	public int SatisfiedAchievementNum 
	{
		get
		{
			int count = 0;
			foreach (var item in achievementSatisfiedDict.Values) 
			{
				if (item)
					count++;
			}
			return count;
		}
	}

	/// <summary>
	/// A stage counts as cleared only when each of its story missions, hidden ones included, has a
	/// record with clearCount above 0. A stage with no missions returns true.
	/// </summary>
	public bool IsAllQuestClearInStage(int stageIdx)
	{
		List<MissionInfozData> missions = GameData.missions.GetStoryStage(stageIdx);
		for( int i = 0; i < missions.Count; i++ )
		{
			PlayedMissionData temp = PlayedMission(missions[i].nIdx);
			if( temp == null )
				return false;

			if( temp.clearCount <= 0 )
				return false;
		}
		return true;
	}
	
	/// <summary>
	/// Hidden missions are skipped. Every other mission needs a record, a positive clearCount and
	/// grade 3 or higher.
	/// </summary>
	public bool IsAllQuestClear_SS_InStageWithoutHidden (int stageIdx) {

		List<MissionInfozData> missions = GameData.missions.GetStoryStage(stageIdx);
		for( int i = 0; i < missions.Count; i++ )
		{
			PlayedMissionData temp = PlayedMission(missions[i].nIdx);
			if(missions[i].nHidden == 0)
			{
				if( temp == null )
					return false;
				
				if( temp.clearCount <= 0 )
					return false;
				
				if( temp.grade < 3 )
					return false;
			}
		}
		return true;
	}
	
	/// <summary>
	/// Rebuilds all state from a server snapshot. The steps run in order, and OnChanged is called
	/// last so listeners see the finished state.
	/// </summary>
	public void UpdateData(_PCInfo pcInfo)
	{
		DebugEx.Log("Update Data");
		
		PCInfo = pcInfo;

		Idx = pcInfo.nIdx;
		Id = pcInfo._id;
		Nickname = pcInfo.szNickName;

		// Rank is derived from Exp, so the previous rank must be read before Exp is overwritten.
		var prevRank = Rank;
		
		Exp = pcInfo.m_Data.nExp;

		if(prevRank < Rank) // rank up
		{
			if(__initialized)
				__isRankUp = true;
		}

		VIPLevel = pcInfo.m_Data.nVIPLevel;
		VIPPoint = pcInfo.m_Data.nVIPPoint;
		GirlCashGiftCnt = pcInfo.m_Data.nGirlCashGiftCnt;
		
		Money = pcInfo.m_Data.nGhem;
		Cash = pcInfo.m_Data.nCash;
		
		// Cards and PlayedMissions get new list objects, while most other collections are cleared
		// in place. A reference taken before this call to one of these two keeps the old contents.
		Cards = new List<UserCardData>();
		PlayedMissions = new List<PlayedMissionData>();
		
		StaminaNow = pcInfo.m_Data.nSTP;
		FriendPointNow = pcInfo.m_Data.nFP;
		Team = pcInfo.m_Data.nTeam;
		CardMaxLevel = pcInfo.m_Data.nMaxHaveCard;
		CardMaxBuy = pcInfo.m_Data.nAdditionalCard;

		PlayerTitleIdx = pcInfo.m_Data.nPlayerTitleInfoIdx;
		// Negative title indices from the server are stored as 0.
		if (PlayerTitleIdx < 0)
			PlayerTitleIdx = 0;

		TotalInviteBuddy = pcInfo.m_Data.nTotal_InviteBuddy;
		TotalAddBuddy = pcInfo.m_Data.nTotal_AddBuddy;
		TotalBigSuccessUpgrade = pcInfo.m_Data.nTotal_BigSuccessUpgrade;
		TotalGreatSuccessUpgrade = pcInfo.m_Data.nTotal_GreatSuccessUpgrade;
		TotalEvolution = pcInfo.m_Data.nTotal_Evolution;
		TotalUpgrade = pcInfo.m_Data.nTotal_Upgrade;
		TotalGacha = pcInfo.m_Data.nTotal_Gacha;
		TotalGhem = pcInfo.m_Data.nTotal_Ghem;
		TotalUseExtendCardinven = pcInfo.m_Data.nTotal_UseExtendCardInven;
		TotalAttend = pcInfo.m_Data.nTotal_Attend;

		nFriendMaxCount = pcInfo.m_Data.nMaxHaveBuddy + pcInfo.m_Data.nAdditionalBuddy;

        Daily_nTotal_NormalMissionClear = pcInfo.m_Data.Daily_nTotal_NormalMissionClear;
        Daily_nTotal_SpecialMissionClear = pcInfo.m_Data.Daily_nTotal_SpecialMissionClear;
        Daily_nTotal_CreateRoomRaidMission = pcInfo.m_Data.Daily_nTotal_CreateRoomRaidMission;
        Daily_nTotal_RaidMissionClear = pcInfo.m_Data.Daily_nTotal_RaidMissionClear;
        Daily_nTotal_ChallengeMissionClear = pcInfo.m_Data.Daily_nTotal_ChallengeMissionClear;
        Daily_nTotal_AddStar = pcInfo.m_Data.Daily_nTotal_AddStar;
        Daily_nTotal_KillEnemyPlane = pcInfo.m_Data.Daily_nTotal_KillEnemyPlane;
        Daily_nTotal_BuddyHelp = pcInfo.m_Data.Daily_nTotal_BuddyHelp;
        Daily_nTotal_SendFP = pcInfo.m_Data.Daily_nTotal_SendFP;
        Daily_nTotal_Upgrade = pcInfo.m_Data.Daily_nTotal_Upgrade;
        Daily_nTotal_Evolution = pcInfo.m_Data.Daily_nTotal_Evolution;
        Daily_nTotal_KeepAliveReward = pcInfo.m_Data.Daily_nTotal_KeepAliveReward;
        Daily_nTotal_FPGacha = pcInfo.m_Data.Daily_nTotal_FPGacha;
        Daily_nTotal_PremiumGacha = pcInfo.m_Data.Daily_nTotal_PremiumGacha;
        Daily_nTotal_GirlDate = pcInfo.m_Data.Daily_nTotal_GirlDate;
        Daily_nTotal_GirlPresent = pcInfo.m_Data.Daily_nTotal_GirlPresent;
        Daily_nTotal_ExploreClear = pcInfo.m_Data.Daily_nTotal_ExploreClear;
        Daily_nTotal_PVPClear = pcInfo.m_Data.Daily_nTotal_PVPClear;
        Daily_nTotal_KillBoss = pcInfo.m_Data.Daily_nTotal_KillBoss;
        Daily_nTotal_AllCard = pcInfo.m_Data.Daily_nTotal_AllCard;
        Daily_nTotal_Ghem = pcInfo.m_Data.Daily_nTotal_Ghem;
		Daily_nTotal_DailyAchievementAllClear = pcInfo.m_Data.Daily_nTotal_DailyAchievementAllClear;
        Daily_nTotal_Card_Sell = pcInfo.m_Data.Daily_nTotal_Card_Sell;

        Weekly_nTotal_NormalMissionClear = pcInfo.m_Data.Weekly_nTotal_NormalMissionClear;
        Weekly_nTotal_SpecialMissionClear = pcInfo.m_Data.Weekly_nTotal_SpecialMissionClear;
        Weekly_nTotal_CreateRoomRaidMission = pcInfo.m_Data.Weekly_nTotal_CreateRoomRaidMission;
        Weekly_nTotal_RaidMissionClear = pcInfo.m_Data.Weekly_nTotal_RaidMissionClear;
        Weekly_nTotal_ChallengeMissionClear = pcInfo.m_Data.Weekly_nTotal_ChallengeMissionClear;
        Weekly_nTotal_AddStar = pcInfo.m_Data.Weekly_nTotal_AddStar;
        Weekly_nTotal_KillEnemyPlane = pcInfo.m_Data.Weekly_nTotal_KillEnemyPlane;
        Weekly_nTotal_BuddyHelp = pcInfo.m_Data.Weekly_nTotal_BuddyHelp;
        Weekly_nTotal_SendFP = pcInfo.m_Data.Weekly_nTotal_SendFP;
        Weekly_nTotal_Upgrade = pcInfo.m_Data.Weekly_nTotal_Upgrade;
        Weekly_nTotal_Evolution = pcInfo.m_Data.Weekly_nTotal_Evolution;
        Weekly_nTotal_KeepAliveReward = pcInfo.m_Data.Weekly_nTotal_KeepAliveReward;
        Weekly_nTotal_FPGacha = pcInfo.m_Data.Weekly_nTotal_FPGacha;
        Weekly_nTotal_PremiumGacha = pcInfo.m_Data.Weekly_nTotal_PremiumGacha;
        Weekly_nTotal_GirlDate = pcInfo.m_Data.Weekly_nTotal_GirlDate;
        Weekly_nTotal_GirlPresent = pcInfo.m_Data.Weekly_nTotal_GirlPresent;
        Weekly_nTotal_ExploreClear = pcInfo.m_Data.Weekly_nTotal_ExploreClear;
        Weekly_nTotal_PVPClear = pcInfo.m_Data.Weekly_nTotal_PVPClear;
        Weekly_nTotal_KillBoss = pcInfo.m_Data.Weekly_nTotal_KillBoss;
        Weekly_nTotal_AllCard = pcInfo.m_Data.Weekly_nTotal_AllCard;
        Weekly_nTotal_Ghem = pcInfo.m_Data.Weekly_nTotal_Ghem;
        Weekly_nTotal_DailyAchievementAllClear = pcInfo.m_Data.Weekly_nTotal_DailyAchievementAllClear;
        Weekly_nTotal_WeeklyAchievementAllClear = pcInfo.m_Data.Weekly_nTotal_WeeklyAchievementAllClear;
        Weekly_nTotal_Card_Sell = pcInfo.m_Data.Weekly_nTotal_Card_Sell;

        KeepAliveCount = pcInfo.m_Data.nKeepAliveCnt;

		KeepAliveIdx = pcInfo.m_Data.nKeepAliveIdx;

		RaidReset = pcInfo.m_Data.nRaidReset;

		RaidCashReset = pcInfo.m_Data.nRaidCashReset;

		ChallengeTicket = pcInfo.m_Data.nChallengeTicket;
		
		CardInDeck = pcInfo.m_Data.nDeckSlot;
		
		ExploreSlot = pcInfo.m_Data.nExploreSlot;
		
		LoginEventInfoIdx = pcInfo.m_Data.nLoginEventInfoIdx;

		PartTimeReset = pcInfo.m_Data.nPartTimeReset;
		
		// Moves the server's last-charge time onto the device clock. The server-side gap, last
		// charge to NowDate4STP, is subtracted from local now. If the server says 10 s passed, the
		// base becomes local now minus 10 s, whatever the device clock skew is.
		prevStaminaCharge = LAUtils.LocalTimeFromEpoch1000(pcInfo.m_Data.nSTPTime) + (DateTime.Now - LAUtils.LocalTimeFromEpoch1000(pcInfo.m_Data.NowDate4STP));

		foreach (_PlayerCard card in pcInfo.m_PlayerCardInven.Values)
		{
			Cards.Add(new UserCardData(card));
		}

		// Starts at stage 1, mission 0. If nothing qualifies and that pair is not reported as the
		// last mission, the increment below turns it into mission 1.
		int maxStage = 1;
		int maxMissionNum = 0;
		
		foreach (_PlayedMission played in pcInfo.m_PlayedMissionz.Values)
		{
			PlayedMissions.Add(new PlayedMissionData(played.nIdx, played.nClearCount, played.nGrade));

            MissionInfozData mission = GameData.missions.GetMission(played.nIdx);

            if (mission == null)
                continue;

            // Only non-hidden missions of type 0 move the progress marker, keeping the highest
            // stage and the highest mission number within it.
            if (mission.nMissionType == 0 && mission.nHidden == 0)
            {
                if (maxStage < mission.nStageNum)
                {
                    maxStage = mission.nStageNum;
                    maxMissionNum = mission.nMissionNum;
                }
                else if (maxStage == mission.nStageNum)
                {
                    if (maxMissionNum < mission.nMissionNum)
                        maxMissionNum = mission.nMissionNum;
                }
            }
		}

		// After the highest cleared mission, progress moves to the next mission. If that mission
		// ends its stage, progress moves to mission 1 of the next stage: stage 2 mission 4 being
		// last gives stage 3 mission 1. On the final stage the pair stays as it is.
		if (GameData.missions.IsLastMissionInStageWithoutHidden(maxStage, maxMissionNum))
		{
			if (GameData.missions.StageMax != maxStage)
			{
				maxStage++;
				maxMissionNum = 1;
			}
		}
		else
		{
			maxMissionNum++;
		}
		
		StageId = maxStage;
		MissionId = maxMissionNum;
		MissionInfoIdx = pcInfo.m_Data.nFinalMissionIdx;

		foreach (_PlayedRaid played in pcInfo.m_PlayedRaidz.Values)
		{
			PlayedRaids.Add(new PlayedRaidData(played.nIdx, played.nRaidInfoIdx));
		}

		Friends.Clear();
		foreach (_Friend friend in pcInfo.m_Friendz.Values)
		{
			Friends.Add(new FriendData(friend));
		}

		FriendReceive.Clear();
		foreach (_Friend friend in pcInfo.m_Friendz_Req.Values)
		{
			FriendReceive.Add(new FriendData(friend));
		}
		
		FriendRequestSend.Clear();
		foreach (_Friend friend in pcInfo.m_Friendz_Req_Send.Values)
		{
			FriendRequestSend.Add(new FriendData(friend));
		}

		Formations.Clear();
		// Each deck is read from the snapshot under the key "Deck0", "Deck1" and so on. Up to
		// CardCountInDeck entries are copied, and unfilled slots keep the int default 0, not the
		// -1 that SetFormation writes.
		for (int i = 0; i < GlobalVariables.DeckCount; ++i)
		{
			int[] cards = new int[GlobalVariables.CardCountInDeck];
			string deckKey = string.Format("Deck{0}", i);
			List<int> deck = pcInfo.m_PlayerCardIdxDeckz[deckKey];

			for (int j = 0; j < Mathf.Min(deck.Count, GlobalVariables.CardCountInDeck); ++j)
				cards[j] = deck[j];
			
			Formations.Add(cards);
		}
		
		Gifts.Clear();
		foreach (_Gift gift in pcInfo.m_GiftBox.Values)
		{
			Gifts.Add(new GiftData(gift));
		}
		
		// Orders gifts newest first by recvDate.
		Gifts.Sort(delegate(GiftData a, GiftData b) {
			if (b.recvDate > a.recvDate)
				return 1;
			
			if (b.recvDate < a.recvDate)
				return -1;
			
			return 0;  
		});

		Items.Clear();
		foreach (_UserItemInfo itemInfo in pcInfo.m_Inven.Values)
		{
			Items.Add(new UserItemData(itemInfo));
		}

		// Several book entries can share a card info index. They merge into one, and isBuddy stays
		// true only if every merged entry is a buddy entry.
		CardBooks.Clear();
		foreach (_CardBook book in pcInfo.m_CardBookMgr.Values)
		{
			if (CardBooks.ContainsKey(book.nPlayerCardInfoIdx))
			{
				if (!book.bIsBuddy)
					CardBooks[book.nPlayerCardInfoIdx].isBuddy = false;
			}
			else
			{
				CardBooks.Add(book.nPlayerCardInfoIdx, new CardBookData(book.nPlayerCardInfoIdx, book.bIsBuddy));
			}
		}

		ChallengeStage = pcInfo.m_ChallengeMission.nStage;
		// The stage is raised to at least ChallengeStageStart.
		if (ChallengeStage < GlobalVariables.ChallengeStageStart)
			ChallengeStage = GlobalVariables.ChallengeStageStart;
		ChallengeWave = pcInfo.m_ChallengeMission.nWave;
		ChallengeRemainDefaultReset = pcInfo.m_Data.nRemainChallengeReset;
		ChallengeRemainCashReset = pcInfo.m_Data.nRemainChallengeReset_Cash;
		ChallengeUserCards.Clear();

		foreach (_ChallengeCard card in pcInfo.m_ChallengeMission.UsedCards)
		{
			// Dictionary.Add throws on a repeated card info index, so the snapshot is expected to
			// hold each used card once. The same holds for the daily, weekly and explore
			// dictionaries below.
			ChallengeUserCards.Add(card.nPlayerCardInfoIdx, new ChallengeCardData(card));
		}
		ChallengeScores.Clear();
		ChallengeScores.AddRange(pcInfo.m_ChallengeMission.BestScores);
		// Pads the score list with zeros until it has ChallengeStageEnd entries, so per-stage
		// lookups have a value to read.
		while (ChallengeScores.Count < GlobalVariables.ChallengeStageEnd)
		{
			ChallengeScores.Add(0);
		}
		ChallengeBestScore = pcInfo.m_ChallengeMission.nBestScore;
		ChallengeInfoKey = pcInfo.m_ChallengeMission.szChallengeInfoKey;

		RaidRoom = new SimpleRaidRoomData(pcInfo.m_Data.RaidRoom);
		
		Achievements.Clear();
		foreach (_Achievement achievement in pcInfo.m_Achievementz.Values)
		{
			Achievements.Add(achievement.nIdx);
		}

		DailyAchievements.Clear ();
		foreach (_UserDailyWeeklyAchievement dailyA in pcInfo.m_DailyAchievementz.Values) {
			DailyAchievements.Add(dailyA.nIdx, dailyA.bClear);
		}

		WeeklyAchievements.Clear ();
		foreach (_UserDailyWeeklyAchievement weeklyA in pcInfo.m_WeeklyAchievementz.Values) {
			WeeklyAchievements.Add(weeklyA.nIdx, weeklyA.bClear);
		}

		// 업적 달성 알림
		for (int i = 0; i < GameData.achievements.Size; ++i)
		{
			// The loop index is both the table lookup index and the key in
			// achievementSatisfiedDict.
			AchievementInfozData achievement = GameData.achievements.GetAcheievement(i);
            
            if (achievement.nType == 0)
                continue;

			bool isSatisfied = AchievementHelper.AchievementConditionSatisfied(achievement);

			// The first time an index is seen, its state is only recorded. That avoids notifying
			// for achievements that were already satisfied at login.
			if (!achievementSatisfiedDict.ContainsKey(i))
			{
				achievementSatisfiedDict.Add(i, isSatisfied);
			}
			else 
			{
				// Notifies only on a false-to-true change. An entry is never reset to false, so
				// each achievement is announced at most once per session.
				if (!achievementSatisfiedDict[i] && isSatisfied)
				{
					achievementSatisfiedDict[i] = true;
					if (CommonUI.Instance != null)
						CommonUI.Instance.AchievementNoti.ShowAchievement(i);
				}
			}
		}
	   

		PlayerTitles.Clear();
		foreach (_PlayerTitle title in pcInfo.m_PlayerTitlez.Values)
		{
			PlayerTitles.Add(title.nIdx);
		}

		Girls.Clear();
		foreach( _Girl girl in pcInfo.m_Girlz.Values )
		{
			int keyTemp = girl.nGirlIdx;
			// A repeated girl index is logged, and the later entry replaces the earlier one
			// through the indexer.
			if( Girls.ContainsKey(keyTemp) )
				DebugEx.LogError("girl Idx duplication error");
			
			Girls[girl.nGirlIdx] = girl;
		}

		ExploreMissions.Clear();
		ExploreCards.Clear();
		foreach (_ExploreMission mission in pcInfo.m_ExploreMission.Values)
		{
			ExploreMissions.Add(mission.nIdx, new ExploreData(mission));
			// ExploreCards keeps the inventory index of each card in use, one per explore mission,
			// in the order the snapshot lists them.
			ExploreCards.Add(mission.nUseCardInvenIdx);
		}

		ReqPVPMissions.Clear();
		AcceptPVPMissions.Clear();
		ResultPVPMissions.Clear();
		foreach (_PVPMission mission in pcInfo.m_Req_PVP_Mission.Values)
		{
			ReqPVPMissions.Add(new PVPMissionData(mission,0));
		}
		foreach (_PVPMission mission in pcInfo.m_Accept_PVP_Mission.Values)
		{
			AcceptPVPMissions.Add(new PVPMissionData(mission,1));
		}
		foreach (_PVPMission mission in pcInfo.m_Result_PVP_Mission.Values)
		{
			ResultPVPMissions.Add(new PVPMissionData(mission,2));
		}

		BuyIAPInfo.Clear();
		foreach (_BuyIAPInfo data in pcInfo.m_BuyIAPInfo.Values)
		{
			BuyIAPInfo.Add(new BuyIAPInfoData(data));
		}

		CardPieceManager.Clear();
		foreach (_CardPiece itemInfo in pcInfo.m_CardPieceMgr.Values)
		{
			CardPieceManager.Add(new CardPieceData(itemInfo));
		}

		UseItemList.Clear();
		foreach (_UseItem itemInfo in pcInfo.m_UseItem.Values)
		{
			UseItemList.Add(new UseItemData(itemInfo));
		}

		MakeCharacterTime = pcInfo.nMakeCharaterTime;

		UpdateOperationBase(pcInfo.m_OperationBaseInfo);
		UpdateFleet(pcInfo.m_FleetInfo);

		// Reloads the local bomb counters from PlayerPrefs, since the fresh item amounts may make
		// them need adjusting.
		LoadTemporaryUserData();
		
		__initialized = true;
		
		OnChanged();
	}

	/// <summary>
	/// Matches by nickname, not by id.
	/// </summary>
	public bool IsFriendRequestingPvP(FriendData friendData)
	{
		PVPMissionData data = ReqPVPMissions.Find(delegate(PVPMissionData x) {
			return x.nickName == friendData.nickName;
		});
		
		if (data != null)
			return true;

		return false;
	}

	/// <summary>
	/// Copies the level, time and reward count, then rebuilds the reward list in place so the
	/// OperationBaseInfo object stays the same.
	/// </summary>
	public void UpdateOperationBase(_OperationBaseInfo operationBaseInfo)
	{
		OperationBaseInfo.Level = operationBaseInfo.nLevel;
		OperationBaseInfo.OperationBaseTime = operationBaseInfo.OperationBaseTime;
		OperationBaseInfo.NowRewardNum = operationBaseInfo.nNowRewardNum;

		OperationBaseInfo.Rewardz.Clear();
		foreach ( _OperationBaseInfo._Rewardz temp in operationBaseInfo.Rewardz)
		{
			OperationBaseInfo.Rewardz.Add(new _UserOperationBaseInfo._Rewardz(temp.nRewardType,temp.nRewardItemInfoIdx,temp.nEventValue));
		}
	}
	
	public void UpdateFleet(_UserFleetInfo userFleetInfo)
	{
		m_UserFleetInfo.nIdx = userFleetInfo.nIdx;
		m_UserFleetInfo.szName = userFleetInfo.szName;
		m_UserFleetInfo.bIsJoinApply = userFleetInfo.bIsJoinApply;
		m_UserFleetInfo.nLastLeaveTime = userFleetInfo.nLastLeaveTime;
	}
	
	/// <summary>
	/// Returns 0 for unknown cards and for cards with no piece requirement. Otherwise it returns
	/// the stored piece amount, or 0 if no entry exists.
	/// </summary>
	public int GetNumCardPiece(int cardInfoIdx)
	{
		PlayingCardInfozData playCardData = GameData.playingCards.GetPlayingCard(cardInfoIdx);
		if( playCardData == null )
			return 0;
		
		if( playCardData.nCompletePiece <= 0 )
			return 0;
		
		for(int i = 0; i < CardPieceManager.Count; i++)
		{
			if( CardPieceManager[i].PlayerCardInfoIdx == cardInfoIdx )
				return CardPieceManager[i].Amount;
		}
		return 0;
	}
	
	/// <summary>
	/// True when the stored pieces reach the card's requirement: with nCompletePiece 50, an amount
	/// of 50 passes and 49 does not.
	/// </summary>
	public bool CanUseCardPiece(int cardInfoIdx)
	{
		PlayingCardInfozData playCardData = GameData.playingCards.GetPlayingCard(cardInfoIdx);
		if( playCardData == null )
			return false;
		
		if( playCardData.nCompletePiece <= 0 )
			return false;
		
		for(int i = 0; i < CardPieceManager.Count; i++)
		{
			if( CardPieceManager[i].PlayerCardInfoIdx == cardInfoIdx )
			{
				if( CardPieceManager[i].Amount >= playCardData.nCompletePiece )
					return true;
				else
					return false;
			}
		}
		return false;
	}

	/// <summary>
	/// Recommended friends with a negative leader card index are left out.
	/// </summary>
	public void SetFriendRecommend(List<_Friend> recommends)
	{
		FriendRecommend.Clear();
		foreach (_Friend friend in recommends)
		{
			FriendData data = new FriendData(friend);
			if(data.leaderCardIdx >= 0)
				FriendRecommend.Add(data);
		}
	}

	/// <summary>
	/// With a girl record, the grade comes from her favor. The result is null at the top grade;
	/// otherwise it is the first scenario event of that grade whose "nIdx{n}" key is absent from
	/// her event record. Without a record, it is the first grade-1 event, and only if the player
	/// owns a card linked to that girl.
	/// </summary>
	public GirlEventInfozData GirlScenarioData (int girlIdx)
	{
		if( Girls.ContainsKey(girlIdx) )
		{
			_Girl girl = Girls[girlIdx];
			
			int curFavor = girl.nFavor;
			
			int curGrade = GameData.girlFavorabilties.GetGrade(curFavor);
			
			if( curGrade >= GameData.girlFavorabilties.Grademax )
				return null;
			
			List<GirlEventInfozData> scenList = GameData.girlEvents.GetEventForScenario(girlIdx, curGrade);
			
			for( int i = 0; i < scenList.Count; i++ )
			{
				string key = string.Format("nIdx{0}", scenList[i].nIdx);
				if( !girl.GirlEvent.ContainsKey(key) )
				{
					return scenList[i];
				}
			}
			
			return null;
		}
		else
		{
			bool haveCard = false;
			for( int i = 0; i < Cards.Count; i++)
			{
				PlayingCardInfozData cardData = GameData.playingCards.GetPlayingCard(Cards[i].cardInfoIdx);
				if( cardData != null && cardData.nGirlIdx == girlIdx)
				{
					haveCard = true;
				}
			}
			
			if( !haveCard )
				return null;
			
			List<GirlEventInfozData> scenList = GameData.girlEvents.GetEventForScenario(girlIdx, 1);
			if( scenList.Count > 0 )
				return scenList[0];
		}
		
		return null;
	}

	static UserData instance;

	/// <summary>
	/// Created on first access. All callers share this one object, and UpdateData refills it
	/// instead of replacing it.
	/// </summary>
	public static UserData Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new UserData();
			}
			
			return instance;
		}
	}

	void OnChanged()
	{
		for (int i = 0; i < OnChangeDelegate.Count; ++i)
		{
			OnChangeDelegate[i]();
		}
	}

	/// <summary>
	/// Unlike UpdateData, this does not compare ranks, so the rank-up flag is not set here.
	/// </summary>
	public void SetExp(int exp)
	{
		Exp = exp;
		
		OnChanged();
	}
	
	public void SetMoney(int money)
	{
		Money = money;
		
		OnChanged();
	}
	
	/// <summary>
	/// Returns the inventory index of the first card with this card info index, or -1.
	/// </summary>
	public int GetInvenIdxByCardIdx (int cardIdx)
	{
		for (int i = 0; i < Cards.Count; i++)
		{
			if ( Cards[i].cardInfoIdx == cardIdx)
				return Cards[i].invenIdx;
		}

		return -1;
	}
	
	public int GetInvenIdxByBaseCardIdx (int cardIdx)
	{
		for (int i = 0; i < Cards.Count; i++)
		{
			PlayingCardInfozData data = GameData.playingCards.GetPlayingCard(Cards[i].cardInfoIdx);
			if ( data.nBaseCardIdx == cardIdx)
				return Cards[i].invenIdx;
		}
		
		return -1;
	}

	/// <summary>
	/// Among owned cards sharing a base card, prefers the highest nSubStar and then the highest
	/// exp. For two 3-star cards with exp 100 and 250, the 250 card wins.
	/// </summary>
	public int GetInvenIdxByBaseCardIdx_Best(int cardIdx)
	{
		List<int> cardIndexes = new List<int>();
		
		for (int i = 0; i < Cards.Count; i++)
		{
			PlayingCardInfozData data = GameData.playingCards.GetPlayingCard(Cards[i].cardInfoIdx);
			if (data.nBaseCardIdx == cardIdx)
				cardIndexes.Add(i);
		}

		if (cardIndexes.Count == 0)
			return -1;

		if (cardIndexes.Count == 1)
			return Cards[cardIndexes[0]].invenIdx;

		cardIndexes.Sort(delegate(int a, int b) {
			PlayingCardInfozData data1 = GameData.playingCards.GetPlayingCard(Cards[a].cardInfoIdx);
			PlayingCardInfozData data2 = GameData.playingCards.GetPlayingCard(Cards[b].cardInfoIdx);
			
			if (data1.nSubStar > data2.nSubStar)
				return -1;
			
			if (data1.nSubStar < data2.nSubStar)
				return 1;

			return -Cards[a].exp.CompareTo(Cards[b].exp);
		});

		return Cards[cardIndexes[0]].invenIdx;
	}

	public bool IsAllCleardStage( int nTheStageId )
	{
		return true;
	}

	/// <summary>
	/// True when the friend has no help record or the cooldown has strictly passed. A recent entry
	/// makes it false.
	/// </summary>
	public bool CheckCooltime(FriendData friendData)
	{
		for (int i = 0; i < FriendHelps.Count; ++i)
		{
			if (FriendHelps[i].id == friendData.id)
			{
				if (LAUtils.CurrentEpoch1000 - FriendHelps[i].coolTimeTick > GameData.globals.FriendHelpCooltimeTick)
				{
					DebugEx.Log("++++ Passed unused friend. (" + friendData.id + ") ++++");
					return true;
				}
				else
				{
					DebugEx.Log(">>>> Filtered used friend. (" + friendData.id + ") <<<<");
					return false;
				}
			}
		}
		return true;
	}

	public bool IsLockedCard(int key)
	{
		for (int i = 0; i < Cards.Count; ++i)
		{
			if (Cards[i] != null && Cards[i].invenIdx == key && Cards[i].locking == true)
				return true;
		}
		
		return false;
	}
	
	bool __initSync = false;
	
	public bool initSync
	{
		get{
			return __initSync;
		}
	}

	/// <summary>
	/// __usedIngameBomb counts local bomb uses not yet reported to the server.
	/// __usedIngameBombAdditional counts uses made while a report is in flight.
	/// </summary>
	int __usedIngameBomb = 0;
	int __usedIngameBombAdditional = 0;
	bool __waitProcIngameBomb = false;
	static readonly string UsedIngameBombPrefKey = "UsedIngameBombPref";
	static readonly string UsedIngameBombAdditionalPrefKey = "UsedIngameBombAdditionalPref";

	public int usedIngameBomb
	{
		get{
			return __usedIngameBomb + __usedIngameBombAdditional;
		}
	}
	
	/// <summary>
	/// Item 22 goes to GetNumItemBomb, which subtracts local unreported uses from the server
	/// amount. Other items return their raw amount or 0.
	/// </summary>
	public int GetNumItem(int itemInfoIdx)
	{
		if( itemInfoIdx == 22 )
			return GetNumItemBomb();
		
		UserItemData item = GetItem(itemInfoIdx);
		if( item != null )
		{
			return item.Amount;
		}
		return 0;
	}
	
	public int GetNumItemBomb()
	{
		UserItemData item = GetItem(22);
		int get_num;
		
		if ( item != null)
		{
			get_num = item.Amount - __usedIngameBomb - __usedIngameBombAdditional;
		}
		else
		{
			get_num = 0;
		}
		return get_num;
	}
	
	/// <summary>
	/// New uses go to the additional counter while a report is pending, so the in-flight count
	/// stays unchanged. The counters are saved at once so uses survive a restart.
	/// </summary>
	public bool UseItemBomb()
	{
		if(GetNumItemBomb() > 0)
		{
			if (__waitProcIngameBomb)
			{
				__usedIngameBombAdditional++;
			}
			else
			{
				__usedIngameBomb++;
			}
			
			SaveTemporaryUserData();
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Called after the server accepts a report. The reported uses are already in the item amount,
	/// so uses made during the request become the new pending count.
	/// </summary>
	void PostProcTemporaryUserData()
	{
		__usedIngameBomb = __usedIngameBombAdditional;
		__usedIngameBombAdditional = 0;
		
		SaveTemporaryUserData();
		
		__waitProcIngameBomb = false;
	}

	public bool LoadTemporaryUserData()
	{		
		// Keys join channel, app, login key and a suffix, which keeps counters apart for each
		// account and build.
		__usedIngameBomb = PlayerPrefs.GetInt(
													 Protocol.GetChannelName() +
													 Protocol.GetAppName() +
													 Protocol.LoginKey +
													 UsedIngameBombPrefKey, 0);
		__usedIngameBombAdditional = PlayerPrefs.GetInt(
														Protocol.GetChannelName() +
														Protocol.GetAppName() +
														Protocol.LoginKey +
														UsedIngameBombAdditionalPrefKey, 0);

		// With no report pending, both counters fold into one pending count: 2 and 1 become 3 and
		// 0.
		if (!__waitProcIngameBomb)
		{
			__usedIngameBomb += __usedIngameBombAdditional;
			__usedIngameBombAdditional = 0;
		}
		SaveTemporaryUserData();

		return true;
	}
	
	public bool SaveTemporaryUserData()
	{
		PlayerPrefs.SetInt				(Protocol.GetChannelName()+ Protocol.GetAppName() + Protocol.LoginKey + UsedIngameBombPrefKey, __usedIngameBomb);
		PlayerPrefs.SetInt				(Protocol.GetChannelName()+ Protocol.GetAppName() + Protocol.LoginKey + UsedIngameBombAdditionalPrefKey, __usedIngameBombAdditional);
		
		return true;
	}

	/// <summary>
	/// Reports the pending bomb uses in one request and marks a report as pending. If the response
	/// is missing or unsuccessful, PostProcTemporaryUserData is not called and the pending flag
	/// stays set.
	/// </summary>
	public void ProcTemporaryUserData()
	{
		if (__usedIngameBomb > 0)
		{
			__waitProcIngameBomb = true;
			
			UserItemData bomb = GetItem(22/*BombId*/);
			// Without a bomb item there is nothing to report, so the pending count is dropped and
			// initSync is set.
			if (bomb == null || __usedIngameBomb <= 0)
			{
				__initSync = true;
				
				__usedIngameBomb = 0;
				
				return;
			}
			
			LoadingSpinner.Instance.Show();
			
			NetworkManager.UseItem(bomb.Idx, __usedIngameBomb, delegate(Protocol p) {
				
				LoadingSpinner.Instance.Hide();
				
				var packet = p as MSGSM_Use_Item;
				
				if (packet != null && packet.MSGHeader.bResult)
				{
					PostProcTemporaryUserData();
				}
			});
		}
	}

}
