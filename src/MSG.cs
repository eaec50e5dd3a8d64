/*
 * Defines request messages and the response messages paired with them, plus the payload types they
 * carry: popups, shop purchases, cards, upgrades, achievements, the operation base, challenge
 * mode, notes, chat and coupons. Each message holds a _MSGHeader built from a fixed numeric id,
 * and an m_Data payload; _Null stands in where there is no payload. In every request/response pair
 * here, the response id is the request id plus one. Most requests override ResponseProtocol to
 * return a new, empty instance of their paired response. Three upgrade responses override
 * PostProcess to copy their rolled level into the shared GlobalVariables.UpgradeResult.
 */
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Request with header id 12600 that carries only a search type. Its paired response,
/// MSGSM_Trigger_Popup, uses id 12601.
/// </summary>
public class MSGCM_Trigger_Popup : Protocol
{
    /// <summary>
    /// The id is set by the field initializer, so every new instance carries 12600 without the
    /// caller doing anything; this number is what ties the object to its message type.
    /// </summary>
    public _MSGHeader MSGHeader = new _MSGHeader(12600);
    public _Data m_Data = new _Data();

    public MSGCM_Trigger_Popup()
    {
    }

    public class _Data : Protocol
    {
        public _Data()
        {
        }

        public int nSearchType;
    }

    /// <summary>
    /// Builds a new, empty response object on each call, so nothing from an earlier reply is
    /// reused; the pairing with MSGSM_Trigger_Popup lives only here.
    /// </summary>
    public override Protocol ResponseProtocol()
    {
        return (new MSGSM_Trigger_Popup());
    }
}

public class MSGSM_Trigger_Popup : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(12601);
    public _Data m_Data = new _Data();

    public MSGSM_Trigger_Popup()
    {
    }

    public class _Data : Protocol
    {
        public _Data()
        {
        }

        /// <summary>
        /// Popup entries keyed by string. The dictionary is created with the object, so on a fresh
        /// instance it is empty rather than null and can be iterated without a null check.
        /// </summary>
        public Dictionary<string, _TriggerPopup> gInfo_TriggerPopUpz = new Dictionary<string, _TriggerPopup>();
    }
}


/// <summary>
/// Shop request with id 13213 whose payload is a single index; the paired response is
/// MSGSM_Shop_Buy_Ghem, id 13214.
/// </summary>
public class MSGCM_Shop_Buy_Ghem : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(13213);
    public _Data m_Data = new _Data();

    public MSGCM_Shop_Buy_Ghem()
    {
    }

    public class _Data : Protocol
    {
        public _Data()
        {
        }

        public int nIdx;
    }

    public override Protocol ResponseProtocol()
    {
        return (new MSGSM_Shop_Buy_Ghem());
    }
}



public class MSGSM_Shop_Buy_Ghem : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(13214);
    /// <summary>
    /// _Null payload: this response defines no data fields of its own, only its header id.
    /// </summary>
    public _Null m_Data = new _Null();

    public MSGSM_Shop_Buy_Ghem()
    {
    }
}


// 시크릿 카드
public class MSGCM_UseSecretCard : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(14122);
    public _Data m_Data = new _Data();

    public MSGCM_UseSecretCard()
    {
    }

    public class _Data : Protocol
    {
        public _Data()
        {
        }


        /// <summary>
        /// Starts at -1, so an instance whose card index was never assigned can be told apart from
        /// an instance that was deliberately given index 0.
        /// </summary>
        public int nCardIdx = -1;           // 시크릿 카드
    }
    public override Protocol ResponseProtocol()
    {
        return (new MSGSM_UseSecretCard());
    }
}

public class MSGSM_UseSecretCard : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(14123);
    public _Data m_Data = new _Data();

    public MSGSM_UseSecretCard()
    {
    }

    public class _Data : Protocol
    {
        public _Data()
        {
        }

        /// <summary>
        /// Cards returned by the server. The list is created empty, so it is never null on a new
        /// instance.
        /// </summary>
        public List<_PlayerCard> Cardz = new List<_PlayerCard>();
    }
}


// 크로스헬 쇼크
public class MSGCM_AdCrossShock : Protocol
{
    /// <summary>
    /// This request does not override ResponseProtocol, so whatever the base Protocol returns
    /// applies. MSGSM_AdCrossShock (14129) is not linked to it anywhere in this code.
    /// </summary>
    public _MSGHeader MSGHeader = new _MSGHeader(14128);
    public _Data m_Data = new _Data();

    public MSGCM_AdCrossShock()
    {
    }

    public class _Data : Protocol
    {
        public _Data()
        {
        }

        /// <summary>
        /// Plain int that defaults to 0 until the caller assigns a count.
        /// </summary>
        public int nCount;
    }
}

public class MSGSM_AdCrossShock : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(14129);
    public _Data m_Data = new _Data();

    public MSGSM_AdCrossShock()
    {
    }

    public class _Data : Protocol
    {
        public _Data()
        {
        }

        /// <summary>
        /// Defaults to false on a new instance, so it reads as "no reward" unless the field is set
        /// to true.
        /// </summary>
        public bool bRewardOk;
    }
}

