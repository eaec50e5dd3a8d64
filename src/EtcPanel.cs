/*
 * Builds the miscellaneous menu tab. It localizes every button label and registers that
 * relabelling in GlobalVariables under the "EtcPanel" key so it can be rerun later, then
 * unregisters it on destroy. Six main buttons work as an accordion: each click first resets all
 * six sprites to the unselected look, then ClickMainBtn highlights the pressed one and swaps which
 * child button group is open. The other buttons open web pages by index, switch panels through
 * MainMenuPanelManager, or open the ranking and volume popups. The ranking path fetches today's
 * challenge info from the server when it is not cached yet.
 */
using System.Collections.Generic;
using UnityEngine;

public class EtcPanel : BasePanel
{
    /// <summary>
    /// Label references for every button, assigned in the scene. SetLabel dereferences each one, so
    /// none may be left unassigned.
    /// </summary>
    public UILabel InventoryBtnLabel;
    public UILabel SupportBtnLabel;
    public UILabel ItemBtnLabel;
    public UILabel InviteBtnLabel;
    public UILabel CommunityBtnLabel;
    public UILabel OptionBtnLabel;
    public UILabel NoticeBtnLabel;
    public UILabel HelpBtnLabel;
    public UILabel FacebookBtnLabel;
    public UILabel FreeGhemBtnLabel;
    public UILabel SerialBtnLabel;
    public UILabel InviteFacebookBtnLabel;
    public UILabel FacebookMsgBtnLabel;
    public UILabel InviteSNSBtnLabel;
    public UILabel EnterInviteFriendBtnLabel;
    public UILabel Community2BtnLabel;
    public UILabel RankBtnLabel;
    public UILabel PlayMovieBtnLabel;
    public UILabel FacebookSettingBtnLabel;
    public UILabel GameOptionBtnLabel;

    /// <summary>
    /// Sprites of the six main buttons, switched between the unselected and selected sprite names.
    /// </summary>
    public UISprite InventoryBtnSprite;
    public UISprite SupportBtnSprite;
    public UISprite ItemBtnSprite;
    public UISprite InviteBtnSprite;
    public UISprite CommunityBtnSprite;
    public UISprite OptionBtnSprite;

    /// <summary>
    /// Child button groups opened one at a time by the main buttons. The inventory button has no
    /// group.
    /// </summary>
    public GameObject SupportChildBtns;
    public GameObject ItemChildBtns;
    public GameObject InviteChildBtns;
    public GameObject CommunityChildBtns;
    public GameObject OptionChildBtns;

    public ChallengeRankingPopup rankingPopup;
    public VolumeSettingPopup volumeSettingPopup;
    public static readonly int ChallengeStageMax = 15;

    public UILabel labelServerIndex;

    /// <summary>
    /// Challenge info from the last ranking click, exposed read-only through TodayInfo. It is null
    /// until OnClickedRankBtn has run.
    /// </summary>
    _ChallengeInfo todayInfo;
    public _ChallengeInfo TodayInfo { get { return todayInfo; } }

    protected override void Start()
    {
        SetLabel();
        // The key check stops the same key from being added twice. While an earlier panel's
        // callback holds the key, a later panel's SetLabel is not registered.
        if (GlobalVariables.Instance.LabelUpdateDelegate.ContainsKey("EtcPanel") == false)
        {
            GlobalVariables.Instance.LabelUpdateDelegate.Add("EtcPanel", SetLabel);
        }
    }

