/*
 * Login and account-identity messages. The login request gathers device and channel details; on
 * success its reply copies the session strings, account index, id, login key and nickname from the
 * returned _PCInfo into Session0, Session1, AccountIdx, Id, LoginKey and NickName, then calls
 * IgaworksLink.Init. The change-ID exchange sends a from/to pair of channel, app name and login
 * key, and on success refreshes the same values plus the channel name. Further pairs look up a
 * player by id, reset user info by element, and fetch login event tables.
 */
using System;
using System.Collections.Generic;
using UnityEngine;




public class MSGCM_Login : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(10200);
    public _Data m_Data = new _Data();
	public class _Data : Protocol
	{
		public string szLoginKey = "0";
		public string szDeviceModel = string.Empty;
		public string szProcessorType = string.Empty;
		public string szOSInfo = string.Empty;
		public string szUDID = string.Empty;
		/// <summary>
		/// szChannelName and szAppName are set by field initializers, so GetChannelName and
		/// GetAppName are read when this payload is constructed, not when the message is sent.
		/// </summary>
		public string szChannelName = GetChannelName();
		public string szAppName = GetAppName();
		public string szAppID = "YOUR_APP_ID";
		public string szEmail = string.Empty;

	}
	public override Protocol ResponseProtocol() { return new MSGSM_Login(); }
}

public class MSGSM_Login : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(10201);
    public _Data m_Data = new _Data();
	public class _Data : Protocol
	{
		// 개인 정보
		public _PCInfo m_PCInfo;
		
		// 우편물 정보
		public List<_Gift> Giftz;
		
		public _Data ()
		{
			m_PCInfo = new _PCInfo();
			Giftz = new List<_Gift>();
		}
	}
	
	/// <summary>
	/// The identity copy runs only when MSGHeader.bResult is true; on failure the earlier Session0,
	/// Session1, AccountIdx, Id, LoginKey and NickName stay as they were. The DebugEx "Check" lines
	/// trace which branch ran, and IgaworksLink.Init is called last, only after a successful login
	/// has stored those values.
	/// </summary>
	public override void PostProcess()
	{
		DebugEx.Log("Check 6");
		if (MSGHeader.bResult) 
		{
			DebugEx.Log("Check 7");
			// Both session strings come from the nested m_Data of _PCInfo, while the account
			// index, id, login key and nickname are read from _PCInfo itself.
			Session0 = m_Data.m_PCInfo.m_Data.szSession0;
			Session1 = m_Data.m_PCInfo.m_Data.szSession1;
			AccountIdx = m_Data.m_PCInfo.nIdx;
			Id = m_Data.m_PCInfo._id;
			
			LoginKey = m_Data.m_PCInfo.szLoginKey;
			NickName = m_Data.m_PCInfo.szNickName;
			IgaworksLink.Init();
		}
		DebugEx.Log("Check 8");
	}

}
//================================================================
public class MSGCM_FindPCInfoByID : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(10212);
    public _Data m_Data = new _Data();
	public class _Data : Protocol
	{
		public string szFind_id = string.Empty;
	}
	
	public override Protocol ResponseProtocol() { return new MSGSM_FindPCInfoByID(); }
}

public class MSGSM_FindPCInfoByID : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(10213);
    public _Data m_Data = new _Data();
	public class _Data : Protocol
	{
		/// <summary>
		/// This bResult sits in the payload and is separate from MSGHeader.bResult.
		/// </summary>
		public bool bResult = false;
		
		// 개인 정보
		public _PCInfo FindPCInfo;
		
		public _Data ()
		{
			FindPCInfo = new _PCInfo();
		}
	}
	
	/// <summary>
	/// Empty override: the found player's _PCInfo stays in m_Data, and none of the session values
	/// are changed.
	/// </summary>
	public override void PostProcess()
	{
	}
}