public class MSGCM_ViewMovieAD : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(14200);
    public _Data m_Data = new _Data();

    public MSGCM_ViewMovieAD()
    {
    }

    public class _Data : Protocol
    {
        public _Data()
        {
        }

        public int nPoint;
        public int nGhem;
        /// <summary>
        /// nType starts at -1, while nPoint and nGhem start at 0. An unset type can therefore be
        /// distinguished from type 0, but unset amounts cannot be distinguished from zero amounts.
        /// </summary>
        public int nType = -1;
    }
    public override Protocol ResponseProtocol()
    {
        return (new MSGSM_ViewMovieAD());
    }
}

public class MSGSM_ViewMovieAD : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(14201);
    public _Data m_Data = new _Data();

    public MSGSM_ViewMovieAD()
    {
    }

    public class _Data : Protocol
    {
        public _Data()
        {
        }

        public int nGhem;
        /// <summary>
        /// Inventory entries keyed by string, created empty alongside the object, so the field is
        /// present even when nothing fills it.
        /// </summary>
        public Dictionary<string, _UserItemInfo> m_Inven = new Dictionary<string, _UserItemInfo>();
    }
}

/// <summary>
/// Request with id 14400 that does not override ResponseProtocol. The only message with the next
/// id, SM_Res_SteamPurchase, has no payload field.
/// </summary>
public class CM_Req_SteamPurchase : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(14400);
    public _Data m_Data = new _Data();

    public CM_Req_SteamPurchase()
    {
    }

    public class _Data : Protocol
    {
        public _Data()
        {
        }

        public int nIAPInfoIdx;
        /// <summary>
        /// All three strings start as string.Empty rather than null, so any unset field holds an
        /// empty string.
        /// </summary>
        public string szSteamId = string.Empty;
        public string szItemDesc = string.Empty;
        public string szLanguage = string.Empty;
    }
}

public class SM_Res_SteamPurchase : Protocol
{
    /// <summary>
    /// The class holds only a header and no m_Data field at all. This differs from the _Null
    /// messages, which still declare a payload member.
    /// </summary>
    public _MSGHeader MSGHeader = new _MSGHeader(14401);
}

public class CM_Req_SteamPurchaseApply : Protocol
{
    /// <summary>
    /// Request with id 14402 that also does not override ResponseProtocol, and no class with id
    /// 14403 appears here.
    /// </summary>
    public _MSGHeader MSGHeader = new _MSGHeader(14402);
    public _Data m_Data = new _Data();

    public CM_Req_SteamPurchaseApply()
    {
    }

    public class _Data : Protocol
    {
        public _Data()
        {
        }

        /// <summary>
        /// Unsigned 64-bit, so the order id can range from 0 up to 18446744073709551615. That range
        /// is wider than long can hold, so values must not be narrowed to a signed type.
        /// </summary>
        public ulong nOrderId;
    }
}

/// <summary>
/// Small payload types that hold an index and, for the daily/weekly variant, a cleared flag. They
/// derive from Protocol like the messages do.
/// </summary>
public class _Achievement : Protocol
{
    public _Achievement()
    {
    }

    public int nIdx;
}

public class _UserDailyWeeklyAchievement : Protocol
{
    public _UserDailyWeeklyAchievement()
    {
    }

    public int nIdx;
    public bool bClear;
}

public class _PlayerTitle : Protocol
{
    public _PlayerTitle()
    {
    }

    /// <summary>
    /// Int32 is the same type as int, so this index has the same range as the other nIdx fields.
    /// </summary>
    public Int32 nIdx;
}

// 업적 레벨 갱신 요청
public class MSGCM_Req_Achievement : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(13110);
    public _Data m_Data = new _Data();

    public MSGCM_Req_Achievement()
    {
    }

    public class _Data : Protocol
    {
        public _Data()
        {
        }
        public int nAchievementIdx;  // 업적 인포 인덱스
        public int nCategory;        // 업적 컴포넌트 업적 카테고리
    }

    public override Protocol ResponseProtocol()
    {
        // Returns a new MSGSM_Req_Achievement, whose _Data declares no fields, so the typed reply
        // exposes nothing beyond its header id 13111.
        return (new MSGSM_Req_Achievement());
    }
}

// 업적 레벨 갱신 응답
public class MSGSM_Req_Achievement : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(13111);
    public _Data m_Data = new _Data();

    public MSGSM_Req_Achievement()
    {
    }

    /// <summary>
    /// Declares an empty _Data rather than using _Null, so the response has a payload object with
    /// no fields.
    /// </summary>
    public class _Data : Protocol
    {
        public _Data()
        {
        }
    }
}

/// <summary>
/// 업적 전체
/// </summary>
public class MSGCM_Req_All_Achievement : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(13112);
    public _Data m_Data = new _Data();

    public MSGCM_Req_All_Achievement()
    {
    }

    public class _Data : Protocol
    {
        public _Data()
        {
        }
        public int nCategory;        // 업적 컴포넌트 업적 카테고리
    }
     
    public override Protocol ResponseProtocol()
    {
        // Pairs id 13112 with MSGSM_Req_All_Achievement (13113), whose _Data is also empty.
        return (new MSGSM_Req_All_Achievement());
    }
}

