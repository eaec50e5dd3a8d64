/*
 * Runs the friend menu bar: three tabs that switch between the friend list, request and search
 * panels, a friend count, a badge for pending requests, and a sort popup. The chosen order lives
 * in the static selectedSortType, which FriendListPanel reads when building its list, so each sort
 * button stores the order and then asks for the friend list panel. Show records the current tab,
 * colours the tabs and refreshes both counts. The tab handlers compare against that record, so
 * pressing the current tab does not change panel. Labels are written by SetLabel, which is also
 * registered for language updates.
 */
using UnityEngine;

public class FriendMenuUI : MonoBehaviour
{
    


    public UILabel FriendListBtnLabel;
    public UILabel RequestAcceptBtnLabel;
    public UILabel SearchFriendBtnLabel;

    public UILabel FriendNumLabel;
    public NoticeNumUI receiveNotice;


    public UIButton FriendListBtn;
    public UIButton RequestAcceptBtn;
    public UIButton SearchFriendBtn;

    public GameObject UIObj;


    /// <summary>
    /// Current tab, set only by SetBtnSelected through Show. It decides whether a tab press changes
    /// panel and whether UpdateReceiveNum hides the sort button.
    /// </summary>
    private FriendMenuBtn selectedBtn;

    public GameObject FriendSortBtnObj;    
    public UILabel FriendSortBtnLabel;

    public GameObject FriendSortPopupObj;

    public UILabel FriendSortPopupTitleLabel;
    public UILabel FriendSortPopupNameUPLabel;
    public UILabel FriendSortPopupLastLoginTimeUPLabel;
    public UILabel FriendSortPopupRankUPLabel;

    public UILabel FriendSortPopupNameDownLabel;
    public UILabel FriendSortPopupLastLoginTimeDownLabel;
    public UILabel FriendSortPopupRankDownLabel;

    /// <summary>
    /// Static so FriendListPanel can read it. Start resets it to INIT, which FriendListPanel sorts
    /// by name ascending.
    /// </summary>
    public static SORT_TYPE selectedSortType = SORT_TYPE.INIT;

    // Use this for initialization
    void Start()
    {
        selectedSortType = SORT_TYPE.INIT;
        FriendSortBtnObj.SetActive(true);

    

        SetLabel();
        // The delegate is added under a fixed key only when none exists, so a second instance does
        // not register its own. OnDestroy removes the entry by that key.
        if (!GlobalVariables.Instance.LabelUpdateDelegate.ContainsKey("FriendMenuUI"))
            GlobalVariables.Instance.LabelUpdateDelegate.Add("FriendMenuUI", SetLabel);

        selectedBtn = FriendMenuBtn.FriendList;
    }

    void OnDestroy()
    {
        GlobalVariables.Instance.LabelUpdateDelegate.Remove("FriendMenuUI");
    }

    /// <summary>
    /// Reapplies the font to every label before setting its text, so it can run again after a
    /// language change. UP entries get ▼ and DOWN entries ▲, matching what the sort handlers write
    /// onto the sort button.
    /// </summary>
    private void SetLabel()
    {
        FriendSortBtnLabel.SetFont();

        FriendSortPopupTitleLabel.SetFont();
        FriendSortPopupNameUPLabel.SetFont();
        FriendSortPopupLastLoginTimeUPLabel.SetFont();
        FriendSortPopupRankUPLabel.SetFont();

        FriendSortPopupNameDownLabel.SetFont();
        FriendSortPopupLastLoginTimeDownLabel.SetFont();
        FriendSortPopupRankDownLabel.SetFont();


        FriendListBtnLabel.SetFont();
        RequestAcceptBtnLabel.SetFont();
        SearchFriendBtnLabel.SetFont();

        FriendSortBtnLabel.text = LanguageData.UIString(LanguageKey.FriendSortBtn);

        FriendSortPopupTitleLabel.text = LanguageData.UIString(LanguageKey.Card_SortPopup_Desc);
        FriendSortPopupNameUPLabel.text = ("▼ "+ LanguageData.UIString(LanguageKey.FriendSortPopup_Name_Btn));
        FriendSortPopupLastLoginTimeUPLabel.text =  ("▼ " + LanguageData.UIString(LanguageKey.FriendSortPopup_LastLoginTime_Btn));
        FriendSortPopupRankUPLabel.text =  ("▼ " +LanguageData.UIString(LanguageKey.FriendSortPopup_Rank_Btn));
        FriendSortPopupNameDownLabel.text = ("▲ " + LanguageData.UIString(LanguageKey.FriendSortPopup_Name_Btn));
        FriendSortPopupLastLoginTimeDownLabel.text =  ("▲ " + LanguageData.UIString(LanguageKey.FriendSortPopup_LastLoginTime_Btn));
        FriendSortPopupRankDownLabel.text =  ("▲ " + LanguageData.UIString(LanguageKey.FriendSortPopup_Rank_Btn));

        FriendListBtnLabel.text = LanguageData.UIString(LanguageKey.Friend_FriendList_Btn);
        RequestAcceptBtnLabel.text = LanguageData.UIString(LanguageKey.Friend_RequestAccept_Btn);
        SearchFriendBtnLabel.text = LanguageData.UIString(LanguageKey.Friend_SearchFriend_Btn);
    }

