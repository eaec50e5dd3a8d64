// The game's story quest panel: the missions of the stage set by SetStage (or chosen with the stage
// buttons); the chosen mission goes on to the formation select.
using System.Collections.Generic;
using UnityEngine;

public class QuestPanel : MissionStagePanel
{
	// 0 until set: the panel then opens at the player's next mission (UserData).
	static int stageId = 0;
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
		if (stageId == 0)
			SetStage(UserData.Instance.StageId, UserData.Instance.MissionId);
		List<MissionInfozData> missions = GameData.missions.GetStoryStageWithoutHidden(stageId);
		StageLabel.text = stageId.ToString();
		ShowMissions(missions.Count);
		// The missions past the player's next one are locked.
		for (int i = 0; i < missions.Count; i++)
			MissionItems[i].IsInActive = stageId > UserData.Instance.StageId || (stageId == UserData.Instance.StageId && i + 1 > UserData.Instance.MissionId);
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
		if (MissionItems[missionId - 1].IsInActive)
		{
			CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.SpecialQuest_Popup_Title), LanguageData.UIString(LanguageKey.SpecialQuest_Cannot_Entrance), null, null, false);
			return;
		}
		GlobalVariables.Instance.MissionType = MissionType.Story;
		GlobalVariables.Instance.StageId = stageId;
		GlobalVariables.Instance.MissionId = missionId;
		MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_FORMATION_SELECT);
	}
}