/// <summary>
/// 업적 전체
/// </summary>
public class MSGSM_Req_All_Achievement : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(13113);
    public _Data m_Data = new _Data();

    public MSGSM_Req_All_Achievement()
    {
    }

    public class _Data : Protocol
    {
        public _Data()
        {
        }
    }
}

/// <summary>
/// Request with id 13120 that sends one title info index. The paired response, 13121, has a _Null
/// payload.
/// </summary>
public class MSGCM_Set_PlayerTitle : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(13120);
    public _Data m_Data = new _Data();

    public MSGCM_Set_PlayerTitle()
    {
    }

    public class _Data : Protocol
    {
        public _Data()
        {
        }

        public int nPlayerTitleInfoIdx;
    }

    public override Protocol ResponseProtocol()
    {
        return (new MSGSM_Set_PlayerTitle());
    }
}

public class MSGSM_Set_PlayerTitle : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(13121);
    public _Null m_Data = new _Null();

    public MSGSM_Set_PlayerTitle()
    {
    }
}

/// <summary>
/// Has no explicit constructor, so the default one applies and every field starts at 0. The start
/// and end dates are stored as separate year, month and day ints, not as a single date value.
/// </summary>
public class _WeeklyAchievement : Protocol
{
    public int nEnd_Day;
    public int nEnd_Month;
    public int nEnd_Year;
    public int nIdx;
    /// <summary>
    /// nIsApply is an int, not a bool, so any check on it compares numbers rather than reading a
    /// flag directly.
    /// </summary>
    public int nIsApply;
    public int nStart_Day;
    public int nStart_Month;
    public int nStart_Year;
    public int nWeeklyAchievementInfozIdx;
    public int nNow;
}

/// <summary>
/// Unlike the weekly type, this one holds only start year, month and day and has no end-date
/// fields.
/// </summary>
public class _DailyAchievement : Protocol
{
    public int nDailyAchievementInfozIdx;
    public int nIdx;
    public int nIsApply;
    public int nStart_Day;
    public int nStart_Month;
    public int nStart_Year;
    public int nNow;
}

/// <summary>
/// 업적 정보 요청
/// </summary>
public class MSGCM_GetAchievementInfoz : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(13500);
    public _Data m_Data = new _Data();

    public MSGCM_GetAchievementInfoz()
    {
    }

    public class _Data : Protocol
    {
        public _Data()
        {
        }

        public int nCategory;
    }

    public override Protocol ResponseProtocol()
    {
        return (new MSGSM_GetAchievementInfoz());
    }
}

/// <summary>
/// 업적 정보 응답
/// </summary>
public class MSGSM_GetAchievementInfoz : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(13501);
    public _Data m_Data = new _Data();

    public MSGSM_GetAchievementInfoz()
    {
    }

    public class _Data : Protocol
    {
        public _Data()
        {
        }

        /// <summary>
        /// Two separate string-keyed maps, one for daily entries and one for weekly entries. Both
        /// are created empty with the object.
        /// </summary>
        public Dictionary<string, _DailyAchievement> DailyAchievementInfo = new Dictionary<string, _DailyAchievement>();
        public Dictionary<string, _WeeklyAchievement> WeeklyAchievementInfo = new Dictionary<string, _WeeklyAchievement>();
    }
}

public class MSGCM_Player_Upgrade : Protocol
{
    /// <summary>
    /// Request with id 11300 that names one source card and a list of other card indexes; the
    /// paired response returns a float.
    /// </summary>
    public _MSGHeader MSGHeader = new _MSGHeader(11300);
    public _Data m_Data = new _Data();

    public MSGCM_Player_Upgrade()
    {
    }

    public class _Data : Protocol
    {
        public _Data()
        {
        }

        public int nSourceCardIdx;
		/// <summary>
		/// Holds any number of card indexes, starting empty, so a request can be sent with zero of
		/// them unless the caller adds some.
		/// </summary>
		public List<int> nFromIdxz = new List<int>();
    }

    public override Protocol ResponseProtocol()
    {
		// The analytics event is logged whenever this method runs. That happens when the response
		// object is created, so the event does not depend on anything the server later returns.
		AnalyticsManager.Card (AnalyticsManager.CardAction.Upgrade);

        return (new MSGSM_Player_Upgrade());
    }
}

public class MSGSM_Player_Upgrade : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(11301);
    public _Data m_Data = new _Data();

    public MSGSM_Player_Upgrade()
    {
    }

    public class _Data : Protocol
    {
        public _Data()
        {
        }

        /// <summary>
        /// The only field in the reply is this float.
        /// </summary>
        public float fProb;
    }
}

