using System;
using System.Collections.Generic;
using UnityEngine;




// 게임 시작 (이프로토콜을 함수 호출하기 전에 미션 입장권/엣지 아메이지를 뺀 남은 수량 갯수를 확인

public class MSGCM_GAME_START : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(11800);
    public _Data m_Data = new _Data();
	public class _Data : Protocol
	{
		// 미션 인덱스
		public int nMissionIdx;
		
		/// <summary>
		/// The list below, commented as buddy usage, holds item indices.
		/// </summary>
		public int nBuddyPaymentType;
		
		// 버디 사용 유무
		public List<int> nItemIdxz;
		
		public _Data ()
		{
			nItemIdxz = new List<int>();
		}
    }
	
	public override Protocol ResponseProtocol() { return new MSGSM_GAME_START(); }
}

public class MSGSM_GAME_START : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(11801);
    public _Null m_Data = new _Null();
}
//================================================================
// 게임 종료

public class MSGCM_GAME_RESULT : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(11810);
    public _Data m_Data = new _Data();
	public class _Data : Protocol
	{
		// 미션 인덱스
		public int nMissionIdx;

		// 성공 여부
		public bool bSuccess = true;
		
		/// <summary>
		/// The grade is sent by the client, and the server uses it when computing rewards.
		/// </summary>
		public int nGrade;
		
		public int nBuddyIdx;
		
		public bool bIsBuddy = false;
		
		public string szBuddy_Id = string.Empty;
		public int nGainGhem = 0;
		public float fBonusGhem = 0;
		public float fBonusExp = 0;
		
		public int nKillEnemyPlaneCnt = 0;					// 처치한 적기 수
		public int nKillBossCnt = 0;					// 처치한 보스 수
		
		public int nBuddyType = 0;

	}
	
	public override Protocol ResponseProtocol() { return new MSGSM_GAME_RESULT(); }
}

public class MSGSM_GAME_RESULT : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(11811);
    public _Data m_Data = new _Data();
		
	public class _Data : Protocol
    {
		// 결과로 얻은 카드 파편
		public int nCardPieceIdx = -1;
		public int nCardPieceAmount = 0;
    }
}
//================================================================
// 즉시 보상
public class MSGCM_RewardBox : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(11900);
    public _Data m_Data = new _Data();
	public class _Data : Protocol
	{
		// 미션 타입
		public int nMissionType;
		
		// 인덱스 0: 스토리, 1: 이벤트, 다른 값: 그 외
		public int nMissionIdx;

		// 그레이드 D~C~B~A~S
		public int nGrade;
		
		// 미션을 클리어한 횟수 (일일 보상에서 사용)
        public int nClearCount;
		
		/// <summary>
		/// -1 is the default here, while the gift reward box leaves this field at 0.
		/// </summary>
		public int nRetryType = -1;		// 2배로 하기 결과 0: Cancle, 1: Phone, 2:Ghel
		
		/// <summary>
		/// Send true on the first request and false on the repeat for the doubled reward.
		/// </summary>
		public bool bDefault = true;	// 첫 영수증 보상은 true, 두 번째 부터 false ( 2번 요구할 경우 배의 보상이 된다. 조작 방지용 )
	}
	
	public override Protocol ResponseProtocol() { return new MSGSM_RewardBox(); }
}

public class MSGSM_RewardBox : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(11901);
    public _Data m_Data = new _Data();
	
	public class _Data : Protocol
	{
		// 보상 추가 개수
		public int nType;
		public int nAmount;
		public int nGhem;
		
		// 개인 정보 갱신
		public _PCInfo m_PCInfo;
		
		// nType이 9라면..
		public _PlayerCard Card;
		
		public _Data ()
		{
			m_PCInfo = new _PCInfo();
			Card = new _PlayerCard();
		}
	}
}

public class _SpecialMissionInfo : Protocol
{
	// IDX
	public int nIdx;
	
