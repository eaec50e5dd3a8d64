// The game's explore time panel: for the explore and card set by SetExplore / SetCard, the three
// explore lengths (time, card exp, gems); the chosen one starts the explore on the server.
using UnityEngine;

public class ExploreTimePanel : BasePanel
{
	public UILabel[] TimeLabels;
	public UILabel[] ExpLabels;
	public UILabel[] GhemLabels;
	// One button a time tier, each giving its tier to OnClickTimeBtn.
	[SerializeField] ButtonCallback[] timeBtns;

	static int exploreIdx = -1;
	static int cardKey = -1;

	public static void SetExplore(int idx)
	{
		exploreIdx = idx;
	}

	public static void SetCard(int key)
	{
		cardKey = key;
	}

	public override void ShowPanel()
	{
		base.ShowPanel();
		for (int t = 0; t < TimeLabels.Length; t++)
		{
			ExploreTimeData data = GameData.explores.GetExploreForTime(exploreIdx, t);
			TimeLabels[t].text = data != null ? System.TimeSpan.FromSeconds(data.time).ToString() : string.Empty;
			ExpLabels[t].text = data != null ? data.cardExp.ToString() : string.Empty;
			GhemLabels[t].text = data != null ? data.ghem.ToString() : string.Empty;
			timeBtns[t].Init(t, OnClickTimeBtn);
		}
	}

	public void OnClickTimeBtn(int t)
	{
		ExploreTimeData data = GameData.explores.GetExploreForTime(exploreIdx, t);
		if (data == null)
			return;
		LoadingSpinner.Instance.Show();
		// The table gives seconds; the explore's length goes to the server (and comes back) in milliseconds.
		NetworkManager.ExploreStart(exploreIdx, cardKey, data.time * 1000L, (Protocol p) =>
		{
			LoadingSpinner.Instance.Hide();
			MSGSM_Explore_Start msg = p as MSGSM_Explore_Start;
			if (msg != null && msg.MSGHeader.bResult)
				MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_EXPLORE);
		});
	}
}
