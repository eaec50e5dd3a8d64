// Shared by the quest panels (QuestPanel, SpecialQuestPanel): the stage label and one
// MissionListItem row per mission of the stage; pressing a row unselects the previous one and selects its mission.
public class MissionStagePanel : BasePanel
{
	public UILabel StageLabel;
	public MissionListItem[] MissionItems;

	MissionListItem.OnSelectedCallback unselectPrev;

	// Shows the first count rows (mission 1..count) and hides the rest.
	protected void ShowMissions(int count)
	{
		for (int i = 0; i < MissionItems.Length; i++)
		{
			MissionItems[i].gameObject.SetActive(i < count);
			MissionItems[i].Init(i + 1);
			MissionItems[i].OnChange = OnSelectMission;
		}
	}

	void OnSelectMission(int mission, MissionListItem.OnSelectedCallback unselect)
	{
		if (unselectPrev != null)
			unselectPrev();
		unselectPrev = unselect;
		SelectMission(mission);
	}

	protected virtual void SelectMission(int mission)
	{
	}
}
