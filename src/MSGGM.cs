/*
 * Request and reply classes for a gacha draw, gift-box actions and one GM notice, each holding a
 * _MSGHeader built with a fixed number and an m_Data payload. Each request overrides
 * ResponseProtocol to return a new, empty instance of its reply class, and for every request here
 * the reply's header number is one higher than the request's. Messages with nothing to send or
 * return use _Null as their body. Nested _Data constructors allocate their lists, dictionaries and
 * objects, so a freshly built payload starts with empty collections rather than null ones.
 */
using System.Collections.Generic;
using UnityEngine;



/// <summary>
/// Only the reply side appears here: no request in this file returns this class from
/// ResponseProtocol, and its body is an empty _Null.
/// </summary>
public class MSGSM_GM_UpdateRVRInfo : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(90901);
    public _Null m_Data = new _Null();
}

//================================================================
public class MSGCM_SHOP_BUY_GOTCHA : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(11100);
    public _Data m_Data = new _Data();
	public class _Data : Protocol
	{
		// 가챠 인덱스
		public int nGachaIdx;
	}
	
	public override Protocol ResponseProtocol() { return new MSGSM_SHOP_BUY_GOTCHA(); }
}

public class MSGSM_SHOP_BUY_GOTCHA : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(11101);
    public _Data m_Data = new _Data();
	public class _Data : Protocol
	{
		// 뽑은 카드, 중복이 되면 포인트로 전환
		public List<_PlayerCard> Cardz;
		
		/// <summary>
		/// Allocating Cardz here means a freshly built reply holds an empty list, not null, before
		/// any cards are filled in.
		/// </summary>
		public _Data ()
		{
			this.Cardz = new List<_PlayerCard>();
		}
    }
}

//================================================================
public class MSGCM_Gift_Take : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(12400);
    public _Data m_Data = new _Data();
	public class _Data : Protocol
	{
		public int nGiftIdx;		// 선물 기본 키
	}
	
	public override Protocol ResponseProtocol() { return new MSGSM_Gift_Take(); }
}

public class MSGSM_Gift_Take : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(12401);
    public _Data m_Data = new _Data();
		
	/// <summary>
	/// Reply to taking a single gift: currency rewards come through nType, nAmount and nGhem, card
	/// rewards through Card and Cardz, and m_PCInfo carries the refreshed player record; all three
	/// reference fields are created in the constructor.
	/// </summary>
	public class _Data : Protocol
    {
		public int nType;			// 재화라면 nType, nAmount, nGhem 참조
		public int nAmount;
		public int nGhem;
		
		public _PCInfo m_PCInfo;		// 개인 정보 갱신
		
		public _PlayerCard Card;		// nType이 9라면
		public List<_PlayerCard> Cardz;	// nType이 9라면
		
		public _Data ()
		{
			m_PCInfo = new _PCInfo();
			Card = new _PlayerCard();
			Cardz = new List<_PlayerCard>();
		}
    }
}

//================================================================
public class MSGCM_Gift_Del : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(12410);
    public _Data m_Data = new _Data();
	public class _Data : Protocol
	{
		public int nGiftIdx;		// 선물 기본 키
	}
	
	public override Protocol ResponseProtocol() { return new MSGSM_Gift_Del(); }
}

public class MSGSM_Gift_Del : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(12411);
    public _Null m_Data = new _Null();
}

//================================================================
public class MSGCM_Gift_Read : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(12420);
    public _Data m_Data = new _Data();
	public class _Data : Protocol
	{
		public int nGiftIdx;		// 선물 기본 키
	}
	
	public override Protocol ResponseProtocol() { return new MSGSM_Gift_Read(); }
}

public class MSGSM_Gift_Read : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(12421);
    public _Null m_Data = new _Null();
}

//================================================================
public class MSGCM_Gift_RewardBox : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(12430);
    public _Data m_Data = new _Data();
	public class _Data : Protocol
	{
		public int nGiftIdx;		// 선물 기본 키
		/// <summary>
		/// nRetryType has no initializer, so a request built without setting it sends 0, the Cancel
		/// value in the comment beside it.
		/// </summary>
		public int nRetryType;		// 2배로 하기 결과 0: Cancle, 1: Phone, 2:Ghel
		
		public bool bdefault = true;	// 첫 영수증 보상은 true, 두 번째 부터 false ( 2번 요구할 경우 배의 보상이 된다. 조작 방지용 )
	}
	
	public override Protocol ResponseProtocol() { return new MSGSM_Gift_RewardBox(); }
}

public class MSGSM_Gift_RewardBox : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(12431);
    public _Data m_Data = new _Data();
	
	/// <summary>
	/// Same shape as the single-gift reply but with only one Card and no Cardz list; the
	/// constructor allocates both m_PCInfo and Card.
	/// </summary>
	public class _Data : Protocol
	{
		public int nType;
		public int nAmount;
		public int nGhem;
		
		public _PCInfo m_PCInfo;
		public _PlayerCard Card;
		
		public _Data ()
		{
			m_PCInfo = new _PCInfo();
			Card = new _PlayerCard();
		}
	}
}

//================================================================
public class MSGCM_Dev_Gift_Add : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(12490);
    public _Data m_Data = new _Data();
	/// <summary>
	/// This request sends only its header; unlike the _Null bodies elsewhere it still uses an empty
	/// nested _Data type.
	/// </summary>
	public class _Data : Protocol
	{

	}
	
	public override Protocol ResponseProtocol() { return new MSGSM_Dev_Gift_Add(); }
}

public class MSGSM_Dev_Gift_Add : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(12491);
    public _Null m_Data = new _Null();
}

//================================================================
public class MSGCM_All_Gift_Del : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(12412);
    public _Data m_Data = new _Data();
	/// <summary>
	/// The delete-all request has an empty payload; the target is implied by the account rather
	/// than named by a gift key.
	/// </summary>
	public class _Data : Protocol
	{
	}
	
	public override Protocol ResponseProtocol() { return new MSGSM_All_Gift_Del(); }
}

public class MSGSM_All_Gift_Del : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(12413);
    public _Data m_Data = new _Data();
		
	public class _Data : Protocol
    {
        /// <summary>
        /// The delete-all reply returns gifts as a dictionary keyed by string that starts empty,
        /// whereas the take-all reply below returns only a _Null body.
        /// </summary>
        public Dictionary<string, _Gift> m_GiftBox;
		
		public _Data ()
		{
			m_GiftBox = new Dictionary<string, _Gift>();
		}
    }
}

//================================================================
public class MSGCM_All_Gift_Take : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(12402);
    public _Data m_Data = new _Data();
	public class _Data : Protocol
	{

	}
	
	public override Protocol ResponseProtocol() { return new MSGSM_All_Gift_Take(); }
}

public class MSGSM_All_Gift_Take : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(12403);
    public _Null m_Data = new _Null();
}

//================================================================
public class MSGCM_Gift_Save_On_Off : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(12404);
    public _Data m_Data = new _Data();
	public class _Data : Protocol
	{
		public int nGiftIdx;		// 선물 기본 키
		/// <summary>
		/// A request built without touching bSave sends false, the Off state named in the comment
		/// beside it.
		/// </summary>
		public bool bSave = false;		// 유효 기간의 영구화 Off / On
	}
	
	public override Protocol ResponseProtocol() { return new MSGSM_Gift_Save_On_Off(); }
}

public class MSGSM_Gift_Save_On_Off : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(12405);
    public _Null m_Data = new _Null();
}
