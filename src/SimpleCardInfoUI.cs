/*
 * Card detail popup that shows a card's name, level, attack, stat values and skill names under
 * localized captions. InitDefault or InitUpgrade fills every value through Init, then picks which
 * button group is visible. The buttons hide the popup and switch main menu panels, hand the card
 * key to an upgrade panel, or call the owner's onClickSelectBtn callback.
 */
using UnityEngine;

public class SimpleCardInfoUI : MonoBehaviour
{
	public delegate void voidDelNoArg();
	/// <summary>
	/// Called by OnClickSelectBtn; if it is null, the Select button does nothing.
	/// </summary>
	public voidDelNoArg onClickSelectBtn;

	public PlayingCardItem cardItem;

	public UILabel NameLabel;

	public UILabel LevelValueLabel;
	public UILabel AttackValueLabel;
	public UILabel SubWeaponValueLabel;
	public UILabel EvadeSkillValueLabel;
	public UILabel WingmanValueLabel;

	public UILabel LevelLabel;
	public UILabel AttackLabel;
	public UILabel SubWeaponLabel;
	public UILabel EvadeSkillLabel;
	public UILabel WingmanLabel;
	public UILabel SelectBtnLabel;
	public UILabel BackBtnLabel;
	public UILabel ActiveSkillLabel;
	public UILabel PassiveSkillLabel;
	public UILabel ActiveSkillNameLabel;
	public UILabel PassiveSkillNameLabel;
	public UILabel BasicUpgradeBtnLabel;
	public UILabel SpecialUpgradeBtnLabel;

	public GameObject DefaultObj;
	public GameObject UpgradeObj;
	public GameObject BasicObj;

	public GameObject selectObj;

	/// <summary>
	/// Init caches the key, data and exp so OnClickInfobtn can open full info for the same card.
	/// </summary>
	PlayingCardInfozData cardData;
	int exp;
	int key;
	/// <summary>
	/// Each caption becomes the localized word followed by a space and a colon.
	/// </summary>
	static readonly string statusFormat = "{0} :";

	private bool __isShow;
	public bool isShow
	{ get { return __isShow; }}

	public void Start()
	{
		SetLabel();
		// The registry holds one entry per key, so with several instances only the first to start
		// gets refreshed.
		if(!GlobalVariables.Instance.LabelUpdateDelegate.ContainsKey("SimpleCardInfoUI"))
			GlobalVariables.Instance.LabelUpdateDelegate.Add("SimpleCardInfoUI", SetLabel);
	}

	void OnDestroy()
	{
		GlobalVariables.Instance.LabelUpdateDelegate.Remove("SimpleCardInfoUI");
	}

	/// <summary>
	/// Rewrites every caption from LanguageData, and is also run through the shared registry entry.
	/// </summary>
	public void SetLabel()
	{
		LevelLabel.text = string.Format(statusFormat, LanguageData.UIString(LanguageKey.Status_Level));
		AttackLabel.text = string.Format(statusFormat, LanguageData.UIString(LanguageKey.Status_Attack));
		SubWeaponLabel.text = string.Format(statusFormat, LanguageData.UIString(LanguageKey.Status_SubWeapon));
		EvadeSkillLabel.text = string.Format(statusFormat, LanguageData.UIString(LanguageKey.Status_EvadeSkill));
		WingmanLabel.text = string.Format(statusFormat, LanguageData.UIString(LanguageKey.Status_Wingman));
		SelectBtnLabel.text = LanguageData.UIString(LanguageKey.CardPopup_Select_Btn);
		BackBtnLabel.text = LanguageData.UIString(LanguageKey.CardPopup_Back_Btn);
		ActiveSkillLabel.text = string.Format(statusFormat, LanguageData.UIString(LanguageKey.Status_ActiveSkill));
		PassiveSkillLabel.text = string.Format(statusFormat, LanguageData.UIString(LanguageKey.Status_PassiveSkill));
		BasicUpgradeBtnLabel.text = LanguageData.UIString(LanguageKey.SimpleCardInfo_BasicUpgrade_Btn);
		SpecialUpgradeBtnLabel.text = LanguageData.UIString(LanguageKey.SimpleCardInfo_SpecialUpgrade_Btn);
	}

