/*
 * Shows one day cell of the login-event calendar. Init shows the day's reward unless info is null
 * or its reward type is 99, turns the stamp and blind on for received days, and adds an effect
 * when nEff is above 0. The cell also plays the stamp animations.
 */
using UnityEngine;
using System.Collections;

public class LoginEventDayItem : MonoBehaviour {
	public GameObject StampObj;
	public GameObject ReceivedBlind;
	public Reward reward;

	public GameObject EffPrefab;

	private readonly string StampAnimName = "LoginEventDayItem_Stamp";
	private readonly string StampTweenAnimName = "LoginEventDayItem_StampTween";

	public void Init(_LoginEventInfo info, bool isReceived) {
		if(info == null) {
			reward.gameObject.SetActive(false);
		}
		else if(info.nRewardType == 99) {
			reward.gameObject.SetActive(false);
		}
		else {
			reward.SetReward(new RewardData(info.nRewardType, info.nRewardItemInfoIdx, info.nEventValue, info.nRewardItemInfoIdx));
			reward.SetEnable(true);
			reward.gameObject.SetActive(true);
		}

		StampObj.SetActive(isReceived);
		ReceivedBlind.SetActive(isReceived);


		if(info != null && info.nEff > 0 && EffPrefab != null) {
			var obj = Instantiate(EffPrefab) as GameObject;
			obj.transform.parent = this.transform;
			obj.transform.localScale = Vector3.one;
			obj.transform.localPosition = Vector3.zero;
		}
	}

	public void Init(bool isReceived) {
		// Updates only the received marks and leaves the reward and effect as they are.
		StampObj.SetActive(isReceived);
		ReceivedBlind.SetActive(isReceived);
	}

	public void PlayStampTweenAnim() {
		GetComponent<Animation>().Play(StampTweenAnimName);
	}

	/// <summary>
	/// The coroutine ends when the animation stops, so callers can yield on it and then play the
	/// tween.
	/// </summary>
	public IEnumerator PlayStampAnim() {
		GetComponent<Animation>().Play(StampAnimName);

		while (GetComponent<Animation>().isPlaying) {
			yield return null;
		}
	}
}