    /// <summary>
    /// Sets the font on each label before its text, then fills the text from LanguageData. The
    /// server index label shows the raw number from NetworkManager.
    /// </summary>
    void SetLabel()
    {
        InventoryBtnLabel.SetFont();
        SupportBtnLabel.SetFont();
        ItemBtnLabel.SetFont();
        InviteBtnLabel.SetFont();
        CommunityBtnLabel.SetFont();
        OptionBtnLabel.SetFont();
        NoticeBtnLabel.SetFont();
        HelpBtnLabel.SetFont();
        FacebookBtnLabel.SetFont();
        FreeGhemBtnLabel.SetFont();
        SerialBtnLabel.SetFont();
        InviteFacebookBtnLabel.SetFont();
        FacebookMsgBtnLabel.SetFont();
        InviteSNSBtnLabel.SetFont();
        EnterInviteFriendBtnLabel.SetFont();
        Community2BtnLabel.SetFont();
        RankBtnLabel.SetFont();
        PlayMovieBtnLabel.SetFont();
        FacebookSettingBtnLabel.SetFont();
        GameOptionBtnLabel.SetFont();

        labelServerIndex.SetFont();

        InventoryBtnLabel.text = LanguageData.UIString(LanguageKey.Etc_Inventory_Btn);
        SupportBtnLabel.text = LanguageData.UIString(LanguageKey.Etc_Support_Btn);
        ItemBtnLabel.text = LanguageData.UIString(LanguageKey.Etc_Item_Btn);
        InviteBtnLabel.text = LanguageData.UIString(LanguageKey.Etc_Invite_Btn);
        CommunityBtnLabel.text = LanguageData.UIString(LanguageKey.Etc_Community_Btn);
        OptionBtnLabel.text = LanguageData.UIString(LanguageKey.Etc_Option_Btn);
        NoticeBtnLabel.text = LanguageData.UIString(LanguageKey.Etc_Notice_Btn);
        HelpBtnLabel.text = LanguageData.UIString(LanguageKey.Etc_Help_Btn);
        FacebookBtnLabel.text = LanguageData.UIString(LanguageKey.Etc_Facebook_Btn);
        FreeGhemBtnLabel.text = LanguageData.UIString(LanguageKey.Etc_FreeGhem_Btn);
        SerialBtnLabel.text = LanguageData.UIString(LanguageKey.Etc_Serial_Btn);
        InviteFacebookBtnLabel.text = LanguageData.UIString(LanguageKey.Etc_InviteFacebook_Btn);
        FacebookMsgBtnLabel.text = LanguageData.UIString(LanguageKey.Etc_FacebookMsg_Btn);
        InviteSNSBtnLabel.text = LanguageData.UIString(LanguageKey.Etc_InviteSNS_Btn);
        EnterInviteFriendBtnLabel.text = LanguageData.UIString(LanguageKey.Etc_EnterInviteFriend_Btn);
        Community2BtnLabel.text = LanguageData.UIString(LanguageKey.Etc_Community2_Btn);
        RankBtnLabel.text = LanguageData.UIString(LanguageKey.Etc_Rank_Btn);
        PlayMovieBtnLabel.text = LanguageData.UIString(LanguageKey.Etc_PlayMovie_Btn);
        FacebookSettingBtnLabel.text = LanguageData.UIString(LanguageKey.Etc_FacebookSetting_Btn);
        GameOptionBtnLabel.text = LanguageData.UIString(LanguageKey.Etc_GameOption_Btn);

        labelServerIndex.text = NetworkManager.Instance.serverIndex.ToString();
    }

    /// <summary>
    /// Removes the shared "EtcPanel" entry so the relabel callback is not kept after this panel is
    /// destroyed.
    /// </summary>
    void OnDestroy()
    {
        GlobalVariables.Instance.LabelUpdateDelegate.Remove("EtcPanel");
    }

    public override void ShowPanel()
    {
        base.ShowPanel();

        // Marks the Etc tab as selected and shows the shared title bar. HidePanel hides the title
        // bar again.
        MainMenuPanelManager.Instance.SelectTab(MainMenuTab.Etc);
        
        MainMenuPanelManager.Instance.CommonTitle.SetTitle(LanguageData.UIString(LanguageKey.Etc_Title_Label), string.Empty, false);
        MainMenuPanelManager.Instance.CommonTitle.Show(true);
    }

    public override void HidePanel()
    {
        base.HidePanel();
        MainMenuPanelManager.Instance.CommonTitle.Show(false);
    }

    /// <summary>
    /// Puts all six main buttons back on the unselected sprite. The click handlers call this before
    /// ClickMainBtn highlights the pressed button.
    /// </summary>
    private void NonClickedBtns()
    {
        InventoryBtnSprite.spriteName = "ms_training_bt1";
        SupportBtnSprite.spriteName = "ms_training_bt1";
        ItemBtnSprite.spriteName = "ms_training_bt1";
        InviteBtnSprite.spriteName = "ms_training_bt1";
        CommunityBtnSprite.spriteName = "ms_training_bt1";
        OptionBtnSprite.spriteName = "ms_training_bt1";
    }

