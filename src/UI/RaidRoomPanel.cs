// The game's raid room panel: the room set by SetInfo (raid, boss HP, players) and the button that joins its battle (squad, helper, pre-battle shop, then the battle).
using UnityEngine;

public class RaidRoomPanel : BasePanel
{
	public UILabel NameLabel;
	public UILabel BossHPLabel;
	public UILabel PlayerNumLabel;

	static _RaidRoom room;

	public static void SetInfo(_RaidRoom raidRoom)
	{
		room = raidRoom;
	}

	public override void ShowPanel()
	{
		base.ShowPanel();
		RaidInfozData raid = GameData.raids.GetRaid(room.nRaidInfoIdx);
		NameLabel.text = raid != null ? LanguageData.raidName(raid.nName_Idx) : string.Empty;
		BossHPLabel.text = raid != null ? room.nCurrentBossHP + "/" + raid.nBossHP : room.nCurrentBossHP.ToString();
		PlayerNumLabel.text = room.nPCCount.ToString();
	}

	public void OnClickEnterBtn()
	{
		GlobalVariables.Instance.MissionType = MissionType.Raid;
		GlobalVariables.Instance.RaidInfoIdx = room.nRaidInfoIdx;
		GlobalVariables.Instance.RaidRoomIdx = room.nRaidRoomIdx;
		// The room is entered on its own raid server.
		if (!string.IsNullOrEmpty(room.szIP))
		{
			GlobalVariables.IP = room.szIP;
			GlobalVariables.Port = room.nPort;
		}
		MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_FORMATION_SELECT);
	}
}
