/*
 * Shows one scrolling list of pending friend requests, with received ones first and sent ones
 * after. From each row the player can accept or reject a received request, or cancel a sent one.
 * ShowPanel selects the friend tab and title, then builds the list with ResetDragPanel. Each row
 * button opens a confirmation popup whose confirm callback sends the matching network request.
 * Every request shows the loading spinner and hides it first thing in the reply. On success the
 * list is rebuilt from the current UserData lists; a null or failed reply leaves the list as it
 * was.
 */
using UnityEngine;
using System.Collections.Generic;

public class FriendRequestAcceptPanel : BasePanel
{	
	public CustomDraggablePanel dragPanel;


	public override void ShowPanel()
	{
		base.ShowPanel();		
		MainMenuPanelManager.Instance.SelectTab(MainMenuTab.Friend);	
		MainMenuPanelManager.Instance.friendMenu.Show(FriendMenuBtn.RequestAccept);
		MainMenuPanelManager.Instance.CommonTitle.SetTitle(LanguageData.UIString(LanguageKey.Friend_RequestAccept_Btn),string.Empty,true);
		MainMenuPanelManager.Instance.CommonTitle.Show(true);
		ResetDragPanel();
	}

	public override void HidePanel()
	{
		base.HidePanel();
		MainMenuPanelManager.Instance.CommonTitle.Show(false);
		MainMenuPanelManager.Instance.friendMenu.Hide();
	}	

	void ResetDragPanel()
	{
		// Received requests take the first indices and sent ones the rest. With 2 received and 3
		// sent the panel has 5 rows: indices 0–1 read receive[0..1], and indices 2–4 read
		// request[index - 2], which is request[0..2].
		List<FriendData> request = UserData.Instance.FriendRequestSend;
		List<FriendData> receive = UserData.Instance.FriendReceive;
		dragPanel.Init(request.Count + receive.Count, (item, index) =>
		{
			FriendListItem t = item.Target.GetComponent<FriendListItem>();
			if (index < receive.Count)
			{
				FriendData data = receive[index];
				t.Init(data);
				// Received rows get two buttons, accept and reject, while sent rows get only a
				// cancel button.
				t.SetBtn(LanguageData.UIString(LanguageKey.Friend_Accept_Btn),ShowAcceptFriendPopup, LanguageData.UIString(LanguageKey.Friend_Reject_Btn),ShowRejectFriendPopup);
			}
			else
			{
				FriendData data = request[index - receive.Count];
				t.Init(data);
				t.SetBtn(LanguageData.UIString(LanguageKey.Friend_RequestCancel_Btn),ShowCancelRequestPopup);
			}
		});
		dragPanel.ResetPosition();
	}

	void ShowCancelRequestPopup(FriendListItem item)
	{		
		CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Friend_RequestCancel_PopupTitle),LanguageData.UIString(LanguageKey.Friend_RequestCancel_PopupDesc), () => 
		{
			CancelFriend(item);
		}, () => {});
	}
	void ShowAcceptFriendPopup(FriendListItem item)
	{		
		CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Friend_Accept_PopupTitle),LanguageData.UIString(LanguageKey.Friend_Accept_PopupDesc), () => 
		{
			AcceptFriend(item);
		}, () => {});
	}
	void ShowRejectFriendPopup(FriendListItem item)
	{		
		CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Friend_Reject_PopupTitle),LanguageData.UIString(LanguageKey.Friend_Reject_PopupDesc), () => 
		{
			RejectFriend(item);
		}, () => {});
	}

	void AcceptFriend(FriendListItem item)
	{
		// The friend cap is checked locally before any request. With FriendMax 50 and 50 friends,
		// the cap popup shows and nothing is sent.
		if (UserData.Instance.Friends.Count >= UserData.Instance.FriendMax)
		{
			CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Friend_FriendMaxPopup_Title), LanguageData.UIString(LanguageKey.Friend_FriendMaxPopup_Desc));
			return;
		}		
		LoadingSpinner.Instance.Show();
		NetworkManager.BuddyAcceptAdd(item.FriendData.idx, item.FriendData.id, (p) =>
		{
			LoadingSpinner.Instance.Hide();
			MSGSM_Buddy_AcceptAdd packet = p as MSGSM_Buddy_AcceptAdd;
			if (packet == null || packet.MSGHeader.bResult == false)
				return;
			// Accepting touches both the friend total and the received count, so both menu
			// counters refresh before the list is rebuilt.
			MainMenuPanelManager.Instance.friendMenu.UpdateFriendNum();
			MainMenuPanelManager.Instance.friendMenu.UpdateReceiveNum();
			ResetDragPanel();
			CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Friend_Accept_PopupTitle),
				string.Format(LanguageData.UIString(LanguageKey.Friend_Accept_ResultDesc), item.FriendData.nickName));
		});
	}
	void RejectFriend(FriendListItem item)
	{
		LoadingSpinner.Instance.Show();
		NetworkManager.BuddyRejectAdd(item.FriendData.idx, item.FriendData.id, (p) =>
		{
			LoadingSpinner.Instance.Hide();
			MSGSM_Buddy_RejectAdd packet = p as MSGSM_Buddy_RejectAdd;
			if (packet == null || packet.MSGHeader.bResult == false)
				return;
			// Rejecting leaves the friend total alone, so only the received count is refreshed.
			MainMenuPanelManager.Instance.friendMenu.UpdateReceiveNum();
			ResetDragPanel();
			CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Friend_Reject_PopupTitle),LanguageData.UIString(LanguageKey.Friend_Reject_ResultDesc));
		});
	}
	void CancelFriend(FriendListItem item)
	{
		LoadingSpinner.Instance.Show();
		// Cancelling sends only the id, not idx. On success it just rebuilds the list and shows no
		// result popup.
		NetworkManager.BuddyCancel(item.FriendData.id, (p) =>
		{
			LoadingSpinner.Instance.Hide();
			MSGSM_ReqBuddyCancel packet = p as MSGSM_ReqBuddyCancel;
			if (packet == null || packet.MSGHeader.bResult == false)
				return;
			ResetDragPanel();
		});
	}
}
