/*
 * Declares the game's shared global enumerations, covering achievement, gift and reward kinds,
 * shop items, passive skills, tutorials and the MSG message codes. Most members have explicit
 * integer values, some with gaps, negative sentinels such as -1, or catch-all values like 99. The
 * rest use implicit numbering from 0. Explicit values stay fixed if members are reordered, but in
 * an implicitly numbered enum, inserting a member renumbers every member after it. MSG lists each
 * CM_ code beside its SM_ counterpart, which is usually one higher.
 */
using System;

//! 업적 타입
public enum AchievementType
{
    /// <summary>
    /// Values run without gaps from 0 to 11 in declaration order, and Hide, at zero, is also what
    /// an uninitialised field of this type holds.
    /// </summary>
    Hide = 0,
    QuestClear = 1,
    InviteBuddy  = 2,
    AddBuddy = 3,
	BigSuccessUpgrade = 4,
    GreateSuccessUpgrade = 5,
    Evolution = 6,
	Upgrade	= 7,
    Gacha = 8,
    Ghem = 9,
    UseExtendCardInven = 10,
    Attend = 11,
};

//! 보스 패턴 타입
public enum BossBulletPatternType
{
	/// <summary>
	/// Only 0 and 1 are defined, so Bullet is the default value of this type.
	/// </summary>
	Bullet = 0,
	Laser = 1,
}

/// <summary>
/// Members after Full are numbered implicitly, so FormationPanel is 1 and ChallengeDeckPanel is 5;
/// inserting a member between them shifts every later value.
/// </summary>
public enum CardListSize
{
    Full = 0,
    FormationPanel,
    SelectPanel,
    SalePanel,
    SelectWithBtnPanel,
    ChallengeDeckPanel
};

/// <summary>
/// NONE is explicitly 0 and the codes after it follow implicitly, so KRW is 1 and GBP is 5.
/// </summary>
public enum CurrencyCode
{
    NONE =0,
    KRW,
    JPY,
    USD,
    EUR,
    GBP
};

//! 일일/주간 업적 타입
public enum DailyWeeklyAchievementType
{
    /// <summary>
    /// Values count up from 0 to 25 but skip 21, so Ghem is 22 and CardSell is 25; casting 21 to
    /// this type gives an unnamed value.
    /// </summary>
    Hide = 0,
    NormalMissionClear = 1,
    SpecialMissionClear = 2,
    CreateRoomRaidMission = 3,
    RaidMissionClear = 4,
    ChallengeMissionClear = 5,
    AddStar = 6,
    KillEnemyPlane = 7,
    BuddyHelp = 8,
    SendFP = 9,
    Upgrade = 10,
    Evolution = 11,
    KeepAliveReward = 12,
    FPGacha = 13,
    PremiumGacha = 14,
    GirlDate = 15,
    GirlPresent = 16,
    ExploreClear = 17,
    PVPClear = 18,
    KillBoss = 19,
    AllCard = 20,
    Ghem = 22,
    DailyAchievementAllClear = 23,
    WeeklyAchievementAllClear = 24,
    CardSell = 25
};

//! 이지타입
public enum EasingType
{
    /// <summary>
    /// Explicit values run from 0 to 6, with Sine at 2 between Linear and the polynomial easings
    /// Quadratic through Quintic.
    /// </summary>
    Step = 0,
    Linear = 1,
    Sine = 2,
    Quadratic = 3,
    Cubic = 4,
    Quartic = 5,
    Quintic = 6,
};

//! 속성
public enum Elemental
{
    /// <summary>
    /// None is -1 and All is 0, so the colour members start at 1 and the three prefixed members
    /// take 6 to 8; a default field holds All, not None.
    /// </summary>
    None = -1,
    All = 0,
    Red = 1,
    Green = 2,
    Blue = 3,
    Purple = 4,
    Yellow = 5,
    Z_Bronze = 6,
    W_Silver = 7,
    X_Gold = 8
};

