/*
 * Sets the Facebook share sprite from GlobalVariables.areaCode at Start. It registers the same
 * method in a shared table under a fixed key so it can be rerun later, and OnDestroy removes that
 * key.
 */
using UnityEngine;

public class FacebookBtnFavor : MonoBehaviour {

    UISprite sprite;

	// Use this for initialization
    void Start()
    {
        SetSprite();

        // The key check avoids a second add; with several instances, only the first one to start
        // is registered.
        if (!GlobalVariables.Instance.LabelUpdateDelegate.ContainsKey("FacebookBtnFavor"))
            GlobalVariables.Instance.LabelUpdateDelegate.Add("FacebookBtnFavor", SetSprite);
    }
	
    private void SetSprite()
    {
        // UISprite is looked up once and cached; without one the call does nothing.
        if (sprite == null)
        {
            sprite = GetComponent<UISprite>();
            if (sprite == null)
            {
                return;
            }
        }

        if (GlobalVariables.areaCode == AreaCode.KR)
        {
            sprite.spriteName = "ms_facebook_share2";
        }
        else if (GlobalVariables.areaCode == AreaCode.JP)
        {
            sprite.spriteName = "ms_facebook_share3";
        }
        else if (GlobalVariables.areaCode == AreaCode.VN)
        {
            sprite.spriteName = "ms_facebook_share4";
        }
        else
        {
            // VN and every unlisted area use the same sprite.
            sprite.spriteName = "ms_facebook_share4";
        }
    }

    void OnDestroy()
    {
        GlobalVariables.Instance.LabelUpdateDelegate.Remove("FacebookBtnFavor");
    }
}
