// The game's gift box (PANEL_GIFT, opened by the home panel's gift button and the PvP reward popup): one row per
// gift in UserData.Gifts (newest first), with take, keep on/off and delete, and the take-all and delete-all buttons
// (a kept gift survives delete-all). A reward-box gift (RewardType.RewardBox) is drawn by MSGCM_Gift_RewardBox: the
// first take asks with bdefault true, and the gift stays (bApply) for the doubled second draw, asked with false.
// Each reply carries the account, which refreshes UserData; the rows are then rebuilt from it.
using System.Collections.Generic;
using UnityEngine;

public class GiftPanel : BasePanel
{
	public CustomDraggablePanel dragPanel;

	public override void ShowPanel()
	{
		base.ShowPanel();
		MainMenuPanelManager.Instance.CommonTitle.SetTitle(LanguageData.UIString(LanguageKey.Main_Gift_Btn), string.Empty, true);
		MainMenuPanelManager.Instance.CommonTitle.Show(true);
		ResetDragPanel();
	}

	public override void HidePanel()
	{
		base.HidePanel();
		MainMenuPanelManager.Instance.CommonTitle.Show(false);
	}

	void ResetDragPanel()
	{
		List<GiftData> gifts = UserData.Instance.Gifts;
		dragPanel.Init(gifts.Count, (item, index) =>
		{
			GiftItem row = item.Target.GetComponent<GiftItem>();
			row.Init(gifts[index]);
			row.onClickedTakeBtn = Take;
			row.onClickedSaveBtn = Save;
			row.onClickedDelBtn = Delete;
		});
		dragPanel.ResetPosition();
	}

	void Take(GiftItem item)
	{
		GiftData gift = item.Gift;
		if (gift.rewardType == (int)RewardType.RewardBox)
		{
			if (gift.apply)
				NetworkManager.RewardBoxGiftRetry(gift.giftIdx, Send());
			else
				NetworkManager.RewardBoxGift(gift.giftIdx, Send());
		}
		else
			NetworkManager.GiftTake(gift.giftIdx, Send());
	}

	void Save(GiftItem item)
	{
		NetworkManager.GiftSaveOnOff(item.Gift.giftIdx, !item.Gift.bSave, Send());
	}

	void Delete(GiftItem item)
	{
		NetworkManager.GiftDel(item.Gift.giftIdx, Send());
	}

	public void OnClickAllTakeBtn()
	{
		if (UserData.Instance.Gifts.Count > 0)
			NetworkManager.GiftAllTake(Send());
	}

	public void OnClickAllDelBtn()
	{
		if (UserData.Instance.Gifts.Count > 0)
			NetworkManager.GiftAllDel(Send());
	}

	// Shows the spinner until the reply, then rebuilds the rows if this panel is still the one shown; a card that a
	// card or reward-box gift gave is revealed first on the gacha result panel as a gift draw (its back returns here).
	NetworkManager.EventHandler Send()
	{
		LoadingSpinner.Instance.Show();
		return (Protocol p) =>
		{
			LoadingSpinner.Instance.Hide();
			if (p == null || this == null || MainMenuPanelManager.Instance.CurrentPanel != PanelNames.PANEL_GIFT)
				return;
			_PlayerCard card = p is MSGSM_Gift_Take ? ((MSGSM_Gift_Take)p).m_Data.Card : p is MSGSM_Gift_RewardBox ? ((MSGSM_Gift_RewardBox)p).m_Data.Card : null;
			if (card != null && card.nIdx > 0)
			{
				GachaResultPanel.InitResultInfo(new List<_PlayerCard> { card }, 0);
				MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_GACHA_RESULT);
			}
			else
				ResetDragPanel();
		};
	}
}
