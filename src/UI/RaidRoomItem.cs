// The game's raid list row: a raid that can be opened as a new room, or a friend's room in play that can be joined.
using UnityEngine;

public class RaidRoomItem : MonoBehaviour
{
	public UILabel NameLabel;
	public UILabel OwnerLabel;
	public UILabel BossHPLabel;

	RaidInfozData raid;
	_RaidRoom room;

	public void UpdateInfoNewRoom(RaidInfozData raidData)
	{
		raid = raidData;
		room = null;
		NameLabel.text = LanguageData.raidName(raidData.nName_Idx);
		OwnerLabel.text = string.Empty;
		BossHPLabel.text = raidData.nBossHP.ToString();
	}

	public void UpdateInfoPlayingRoom(FriendData friend, _RaidRoom raidRoom)
	{
		room = raidRoom;
		raid = GameData.raids.GetRaid(raidRoom.nRaidInfoIdx);
		NameLabel.text = raid != null ? LanguageData.raidName(raid.nName_Idx) : string.Empty;
		OwnerLabel.text = friend != null ? friend.nickName : string.Empty;
		BossHPLabel.text = raidRoom.nCurrentBossHP.ToString();
	}

	public void OnClickItem()
	{
		if (room == null)
		{
			// A new room: the raid is chosen; the squad, a helper and the pre-battle shop come before its battle.
			GlobalVariables.Instance.MissionType = MissionType.Raid;
			GlobalVariables.Instance.RaidInfoIdx = raid.nIdx;
			GlobalVariables.Instance.RaidRoomIdx = -1;
			MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_FORMATION_SELECT);
			return;
		}

		LoadingSpinner.Instance.Show();
		NetworkManager.RaidReqStatus(room.nRaidRoomIdx, (Protocol p) =>
		{
			LoadingSpinner.Instance.Hide();
			MSGSM_Raid_REQ_Status msg = p as MSGSM_Raid_REQ_Status;
			if (msg == null || !msg.MSGHeader.bResult)
				return;
			RaidRoomPanel.SetInfo(msg.m_Data.RaidRoom);
			MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_RAID_ROOM);
		});
	}
}
