/*
 * Lets the player pick one of ten languages in an animated popup and apply it on confirm. Showing
 * the popup reads the saved language from PlayerPrefs, falling back to LanguageData.Language, then
 * highlights that flag, sets its toggle and plays the open animation. Each flag button only
 * records the choice in eLanguage and recolours the flags. Confirm passes the choice to
 * LanguageData.ChangeLanguage, asks volumeSettingPopup to refresh its flag and closes; Cancel just
 * closes. SetLabel is stored under a fixed key in a global label-update table, so whatever runs
 * that table can rewrite this popup's texts.
 */
using System.Collections;
using UnityEngine;
public class LanguageSelectPopup : MonoBehaviour
{
	public UILabel TitleLabel;

	public GameObject _LanguageSelect_KR;

	public UISprite _Flag_KR;

	public UIToggle _Flag_KR_Toggle;

	public GameObject _LanguageSelect_JP;

	public UISprite _Flag_JP;

	public UIToggle _Flag_JP_Toggle;

	public GameObject _LanguageSelect_EN;

	public UISprite _Flag_EN;

	public UIToggle _Flag_EN_Toggle;

	public GameObject _LanguageSelect_RU;

	public UISprite _Flag_RU;

	public UIToggle _Flag_RU_Toggle;

	public GameObject _LanguageSelect_TH;

	public UISprite _Flag_TH;

	public UIToggle _Flag_TH_Toggle;

	public GameObject _LanguageSelect_VN;

	public UISprite _Flag_VN;

	public UIToggle _Flag_VN_Toggle;

	public GameObject _LanguageSelect_IN;

	public UISprite _Flag_IN;

	public UIToggle _Flag_IN_Toggle;

	public GameObject _LanguageSelect_TR;

	public UISprite _Flag_TR;

	public UIToggle _Flag_TR_Toggle;

	public GameObject _LanguageSelect_CN;

	public UISprite _Flag_CN;

	public UIToggle _Flag_CN_Toggle;

	public GameObject _LanguageSelect_DE;

	public UISprite _Flag_DE;

	public UIToggle _Flag_DE_Toggle;

	public VolumeSettingPopup volumeSettingPopup;

	/// <summary>
	/// Pending choice: reloaded from prefs on every show, changed by flag clicks, and applied only
	/// by the confirm button.
	/// </summary>
	private Language eLanguage;

	public UILabel CancelBtnLabel;

	public UILabel ConfirmBtnLabel;

	public GameObject AnimObj;

	public GameObject listGrid;

	private bool isTest;

	/// <summary>
	/// Flips as soon as a show or hide starts, not when its animation ends, so repeated calls in
	/// the same direction start no second coroutine.
	/// </summary>
	public bool IsShow
	{
		get;
		private set;
	}

	private void Start()
	{
		isTest = false;
		SetLabel();
		SetPosition();
		// Adds the entry only when the key is absent, so a second instance leaves the existing
		// handler in place; OnDestroy removes the key by name whichever instance is destroyed.
		if (!GlobalVariables.Instance.LabelUpdateDelegate.ContainsKey("LanguageSelectPopup"))
		{
			GlobalVariables.Instance.LabelUpdateDelegate.Add("LanguageSelectPopup", SetLabel);
		}
	}

	private void SetPosition()
	{
		// Start sets isTest to false, so as called there this method leaves the rows as laid out
		// in the scene.
		if (isTest)
		{
			_LanguageSelect_KR.SetActive(true);
			_LanguageSelect_EN.SetActive(true);
			_LanguageSelect_JP.SetActive(true);
			_LanguageSelect_RU.SetActive(true);
			_LanguageSelect_TH.SetActive(true);
			_LanguageSelect_VN.SetActive(true);
			_LanguageSelect_IN.SetActive(true);
			_LanguageSelect_TR.SetActive(true);
			_LanguageSelect_CN.SetActive(true);
			_LanguageSelect_DE.SetActive(true);
			_LanguageSelect_EN.transform.parent = listGrid.transform;
			_LanguageSelect_KR.transform.parent = listGrid.transform;
			_LanguageSelect_JP.transform.parent = listGrid.transform;
			_LanguageSelect_RU.transform.parent = listGrid.transform;
			_LanguageSelect_TH.transform.parent = listGrid.transform;
			_LanguageSelect_VN.transform.parent = listGrid.transform;
			_LanguageSelect_IN.transform.parent = listGrid.transform;
			_LanguageSelect_TR.transform.parent = listGrid.transform;
			_LanguageSelect_CN.transform.parent = listGrid.transform;
			_LanguageSelect_DE.transform.parent = listGrid.transform;
		}
	}

