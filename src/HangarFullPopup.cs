/*
 * Popup offering to expand inventory, upgrade cards or sell cards. Show and Hide play the attached
 * animation forward or in reverse and track visibility in isShow, without toggling the GameObject.
 * Every button hides this popup first. The expand button then hands off to CommonPopup for a
 * priced confirmation and the purchase request; the other two switch the main menu panel.
 */
using UnityEngine;
using System;

public class HangarFullPopup : MonoBehaviour
{
    public UILabel TitleLabel;
    public UILabel DescLabel;
    public UILabel ExpandBtnLabel;
    public UILabel UpgradeBtnLabel;
    public UILabel SaleBtnLabel;

    bool __isShow = false;
    public bool isShow
    {
        get
        {
            return __isShow;
        }
    }

    public AudioClip PopupShowClip;

    /// <summary>
    /// Follows the same registration rule as CommonPopup: SetLabel is added under "HangarFullPopup"
    /// only if the key is absent, and OnDestroy removes it.
    /// </summary>
    void Start()
    {
        SetLabel();

        if (GlobalVariables.Instance.LabelUpdateDelegate.ContainsKey("HangarFullPopup") == false)
            GlobalVariables.Instance.LabelUpdateDelegate.Add("HangarFullPopup", SetLabel);
    }

    void OnDestroy()
    {
        GlobalVariables.Instance.LabelUpdateDelegate.Remove("HangarFullPopup");
    }

    void SetLabel()
    {
        TitleLabel.SetFont();
        DescLabel.SetFont();
        ExpandBtnLabel.SetFont();
        UpgradeBtnLabel.SetFont();
        SaleBtnLabel.SetFont();

        TitleLabel.text = LanguageData.UIString(LanguageKey.HangarFullPopup_Title_Label);
        DescLabel.text = LanguageData.UIString(LanguageKey.HangarFullPopup_Desc_Label);
        ExpandBtnLabel.text = LanguageData.UIString(LanguageKey.HangarFullPopup_Expand_Btn);
        UpgradeBtnLabel.text = LanguageData.UIString(LanguageKey.HangarFullPopup_Upgrade_Btn);
        SaleBtnLabel.text = LanguageData.UIString(LanguageKey.HangarFullPopup_Sale_Btn);
    }

    public void Show()
    {
        __isShow = true;
        ActiveAnimation.Play(GetComponent<Animation>(), AnimationOrTween.Direction.Forward);
        AudioManager.Instance.playSoundEffect(PopupShowClip, 1.0f);
    }
    public void Hide()
    {
        __isShow = false;
        ActiveAnimation.Play(GetComponent<Animation>(), AnimationOrTween.Direction.Reverse);
    }

    /// <summary>
    /// Passing a confirm callback makes CommonPopup show both confirm and cancel buttons.
    /// Confirming shows the spinner and sends BuyInventory, and a successful MSGSM_SHOP_BUY_ITEM
    /// reply opens a second popup reporting the new CardMax.
    /// </summary>
    public void OnClickExpandBtn()
    {
        Hide();

        // The description embeds GameData.shops.BuyInventoryPrice via string.Format.
        CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Shop_ExpandInventory_Btn),
                                        string.Format(LanguageData.UIString(LanguageKey.Shop_ExpandInventory_PopupDesc), GameData.shops.BuyInventoryPrice),
                                        () => {
                                            LoadingSpinner.Instance.Show();

                                            NetworkManager.BuyInventory(
                                                    (Protocol p) =>
                                                    {
                                                        // The spinner is hidden before the reply is checked,
                                                        // so it also goes away when the purchase fails.
                                                        LoadingSpinner.Instance.Hide();

                                                        MSGSM_SHOP_BUY_ITEM result = p as MSGSM_SHOP_BUY_ITEM;

                                                        if ((result != null) && (result.MSGHeader.bResult != false))
                                                        {
                                                            CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Shop_ExpandInventory_Btn),
                                                                                        string.Format(LanguageData.UIString(LanguageKey.Shop_ExpandInventory_ResultDesc), UserData.Instance.CardMax),
                                                                                        null,
                                                                                        null
                                                                        );
                                                        }
                                                    }
                                            );
                                        },
                                        null
                );
    }
    /// <summary>
    /// Like the sale button below, this hides the popup and switches the main menu to another
    /// panel.
    /// </summary>
    public void OnClickUpgradeBtn()
    {
        Hide();

        MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_CARD_UPGRADE_SELECT);
    }
    public void OnClickSaleBtn()
    {
        Hide();

        MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_CARD_SALE);
    }
}
