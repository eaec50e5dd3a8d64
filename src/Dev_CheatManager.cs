/*
 * Defines the development and cheat message pairs. Each MSGCM_ request class carries an _MSGHeader
 * built from its MSG id and an m_Data payload, and its ResponseProtocol override returns a new
 * instance of the matching MSGSM_ class. Requests that take arguments nest a _Data class derived
 * from Protocol, and requests without arguments use _Null as the payload. Every response class in
 * this file has only a header and a _Null payload, so no reply here returns values. All fields are
 * initialized inline, which is why the parameterless constructors are empty.
 */
using System;
using UnityEngine;

/// <summary>
/// Request whose payload is a 64-bit command number plus a text string; MSGSM_Dev_500_MSG is the
/// reply object it creates.
/// </summary>
public class MSGCM_Dev_500_MSG : Protocol
{
    public MSGCM_Dev_500_MSG()
    {
    }

	public class _Data : Protocol
	{
        /// <summary>
        /// nCmd is Int64, while the other numeric payload fields in this file (nCash, nVIPPoint)
        /// are Int32; it is 0 until set.
        /// </summary>
        public Int64 nCmd				= default(Int64);
        public String MSG				= String.Empty;
	}

    /// <summary>
    /// Returns a new, empty response object on every call, so callers never share a response
    /// instance through this method.
    /// </summary>
    public override Protocol ResponseProtocol()
    {
        return new MSGSM_Dev_500_MSG();
    }

    public _MSGHeader MSGHeader			= new _MSGHeader((Int32)MSG.CM_Dev_500_MSG);
    public _Data      m_Data 	= new _Data();
}

public class MSGSM_Dev_500_MSG : Protocol
{
	public MSGSM_Dev_500_MSG()
    {
    }

    public _MSGHeader           MSGHeader  = new _MSGHeader((Int32)MSG.CM_Dev_500_MSG);
    public _Null                m_Data     = new _Null();
}

/// <summary>
/// Request carrying a mail title and body; both are empty strings rather than null until the caller
/// sets them.
/// </summary>
public class MSGCM_Dev_Mail_Client : Protocol
{
    public MSGCM_Dev_Mail_Client()
    {
    }

	public class _Data : Protocol
	{
        public String szMailTitle       = String.Empty;
        public String szMailBody        = String.Empty;
	}

    public override Protocol ResponseProtocol()
    {
        return new MSGSM_Dev_Mail_Client();
    }

    public _MSGHeader MSGHeader			= new _MSGHeader((Int32)MSG.CM_Dev_Mail_Client);
    public _Data      m_Data 	= new _Data();
}

public class MSGSM_Dev_Mail_Client : Protocol
{
	public MSGSM_Dev_Mail_Client()
    {
    }

    public _MSGHeader           MSGHeader  = new _MSGHeader((Int32)MSG.SM_Dev_Mail_Client);
    public _Null                m_Data     = new _Null();
}

/// <summary>
/// Each reload request has no arguments and uses _Null as its payload, so only the header id tells
/// InfozAll, Infoz0, Infoz1 and Infoz2 apart.
/// </summary>
public class MSGCM_Dev_InfozAll_Reload : Protocol
{
    public MSGCM_Dev_InfozAll_Reload()
    {
    }

    public _MSGHeader MSGHeader			= new _MSGHeader((Int32)MSG.CM_Dev_Infoz_All_Reload);
    public _Null      m_Data 	= new _Null();

    public override Protocol ResponseProtocol()
    {
        return new MSGSM_Dev_InfozAll_Reload();
    }
}

public class MSGSM_Dev_InfozAll_Reload : Protocol
{
	public MSGSM_Dev_InfozAll_Reload()
    {
    }

    public _MSGHeader           MSGHeader  = new _MSGHeader((Int32)MSG.SM_Dev_Infoz_All_Reload);
    public _Null                m_Data     = new _Null();
}

public class MSGCM_Dev_Infoz0_Reload : Protocol
{
    public MSGCM_Dev_Infoz0_Reload()
    {
    }

    public _MSGHeader MSGHeader			= new _MSGHeader((Int32)MSG.CM_Dev_Infoz0_Reload);
    public _Null      m_Data 	= new _Null();

