// Stand-in for the game server's battle results: story/special mission results and their reward boxes, raid ends, PvP results.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public partial class Server
    {
        readonly Dictionary<string, int> rewardDraws = new Dictionary<string, int>();

        // A reward of a RewardInfoz row: one of its entries (nidxtypeK, nidxK, namountK) by nprobabilityK.
        _PlayerCard Reward(_PCInfo pc, int rewardIdx, MSGSM_RewardBox r)
        {
            Dictionary<string, object> row = Row("RewardInfoz", rewardIdx) ?? Table("RewardInfoz").FirstOrDefault();
            List<int> entries = Enumerable.Range(0, 10).Where(k => row != null && row.ContainsKey("nidxtype" + k)).ToList();
            int roll = random.Next(Math.Max(1, entries.Sum(k => Int(row, "nprobability" + k))));
            foreach (int k in entries)
            {
                roll -= Int(row, "nprobability" + k);
                if (roll >= 0)
                    continue;
                r.m_Data.nType = Int(row, "nidxtype" + k);
                r.m_Data.nAmount = Int(row, "namount" + k);
                r.m_Data.nGhem = r.m_Data.nType == (int)RewardType.Ghem ? r.m_Data.nAmount : 0;
                pc.m_Data.nCurrentRewardInfoIdx = Int(row, "nidx");
                return Grant(pc, r.m_Data.nType, Int(row, "nidx" + k), r.m_Data.nAmount);
            }
            return null;
        }

        void AddBattleHandlers()
        {
            // A win records the mission (clear count, best grade) and gives its exp and ghem plus what the battle gained; a helper earns FP for both.
            On<MSGCM_GAME_RESULT, MSGSM_GAME_RESULT>((q, r) =>
            {
                _PCInfo pc = Account();
                Dictionary<string, object> mission = Row("MissionInfoz", q.m_Data.nMissionIdx);
                if (mission == null)
                    throw new ServerError(Refused);
                r.m_Data.nCardPieceIdx = -1;
                pc.m_Data.Daily_nTotal_KillEnemyPlane += q.m_Data.nKillEnemyPlaneCnt;
                pc.m_Data.Daily_nTotal_KillBoss += q.m_Data.nKillBossCnt;
                if (!q.m_Data.bSuccess)
                    return;
                _PlayedMission played;
                bool repeat = pc.m_PlayedMissionz.TryGetValue(Key(q.m_Data.nMissionIdx), out played);     // a mission cleared before gives its repeat values
                if (!repeat)
                    pc.m_PlayedMissionz[Key(q.m_Data.nMissionIdx)] = played = new _PlayedMission { nIdx = q.m_Data.nMissionIdx };
                played.nClearCount++;
                played.nGrade = Math.Max(played.nGrade, q.m_Data.nGrade);
                pc.m_Data.nFinalMissionIdx = Math.Max(pc.m_Data.nFinalMissionIdx, q.m_Data.nMissionIdx);
                pc.m_Data.nGhem += q.m_Data.nGainGhem + (int)(Int(mission, repeat ? "nghemrepeat" : "nghem") * (1 + q.m_Data.fBonusGhem));
                AddExp(pc, (int)(Int(mission, repeat ? "nexprepeat" : "nexp") * (1 + q.m_Data.fBonusExp)));
                if (Int(mission, "nmissiontype") == 0) { pc.m_Data.Daily_nTotal_NormalMissionClear++; pc.m_Data.Weekly_nTotal_NormalMissionClear++; }
                else pc.m_Data.Daily_nTotal_SpecialMissionClear++;
                // A hard mission's clear gives one piece of the card its RewardInfoz row names (an entry of type 1), for the card book.
                Dictionary<string, object> reward = Row("RewardInfoz", Int(mission, "nrewardinfoidx"));
                int piece = Enumerable.Range(0, 6).Where(k => reward != null && reward.ContainsKey("nidxtype" + k) && Int(reward, "nidxtype" + k) == 1).Select(k => Int(reward, "nidx" + k)).FirstOrDefault(-1);
                if (Int(mission, "nmissiontype") == (int)MissionType.HardMission && piece >= 0)
                {
                    _CardPiece got;
                    if (!pc.m_CardPieceMgr.TryGetValue(Key(piece), out got))
                        pc.m_CardPieceMgr[Key(piece)] = got = new _CardPiece { nPlayerCardInfoIdx = piece };
                    got.nAmount++;
                    r.m_Data.nCardPieceIdx = piece;
                    r.m_Data.nCardPieceAmount = 1;
                }
                if (q.m_Data.bIsBuddy && Accounts.Values.Any(a => a._id == q.m_Data.szBuddy_Id))
                {
                    int fp;
                    receivedFP.TryGetValue(q.m_Data.szBuddy_Id, out fp);
                    receivedFP[q.m_Data.szBuddy_Id] = fp + HelperFP;
                    pc.m_Data.nFP += HelperFP;
                    pc.m_Data.Daily_nTotal_BuddyHelp++;
                    if (!helperUses.ContainsKey(pc._id)) helperUses[pc._id] = new Dictionary<string, long>();
                    helperUses[pc._id][q.m_Data.szBuddy_Id] = Now();
                }
            });
            // The first request (bDefault) draws from the mission's (or raid's) RewardInfoz row; each repeat (only after a first) draws again for its nretrycash.
            // The account (with the boxes not drawn) goes back with the reply.
            On<MSGCM_RewardBox, MSGSM_RewardBox>((q, r) =>
            {
                _PCInfo pc = Account();
                string draw = pc._id + "/" + q.m_Data.nMissionType + "/" + q.m_Data.nMissionIdx;
                int rewardIdx = Int(Row(q.m_Data.nMissionType == 1 ? "RaidInfoz" : "MissionInfoz", q.m_Data.nMissionIdx), "nrewardinfoidx");
                if (q.m_Data.bDefault)
                    rewardDraws[draw] = rewardIdx;
                else if (!rewardDraws.ContainsKey(draw))
                    throw new ServerError(Refused);
                else
                    Pay(pc, GachaGameData.BuyTypeCash, Int(Row("RewardInfoz", rewardIdx), "nretrycash"));
                r.m_Data.Card = Reward(pc, rewardIdx, r) ?? r.m_Data.Card;
                // The five boxes not drawn show RewardBoxInfoz cards in turn.
                List<Dictionary<string, object>> boxes = Table("RewardBoxInfoz");
                pc.m_Data.CurrentRewardBoxz = Enumerable.Range(0, boxes.Count == 0 ? 0 : 5)
                    .Select(i => new RewardBoxInfozData { nIdx = Int(boxes[i % boxes.Count], "nidx"), nPlayingCardIdx = Int(boxes[i % boxes.Count], "nplayingcardidx"), nRewardBoxIdx = Int(boxes[i % boxes.Count], "nrewardboxidx") }).ToList();
            });
            // A won raid (the boss down) leaves its room cleared: no boss HP left, no one joins it any more.
            On<MSGCM_Raid_End, MSGSM_Raid_End>((q, r) =>
            {
                _PCInfo pc = Account();
                _RaidRoom room = RoomOf(q.m_Data.nRaidRoomIdx);
                pc.m_Data.Daily_nTotal_KillEnemyPlane += q.m_Data.nKillEnemyPlaneCnt;
                if (!q.m_Data.bSuccess)
                    return;
                room.nCurrentBossHP = 0;
                pc.m_Data.nGhem += (int)(q.m_Data.nGainGhem * (1 + q.m_Data.fBonusGhem));
                pc.m_Data.Daily_nTotal_RaidMissionClear++;
                pc.m_Data.Weekly_nTotal_RaidMissionClear++;
                SystemLine(pc, 5, c => { c.nRaidInfoIdx = room.nRaidInfoIdx; c.szRoomHostNickName = room.PCInfoz.Values.Select(f => f.szNickName).DefaultIfEmpty(pc.szNickName).First(); });
            });
            // The request becomes a result: won when the bosses killed beat the opponent's score.
            On<MSGCM_PVP_Result, MSGSM_PVP_Result>((q, r) =>
            {
                _PCInfo pc = Account();
                _PVPMission mission = q.m_Data.m_PVPMission;
                string key = mission._id + "/" + mission.szNickName;
                pc.m_Req_PVP_Mission.Remove(key);
                mission.nScore = q.m_Data.nKillBossCnt;
                mission.nResultType = mission.nScore > mission.nBuddyScore ? 1 : mission.nScore < mission.nBuddyScore ? 2 : 3;
                mission.nIdx = pc.m_Result_PVP_Mission.Count + 1;
                pc.m_Result_PVP_Mission[Key(mission.nIdx)] = mission;
                pc.m_Data.Daily_nTotal_PVPClear++;
            });
        }
    }
}
