/*
 * Defines the GM message pairs for reading and updating raid and RVR information. The get requests
 * send only an Int32 nSearchType. The get responses and the update requests carry a string-keyed
 * dictionary of _RaidInfo or _RVRInfo records, so the same shape is used in both directions. The
 * raid update response carries only a _Null payload.
 */
using System;
using System.Collections.Generic;

public class MSGCM_GM_GetRaidInfo : Protocol
{
    public class _Data : Protocol
    {
		/// <summary>
		/// Search type sent as a plain Int32, 0 by default.
		/// </summary>
		public Int32 nSearchType = default(Int32);
    }

    public MSGCM_GM_GetRaidInfo()
    {
    }

    public override Protocol ResponseProtocol()
    {
        return new MSGSM_GM_GetRaidInfo();
    }

    public _MSGHeader   MSGHeader       = new _MSGHeader((Int32)MSG.CM_GM_GetRaidInfo);
    public _Data        m_Data          = new _Data();
}

public class MSGSM_GM_GetRaidInfo : Protocol
{
    public class _Data : Protocol
    {
        /// <summary>
        /// Raid records keyed by string; the dictionary is empty rather than null when no entries
        /// were filled in.
        /// </summary>
        public Dictionary<String, _RaidInfo>        RaidInfo        = new Dictionary<String, _RaidInfo>();
    }

    public MSGSM_GM_GetRaidInfo()
    {
    }

    public _MSGHeader   MSGHeader   = new _MSGHeader((Int32)MSG.SM_GM_GetRaidInfo);
    public _Data        m_Data      = new _Data();
}

public class MSGCM_GM_UpdateRaidInfo : Protocol
{
    public class _Data : Protocol
    {
        /// <summary>
        /// Same dictionary shape as the get response, so records read through MSGSM_GM_GetRaidInfo
        /// fit this field directly.
        /// </summary>
        public Dictionary<String, _RaidInfo>        RaidInfo        = new Dictionary<String, _RaidInfo>();
    }

    public MSGCM_GM_UpdateRaidInfo()
    {
    }

    public override Protocol ResponseProtocol()
    {
        return new MSGSM_GM_UpdateRaidInfo();
    }

    public _MSGHeader   MSGHeader       = new _MSGHeader((Int32)MSG.CM_GM_UpdateRaidInfo);
    public _Data        m_Data          = new _Data();
}

public class MSGSM_GM_UpdateRaidInfo : Protocol
{
    public MSGSM_GM_UpdateRaidInfo()
    {
    }

    public _MSGHeader   MSGHeader   = new _MSGHeader((Int32)MSG.SM_GM_UpdateRaidInfo);
    public _Null        m_Data      = new _Null();
}

public class MSGCM_GM_GetRVRInfo : Protocol
{
    public class _Data : Protocol
    {
        /// <summary>
        /// Search type for RVR data, 0 by default, as in the raid request.
        /// </summary>
        public Int32 nSearchType = default(Int32);
    }

    public MSGCM_GM_GetRVRInfo()
    {
    }

    public override Protocol ResponseProtocol()
    {
        return new MSGSM_GM_GetRVRInfo();
    }

    public _MSGHeader   MSGHeader   = new _MSGHeader((Int32)MSG.CM_GM_GetRVRInfo);
    public _Data        m_Data      = new _Data();
}

public class MSGSM_GM_GetRVRInfo : Protocol
{
    public class _Data : Protocol
    {
        public Dictionary<String, _RVRInfo>        RVRInfo        = new Dictionary<String, _RVRInfo>();
    }

    public MSGSM_GM_GetRVRInfo()
    {
    }

    public _MSGHeader   MSGHeader   = new _MSGHeader((Int32)MSG.SM_GM_GetRVRInfo);
    public _Data        m_Data      = new _Data();
}


public class MSGCM_GM_UpdateRVRInfo : Protocol
{
    public class _Data : Protocol
    {
        /// <summary>
        /// Same dictionary shape as MSGSM_GM_GetRVRInfo, so RVR records from that response fit here
        /// unchanged.
        /// </summary>
        public Dictionary<String, _RVRInfo> RVRInfo     = new Dictionary<String, _RVRInfo>();
    }

    public MSGCM_GM_UpdateRVRInfo()
    {
    }

    public override Protocol ResponseProtocol()
    {
        return new MSGSM_GM_UpdateRVRInfo();
    }

    public _MSGHeader MSGHeader = new _MSGHeader((Int32)MSG.CM_GM_UpdateRVRInfo);
    public _Data m_Data = new _Data();
}
