// Stand-in for the game server's modes: story, special missions, raid rooms, challenge, ranks, PvP, exploration, girls (battle results are in Handlers.Battle.cs).
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public partial class Server
    {
        readonly Dictionary<int, _RaidRoom> raidRooms = new Dictionary<int, _RaidRoom>();

        static _PlayerCard Leader(_PCInfo pc)
        {
            List<int> deck;
            _PlayerCard card;
            if (pc.m_PlayerCardIdxDeckz.TryGetValue("Deck0", out deck) && deck.Count > 0 && pc.m_PlayerCardInven.TryGetValue(Key(deck[0]), out card))
                return card;
            return pc.m_PlayerCardInven.Values.FirstOrDefault() ?? new _PlayerCard();
        }

        static _RaidFriend RaidMember(_PCInfo pc)
        {
            _RaidFriend f = new _RaidFriend();
            f.nIdx = pc.nIdx;
            f.szLoginKey = pc.szLoginKey;
            f.szNickName = pc.szNickName;
            f.m_Data.nLevel = pc.m_Data.nLevel;
            f.m_Data.nLastRecvTime = pc.m_Data.nLastRecvTime;
            f.m_Data.nFinalMissionIdx = pc.m_Data.nFinalMissionIdx;
            f.m_LeaderCard = Leader(pc);
            return f;
        }

        _RaidRoom RoomOf(int idx)
        {
            _RaidRoom room;
            if (!raidRooms.TryGetValue(idx, out room))
                throw new ServerError(Refused);
            return room;
        }

        // Open all day, every day: special/hard/weekday stages are the MissionInfoz rows whose nmissiontype is not 0 (story).
        static Dictionary<string, _SpecialMissionInfo> SpecialMissions()
        {
            Dictionary<string, _SpecialMissionInfo> list = new Dictionary<string, _SpecialMissionInfo>();
            foreach (Dictionary<string, object> m in Table("MissionInfoz").Where(m => Int(m, "nmissiontype") != 0))
            {
                _SpecialMissionInfo info = new _SpecialMissionInfo();
                info.nIdx = list.Count;
                info.nMissionType = Int(m, "nmissiontype");
                info.nStageNum = Int(m, "nstagenum");
                info.nEnd_Hour = 23;
                info.nEnd_Minute = info.nEnd_Second = 59;
                if (!list.Values.Any(i => i.nMissionType == info.nMissionType && i.nStageNum == info.nStageNum))
                    list[Key(info.nIdx)] = info;
            }
            return list;
        }

        // This month's challenge: key and leaderboard key "yyyyMM", every stage of stage kind 1.
        static _ChallengeInfo Challenge()
        {
            DateTime first = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1), last = first.AddMonths(1).AddDays(-1);
            _ChallengeInfo info = new _ChallengeInfo();
            info.szKey = info.szLeaderBoardKey = first.ToString("yyyyMM");
            info.szPrevLeaderBoardKey = first.AddMonths(-1).ToString("yyyyMM");
            info.nStartYear = first.Year; info.nStartMonth = first.Month; info.nStartDay = 1;
            info.nEndYear = last.Year; info.nEndMonth = last.Month; info.nEndDay = last.Day;
            foreach (System.Reflection.FieldInfo f in typeof(_ChallengeInfo).GetFields().Where(f => f.Name.StartsWith("nStage")))
                f.SetValue(info, 1);
            return info;
        }

        void AddModeHandlers()
        {
            // Stamina (nneedstp) is spent when the battle starts; the items taken along are used up.
            On<MSGCM_GAME_START, MSGSM_GAME_START>((q, r) =>
            {
                Dictionary<string, object> mission = Row("MissionInfoz", q.m_Data.nMissionIdx);
                if (mission == null)
                    throw new ServerError(Refused);
                q.m_Data.nItemIdxz.ForEach(i => TakeItem(Account(), i, 1));
                UseStamina(Account(), Int(mission, "nneedstp"));
            });
            On<MSGCM_SpecialMissionInfo, MSGSM_SpecialMissionInfo>((q, r) => r.m_Data.SpecialMissionInfo = SpecialMissions());
            On<MSGCM_GM_GetSpecialMissionInfo, MSGSM_GM_GetSpecialMissionInfo>((q, r) => r.m_Data.SpecialMissionInfo = SpecialMissions());

            // Every RaidInfoz raid is open today, on this server (its address given as the raid server).
            On<MSGCM_Raid_Info_List, MSGSM_Raid_Info_List>((q, r) =>
            {
                DateTime today = DateTime.Today;
                foreach (Dictionary<string, object> raid in Table("RaidInfoz"))
                {
                    _RaidInfo info = new _RaidInfo();
                    info.nIdx = info.nRaidInfoIdx = Int(raid, "nidx");
                    info.nStart_Year = info.nEnd_Year = today.Year;
                    info.nStart_Month = info.nEnd_Month = today.Month;
                    info.nStart_Day = info.nEnd_Day = today.Day;
                    info.nEnd_Hour = 23;
                    info.nEnd_Minute = info.nEnd_Second = 59;
                    info.szIP = "127.0.0.1";
                    info.nPort = Port;
                    r.m_Data.RaidInfo[Key(info.nIdx)] = info;
                }
            });
            // A room of an unknown index comes back blank.
            On<MSGCM_Raid_REQ_Status, MSGSM_Raid_REQ_Status>((q, r) =>
            {
                _RaidRoom room;
                if (raidRooms.TryGetValue(q.m_Data.nRaidRoomIdx, out room))
                    r.m_Data.RaidRoom = room;
            });
            // A new room with the raid's full boss HP, the player in it; costs the raid's stamina.
            On<MSGCM_Raid_Start, MSGSM_Raid_Start>((q, r) =>
            {
                _PCInfo pc = Account();
                Dictionary<string, object> raid = Row("RaidInfoz", q.m_Data.nRaidInfoIdx);
                if (raid == null)
                    throw new ServerError(Refused);
                UseStamina(pc, Int(raid, "nneedstp"));
                _RaidRoom room = new _RaidRoom();
                room.nRaidRoomIdx = raidRooms.Count + 1;
                room.nRaidInfoIdx = q.m_Data.nRaidInfoIdx;
                room.nCurrentBossHP = Int(raid, "nbosshp");
                room.nStartTime = Now();
                // The room lives on the raid server the client names, else on this one.
                room.szIP = string.IsNullOrEmpty(q.m_Data.szIP) ? "127.0.0.1" : q.m_Data.szIP;
                room.nPort = q.m_Data.nPort != 0 ? q.m_Data.nPort : Port;
                room.PCInfoz[Key(pc.nIdx)] = RaidMember(pc);
                room.PCInfoz[Key(pc.nIdx)].nEnterCount = 1;
                room.nPCCount = 1;
                raidRooms[room.nRaidRoomIdx] = room;
                pc.m_Data.RaidRoom = new _SimpleRaidRoom { nRaidInfoIdx = room.nRaidInfoIdx, nRaidRoomIdx = room.nRaidRoomIdx, nStartTime = room.nStartTime, nBroadcast = q.m_Data.nBroadcast };
                pc.m_PlayedRaidz[Key(room.nRaidRoomIdx)] = new _PlayedRaid { nIdx = room.nRaidRoomIdx, nRaidInfoIdx = room.nRaidInfoIdx };
                pc.m_Data.Daily_nTotal_CreateRoomRaidMission++;
                r.m_Data.RaidRoom = room;
            });
            // Joining (or re-entering) a room while it is not full, for the raid's stamina and the items taken along.
            On<MSGCM_Raid_Enter, MSGSM_Raid_Enter>((q, r) =>
            {
                _PCInfo pc = Account();
                _RaidRoom room = RoomOf(q.m_Data.nRaidRoomIdx);
                Dictionary<string, object> raid = Row("RaidInfoz", room.nRaidInfoIdx);
                _RaidFriend me;
                if (!room.PCInfoz.TryGetValue(Key(pc.nIdx), out me))
                {
                    if (room.PCInfoz.Count >= Math.Max(1, Int(raid, "nmaxuser")) || room.nCurrentBossHP <= 0)
                        throw new ServerError(Refused);
                    room.PCInfoz[Key(pc.nIdx)] = me = RaidMember(pc);
                    room.nPCCount = room.PCInfoz.Count;
                    pc.m_PlayedRaidz[Key(room.nRaidRoomIdx)] = new _PlayedRaid { nIdx = room.nRaidRoomIdx, nRaidInfoIdx = room.nRaidInfoIdx };
                }
                q.m_Data.nItemIdxz.ForEach(i => TakeItem(pc, i, 1));
                UseStamina(pc, Int(raid, "nneedstp"));
                me.nEnterCount++;
                r.m_Data.RaidRoom = room;
            });
            // nDamage is the player's total so far; the boss has its full HP less every member's total.
            On<MSGCM_Raid_Attack, MSGSM_Raid_Attack>((q, r) =>
            {
                _RaidRoom room = RoomOf(q.m_Data.nRaidRoomIdx);
                _RaidFriend me;
                if (!room.PCInfoz.TryGetValue(Key(Account().nIdx), out me))
                    throw new ServerError(Refused);
                me.nDamage = Math.Max(me.nDamage, q.m_Data.nDamage);
                room.nCurrentBossHP = Math.Max(0, Int(Row("RaidInfoz", room.nRaidInfoIdx), "nbosshp") - room.PCInfoz.Values.Sum(f => f.nDamage));
                r.m_Data.RaidRoom = room;
            });
            On<MSGCM_ChallengeMission_Info, MSGSM_ChallengeMission_Info>((q, r) => r.m_Data.gInfo_ChallengeMissionInfo[Key(0)] = Challenge());
            // The player's challenge run as the client sends it.
            On<MSGCM_ChallengeMissionUpdate, MSGSM_ChallengeMissionUpdate>((q, r) =>
            {
                if (q.m_Data.m_ChallengeMission.szChallengeInfoKey != Challenge().szKey)
                    throw new ServerError(Refused);
                Account().m_ChallengeMission = q.m_Data.m_ChallengeMission;
            });
            // A free reset while nRemainChallengeReset lasts, or one for GlobalInfo nchallengeresetcash cash; the run starts over.
            On<MSGCM_ChallengeMissionReset, MSGSM_ChallengeMissionReset>((q, r) =>
            {
                _PCInfo pc = Account();
                if (q.m_Data.bIsCash)
                    Pay(pc, GachaGameData.BuyTypeCash, Global("nchallengeresetcash"));
                else if (pc.m_Data.nRemainChallengeReset-- <= 0)
                    throw new ServerError(Refused);
                _ChallengeMission run = new _ChallengeMission();
                run.szChallengeInfoKey = Challenge().szKey;
                run.nBestScore = pc.m_ChallengeMission.nBestScore;
                pc.m_ChallengeMission = run;
            });
            // Every account's best score under the key, highest first ("nRankIdx0".."), and the player's own place (0 based).
            On<MSGCM_Rank, MSGSM_Rank>((q, r) =>
            {
                List<_PCInfo> board = Accounts.Values.Where(a => a.m_ChallengeMission.szChallengeInfoKey == q.m_Data.szKey).OrderByDescending(a => a.m_ChallengeMission.nBestScore).ToList();
                for (int i = 0; i < board.Count; i++)
                {
                    _Rank rank = new _Rank { nIdx = board[i].nIdx, _id = board[i]._id, szNickName = board[i].szNickName, nScore = board[i].m_ChallengeMission.nBestScore, nLeaderCardIdx = Leader(board[i]).nPlayerCardInfoIdx };
                    r.m_Data.m_Rank["nRankIdx" + i] = rank;
                }
                r.m_Data.nMyRank = board.IndexOf(Account());
                r.m_Data.nMyScore = Me.m_ChallengeMission.nBestScore;
            });
            On<MSGCM_Update_Rank, MSGSM_Update_Rank>((q, r) =>
            {
                if (q.m_Data.szKey == Account().m_ChallengeMission.szChallengeInfoKey)
                    Me.m_ChallengeMission.nBestScore = Math.Max(Me.m_ChallengeMission.nBestScore, q.m_Data.nBestScore);
            });

            // A PvP challenge costs PVPInfoz nneedcash (type 1) or nneedghem (type 0) and waits as a request.
            On<MSGCM_PVP_Start, MSGSM_PVP_Start>((q, r) =>
            {
                _PCInfo pc = Account();
                Dictionary<string, object> pvp = Row("PVPInfoz", q.m_Data.nPVPIdx) ?? Table("PVPInfoz").FirstOrDefault();
                _PVPMission mission = q.m_Data.m_PVPMission;
                if (pc.m_Req_PVP_Mission.ContainsKey(mission._id + "/" + mission.szNickName))
                    throw new ServerError(240);
                if (mission.nPVPType == 1)
                    Pay(pc, GachaGameData.BuyTypeCash, Int(pvp, "nneedcash"));
                else
                    Pay(pc, GachaGameData.BuyTypeGhem, Int(pvp, "nneedghem"));
                q.m_Data.nItemIdxz.ForEach(i => TakeItem(pc, i, 1));
                mission.nStartTime = Now();
                pc.m_Req_PVP_Mission[mission._id + "/" + mission.szNickName] = mission;
            });
            // A result's reward goes to the gift box: a win the first RewardInfoz entry, otherwise nothing; the result is then gone.
            On<MSGCM_PVP_Reward, MSGSM_PVP_Reward>((q, r) =>
            {
                _PVPMission mission;
                if (!Account().m_Result_PVP_Mission.TryGetValue(Key(q.m_Data.nIdx), out mission))
                    throw new ServerError(241);
                Me.m_Result_PVP_Mission.Remove(Key(q.m_Data.nIdx));
                Dictionary<string, object> reward = Table("RewardInfoz").FirstOrDefault();
                if (mission.nResultType == 1 && reward != null)
                    AddGift(Me, Int(reward, "nidxtype0"), Int(reward, "nidx0"), Int(reward, "namount0"), "PVP");
            });

            // A card goes exploring for nTime milliseconds from now, in a free slot.
            On<MSGCM_Explore_Start, MSGSM_Explore_Start>((q, r) =>
            {
                _PCInfo pc = Account();
                _ExploreMission e = q.m_Data.m_ExploreMission;
                CardOf(pc, e.nUseCardInvenIdx);
                if (Row("ExploreInfoz", q.m_Data.nMissionIdx) == null || pc.m_ExploreMission.ContainsKey(Key(q.m_Data.nMissionIdx))
                    || pc.m_ExploreMission.Count >= pc.m_Data.nExploreSlot || pc.m_ExploreMission.Values.Any(m => m.nUseCardInvenIdx == e.nUseCardInvenIdx))
                    throw new ServerError(Refused);
                e.nIdx = q.m_Data.nMissionIdx;
                e.nStartTime = Now();
                pc.m_ExploreMission[Key(e.nIdx)] = e;
            });
            // When the time is up (or for nquickcashperhour cash per hour left) the card gets the tier's exp and the player its ghem.
            On<MSGCM_Explore_End, MSGSM_Explore_End>((q, r) =>
            {
                _PCInfo pc = Account();
                _ExploreMission e;
                if (!pc.m_ExploreMission.TryGetValue(Key(q.m_Data.nMissionIdx), out e))
                    throw new ServerError(Refused);
                Dictionary<string, object> info = Row("ExploreInfoz", e.nIdx);
                long left = e.nStartTime + e.nTime - Now();
                if (left > 0 && !q.m_Data.bQuickCash)
                    throw new ServerError(Refused);
                if (left > 0)
                    Pay(pc, GachaGameData.BuyTypeCash, (int)((left + 3599999) / 3600000) * Int(info, "nquickcashperhour"));
                int tier = Enumerable.Range(0, 3).LastOrDefault(t => Int(info, "ntime" + t) * 1000L <= e.nTime);
                _PlayerCard card;
                if (pc.m_PlayerCardInven.TryGetValue(Key(e.nUseCardInvenIdx), out card))
                    card.nExp += Int(info, "ncardexp" + tier);
                pc.m_Data.nGhem += Int(info, "nghem" + tier);
                pc.m_ExploreMission.Remove(Key(e.nIdx));
                pc.m_Data.Daily_nTotal_ExploreClear++;
            });

            // The girl's record as the client sends it, but a date or gift spends and gives its table row's ghem and favourability.
            On<MSGCM_Update_Girl, MSGSM_Update_Girl>((q, r) =>
            {
                _PCInfo pc = Account();
                // A date (at her last location) or a present (her last gift) costs and gives what its table row says.
                Dictionary<string, object> row = q.m_Data.nUpdateType == 1 ? Row("FavGirlEventLocationInfoz", q.m_Data.GirlData.nLastLocationIdx)
                    : q.m_Data.nUpdateType == 2 ? Row("FavGirlPresentInfoz", q.m_Data.GirlData.nLastGiftIdx) : null;
                Pay(pc, GachaGameData.BuyTypeGhem, row != null ? Int(row, "nghem") : Math.Max(0, q.m_Data.nUseGhem));
                _Girl before;
                if (row != null)
                    q.m_Data.GirlData.nFavor = (pc.m_Girlz.TryGetValue(Key(q.m_Data.nGirlIdx), out before) ? before.nFavor : 0) + Int(row, "nfavorability");
                q.m_Data.GirlData.nGirlIdx = q.m_Data.nGirlIdx;
                q.m_Data.GirlData.nLastDate = Now();
                pc.m_Girlz[Key(q.m_Data.nGirlIdx)] = q.m_Data.GirlData;
                if (q.m_Data.nUpdateType == 1) pc.m_Data.Daily_nTotal_GirlDate++;
                if (q.m_Data.nUpdateType == 2) pc.m_Data.Daily_nTotal_GirlPresent++;
            });
        }
    }
}
