/*
 * Defines friend records and the friend request and response pairs, and turns the recommendation
 * response into client state. _Friend is the record rebuilt from JSON, and _FriendHelpz is a
 * per-friend cooldown entry. MSGSM_Buddyz_Recommend.PostProcess walks every JSON string in Buddyz,
 * drops the local player and existing friends, keeps one entry per login key, and hands the result
 * to UserData.Instance.SetFriendRecommend. It then rebuilds UserData.Instance.FriendHelps from
 * m_Friend_Helpz. The add, cancel, accept, reject and delete requests log an
 * AnalyticsManager.Friend event inside ResponseProtocol.
 */
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// PostProcess fills this record through DeserializeField from a JSON dictionary, and szLoginKey is
/// the key it uses for self-exclusion, friend-exclusion and de-duplication.
/// </summary>
public class _Friend : Protocol
{
    public Int32            nIdx                    = default(Int32);
    public String           szChannelName           = String.Empty;
    public String           szAppName               = String.Empty;
    public String           szLoginKey              = String.Empty;
    public String           szNickName              = String.Empty;
    public String           _id                     = String.Empty; 
    public _UserData        m_Data                  = new _UserData();
    public _PlayerCard      m_LeaderCard            = new _PlayerCard();
}

public class _FriendHelpz : Protocol
{
    public Int32 nIdx               = default(Int32);
    public String _id               = default(String);
    public Int64 nCoolTimeTick      = default(Int64);     // 쿨타임으로 수정 
}

public class MSGCM_Buddyz_Recommend : Protocol
{
    public MSGCM_Buddyz_Recommend()
    {
    }

    public override Protocol ResponseProtocol()
    {
        return new MSGSM_Buddyz_Recommend();
    }

    public _MSGHeader MSGHeader     = new _MSGHeader((Int32)MSG.CM_Buddyz_Recommend);
    public _Null      Data          = new _Null();
}

public class MSGSM_Buddyz_Recommend : Protocol
{
    public class _Data : Protocol
    {
        /// <summary>
        /// 전체, 오늘 할일, 받을 하트, 보낼 하트
        /// </summary>
        public Dictionary<String, List<String>> Buddyz = new Dictionary<string, List<string>>();
        /// <summary>
        /// String-keyed cooldown entries; PostProcess turns each value into a FriendHelpData when
        /// its _id differs from String.Empty.
        /// </summary>
        public Dictionary<String, _FriendHelpz> m_Friend_Helpz = new Dictionary<string, _FriendHelpz>();
    }

    public MSGSM_Buddyz_Recommend()
    {
    }

    public _MSGHeader   MSGHeader  = new _MSGHeader((Int32)MSG.SM_Buddyz_Recommend);
    public _Data        m_Data     = new _Data();

    /// <summary>
    /// This response object owns recommends; PostProcess appends to it and then passes this list
    /// object to SetFriendRecommend.
    /// </summary>
    List<_Friend>       recommends = new List<_Friend>();
    /// <summary>
    /// Returns the list reference itself, so callers can still change its contents.
    /// </summary>
    public List<_Friend> Recommends
    {
        get { return recommends; }
    }