//! 보스 이동 패턴 종류
public enum EnemyBossMovingType
{
	/// <summary>
	/// Implicitly numbered 0, 1 and 2, so Patrol is the default.
	/// </summary>
	Patrol,		//<! 고정 위치 순찰
	RandomSpot,	//<! 무작위 위치 순찰,
	KeepPrev	//<! 시작 당시 위치를 중심으로 순찰
};

//! 보스 페이즈 전이 조건 타입
public enum EnemyPhaseTransitionConditionType
{
	/// <summary>
	/// Implicit values 0 to 6 follow declaration order, and None at 0 is what an unset condition
	/// holds.
	/// </summary>
	None,			//<! 없음(with _nextPhase)
	HPPercent,		//<! HP퍼센트, 
	PhaseStart,		//<! 페이즈 시작 후, 
	WaveStart,		//<! 웨이브 시작 후, 
	EndMovingPattern,	//<! 이동패턴 종료 후
	EndAttack,		//<! 공격 종료 후, 
	EndSkill		//<! 스킬 종료 후
};

//! 적 종류
public enum EnemyType
{
    /// <summary>
    /// Basic is 0, MidBoss 1 and Boss 2, all numbered implicitly.
    /// </summary>
    Basic,
	MidBoss,
    Boss
};

//! Flleet Member Type
public enum Fleet_MemberType
{
	/// <summary>
	/// Values are sparse (-1, 0, 1, 10, 90 and 100) with unused numbers between them, and Master at
	/// 0 is the default.
	/// </summary>
	Fleet_MemberType_Fire = -1,
	Fleet_MemberType_Master = 0,
	Fleet_MemberType_SubMaster = 1,
	Fleet_MemberType_Member = 10,
	Fleet_MemberType_Newbie = 90,
	Fleet_MemberType_Waiting = 100
};

public enum FriendHelperType
{
	/// <summary>
	/// Recommend is -1 and None is 3, the highest value, while Friend is 0, so a default field
	/// holds Friend.
	/// </summary>
	Recommend = -1,
	Friend = 0,
	GhemHelper = 1,
	CashHelper = 2,
	None = 3
}

public enum FriendMenuBtn
{
    /// <summary>
    /// Implicit values 0 to 2.
    /// </summary>
    FriendList,
    RequestAccept,
    SearchFriend
};

public enum GiftType
{
    /// <summary>
    /// Values fall in clusters: 0, then 10 to 11, 20 to 26, 28 to 48, and finally 99 and 999. No
    /// member has 27, so casting 27 gives an unnamed value.
    /// </summary>
    None = 0,
    LoginEvent = 10,
    KeepAlive = 11,
    RaidParticipation = 20,
    RaidLastAttack = 21,
    RaidScoreFirst = 22,
    RaidFail = 23,
    Explore = 24,
    PVPReward = 25,
    RandomPVPReward = 26,
	VIPBonusCash = 28,
    TimeEvent = 29,
    FixedMonthlyPay = 30,   //!< 고정급여지급
    Package = 31,
    SourceIdx_Coupon = 32,
    OrderOfArrival = 33,
    BugFix = 34,
    GameInstall = 35,
    OperationBaseBonus = 36,
    HiddenQuestReward = 37,
    ChallengeAddedReward = 38,
	RaidTeamReward = 39,
	RankUp = 40,
    SteamDLC = 41,
    Raid = 42,
    RaidTicket = 43,
    RaidHard = 44,
    RaidHardTicket = 45,
    PVPVictory = 46,
    PVPDefeat = 47,
    SteamPayment = 48,
    GM = 99,	//!< 운영정책을 통한 지급
    GM2 = 999
};

public enum GirlEventType
{
    /// <summary>
    /// None is -1, so Present is 0 and is the default, with Scenario at 1 and NormalDate at 2.
    /// </summary>
    None = -1,
    Present,
    Scenario,
    NormalDate
};