	private void OnDestroy()
	{
		GlobalVariables.Instance.LabelUpdateDelegate.Remove("LanguageSelectPopup");
	}

	public void ShowPopup()
	{
		if (!IsShow)
		{
			// Unity runs the coroutine synchronously up to its first yield, so ShowEnumerator
			// loads the language, sets the flags and starts the animation before IsShow becomes
			// true.
			StartCoroutine(ShowEnumerator());
			IsShow = true;
		}
	}

	public void HidePopup()
	{
		if (IsShow)
		{
			StartCoroutine(HideEnumerator());
			IsShow = false;
		}
	}

	/// <summary>
	/// Called once from Start and again through the label-update table; it reads the strings for
	/// whatever language LanguageData currently holds.
	/// </summary>
	private void SetLabel()
	{
		TitleLabel.SetFont();
		CancelBtnLabel.SetFont();
		ConfirmBtnLabel.SetFont();
		TitleLabel.text = LanguageData.UIString(LanguageKey.GameOption_Language_Title);
		CancelBtnLabel.text = LanguageData.UIString(LanguageKey.Common_Cancel_Btn);
		ConfirmBtnLabel.text = LanguageData.UIString(LanguageKey.Common_Confirm_Btn);
	}

	/// <summary>
	/// Dims all ten flags, then highlights the one matching selectLanguage; for Thai, only _Flag_TH
	/// gets SelectColor. A value missing from the switch leaves every flag dimmed.
	/// </summary>
	private void SetFlagColor(Language selectLanguage)
	{
		_Flag_KR.color = GlobalVariables.DisableColor;
		_Flag_JP.color = GlobalVariables.DisableColor;
		_Flag_EN.color = GlobalVariables.DisableColor;
		_Flag_RU.color = GlobalVariables.DisableColor;
		_Flag_TH.color = GlobalVariables.DisableColor;
		_Flag_VN.color = GlobalVariables.DisableColor;
		_Flag_IN.color = GlobalVariables.DisableColor;
		_Flag_TR.color = GlobalVariables.DisableColor;
		_Flag_CN.color = GlobalVariables.DisableColor;
		_Flag_DE.color = GlobalVariables.DisableColor;
		switch (selectLanguage)
		{
		case Language.Korean:
			_Flag_KR.color = GlobalVariables.SelectColor;
			break;
		case Language.Japanese:
			_Flag_JP.color = GlobalVariables.SelectColor;
			break;
		case Language.English:
			_Flag_EN.color = GlobalVariables.SelectColor;
			break;
		case Language.Russian:
			_Flag_RU.color = GlobalVariables.SelectColor;
			break;
		case Language.Thai:
			_Flag_TH.color = GlobalVariables.SelectColor;
			break;
		case Language.Vietnamese:
			_Flag_VN.color = GlobalVariables.SelectColor;
			break;
		case Language.Indonesia:
			_Flag_IN.color = GlobalVariables.SelectColor;
			break;
		case Language.Turkey:
			_Flag_TR.color = GlobalVariables.SelectColor;
			break;
		case Language.Chinese:
			_Flag_CN.color = GlobalVariables.SelectColor;
			break;
		case Language.Deutsch:
			_Flag_DE.color = GlobalVariables.SelectColor;
			break;
		}
	}

