// The game's PvP panel: the opponents (an anonymous one, then the friends) and the player's PvP
// missions (requested, accepted, finished), one FriendListItem_PVP row each.
using System.Collections.Generic;
using UnityEngine;

public class PVPPanel : BasePanel
{
	public CustomDraggablePanel opponentDragPanel;
	public CustomDraggablePanel resultDragPanel;

	public override void ShowPanel()
	{
		base.ShowPanel();
		MainMenuPanelManager.Instance.CommonTitle.SetTitle(LanguageData.UIString(LanguageKey.PVP_Title_Label), string.Empty, true);
		MainMenuPanelManager.Instance.CommonTitle.Show(true);

		// Row 0 is the anonymous opponent (a blank friend the server matches); the friends follow.
		List<FriendData> friends = UserData.Instance.Friends;
		opponentDragPanel.Init(friends.Count + 1, (UIListItem item, int index) =>
		{
			FriendListItem_PVP row = item.Target.GetComponent<FriendListItem_PVP>();
			if (index == 0)
				row.InitMode(new FriendData(-1, string.Empty, 0, string.Empty, 0, -1, 0), 0, true);
			else
				row.InitMode(friends[index - 1], index, false);
		});
		opponentDragPanel.ResetPosition();

		SetPVPResult();
	}

	public override void HidePanel()
	{
		base.HidePanel();
		MainMenuPanelManager.Instance.CommonTitle.Show(false);
	}

	public void SetPVPResult()
	{
		List<PVPMissionData> missions = new List<PVPMissionData>();
		missions.AddRange(UserData.Instance.ReqPVPMissions);
		missions.AddRange(UserData.Instance.AcceptPVPMissions);
		missions.AddRange(UserData.Instance.ResultPVPMissions);

		resultDragPanel.Init(missions.Count, (UIListItem item, int index) =>
		{
			item.Target.GetComponent<FriendListItem_PVP>().InitReward(missions[index]);
		});
		resultDragPanel.ResetPosition();
	}
}