public class MSGCM_Player_Evolution : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(11310);
    public _Data m_Data = new _Data();

    public MSGCM_Player_Evolution()
    {
    }

    public class _Data : Protocol
    {
        public _Data()
        {
        }

        public int nSourceCardIdx;
		public List<int> nFromIdxz = new List<int>();
    }

    public override Protocol ResponseProtocol()
    {
		// Same pattern as the upgrade request: an evolution event is logged each time the response
		// object is built, before any reply content exists.
		AnalyticsManager.Card (AnalyticsManager.CardAction.Evolution);

        return (new MSGSM_Player_Evolution());
    }
}

public class MSGSM_Player_Evolution : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(11311);
    public _Data m_Data = new _Data();

    public MSGSM_Player_Evolution()
    {
    }

    public class _Data : Protocol
    {
        public _Data()
        {
        }

        /// <summary>
        /// Returns a single card index, which defaults to 0 on a new instance.
        /// </summary>
        public int nCardIdx;
    }
}

public class MSGCM_Cardz_Set : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(11400);
    public _Data m_Data = new _Data();

    public MSGCM_Cardz_Set()
    {
    }

    public class _Data : Protocol
    {
        public _Data()
        {
        }

        /// <summary>
        /// The whole deck structure travels inside one _Deckz object, created with the payload so
        /// it is never null on a new instance.
        /// </summary>
        public _Deckz Deckz = new _Deckz();
    }

    public override Protocol ResponseProtocol()
    {
        return (new MSGSM_Cardz_Set());
    }
}

public class MSGSM_Cardz_Set : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(11401);
    public _Null m_Data = new _Null();

    public MSGSM_Cardz_Set()
    {
    }
}

public class MSGCM_Cardz_Get : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(11410);
    /// <summary>
    /// The request sends no data fields. The paired response, 11411, returns a list of slot card
    /// indexes.
    /// </summary>
    public _Null m_Data = new _Null();

    public MSGCM_Cardz_Get()
    {
    }

    public override Protocol ResponseProtocol()
    {
        return (new MSGSM_Cardz_Get());
    }
}

public class MSGSM_Cardz_Get : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(11411);
    public _Data m_Data = new _Data();

    public MSGSM_Cardz_Get()
    {
    }

    public class _Data : Protocol
    {
        public _Data()
        {
        }

        /// <summary>
        /// Ordered list of ints. Order is kept, so position in the list can carry meaning, unlike
        /// the string-keyed dictionaries elsewhere.
        /// </summary>
        public List<int> mPlayerCardIdxSlot = new List<int>();
    }
}

public class MSGCM_SHOP_SELL_Card : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(11030);
    public _Data m_Data = new _Data();

    public MSGCM_SHOP_SELL_Card()
    {
    }

    public class _Data : Protocol
    {
        public _Data()
        {
        }

        /// <summary>
        /// Many card indexes can be sent in one request, and the list starts empty.
        /// </summary>
        public List<int> nCardIdxz = new List<int>();
    }

    public override Protocol ResponseProtocol()
    {
		// A sell event is logged on every call, independent of the reply.
		AnalyticsManager.Card (AnalyticsManager.CardAction.Sell);

        return (new MSGSM_SHOP_SELL_Card());
    }
}

public class MSGSM_SHOP_SELL_Card : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(11031);
    public _Null m_Data = new _Null();

    public MSGSM_SHOP_SELL_Card()
    {
    }
}





/// <summary>
/// 윙맨 업그레이드
/// </summary>
public class MSGCM_UpgradeWingman : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(13114);
    public _Data m_Data = new _Data();

    public MSGCM_UpgradeWingman()
    {
    }
    public class _Data : Protocol
    {
        public _Data()
        {
        }
        /// <summary>
        /// The existing comments apply equally to the active-skill and evade-skill requests, which
        /// use the same two fields.
        /// </summary>
        public int nCardIdx;        // 윙맨 카드 인덱스
        public int nUpgradeType;     // 카드 업그레이드 종류
    }

    public override Protocol ResponseProtocol()
    {
        return new MSGSM_UpgradeWingman();
    }
}

/// <summary>
/// 윙맨 업그레이드 응답
/// </summary>
public class MSGSM_UpgradeWingman : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(13115);
    public _Data m_Data = new _Data();

    public MSGSM_UpgradeWingman()
    {
    }

    /// <summary>
    /// Runs base.PostProcess first and reads m_Data.nRandLevel only afterwards, so whatever the
    /// base step does with dic is finished before the level is copied. UpdateSimpleUserData is
    /// called last with the same dic.
    /// </summary>
    public override void PostProcess(IDictionary dic)
    {
        base.PostProcess(dic);
        // Writes to a shared global that the active-skill and evade-skill responses also write.
        // Whichever of the three is processed last determines the value other code sees.
        GlobalVariables.UpgradeResult = m_Data.nRandLevel;
        UpdateSimpleUserData(dic);
    }

    public class _Data : Protocol
    {
        public _Data()
        {
        }
        public int nRandLevel;     //결과 레벨치 반환값 
        /// <summary>
        /// Keyed by String, which is the same type as string. The map is created empty with the
        /// object.
        /// </summary>
        public Dictionary<String, _PlayerCard> m_PlayerCardInven = new Dictionary<String, _PlayerCard>();
    }
}

