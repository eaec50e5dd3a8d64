/*
 * Base MonoBehaviour for menu panels. ShowPanel and HidePanel switch a UI root object on and off.
 * ShowPanelAnim and HidePanelWithAnim add an animation step and overridable post-process hooks
 * around that switch. The animation step builds clip names from the GameObject name, plays them
 * through ActiveAnimation, and also waits on the shared CommonTitle of MainMenuPanelManager. When
 * showing, the animation runs before ShowPanelPostProcess; when hiding, HidePanelPostProcess runs
 * first, then the animation, and finally HidePanel turns the root off.
 */
using System;
using System.Collections;
using UnityEngine;

public class BasePanel : MonoBehaviour
{
	public AudioClipName BGM;
	public GameObject UIObj = null;
	public bool DoNotInitPanel;
	
	public Transform Popups_Parent;			// Popup이 생성될 Parent Transform.

	protected virtual void Awake()
	{
	}

	protected virtual void Start()
	{
	}

	protected virtual void Update()
	{
	}

	public virtual void ShowPanel()
	{
		if( UIObj == null ){
			// With no root assigned, the first child is used instead; this needs at least one
			// child, and the result is cached in UIObj for later calls.
			UIObj = transform.GetChild(0).gameObject;
		}
		UIObj.SetActive(true);
	}
	
	public virtual void HidePanel()
	{
		// There is no first-child fallback here, so UIObj must be set in the inspector or by an
		// earlier ShowPanel call.
		UIObj.SetActive(false);
	}

	public virtual IEnumerator HidePanelPostProcess()
	{
		yield return null;
	}
	
	public virtual IEnumerator ShowPanelPostProcess()
	{
		yield return null;
	}

	// Android Back 키 클릭 시 호출됨.
	public virtual bool TapBackButton()
	{
		return false;
	}
	
	//Panel Animation Clip 명칭 Format definition. etc) CharacterInfoPanel_Hide
	static readonly string showClipNameFormat = "{0}Panel_Show";
	static readonly string hideClipNameFormat = "{0}Panel_Hide";
	
	protected IEnumerator AnimPlayCopy(bool forward)
	{
		string showClipName = string.Format (showClipNameFormat, gameObject.name);
		string hideClipName = string.Format (hideClipNameFormat, gameObject.name);
				
		//Common UI 처리.
		StartCoroutine(MainMenuPanelManager.Instance.CommonTitle.AnimPlay(forward));
		
		if(GetComponent<Animation>() != null)
		{
			ActiveAnimation activeAnim = null;			
			if (forward) {
					if (GetComponent<Animation>().GetClip(showClipName) != null) {
					activeAnim = ActiveAnimation.Play (GetComponent<Animation>(), showClipName, AnimationOrTween.Direction.Forward);
				}
			}
			else {
					if (GetComponent<Animation>().GetClip(hideClipName) != null) {
					activeAnim = ActiveAnimation.Play (GetComponent<Animation>(), hideClipName, AnimationOrTween.Direction.Forward);
				}
				
					else if (GetComponent<Animation>().GetClip(showClipName) != null) {
					activeAnim = ActiveAnimation.Play (GetComponent<Animation>(), showClipName, AnimationOrTween.Direction.Reverse);
				}
			}
			
			if (activeAnim != null) {
				while (activeAnim.isPlaying) {
					yield return null;
				}
			}
		}
		
		// Also waits for the common title animation, so the coroutine ends only once both have
		// finished.
		while (MainMenuPanelManager.Instance.CommonTitle.isPlayAnim ()) {
					yield return null;
				}		
	}
	
	protected virtual IEnumerator AnimPlay(bool forward) {
		yield return StartCoroutine (AnimPlayCopy(forward));
	}

	public IEnumerator ShowPanelAnim() {
		yield return StartCoroutine (AnimPlay(true));
		yield return StartCoroutine (ShowPanelPostProcess());
	}
	
	public IEnumerator HidePanelWithAnim() {
		yield return StartCoroutine (HidePanelPostProcess());
		yield return StartCoroutine (AnimPlay(false));

		HidePanel();
	}
}
