/*
 * Shows the friend list tab. ShowPanel selects the friend tab, menu and title, then builds the
 * scrolling list through ResetDragPanel. ResetDragPanel sorts UserData's friends by
 * FriendMenuUI.selectedSortType and binds each row with a delete button. Deleting goes through a
 * confirmation popup to a server request, and a successful reply refreshes the friend count and
 * the list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class FriendListPanel : BasePanel
{
    public CustomDraggablePanel dragPanel;

    public override void ShowPanel()
    {
        base.ShowPanel();

        MainMenuPanelManager.Instance.SelectTab(MainMenuTab.Friend);
        MainMenuPanelManager.Instance.friendMenu.Show(FriendMenuBtn.FriendList);
        MainMenuPanelManager.Instance.CommonTitle.SetTitle(LanguageData.UIString(LanguageKey.Friend_FriendList_Btn), string.Empty, true);
        MainMenuPanelManager.Instance.CommonTitle.Show(true);
        ResetDragPanel();
    }

    /// <summary>
    /// Turns off what ShowPanel turned on: the common title and the friend menu.
    /// </summary>
    public override void HidePanel()
    {
        base.HidePanel();
        MainMenuPanelManager.Instance.CommonTitle.Show(false);
        MainMenuPanelManager.Instance.friendMenu.Hide();
    }


    /// <summary>
    /// Passed to every row's button; only the confirm action deletes, and cancel does nothing.
    /// </summary>
    void ShowDeleteFriendPopup(FriendListItem item)
    {
        CommonPopup.Instance.SetPopup
        (
            LanguageData.UIString(LanguageKey.Friend_Delete_PopupTitle),
            LanguageData.UIString(LanguageKey.Friend_Delete_PopupDesc),
            () =>
            {
                DeleteFriend(item);
            },
            () =>
            {
            }
        );
    }

    /// <summary>
    /// Keeps the spinner up until the reply arrives. A failed or missing reply only hides it; a
    /// success recounts friends, rebuilds the list and shows a result popup.
    /// </summary>
    void DeleteFriend(FriendListItem item)
    {
        LoadingSpinner.Instance.Show();
        NetworkManager.BuddyDel(item.FriendData.idx, item.FriendData.id, (Protocol p) =>
            {
                LoadingSpinner.Instance.Hide();

                MSGSM_Buddy_Del recv = p as MSGSM_Buddy_Del;
                if (recv == null || recv.MSGHeader.bResult == false)
                {
                    
                }
                else
                {
                    MainMenuPanelManager.Instance.friendMenu.UpdateFriendNum();

                    ResetDragPanel();

                    CommonPopup.Instance.SetPopup(
                        LanguageData.UIString(LanguageKey.Friend_Delete_PopupTitle),
                        LanguageData.UIString(LanguageKey.Friend_Delete_ResultDesc));
                }
            });
    }

    public void ResetDragPanel()
    {
        // This is the list UserData itself holds, so the sorts below reorder it for every other
        // reader too.
        List<FriendData> friends = UserData.Instance.Friends;


        dragPanel.Init(friends.Count, (UIListItem item, int index) =>
        {
            // Sorting runs inside the per-row callback, so the list is sorted again each time a
            // row is filled. Each sort type matches exactly one sort: RANK_UP orders ranks 3, 1, 2
            // as 3, 2, 1, and RANK_DOWN as 1, 2, 3.
            if (FriendMenuUI.selectedSortType == SORT_TYPE.INIT)
            {
            }
            else
            {
                if (FriendMenuUI.selectedSortType == SORT_TYPE.NAME_UP)
                {
                    friends.Sort(new Comparison<FriendData>((c1, c2) => c2.nickName.CompareTo(c1.nickName)));
                }
                else if (FriendMenuUI.selectedSortType == SORT_TYPE.LASTLOGINTIME_UP)
                {
                    friends.Sort(new Comparison<FriendData>((c1, c2) => c1.lastLogin.CompareTo(c2.lastLogin))); ;
                }
                else if (FriendMenuUI.selectedSortType == SORT_TYPE.RANK_UP)
                {
                    friends.Sort(new Comparison<FriendData>((c1, c2) => c2.rank.CompareTo(c1.rank)));
                }
            }
            
            if (FriendMenuUI.selectedSortType == SORT_TYPE.INIT || FriendMenuUI.selectedSortType == SORT_TYPE.NAME_DOWN)
            {
                friends.Sort(new Comparison<FriendData>((c1, c2) => c1.nickName.CompareTo(c2.nickName)));
            }
            else if (FriendMenuUI.selectedSortType == SORT_TYPE.LASTLOGINTIME_DOWN)
            {
                friends.Sort(new Comparison<FriendData>((c1, c2) => c2.lastLogin.CompareTo(c1.lastLogin))); ;
            }
            else if (FriendMenuUI.selectedSortType == SORT_TYPE.RANK_DOWN)
            {
                friends.Sort(new Comparison<FriendData>((c1, c2) => c1.rank.CompareTo(c2.rank)));
            }
            


            FriendListItem friend = item.Target.GetComponent<FriendListItem>();
            friend.Init(friends[index]);
            friend.SetBtn(LanguageData.UIString(LanguageKey.Friend_Delete_Btn), ShowDeleteFriendPopup);
        });

        dragPanel.ResetPosition();
    }
}