//! 걸 스크립트에 들어가는 이펙트
public enum GirlScriptEffect
{
    /// <summary>
    /// The effects take 0 to 3, and Refuse is set apart at 99.
    /// </summary>
    None = 0,
    LoveHeart = 1,
    Angry = 2,
    Sassy = 3,
    Refuse = 99,
};

internal enum IngameItem
{
	/// <summary>
	/// Visible only inside the assembly. Values are 11 to 16 and 22 to 24 and none is zero, so a
	/// default field holds no named member.
	/// </summary>
	Bomb = 11,
	Resurrect = 12,
	AntiDamage = 13,
	LuckyCharm = 14,
	SuperPowerUp = 15,
	SuperMagnet = 16,
	PowerUp = 22,
	SubPowerUp = 23,
	ReduceCooltime = 24,
}

public enum ItemClass
{
	/// <summary>
	/// Uses the same numbers as RewardType for 0 to 5 and for 99, where this enum has Unknown and
	/// RewardType has None.
	/// </summary>
	Item = 0,
	Card = 1,
	Ghem = 2,
	RewardBox = 3,
	Cash = 4,
	Fp = 5,
	Unknown = 99
}

public enum ItemType
{
	/// <summary>
	/// Implicit values 0 to 5, starting with Coin.
	/// </summary>
	Coin,
	Bomb,
	Levelup,
	SubWeapon,
	Magnet,
	Shield
};

public enum Language
{
    /// <summary>
    /// Explicit values 0 to 9, with Korean first.
    /// </summary>
    Korean = 0,
    Japanese = 1,
    English = 2,
    Chinese = 3,
    Russian = 4,
    Thai = 5,
    Vietnamese = 6,
    Indonesia = 7,
    Turkey = 8,
    Deutsch = 9
};

//! 로딩타입
public enum LoadingType
{
    BundleDownload = 0,     //!< 번들다운로드
    AssetFromBundle = 1,    //!< 번들 에셋읽기
    LoadLevel = 2           //!< 레벨로드
}

