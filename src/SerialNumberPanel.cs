/*
 * Coupon entry panel. It localizes its labels on Start and shows the shared title bar while open.
 * On OK it sends the typed text to the server as a coupon code, and shows a success popup only
 * when the reply is an MSGSM_Use_Coupon with a true result.
 */
using UnityEngine;

public class SerialNumberPanel : BasePanel
{
    public UILabel DescLabel;
    public UILabel BtnLabel;
    public UILabel InputLabel;

    protected override void Start()
    {
        DescLabel.text = LanguageData.UIString(LanguageKey.Serial_Desc_Label);
        BtnLabel.text = LanguageData.UIString(LanguageKey.Serial_OK_Btn);
    }

    public override void ShowPanel()
    {
        base.ShowPanel();

        MainMenuPanelManager.Instance.CommonTitle.SetTitle(LanguageData.UIString(LanguageKey.Serial_Title_Label), string.Empty, true);
        MainMenuPanelManager.Instance.CommonTitle.Show(true);
    }

    public override void HidePanel()
    {
        base.HidePanel();

        MainMenuPanelManager.Instance.CommonTitle.Show(false);
    }

    public void OnClickedOkBtn()
    {
        string value = InputLabel.text;
        // Empty input sends nothing. Any other text goes to the server unchanged, and a failed
        // reply only hides the spinner, with no message shown.
        if (value != string.Empty)
        {
            string couponCode = value;
            
            LoadingSpinner.Instance.Show();
            NetworkManager.UseCoupon(couponCode, (Protocol p) =>
            {
                LoadingSpinner.Instance.Hide();
                MSGSM_Use_Coupon ucPacket = p as MSGSM_Use_Coupon;
                if (ucPacket == null || ucPacket.MSGHeader.bResult == false)
                {
                    return;
                }

                CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Coupon_Use_Success_Title), LanguageData.UIString(LanguageKey.Coupon_Use_Success_Desc), null, null, false);
            });
        }
        else
        {
        }
    }
}
