/*
 * Fetches the current player's info: the request sends an empty _Null body, and the reply returns
 * one _PCInfo allocated at field initialization.
 */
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
    public _Data m_Data = new _Data();
    public class _Data : Protocol
    {
        public _PCInfo m_PCInfo = new _PCInfo();
    }
}