/// <summary>
/// 궁극기 업그레이드
/// </summary>
public class MSGCM_UpgradeActiveSkill : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(14020);
    public _Data m_Data = new _Data();

    public MSGCM_UpgradeActiveSkill()
    {
    }
    public class _Data : Protocol
    {
        public _Data()
        {
        }
        public int nCardIdx;        // 윙맨 카드 인덱스
        public int nUpgradeType;     // 카드 업그레이드 종류
    }

    public override Protocol ResponseProtocol()
    {
        return new MSGSM_UpgradeActiveSkill();
    }
}

/// <summary>
/// 궁극기 업그레이드 응답
/// </summary>
public class MSGSM_UpgradeActiveSkill : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(14021);
    public _Data m_Data = new _Data();

    public MSGSM_UpgradeActiveSkill()
    {
    }

    public override void PostProcess(IDictionary dic)
    {
        base.PostProcess(dic);
        // Same order as the wingman response: the base PostProcess, then the copy into
        // GlobalVariables.UpgradeResult, then UpdateSimpleUserData.
        GlobalVariables.UpgradeResult = m_Data.nRandLevel;
        UpdateSimpleUserData(dic);
    }


    public class _Data : Protocol
    {
        public _Data()
        {
        }
        public int nRandLevel;     //결과 레벨치 반환값 
        public Dictionary<String, _PlayerCard> m_PlayerCardInven = new Dictionary<String, _PlayerCard>();
    }
}


/// <summary>
/// 회피 스킬 업그레이드
/// </summary>
public class MSGCM_UpgradeEvadeSkill : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(14024);
    public _Data m_Data = new _Data();

    public MSGCM_UpgradeEvadeSkill()
    {
    }
    public class _Data : Protocol
    {
        public _Data()
        {
        }
        public int nCardIdx;        // 윙맨 카드 인덱스
        public int nUpgradeType;     // 카드 업그레이드 종류
    }

    public override Protocol ResponseProtocol()
    {
        return new MSGSM_UpgradeEvadeSkill();
    }
}

/// <summary>
/// 회피 스킬 업그레이드 응답
/// </summary>
public class MSGSM_UpgradeEvadeSkill : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(14025);
    public _Data m_Data = new _Data();

    public MSGSM_UpgradeEvadeSkill()
    {
    }

    public override void PostProcess(IDictionary dic)
    {
        base.PostProcess(dic);
        // Third writer of GlobalVariables.UpgradeResult; the value stays whatever the most
        // recently processed of the three upgrade responses set.
        GlobalVariables.UpgradeResult = m_Data.nRandLevel;
        UpdateSimpleUserData(dic);
    }


    public class _Data : Protocol
    {
        public _Data()
        {
        }
        public int nRandLevel;     //결과 레벨치 반환값 
        public Dictionary<String, _PlayerCard> m_PlayerCardInven = new Dictionary<String, _PlayerCard>();
    }
}



public class MSGCM_Card_Transcend : Protocol
{
    /// <summary>
    /// Request with id 14126 that takes a source card and a list of other card indexes, mirroring
    /// the upgrade and evolution requests. Unlike those requests, it logs no analytics in
    /// ResponseProtocol.
    /// </summary>
    public _MSGHeader MSGHeader = new _MSGHeader(14126);
    public _Data m_Data = new _Data();

    public MSGCM_Card_Transcend()
    {
    }

    public class _Data : Protocol
    {
        public _Data()
        {
        }

        public int nSourceCardIdx = -1;	        // 원본 카드 인덱스
        public List<int> nFromIdxz = new List<int>();	// 왜곡에 사용할 카드 인덱스


    }
    public override Protocol ResponseProtocol()
    {
        return (new MSGSM_Card_Transcend());
    }
}


public class MSGSM_Card_Transcend : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(14127);
    public _Data m_Data = new _Data();

    public MSGSM_Card_Transcend()
    {
    }

    public class _Data : Protocol
    {
        public _Data()
        {
        }

        /// <summary>
        /// Starts at -1, so a reply object whose index was never filled reads as -1 rather than as
        /// card 0.
        /// </summary>
        public int nCardIdx = -1; // 카드 인덱스
    }
}


public class MSGCM_UseCardPiece : Protocol
{
    /// <summary>
    /// Request with id 14124 that carries only a card piece index; the paired response returns one
    /// whole _PlayerCard.
    /// </summary>
    public _MSGHeader MSGHeader = new _MSGHeader(14124);
    public _Data m_Data = new _Data();

    public MSGCM_UseCardPiece()
    {
    }

    public class _Data : Protocol
    {
        public _Data()
        {
        }

        public int nCardPieceIdx = -1; // 카드 조각 인덱스


    }
    public override Protocol ResponseProtocol()
    {
        return (new MSGSM_UseCardPiece());
    }
}