//! 전문
public enum MSG
{
    /// <summary>
    /// Codes come in CM_ and SM_ pairs, and the SM_ code is normally the CM_ code plus one, for
    /// example CM_Login 10200 and SM_Login 10201. Feature groups sit in blocks, such as 10720 to
    /// 10781 for buddies and 14310 to 14327 for fleets.
    /// </summary>
    CM_PING_PONG = 10001,
    CM_SystemMsg = 10010,
    SM_SystemMsg = 10011,
    CM_Version = 10100,
    SM_Version = 10101,  // ACK
    CM_ServerInfo = 10110,
    SM_ServerInfo = 10111,  // ACK
    CM_Login = 10200,
    SM_Login = 10201,  // ACK
    CM_InitUserInfo = 10210,
    SM_InitUserInfo = 10211,  // ACK
    CM_Rank = 10300,
    SM_Rank = 10301,  // ACK
    CM_Use_Item = 10400,
    SM_Use_Item = 10401,  // ACK
    CM_Buddyz_Recommend = 10720,
    SM_Buddyz_Recommend = 10721,  // ACK
    CM_Buddy_Search = 10730,
    SM_Buddy_Search = 10731,
    CM_Buddy_ReqAdd = 10740,
    SM_Buddy_ReqAdd = 10741,  // ACK
    CM_Buddy_AcceptAdd = 10760,
    SM_Buddy_AcceptAdd = 10761,  // ACK
    CM_Buddy_RejectAdd = 10770,
    SM_Buddy_RejectAdd = 10771,  // ACK
    CM_Buddy_Del = 10780,
    SM_Buddy_Del = 10781,  // ACK
    /// <summary>
    /// The purchase and shop codes take 11000 to 11101.
    /// </summary>
    CM_IAP = 11000,
    SM_IAP = 11001,  // ACK
	CM_SHOP_BUY_ITEM = 11010,
	SM_SHOP_BUY_ITEM = 11011,  // ACK
	CM_SHOP_SELL_Card = 11030,
	SM_SHOP_SELL_Card = 11031,  // ACK
    CM_SHOP_BUY_GOTCHA = 11100,
	SM_SHOP_BUY_GOTCHA = 11101,  // ACK
	CM_Player_Upgrade = 11300,
	SM_Player_Upgrade = 11301,  // ACK
	CM_Player_Evolution = 11310,
	SM_Player_Evolution = 11311,  // ACK
	CM_Cardz_Set = 11400,
	SM_Cardz_Set = 11401,  // ACK
	CM_Cardz_Get = 11410,
	SM_Cardz_Get = 11411,  // ACK
	CM_NOTE_GET = 11600,
	SM_NOTE_GET = 11601,  // ACK
	CM_NOTE_SEND = 11610,
	SM_NOTE_SEND = 11611,  // ACK
	CM_GAME_Start = 11800,
	SM_GAME_Start = 11801,
	CM_GAME_RESULT = 11810,
	SM_GAME_RESULT = 11811,  // ACK
	CM_RewardBox = 11900,
	SM_RewardBox = 11901,  // ACK
	CM_CHAT_SEND = 12000,
	SM_CHAT_SEND = 12001,
	CM_Raid_Info_List = 12110,
	SM_Raid_Info_List = 12111,
	CM_Raid_Attack = 12120,
	SM_Raid_Attack = 12121,
	CM_Raid_REQ_Staus = 12122, 
	SM_Raid_REQ_Staus = 12123, 
	CM_Raid_End = 12130,
	SM_Raid_End = 12131,
	CM_Raid_Start = 12140,
	SM_Raid_Start = 12141,
	CM_Raid_Enter = 12142,
	SM_Raid_Enter = 12143,
    CM_RVR_Info = 12210,
    SM_RVR_Info = 12211,
    CM_RVR_REQ_Status = 12220,
	SM_RVR_REQ_Status = 12221,
    CM_RVR_End = 12230,
    SM_RVR_End = 12231,
	CM_RVR_Start = 12240,
	SM_RVR_Start = 12241,
	CM_Change_NickName = 12300,
	SM_Change_NickName = 12301,
	CM_Gift_Take = 12400,
	SM_Gift_Take = 12401,
	CM_All_Gift_Take = 12402,
	SM_All_Gift_Take = 12403,
	CM_Gift_Save_On_Off = 12404,
	SM_Gift_Save_On_Off = 12405,
	CM_Gift_Del = 12410,
	SM_Gift_Del = 12411,
	CM_All_Gift_Del = 12412,
	SM_All_Gift_Del = 12413,
	CM_Dev_Gift_Add = 12490,
	SM_Dev_Gift_Add = 12491,
    CM_Change_TeamNum = 12500,
    SM_Change_TeamNum = 12501,
	CM_Gift_RewardBox = 12430,
	SM_Gift_RewardBox = 12431, 
    CM_Trigger_Popup = 12600,
    SM_Trigger_Popup = 12601, 
    CM_SpecialMissionInfo = 12700,
    SM_SpecialMissionInfo = 12701,
    CM_DailyEventQuestList = 12710,
    SM_DailyEventQuestList = 12711,
    CM_ChallengeMissionUpdate = 12900,
	SM_ChallengeMissionUpdate = 12901,
	CM_ChallengeMissionReset = 13000,
	SM_ChallengeMissionReset = 13001,
	CM_ChallengeMission_Info = 13100,
	SM_ChallengeMission_Info = 13101,
	CM_Req_Archivement = 13110,
	SM_Req_Archivement = 13111,
	CM_Req_All_Archivement = 13112,
	SM_Req_All_Archivement = 13113,
    CM_UpgradeWingMan = 13114,
    SM_UpgradeWingMan = 13115,
	CM_Set_PlayerTitle = 13120,
	SM_Set_PlayerTitle = 13121,
	CM_Update_Girl = 13200,
	SM_Update_Girl = 13201,
	CM_Shop_Buy_Girl_Present = 13210,
	SM_Shop_Buy_Girl_Present = 13211,
	CM_Shop_Buy_Ghem = 13213,
	SM_Shop_Buy_Ghem = 13214,
	CM_Update_Rank = 13220,
	SM_Update_Rank = 13221,
	CM_Keep_Alive = 13300,
	SM_Keep_Alive = 13301,
	CM_GetAchievementInfoz = 13500,
	SM_GetAchievementInfoz = 13501,
	CM_CheckSpecialMission = 13600,
	SM_CheckSpecialMission = 13601,
	CM_Explore_End = 13700,
	SM_Explore_End = 13701,
	CM_Explore_Start = 13702,
	SM_Explore_Start = 13703,
	CM_PVP_Start = 13800,
	SM_PVP_Start = 13801,
	CM_PVP_Result = 13802,
	SM_PVP_Result = 13803,
    CM_PVP_Reward = 13804,
    SM_PVP_Reward = 13805,
	CM_Get_PCInfo = 13900,
	SM_Get_PCInfo = 13901,
	CM_Use_Coupon = 14000,
	SM_Use_Coupon = 14001,
	CM_ReceivedFPInfo = 14010,
	SM_ReceivedFPInfo = 14011,
	CM_UpgradeActiveSkill = 14020,
	SM_UpgradeActiveSkill = 14021,
	CM_UpgradeEvadeSkill = 14024,
	SM_UpgradeEvadeSkill = 14025,
	CM_ReqBuddyCancel = 14110,
	SM_ReqBuddyCancel = 14111,
	CM_Check_IAP = 14120,
	SM_Check_IAP = 14121,
	CM_UseSecretCard = 14122,
	SM_UseSecretCard = 14123,
	CM_UseCardPiece = 14124,
	SM_UseCardPiece = 14125,
	CM_Card_Transcend = 14126,
	SM_Card_Transcend = 14127,
	CM_AdCrossShock = 14128,
	SM_AdCrossShock = 14129,
	CM_UpgradeOperationBase = 14130,
	SM_UpgradeOperationBase = 14131,
	CM_OperationBaseReward = 14132,
	SM_OperationBaseReward = 14133,
    CM_GetOperationBase = 14134,
    SM_GetOperationBase = 14135,
    CM_ViewMovieAD = 14200,
    SM_ViewMovieAD = 14201,
	CM_Fleet_Make = 14310,
    SM_Fleet_Make = 14311,
    CM_Fleet_List = 14312,
    SM_Fleet_List = 14313,
	CM_Fleet_Join = 14314,
    SM_Fleet_Join = 14315,
    CM_Fleet_Find = 14316,
    SM_Fleet_Find = 14317,
	CM_MyFleet_Info = 14318,
	SM_MyFleet_Info = 14319,
	CM_Fleet_Appoint = 14320,
	SM_Fleet_Appoint	= 14321,
	CM_Fleet_SetNotice = 14322,
	SM_Fleet_SetNotice = 14323,
	CM_Fleet_ApplyReqJoin = 14324,
	SM_Fleet_ApplyReqJoin = 14325,
    CM_Fleet_Leave = 14326,
    SM_Fleet_Leave = 14327,
    CM_Req_SteamPurchase = 14400,
    SM_Res_SteamPurchase = 14401,
    CM_Req_SteamPurchaseApply = 14402,
    SM_Res_SteamPurchaseApply = 14403,
    /// <summary>
    /// The Dev-prefixed codes run from 80000 to 80301, well above the regular range, which ends at
    /// 14403.
    /// </summary>
    CM_Dev_500_MSG = 80000, // 개발 메시지 보내보기
    SM_Dev_500_MSG = 80001,
	CM_Dev_Client_BugReport = 80010, // 버그 리포트
	SM_Dev_Client_BugReport = 80011,
    CM_Dev_Mail_Client = 80100, // 개발 메일
    SM_Dev_Mail_Client = 80101,
    CM_Dev_Infoz_All_Reload = 80200,
    SM_Dev_Infoz_All_Reload = 80201,  // ACK
    CM_Dev_Infoz0_Reload = 80210,
    SM_Dev_Infoz0_Reload = 80211,  // ACK
    CM_Dev_Infoz1_Reload = 80220,
    SM_Dev_Infoz1_Reload = 80221,  // ACK
    CM_Dev_Infoz2_Reload = 80230,
	SM_Dev_Infoz2_Reload = 80231,  // ACK
    CM_Dev_SetCash = 80300, // dev cash/VIP set (Dev_CheatManager); next free id after the reloads
    SM_Dev_SetCash = 80301,  // ACK