    public override Protocol ResponseProtocol()
    {
        return new MSGSM_Dev_Infoz0_Reload();
    }
}

public class MSGSM_Dev_Infoz0_Reload : Protocol
{
	public MSGSM_Dev_Infoz0_Reload()
    {
    }

    public _MSGHeader           MSGHeader  = new _MSGHeader((Int32)MSG.SM_Dev_Infoz0_Reload);
    public _Null                m_Data     = new _Null();
}

public class MSGCM_Dev_Infoz1_Reload : Protocol
{
    public MSGCM_Dev_Infoz1_Reload()
    {
    }

    public _MSGHeader MSGHeader			= new _MSGHeader((Int32)MSG.CM_Dev_Infoz1_Reload);
    public _Null      m_Data 	= new _Null();

    public override Protocol ResponseProtocol()
    {
        return new MSGSM_Dev_Infoz1_Reload();
    }
}

public class MSGSM_Dev_Infoz1_Reload : Protocol
{
	public MSGSM_Dev_Infoz1_Reload()
    {
    }

    public _MSGHeader           MSGHeader  = new _MSGHeader((Int32)MSG.SM_Dev_Infoz1_Reload);
    public _Null                m_Data     = new _Null();
}

public class MSGCM_Dev_Infoz2_Reload : Protocol
{
    public MSGCM_Dev_Infoz2_Reload()
    {
    }

    public _MSGHeader MSGHeader			= new _MSGHeader((Int32)MSG.CM_Dev_Infoz2_Reload);
    public _Null      m_Data 	= new _Null();

    public override Protocol ResponseProtocol()
    {
        return new MSGSM_Dev_Infoz2_Reload();
    }
}

public class MSGSM_Dev_Infoz2_Reload : Protocol
{
	public MSGSM_Dev_Infoz2_Reload()
    {
    }

    public _MSGHeader           MSGHeader  = new _MSGHeader((Int32)MSG.SM_Dev_Infoz2_Reload);
    public _Null                m_Data     = new _Null();
}

/// <summary>
/// Request with two Int32 amounts that both default to 0; a request sent without setting them
/// carries zeros for both.
/// </summary>
public class MSGCM_Dev_SetCash : Protocol
{
    public MSGCM_Dev_SetCash()
    {
    }

	public class _Data : Protocol
	{
        public Int32 nCash              = default(Int32);
        public Int32 nVIPPoint          = default(Int32);
	}

    public override Protocol ResponseProtocol()
    {
        return new MSGSM_Dev_SetCash();
    }

    public _MSGHeader MSGHeader			= new _MSGHeader((Int32)MSG.CM_Dev_SetCash);
    public _Data      m_Data 	= new _Data();
}

public class MSGSM_Dev_SetCash : Protocol
{
	public MSGSM_Dev_SetCash()
    {
    }

    public _MSGHeader           MSGHeader  = new _MSGHeader((Int32)MSG.SM_Dev_SetCash);
    public _Null                m_Data     = new _Null();
}

/// <summary>
/// Request carrying a free-text report and a project tag string.
/// </summary>
public class MSGCM_Dev_Client_BugReport : Protocol
{
    public MSGCM_Dev_Client_BugReport()
    {
    }

	public class _Data : Protocol
	{
        public String szBugReport		= String.Empty;
        /// <summary>
        /// Defaults to "MS", so a report sent without touching szProject carries that tag instead
        /// of an empty string.
        /// </summary>
        public String szProject         = "MS";
	}

    public override Protocol ResponseProtocol()
    {
        return new MSGSM_Dev_Client_BugReport();
    }

    public _MSGHeader MSGHeader			= new _MSGHeader((Int32)MSG.CM_Dev_Client_BugReport);
    public _Data      m_Data 	= new _Data();
}

public class MSGSM_Dev_Client_BugReport : Protocol
{
	public MSGSM_Dev_Client_BugReport()
    {
    }

    public _MSGHeader           MSGHeader  = new _MSGHeader((Int32)MSG.SM_Dev_Client_BugReport);
    public _Null                m_Data     = new _Null();
}