public class MSGSM_UseCardPiece : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(14125);
    public _Data m_Data = new _Data();

    public MSGSM_UseCardPiece()
    {
    }

    public class _Data : Protocol
    {
        public _Data()
        {
        }

        /// <summary>
        /// A single card object created with the payload, not a list, so this reply describes
        /// exactly one card.
        /// </summary>
        public _PlayerCard Card = new _PlayerCard();
    }
}



public class MSGCM_UpgradeOperationBase : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(14130);
    /// <summary>
    /// Both this request and its response (14131) use _Null, so the exchange carries nothing but
    /// the two header ids.
    /// </summary>
    public _Null m_Data = new _Null();

    public MSGCM_UpgradeOperationBase()
    {
    }

    public override Protocol ResponseProtocol()
    {
        return (new MSGSM_UpgradeOperationBase());
    }
}

public class MSGSM_UpgradeOperationBase : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(14131);
    public _Null m_Data = new _Null();

    public MSGSM_UpgradeOperationBase()
    {
    }
}



public class MSGCM_OperationBaseReward : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(14132);
    public _Data m_Data = new _Data();

    public MSGCM_OperationBaseReward()
    {
    }

    public class _Data : Protocol
    {
        public _Data()
        {
        }
        public int nRewardArrayIdx = -1;     //보상 받을 운영기지 Array Index
        /// <summary>
        /// Defaults to true, so unless the caller sets it to false, the request asks for the whole
        /// kind at once.
        /// </summary>
        public bool bAllTake = true;  //한 종류 다 받으면 true, 1개씩 받으면 false
    }

    public override Protocol ResponseProtocol()
    {
        return (new MSGSM_OperationBaseReward());
    }
}

public class MSGSM_OperationBaseReward : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(14133);
    public _Data m_Data = new _Data();

    public MSGSM_OperationBaseReward()
    {
    }

    public class _Data : Protocol
    {
        public _Data()
        {
        }
		/// <summary>
		/// Uses the same _OperationBaseInfo type as the MSGSM_GetOperationBase reply, so both
		/// responses return the base state in one shape.
		/// </summary>
		public _OperationBaseInfo m_OperationBaseInfo = new _OperationBaseInfo();
    }
}


public class MSGCM_GetOperationBase : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(14134);
    /// <summary>
    /// The request has no payload; id 14134 pairs with 14135, whose reply carries the full
    /// _OperationBaseInfo.
    /// </summary>
    public _Null m_Data = new _Null();

    public MSGCM_GetOperationBase()
    {
    }

    public override Protocol ResponseProtocol()
    {
        return (new MSGSM_GetOperationBase());
    }
}
public class MSGSM_GetOperationBase : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(14135);
    public _Data m_Data = new _Data();

    public MSGSM_GetOperationBase()
    {
    }

    public class _Data : Protocol
    {
        public _Data()
        {
        }

        public _OperationBaseInfo m_OperationBaseInfo = new _OperationBaseInfo();
    }
}



//카드 잠금/풀기
public class MSGCM_CardLocking : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(11420);
    public _Data m_Data = new _Data();

    public MSGCM_CardLocking()
    {
    }
    public class _Data : Protocol
    {
        public _Data()
        {
        }
        public int nIdx = -1;   //카드 인덱스
        public bool bLocking;   //true일 경우 locking false일 경우 unlocking
    }

    public override Protocol ResponseProtocol()
    {
        return (new MSGSM_CardLocking());
    }
}

/// <summary>
/// 카드 잠금/풀기 응답
/// </summary>
public class MSGSM_CardLocking : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(11421);
    public _Data m_Data = new _Data();

    public MSGSM_CardLocking()
    {
    }

    public class _Data : Protocol
    {
        public _Data()
        {
        }
        public int nIdx = -1;           // Server에서 받은 idx
        /// <summary>
        /// The reply repeats the index and the lock flag from the request, with the same -1 and
        /// false defaults.
        /// </summary>
        public bool bLocking;    // true일 경우 locking false일 경우 unlocking
    }
}

/// <summary>
/// 챌린지 카드
/// </summary>
public class _ChallengeCard : Protocol
{
	/// <summary>
	/// Card record used inside a challenge mission: an index, an info index, and HP and SP values,
	/// all defaulting to 0.
	/// </summary>
	public _ChallengeCard()
	{
	}
	public int nIdx;
	public int nPlayerCardInfoIdx;
	public int nHP;
	public int nSP;
}

/// <summary>
/// 챌린지모드 미션
/// </summary>
public class _ChallengeMission : Protocol
{
	public _ChallengeMission()
	{
	}

	/// <summary>
	/// Has an empty body, so calling it leaves every field unchanged.
	/// </summary>
	public void Set()
	{
	}

	public string szChallengeInfoKey = string.Empty;	// 챌린지 인포 키
	public int nStage;									// 스테이지
	public int nWave;									// 웨이브
	public List<int> BestScores = new List<int>();	    // 클리어시 점수 (1 3 5 스테이지)
	public int nBestScore;                              // 총 베스트 점수
	/// <summary>
	/// Created empty, so a mission with no recorded cards sends an empty list rather than null.
	/// </summary>
	public List<_ChallengeCard> UsedCards = new List<_ChallengeCard>(); //사용된 카드
}

