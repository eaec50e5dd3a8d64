/*
 * Drives a community menu panel with a friend button and a fleet button. Start shows the fleet
 * block overlay, fills the labels, wires the clicks, and registers SetLabel under the key
 * "Community_Panel" in GlobalVariables' LabelUpdateDelegate table so the labels can be refreshed
 * later; OnDestroy removes that key. The count of pending friend requests in
 * UserData.Instance.FriendReceive drives both the notice badge in SetLabel and the screen chosen
 * by OnClicked_FriendBtn. ShowPanel and HidePanel show and hide the shared common title.
 */
using UnityEngine;
using System.Collections;

public class Community_Panel : BasePanel
{
    
    public UIButton btn_Friend;
    public UILabel lbl_FriendBtn;
    public NoticeNumUI notice_Friend;

    public UIButton btn_Fleet;
    public UILabel lbl_FleetBtn;

    public GameObject obj_BlockFleet;
    public UILabel lbl_BlockFleet;

    protected override void Start()
    {
        // The block overlay is turned on every time Start runs, and SetLabel gives it its caption.
        obj_BlockFleet.SetActive(true);
        SetLabel();
        SetButton();

        // Registration happens only when the key is absent, so a second panel's Start keeps the
        // handler that was already stored.
        if (!GlobalVariables.Instance.LabelUpdateDelegate.ContainsKey("Community_Panel"))
        {
            GlobalVariables.Instance.LabelUpdateDelegate.Add("Community_Panel", SetLabel);
        }
    }

    void OnDestroy()
    {
        // Unregisters by key, so the shared table stops calling SetLabel on this destroyed panel.
        GlobalVariables.Instance.LabelUpdateDelegate.Remove("Community_Panel");
    }

    /// <summary>
    /// Sets every font and text each time it runs, so it can be called again through the shared
    /// table. Example: with 3 pending requests the badge shows "3"; with 0 the badge is hidden.
    /// </summary>
    private void SetLabel()
    {
        lbl_FriendBtn.SetFont();
        lbl_FleetBtn.SetFont();
        lbl_BlockFleet.SetFont();

        lbl_FriendBtn.text = LanguageData.UIString(LanguageKey.Friend_Tab_Btn);
        lbl_FleetBtn.text = LanguageData.UIString(LanguageKey.Community_Fleet_Btn);
        lbl_BlockFleet.text = "Comming Soon!";

        if (UserData.Instance.FriendReceive.Count > 0)
        {
            notice_Friend.gameObject.SetActive(true);
            notice_Friend.numLabel.text = string.Format("{0}", UserData.Instance.FriendReceive.Count);
        }
        else
        {
            notice_Friend.gameObject.SetActive(false);
        }
    }

    private void SetButton()
    {
        // Clearing before adding keeps a repeated SetButton call from stacking duplicate handlers.
        btn_Friend.onClick.Clear();
        EventDelegate.Add(btn_Friend.onClick, OnClicked_FriendBtn);

        btn_Fleet.onClick.Clear();
        EventDelegate.Add(btn_Fleet.onClick, OnClicked_FleetBtn);
    }

    public override void ShowPanel()
    {
        base.ShowPanel();
        MainMenuPanelManager.Instance.SelectTab(MainMenuTab.Friend);
        // The subtitle is left empty.
        MainMenuPanelManager.Instance.CommonTitle.SetTitle(LanguageData.UIString(LanguageKey.Etc_Community_Btn), string.Empty, false);
        MainMenuPanelManager.Instance.CommonTitle.Show(true);
    }

    /// <summary>
    /// Waits one frame and does nothing else.
    /// </summary>
    public override IEnumerator ShowPanelPostProcess()
    {
        yield return null;
    }

    public override void HidePanel()
    {
        base.HidePanel();

        MainMenuPanelManager.Instance.CommonTitle.Show(false);
    }

    public void OnClicked_FriendBtn()
    {
        // 새 요청이 있으면 상대방의 요청을 먼저 확인하도록 받기 화면으로 리다이렉션
        if (UserData.Instance.FriendReceive.Count > 0)
        {
            MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_FRIEND_REQUESTACCEPT);
        }
        else
        {
            MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_FRIEND_LIST);
        }
    }

    public void OnClicked_FleetBtn()
    {
        // A fleet index of -1, or a false bIsJoinApply, opens the fleet list. Example: nIdx 5 with
        // bIsJoinApply true opens the fleet main panel; nIdx 5 with false opens the list.
        if (UserData.Instance.m_UserFleetInfo.nIdx == -1 || !UserData.Instance.m_UserFleetInfo.bIsJoinApply)
        {
            MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_FLEET_LIST);
        }
        else
        {
            MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_FLEET_MAIN);
        }
    }
}
