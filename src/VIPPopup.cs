/*
 * A popup that shows the perks of one VIP level and lets the player step through the levels. Show
 * plays the opening animation and sound, then loads the player's current level. The left and right
 * buttons then move the displayed level by one. SetInfo does all the filling, and the levelNow
 * field carries the shown level between clicks. Start registers SetLabel in a shared dictionary so
 * fixed texts can be refreshed later, and OnDestroy removes it.
 */
using UnityEngine;
using System.Collections.Generic;

public class VIPPopup : MonoBehaviour {

    public AudioClip popupShowClip;

    public UILabel titleLabel;
    public UILabel confirmLabel;
    public UILabel VIPLevelLabel;
    public UILabel DescLabel;
    public UILabel[] DetailLabels;
    public UILabel VIPPointLabel;
    public UILabel VIPPointValueLabel;
    public GameObject LeftBtnObj;
    public GameObject RightBtnobj;

    bool __isShow = false;
    /// <summary>
    /// Read-only flag: set true by Show and false by Hide, whether or not the animation has
    /// finished.
    /// </summary>
    public bool isShow { get { return __isShow; } }

    // Use this for initialization
    void Start() {
        titleLabel.text = "VIP";
        SetLabel();

		// The key check stops a second instance from hitting a duplicate-key error. OnDestroy
		// removes the entry by the same key.
		if( !GlobalVariables.Instance.LabelUpdateDelegate.ContainsKey( "VIPPopup" ) ) {
			GlobalVariables.Instance.LabelUpdateDelegate.Add( "VIPPopup", new GlobalVariables.voidDelNoArg( SetLabel ) );
		}
    }

    void OnDestroy() {
        GlobalVariables.Instance.LabelUpdateDelegate.Remove( "VIPPopup" );
    }

    void SetLabel() {
        confirmLabel.text = LanguageData.UIString(LanguageKey.Common_Close_Btn);
        VIPPointLabel.text = LanguageData.UIString(LanguageKey.VIPPopup_NeedPoint_Label);
    }

    public void Init() {
        SetInfo(UserData.Instance.VIPLevel);
    }