/// <summary>
/// 챌린지 모드 인포
/// </summary>
public class _ChallengeInfo : Protocol
{
	public _ChallengeInfo()
	{
	}

	/// <summary>
	/// Unlike most string fields in this file, these three keys have no initializer, so they are
	/// null until assigned.
	/// </summary>
	public string szKey;                // 챌린지 모드 기간(연월)
	public string szLeaderBoardKey;     // 리더보드키
	public string szPrevLeaderBoardKey; // 이전 리더보드키
	public int nStartYear;              // 시작 년
	public int nStartMonth;             // 시작 월
	public int nStartDay;               // 시작 일
	public int nEndYear;                // 종료 년
	public int nEndMonth;               // 종료 월
	public int nEndDay;                 // 종료 일
	/// <summary>
	/// Fifteen separate int fields hold the stage kinds. They are not an array, so code has to name
	/// each one and cannot loop over them by index.
	/// </summary>
	public int nStage01;                // 1스테이지 종류
	public int nStage02;                // 2스테이지 종류
	public int nStage03;                // 3스테이지 종류
	public int nStage04;                // 4스테이지 종류
	public int nStage05;                // 5스테이지 종류
	public int nStage06;                // 6스테이지 종류
	public int nStage07;                // 7스테이지 종류
	public int nStage08;                // 8스테이지 종류
	public int nStage09;                // 9스테이지 종류
	public int nStage10;                // 10스테이지 종류
	public int nStage11;                // 11스테이지 종류
	public int nStage12;                // 12스테이지 종류
	public int nStage13;                // 13스테이지 종류
	public int nStage14;                // 14스테이지 종류
	public int nStage15;                // 15스테이지 종류
}

/// <summary>
/// 미션 업데이트 요청
/// </summary>
public class MSGCM_ChallengeMissionUpdate : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(12900);
    public _Data m_Data = new _Data();

    public MSGCM_ChallengeMissionUpdate()
    {
    }
    public class _Data : Protocol
    {
        public _Data()
        {
        }
        /// <summary>
        /// The whole mission record, including its score and card lists, is nested here, so a
        /// single update request sends everything at once.
        /// </summary>
        public _ChallengeMission m_ChallengeMission = new _ChallengeMission();
    }

    public override Protocol ResponseProtocol()
    {
        return (new MSGSM_ChallengeMissionUpdate());
    }
}

/// <summary>
/// 미션 업데이트 응답
/// </summary>
public class MSGSM_ChallengeMissionUpdate : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(12901);
    public _Null m_Data = new _Null();

    public MSGSM_ChallengeMissionUpdate()
    {
    }

}

/// <summary>
/// 리셋 요청
/// </summary>
public class MSGCM_ChallengeMissionReset : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(13000);
    public _Data m_Data = new _Data();

    public MSGCM_ChallengeMissionReset()
    {
    }
    public class _Data : Protocol
    {
        public _Data()
        {
        }

        /// <summary>
        /// Defaults to false on a new instance.
        /// </summary>
        public bool bIsCash;
    }

    public override Protocol ResponseProtocol()
    {
        return (new MSGSM_ChallengeMissionReset());
    }
}

/// <summary>
/// 챌린지 모드 미션 리셋 응답
/// </summary>
public class MSGSM_ChallengeMissionReset : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(13001);
    public _Null m_Data = new _Null();

    public MSGSM_ChallengeMissionReset()
    {
    }
}


/// <summary>
/// 챌린지 미션 정보 요청 (all)
/// </summary>
public class MSGCM_ChallengeMission_Info : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(13100);
    public _Data m_Data = new _Data();

    public MSGCM_ChallengeMission_Info()
    {
    }

    public class _Data : Protocol
    {
        public _Data()
        {
        }

        /// <summary>
        /// Same field name and type as the popup request's search type, but it belongs to a
        /// separate message id, 13100.
        /// </summary>
        public int nSearchType;
    }

    public override Protocol ResponseProtocol()
    {
        return (new MSGSM_ChallengeMission_Info());
    }
}

/// <summary>
/// 챌린지 미션 정보 응답 (all)
/// </summary>
public class MSGSM_ChallengeMission_Info : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(13101);
    public _Data m_Data = new _Data();

    public MSGSM_ChallengeMission_Info()
    {
    }

    public class _Data : Protocol
    {
        public _Data()
        {
        }

        /// <summary>
        /// Challenge info records keyed by string. Each record carries its own szKey field, which
        /// is separate from the dictionary key.
        /// </summary>
        public Dictionary<string, _ChallengeInfo> gInfo_ChallengeMissionInfo = new Dictionary<string, _ChallengeInfo>();

    }
}


/// <summary>
/// 채팅
/// </summary>
public class _Chat : Protocol
{
    public _Chat()
    {
    }