	/// <summary>
	/// The GM codes use the 90000 range, from 90400 to 91601.
	/// </summary>
	CM_GM_GetRaidInfo = 90400, // GM레이드정보
	SM_GM_GetRaidInfo = 90401,
	CM_GM_UpdateRaidInfo = 90500,
	SM_GM_UpdateRaidInfo = 90502,

	CM_GM_GetRVRInfo = 90800,
	SM_GM_GetRVRInfo = 90801,
	CM_GM_UpdateRVRInfo = 90900,
	SM_GM_UpdateRVRInfo = 90901,

	CM_GM_GetSpecialMissionInfo = 91400, // GM 식정보 
	SM_GM_GetSpecialMissionInfo = 91401,

	CM_GM_GetLoginEventInfo = 91600,
	SM_GM_GetLoginEventInfo = 91601
};

//! 메인메뉴탭
public enum MainMenuTab
{
    /// <summary>
    /// Implicit values, from Main at 0 to Etc at 5.
    /// </summary>
    Main = 0,
    Hangar,
    Shop,
    Gacha,
    Friend,
    Etc
};

//! 미션 종류
public enum MissionType
{
    /// <summary>
    /// Story is 0 and the rest follow implicitly, ending with HardMission at 8.
    /// </summary>
    Story = 0,
    Raid,
    RVR,
    Challenge,
    SpecialMission,
    PVP,
	Tutorial,
	Arbeit,
	HardMission
};


