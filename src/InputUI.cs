/*
 * Runs the first-time setup: the player enters a nickname, then picks one of three elements.
 * ShowPanel chooses the step from UserData through the static TutorialUI.TutorialStep, or sends
 * the player straight to the main panel. ShowPanelPostProcess then calls CheckTutorial, which
 * opens the popup for that step. Each popup's button sends a server request. On success the popup
 * animation plays in reverse, and its finish handler moves to the next step. The nickname step
 * leads to the element step, and the element step leads to the main panel. setElemental blocks
 * repeated element requests while one is pending.
 */
using UnityEngine;
using System.Collections;

public class InputUI : BasePanel {
	public UILabel NickPopupTitleLabel, NickPopupDescLabel, NickPopupNicknameLabel, NickPopupOKBtnLabel;
	public UILabel ElementalPopupTitleLabel, ElementalPopupDescLabel;
	public UIButton NickNameOKBtn;
	public UIButton[] ElementalBtns;
	public UILabel RedLabel, GreenLabel, BlueLabel;

	private static readonly string ShowNickPopupAnimName = "TitlePanel_ShowNickPopup";
	private static readonly string ShowElementalPopupAnimName = "TitlePanel_ShowElementalPopup";
	/// <summary>
	/// Reset to false each time the panel is shown, so a fresh visit accepts one element press.
	/// </summary>
	private bool setElemental = false;
	
