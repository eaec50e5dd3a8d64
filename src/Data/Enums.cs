// The game's shared enums and constant holders that the scripts use but src/Enum_.cs lacks.
// Values are those the callers use; where the code compares them with table numbers, they match the
// numbers that the src tables and wrappers already use (ItemGameData, GachaGameData, Elemental, PlaneType).

//! 서비스 지역
public enum AreaCode
{
	KR = 0,
	JP = 1,
	VN = 2,
}

//! 카드 종류 (PlayingCardInfozData.nType)
public enum CardType
{
	Attack = 0,
	Barrier = 1,
	Support = 2,
	Item = 3,
}

//! 카드 속성 (PlayingCardInfozData.nElementalType, same numbers as Elemental)
public enum ElementalType
{
	Flame = 1,
	Earth = 2,
	Aqua = 3,
	Aero = 4,
	Light = 5,
}

//! 카드 구분: PlayingCardInfozData.nType as a plane type and nElementalType as an element
public static class Card
{
	public enum CardType
	{
		SF = PlaneType.SF,
		NF = PlaneType.NF,
		AC = PlaneType.AC,
		DB = PlaneType.DB,
	}

	public enum ElementalType
	{
		FIRE = Elemental.Red,
		WOOD = Elemental.Green,
		WATER = Elemental.Blue,
		DARK = Elemental.Purple,
		LIGHT = Elemental.Yellow,
	}
}

//! 아이템 종류 (ItemInfozData.nItemType, as ItemGameData's constants)
public enum ITEM_TYPE
{
	ChallengeReset = ItemGameData.ChallengeTicket,
}

//! 재화 (IAPInfozData.nItemType)
public enum IAsset
{
	Cash = ItemGameData.Cash,
	Ghem = ItemGameData.Ghem,
}

//! 카드 태그 (PlayingCardInfozData.nTag)
public enum eCardTag
{
	ECT_NONE = 0,
	ECT_UPGRADE_CODE = 1,
	ECT_SELL_CODE = 2,
	ECT_RARE_PIECE_CARD = 3,
	ECT_3STAR_PIECE_CARD = 4,
	ECT_RARITY_PIECE_CARD = 5,
}

//! 구매 재화 (ShopInfozData.nBuyType, as GachaGameData.BuyTypeGhem/BuyTypeCash)
public enum eCashType
{
	Ghem = 2,
	Cash = 4,
}

//! 상점 사용 구분 (ShopInfozData.nUsed)
public enum eShopUse
{
	eNotUsed = 0,
	eItem = 1,
}

//! 상점 태그 (ShopInfozData.nTag / IAPInfozData.nTag)
public enum shopTag
{
	Nothing = 0,
	Sale = 1,
	Bonus = 2,
	Hot = 3,
	New = 4,
	OnePlusOne = 5,
}

//! 트리거 팝업 종류
public enum TRIGGER_TYPE
{
	NONE = 0,
	SHOPITEM = 1,
}

//! 팝업 트리거
public enum PopupTrigger
{
	None = 0,
	RareGachaOpen = 1,
}

//! 재도전 경험치 타입
public enum Retry_ExpType
{
	Beginner = 0,
}

//! 업적 카테고리
public enum Tactical_Type
{
	None = 0,
}

//! PVP 결과
public enum PVP_RESULT_STATE
{
	NONE = 0,
	WIN = 1,
	LOSE = 2,
	DRAW = 3,
}

//! PVP 진행 상태
public enum PVP_SEARCH_STATE
{
	WAIT = 0,
	ACCEPT = 1,
	END = 2,
}

//! 시스템 메시지 종류
public enum ESystemMsgType
{
	Auto_Scroll = 0,
	Note_Message = 1,
}

//! 시간 이벤트 조회 방식
public enum ETimeEventSearchType
{
	Lastoned = 0,
}

//! 이벤트 공지 조회 방식
public enum EventNoticeSearhType
{
	Lastoned = 0,
}

//! 인앱 영수증 종류
public enum EInAppReceiptType
{
	Google = 0,
	Apple = 1,
	Steam_Komoes = 2,
}

//! 인앱 상품 구분 (IAPInfozData.nItemType / nUsed)
public static class GamePurchase
{
	public enum ItemType
	{
		CASH = ItemGameData.Cash,
		MONTHLY_FIXED_PACKAGE = ItemGameData.MonthlyPayment,
		MONTHLY_PACKAGE = ItemGameData.PackageItem,
		THE_FIRST_TIME_PACKAGE = ItemGameData.FirstPayment,
		START_PACKAGE = (int)ItemGameData.Type.StartPackage,
	}

	public enum AvailableType
	{
		HIDE = 0,
		SHOP = 1,
		ALL = 2,
	}
}

//! 풀 이름, 스테이지 수 등 고정값
public static class ReadOnlyValues
{
	public const string BULLET_POOL_NAME = "Bullets";
	public const string ENEMY_POOL_NAME = "Enemies";
	public const string ITEM_POOL_NAME = "Items";
	public const string SKILL_POOL_NAME = "Skills";
	public const int MaxChallengeStage = 10;
}

//! 태그 이름
public static class TagHelper
{
	public const string EnemyBulletTag = "EnemyBullet";
}