//! Pvp 타입
public enum PVPType
{
    /// <summary>
    /// Buddy is 0 and Random is 1, both set explicitly.
    /// </summary>
    Buddy = 0,
    Random = 1,
}


//! 패키지팝업타입
public enum PackagePopupType
{
	/// <summary>
	/// Only the first member has an explicit value, so MonthlyPayment is 1, Package33 is 2,
	/// Package11 is 3 and Notice is 4; the numbers in the names are not the values.
	/// </summary>
	Package55 = 0, //!< 구 무기점검 복구 패키지
	MonthlyPayment, //!< 월 정기급여 패키지
	Package33, //!< 구 레벨업 마일리지패키지(현재 마일리지패키지)
	Package11, //!< 구 초보자 패키지(현재 초보자 VIP패키지)
	Notice //!< 공지사항
};

//! 패시브 스킬 타입
public enum PassiveSkillType
{
	/// <summary>
	/// Values are grouped by tens (1 to 4, 11, 21, 31 to 33, 41 to 42, 51 to 52, 61 to 64, 71 and
	/// 81 to 83), with None at 0.
	/// </summary>
	None = 0,

	NormalDamage = 1,	//!< 일반 공격력 강화
	BombDamage = 2,		//!< 폭탄 공격력 강화
	CriticalDamage = 3,	//!< 치명타 데미지 강화
	SubWeaponDamage = 4,	//!< 서브무기 공격력 강화

	CriticalChance = 11,	//!< 치명타 발동 확률

	AllDamageAndDamagePerCrash = 21,	//!< 전체 공격력 강화 및 중복

	SubWeaponDuration = 31,	//!< 서브무기 지속시간 연장
	ShieldDuration = 32,	//!< 보호막 지속시간 연장
	MagnetDuration = 33,	//!< 마그넷 지속시간 연장

	BombGetNum = 41,	//!< 폭탄 획득 개수 강화
	PowerUpGetNum = 42,	//!< 파워업 획득 개수 강화

	BombInitNum = 51,	//!< 폭탄 초기 개수 강화
	PowerUpInitNum = 52,	//!< 파워업 초기 레벨 강화