    /// <summary>
    /// Calls base.PostProcess before touching the payload. Entries from all Buddyz lists are merged
    /// into one list, so a player who appears under several keys ends up there once.
    /// </summary>
    public override void PostProcess()
    {
        DebugEx.Log("PostProcess");
        base.PostProcess();
        foreach( List<string> lstJson in m_Data.Buddyz.Values )
        {
            foreach( string szJson in lstJson )
            {
                // Each string is parsed by MiniJSON into a dictionary, which DeserializeField then
                // copies into a new _Friend.
                _Friend friend = new _Friend();
                friend.DeserializeField(MiniJSON.Json.Deserialize(szJson) as IDictionary);

                // 내정보는 제외
                if (friend.szLoginKey == UserData.Instance.PCInfo.szLoginKey)
                    continue;

                // 친구는 제외
                if (UserData.Instance.Friends.Find(p => p.loginKey == friend.szLoginKey ) != null)
                    continue;

                // 비교정보
                _Friend comparison = recommends.Find(p => p.szLoginKey == friend.szLoginKey);
                // The first time a login key is seen, the friend is appended. Otherwise the stored
                // entry is replaced only when the new one has a strictly larger
                // m_Data.nLastRecvTime: stored 100 and new 150 replaces it, while 150 and 150
                // keeps the stored entry.
                if (comparison == null)
                {
                    recommends.Add(friend);
                }
                else
                {
                    // 최신 정보 이면 교체한다.
                    if (comparison.m_Data.nLastRecvTime < friend.m_Data.nLastRecvTime)
                    {
                        // Remove then Add moves the newer entry to the end, so list order follows
                        // the last replacement rather than the first appearance.
                        recommends.Remove(comparison);
                        recommends.Add(friend);
                    }
                }
            }
        }
        // Called once, after every JSON string has been processed, with the finished list.
        UserData.Instance.SetFriendRecommend(recommends);

        // 하트 
        UserData.Instance.FriendHelps.Clear();
        // FriendHelps was cleared just above, so after this loop it holds only entries from this
        // response.
        foreach( _FriendHelpz helpz in m_Data.m_Friend_Helpz.Values)
        {
            if( helpz._id != String.Empty)
            {
                FriendHelpData	friendHelpData = new FriendHelpData(helpz);
                UserData.Instance.FriendHelps.Add(friendHelpData);
            }
        }
    }
}

public class MSGCM_Buddy_Search : Protocol
{
    public class _Data : Protocol
    {
        /// <summary>
        /// nType is sent as a plain Int32 alongside several identifying fields: nIdx, szID, _id,
        /// szLoginKey, and the channel and app names.
        /// </summary>
        public Int32        nType               = default(Int32);
        public Int32        nIdx                = default(Int32);
        public String       szID                = String.Empty; 
        public String       szChannelName       = String.Empty;
        public String       szAppName           = String.Empty;
        public String       _id                 = String.Empty;
        public String       szLoginKey          = String.Empty;
    }

    public MSGCM_Buddy_Search()
    {
    }

    public override Protocol ResponseProtocol()
    {
        return new MSGSM_Buddy_Search();
    }

    public _MSGHeader   MSGHeader   = new _MSGHeader((Int32)MSG.CM_Buddy_Search);
    public _Data        m_Data      = new _Data();
}

public class MSGSM_Buddy_Search : Protocol
{
    public class _Data : Protocol
    {
        /// <summary>
        /// The search response returns a single _PCInfo.
        /// </summary>
        public _PCInfo          PCInfo = new _PCInfo();
    }

	public MSGSM_Buddy_Search()
    {
    }

    public _MSGHeader   MSGHeader   = new _MSGHeader((Int32)MSG.SM_Buddy_Search);
    public _Data        m_Data      = new _Data();
}

public class MSGCM_Buddy_ReqAdd : Protocol
{
    public class _Data : Protocol
    {
        public Int32        nIdx        = default(Int32);
        public String       _id         = String.Empty;
    }

    public MSGCM_Buddy_ReqAdd()
    {
    }

    public override Protocol ResponseProtocol()
    {
        // Records a Request event whenever this method runs, before the response object exists,
        // whatever the reply later contains.
        AnalyticsManager.Friend(AnalyticsManager.FriendAction.Request);
        return new MSGSM_Buddy_ReqAdd();
    }

    public _MSGHeader   MSGHeader   = new _MSGHeader((Int32)MSG.CM_Buddy_ReqAdd);
    public _Data        m_Data      = new _Data();
}

public class MSGSM_Buddy_ReqAdd : Protocol
{
	public MSGSM_Buddy_ReqAdd()
    {
    }

    public _MSGHeader   MSGHeader   = new _MSGHeader((Int32)MSG.SM_Buddy_ReqAdd);
    public _Null        m_Data      = new _Null();
}

public class MSGCM_ReqBuddyCancel : Protocol
{
    public class _Data : Protocol
    {
        public String       _id        = String.Empty;
    }

    public MSGCM_ReqBuddyCancel()
    {
    }

    public override Protocol ResponseProtocol()
    {
        // Records a CancelRequest event each time this method runs, before the response object is
        // created.
        AnalyticsManager.Friend(AnalyticsManager.FriendAction.CancelRequest);
        return new MSGSM_ReqBuddyCancel();
    }

