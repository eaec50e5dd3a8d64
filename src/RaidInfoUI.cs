/*
 * Shows one raid's summary and handles its enter button. UpdateInfo keeps the given _RaidInfo for
 * OnEnterBtn, so it must run before the button is pressed; a null value blanks the name, hides
 * every status label and greys the button. OnEnterBtn records the raid as the current mission,
 * then checks raid data, stamina and card capacity in turn. It shows a popup and stops at the
 * first check that fails, and otherwise switches to the in-game shop panel.
 */
using UnityEngine;
using System;

public class RaidInfoUI : MonoBehaviour 
{
	public UILabel NameLabel;
	public UILabel EndRemainTimeLabel;
	public UILabel StartRemainTimeLabel;
	public UILabel PlayerNumLabel;
	public UILabel ClearNumLabel;
	public GameObject EnterBtn;
	public UILabel EnterBtnLabel;
	public GameObject loadingObj;
		
	private _RaidInfo raidInfo;

	void Start()
	{
		EnterBtnLabel.text = LanguageData.UIString(LanguageKey.Raid_Enter_Btn);
	}

	public void UpdateInfo(_RaidInfo raidInfo)
	{
		this.raidInfo = raidInfo;

		if (raidInfo == null)
		{
			NameLabel.text = string.Empty;            
            EndRemainTimeLabel.gameObject.SetActive(false);
            PlayerNumLabel.gameObject.SetActive(false);
            ClearNumLabel.gameObject.SetActive(false);
            StartRemainTimeLabel.gameObject.SetActive(false);
            disableBtn();
            return;
		}

		int idx = raidInfo.nRaidInfoIdx;

		NameLabel.text = LanguageData.raidName(idx);        

        EndRemainTimeLabel.gameObject.SetActive(false);
        PlayerNumLabel.gameObject.SetActive(false);
        ClearNumLabel.gameObject.SetActive(false);
        StartRemainTimeLabel.gameObject.SetActive(true);

        // The start countdown comes from a fixed 24-hour span: TotalHours gives 24 and Minutes
        // gives 0, plus 1, so the format receives 24 and 1.
        TimeSpan raidStartTime = new TimeSpan(24, 0, 0);
        StartRemainTimeLabel.text = string.Format(LanguageData.UIString(LanguageKey.Raid_StartRemainTime_Format), (int)raidStartTime.TotalHours, raidStartTime.Minutes + 1);
        disableBtn();
	}

	private void enableBtn()
	{
		EnterBtn.GetComponent<Collider>().enabled = true;
		EnterBtn.GetComponent<UISprite>().color = Color.white;
		EnterBtnLabel.GetComponent<UILabel>().color = Color.white;
	}

	private void disableBtn()
	{
		EnterBtn.GetComponent<Collider>().enabled = false;
		EnterBtn.GetComponent<UISprite>().color = Color.gray;
		EnterBtnLabel.GetComponent<UILabel>().color = Color.gray;
	}

	public void OnEnterBtn()
	{
		// Mission type and raid index are stored globally before any check, so they stay set even
		// when a check below ends the call.
		GlobalVariables.Instance.MissionType = MissionType.Raid;
		GlobalVariables.Instance.RaidInfoIdx = raidInfo.nRaidInfoIdx;
		
		RaidInfozData raidData = GameData.raids.GetRaid(raidInfo.nRaidInfoIdx);		
		if (raidData == null)
		{
			CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.MissionStart_Error_MissionDataTitle),
				LanguageData.UIString(LanguageKey.MissionStart_Error_MissionDataDesc), null, null, false);
			return;
		}
		
		if (raidData.nNeedSTP > UserData.Instance.StaminaNow)
		{
			CommonPopup.Instance.ShowInsufficientStaminaPopup();
			return;
		}
		
		// The test is strictly greater, so a card count equal to CardMax still passes.
		if (UserData.Instance.Cards.Count > UserData.Instance.CardMax)
		{
			// 카드가 꽉 차 있으면 경고
			
			MainMenuPanelManager.Instance.HangarFullPopup.Show();			
			return;
		}
		
		MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_INGAME_SHOP);
    }
}
