/*
 * Ping message whose ResponseProtocol returns a new instance of its own class.
 */
using UnityEngine;




// 핑퐁핑퐁
public class MSGCM_PING_PONG : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(10001);
    public _Null m_Data = new _Null();
	
	public override Protocol ResponseProtocol() { return new MSGCM_PING_PONG(); }
}
