// The game's message header: the command id, the session a request carries and the result a reply carries.
using System;

public class _MSGHeader
{
    public int nCmd;
    // Copied from the session values when the message is built.
    public string szSession0;
    public string szSession1;
    public long nAccountIdx;
    /// <summary>
    /// Set by the server on a reply: its clock in epoch milliseconds, and whether the request succeeded.
    /// </summary>
    public long nTimeStamp;
    public bool bResult;

    public _MSGHeader(int cmd)
    {
        nCmd = cmd;
        szSession0 = Protocol.Session0;
        szSession1 = Protocol.Session1;
        nAccountIdx = Protocol.AccountIdx;
    }

    public _MSGHeader(MSG cmd) : this((int)cmd)
    {
    }
}