    public void Show(FriendMenuBtn btn)
    {
        UIObj.SetActive(true);
        SetBtnSelected(btn);
        UpdateFriendNum();
        UpdateReceiveNum();
    }

    public void Hide()
    {
        UIObj.SetActive(false);
    }

    /// <summary>
    /// Passes the friend count and FriendMax as arguments 0 and 1 of the localized format string.
    /// </summary>
    public void UpdateFriendNum()
    {
        int friends = UserData.Instance.Friends.Count;
        int friendsMax = UserData.Instance.FriendMax;

        FriendNumLabel.text = string.Format(LanguageData.UIString(LanguageKey.Friend_FriendNum_Format), friends, friendsMax);
    }

    /// <summary>
    /// With pending requests, the badge shows their count, and on any tab but the friend list the
    /// sort button is hidden too. With none, the badge is hidden and the sort button is left as it
    /// was.
    /// </summary>
    public void UpdateReceiveNum()
    {
        int friendReceive = UserData.Instance.FriendReceive.Count;

        if (friendReceive > 0)
        {
            if (selectedBtn != FriendMenuBtn.FriendList)
            {
                FriendSortBtnObj.SetActive(false);
            }

            receiveNotice.numLabel.text = friendReceive.ToString();
            receiveNotice.gameObject.SetActive(true);
        }
        else
        {
            receiveNotice.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The sort button is shown even if the list tab is already current, because the other two tab
    /// handlers hide it.
    /// </summary>
    public void OnClickedFriendListBtn()
    {
        if (selectedBtn != FriendMenuBtn.FriendList)
            MainMenuPanelManager.Instance.ChangePanelWithoutFade(PanelNames.PANEL_FRIEND_LIST);
        FriendSortBtnObj.SetActive(true);
    }

    public void OnClickedRequestAcceptBtn()
    {
        FriendSortBtnObj.SetActive(false);
        if (selectedBtn != FriendMenuBtn.RequestAccept)
            MainMenuPanelManager.Instance.ChangePanelWithoutFade(PanelNames.PANEL_FRIEND_REQUESTACCEPT);
    }

    public void OnClickedSearchFriendBtn()
    {
        FriendSortBtnObj.SetActive(false);
        if (selectedBtn != FriendMenuBtn.SearchFriend)
            MainMenuPanelManager.Instance.ChangePanelWithoutFade(PanelNames.PANEL_FRIEND_SEARCH);
    }


    #region Sort

    /// <summary>
    /// Only opens the popup; the sort handlers below close it.
    /// </summary>
    public void OnClickedSortBtn()
    {
        FriendSortPopupObj.SetActive(true);

    }
    /// <summary>
    /// Each sort handler stores its order and asks for the friend list panel, whose ShowPanel calls
    /// ResetDragPanel to sort by selectedSortType. It then writes the arrow and name onto the sort
    /// button and closes the popup.
    /// </summary>
    public void OnClickedSortName_UpBtn()
    {
        selectedSortType = SORT_TYPE.NAME_UP;
        MainMenuPanelManager.Instance.ChangePanelWithoutFade(PanelNames.PANEL_FRIEND_LIST);
        FriendSortBtnLabel.text = ("▼ " + LanguageData.UIString(LanguageKey.FriendSortPopup_Name_Btn));
        FriendSortPopupObj.SetActive(false);
    }
    public void OnClickedSortLastLoginTime_UpBtn()
    {
        selectedSortType = SORT_TYPE.LASTLOGINTIME_UP;
        MainMenuPanelManager.Instance.ChangePanelWithoutFade(PanelNames.PANEL_FRIEND_LIST);
        FriendSortBtnLabel.text = ("▼ " + LanguageData.UIString(LanguageKey.FriendSortPopup_LastLoginTime_Btn));
        FriendSortPopupObj.SetActive(false);
    }
    public void OnClickedSortRank_UpBtn()
    {
        selectedSortType = SORT_TYPE.RANK_UP;
        MainMenuPanelManager.Instance.ChangePanelWithoutFade(PanelNames.PANEL_FRIEND_LIST);
        FriendSortBtnLabel.text = ("▼ " + LanguageData.UIString(LanguageKey.FriendSortPopup_Rank_Btn));
        FriendSortPopupObj.SetActive(false);
    }

    #endregion

    #region Replacement Arrow Direction

    public void OnClickedSortName_DownBtn()
    {
        selectedSortType = SORT_TYPE.NAME_DOWN;
        MainMenuPanelManager.Instance.ChangePanelWithoutFade(PanelNames.PANEL_FRIEND_LIST);
        FriendSortBtnLabel.text = ("▲ " + LanguageData.UIString(LanguageKey.FriendSortPopup_Name_Btn));
        FriendSortPopupObj.SetActive(false);
    }
    public void OnClickedSortLastLoginTime_DownBtn()
    {
        selectedSortType = SORT_TYPE.LASTLOGINTIME_DOWN;
        MainMenuPanelManager.Instance.ChangePanelWithoutFade(PanelNames.PANEL_FRIEND_LIST);
        FriendSortBtnLabel.text = ("▲ " + LanguageData.UIString(LanguageKey.FriendSortPopup_LastLoginTime_Btn));
        FriendSortPopupObj.SetActive(false);
    }
    public void OnClickedSortRank_DownBtn()
    {
        selectedSortType = SORT_TYPE.RANK_DOWN;
        MainMenuPanelManager.Instance.ChangePanelWithoutFade(PanelNames.PANEL_FRIEND_LIST);
        FriendSortBtnLabel.text = ("▲ " + LanguageData.UIString(LanguageKey.FriendSortPopup_Rank_Btn));
        FriendSortPopupObj.SetActive(false);
    }

    #endregion

    /// <summary>
    /// The chosen tab gets SelectedTabColor for its normal, hover and pressed colours so it keeps
    /// that colour while touched, and the other two get DefaultColor. Any other value only updates
    /// selectedBtn.
    /// </summary>
    private void SetBtnSelected(FriendMenuBtn btn)
    {
        selectedBtn = btn;

        if (btn == FriendMenuBtn.FriendList)
        {
            FriendListBtn.defaultColor = FriendListBtn.hover = FriendListBtn.pressed = GlobalVariables.SelectedTabColor;
            RequestAcceptBtn.defaultColor = RequestAcceptBtn.hover = RequestAcceptBtn.pressed = GlobalVariables.DefaultColor;
            SearchFriendBtn.defaultColor = SearchFriendBtn.hover = SearchFriendBtn.pressed = GlobalVariables.DefaultColor;
        }
        else if (btn == FriendMenuBtn.RequestAccept)
        {
            FriendListBtn.defaultColor = FriendListBtn.hover = FriendListBtn.pressed = GlobalVariables.DefaultColor;
            RequestAcceptBtn.defaultColor = RequestAcceptBtn.hover = RequestAcceptBtn.pressed = GlobalVariables.SelectedTabColor;
            SearchFriendBtn.defaultColor = SearchFriendBtn.hover = SearchFriendBtn.pressed = GlobalVariables.DefaultColor;
        }
        else if (btn == FriendMenuBtn.SearchFriend)
        {
            FriendListBtn.defaultColor = FriendListBtn.hover = FriendListBtn.pressed = GlobalVariables.DefaultColor;
            RequestAcceptBtn.defaultColor = RequestAcceptBtn.hover = RequestAcceptBtn.pressed = GlobalVariables.DefaultColor;
            SearchFriendBtn.defaultColor = SearchFriendBtn.hover = SearchFriendBtn.pressed = GlobalVariables.SelectedTabColor;
        }
    }
}