    public int nIdx;
    /// <summary>
    /// 64-bit user indexes, wider than the int indexes used for cards and achievements.
    /// </summary>
    public Int64 nFromGameUserIdx;
    public Int64 nToGameUserIdx;
    public string szFrom_id = string.Empty;
    public string szFromGameUserName = string.Empty;
    public string szTo_id = string.Empty;
    public string szToGameUserName = string.Empty;
    public int nCardIdx;
    public string szChat = string.Empty;
    /// <summary>
    /// Defaults to 3, while the chat reply's nChatKind defaults to -1. A new _Chat and a new reply
    /// therefore start with different kinds.
    /// </summary>
    public int nChatKind = 3;
    public int nSysTemMsgInfozIdx;
    public int nAchievementInfoIdx = -1;    //업적
    public int nRaidInfoIdx = -1;           //레이드
    public string szRoomHostNickName = string.Empty;
    public int nWingManLevel;   //윙맨 레벨
    public int nEvadeSkillLevel;//회피 스킬 레벨
	public int nActiveSkillLevel;//궁극기 스킬 레벨
	public int nLevel;//유저레벨
	public int nVIPLevel;
	// 메시지발생시점의 유저 정보
    public int nGirlIdx = -1;//입장한 레이드인포의 소녀개체
    /// <summary>
    /// The leader card is created along with each _Chat, so every chat record holds its own card
    /// object.
    /// </summary>
    public _PlayerCard m_LeaderCard = new _PlayerCard();
}

/// <summary>
/// 쪽지 이력 조회 요청 
/// </summary>
public class MSGCM_NOTE_GET : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(11600);
    public _Data m_Data = new _Data();

    public MSGCM_NOTE_GET()
    {
    }
    /// <summary>
    /// The request payload declares no fields, and the paired response's _Data is empty as well.
    /// </summary>
    public class _Data : Protocol
    {
        public _Data()
        {
        }
    }

    public override Protocol ResponseProtocol()
    {
        return (new MSGSM_NOTE_GET());
    }
}

/// <summary>
/// 쪽지 이력 조회 응답
/// </summary>
public class MSGSM_NOTE_GET : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(11601);
    public _Data m_Data = new _Data();

    public MSGSM_NOTE_GET()
    {
    }

    public class _Data : Protocol
    {
        public _Data()
        {
        }
    }
}


/// <summary>
/// 쪽지 전송 요청
/// </summary>
public class MSGCM_NOTE_SEND : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(11610);
    public _Data m_Data = new _Data();

    public MSGCM_NOTE_SEND()
    {
    }
    public class _Data : Protocol
    {
        public _Data()
        {
        }

        /// <summary>
        /// Notes and chat messages both send the same _Chat type. Only the header id, 11610 here
        /// and 12000 for chat, tells them apart.
        /// </summary>
        public _Chat m_Chat = new _Chat();
    }

    public override Protocol ResponseProtocol()
    {
        return (new MSGSM_NOTE_SEND());
    }
}

/// <summary>
/// 쪽지 전송 응답
/// </summary>
public class MSGSM_NOTE_SEND : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(11611);
    public _Null m_Data = new _Null();

    public MSGSM_NOTE_SEND()
    {
    }
}



/// <summary>
/// 채팅 요청
/// </summary>
public class MSGCM_CHAT_SEND : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(12000);
    public _Data m_Data = new _Data();

    public MSGCM_CHAT_SEND()
    {
    }
    public class _Data : Protocol
    {
        public _Data()
        {
        }

        public _Chat m_Chat = new _Chat();
    }

    public override Protocol ResponseProtocol()
    {
        return (new MSGSM_CHAT_SEND());
    }
}

/// <summary>
/// 채팅 응답
/// </summary>
public class MSGSM_CHAT_SEND : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(12001);
    public _Data m_Data = new _Data();

    public MSGSM_CHAT_SEND()
    {
    }

    public class _Data : Protocol
    {
        public _Data()
        {
        }

        /// <summary>
        /// Starts at -1, so a reply whose kind was never set reads as -1 rather than as a real kind
        /// such as the _Chat default of 3.
        /// </summary>
        public int nChatKind = -1;
        /// <summary>
        /// Chat history as an ordered list of full _Chat records, created empty with the object.
        /// </summary>
        public List<_Chat> Log_Chat_All = new List<_Chat>();
    }
}




/// <summary>
/// 쿠폰번호 사용 요청
/// </summary>
public class MSGCM_Use_Coupon : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(14000);
    public _Data m_Data = new _Data();

    public MSGCM_Use_Coupon()
    {
    }
    public class _Data : Protocol
    {
        public _Data()
        {
        }

        public string szCouponNum = string.Empty;   // 쿠폰번호
    }

    public override Protocol ResponseProtocol()
    {
        return (new MSGSM_Use_Coupon());
    }
}

/// <summary>
/// 쿠폰번호 사용 응답
/// </summary>
public class MSGSM_Use_Coupon : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(14001);
    public _Data m_Data = new _Data();

    public MSGSM_Use_Coupon()
    {
    }

    /// <summary>
    /// The response payload declares no fields, so a typed reply exposes only its header id, 14001.
    /// </summary>
    public class _Data : Protocol
    {
        public _Data()
        {
        }
    }
}
