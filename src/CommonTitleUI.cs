/*
 * Title bar that sets its text, shows or hides a back button and plays its show clip forward or
 * reversed. The clip runs as a coroutine that callers can wait on, or they can poll isPlayAnim
 * instead.
 */
using System;
using System.Collections;
using UnityEngine;

public class CommonTitleUI : MonoBehaviour {

	public UILabel TitleLabel;

    public GameObject UIObj;
	public GameObject BackBtn;
	public UISprite TitleSprite;

    private ActiveAnimation activeAnim = null;

    private static readonly string showClipName = "CommonTitle_Show";

	public void SetTitle(string title, string desc = "", bool existBackBtn = true) {
		TitleLabel.text = title;
		BackBtn.SetActive (existBackBtn);

		// Without a back button, the sprite's left anchor offset becomes -70, which moves its left
		// edge 70 units to the left.
		if (existBackBtn) {
			TitleSprite.leftAnchor.absolute = 0;
		} else {
			TitleSprite.leftAnchor.absolute = -70;
		}
	}
	
	public void Show(bool isShow)
    {
        UIObj.SetActive(isShow);
    }

    /// <summary>
    /// Yields each frame until the started ActiveAnimation stops playing. If the object has no
    /// Animation component, it finishes after a single frame.
    /// </summary>
    public IEnumerator AnimPlay(bool forward)
    {
        if (GetComponent<Animation>() != null)
        {
            if (forward == true)
            {
                if (GetComponent<Animation>().GetClip(showClipName) != null)
                {
                    activeAnim = ActiveAnimation.Play(GetComponent<Animation>(), showClipName, AnimationOrTween.Direction.Forward);
                }

            }
            else
            {
                if (GetComponent<Animation>().GetClip(showClipName) != null)
                {
                    activeAnim = ActiveAnimation.Play(GetComponent<Animation>(), showClipName, AnimationOrTween.Direction.Reverse);
                }
            }

            if (activeAnim != null)
            {
                while (activeAnim.isPlaying)
                {
                    yield return null;
                }
            }
        }

        yield return null;
    }

    /// <summary>
    /// Lets callers poll the animation state instead of yielding on AnimPlay.
    /// </summary>
    public bool isPlayAnim()
    {
        if (activeAnim != null && activeAnim.isPlaying == true)
            return true;

        return false;
    }



}
