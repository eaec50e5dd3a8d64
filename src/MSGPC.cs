/*
 * Nickname change exchange: the reply reports duplicate-name and banned-word flags, and on success
 * its PostProcess stores the returned nickname in NickName.
 */
using UnityEngine;




// 이름 변경 요청
public class MSGCM_Change_NickName : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(12300);
    public _Data m_Data = new _Data();
	public class _Data : Protocol
	{
		// 닉네임
		public string szNickName = string.Empty;
	}
	
	public override Protocol ResponseProtocol() { return new MSGSM_Change_NickName(); }
}

// 이름 변경 답변
public class MSGSM_Change_NickName : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(12301);
    public _Data m_Data = new _Data();
	public class _Data : Protocol
	{
		// 중복된 닉네임
		public bool bOverlap = false;
		
		// 금지어
		public bool bProhibition = false;
		
		// 개인 정보
		public _PCInfo m_PCInfo;
		
		public _Data ()
		{
			m_PCInfo = new _PCInfo();
		}
	}
	
	/// <summary>
	/// Only szNickName is taken from the returned _PCInfo; every other field in it is left unused
	/// here.
	/// </summary>
	public override void PostProcess()
	{
		if (MSGHeader.bResult == true) 
		{
			NickName = m_Data.m_PCInfo.szNickName;
		}
	}
}