    public _MSGHeader   MSGHeader   = new _MSGHeader((Int32)MSG.CM_ReqBuddyCancel);
    public _Data        m_Data      = new _Data();
}

public class MSGSM_ReqBuddyCancel : Protocol
{
	public MSGSM_ReqBuddyCancel()
    {
    }

    public _MSGHeader   MSGHeader   = new _MSGHeader((Int32)MSG.SM_ReqBuddyCancel);
    public _Null        m_Data      = new _Null();
}

public class MSGCM_Buddy_AcceptAdd : Protocol
{
    public class _Data : Protocol
    {
        public Int32        nIdx        = default(Int32);
        public String       _id         = String.Empty;
    }

	public MSGCM_Buddy_AcceptAdd()
    {
    }

    public override Protocol ResponseProtocol()
    {
        // Records an Accept event each time this method runs.
        AnalyticsManager.Friend(AnalyticsManager.FriendAction.Accept);
        return new MSGSM_Buddy_AcceptAdd();
    }

    public _MSGHeader   MSGHeader   = new _MSGHeader((Int32)MSG.CM_Buddy_AcceptAdd);
    public _Data        m_Data      = new _Data();
}

public class MSGSM_Buddy_AcceptAdd : Protocol
{
	public MSGSM_Buddy_AcceptAdd()
    {
    }

    public _MSGHeader   MSGHeader   = new _MSGHeader((Int32)MSG.SM_Buddy_AcceptAdd);
    public _Null        m_Data      = new _Null();
}

public class MSGCM_Buddy_RejectAdd : Protocol
{
    public class _Data : Protocol
    {
        public Int32        nIdx        = default(Int32);
        public String       _id         = String.Empty;
    }

	public MSGCM_Buddy_RejectAdd()
    {
    }

    public override Protocol ResponseProtocol()
    {
        // Records a Reject event each time this method runs.
        AnalyticsManager.Friend(AnalyticsManager.FriendAction.Reject);
        return new MSGSM_Buddy_RejectAdd();
    }

    public _MSGHeader   MSGHeader   = new _MSGHeader((Int32)MSG.CM_Buddy_RejectAdd);
    public _Data        m_Data      = new _Data();
}

public class MSGSM_Buddy_RejectAdd : Protocol
{
	public MSGSM_Buddy_RejectAdd()
    {
    }

    public _MSGHeader   MSGHeader   = new _MSGHeader((Int32)MSG.SM_Buddy_RejectAdd);
    public _Null        m_Data      = new _Null();
}

public class MSGCM_Buddy_Del : Protocol
{
    public class _Data : Protocol
    {
        public Int32        nIdx        = default(Int32);
        public String       _id         = String.Empty;
    }

	public MSGCM_Buddy_Del()
    {
    }

    public override Protocol ResponseProtocol()
    {
        // Records a Delete event each time this method runs.
        AnalyticsManager.Friend(AnalyticsManager.FriendAction.Delete);
        return new MSGSM_Buddy_Del();
    }

    public _MSGHeader   MSGHeader   = new _MSGHeader((Int32)MSG.CM_Buddy_Del);
    public _Data        m_Data      = new _Data();
}

public class MSGSM_Buddy_Del : Protocol
{
	public MSGSM_Buddy_Del()
    {
    }

    public _MSGHeader   MSGHeader   = new _MSGHeader((Int32)MSG.SM_Buddy_Del);
    public _Null        m_Data      = new _Null();
}

public class MSGCM_ReceivedFPInfo : Protocol
{
    public MSGCM_ReceivedFPInfo()
    {
    }

    public override Protocol ResponseProtocol()
    {
        return new MSGSM_ReceivedFPInfo();
    }

    public _MSGHeader   MSGHeader   = new _MSGHeader((Int32)MSG.CM_ReceivedFPInfo);
    public _Null        m_Data      = new _Null();
}

public class MSGSM_ReceivedFPInfo : Protocol
{
    public class _Data : Protocol
    {
        /// <summary>
        /// Received FP count, 0 until filled.
        /// </summary>
        public Int32 nReceivedFP = default(Int32);
    }

    public MSGSM_ReceivedFPInfo()
    {
    }

    public _MSGHeader   MSGHeader   = new _MSGHeader((Int32)MSG.SM_ReceivedFPInfo);
    public _Data        m_Data      = new _Data();
}