    void SetInfo(int level) {
        // If the level has no data, the popup is left as it was and levelNow is not updated. A
        // failed step therefore does not move the arrows' reference level.
        VIPLevelInfozData infoData = GameData.VIPLevels.GetVIPLevel(level);
        if (infoData == null) {
            DebugEx.LogError("null infoz data");
            return;
        }

        levelNow = level;

        VIPLevelInfozData infoData0 = GameData.VIPLevels.GetVIPLevel(0);
        VIPLevelInfozData infoDataBefore = GameData.VIPLevels.GetVIPLevel(level - 1);

        // The number shown and its colour come from the data row's own level field, not the
        // requested index.
        int vl = infoData.nVIPLevel;
        VIPLevelLabel.text = vl.ToString();
        VIPLevelLabel.color = LAUtils.VIPLevelColor(vl);

        // The required point total for the shown level, looked up by the requested level.
        int professionVal = GameData.VIPLevels.GetVIPPointForLevel(level);
        VIPPointValueLabel.text = professionVal.ToString();

        // Level 0 shows one general description instead of a perk list.
        if (levelNow == 0) {
            DescLabel.text = LanguageData.UIString(LanguageKey.VIPPopup_Desc_Label);
            DescLabel.gameObject.SetActive(true);
            for (int i = 0; i < DetailLabels.Length; ++i) {
                DetailLabels[i].gameObject.SetActive(false);
            }
        }
        else {
            DescLabel.gameObject.SetActive(false);
            
            List<string> descs = new List<string>();
            // A perk is listed only when it beats the level 0 value. For example, a level whose
            // cash bonus equals level 0's adds no cash line. Lines always follow this fixed order.
            if (infoData.nGhemBonus > infoData0.nGhemBonus) {
                string descGhem = string.Format(LanguageData.UIString(LanguageKey.VIPPopup_GhemBonus_Format), infoData.nGhemBonus);
                descs.Add(descGhem);
            }
            if (infoData.nUpgradeGhem > infoData0.nUpgradeGhem) {
                string descUp = string.Format(LanguageData.UIString(LanguageKey.VIPPopup_UpgradeGhem_Format), infoData.nUpgradeGhem);
                descs.Add(descUp);
            }
            if (infoData.nCashBonus > infoData0.nCashBonus) {
                string descCash = string.Format(LanguageData.UIString(LanguageKey.VIPPopup_CashBonus_Format), infoData.nCashBonus);
                descs.Add(descCash);
            }
            if (infoData.nMaxSTP > infoData0.nMaxSTP) {
                string descCash = string.Format(LanguageData.UIString(LanguageKey.VIPPopup_MaxSTP_Format), infoData.nMaxSTP);
                descs.Add(descCash);
            }
            if (infoData.nSpecialMissionSTP > infoData0.nSpecialMissionSTP) {
                string desc = string.Format(LanguageData.UIString(LanguageKey.VIPPopup_SpecialMissionSTP_Format), infoData.nSpecialMissionSTP);
                descs.Add(desc);
            }
            if (infoData.nDailyCashGacha > infoData0.nDailyCashGacha) {
                string descCash = string.Format(LanguageData.UIString(LanguageKey.VIPPopup_DailyCashGacha_Format), infoData.nDailyCashGacha);
                descs.Add(descCash);
            }
            if (infoData.nRaidCashReset > infoData0.nRaidCashReset) {
                string descCash = string.Format(LanguageData.UIString(LanguageKey.VIPPopup_RaidCashReset_Format), infoData.nRaidCashReset);
                descs.Add(descCash);
            }
            if (infoData.nSpecialShop > infoData0.nSpecialShop) {
                // The special shop and special gacha lines are plain text with no value filled in.
                string descCash = LanguageData.UIString(LanguageKey.VIPPopup_SpecialShop_Format);
                descs.Add(descCash);
            }
            if (infoData.nSpecialGacha > infoData0.nSpecialGacha) {
                string descCash = LanguageData.UIString(LanguageKey.VIPPopup_SpecialGacha_Format);
                descs.Add(descCash);
            }

            // Labels fill in perk order, and spare labels are hidden. If there are more perks than
            // labels, the ones past the last label are not shown.
            for (int i = 0; i < DetailLabels.Length; ++i) {
                if (i < descs.Count) {
                    DetailLabels[i].text = descs[i];
                    DetailLabels[i].gameObject.SetActive(true);
                }
                else
                    DetailLabels[i].gameObject.SetActive(false);
            }
        }

        // The arrows hide at the ends of the range: no left arrow at level 0, and no right arrow
        // at MaxVIPLevel or above.
        if (level == 0) {
            LeftBtnObj.SetActive(false);
            RightBtnobj.SetActive(true);
        }
        else if (level >= GameData.globals.MaxVIPLevel) {
            LeftBtnObj.SetActive(true);
            RightBtnobj.SetActive(false);
        }
        else {
            LeftBtnObj.SetActive(true);
            RightBtnobj.SetActive(true);
        }
    }



    public void Show() {
        __isShow = true;
        ActiveAnimation anim = ActiveAnimation.Play(GetComponent<Animation>(), AnimationOrTween.Direction.Forward);
        AudioManager.Instance.playSoundEffect(popupShowClip, 1f);
        // The popup always opens on the player's current VIP level, whatever level it was showing
        // last time.
        Init();
    }

    public void Hide() {
        __isShow = false;
        ActiveAnimation anim = ActiveAnimation.Play(GetComponent<Animation>(), AnimationOrTween.Direction.Reverse);
    }

    public void onClickConfirmBtn() {
        Hide();
    }

    /// <summary>
    /// The level currently shown. SetInfo sets it only after the lookup succeeds, and the arrow
    /// handlers read it.
    /// </summary>
    int levelNow = 0;

    public void onClickLeftBtn() {
        if (levelNow > 0) {
            SetInfo(levelNow - 1);
        }
    }

    public void onClickRightBtn() {
        // The upper bound matches the one that hides the right arrow in SetInfo, so a click cannot
        // go past MaxVIPLevel.
        if (levelNow < GameData.globals.MaxVIPLevel) {
            SetInfo(levelNow + 1);
        }
    }
}