	/// <summary>
	/// Fills the fixed localized texts once. The nickname label starts empty so the input begins
	/// blank.
	/// </summary>
	protected override void Start () {
		NickPopupTitleLabel.text = LanguageData.UIString(LanguageKey.NickPopup_Title_Label);
		NickPopupNicknameLabel.text = string.Empty;
		NickPopupOKBtnLabel.text = LanguageData.UIString(LanguageKey.NickPopup_OK_Btn);
		NickPopupDescLabel.text = LanguageData.UIString(LanguageKey.NickPopup_Desc_Label);
		ElementalPopupTitleLabel.text = LanguageData.UIString(LanguageKey.ElementalPopup_Title_Label);
		ElementalPopupDescLabel.text = LanguageData.UIString(LanguageKey.ElementalPopup_Desc_Label);
		RedLabel.text = LanguageData.UIString(LanguageKey.Elemental_Red);
		GreenLabel.text = LanguageData.UIString(LanguageKey.Elemental_Green);
		BlueLabel.text = LanguageData.UIString(LanguageKey.Elemental_Blue);
	}
	public override void ShowPanel ()
	{
		base.ShowPanel ();
		setElemental = false;
		// Hides the main menu tabs and the common UI while this panel is up.
		MainMenuPanelManager.Instance.Tabs.SetActive(false);
		MainMenuPanelManager.Instance.Common.SetActive(false);
		
		// The nickname is checked before the cards, so a user with neither starts at step 0. With
		// no UserData instance both tests fail and the main panel is opened.
		if(UserData.Instance != null && UserData.Instance.Nickname == string.Empty)
		{
			TutorialUI.TutorialStep = 0;
		}
		else if(UserData.Instance != null && UserData.Instance.Cards.Count == 0)
		{
			TutorialUI.TutorialStep = 1;
		}
		//튜토리얼 끝
		else
		{
			// TutorialStep is left unchanged on this path.
			MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_MAIN);
		}
	}

	public override void HidePanel ()
	{
		base.HidePanel ();
				
	}

	public override IEnumerator ShowPanelPostProcess ()
	{
		// Opens whichever popup matches the TutorialStep that ShowPanel just set.
		CheckTutorial();
		yield return null;
	}
	
	public void OnClickOkNickBtn()
	{
		//한 글자 이상 열두글자 이하	
		if(NickPopupNicknameLabel.text.Length < 1 || NickPopupNicknameLabel.text.Length > 12)
		{
			CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Nickname_Impossible_PopupTitle),
				LanguageData.UIString(LanguageKey.Nickname_Impossible_PopupDesc), null, 
			    delegate
			    {
					// The step is still 0, so this reopens the nickname popup with an empty label.
					CheckTutorial();
				}, false);
			return;
		}		

		string subStr = NickPopupNicknameLabel.text;
		
		// The cleaned name is written back into the label, and that label text is what gets sent.
		NickPopupNicknameLabel.text = subGap(subStr);
		
		LoadingSpinner.Instance.Show();
		NetworkManager.ChangeNickName(NickPopupNicknameLabel.text, delegate(Protocol p)
		{
			LoadingSpinner.Instance.Hide();
			MSGSM_Change_NickName msgRes = p as MSGSM_Change_NickName;
			// On a failed or unexpected response only the spinner is hidden, and the popup stays
			// as it is.
			if(msgRes == null || !msgRes.MSGHeader.bResult)
			{
				return;
			}
			
			// Prohibited and duplicate names both show an error popup. Closing it calls
			// CheckTutorial, which reopens the nickname popup because the step is still 0.
			if(msgRes.m_Data.bProhibition)
			{
				CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Nickname_ErrorPopup_Title),
				    				LanguageData.UIString(LanguageKey.Nickname_ErrorPopup_ProhibitionDesc), null,
				                              CheckTutorial, false);
			}
			else if(msgRes.m_Data.bOverlap)
			{
				CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Nickname_ErrorPopup_Title),
				    				LanguageData.UIString(LanguageKey.Nickname_ErrorPopup_OverlapDesc), null,
				                              CheckTutorial, false);
			}
			else
			{
				// Reversing the show animation closes the popup. OnFinishHideNicknamePopup runs
				// when that finishes.
				ActiveAnimation anim = ActiveAnimation.Play(this.GetComponent<Animation>(),
				ShowNickPopupAnimName, AnimationOrTween.Direction.Reverse);
				EventDelegate.Add(anim.onFinished, OnFinishHideNicknamePopup);
			}
		});
	}
	
	private void OnFinishHideNicknamePopup()
	{
		// Moves to the element step only if the user owns no cards. Otherwise nothing further
		// happens here.
		if(UserData.Instance != null && UserData.Instance.Cards.Count == 0)
		{
			TutorialUI.TutorialStep = 1;
			CheckTutorial();
		}
	}
	
	private void OnFinishHideElementalPopup()
	{
		// Runs after the element popup has closed, so the panel change happens after the closing
		// animation.
		TutorialUI.TutorialStep = 30;
		MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_MAIN);
	}
	
	public void OnClickRedElemental(){
		// Index sent to InitUserInfo: red 0, blue 1, green 2.
		selectElemental (0);
	}

	public void OnClickBlueElementl() {
		selectElemental (1);
	}

	public void OnClickGreenElemental() {
		selectElemental (2);
	}

	private void selectElemental( int idx ) {
		// Guards against double taps sending InitUserInfo twice. On a failed response the flag
		// is cleared so another press is accepted.
		if (setElemental == false) {
			setElemental = true;
		} else {
			return;
		}
		LoadingSpinner.Instance.Show();
		NetworkManager.InitUserInfo(idx, delegate(Protocol p)
		{
			LoadingSpinner.Instance.Hide();
			MSGSM_InitUserInfo msgRes = p as MSGSM_InitUserInfo;
			if( msgRes == null || msgRes.MSGHeader.bResult == false) {
				setElemental = false;
				return ;
			}

			// On success the element popup closes in reverse. Its finish handler then sets the
			// step and opens the main panel.
			ActiveAnimation anim = ActiveAnimation.Play(this.GetComponent<Animation>(),
			                                            ShowElementalPopupAnimName, AnimationOrTween.Direction.Reverse);
			
			EventDelegate.Add(anim.onFinished, OnFinishHideElementalPopup);
		});
	}
	
	private void CheckTutorial()
	{
		// onFinished is cleared after each forward play. Without this, a finish handler added for
		// an earlier reverse play on the same Animation could fire again when this popup finishes
		// opening.
		if(TutorialUI.TutorialStep == 0)
		{
			NickPopupNicknameLabel.text = string.Empty;
			ActiveAnimation anim = ActiveAnimation.Play(this.GetComponent<Animation>(), 
			                              ShowNickPopupAnimName, AnimationOrTween.Direction.Forward);
			anim.onFinished.Clear();
			
			TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.Popup, false, false, 
				LanguageData.TutorialString(LanguageKey.Tutor_0_0), this.gameObject, Vector3.zero, null, null, false));
			
			TutorialUI.Instance.RightBottomTextBox.SetActive(false);
			// Pressing OK also advances the tutorial, as well as running OnClickOkNickBtn.
			TutorialUI.Instance.AddEventDelegate(NickNameOKBtn.onClick, delegate
			{
				TutorialUI.Instance.OnClick();
			});
		}
		else if(TutorialUI.TutorialStep == 1)
		{
			ActiveAnimation anim = ActiveAnimation.Play(this.GetComponent<Animation>(), 
			                              ShowElementalPopupAnimName, AnimationOrTween.Direction.Forward);
			anim.onFinished.Clear();
					
			TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.Popup, false, false, 
				LanguageData.TutorialString(LanguageKey.Tutor_1_0), this.gameObject, Vector3.zero, null, null, false));
			
			// Every element button gets the same tutorial-advance hook, so any choice moves the
			// tutorial on.
			for (int i = 0; i < ElementalBtns.Length; i++) {
				TutorialUI.Instance.AddEventDelegate(ElementalBtns[i].onClick, delegate
	            {
	                TutorialUI.Instance.OnClick();
	            });
			}
		}
	}
	
	/// <summary>
	/// Drops CRLF pairs, splits on spaces and tabs while discarding empty pieces, and rejoins with
	/// single spaces. Trace: "  Foo\t\tBar \r\n" becomes "  Foo\t\tBar ", then [Foo, Bar], then
	/// "Foo Bar".
	/// </summary>
	string subGap(string _str)
	{
		string str = _str.Replace("\r\n", string.Empty);
		
		string[] strIdx = str.Split(new char[]{' ','\t'}, System.StringSplitOptions.RemoveEmptyEntries);
		
		string sub = string.Join(" ", strIdx);
		return sub;
	}
}
