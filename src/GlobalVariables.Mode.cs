// The game's GlobalVariables, mode part: what the next battle plays (mode, mission, formation, friend, raid/PvP/challenge state) and StartGame, which asks the server and loads the battle.
using UnityEngine;
using System.Collections.Generic;

public partial class GlobalVariables
{
    public MissionType MissionType { get; set; }
    public int StageId { get; set; }
    public int MissionId { get; set; }
    // The table index (nIdx) of the special, hard or side mission being played.
    public int SpecialMissionIdx;
    public string SpecialQuestStageName { get; set; }
    public StageInfozData stageInfozData { get; set; }

    // The formation, one slot per card plus the friend's: card index >= 0, -1 empty, -2 or less locked.
    public int[] BaseCardIdxz { get; set; }
    public int[] CardIdxz { get; set; }
    public int[] CardLevelz { get; set; }
    public int[] CardLuckz { get; set; }
    public _CardWingman[] CardWingmanz { get; set; }
    public UserCardData[] UserCards { get; set; }
    public FriendData FriendHelper { get; set; }
    // The chosen helper's row type (friend, recommended, ...), reported with the battle result.
    public FriendHelperType FriendHelperType { get; set; }
    public bool ChangedFormationExternal { get; set; }

    // In-game shop items the player holds when the battle starts (item info indexes).
    public List<int> IngameItems;

    public int RaidInfoIdx { get; set; }
    public int RaidRoomIdx = -1;
    // The current raid boss's masks: the card elements and card types that deal full damage.
    public uint RaidType0 { get { return (uint)GameData.raids.GetRaid(RaidInfoIdx).nRaid_type0; } }
    public uint RaidType1 { get { return (uint)GameData.raids.GetRaid(RaidInfoIdx).nRaid_type1; } }
    public int RVRNodeIdx;

    public static _PVPMission PVPMission = new _PVPMission();
    public static PVPInfo pvpinfo = new PVPInfo();
    public int PVPStageId;

    public static int ChallengeStage;
    public int ChallengeStageIdx { get; set; }
    public int ChallengeMissionIdx { get; set; }
    public int ChallengeWaveIdx { get; set; }

    public GameResultData GameResultData = new GameResultData();

    /// <summary>
    /// Starts the battle chosen by MissionType with the formation set above: sends the mode's start request
    /// and, once the server accepts, loads the mission and the "Game" scene.
    /// </summary>
    public void StartGame()
    {
        LoadingSpinner.Instance.Show();
        IngameItems = HeldIngameItems();

        switch (MissionType)
        {
            case MissionType.Raid:
                StartRaid();
                break;
            case MissionType.PVP:
                NetworkManager.PVPStart(PVPMission, IngameItems, delegate(Protocol p)
                {
                    MSGSM_PVP_Start reply = p as MSGSM_PVP_Start;
                    if (Accepted(reply != null && reply.MSGHeader.bResult))
                        ResourceManager.Instance.LoadForPVP(ResourceManager.Instance.LoadPVPDirect(PVPStageId));
                });
                break;
            case MissionType.Challenge:
                // ChallengeDeckPanel has already sent the challenge's start (its progress update).
                MissionInfozData challenge = GameData.missions.GetChallengeMission(ChallengeStageIdx, ChallengeMissionIdx);
                if (Accepted(challenge != null))
                    ResourceManager.Instance.LoadMission(challenge.nIdx);
                break;
            case MissionType.Tutorial:
                LoadingSpinner.Instance.Hide();
                ResourceManager.Instance.LoadForTutorial(ResourceManager.Instance.LoadTutorialDirect(1)[0], 1);
                break;
            default:
                StartMission();
                break;
        }
    }

    // Story, special, hard and side missions: MSGCM_GAME_START for the mission's table index.
    private void StartMission()
    {
        MissionInfozData mission;
        switch (MissionType)
        {
            case MissionType.SpecialMission: mission = GameData.missions.GetSpecialMission(StageId, MissionId); break;
            case MissionType.HardMission: mission = GameData.missions.GetHardMission(StageId, MissionId); break;
            case MissionType.Arbeit: mission = GameData.missions.GetArbeitMission(StageId, MissionId); break;
            default: mission = GameData.missions.GetMission(StageId, MissionId); break;
        }
        if (mission == null)
        {
            LoadingSpinner.Instance.Hide();
            CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.MissionStart_Error_MissionDataTitle), LanguageData.UIString(LanguageKey.MissionStart_Error_MissionDataDesc), null, null, false);
            return;
        }
        SpecialMissionIdx = mission.nIdx;

        // The friend's help is not paid for (buddy payment type 0).
        NetworkManager.GameStart(mission.nIdx, IngameItems, 0, delegate(Protocol p)
        {
            MSGSM_GAME_START reply = p as MSGSM_GAME_START;
            if (Accepted(reply != null && reply.MSGHeader.bResult))
                ResourceManager.Instance.LoadMission(mission.nIdx);
        });
    }

    // Enters the room chosen (RaidRoomIdx, a friend's or the player's own), else starts a new room; the reply names the room.
    private void StartRaid()
    {
        RaidInfozData raid = GameData.raids.GetRaid(RaidInfoIdx);
        NetworkManager.EventHandler onReply = delegate(Protocol p)
        {
            _RaidRoom raidRoom = null;
            bool ok = false;
            if (p is MSGSM_Raid_Start)
            {
                ok = ((MSGSM_Raid_Start)p).MSGHeader.bResult;
                raidRoom = ((MSGSM_Raid_Start)p).m_Data.RaidRoom;
            }
            else if (p is MSGSM_Raid_Enter)
            {
                ok = ((MSGSM_Raid_Enter)p).MSGHeader.bResult;
                raidRoom = ((MSGSM_Raid_Enter)p).m_Data.RaidRoom;
            }
            if (Accepted(ok && raidRoom != null))
            {
                RaidRoomIdx = raidRoom.nRaidRoomIdx;
                // The battle's raid requests (status, attack, end) go to the room's raid server.
                if (!string.IsNullOrEmpty(raidRoom.szIP))
                {
                    IP = raidRoom.szIP;
                    Port = raidRoom.nPort;
                }
                ResourceManager.Instance.LoadRaidMission(raid.nIdx);
            }
        };

        if (RaidRoomIdx > 0)
            NetworkManager.RaidEnter(RaidInfoIdx, RaidRoomIdx, IngameItems, 0, IP, Port, onReply);
        else
            NetworkManager.RaidStart(RaidInfoIdx, IP, Port, 0, onReply);
    }

    // Hides the spinner; a refused start shows the start error and stays on the screen.
    private static bool Accepted(bool ok)
    {
        LoadingSpinner.Instance.Hide();
        if (!ok)
            CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Error_Title), LanguageData.UIString(LanguageKey.GameStart_NetworkError_Desc), null, null, false);
        return ok;
    }

    // The in-game shop's items (as IngameShopPanel lists them) that the player owns.
    private static List<int> HeldIngameItems()
    {
        List<int> items = new List<int>();
        for (int i = 0; i < GameData.shops.Size; i++)
        {
            ShopInfozData info = GameData.shops.GetShopItem(i);
            if ((info.nActiveShop & 2) != 0 && info.nAmount == 1 && (info.nUsed == 2 || info.nUsed == 99)
                && UserData.Instance.GetNumItem(info.nItemInfoIdx) > 0 && !items.Contains(info.nItemInfoIdx))
            {
                items.Add(info.nItemInfoIdx);
            }
        }
        return items;
    }
}