public class MSGCM_ChangeID : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(10214);
    public _Data m_Data = new _Data();
	
	/// <summary>
	/// _UserId groups the three strings that identify an account here; m_From and m_To each start
	/// as a new instance with empty strings.
	/// </summary>
	public class _UserId : Protocol
	{
		public string szChannelName = string.Empty;
		public string szAppName = string.Empty;
		public string szLoginKey = string.Empty;
	}
	
	public class _Data : Protocol
	{
		public _UserId m_From = new _UserId();
		public _UserId m_To = new _UserId();
	}
	
	public override Protocol ResponseProtocol() { return new MSGSM_ChangeID(); }
}

public class MSGSM_ChangeID : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(10215);
    public _Data m_Data = new _Data();
	public class _Data : Protocol
	{
		// 개인 정보
		public _PCInfo m_PCInfo;
		
		public _Data ()
		{
			m_PCInfo = new _PCInfo();
		}
	}
	
	/// <summary>
	/// Same copy as the login reply with two differences: it stores the channel name through
	/// SetChannelName before logging it back through GetChannelName, and it does not call
	/// IgaworksLink.Init.
	/// </summary>
	public override void PostProcess()
	{
		if (MSGHeader.bResult == true) 
		{
			Session0 = m_Data.m_PCInfo.m_Data.szSession0;
			Session1 = m_Data.m_PCInfo.m_Data.szSession1;
			AccountIdx = m_Data.m_PCInfo.nIdx;
			Id = m_Data.m_PCInfo._id;
			SetChannelName(m_Data.m_PCInfo.szChannelName);
			LoginKey = m_Data.m_PCInfo.szLoginKey;
			NickName = m_Data.m_PCInfo.szNickName;

			DebugEx.Log("MSGSM_ChangeID: ChannelName = " + GetChannelName() + " | LoginKey = " + LoginKey + " | NickName = " + NickName);
		}
	}
}

//================================================================
public class MSGCM_InitUserInfo : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(10210);
    public _Data m_Data = new _Data();
	public class _Data : Protocol
	{
		/// <summary>
		/// nInitElement has no initializer, so a request built without setting it sends 0.
		/// </summary>
		public int nInitElement;
	}
	
	public override Protocol ResponseProtocol() { return new MSGSM_InitUserInfo(); }
}

public class MSGSM_InitUserInfo : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(10211);
    public _Null m_Data = new _Null();
}
//================================================================
public class _LoginEventInfo : Protocol
{
	// IDX
	public int nIdx = 0;
	
	// String
	public string szName_kr = "";
	public string szGiftKey = "";
	
	// Date
	public int nYear = 0;
	/// <summary>
	/// nYear, nMonth and nDay default to 0, so an entry built without them carries no valid
	/// calendar date.
	/// </summary>
	public int nMonth = 0;
	public int nDay = 0;
	
	// Reward Info
	public int nRewardType = 0;				// 보상_타입
	public int nRewardItemInfoIdx = 0;		// 보상_아이템 인덱스
	public int nRewardItemAmount = 0;		// 보상_아이템 갯수
	public int nNotiRewardBoxIdx = 0;		// 선물_보상함 인덱스
	
	public int nEventValue = 0;				// 보조 값
	public int nEff = 0;					// 공개 유무
}


public class MSGCM_GM_GetLoginEventInfo : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(91600);
    public _Data m_Data = new _Data();
		
	public class _Data : Protocol
    {
        /// <summary>
        /// nSearchType has no initializer, so an unset request sends 0.
        /// </summary>
        public int nSearchType;
    }
	
	public override Protocol ResponseProtocol() { return new MSGSM_GM_GetLoginEventInfo(); }
}

public class MSGSM_GM_GetLoginEventInfo : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(90601);
    public _Data m_Data = new _Data();
		
	public class _Data : Protocol
    {
        public Dictionary<string, _LoginEventInfo> LoginEventInfo;
		
		public _Data ()
		{
			// The event table is keyed by string and starts empty until filled from the reply.
			LoginEventInfo = new Dictionary<string, _LoginEventInfo>();
		}
    }
}