	// 미션 타입. 0 : 스토리, 1 : 이벤트
	public int nMissionType = 0;
	
	// 스테이지 번호
	public int nStageNum = 0;
	
	// 난이도. nStageNum의 난이도(enum/GameDefine._GameStage_Type)
	public int nDifficulty = 0;

	// 시간 : 시작 시
	public int nStart_Hour;
	
	// 시간 : 시작 분
	public int nStart_Minute;
	
	// 시간 : 시작 초
	public int nStart_Second;
	
	// 시간 : 끝 시
	public int nEnd_Hour;
	
	// 시간 : 끝 분
	public int nEnd_Minute;
	
	// 시간 : 끝 초
	public int nEnd_Second;
	
	// 요일, -1이면 하루종일 해당( 초기값 )
	public int nDayWeek = -1;
}



public class _DailyEventQuestInfo : Protocol
{
	// Index of DailyEventQuestInfo
	public int nQIdx = -1;
	// Type of Bonus ( Enum/GameDefine._Mission_BonusType)
	public int nBonusType = -1;
	// Mission Goal Value : ex) BonusType.KILL_BOSS_ENEMY_COUNT -> float =2
	public float fValue = 0.0f;
	
}



//================================================================
public class MSGCM_SpecialMissionInfo : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(12700);
    public _Null m_Data = new _Null();
	
	public override Protocol ResponseProtocol() { return new MSGSM_SpecialMissionInfo(); }
}

public class MSGSM_SpecialMissionInfo : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(12701);
    public _Data m_Data = new _Data();
		
	public class _Data : Protocol
    {
        public Dictionary<string, _SpecialMissionInfo> SpecialMissionInfo;
		
		public _Data ()
		{
			SpecialMissionInfo = new Dictionary<string, _SpecialMissionInfo>();
		}
    }
}

//================================================================
public class MSGCM_DailyEventQuestList : Protocol
{
	public _MSGHeader MSGHeader = new _MSGHeader(12710);
	public _Null m_Data = new _Null();
	
	public override Protocol ResponseProtocol() { return new MSGSM_DailyEventQuestList();}
}

public class MSGSM_DailyEventQuestList : Protocol
{
	public _MSGHeader MSGHeader = new _MSGHeader(12711);
	public _Data m_Data = new _Data();
	
	public class _Data :Protocol
	{
		public Dictionary<string, _DailyEventQuestInfo> DailyQuestz;
		public _Data()
		{
			DailyQuestz = new Dictionary<string, _DailyEventQuestInfo>();
		}
	}
}
//================================================================
public class MSGCM_CheckSpecialMission : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(13600);
    public _Data m_Data = new _Data();
		
	public class _Data : Protocol
    {
		// 미션 인덱스
		public int nMissionInfoIdx = -1;
		
        /// <summary>
        /// -1 in these fields means unset.
        /// </summary>
        public int nMissionType = -1;
        public int nStageNum = -1;
    }
	
	public override Protocol ResponseProtocol() { return new MSGSM_CheckSpecialMission(); }
}

public class MSGSM_CheckSpecialMission : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(13601);
    public _Data m_Data = new _Data();
		
	public class _Data : Protocol
    {
        public bool bCheck;
    }
}

//================================================================

public class MSGCM_GM_GetSpecialMissionInfo : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(91400);
    public _Data m_Data = new _Data();
		
	public class _Data : Protocol
    {
        public int nSearchType;
    }
	
	public override Protocol ResponseProtocol() { return new MSGSM_GM_GetSpecialMissionInfo(); }
}

public class MSGSM_GM_GetSpecialMissionInfo : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(91401);
    public _Data m_Data = new _Data();
		
	public class _Data : Protocol
    {
        public Dictionary<string, _SpecialMissionInfo> SpecialMissionInfo;
		
		public _Data ()
		{
			SpecialMissionInfo = new Dictionary<string, _SpecialMissionInfo>();
		}
    }
}