	void Init(PlayingCardItem item)
	{
		cardItem.Init(item.Key, item.CardData, item.Exp, false);
		cardData = item.CardData;
		exp = item.Exp;
		key = item.Key;

		NameLabel.text = LanguageData.CardName(cardData.nName_Idx);
		int lvl = item.Level;
		LevelValueLabel.text = lvl.ToString();
		AttackValueLabel.text = GameData.playingCards.GetDamage(cardData.nIdx, lvl).ToString();

		// Without user data for the key, the values fall back to 1, 1 and a dash.
		UserCardData userCardData = UserData.Instance.GetCard(item.Key);
		if(userCardData != null)
		{
			SubWeaponValueLabel.text = userCardData.lucky.ToString();
			EvadeSkillValueLabel.text = userCardData.evadeSkillLevel.ToString();
			// A dash shows when there is no wingman or its index is negative.
			WingmanValueLabel.text = (userCardData.wingman != null && userCardData.wingman.nIdx >= 0) ? userCardData.wingman.nLevel.ToString() : "-";
		}
		else
		{
			SubWeaponValueLabel.text = "1";
			EvadeSkillValueLabel.text = "1";
			WingmanValueLabel.text = "-";
		}

		ActiveSkillInfozData asid = GameData.activeSkills.GetActiveSkill(cardData.nActiveSkillIdx);
		// A missing active skill shows the same "none" text as the leader skill title.
		if (asid != null ) 
		{
			ActiveSkillNameLabel.text = LanguageData.ActiveSkillNameString(asid.nIdx);
		}
		else
		{
			ActiveSkillNameLabel.text = LanguageData.UIString(LanguageKey.Hangar_LeaderSkillTitle_None);
		}

		// The passive skill name shows only if the card's girl index is in AvailableGirls and the
		// skill exists.
		bool isAlive = GameData.girlEvents.AvailableGirls.Contains(cardData.nGirlIdx);
		PassiveSkillInfozData psid = GameData.passiveSkillInfoz.GetPassiveSkill(cardData.nPassiveSkillIdx1);
		if (isAlive && psid != null ) 
		{
			PassiveSkillNameLabel.text = LanguageData.PassiveSkillNameString(psid.nStringIdx);
		}
		else
		{
			PassiveSkillNameLabel.text = LanguageData.UIString(LanguageKey.Hangar_LeaderSkillTitle_None);
		}
	}

	public void InitDefault(PlayingCardItem item)
	{
		Init(item);

		DefaultObj.SetActive(true);
		UpgradeObj.SetActive(false);
	}

	public void InitUpgrade(PlayingCardItem item)
	{
		Init(item);

		DefaultObj.SetActive(false);
		UpgradeObj.SetActive(true);
	}
	
	/// <summary>
	/// Keeps isShow matching the GameObject's active state; toggling the GameObject directly would
	/// leave the flag stale.
	/// </summary>
	public void SetActive(bool active)
	{
		if(active)
		{
			__isShow = true;
		}
		else
		{
			__isShow = false;
		}

		this.gameObject.SetActive(active);	
	}

	public void OnClickBackBtn()
	{
		this.SetActive(false);
	}

	public void OnClickInfobtn()
	{
		SetActive(false);
		CardInfoPanel.UpdateInfo(key, cardData, exp, false);
		MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_CARD_INFO);
	}

	public void OnClickSelectBtn()
	{
		if(onClickSelectBtn != null)
		{
			onClickSelectBtn();
		}
	}
	
	public void OnClickBasicUpgradeBtn()
	{
		// Only the basic upgrade path resets material cards before the panel switch.
		CardUpgradePanel.SetKey(cardItem.Key);
		CardUpgradePanel.ResetMaterialCards();
		MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_CARD_UPGRADE);
	}

	public void OnClickSpecialUpgradeBtn()
	{
		SpecialUpgradePanel.SetKey(cardItem.Key);
		MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_SPECIAL_UPGRADE);
	}
}
