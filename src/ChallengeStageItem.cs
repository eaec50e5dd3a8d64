/*
 * One stage marker on the challenge map that is set to one of three looks and reports clicks
 * through a delegate. SetClear, SetNow and SetUnknown each write the same fields, so calling one
 * fully replaces the previous state.
 */
using UnityEngine;

public class ChallengeStageItem : MonoBehaviour {
    public GameObject clearObj;
    public GameObject unknownObj;

    public GameObject nowObj;
    public UISprite nowSprite;
    public TweenScale nowTweenScale;

    public UILabel numLabel;
    public UITexture bossTexture;

    public int stageNum;

    public delegate void voidDelArgInt(int s);
    public voidDelArgInt OnClickDel;

    public void SetClear(int stageNum) {
        this.stageNum = stageNum;
        clearObj.SetActive(true);
        unknownObj.SetActive(false);
        nowSprite.spriteName = "ms_challenge_icon1";
        nowSprite.color = GlobalVariables.SelectColor;
        nowTweenScale.enabled = false;
        numLabel.text = stageNum.ToString();
    }

    /// <summary>
    /// Only the current stage animates its scale; the other two states disable the tween.
    /// </summary>
    public void SetNow(int stageNum) {
        this.stageNum = stageNum;
        clearObj.SetActive(false);
        unknownObj.SetActive(false);
        nowSprite.spriteName = "ms_challenge_icon2";
        nowSprite.color = GlobalVariables.SelectColor;
        nowTweenScale.enabled = true;
        numLabel.text = stageNum.ToString();
    }

    public void SetUnknown(int stageNum) {
        this.stageNum = stageNum;
        clearObj.SetActive(false);
        unknownObj.SetActive(true);
        nowSprite.spriteName = "ms_challenge_icon1";
        nowSprite.color = GlobalVariables.DefaultColor;
        nowTweenScale.enabled = false;
        numLabel.text = stageNum.ToString();
    }

    /// <summary>
    /// A negative index clears the boss image instead of loading a texture.
    /// </summary>
    public void SetBoss(int bossIdx, int i) {
        if (bossIdx >= 0) {
            var bossTex = ResourceManager.Instance.BossPlaneTexture(bossIdx);
            bossTexture.mainTexture = bossTex;
        } else {
            bossTexture.mainTexture = null;
        }
    }

    /// <summary>
    /// Clicks do nothing until OnClickDel is assigned; once it is, the stage number is stored
    /// globally before the delegate runs.
    /// </summary>
    public void OnClicked() {
        if (OnClickDel != null) {
            GlobalVariables.ChallengeStage = stageNum;
            OnClickDel(stageNum);
        }
    }
}
