using UnityEngine;


public class MSGCM_Get_PCInfo : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(13900);
    public _Null m_Data = new _Null();
	public override Protocol ResponseProtocol() { return new MSGSM_Get_PCInfo(); }
}

public class MSGSM_Get_PCInfo : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(13901);
    /// <summary>
    /// This type declares no m_Data field, so this _Data class is never filled. Here m_PCInfo is an
    /// int, not a _PCInfo.
    /// </summary>
    public class _Data : Protocol
    {
        public int m_PCInfo;
    }
}
