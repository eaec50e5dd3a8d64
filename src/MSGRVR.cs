using System.Collections.Generic;
using UnityEngine;

public class _RVRNode : Protocol
{
	public int nRVRNodeIdx = 0;
	public int nRVRInfoIdx = 0;
	public int nCurrentClearCount = 0;

	public int nRedPCCount = 0;
	public int nBluePCCount = 0;
	
	public int nRedClearCount = 0;
	public int nBlueClearCount = 0;
	
	/// <summary>
	/// Owner of the node; red and blue each keep their own player and clear counts.
	/// </summary>
	public int nOwner = 0;
	
	/// <summary>
	/// true by default, so a new node counts as at war until the server says otherwise.
	/// </summary>
	public bool bIsNowWar = true;
	
	public Dictionary<string, _PCInfo> RedPCInfoz;
	public Dictionary<string, _PCInfo> BluePCInfoz;
	
	public _RVRNode()
	{
		RedPCInfoz = new Dictionary<string, _PCInfo>();
		BluePCInfoz = new Dictionary<string, _PCInfo>();
	}
}

public class _RVRMgr : Protocol
{
	// 레이드 2를 플레이 한 PC의 정보 ( 보상 )
	public _PCInfo LastClearPCInfoz;
	
	public Dictionary<string, _RVRNode> RVRNodez;
		
	public _RVRMgr()
	{
		LastClearPCInfoz = new _PCInfo();
		RVRNodez = new Dictionary<string, _RVRNode>();
	}
}

public class _RVRInfo : Protocol
{
	// IDX
	public int nIdx;
	public int nRaidInfoIdx;
	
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
	
	// Desc
	public string szDesc = string.Empty;
}

public class MSGCM_RVR_Info : Protocol
{
	public _MSGHeader MSGHeader = new _MSGHeader(12210);
	public _Null m_Data = new _Null();
	
	/// <summary>
	/// There is no response class in this file.
	/// </summary>
	public override Protocol ResponseProtocol() { return new MSGSM_RVR_Info(); }
}
