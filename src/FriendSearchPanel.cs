/*
 * Lets the player find other players to befriend, either from a server-supplied recommendation
 * list loaded when the panel opens or by a nickname search typed into inputLabel. Both paths fill
 * dragPanel with FriendListItem rows whose request button opens ShowRequestFriendPopup. That popup
 * blocks duplicate requests, and its confirm callback, RequestFriend, checks the friend cap and
 * sends the request. HidePanel clears the input and empties the list, so the next opening starts
 * blank until the recommendation reply arrives.
 */
using UnityEngine;

public class FriendSearchPanel : BasePanel
{
	public UILabel searchBtnLabel;
	public CustomDraggablePanel dragPanel;
	public UILabel inputLabel;


	public override void ShowPanel()
	{
		base.ShowPanel();		
		MainMenuPanelManager.Instance.SelectTab(MainMenuTab.Friend);	
		MainMenuPanelManager.Instance.friendMenu.Show(FriendMenuBtn.SearchFriend);
		MainMenuPanelManager.Instance.CommonTitle.SetTitle(LanguageData.UIString(LanguageKey.Friend_SearchFriend_Btn),string.Empty,true);
		MainMenuPanelManager.Instance.CommonTitle.Show(true);		
		searchBtnLabel.text = LanguageData.UIString(LanguageKey.Friend_Search_Btn);
        SetFriendRecommend();
	}

	public override void HidePanel()
	{
		base.HidePanel();
		MainMenuPanelManager.Instance.CommonTitle.Show(false);
		MainMenuPanelManager.Instance.friendMenu.Hide();
		inputLabel.text = string.Empty;
        // Calling Init with a count of 0 and a no-op filler is how the list is emptied, both here
        // and in every search outcome that shows no result.
        dragPanel.Init(0, (item, index) => { });
		dragPanel.ResetPosition();
	}

    public void SetFriendRecommend()
    {
        LoadingSpinner.Instance.Show();
        NetworkManager.BuddyRecommend((p) =>
        {
            LoadingSpinner.Instance.Hide();
            MSGSM_Buddyz_Recommend packet = p as MSGSM_Buddyz_Recommend;
            if (packet != null && packet.MSGHeader.bResult == true)
            {
                // Both the row count and each row's data are read from UserData.FriendRecommend,
                // so the list matches whatever that collection holds when the reply is handled.
                dragPanel.Init(UserData.Instance.FriendRecommend.Count, (item, index) =>
                {
                    FriendListItem t = item.Target.GetComponent<FriendListItem>();
                    FriendData data = UserData.Instance.FriendRecommend[index];
                    PlayingCardInfozData leader = GameData.playingCards.GetPlayingCard(data.leaderCardIdx);
                    t.Init(data);
                    // The player's own entry and existing friends get SetBtn() with no arguments
                    // instead of the request button.
                    if (data.idx == UserData.Instance.Idx || UserData.Instance.IsFriend(data.idx))
                    {
                        t.SetBtn();
                    }
                    else
                    {
                        t.SetBtn(LanguageData.UIString(LanguageKey.Friend_Request_Btn), ShowRequestFriendPopup);
                    }
                });
                dragPanel.ResetPosition();
            }
        });
    }

	public void OnClickedSearchBtn()
	{
		string text = inputLabel.text;
		// An empty input sends nothing and leaves the current list as shown.
		if (string.IsNullOrEmpty(text))
			return;

		LoadingSpinner.Instance.Show();
		NetworkManager.BuddySearchNickname(text, (p) =>
		{
			LoadingSpinner.Instance.Hide();
			MSGSM_Buddy_Search packet = p as MSGSM_Buddy_Search;
			if (packet == null || packet.MSGHeader.bResult == false)
			{
                dragPanel.Init(0, (item, index) => { });
                dragPanel.ResetPosition();
			}					
			else if (packet.m_Data.PCInfo.nIdx > 0)
			{
				// A positive PCInfo.nIdx counts as a found player; zero or negative falls to the
				// last branch and empties the list. A found player who is already a friend gets
				// only the already-friend popup, with no row.
				if (UserData.Instance.IsFriend(packet.m_Data.PCInfo.nIdx))
				{
                    dragPanel.Init(0, (item, index) => { });
					dragPanel.ResetPosition();
					CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Friend_SearchFriend_PopupTitle),LanguageData.UIString(LanguageKey.Friend_AlreadyFriend_PopupDesc));
				}			
                else 
                {
					// Exactly one row is built from the reply's PCInfo. The self check inside
					// still covers a search for the player's own nickname.
					dragPanel.Init(1, (item, index) =>
					{
						FriendListItem t = item.Target.GetComponent<FriendListItem>();
                        FriendData data = new FriendData(packet.m_Data.PCInfo);
                        t.Init(data);
						if (data.idx == UserData.Instance.Idx || UserData.Instance.IsFriend(data.idx))
						{
							t.SetBtn();
						}
						else
						{
                            t.SetBtn(LanguageData.UIString(LanguageKey.Friend_Request_Btn), ShowRequestFriendPopup);
						}
					});
					dragPanel.ResetPosition();
				}
			}
			else
			{
                dragPanel.Init(0, (item, index) => { });
				dragPanel.ResetPosition();
			}
		});
	}

	public void ShowRequestFriendPopup(FriendListItem item)
	{
        // Requests already sent are matched by id, so a second request to the same player shows
        // the already-requested popup instead of a confirmation.
        foreach (FriendData i in UserData.Instance.FriendRequestSend)
        {
            if (i.id == item.FriendData.id)
            {
                CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Friend_Request_PopupTitle), LanguageData.UIString(LanguageKey.Friend_RequestError_AlreadRequest));
                return;
            }
        }
		CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Friend_Request_PopupTitle),
            LanguageData.UIString(LanguageKey.Friend_Request_PopupDesc, item.FriendData.nickName),
            () => {RequestFriend(item);}, () => {});
	}
	void RequestFriend(FriendListItem item)
	{
		// This is the same local friend-cap check as accepting a request: at or above FriendMax,
		// nothing is sent.
		if (UserData.Instance.Friends.Count >= UserData.Instance.FriendMax)
		{
			CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Friend_FriendMaxPopup_Title), LanguageData.UIString(LanguageKey.Friend_FriendMaxPopup_Desc));
			return;
		}
		LoadingSpinner.Instance.Show();
        NetworkManager.BuddyReqAdd(item.FriendData.idx, item.FriendData.id, (p) =>
		{
			LoadingSpinner.Instance.Hide();
			MSGSM_Buddy_ReqAdd packet = p as MSGSM_Buddy_ReqAdd;
			if (packet == null || packet.MSGHeader.bResult == false)
				return;			
			// On success only the input text is cleared; the list is not rebuilt.
			inputLabel.text = string.Empty;
			CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Friend_Request_PopupTitle),LanguageData.UIString(LanguageKey.Friend_Request_ResultDesc));
		});
	}
}
