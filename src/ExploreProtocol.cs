/*
 * Defines the explore start and end message pairs and _ExploreMission, the mission record nested
 * in the start request. MSGCM_Explore_Start sends a mission index with an _ExploreMission,
 * MSGCM_Explore_End sends the index and a bQuickCash flag, and both responses carry only a header
 * and a _Null payload.
 */
using System;

/// <summary>
/// Mission record with an index, two Int64 time values and an Int32 card inventory index, all 0
/// until set.
/// </summary>
public class _ExploreMission : Protocol
{
    public Int32 nIdx                   = default(Int32);
    public Int64 nStartTime             = default(Int64);
    public Int64 nTime                  = default(Int64);
    public Int32 nUseCardInvenIdx       = default(Int32);
}

public class MSGCM_Explore_Start : Protocol
{
	public class _Data : Protocol
	{
        public Int32 nMissionIdx                = default(Int32);
        /// <summary>
        /// Created eagerly, so m_ExploreMission is never null on a new request.
        /// </summary>
        public _ExploreMission	m_ExploreMission= new _ExploreMission();
	}

    public MSGCM_Explore_Start()
    {
    }

    public override Protocol ResponseProtocol()
    {
        return new MSGSM_Explore_Start();
    }

    public _MSGHeader MSGHeader         = new _MSGHeader((Int32)MSG.CM_Explore_Start);
    public _Data    m_Data              = new _Data();
}

public class MSGSM_Explore_Start : Protocol
{
    public MSGSM_Explore_Start()
    {
    }

    public _MSGHeader MSGHeader         = new _MSGHeader((Int32)MSG.SM_Explore_Start);
    public _Null      m_Data            = new _Null();
}

public class MSGCM_Explore_End : Protocol
{
	public class _Data : Protocol
	{
        public Int32    nMissionIdx             = default(Int32);
        /// <summary>
        /// false by default, so an end request sends bQuickCash false unless the caller sets it.
        /// </summary>
        public Boolean  bQuickCash              = default(Boolean);
	}

    public MSGCM_Explore_End()
    {
    }

    public override Protocol ResponseProtocol()
    {
        return new MSGSM_Explore_End();
    }

    public _MSGHeader MSGHeader         = new _MSGHeader((Int32)MSG.CM_Explore_End);
    public _Data    m_Data              = new _Data();
}

public class MSGSM_Explore_End : Protocol
{
	public MSGSM_Explore_End()
    {
    }

    public _MSGHeader MSGHeader         = new _MSGHeader((Int32)MSG.SM_Explore_End);
    public _Null      m_Data            = new _Null();
}
