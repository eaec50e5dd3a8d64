/*
 * PVP messages built around _PVPMission, which records one match with its score, type, leader
 * card, start time and result. The start and result requests each embed a full _PVPMission
 * together with a list of indices, and the reward request names a PVP entry by index; all three
 * replies carry an empty _Null body.
 */
using System.Collections.Generic;
using UnityEngine;




// PVP 정보
public class _PVPMission : Protocol
{
	// 미션 인덱스
	public int nIdx;
	public string szNickName = string.Empty;
	
	// 미션 스코어
	public int nScore;
	
	// 미션 타입
	public int nPVPType;
	
	// 카드
	public _PlayerCard m_LeaderCard;
	public string _id = string.Empty;
	
	// 미션 시작 시간
	public long nStartTime;
	public long nTime;
	
	// 버디 플레이어의 스코어
	public int nBuddyScore = 0;
	
	// 미션 결과
	public int nResultType = 0;
	
	////////////////
	// 서버 참고용 // 서버에서 유저의 이동에 필요를 없애려고 추가, 클라이언트는 사용하지 않는다.
	public int state;
	////////////////
	
	
	public _PVPMission ()
	{
		// Allocating m_LeaderCard here means a new mission never starts with a null card.
		m_LeaderCard = new _PlayerCard();
	}
}

// PVP 시작
public class MSGCM_PVP_Start : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(13800);
    public _Data m_Data = new _Data();
	public class _Data : Protocol
	{
		public int nPVPIdx = 0;
		
		// 시작 데이터
		public _PVPMission m_PVPMission;
		
		// 버디 사용 유무
		public List<int> nItemIdxz;
		
		public _Data ()
		{
			// Both payload members are created here, so callers fill m_PVPMission fields and add
			// item indices without allocating anything.
			m_PVPMission = new _PVPMission();
			nItemIdxz = new List<int>();
		}
    }
	
	public override Protocol ResponseProtocol() { return new MSGSM_PVP_Start(); }
}

public class MSGSM_PVP_Start : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(13801);
    public _Null m_Data = new _Null();
}

// PVP 결과
public class MSGCM_PVP_Result : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(13802);
    public _Data m_Data = new _Data();
	public class _Data : Protocol
	{
		public int nPVPIdx = 0;
		
		// 결과 데이터
		public int nKillBossCnt = 0;
		public List<int> nMissionIdxz;
		public _PVPMission m_PVPMission;
		
		public _Data ()
		{
			// m_PVPMission and nMissionIdxz both start allocated and empty, so a result request
			// can go out with no mission indices at all.
			m_PVPMission = new _PVPMission();
			nMissionIdxz = new List<int>();
		}
    }
	
	public override Protocol ResponseProtocol() { return new MSGSM_PVP_Result(); }
}

public class MSGSM_PVP_Result : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(13803);
    public _Null m_Data = new _Null();
}

// PVP 보상
public class MSGCM_PVP_Reward : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(13804);
    public _Data m_Data = new _Data();
	public class _Data : Protocol
	{
		public int nIdx;
		/// <summary>
		/// nIdx and nPVPIdx have no initializers, so both are sent as 0 unless set.
		/// </summary>
		public int nPVPIdx;
	}
	
	public override Protocol ResponseProtocol() { return new MSGSM_PVP_Reward(); }
}

public class MSGSM_PVP_Reward : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(13805);
    public _Null m_Data = new _Null();
}