	AutoBomb = 61,	//!< 자동 폭탄
	FullMagnet = 62, //!< 자력 강화
	ShieldStart = 63, //!< 실드 스테이지 시작
	AllSubWeapon = 64, //!< 다탄두 강화

	Revival = 71,	//!< 기본무기 강화 및 부활

	GainGhem = 81,	//!< 제뎀 강화
	GainExp = 82,	//!< 경험치 증가
	GainStar = 83,	//!< 별 획득량 증가
};

//! 기체 타입
public enum PlaneType
{
	/// <summary>
	/// Explicit values 0 to 6 in declaration order.
	/// </summary>
	SF = 0,
	NF = 1,
	PF = 2,
	AC = 3,
	SC = 4,
	MB = 5,
	DB = 6
}

//! 소유 카드 정렬 기준
public enum PlayingCardSortType {
	/// <summary>
	/// GetTime is 0 and the rest count up implicitly to Locking at 10. The _NA members still hold 5
	/// and 8, so removing them would shift every later value.
	/// </summary>
	GetTime = 0,
	Star,
	Elemental,
	Type,
	Level,
	AttackType_NA,
	Attack,
	SalePrice,
	Index_NA,
	EnchantExp,
    Locking
}

//! 리소스 타입
public enum ResourceType
{
	 /// <summary>
	 /// A single member, Background, at 0.
	 /// </summary>
	 Background = 0
}

//! 계산 결과의 종류
public enum ResultType
{
	/// <summary>
	/// LOSE is 0, so a default result reads as a loss; WIN is 1, DRAW 2 and NOTACCEPT 3.
	/// </summary>
	LOSE = 0,
	WIN = 1,
	DRAW = 2,
	NOTACCEPT = 3
};

//! 보상 타입
public enum RewardType
{
	/// <summary>
	/// FP is 5 and None is 99, so a default field holds Item, not None.
	/// </summary>
	Item = 0,
	Card = 1,
	Ghem= 2,
	RewardBox = 3,
	Cash = 4,
	FP = 5,
	None = 99
}

//! 정렬 타입
public enum SORT_TYPE
{
	/// <summary>
	/// INIT is -1, and each _UP value is its _DOWN counterpart plus 3, for example NAME_DOWN 0 and
	/// NAME_UP 3.
	/// </summary>
	INIT = -1,
	NAME_DOWN = 0,
	LASTLOGINTIME_DOWN = 1,
	RANK_DOWN = 2,
	NAME_UP = 3,
	LASTLOGINTIME_UP = 4,
	RANK_UP = 5
}

//! 카드 상점 아이템 구분자
public enum ShopItemType
{
    /// <summary>
    /// Values do not follow declaration order: ExpandCardDeck_3 is 96, while _4 and _5 are 62 and
    /// 63. Bundles of 1, 5 and 10 take three consecutive values each, for example Bomb 8 to 10.
    /// ExpandTrainingDeck_2 to _6 fill 26 to 30, GameContinue uses 41 to 45, and Unknown is
    /// 99999999.
    /// </summary>
    Stamina = 0,
    ExpandCardDeck_3 = 96,	//3,4,5
    ExpandCardDeck_4 = 62,
    ExpandCardDeck_5 = 63,
	ExpandHangar = 1,
	ExpandFriend = 2,
    Bomb_1 = 8,
    Bomb_5 = 9,
    Bomb_10 = 10,
    Resurrect_1 = 11,
    Resurrect_5 = 12,
    Resurrect_10 = 13,
    Shield_1 = 14,
    Shield_5 = 15,
    Shield_10 = 16,
	LuckyCharm_1 = 17,
	LuckyCharm_5 = 18,
	LuckyCharm_10 = 19,
	SuperPowerUp_1 = 20,
	SuperPowerUp_5 = 21,
	SuperPowerUp_10 = 22,
	SuperMagnet_1 = 23,
	SuperMagnet_5 = 24,
	SuperMagnet_10 = 25,
	ExpandTrainingDeck_2 = 26,
	ExpandTrainingDeck_3 = 27,
	ExpandTrainingDeck_4 = 28,
	ExpandTrainingDeck_5 = 29,
	ExpandTrainingDeck_6 = 30,
	PowerUp_1 = 31,
	PowerUp_5 = 32,
	PowerUp_10 = 33,
	SubPowerUp_1 = 34,
	SubPowerUp_5 = 35,
	SubPowerUp_10 = 36,
	ReduceCooltime_1 = 37,
	ReduceCooltime_5 = 38,
	ReduceCooltime_10 = 39,
    GameContinue_1 = 41,
    GameContinue_2 = 42,
    GameContinue_3 = 43,
    GameContinue_4 = 44,
    GameContinue_5 = 45,
	Unknown = 99999999
}

