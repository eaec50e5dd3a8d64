/*
 * Describes fleet data and the fleet request and response messages. _FleetInfo combines a notice
 * (_FleetNotice), a status (_FleetStatus) and a membership block (_FleetMember), and _FleetPCInfo
 * is the member record reused for the notice editor, the master and the member lists. Inside the
 * package region, each MSGCM_ class returns its MSGSM_ partner from ResponseProtocol. The make and
 * my-fleet responses return a _FleetInfo plus a member list, the list and find responses return
 * lists of _FleetInfo, and the join, appoint, approval and leave responses carry only a header.
 * Several index and type fields start at -1 rather than 0.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 행동대 공통 정보
/// </summary>
public class _FleetPCInfo : Protocol
{
    /// <summary>
    /// Per-member numbers nested in _FleetPCInfo; all five ints start at 0.
    /// </summary>
    public class _Data : Protocol
    {
        public int      nLevel              = default(int);
        public int      nExp                = default(int);
        public int      nGhem               = default(int);
        public int      nFleetPoint         = default(int);
        public int      nFleetMoney         = default(int);
    }

    public String       _id                 = String.Empty;   
    public int          nIdx                = default(int);     
    /// <summary>
    /// Starts at -1, unlike the zero defaults of nIdx and Hash_Idx, so a record that was never
    /// filled holds -1 here.
    /// </summary>
    public int          nFleetIdx           = -1;
    public int          Hash_Idx            = default(int);
    public String       szChannelName       = String.Empty;     
    public String       szAppName           = String.Empty;     
    public String       szLoginKey          = String.Empty;       
    public String       szNickName          = String.Empty;      
    public _Data        m_Data              = new _Data();
    /// <summary>
    /// Declared long but initialized with default(Int64); in C# these are the same 64-bit type, so
    /// the value is 0.
    /// </summary>
    public long         nJoinTime           = default(Int64);
    /// <summary>
    /// Created eagerly, so m_LeaderCard is non-null on a new record.
    /// </summary>
    public _PlayerCard	m_LeaderCard		= new _PlayerCard();
    /// <summary>
    /// Holds a member type as a plain int, -1 until set; FleetData.GetGradeMedal takes the
    /// Fleet_MemberType enum, so passing this value there needs an explicit cast.
    /// </summary>
    public int          nMemberType         = -1;
    public long         nJoinApplyTime      = default(Int64);
    public long         nLastLogin          = default(Int64);
}

/// <summary>
/// Fleet record holding identity (_id, nIdx, szName), mark and country codes, and the nested
/// notice, status and member objects, each created eagerly so none is null on a new instance.
/// </summary>
public class _FleetInfo : Protocol
{
    public String _id                       = String.Empty;  
    /// <summary>
    /// -1 until set, matching the -1 default of nFleetIdx in the join request.
    /// </summary>
    public int nIdx                         = -1;
    public String  szName                   = String.Empty;
    /// <summary>
    /// FleetData.GetInsignia(int) turns this index into a sprite name; for example 23 becomes
    /// "Fleet_Mark_02_03_Spr".
    /// </summary>
    public int nMarkIdx                     = default(int);
    /// <summary>
    /// FleetData.GetCountry(int) maps codes 0 to 8 to language sprite names and any other value to
    /// "Language_Default".
    /// </summary>
    public int nCountryCode                 = default(int);
    public _FleetNotice m_Notice            = new _FleetNotice();
    public _FleetStatus m_Status            = new _FleetStatus();
    public _FleetMember m_Member            = new _FleetMember();
    public bool bIsAutoJoinApply            = default(bool);
}

/// <summary>
/// 행동대 공지사항 정보
/// </summary>
public class _FleetNotice : Protocol
{
    /// <summary>
    /// nEditTime is an int, while the join and login times in _FleetPCInfo are long.
    /// </summary>
    public int nEditTime                    = default(int);
    /// <summary>
    /// m_Editor is a full _FleetPCInfo, so each notice nests a whole member record, including its
    /// leader card.
    /// </summary>
    public _FleetPCInfo m_Editor            = new _FleetPCInfo();
    public String  szNotice                 = String.Empty;
}

/// <summary>
/// 행동대 정보
/// </summary>
public class _FleetStatus : Protocol
{
    /// <summary>
    /// Same fleet figures as _FleetPCInfo._Data except nGhem, in a different field order.
    /// </summary>
    public int nExp                         = default(int);
    public int nLevel                       = default(int);
    public int nFleetMoney                  = default(int);
    public int nFleetPoint                  = default(int);
}

/// <summary>
/// 행동대 멤버 정보
/// </summary>
public class _FleetMember : Protocol
{
    /// <summary>
    /// nMemberCnt is a plain field and is not computed from m_Memberz, so the two can differ if
    /// only one is set.
    /// </summary>
    public int                  nMemberCnt  = default(int);
    public _FleetPCInfo         m_Master    = new _FleetPCInfo();
    public List<_FleetPCInfo>   m_Memberz   = new List<_FleetPCInfo>();
}

#region package

/// <summary>
/// 행동대 만들기
/// </summary>
public class MSGCM_Fleet_Make : Protocol
{
    /// <summary>
    /// bIsAutoJoinApply is false and the name is empty by default, and nMarkIdx and nCountryCode
    /// start at -1. FleetData.GetInsignia(string) and GetCountry(string) also return -1 when they
    /// cannot map a name, so passing such a result through leaves the field at its default value.
    /// </summary>
    public class _Data : Protocol
    {
        public bool         bIsAutoJoinApply        = default(bool);
        public String       szFleetName             = String.Empty;
        public int          nMarkIdx                = -1;
        public int          nCountryCode            = -1;
    }

    public MSGCM_Fleet_Make()
    {
    }

    public override Protocol ResponseProtocol()
    {
        return new MSGSM_Fleet_Make();
    }

    public _MSGHeader   MSGHeader       = new _MSGHeader((Int32)MSG.CM_Fleet_Make);
    public _Data        m_Data          = new _Data();
}

/// <summary>
/// 행동대 만들기 응답
/// </summary>
public class MSGSM_Fleet_Make : Protocol
{
    public class _Data : Protocol
    {
        /// <summary>
        /// Returns the created fleet and a member list as two separate fields, in addition to the
        /// _FleetMember data nested inside FleetInfo.
        /// </summary>
        public _FleetInfo               FleetInfo = new _FleetInfo();
        public List<_FleetPCInfo>       FleetMemberList = new List<_FleetPCInfo>();
    }

    public MSGSM_Fleet_Make()
    {
    }

    public _MSGHeader   MSGHeader       = new _MSGHeader((Int32)MSG.SM_Fleet_Make);
    public _Data        m_Data          = new _Data();
}

/// <summary>
/// 행동대 목록
/// </summary>
public class MSGCM_Fleet_List : Protocol
{
    public MSGCM_Fleet_List()
    {
    }

    public override Protocol ResponseProtocol()
    {
        return new MSGSM_Fleet_List();
    }

    public _MSGHeader   MSGHeader   = new _MSGHeader((Int32)MSG.CM_Fleet_List);
    /// <summary>
    /// The payload is named Data rather than m_Data here, as in MSGCM_Fleet_Leave and
    /// MSGCM_Buddyz_Recommend, so code that reads it by name must use Data.
    /// </summary>
    public _Null        Data        = new _Null();
}

/// <summary>
/// 행동대 목록 응답
/// </summary>
public class MSGSM_Fleet_List : Protocol
{
    public class _Data : Protocol
    {
        /// <summary>
        /// List of fleets returned by the server; it is empty rather than null when nothing was
        /// filled in.
        /// </summary>
        public List<_FleetInfo> FleetListz = new List<_FleetInfo>();
    }

    public MSGSM_Fleet_List()
    {
    }

    public _MSGHeader   MSGHeader       = new _MSGHeader((Int32)MSG.SM_Fleet_List);
    public _Data        m_Data          = new _Data();
}

/// <summary>
/// 추천은 목록에서 가입한다.
/// </summary>
public class MSGCM_Fleet_Join : Protocol
{
    public class _Data : Protocol
    {
        /// <summary>
        /// -1 until the caller sets the chosen fleet's index.
        /// </summary>
        public int  nFleetIdx = -1;
    }

	public MSGCM_Fleet_Join()
    {
    }

    public override Protocol ResponseProtocol()
    {
        return new MSGSM_Fleet_Join();
    }

    public _MSGHeader MSGHeader = new _MSGHeader((Int32)MSG.CM_Fleet_Join);
    public _Data      m_Data    = new _Data();
}

/// <summary>
/// 추천은 목록에서 가입한다.
/// </summary>
public class MSGSM_Fleet_Join : Protocol
{
	public MSGSM_Fleet_Join()
    {
    }

    /// <summary>
    /// The join response has only a header and no payload field at all.
    /// </summary>
    public _MSGHeader MSGHeader = new _MSGHeader((Int32)MSG.SM_Fleet_Join);
}

/// <summary>
/// 행동대 검색하기(오픈 행동대 에서 닉네임으로 검색하며 결과는 가입요청이 아닌 목록 정보로 보여준다)
/// </summary>
public class MSGCM_Fleet_Find : Protocol
{
    public class _Data : Protocol
    {
        /// <summary>
        /// Fleet name to search for, empty by default.
        /// </summary>
        public String szFleetName = String.Empty;
    }

    public MSGCM_Fleet_Find()
    {
    }

    public override Protocol ResponseProtocol()
    {
        return new MSGSM_Fleet_Find();
    }

    public _MSGHeader   MSGHeader       = new _MSGHeader((Int32)MSG.CM_Fleet_Find);
    public _Data        m_Data          = new _Data();
}

/// <summary>
/// 행동대 검색하기(오픈 행동대 에서 닉네임으로 검색하며 결과는 가입요청이 아닌 목록 정보로 보여준다) 응답
/// </summary>
public class MSGSM_Fleet_Find : Protocol
{
    public class _Data : Protocol
    {
        /// <summary>
        /// FleetInfo is a list here, unlike the single _FleetInfo with the same name in other
        /// responses, so a search can return several fleets or none.
        /// </summary>
        public List<_FleetInfo> FleetInfo = new List<_FleetInfo>();
    }

    public MSGSM_Fleet_Find()
    {
    }

    public _MSGHeader   MSGHeader   = new _MSGHeader((Int32)MSG.SM_Fleet_Find);
    public _Data        m_Data      = new _Data();
}

/// <summary>
/// 행동대 정보
/// </summary>
public class MSGCM_MyFleet_Info : Protocol
{
    public MSGCM_MyFleet_Info()
    {
    }

    public override Protocol ResponseProtocol()
    {
        return new MSGSM_MyFleet_Info();
    }

	/// <summary>
	/// This request carries only the header and has no payload field, not even _Null.
	/// </summary>
	public _MSGHeader MSGHeader = new _MSGHeader((Int32)MSG.CM_MyFleet_Info);
}

/// <summary>
/// 행동대 정보 응답
/// </summary>
public class MSGSM_MyFleet_Info : Protocol
{
    public class _Data : Protocol
    {
        /// <summary>
        /// Same shape as the make response: one _FleetInfo plus a separate member list.
        /// </summary>
        public _FleetInfo                   FleetInfo = new _FleetInfo();
        public List<_FleetPCInfo>           FleetMemberList = new List<_FleetPCInfo>();
    }

    public MSGSM_MyFleet_Info()
    {
    }

    public _MSGHeader MSGHeader = new _MSGHeader((Int32)MSG.SM_MyFleet_Info);
    public _Data      m_Data    = new _Data();
}

/// <summary>
/// 행동대 임명(서브마스터 임명, 서브마스터 해임)
/// </summary>
public class MSGCM_Fleet_Appoint : Protocol
{
    public class _Data : Protocol
    {
        /// <summary>
        /// The target member is named by its string _id, not by its int nIdx, and nMemberType is
        /// the requested member type, -1 until set.
        /// </summary>
        public String       szTargetPCInfo_id       = String.Empty;
        public int          nMemberType             = -1;
    }

	public MSGCM_Fleet_Appoint()
    {
    }

    public override Protocol ResponseProtocol()
    {
        return new MSGSM_Fleet_Appoint();
    }

    public _MSGHeader   MSGHeader       = new _MSGHeader((Int32)MSG.CM_Fleet_Appoint);
    public _Data        m_Data          = new _Data();
}

/// <summary>
/// 행동대 임명 응답
/// </summary>
public class MSGSM_Fleet_Appoint : Protocol
{
	public MSGSM_Fleet_Appoint()
    {
    }

    /// <summary>
    /// The appoint response has only a header and no payload field.
    /// </summary>
    public _MSGHeader MSGHeader = new _MSGHeader((Int32)MSG.SM_Fleet_Appoint);
}

/// <summary>
/// 행동대 공지사항 설정
/// </summary>
public class MSGCM_Fleet_SetNotice : Protocol
{
    public class _Data : Protocol
    {
        /// <summary>
        /// Notice text, empty by default.
        /// </summary>
        public String       szNotice   = String.Empty;   
    }

    public MSGCM_Fleet_SetNotice()
    {
    }

    public override Protocol ResponseProtocol()
    {
        return new MSGSM_Fleet_SetNotice();
    }

    public _MSGHeader MSGHeader   = new _MSGHeader((Int32)MSG.CM_Fleet_SetNotice);
    public _Data      m_Data      = new _Data();
}

/// <summary>
/// 행동대 공지사항 설정 응답
/// </summary>
public class MSGSM_Fleet_SetNotice : Protocol
{
    public class _Data : Protocol
    {
        /// <summary>
        /// Returns the whole _FleetInfo, which nests the _FleetNotice, rather than the notice
        /// alone.
        /// </summary>
        public _FleetInfo                   FleetInfo = new _FleetInfo();
    }

	public MSGSM_Fleet_SetNotice()
    {
    }

    public _MSGHeader   MSGHeader   = new _MSGHeader((Int32)MSG.SM_Fleet_SetNotice);
    public _Data        m_Data      = new _Data();
}

/// <summary>
/// 행동대 가입 승인/거부
/// </summary>
public class MSGCM_Fleet_ApplyReqJoin : Protocol
{
    public class _Data : Protocol
    {
        /// <summary>
        /// One request covers both outcomes: bIsApply selects which one and defaults to false, and
        /// szReqJoinPCInfo_id names the applicant by string _id.
        /// </summary>
        public Boolean      bIsApply               = default(Boolean);
        public String       szReqJoinPCInfo_id     = String.Empty;
    }

    public MSGCM_Fleet_ApplyReqJoin()
    {
    }

    public override Protocol ResponseProtocol()
    {
        return new MSGSM_Fleet_ApplyReqJoin();
    }

    public _MSGHeader MSGHeader = new _MSGHeader((Int32)MSG.CM_Fleet_ApplyReqJoin);
    public _Data      m_Data    = new _Data();
}

/// <summary>
/// 행동대 가입 승인/거부 응답
/// </summary>
public class MSGSM_Fleet_ApplyReqJoin : Protocol
{
	public MSGSM_Fleet_ApplyReqJoin()
    {
    }

    /// <summary>
    /// The approval response has only a header and no payload field.
    /// </summary>
    public _MSGHeader MSGHeader = new _MSGHeader((Int32)MSG.SM_Fleet_ApplyReqJoin);
}

/// <summary>
/// 행동대 탈퇴
/// </summary>
public class MSGCM_Fleet_Leave : Protocol
{
	public MSGCM_Fleet_Leave()
    {
    }

    public override Protocol ResponseProtocol()
    {
        return new MSGSM_Fleet_Leave();
    }

    public _MSGHeader   MSGHeader   = new _MSGHeader((Int32)MSG.CM_Fleet_Leave);
    /// <summary>
    /// Leaving needs no arguments, so the payload is _Null, under the name Data.
    /// </summary>
    public _Null        Data        = new _Null();
}

/// <summary>
/// 행동대 탈퇴
/// </summary>
public class MSGSM_Fleet_Leave : Protocol
{
	public MSGSM_Fleet_Leave()
    {
    }

    /// <summary>
    /// The leave response has only a header and no payload field.
    /// </summary>
    public _MSGHeader MSGHeader = new _MSGHeader((Int32)MSG.SM_Fleet_Leave);
}
#endregion
