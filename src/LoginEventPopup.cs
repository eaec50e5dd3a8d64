/*
 * Shows the login-event popup with ten day cells and today/tomorrow cells. UpdateInfo fills them
 * from a 90-entry list around LoginEventInfoIdx, and the show and hide coroutines track IsShow
 * around the animations.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LoginEventPopup : MonoBehaviour {

	public UILabel lbl_Title;
	public UILabel lbl_Desc;
	public UILabel lbl_Today;
	public UILabel lbl_Tomorrow;
	public UILabel lbl_CloseBtn;

	public LoginEventDayItem[] days;
	public LoginEventDayItem todayItem;
	public LoginEventDayItem tomorrowItem;

	/// <summary>
	/// Length of the event list; indices wrap to 0 at this value.
	/// </summary>
	private readonly int listMax = 90;

	private readonly string ShowAnimName = "LoginEventPopup_Show";
	private readonly string HideAnimName = "LoginEventPopup_Hide";

	public bool IsShow { get; private set; }

	void Start() {
		lbl_Title.text = LanguageData.UIString(LanguageKey.LoginEvent_Title_Label);
		lbl_Desc.text = LanguageData.UIString(LanguageKey.LoginEvent_Desc_Label);
		lbl_Today.text = LanguageData.UIString(LanguageKey.LoginEvent_Today);
		lbl_Tomorrow.text = LanguageData.UIString(LanguageKey.LoginEvent_Tomorrow);

		lbl_CloseBtn.text = LanguageData.UIString(LanguageKey.LoginEvent_Close_Btn);

		for (int i = 0; i < days.Length; i++) {
			// Starts every day cell empty until UpdateInfo fills it.
			days[i].Init(null, false);
		}

		IsShow = false;
	}

	public void ShowPopup() {
		IsShow = true;
		GetComponent<Animation>().Play(ShowAnimName);
	}

	public IEnumerator ShowPopupAndStamp() {
		IsShow = true;
		GetComponent<Animation>().Play(ShowAnimName);

		while (GetComponent<Animation>().isPlaying) {
			yield return null;
		}

		// Waits for the show animation, then the stamp animation, before the stamp tween, so the
		// steps run in order.
		yield return StartCoroutine( todayItem.PlayStampAnim() );
		todayItem.PlayStampTweenAnim();
	}

	public void HidePopup() {
		StartCoroutine( HidePopupEnumerator() );
	}

	private IEnumerator HidePopupEnumerator() {
		GetComponent<Animation>().Play(HideAnimName);

		while (GetComponent<Animation>().isPlaying) {
			yield return null;
		}

		// IsShow turns false only after the hide animation has finished.
		IsShow = false;
	}

	public void UpdateInfo(List<_LoginEventInfo> infoList) {
		// first is the start of the current 5-day block. Example: index 17 gives first 15 and
		// second 20, with days 15 to 17 stamped. At index 87, second would be 90 and wraps to 0.
		int first = UserData.Instance.LoginEventInfoIdx - UserData.Instance.LoginEventInfoIdx % 5;
		int second = first + 5;

		if (second == listMax) second = 0;

		for (int i = 0; i < 5; i++) {
			var info = infoList[first + i];

			if (i <= UserData.Instance.LoginEventInfoIdx % 5) {
				days[i].Init(info, true);
			}
			else {
				days[i].Init(info, false);
			}
		}

		for (int i = 0; i < 5; i++) {
			var info = infoList[second + i];
			days[i + 5].Init(info, false);
		}

		todayItem.Init(infoList[UserData.Instance.LoginEventInfoIdx], true);

		// Tomorrow wraps to entry 0 after the last index, 89.
		if (UserData.Instance.LoginEventInfoIdx + 1 == listMax) {
			tomorrowItem.Init(infoList[0], false);
		}
		else {
			tomorrowItem.Init(infoList[UserData.Instance.LoginEventInfoIdx + 1], false);
		}
	}
}