	/// <summary>
	/// Same pattern as SetFlagColor but on the toggles' startsActive flags: all cleared, then at
	/// most one set true.
	/// </summary>
	private void SetToggleSelect(Language selectLanguage)
	{
		_Flag_KR_Toggle.startsActive = false;
		_Flag_JP_Toggle.startsActive = false;
		_Flag_EN_Toggle.startsActive = false;
		_Flag_RU_Toggle.startsActive = false;
		_Flag_TH_Toggle.startsActive = false;
		_Flag_VN_Toggle.startsActive = false;
		_Flag_IN_Toggle.startsActive = false;
		_Flag_TR_Toggle.startsActive = false;
		_Flag_CN_Toggle.startsActive = false;
		_Flag_DE_Toggle.startsActive = false;
		switch (selectLanguage)
		{
		case Language.Korean:
			_Flag_KR_Toggle.startsActive = true;
			break;
		case Language.Japanese:
			_Flag_JP_Toggle.startsActive = true;
			break;
		case Language.English:
			_Flag_EN_Toggle.startsActive = true;
			break;
		case Language.Russian:
			_Flag_RU_Toggle.startsActive = true;
			break;
		case Language.Thai:
			_Flag_TH_Toggle.startsActive = true;
			break;
		case Language.Vietnamese:
			_Flag_VN_Toggle.startsActive = true;
			break;
		case Language.Indonesia:
			_Flag_IN_Toggle.startsActive = true;
			break;
		case Language.Turkey:
			_Flag_TR_Toggle.startsActive = true;
			break;
		case Language.Chinese:
			_Flag_CN_Toggle.startsActive = true;
			break;
		case Language.Deutsch:
			_Flag_DE_Toggle.startsActive = true;
			break;
		}
	}

	/// <summary>
	/// Each flag handler only stores the pending choice and recolours the flags; nothing changes
	/// for the game until confirm.
	/// </summary>
	public void OnClickedKRBtn()
	{
		eLanguage = Language.Korean;
		SetFlagColor(eLanguage);
	}

	public void OnClickedJPBtn()
	{
		eLanguage = Language.Japanese;
		SetFlagColor(eLanguage);
	}

	public void OnClickedENBtn()
	{
		eLanguage = Language.English;
		SetFlagColor(eLanguage);
	}

	public void OnClickedRUBtn()
	{
		eLanguage = Language.Russian;
		SetFlagColor(eLanguage);
	}

	public void OnClickedTHBtn()
	{
		eLanguage = Language.Thai;
		SetFlagColor(eLanguage);
	}

	public void OnClickedVNBtn()
	{
		eLanguage = Language.Vietnamese;
		SetFlagColor(eLanguage);
	}

	public void OnClickedINBtn()
	{
		eLanguage = Language.Indonesia;
		SetFlagColor(eLanguage);
	}

	public void OnClickedTRBtn()
	{
		eLanguage = Language.Turkey;
		SetFlagColor(eLanguage);
	}

	public void OnClickedCNBtn()
	{
		eLanguage = Language.Chinese;
		SetFlagColor(eLanguage);
	}

	public void OnClickedDEBtn()
	{
		eLanguage = Language.Deutsch;
		SetFlagColor(eLanguage);
	}

	public void OnClickedCancelBtn()
	{
		HidePopup();
	}

	/// <summary>
	/// Applies eLanguage even if it equals the current language, then refreshes the settings
	/// popup's flag before closing.
	/// </summary>
	public void OnClickedConfirmBtn()
	{
		LanguageData.ChangeLanguage(eLanguage);
		volumeSettingPopup.UpdateFlag();
		HidePopup();
	}

	private IEnumerator ShowEnumerator()
	{
		// The stored int is cast back to Language; when the key is absent the current
		// LanguageData.Language is used, so with no saved key and English active, the English flag
		// is highlighted.
		eLanguage = (Language)PlayerPrefs.GetInt(GameOptionKey.Language, (int)LanguageData.Language);
		SetFlagColor(eLanguage);
		SetToggleSelect(eLanguage);
		// Must be active before the animation plays, because HideEnumerator deactivates it after
		// closing.
		AnimObj.SetActive(true);
		ActiveAnimation anim = ActiveAnimation.Play(AnimObj.GetComponent<Animation>(), AnimationOrTween.Direction.Forward);
		// Waits for the open animation to finish; the coroutine then ends one frame later without
		// further work.
		while (anim.isPlaying)
		{
			yield return null;
		}
		yield return null;
	}

	private IEnumerator HideEnumerator()
	{
		// Plays the same animation backwards to close the popup.
		ActiveAnimation anim = ActiveAnimation.Play(AnimObj.GetComponent<Animation>(), AnimationOrTween.Direction.Reverse);
		while (anim.isPlaying)
		{
			yield return null;
		}
		// Deactivated only after the reverse animation, so the popup stays visible while it
		// closes, and not at all if it was shown again meanwhile.
		if (!IsShow)
		{
			AnimObj.SetActive(false);
		}
	}
}
