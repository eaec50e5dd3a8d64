// The game's special quest panel: the missions of the special, hard or side (Arbeit) stage chosen on the
// dungeon lists (GlobalVariables MissionType, StageId, SpecialQuestStageName); the chosen one goes on to the formation select.
using System.Collections.Generic;
using UnityEngine;

public class SpecialQuestPanel : MissionStagePanel
{
	int missionId = 1;

	public override void ShowPanel()
	{
		base.ShowPanel();
		GlobalVariables g = GlobalVariables.Instance;
		List<MissionInfozData> missions;
		if (g.MissionType == MissionType.HardMission) missions = GameData.missions.GetHardStage(g.StageId);
		else if (g.MissionType == MissionType.Arbeit) missions = GameData.missions.GetArbeitStage(g.StageId);
		else missions = GameData.missions.GetSpecialStage(g.StageId);
		StageLabel.text = g.SpecialQuestStageName;
		missionId = 1;
		ShowMissions(missions.Count);
	}

	protected override void SelectMission(int mission)
	{
		missionId = mission;
	}

	public void OnClickStartBtn()
	{
		GlobalVariables.Instance.MissionId = missionId;
		MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_FORMATION_SELECT);
	}
}