    /// <summary>
    /// The child group that is currently open, or null when none is open. It lets a repeat click on
    /// the open group be ignored.
    /// </summary>
    GameObject selectedChildBtns = null;
    /// <summary>
    /// A click on the group that is already open returns at once. Otherwise the previous group is
    /// hidden, the new one is shown and its Animation played, and BtnSprite takes the selected
    /// sprite. Passing null, as the inventory button does, closes any open group and leaves
    /// selectedChildBtns null.
    /// </summary>
    private void ClickMainBtn(UISprite BtnSprite, GameObject childBtns)
    {
        if (selectedChildBtns == childBtns)
        {
            return;
        }

        if (selectedChildBtns != null)
        {
            selectedChildBtns.SetActive(false);
        }

        selectedChildBtns = childBtns;
        if (selectedChildBtns != null)
        {
            selectedChildBtns.SetActive(true);
        }

        BtnSprite.spriteName = "ms_option_bt1";
        if (childBtns != null)
        {
            childBtns.GetComponent<Animation>().Play();
        }
    }

    /// <summary>
    /// Highlights the inventory button and closes any open group, then changes to the inventory
    /// panel.
    /// </summary>
    public void OnClickedInventoryBtn()
    {
        NonClickedBtns();
        ClickMainBtn(InventoryBtnSprite, null);

        MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_ITEM_INVENTORY);
    }

    public void OnClickedSupportBtn()
    {
        NonClickedBtns();
        ClickMainBtn(SupportBtnSprite, SupportChildBtns);
    }

    public void OnClickedItemBtn()
    {
        NonClickedBtns();
        ClickMainBtn(ItemBtnSprite, ItemChildBtns);
    }

    public void OnClickedInviteBtn()
    {
        NonClickedBtns();
        ClickMainBtn(InviteBtnSprite, InviteChildBtns);
    }

    public void OnClickedCommunityBtn()
    {
        NonClickedBtns();
        ClickMainBtn(CommunityBtnSprite, CommunityChildBtns);
    }

    public void OnClickedOptionBtn()
    {
        NonClickedBtns();
        ClickMainBtn(OptionBtnSprite, OptionChildBtns);
    }

    /// <summary>
    /// This web-page button resets the main button sprites before opening its page; the other two
    /// web-page buttons do not.
    /// </summary>
    public void OnClickedNoticeBtn()
    {
        NonClickedBtns();
        WebView.Instance.Show(0);
    }

    public void OnClickedHelpBtn()
    {
        WebView.Instance.Show(2);
    }

    public void OnClickedFacebookBtn()
    {
        WebView.Instance.Show(1);
    }

    public void OnClickedFreeGhemBtn()
    {
    }

    public void OnClickedSerialBtn()
    {
        MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_SERIAL_NUMBER);
    }

    public void OnClickedInviteFacebookBtn()
    {
    }

    public void OnClickedFacebookMsgBtn()
    {
    }

    public void OnClickedInviteSNSBtn()
    {
    }

    public void OnClickedEnterInviteFriendBtn()
    {
        MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_RECOMMEND_FRIEND);
    }

    public void OnClickedCommunity2Btn()
    {
    }

    /// <summary>
    /// Uses the cached entry when ChallengeInfoData already has today's info. Otherwise it requests
    /// the info, shows a spinner until the reply arrives, stores the result and opens the popup. A
    /// failed or mistyped reply only hides the spinner, so no popup appears.
    /// </summary>
    public void OnClickedRankBtn()
    {
        todayInfo = ChallengeInfoData.Instance.TodayInfo();
        if (todayInfo == null)
        {
            LoadingSpinner.Instance.Show();
            NetworkManager.ChallengeInfo((Protocol p) =>
            {
                LoadingSpinner.Instance.Hide();
                MSGSM_ChallengeMission_Info chInfo = p as MSGSM_ChallengeMission_Info;
                if (chInfo != null && chInfo.MSGHeader.bResult)
                {
                    ChallengeInfoData.Instance.UpdateInfo(chInfo);
                    todayInfo = ChallengeInfoData.Instance.TodayInfo();
                    rankingPopup.InitInfo(todayInfo);
                    rankingPopup.ShowPopup();
                }
            });
        }
        else
        {
            rankingPopup.InitInfo(todayInfo);
            rankingPopup.ShowPopup();
        }        
    }

    public void OnClickedPlayMovieBtn()
    {
    }

    public void OnClickFacebookSettionBtn()
    {
    }

    public void OnClickedGameOptionBtn()
    {
        volumeSettingPopup.ShowPopup();
    }
}
