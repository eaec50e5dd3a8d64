// The game's story quest panel: the missions of the stage set by SetStage (or chosen with the stage
// buttons); the chosen mission goes on to the formation select.
using System.Collections.Generic;
using UnityEngine;

public class QuestPanel : MissionStagePanel
{
	static int stageId = 1;
	static int missionId = 1;

	public static void SetStage(int stage, int mission)
	{
		stageId = stage;
		missionId = mission;
	}

	public override void ShowPanel()
	{
		base.ShowPanel();
		GlobalVariables.Instance.MissionType = MissionType.Story;
		List<MissionInfozData> missions = GameData.missions.GetStoryStageWithoutHidden(stageId);
		StageLabel.text = stageId.ToString();
		ShowMissions(missions.Count);
	}

	protected override void SelectMission(int mission)
	{
		missionId = mission;
	}

	public void OnClickPrevStageBtn()
	{
		ChangeStage(stageId - 1);
	}

	public void OnClickNextStageBtn()
	{
		ChangeStage(stageId + 1);
	}

	void ChangeStage(int stage)
	{
		if (stage < 1 || stage > GameData.missions.StageMax)
			return;
		SetStage(stage, 1);
		ShowPanel();
	}

	public void OnClickStartBtn()
	{
		GlobalVariables.Instance.MissionType = MissionType.Story;
		GlobalVariables.Instance.StageId = stageId;
		GlobalVariables.Instance.MissionId = missionId;
		MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_FORMATION_SELECT);
	}
}
