/*
 * Sets the continue menu's cash-ownership caption and end-button text from the localized string
 * table when the component starts.
 */
using UnityEngine;

/// <summary>
/// 이어하기 UI 관련
/// </summary>
public class ContinueMenu : MonoBehaviour
{
    public UISprite ResultSprite = null;
    public UILabel CashInfoLabel = null;
    public UILabel UserCashLabel = null;
    public UILabel ContinueBtnLabel = null;
    public UILabel EndBtnLabel = null;

    public void Start()
    {
        CashInfoLabel.text = LanguageData.UIString(LanguageKey.Ingame_Continue_Own_Count);
        EndBtnLabel.text = LanguageData.UIString(LanguageKey.Ingame_End);
    }



}