//! 서브무기 타입
public enum SubWeapon
{
    /// <summary>
    /// None is -1 and no member has 2, so Missile is 3 instead of following Laser.
    /// </summary>
    None = -1,
    Rocket = 0,
    Laser = 1,
    Missile = 3
};

//! 탭 타입
enum Tab
{
    /// <summary>
    /// It has no access modifier, so it is internal, and RESULT is implicitly 1.
    /// </summary>
    MODE = 0,   //!< 게임모드
    RESULT      //!< 결과
}

//! 태그 이미지
public enum TagItem
{
	/// <summary>
	/// The leading commas are only layout, and values run from 0 to 5.
	/// </summary>
	NONE = 0
,	SALE = 1
,	BONUS = 2
,	HOT =3
,	NEW = 4
,	ONEPLUSONE = 5
}

//! 토큰 타입
public enum TokenType
{
	/// <summary>
	/// Implicit values 0 to 2.
	/// </summary>
	Comma,
	Quote,
	Value
}

//! 트리거 팝업 종료
public enum TriggerPopupType
{
	/// <summary>
	/// Starts at 1 with no zero member, so a default field of this type holds no named value.
	/// </summary>
	Ghem = 1,
	RaidTicket = 2,
	ChallengeReset = 3,
	RareGacha = 4,
	Stamina = 5,
}

//! 튜토리얼 타입
internal enum Tutorial
{
	/// <summary>
	/// Tutorial_None is -1, Tutorial_0 to Tutorial_13 take 0 to 13, and Tutorial_New1 jumps to 30,
	/// making Tutorial_New2 implicitly 31; 14 to 29 are unused.
	/// </summary>
	Tutorial_None = -1,

	Tutorial_0,
	Tutorial_1,
	Tutorial_2,
	Tutorial_3,
	Tutorial_4,
	Tutorial_5,
    Tutorial_6,
    Tutorial_7,
    Tutorial_8,
    Tutorial_9,
    Tutorial_10,
    Tutorial_11,
    Tutorial_12,
    Tutorial_13,

	Tutorial_New1 = 30,
	Tutorial_New2,
}

//! 튜토리얼 일부 타입
public enum TutorialType
{
	ShowText = 0,	//!< 텍스트만 보여줌. 화면 터치로 종료
	ClickBtn = 1,	//!< 버튼을 눌러 종료
	DoAction = 2,	//!< 특정 동작으로 종료
	Popup = 3,      //!< 특정 팝업 대기했다가 종료
}

//! 웹뷰 방향
public enum UniWebViewOrientation
{
	/// <summary>
	/// Portrait is 0 and LandScape is 1.
	/// </summary>
	Portrait,
	LandScape
}

//! 광고 보상 타입
public enum Video_RewardType
{
	/// <summary>
	/// None at 0 is the default, and the two rewards are 1 and 2.
	/// </summary>
	None = 0,
	Cash_Piece = 1,
	Ghem_Double = 2
}

//! 게임 상태
public enum eGameState
{
	/// <summary>
	/// Ready at 0 is the default state, and End is 3.
	/// </summary>
	Ready = 0,
	Doing = 1,
	Dead = 2,
	End = 3
}
