/*
 * Shows the raid rooms the player can see: the player's own room and friends' rooms. ShowPanel
 * sets the title, the ticket counts and an empty list. ShowPanelPostProcess gathers candidate
 * rooms, each keyed to its owner, requests each room's status, waits for every reply and then
 * fills the drag panel. hasOwnRoom, set during that pass, decides whether OnNewRoomBtnClicked
 * blocks a new room; otherwise that method checks resets and cash tickets before opening the
 * new-room panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class RaidPanel : BasePanel
{
	public CustomDraggablePanel dragPanel;
	public GameObject defaultTicket;
	public GameObject cashTicket;
    public UILabel ListTitleLabel;
	
    public UILabel NewRoomBtnLabel;
    public UILabel DefaultTicketLabel;
    public UILabel CashTicketLabel;
    public UILabel NewRoomCountTextLabel;
    public GameObject Notice;
    public UILabel NoticeLabel;
	
	/// <summary>
	/// Candidate rooms in request order. roomFriends maps each room index to the owner shown on its
	/// row, and rooms holds the status replies that are actually listed.
	/// </summary>
	private List<SimpleRaidRoomData> simpleRooms = new List<SimpleRaidRoomData>();
	private Dictionary<int, FriendData> roomFriends = new Dictionary<int, FriendData>();
	private List<_RaidRoom> rooms = new List<_RaidRoom>();
	/// <summary>
	/// Set when the last status pass found a room owned by the player whose play time has not ended
	/// and whose boss still has HP.
	/// </summary>
	private bool hasOwnRoom = false;
	
	protected override void Start()
	{
        NewRoomBtnLabel.text = LanguageData.UIString(LanguageKey.RaidPanel_NewRoom_Btn);
        ListTitleLabel.text = LanguageData.UIString(LanguageKey.RaidPanel_RaidListTitle_Label);
        NewRoomCountTextLabel.text = LanguageData.UIString(LanguageKey.Raid_NewRoom_Count_Text_Label);
        NoticeLabel.text = LanguageData.UIString(LanguageKey.Raid_Notice);
	}

	public override void ShowPanel()
	{
		base.ShowPanel();
		
		MainMenuPanelManager.Instance.CommonTitle.SetTitle(LanguageData.UIString(LanguageKey.RaidPanel_Title_Label), string.Empty, true);
		MainMenuPanelManager.Instance.CommonTitle.Show(true);
        MainMenuPanelManager.Instance.SelectTab(MainMenuTab.Main);
		InitTicketNum();
		
		dragPanel.Init(0, delegate(UIListItem item, int index) { });
		dragPanel.ResetPosition();
	}
	
	public override IEnumerator ShowPanelPostProcess()
	{
		LoadingSpinner.Instance.Show();
		
		simpleRooms.Clear();
		roomFriends.Clear();
		rooms.Clear();
		
		// The player's own room goes first and is keyed by its room index. A friend sharing that
		// room index is skipped later, so each room is listed once.
		if (UserData.Instance.RaidRoom.IsValid())
		{
			simpleRooms.Add(UserData.Instance.RaidRoom);
			UserCardData LeaderCard = UserData.Instance.LeaderCard;
			roomFriends.Add(UserData.Instance.RaidRoom.RaidRoomIdx, new FriendData(UserData.Instance.Idx, 
			                                                                       UserData.Instance.Nickname, UserData.Instance.Rank, 
			                                                                       string.Empty, 0,
			                                                                       LeaderCard.cardInfoIdx, LeaderCard.exp));
		}
		
		for (int i = 0; i < UserData.Instance.Friends.Count; i++)
		{
			SimpleRaidRoomData room = UserData.Instance.Friends[i].RaidRoom;
			
			if (room.IsValid())
			{
				DateTime startTimeServer	= LAUtils.LocalTimeFromEpoch1000(room.StartTime);
				RaidInfozData raidInfo		= GameData.raids.GetRaid(room.RaidInfoIdx);
				
				DateTime endTimeServer		= startTimeServer + TimeSpan.FromSeconds(raidInfo.nTime);
				DateTime endTimeClient		= endTimeServer;
				
				// A friend's room stays a candidate until 30 minutes after its end, which is the
				// start time plus the raid's duration in seconds. For a 3600-second raid started
				// at 12:00, the room is listed until 13:30.
				if (LAUtils.CurrentDateTime < endTimeClient + TimeSpan.FromMinutes(30)
					&& !roomFriends.ContainsKey(room.RaidRoomIdx))
				{				
					simpleRooms.Add(room);
					roomFriends.Add(room.RaidRoomIdx, UserData.Instance.Friends[i]);
				}
			}
		}
		
		// One status request is sent per candidate, and rooms is filled in the order the replies
		// arrive.
		int sendCount = simpleRooms.Count;
		int endCount = 0;
		
		hasOwnRoom = false;

		for (int i = 0; i < simpleRooms.Count; i++)
		{
			NetworkManager.RaidReqStatus(simpleRooms[i].RaidRoomIdx, delegate(Protocol p)
			{
				// The reply is counted before any check, so a failed reply or a room index of 0
				// still lets the wait loop below finish.
				endCount++;
				
				MSGSM_Raid_REQ_Status resStatus = p as MSGSM_Raid_REQ_Status;
				if (resStatus != null && resStatus.MSGHeader.bResult)
				{
					// A reply with room index 0 is counted but not listed.
					if (resStatus.m_Data.RaidRoom.nRaidRoomIdx == 0)
						return;

					DateTime startTimeServer	= LAUtils.LocalTimeFromEpoch1000(resStatus.m_Data.RaidRoom.nStartTime);
					RaidInfozData raidInfo		= GameData.raids.GetRaid(resStatus.m_Data.RaidRoom.nRaidInfoIdx);

					DateTime end				= startTimeServer + TimeSpan.FromSeconds(raidInfo.nTime);
					// Subtracting the server offset turns the end into local time, matching
					// DateTime.Now; this is the reverse of the Now plus ServerTimeOffset used
					// elsewhere.
					DateTime quizPlayEndTime	= end - NetworkManager.ServerTimeOffset;

					if (roomFriends[resStatus.m_Data.RaidRoom.nRaidRoomIdx].idx == UserData.Instance.Idx
						&& DateTime.Now < quizPlayEndTime 
						&& resStatus.m_Data.RaidRoom.nCurrentBossHP > 0)
					{
						hasOwnRoom = true;
					}
					
					rooms.Add(resStatus.m_Data.RaidRoom);
				}
			});
		}
		
		// The coroutine yields one frame at a time until every request has answered. With no
		// candidates, sendCount is 0 and it goes straight on.
		while (endCount < sendCount)
			yield return null;
        if (rooms.Count == 0)
        {
            Notice.SetActive(true);
        }
		dragPanel.Init(rooms.Count, delegate(UIListItem item, int index)
		{
			RaidRoomItem raidRoomItem = item.Target.GetComponent<RaidRoomItem>();
			
			_RaidRoom room = rooms[index];
			// The row owner is looked up by the reply's room index, so the player's own room shows
			// the FriendData built from the player's profile.
			FriendData friend = roomFriends[room.nRaidRoomIdx];
			raidRoomItem.UpdateInfoPlayingRoom(friend, room);
		});
		
		dragPanel.ResetPosition();
		
		LoadingSpinner.Instance.Hide();
	}
	
	public override void HidePanel()
	{
		base.HidePanel();
		MainMenuPanelManager.Instance.CommonTitle.Show(false);
	}
		
	private void InitTicketNum()
	{		
		// Uses the amount of the first item whose data has item type 5, or 0 when there is no such
		// item.
		int ticketNum = 0;		
		for (int i = 0; i < UserData.Instance.Items.Count; i++)
		{
			ItemInfozData data = GameData.items.GetItem(UserData.Instance.Items[i].ItemInfoIdx);
			if (data.nItemType == 5)
			{
				ticketNum = UserData.Instance.Items[i].Amount;
				break;
			}			
		}

        DefaultTicketLabel.text = string.Format(LanguageData.UIString(LanguageKey.RaidPanel_Default_Ticket_Format), UserData.Instance.RaidReset);
        CashTicketLabel.text = string.Format(LanguageData.UIString(LanguageKey.RaidPanel_Cash_Ticket_Format2), ticketNum);
	}
	
	public void OnNewRoomBtnClicked()
	{
		// This is the value from the last status pass; it is reset to false at the start of each
		// pass and set only by its replies.
		if (hasOwnRoom)
		{
			CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Raid_AlreadyMakeRoom_PopupTitle),
				LanguageData.UIString(LanguageKey.Raid_AlreadyMakeRoom_PopupDesc), null, null, false);
			return;
		}
		
		// RaidReset above 0 goes straight to the new-room panel. When RaidReset is spent but
		// RaidCashReset is left, at least one type-5 item is needed. When both are spent, a popup
		// with no follow-up appears.
		if (UserData.Instance.RaidReset <= 0 && UserData.Instance.RaidCashReset > 0)
		{
			int ticketNum = 0;
			for (int i = 0; i < UserData.Instance.Items.Count; i++)
			{
				ItemInfozData data = GameData.items.GetItem(UserData.Instance.Items[i].ItemInfoIdx);
				if (data.nItemType == 5)
				{
					ticketNum = UserData.Instance.Items[i].Amount;
					break;
				}			
			}
            
			if (ticketNum <= 0)
			{
                CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Raid_NewRoom_TicketNone_PopupTitle), 
                        LanguageData.UIString(LanguageKey.Raid_NewRoom_UseTicketNone_PopupDesc),
						delegate()
						{
							// Confirm opens the shop on its item tab. The other choice runs the
							// raid trigger popups and then refreshes the ticket labels.
							GlobalVariables.InitShopTab = ShopPanel.eShopType.eItem;
							MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_SHOP);	
						},
						delegate()
						{
							TriggerPopupManager.CheckPopupAndShow(PopupGameData.PopupPos.Raid, delegate()
							{
								InitTicketNum();
							});
						}, false);
					
				return;
			}
		}
		else if (UserData.Instance.RaidReset <= 0 && UserData.Instance.RaidCashReset <= 0)
		{
			CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Raid_NewRoom_TicketNone_PopupTitle), 
					LanguageData.UIString(LanguageKey.Raid_NewRoom_TicketNone_PopupDesc),				
					null,
					delegate()
					{
					}, false);
			return;
		}
		
		MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_RAID_NEWROOM);
	}

    private void ShowPackagePopup()
    {
        // The texture name comes from the first non-null popup entry built for the raid position;
        // an empty name means no popup is shown.
        string szTextureName = string.Empty;

        GameData.popups.BuildPopupData(PopupGameData.PopupPos.Raid);
        for (int i = 0; i < GameData.popups.popupInfozDataList.Count; i++)
        {
            PopupInfozData tData = GameData.popups.popupInfozDataList[i];
            if (tData != null)
            {
                szTextureName = tData.szTextureName;
                break;
            }
        }
        DebugEx.LogF("TextureName : {0}", szTextureName);
        if (szTextureName != string.Empty)
        {
            // DelayPopup_Raid holds the minute of the day when the popup was last closed. A stored
            // minute later than now can only come from an earlier day, so it is reset to 0.
            if (PlayerPrefs.GetInt("DelayPopup_Raid", 0) > (int)DateTime.Now.TimeOfDay.TotalMinutes)
            {
                PlayerPrefs.SetInt("DelayPopup_Raid", 0);
            }
            // NotPopup_Raid holds the day of the month on which the check was ticked; when it
            // matches today's day, the popup is suppressed.
            bool showActive = (PlayerPrefs.GetInt("NotPopup_Raid", 0) == DateTime.Now.Day) ? false : true;
            // More than 30 minutes must pass since the last close: after a close at minute 600
            // (10:00), the popup stays hidden at 630 and shows from 631.
            bool showPopup = ((int)DateTime.Now.TimeOfDay.TotalMinutes - PlayerPrefs.GetInt("DelayPopup_Raid", 0) > 30);
            if (!showPopup)
            {
                DebugEx.LogF("{0}, {1}", (int)DateTime.Now.TimeOfDay.TotalMinutes, PlayerPrefs.GetInt("DelayPopup_Raid", 0));
            }
            if (showActive && showPopup)
            {
                DebugEx.LogF("Show Popup");
                MainMenuPanelManager.Instance.PackagePopupObjs[0].SetActive(true);
                MainMenuPanelManager.Instance.PackagePopupTexture[0].mainTexture = ResourceManager.Instance.PackagePopupTexture(szTextureName);
                MainMenuPanelManager.Instance.PackagePopupToggles[0].startsActive = showActive;
                MainMenuPanelManager.Instance.PackagePopup_PrePrice[0].gameObject.SetActive(false);
                MainMenuPanelManager.Instance.PackagePopup_Price[0].gameObject.SetActive(false);
                MainMenuPanelManager.Instance.SetClickedPackgePopup(delegate(int nIdx)
                {
                });
                MainMenuPanelManager.Instance.SetClickedPackgePopupClose(delegate(int nIdx)
                {
                    if (nIdx == 0)
                    {
                        string property = "DelayPopup_Raid";
                        // Closing popup 0 stores the current minute, which starts the 30-minute
                        // delay.
                        PlayerPrefs.SetInt(property, (int)DateTime.Now.TimeOfDay.TotalMinutes);
                    }
                    MainMenuPanelManager.Instance.PackagePopupObjs[nIdx].SetActive(false);
                });
                MainMenuPanelManager.Instance.SetClickedPackgeCheckPopup(delegate(int nIdx)
                {
                    if (nIdx == 0)
                    {
                        string property = "NotPopup_Raid";
                        // The check flips startsActive. Turning it on stores today's day to
                        // suppress the popup for the rest of the day; turning it off stores 0.
                        if (!MainMenuPanelManager.Instance.PackagePopupToggles[nIdx].startsActive)
                        {
                            MainMenuPanelManager.Instance.PackagePopupToggles[nIdx].startsActive = true;
                            if (property != null && property != string.Empty)
                                PlayerPrefs.SetInt(property, DateTime.Now.Day);
                        }
                        else
                        {
                            MainMenuPanelManager.Instance.PackagePopupToggles[nIdx].startsActive = false;
                            if (property != null && property != string.Empty)
                                PlayerPrefs.SetInt(property, 0);
                        }
                    }
                });
            }
        }
    }
}
