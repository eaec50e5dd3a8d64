/*
 * Heroine relationship state and the messages that report it: _Girl holds favor, a long timestamp
 * and three string-keyed maps of event, date and gift records, each record counting uses of one
 * index. MSGCM_Update_Girl sends a whole _Girl snapshot together with the kind of update, and its
 * reply carries nothing. Index fields default to -1 so an unset one can be told apart from index
 * 0.
 */
using System.Collections.Generic;
using UnityEngine;

public class _Girl : Protocol
{
	// 호감도
	public int nFavor;
	public long nLastDate;
	
	// 처리한 이벤트
	public Dictionary<string, _GirlEvent> GirlEvent;
	public int nLastEventIdx = -1;
	
	// 이동한 장소
	public Dictionary<string, _GirlDate> GirlDate;
	public int nLastLocationIdx = -1;
	
	// 선물한 리스트
	public Dictionary<string, _GirlGift> GirlGift;
	public int nLastGiftIdx = -1;
	
	public int nGirlIdx = -1;
	
	/// <summary>
	/// The constructor allocates all three maps, so a new _Girl starts with empty collections
	/// rather than null ones.
	/// </summary>
	public _Girl()
	{
		GirlEvent = new Dictionary<string, _GirlEvent>();
		GirlDate = new Dictionary<string, _GirlDate>();
		GirlGift = new Dictionary<string, _GirlGift>();
	}
}

public class _GirlEvent : Protocol
{
	public int nCount;
	public int nEventIdx = -1;
}

public class _GirlDate : Protocol
{
	public int nCount;
	public int nValue;
	public int nLocationIdx = -1;
}

public class _GirlGift : Protocol
{
	public int nCount;
	public int nGiftIdx = -1;
}
//================================================================
public class MSGCM_Update_Girl : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(13200);
    public _Data m_Data = new _Data();
	
	public class _Data : Protocol
	{
		/// <summary>
		/// With the mapping beside it, 1 marks a date, and nUseGhem then holds the Ghem spent on
		/// it; nUseGhem and nNeedCooltime both go out as 0 when unset.
		/// </summary>
		public int nUpdateType;	// 0: 이벤트, 1: 데이트, 2: 선물 ( 그에 맞는 인덱스 값을 넣어준다. )
		public int nGirlIdx;		// 히로인 인덱스
		public int nUseGhem = 0; 		// 데이트: 사용한 Ghem, 선물: 사용한 Ghem
		public int nNeedCooltime = 0; 	// 오버워치( 선물, 데이트 하라했는데 클라에서 조작으로 쿨타임 리셋을 했을 경우 ), 쿨타임 검증용
		public _Girl GirlData;
		
		public _Data ()
		{
			GirlData = new _Girl();
		}
	}
	
	public override Protocol ResponseProtocol() { return new MSGSM_Update_Girl(); }
}

public class MSGSM_Update_Girl : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(13201);
    public _Null m_Data = new _Null();
}

public class MSGCM_Shop_Buy_Girl_Present : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(13210);
    public _Data m_Data = new _Data();
	public class _Data : Protocol
	{
		public int nIdx;		// _GameMode
	}
	
	public override Protocol ResponseProtocol() { return new MSGSM_Shop_Buy_Girl_Present(); }
}

public class MSGSM_Shop_Buy_Girl_Present : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(13211);
    public _Null m_Data = new _Null();
}
