// The game's card info panel: the card set by UpdateInfo (its picture, name, level, attack and text);
// from the gacha results its skip button ends the reveal of the remaining cards.
using UnityEngine;

public class CardInfoPanel : BasePanel
{
	public PlayingCardItem cardItem;
	public UILabel NameLabel;
	public UILabel LevelLabel;
	public UILabel AttackLabel;
	public UILabel DescLabel;
	public GameObject BtnsObj;
	public GameObject SkipBtnObj;

	// Opened from the gacha or card piece results.
	public static bool GachaResultCheck { get; set; }
	// Set when the skip button was pressed during the gacha results.
	public static bool SkipBtnCheck { get; set; }

	static int key = -1;
	static PlayingCardInfozData cardData;
	static int exp;
	static bool showBtns = true;

	public static void UpdateInfo(int aKey, PlayingCardInfozData aCardData, int aExp)
	{
		UpdateInfo(aKey, aCardData, aExp, true);
	}

	public static void UpdateInfo(int aKey, PlayingCardInfozData aCardData, int aExp, bool aShowBtns)
	{
		key = aKey;
		cardData = aCardData;
		exp = aExp;
		showBtns = aShowBtns;
	}

	public override void ShowPanel()
	{
		base.ShowPanel();
		cardItem.Init(key, cardData, exp, false);
		BtnsObj.SetActive(showBtns && key >= 0);
		SkipBtnObj.SetActive(GachaResultCheck);
		if (cardData == null)
			return;
		NameLabel.text = LanguageData.CardName(cardData.nName_Idx);
		LevelLabel.text = cardItem.Level.ToString();
		AttackLabel.text = GameData.playingCards.GetDamage(cardData.nIdx, cardItem.Level).ToString();
		DescLabel.text = LanguageData.CardDesc(cardData.nName_Idx);
	}

	public void OnClickSkipBtn()
	{
		SkipBtnCheck = true;
		MainMenuPanelManager.Instance.ChangePrevPanel();
	}
}
