// The game's friend wingman panel: after the squad check, the friends and the server's recommended
// players as helpers (one FriendListItem row each); the chosen one (or none) fills the extra squad slot and starts the battle (a raid's after the pre-battle shop).
using System.Collections.Generic;
using UnityEngine;

public class FriendsWingmanListPanel : BasePanel
{
	public CustomDraggablePanel dragPanel;

	List<FriendData> helpers = new List<FriendData>();

	public override void ShowPanel()
	{
		base.ShowPanel();
		MainMenuPanelManager.Instance.CommonTitle.SetTitle(LanguageData.UIString(LanguageKey.FormationSelect_Title_Label), string.Empty, true);
		MainMenuPanelManager.Instance.CommonTitle.Show(true);

		// A helper used within the cooldown is left out.
		helpers = UserData.Instance.Friends.FindAll(UserData.Instance.CheckCooltime);
		int friendCount = helpers.Count;
		helpers.AddRange(UserData.Instance.FriendRecommend.FindAll(UserData.Instance.CheckCooltime));
		dragPanel.Init(helpers.Count, (UIListItem item, int index) =>
		{
			FriendListItem row = item.Target.GetComponent<FriendListItem>();
			row.Init(helpers[index]);
			row.SetType(index < friendCount ? FriendHelperType.Friend : FriendHelperType.Recommend);
			row.SetBtn(LanguageData.UIString(LanguageKey.PVP_Friend_Select_Btn), OnClickedHelper);
		});
		dragPanel.ResetPosition();
	}

	public override void HidePanel()
	{
		base.HidePanel();
		MainMenuPanelManager.Instance.CommonTitle.Show(false);
	}

	void OnClickedHelper(FriendListItem item)
	{
		StartWith(item.FriendData, item.HelperType);
	}

	// Starts without a helper: the extra slot stays open (-1).
	public void OnClickStartBtn()
	{
		StartWith(new FriendData(-1, string.Empty, 0, string.Empty, 0, -1, 0), FriendHelperType.None);
	}

	void StartWith(FriendData helper, FriendHelperType type)
	{
		GlobalVariables g = GlobalVariables.Instance;
		g.FriendHelper = helper;
		g.FriendHelperType = type;
		int slot = GlobalVariables.CardCountInDeck;
		PlayingCardInfozData card = GameData.playingCards.GetPlayingCard(helper.leaderCardIdx);
		if (card != null && g.CardIdxz != null && g.CardIdxz.Length > slot)
		{
			g.CardIdxz[slot] = helper.leaderCardIdx;
			g.BaseCardIdxz[slot] = card.nBaseCardIdx;
			g.CardLevelz[slot] = GameData.levels.GetLevel(helper.leaderCardExp, card.nMaxLevel);
		}
		// A raid (its enter request takes the items along) goes on to the pre-battle shop, whose start button starts it.
		if (g.MissionType == MissionType.Raid)
			MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_INGAME_SHOP);
		else
			g.StartGame();
	}
}
