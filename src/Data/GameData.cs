// The game's GameData: the static holder of every table wrapper. LoadFromBundle reads each
// table from the downloaded "Infoz3" bundle (through ResourceManager, after InfozBranch renaming) and
// builds its wrapper; string tables come from the same bundle or, before the download, from Resources.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class GameData
{
	public static readonly string infozBundleName = "Infoz3";

	//! ItemInfozData.nItemType values that UserItem switches on (same numbers as ItemGameData's constants)
	public static class s_Item_Type
	{
		public const int ITEM_TYPE_HP = ItemGameData.Stamina;
		public const int ITEM_TYPE_FLIGHTCARD = ItemGameData.AddInventory;
		public const int ITEM_TYPE_FRIEND = ItemGameData.FriendSlot;
		public const int ITEM_TYPE_RAID_RESET = ItemGameData.RaidTicket;
		public const int ITEM_TYPE_CHALLENGE_RESET = ItemGameData.ChallengeTicket;
		public const int ITEM_TYPE_PLANTICKET = ItemGameData.PremiumTicket;
		public const int ITEM_TYPE_RICE = ItemGameData.GoldPiece;
	}

	public static InfozBranchGameData infozBranchs;
	public static GlobalGameData globals;
	public static LevelGameData levels;
	public static RankGameData ranks;
	public static PlayingCardGameData playingCards;
	public static MissionGameData missions;
	public static MissionValueGameData MissionValues;
	public static RaidGameData raids;
	public static ItemGameData items;
	public static ShopGameData shops;
	public static GhemGameData ghems;
	public static GachaGameData gachas;
	public static IAPGameData iaps;
	public static IAPGoogleStoreGameData IAPGoogleStores;
	public static IAPCurrency2GameData IAPCurrency2;
	public static VIPLevelGameData VIPLevels;
	public static AchievementGameData achievements;
	public static DailyAchievementGameData dailyAchievements;
	public static WeeklyAchievementGameData weeklyAchievements;
	public static DailyAchievementSchedule gInfo_dailyAchievement;
	public static WeeklyAchievementSchedule gInfo_weeklyAchievement;
	public static ActiveSkillGameData activeSkills;
	public static PassiveSkillGameData passiveSkillInfoz;
	public static EvadeSkillLevelGameData evadeSkillLevels;
	public static EnemyGameData enemies;
	public static BossCutSceneGameData bossCutScene;
	public static ExploreGameData explores;
	public static GirlGameData girls;
	public static GirlListGameData GirlListInfoz;
	public static GirlFavorabilityGameData girlFavorabilties;
	public static GirlEventGameData girlEvents;
	public static GirlEventLocationGameData girlEventLocations;
	public static GirlPresentGameData girlPresents;
	public static PopupGameData popups;
	public static PVPGameData pvps;
	public static RewardGameData rewards;
	public static RewardBoxGameData rewardBoxes;
	public static AdRewardGameData AdRewards;
	public static LoadingCardGameData LoadingCardInfoz;
	public static FleetLevelGameData _FleetLevel;
	public static SetDeckGameData setDeckGameData;
	public static TutorialGameData tutorialInfoz;
	public static UpgradeMaterialCostGameData UpgradeMaterialCosts;
	public static StageInfoz stageInfoz;

	//! 서버에서 받은 특수(하드) 미션 정보
	public static List<_SpecialMissionInfo> specialMissionInfoList = new List<_SpecialMissionInfo>();

	/// <summary>
	/// Reads every table from the Infoz bundle, which LoginUI has downloaded before it calls this.
	/// </summary>
	public static void LoadFromBundle(int infozVersion)
	{
		infozBranchs = new InfozBranchGameData(Load<InfozBranch>("InfozBranch"));
		globals = new GlobalGameData(Load<GlobalInfo>("GlobalInfo"));
		if (globals.InfozVersion != infozVersion)
			DebugEx.LogWarning(string.Format("Infoz version {0} in the bundle, {1} from the server", globals.InfozVersion, infozVersion));

		levels = new LevelGameData(Load<LevelInfoz>("LevelInfoz"));
		ranks = new RankGameData(Load<RankInfoz>("RankInfoz"));
		playingCards = new PlayingCardGameData(Load<PlayingCardInfoz>("PlayingCardInfoz"));
		missions = new MissionGameData(Load<MissionInfoz>("MissionInfoz"));
		MissionValues = new MissionValueGameData(Load<MissionValueInfoz>("MissionValueInfoz"));
		raids = new RaidGameData(Load<RaidInfoz>("RaidInfoz"));
		items = new ItemGameData(Load<ItemInfoz>("ItemInfoz"));
		shops = new ShopGameData(Load<ShopInfoz>("ShopInfoz"));
		ghems = new GhemGameData(Load<GhemInfoz>("GhemInfoz"));
		gachas = new GachaGameData(Load<GachaInfoz>("GachaInfoz"));
		iaps = new IAPGameData(Load<IAPInfoz>("IAPInfoz"));
		IAPGoogleStores = new IAPGoogleStoreGameData(Load<IAPGoogleStoreInfoz>("IAPGoogleStoreInfoz"));
		IAPCurrency2 = new IAPCurrency2GameData(Load<IAPCurrency2Infoz>("IAPCurrency2Infoz"));
		VIPLevels = new VIPLevelGameData(Load<VIPLevelInfoz>("VIPLevelInfoz"));
		achievements = new AchievementGameData(Load<AchievementInfoz>("AchievementInfoz"));
		DailyAchievementInfoz dailyInfoz = Load<DailyAchievementInfoz>("DailyAchievementInfoz");
		WeeklyAchievementInfoz weeklyInfoz = Load<WeeklyAchievementInfoz>("WeeklyAchievementInfoz");
		dailyAchievements = new DailyAchievementGameData(dailyInfoz);
		weeklyAchievements = new WeeklyAchievementGameData(weeklyInfoz);
		gInfo_dailyAchievement = new DailyAchievementSchedule(dailyInfoz);
		gInfo_weeklyAchievement = new WeeklyAchievementSchedule(weeklyInfoz);
		activeSkills = new ActiveSkillGameData(Load<ActiveSkillInfoz>("ActiveSkillInfoz"));
		passiveSkillInfoz = new PassiveSkillGameData(Load<PassiveSkillInfoz>("PassiveSkillInfoz"));
		evadeSkillLevels = new EvadeSkillLevelGameData(Load<EvadeSkillLevelInfoz>("EvadeSkillLevelInfoz"));
		enemies = new EnemyGameData(Load<EnemyInfoz>("EnemyInfoz"));
		bossCutScene = new BossCutSceneGameData(Load<BossCutSceneInfoz>("BossCutSceneInfoz"));
		explores = new ExploreGameData(Load<ExploreInfoz>("ExploreInfoz"));
		girls = new GirlGameData(Load<GirlInfoz>("GirlInfoz"));
		GirlListInfoz = new GirlListGameData(Load<FavGirlListInfoz>("FavGirlListInfoz"));
		girlFavorabilties = new GirlFavorabilityGameData(Load<FavGirlFavorabilityInfoz>("FavGirlFavorabilityInfoz"));
		girlEvents = new GirlEventGameData();
		girlEventLocations = new GirlEventLocationGameData(Load<FavGirlEventLocationInfoz>("FavGirlEventLocationInfoz"));
		girlPresents = new GirlPresentGameData(Load<FavGirlPresentInfoz>("FavGirlPresentInfoz"));
		popups = new PopupGameData(Load<PopupInfoz>("PopupInfoz"));
		pvps = new PVPGameData(Load<PVPInfoz>("PVPInfoz"));
		rewards = new RewardGameData(Load<RewardInfoz>("RewardInfoz"));
		rewardBoxes = new RewardBoxGameData(Load<RewardBoxInfoz>("RewardBoxInfoz"));
		AdRewards = new AdRewardGameData(Load<AdRewardInfoz>("AdRewardInfoz"));
		LoadingCardInfoz = new LoadingCardGameData(Load<LoadingCardInfoz>("LoadingCardInfoz"));
		_FleetLevel = new FleetLevelGameData(Load<FleetLevel>("FleetLevel"));
		setDeckGameData = new SetDeckGameData(Load<SetDeckInfoz>("SetDeckInfoz"));
		tutorialInfoz = new TutorialGameData();
		UpgradeMaterialCosts = new UpgradeMaterialCostGameData();

		stageInfoz = Load<StageInfoz>("StageInfoz");
		if (InfozHelper.Instance == null)
		{
			GameObject helper = new GameObject("InfozHelper");
			helper.AddComponent<InfozHelper>();
			UnityEngine.Object.DontDestroyOnLoad(helper);
		}
		InfozHelper.Instance.SetStageInfoz(stageInfoz);
	}

	/// <summary>
	/// A string table from the Infoz bundle; a table the bundle does not carry (the UI strings, shipped once under
	/// Resources) comes from Resources; null when neither has it.
	/// </summary>
	public static StringInfoz LoadStringInfoz(string assetName)
	{
		return LoadAsset<StringInfoz>(assetName) ?? LoadStringInfozFromResource(assetName);
	}

	/// <summary>
	/// A string table shipped with the app (Resources), usable before any bundle is downloaded.
	/// </summary>
	public static StringInfoz LoadStringInfozFromResource(string path)
	{
		return Resources.Load(path, typeof(StringInfoz)) as StringInfoz;
	}

	/// <summary>
	/// Keeps only the server's special mission entries of the chosen hard stage, ordered by nIdx, for
	/// the special quest panel that opens next.
	/// </summary>
	public static void BuildSpecialMissionInfo(int stageNum)
	{
		specialMissionInfoList.RemoveAll(info => info.nStageNum != stageNum);
		specialMissionInfoList.Sort((a, b) => a.nIdx - b.nIdx);
	}

	static T LoadAsset<T>(string assetName) where T : ScriptableObject
	{
		return ResourceManager.Instance.LoadAsset(infozBundleName, ResourceManager.GetBranchedAssetName(assetName), typeof(T)) as T;
	}

	/// <summary>
	/// A missing table is logged and replaced by an empty one, so its wrapper still answers "not found".
	/// </summary>
	static T Load<T>(string assetName) where T : ScriptableObject
	{
		T infoz = LoadAsset<T>(assetName);
		if (infoz == null)
		{
			DebugEx.LogError("Infoz not found : " + assetName);
			infoz = ScriptableObject.CreateInstance<T>();
		}
		return infoz;
	}
}
