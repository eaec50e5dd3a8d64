// Stand-in for the game server's social side: friends between the accounts it holds, fleets, chat, achievements and titles.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public partial class Server
    {
        readonly Dictionary<int, _FleetInfo> fleets = new Dictionary<int, _FleetInfo>();
        readonly List<_Chat> chats = new List<_Chat>();
        int chatCount;

        static readonly string[] basicCounters = { null, null, "InviteBuddy", "AddBuddy", "BigSuccessUpgrade", "GreatSuccessUpgrade", "Evolution", "Upgrade", "Gacha", "Ghem", "UseExtendCardInven", "Attend" };
        static readonly string[] questCounters = { null, "NormalMissionClear", "SpecialMissionClear", "CreateRoomRaidMission", "RaidMissionClear", "ChallengeMissionClear", "AddStar", "KillEnemyPlane", "BuddyHelp", "SendFP", "Upgrade", "Evolution", "KeepAliveReward", "FPGacha", "PremiumGacha", "GirlDate", "GirlPresent", "ExploreClear", "PVPClear", "KillBoss", "AllCard", null, "Ghem", "DailyAchievementAllClear", "WeeklyAchievementAllClear", "Card_Sell" };

        // An achievement row's condition, read as the client's AchievementHelper reads it: a basic type 1 needs one clear of
        // mission nvalue0; another type needs its counter (m_Data's nTotal_, Daily_nTotal_ or Weekly_nTotal_ field) at nvalue0.
        static bool Met(_PCInfo pc, int category, Dictionary<string, object> row)
        {
            int type = Int(row, "ntype");
            if (category == 0 && type == 1)
                return pc.m_PlayedMissionz.TryGetValue(Key(Int(row, "nvalue0")), out _PlayedMission played) && played.nClearCount >= 1;
            string[] names = category == 0 ? basicCounters : questCounters;
            System.Reflection.FieldInfo counter = type < names.Length && names[type] != null ? pc.m_Data.GetType().GetField(new[] { "", "Daily_", "Weekly_" }[category] + "nTotal_" + names[type]) : null;
            return (counter != null ? (int)counter.GetValue(pc.m_Data) : 0) >= Int(row, "nvalue0");
        }

        static _Friend FriendOf(_PCInfo pc)
        {
            _Friend f = new _Friend();
            f.nIdx = pc.nIdx;
            f.szChannelName = pc.szChannelName;
            f.szLoginKey = pc.szLoginKey;
            f.szNickName = pc.szNickName;
            f._id = pc._id;
            f.m_Data = RaidMember(pc).m_Data;
            f.m_Data.RaidRoom = pc.m_Data.RaidRoom;
            f.m_LeaderCard = Leader(pc);
            return f;
        }

        // What another player sees of an account: identity, level, last login, leader card as deck 0.
        static _PCInfo PublicView(_PCInfo pc)
        {
            _PCInfo view = new _PCInfo();
            view.nIdx = pc.nIdx;
            view._id = pc._id;
            view.szChannelName = pc.szChannelName;
            view.szLoginKey = pc.szLoginKey;
            view.szNickName = pc.szNickName;
            view.m_Data.nLevel = pc.m_Data.nLevel;
            view.m_Data.nLastRecvTime = pc.m_Data.nLastRecvTime;
            view.m_Data.nFinalMissionIdx = pc.m_Data.nFinalMissionIdx;
            _PlayerCard leader = Leader(pc);
            view.m_PlayerCardInven[Key(leader.nIdx)] = leader;
            view.m_PlayerCardIdxDeckz["Deck0"] = new List<int> { leader.nIdx };
            return view;
        }

        _PCInfo Other(string id)
        {
            _PCInfo other = Accounts.Values.FirstOrDefault(a => a._id == id && a != Me);
            if (other == null)
                throw new ServerError(Refused);
            return other;
        }

        static _FleetPCInfo FleetMember(_PCInfo pc, int fleetIdx, int type)
        {
            _FleetPCInfo m = new _FleetPCInfo();
            m._id = pc._id;
            m.nIdx = pc.nIdx;
            m.nFleetIdx = fleetIdx;
            m.szChannelName = pc.szChannelName;
            m.szLoginKey = pc.szLoginKey;
            m.szNickName = pc.szNickName;
            m.m_Data.nLevel = pc.m_Data.nLevel;
            m.m_Data.nExp = pc.m_Data.nExp;
            m.nJoinTime = m.nJoinApplyTime = m.nLastLogin = Now();
            m.m_LeaderCard = Leader(pc);
            m.nMemberType = type;
            return m;
        }

        _FleetInfo MyFleet()
        {
            _FleetInfo fleet;
            if (!fleets.TryGetValue(Account().m_FleetInfo.nIdx, out fleet))
                throw new ServerError(Refused);
            return fleet;
        }

        // Membership as the account sees it (nIdx -1 when none; bIsJoinApply once accepted), and the member count.
        void SetMember(_FleetInfo fleet, _PCInfo pc, int type)
        {
            fleet.m_Member.m_Memberz.RemoveAll(m => m._id == pc._id);
            pc.m_FleetInfo = new _UserFleetInfo();
            if (type >= 0)
            {
                fleet.m_Member.m_Memberz.Add(FleetMember(pc, fleet.nIdx, type));
                pc.m_FleetInfo.nIdx = fleet.nIdx;
                pc.m_FleetInfo.szName = fleet.szName;
                pc.m_FleetInfo.bIsJoinApply = type != (int)Fleet_MemberType.Fleet_MemberType_Waiting;
            }
            else
                pc.m_FleetInfo.nLastLeaveTime = Now();
            fleet.m_Member.nMemberCnt = fleet.m_Member.m_Memberz.Count(m => m.nMemberType != (int)Fleet_MemberType.Fleet_MemberType_Waiting);
            if (fleet.m_Member.nMemberCnt == 0)
                fleets.Remove(fleet.nIdx);
        }

        List<_Chat> ChatsFrom(int kind, int next)
        {
            int fleet = kind == 5 ? Account().m_FleetInfo.nIdx : -1;
            return chats.Where(c => c.nIdx >= next && (kind == 5 ? c.nChatKind == 5 && c.nToGameUserIdx == fleet : c.nChatKind == (kind == -1 ? 3 : kind)))
                .OrderByDescending(c => c.nIdx).Take(30).ToList();
        }

        // A system line for the main menu's ticker (kind 0; AutoScrollMessage.UpdateMsg reads nSysTemMsgInfozIdx: 1 gacha,
        // 2 evolve, 5 raid, 6 achievement), about the player's event.
        void SystemLine(_PCInfo pc, int msg, Action<_Chat> fill)
        {
            _Chat chat = new _Chat { nIdx = ++chatCount, nChatKind = 0, nSysTemMsgInfozIdx = msg, nFromGameUserIdx = pc.nIdx, szFrom_id = pc._id,
                szFromGameUserName = pc.szNickName, nLevel = pc.m_Data.nLevel, nVIPLevel = pc.m_Data.nVIPLevel };
            fill(chat);
            chats.Add(chat);
        }

        void AddSocialHandlers()
        {
            // Up to ten other accounts that are not friends yet, each as a _Friend in JSON; the helpers this account used, with when.
            On<MSGCM_Buddyz_Recommend, MSGSM_Buddyz_Recommend>((q, r) =>
            {
                List<string> list = Accounts.Values.Where(a => a != Account() && !Me.m_Friendz.ContainsKey(a._id))
                    .Take(10).Select(a => MiniJSON.Json.Serialize(FriendOf(a).SerializeField())).ToList();
                r.m_Data.Buddyz[Key(0)] = list;
                Dictionary<string, long> used;
                if (helperUses.TryGetValue(Me._id, out used))
                    foreach (var use in used)
                        r.m_Data.m_Friend_Helpz[Key(r.m_Data.m_Friend_Helpz.Count)] = new _FriendHelpz { nIdx = r.m_Data.m_Friend_Helpz.Count, _id = use.Key, nCoolTimeTick = use.Value };
            });
            // By nickname or index (nType 0) or login key (nType 2); nobody found leaves PCInfo blank (nIdx 0).
            On<MSGCM_Buddy_Search, MSGSM_Buddy_Search>((q, r) =>
            {
                _PCInfo found = Accounts.Values.FirstOrDefault(a => a != Account() && (q.m_Data.nType == 2 ? a.szLoginKey == q.m_Data.szLoginKey
                    : q.m_Data.szID.Length > 0 ? a.szNickName == q.m_Data.szID : a.nIdx == q.m_Data.nIdx));
                if (found != null)
                    r.m_Data.PCInfo = PublicView(found);
            });
            // The request waits on both sides; a target with a full friend list refuses it (159).
            On<MSGCM_Buddy_ReqAdd, MSGSM_Buddy_ReqAdd>((q, r) =>
            {
                _PCInfo other = Other(q.m_Data._id);
                if (Account().m_Friendz.ContainsKey(other._id))
                    throw new ServerError(Refused);
                if (other.m_Friendz.Count >= other.m_Data.nMaxHaveBuddy + other.m_Data.nAdditionalBuddy)
                    throw new ServerError(159);
                Me.m_Friendz_Req_Send[other._id] = FriendOf(other);
                other.m_Friendz_Req[Me._id] = FriendOf(Me);
                Me.m_Data.nTotal_InviteBuddy++;
            });
            On<MSGCM_ReqBuddyCancel, MSGSM_ReqBuddyCancel>((q, r) =>
            {
                _PCInfo other = Other(q.m_Data._id);
                Account().m_Friendz_Req_Send.Remove(other._id);
                other.m_Friendz_Req.Remove(Me._id);
            });
            On<MSGCM_Buddy_AcceptAdd, MSGSM_Buddy_AcceptAdd>((q, r) =>
            {
                _PCInfo other = Other(q.m_Data._id);
                if (!Account().m_Friendz_Req.Remove(other._id))
                    throw new ServerError(Refused);
                if (other.m_Friendz.Count >= other.m_Data.nMaxHaveBuddy + other.m_Data.nAdditionalBuddy)
                    throw new ServerError(159);
                other.m_Friendz_Req_Send.Remove(Me._id);
                Me.m_Friendz[other._id] = FriendOf(other);
                other.m_Friendz[Me._id] = FriendOf(Me);
                Me.m_Data.nTotal_AddBuddy++;
                other.m_Data.nTotal_AddBuddy++;
            });
            On<MSGCM_Buddy_RejectAdd, MSGSM_Buddy_RejectAdd>((q, r) =>
            {
                _PCInfo other = Other(q.m_Data._id);
                Account().m_Friendz_Req.Remove(other._id);
                other.m_Friendz_Req_Send.Remove(Me._id);
            });
            On<MSGCM_Buddy_Del, MSGSM_Buddy_Del>((q, r) =>
            {
                _PCInfo other = Other(q.m_Data._id);
                if (!Account().m_Friendz.Remove(other._id))
                    throw new ServerError(Refused);
                other.m_Friendz.Remove(Me._id);
            });

            // A new fleet with the player as master; a taken name is refused (293), as is a player already in one (284).
            On<MSGCM_Fleet_Make, MSGSM_Fleet_Make>((q, r) =>
            {
                string name = q.m_Data.szFleetName.Trim();
                if (name.Length == 0 || fleets.Values.Any(f => f.szName == name))
                    throw new ServerError(293);
                if (Account().m_FleetInfo.nIdx >= 0)
                    throw new ServerError(284);
                _FleetInfo fleet = new _FleetInfo();
                fleet._id = Guid.NewGuid().ToString("N").Substring(0, 24);
                fleet.nIdx = fleets.Keys.DefaultIfEmpty(0).Max() + 1;
                fleet.szName = name;
                fleet.nMarkIdx = q.m_Data.nMarkIdx;
                fleet.nCountryCode = q.m_Data.nCountryCode;
                fleet.bIsAutoJoinApply = q.m_Data.bIsAutoJoinApply;
                fleet.m_Status.nLevel = 1;
                fleets[fleet.nIdx] = fleet;
                SetMember(fleet, Me, (int)Fleet_MemberType.Fleet_MemberType_Master);
                fleet.m_Member.m_Master = fleet.m_Member.m_Memberz[0];
                r.m_Data.FleetInfo = fleet;
                r.m_Data.FleetMemberList = fleet.m_Member.m_Memberz;
            });
            On<MSGCM_Fleet_List, MSGSM_Fleet_List>((q, r) => r.m_Data.FleetListz = fleets.Values.ToList());
            On<MSGCM_Fleet_Find, MSGSM_Fleet_Find>((q, r) => r.m_Data.FleetInfo = fleets.Values.Where(f => f.szName.Contains(q.m_Data.szFleetName)).ToList());
            // Joins at once when the fleet accepts everyone, else waits for the master's answer; a full fleet refuses (284).
            On<MSGCM_Fleet_Join, MSGSM_Fleet_Join>((q, r) =>
            {
                _FleetInfo fleet;
                if (!fleets.TryGetValue(q.m_Data.nFleetIdx, out fleet) || Account().m_FleetInfo.nIdx >= 0)
                    throw new ServerError(284);
                int max = Int(Row("FleetLevel", fleet.m_Status.nLevel - 1), "nmaxmember");
                if (fleet.m_Member.nMemberCnt >= max)
                    throw new ServerError(284);
                SetMember(fleet, Me, fleet.bIsAutoJoinApply ? (int)Fleet_MemberType.Fleet_MemberType_Newbie : (int)Fleet_MemberType.Fleet_MemberType_Waiting);
            });
            On<MSGCM_MyFleet_Info, MSGSM_MyFleet_Info>((q, r) =>
            {
                _FleetInfo fleet = MyFleet();
                r.m_Data.FleetInfo = fleet;
                r.m_Data.FleetMemberList = fleet.m_Member.m_Memberz;
            });
            // The master or a sub-master sets a member's grade; -1 expels.
            On<MSGCM_Fleet_Appoint, MSGSM_Fleet_Appoint>((q, r) =>
            {
                _FleetInfo fleet = MyFleet();
                _FleetPCInfo me = fleet.m_Member.m_Memberz.First(m => m._id == Me._id);
                if (me.nMemberType > (int)Fleet_MemberType.Fleet_MemberType_SubMaster || q.m_Data.szTargetPCInfo_id == Me._id)
                    throw new ServerError(Refused);
                SetMember(fleet, Other(q.m_Data.szTargetPCInfo_id), q.m_Data.nMemberType);
            });
            On<MSGCM_Fleet_SetNotice, MSGSM_Fleet_SetNotice>((q, r) =>
            {
                _FleetInfo fleet = MyFleet();
                fleet.m_Notice.szNotice = q.m_Data.szNotice;
                fleet.m_Notice.nEditTime = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                fleet.m_Notice.m_Editor = fleet.m_Member.m_Memberz.First(m => m._id == Me._id);
                r.m_Data.FleetInfo = fleet;
            });
            // The master or a sub-master accepts (as newbie) or turns away a waiting player.
            On<MSGCM_Fleet_ApplyReqJoin, MSGSM_Fleet_ApplyReqJoin>((q, r) =>
            {
                _FleetInfo fleet = MyFleet();
                _PCInfo other = Other(q.m_Data.szReqJoinPCInfo_id);
                if (fleet.m_Member.m_Memberz.First(m => m._id == Me._id).nMemberType > (int)Fleet_MemberType.Fleet_MemberType_SubMaster
                    || !fleet.m_Member.m_Memberz.Any(m => m._id == other._id && m.nMemberType == (int)Fleet_MemberType.Fleet_MemberType_Waiting))
                    throw new ServerError(286);
                SetMember(fleet, other, q.m_Data.bIsApply ? (int)Fleet_MemberType.Fleet_MemberType_Newbie : -1);
            });
            // Leaving (or withdrawing a join request); a fleet left empty is gone.
            On<MSGCM_Fleet_Leave, MSGSM_Fleet_Leave>((q, r) => SetMember(MyFleet(), Me, -1));

            // A line to all (kind 3) or to the player's fleet (kind 5); the reply, like a poll, holds the lines from the sent cursor on.
            On<MSGCM_CHAT_SEND, MSGSM_CHAT_SEND>((q, r) =>
            {
                _PCInfo pc = Account();
                _Chat chat = q.m_Data.m_Chat;
                int next = chat.nIdx;
                if (chat.nChatKind != 3 && (chat.nChatKind != 5 || pc.m_FleetInfo.nIdx < 0))
                    throw new ServerError(Refused);
                chat.nIdx = ++chatCount;
                chat.nFromGameUserIdx = pc.nIdx;
                chat.szFrom_id = pc._id;
                chat.szFromGameUserName = pc.szNickName;
                chat.nToGameUserIdx = chat.nChatKind == 5 ? pc.m_FleetInfo.nIdx : 0;
                chat.nLevel = pc.m_Data.nLevel;
                chat.nVIPLevel = pc.m_Data.nVIPLevel;
                chat.m_LeaderCard = Leader(pc);
                chats.Add(chat);
                r.m_Data.nChatKind = chat.nChatKind;
                r.m_Data.Log_Chat_All = ChatsFrom(chat.nChatKind, next);
            });
            // Polls: -1 all-server lines, 5 the fleet's lines, 0 the ticker's system lines; newest first, from the cursor nIdx on.
            On<MSGCM_SystemMsg, MSGSM_SystemMsg>((q, r) => r.m_Data.Log_Chat_All = ChatsFrom(q.m_Data.nChatKind, q.m_Data.nIdx));

            // A basic achievement (category 0) is kept once its condition is met, and gives the title of the next
            // number when the title strings name one (title 0 is "none"; the tutorial's achievement 1 gives the title 2 that
            // TitlePopup points at); the account's open daily (1) and weekly (2) quests are marked clear. Each puts the row's
            // reward (nrewardtype, as ItemClass, nrewarditeminfoidx, nrewarditemamount) in the gift box.
            On<MSGCM_Req_Achievement, MSGSM_Req_Achievement>((q, r) =>
            {
                _PCInfo pc = Account();
                int idx = q.m_Data.nAchievementIdx;
                string[] tables = { "AchievementInfoz", "DailyAchievementInfoz", "WeeklyAchievementInfoz" };
                Dictionary<string, object> row = q.m_Data.nCategory < 0 || q.m_Data.nCategory > 2 ? null : Row(tables[q.m_Data.nCategory], idx);
                if (row == null || !Met(pc, q.m_Data.nCategory, row))
                    throw new ServerError(Refused);
                if (q.m_Data.nCategory == 0)
                {
                    if (pc.m_Achievementz.ContainsKey(Key(idx)))
                        throw new ServerError(Refused);
                    pc.m_Achievementz[Key(idx)] = new _Achievement { nIdx = idx };
                    AddGift(pc, Int(row, "nrewardtype"), Int(row, "nrewarditeminfoidx"), Int(row, "nrewarditemamount"), (string)row["szachievementtitle"]);
                    SystemLine(pc, 6, c => c.nAchievementInfoIdx = idx);
                    if (Table("PlayerTitleStringInfoz").Any(t => t.TryGetValue("szkey", out object k) && (k as string) == "PlayerTitle_" + (idx + 1)))
                        pc.m_PlayerTitlez[Key(idx + 1)] = new _PlayerTitle { nIdx = idx + 1 };
                    return;
                }
                Dictionary<string, _UserDailyWeeklyAchievement> list = q.m_Data.nCategory == 1 ? pc.m_DailyAchievementz : pc.m_WeeklyAchievementz;
                if (!list.ContainsKey(Key(idx)) || list[Key(idx)].bClear)
                    throw new ServerError(Refused);
                list[Key(idx)].bClear = true;
                AddGift(pc, Int(row, "nrewardtype"), Int(row, "nrewarditeminfoidx"), Int(row, "nrewarditemamount"), q.m_Data.nCategory == 1 ? "Daily quest" : "Weekly quest");
            });
            // A title the player owns, or none (0 or -1).
            On<MSGCM_Set_PlayerTitle, MSGSM_Set_PlayerTitle>((q, r) =>
            {
                int idx = q.m_Data.nPlayerTitleInfoIdx;
                if (idx > 0 && !Account().m_PlayerTitlez.Values.Any(t => t.nIdx == idx))
                    throw new ServerError(Refused);
                Account().m_Data.nPlayerTitleInfoIdx = Math.Max(0, idx);
            });
        }
    }
}
