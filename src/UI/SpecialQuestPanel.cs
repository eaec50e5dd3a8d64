// Stand-in for the game's special quest panel: the missions of the special, hard or side (Arbeit) stage chosen on the
// dungeon lists (GlobalVariables MissionType, StageId, SpecialQuestStageName); the chosen one goes on to the formation select.
using System.Collections.Generic;
using UnityEngine;

public class SpecialQuestPanel : BasePanel
{
	public UILabel StageLabel;
	public MissionListItem[] MissionItems;

	int missionId = 1;
	MissionListItem.OnSelectedCallback unselectPrev;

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
		for (int i = 0; i < MissionItems.Length; i++)
		{
			MissionItems[i].gameObject.SetActive(i < missions.Count);
			MissionItems[i].Init(i + 1);
			MissionItems[i].OnChange = OnSelectMission;
		}
	}

	void OnSelectMission(int mission, MissionListItem.OnSelectedCallback unselect)
	{
		if (unselectPrev != null)
			unselectPrev();
		unselectPrev = unselect;
		missionId = mission;
	}

	public void OnClickStartBtn()
	{
		GlobalVariables.Instance.MissionId = missionId;
		MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_FORMATION_SELECT);
	}
}
