// The game's special upgrade panel: the card set by SetKey and the upgrades of its active skill,
// evade skill and wingman, each asked of the server.
using UnityEngine;

public class SpecialUpgradePanel : BasePanel
{
	public PlayingCardItem cardItem;
	public UILabel ActiveSkillLevelLabel;
	public UILabel EvadeSkillLevelLabel;
	public UILabel WingmanLevelLabel;
	// Paid with gems (0) unless the panel is set to pay with cash.
	public int UpgradeCostType = 0;

	static int key = -1;

	public static void SetKey(int cardKey)
	{
		key = cardKey;
	}

	public override void ShowPanel()
	{
		base.ShowPanel();
		Refresh();
	}

	void Refresh()
	{
		UserCardData card = UserData.Instance.GetCard(key);
		if (card == null)
			return;
		cardItem.Init(card.invenIdx, GameData.playingCards.GetPlayingCard(card.cardInfoIdx), card.exp, card.locking);
		ActiveSkillLevelLabel.text = card.activeSkillLevel.ToString();
		EvadeSkillLevelLabel.text = card.evadeSkillLevel.ToString();
		WingmanLevelLabel.text = (card.wingman != null && card.wingman.nIdx >= 0) ? card.wingman.nLevel.ToString() : "-";
	}

	public void OnClickActiveSkillBtn()
	{
		UserCardData card = UserData.Instance.GetCard(key);
		if (card == null || !CanPay(card.activeSkillLevel))
			return;
		LoadingSpinner.Instance.Show();
		NetworkManager.UpgradeActiveSkill(key, UpgradeCostType, OnReply);
	}

	public void OnClickEvadeSkillBtn()
	{
		UserCardData card = UserData.Instance.GetCard(key);
		if (card == null || !CanPay(card.evadeSkillLevel))
			return;
		LoadingSpinner.Instance.Show();
		NetworkManager.UpgradeEvadeSkill(key, UpgradeCostType, OnReply);
	}

	public void OnClickWingmanBtn()
	{
		UserCardData card = UserData.Instance.GetCard(key);
		if (card == null || card.wingman == null || card.wingman.nIdx < 0 || !CanPay(card.wingman.nLevel))
			return;
		LoadingSpinner.Instance.Show();
		NetworkManager.UpgradeWingman(key, UpgradeCostType, OnReply);
	}

	// A level costs 100 ghem (10 cash when paid with cash) times the level it goes up from, as the server charges.
	bool CanPay(int level)
	{
		if (UpgradeCostType == 0 ? UserData.Instance.Money >= 100 * level : UserData.Instance.Cash >= 10 * level)
			return true;
		if (UpgradeCostType == 0)
			CommonPopup.Instance.ShowInsufficientGhemPopup();
		else
			CommonPopup.Instance.ShowInsufficientCashPopup();
		return false;
	}

	void OnReply(Protocol p)
	{
		LoadingSpinner.Instance.Hide();
		Refresh();
	}
}
