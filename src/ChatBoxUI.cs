/*
 * Shows and refreshes a pooled chat list with two channels, Normal and Fleet. Show plays the
 * opening animation, hooks width changes and sends the first request. While the list is visible,
 * Update then polls about every two seconds. Each reply passes through UpdateChat into the
 * per-channel merge, which inserts entries newer than the channel's GlobalVariables last index at
 * the front, capped at showMax. SetItem formats each row. The channel in effect when a request is
 * made is captured, and a reply is dropped if ChangeChatType switched the channel meanwhile.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class ChatBoxUI : MonoBehaviour
{
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so the last instance to wake is the one returned.
	/// </summary>
	public static ChatBoxUI Instance { get; private set; }
	/// <summary>
	/// True from Show until Hide. Update polls only while it is set, and Show ignores repeat calls
	/// while it is set.
	/// </summary>
	public bool IsShow { get; private set; }

	/// <summary>
	/// Selects which pair of lists and which GlobalVariables last index a request or merge uses.
	/// None appears only as the field initializer and is replaced by Normal in Awake.
	/// </summary>
	private enum ChatType
	{
		None = -1,
		Normal,
		Fleet,
	};
	
	public UITable table;
	public SpawnPool pool;
	public Transform ChatItemPrefab;
	public UIRect anchorPanel;
	public UIWidget mainWidget;
	public UILabel inputLabel;
	public UILabel lbl_Title;

	ChatType m_nChatType = ChatType.None;
		
	/// <summary>
	/// The last width seen, so that OnWidgetSizeChanged relays the table out only when the width
	/// really changes.
	/// </summary>
	int m_nWidgetWidth;
		
	/// <summary>
	/// Cap on rows and stored chats per channel. With 30, adding a 31st entry pushes out the oldest
	/// one at index 29.
	/// </summary>
	int showMax = 30;
	/// <summary>
	/// In all four lists, index 0 holds the newest entry. The _Chat lists are kept across channel
	/// switches so ChangeChatType can rebuild rows. The ChatItem lists hold only the spawned rows.
	/// </summary>
	List<ChatItem> lst_NormalChatItems = new List<ChatItem>();
	List<ChatItem> lst_FleetChatItems = new List<ChatItem>();
	List<_Chat> lst_NormalChats = new List<_Chat>();
	List<_Chat> lst_FleetChats = new List<_Chat>();
	
	/// <summary>
	/// Seconds since the last request. It is reset when a request is sent and again when a
	/// successful reply arrives.
	/// </summary>
	float m_fChatUpdateTime;
	/// <summary>
	/// Set by ShowEnumerator before its first request. The reply callback clears it whether or not
	/// the reply succeeded, which ends the coroutine's wait.
	/// </summary>
	bool m_bWaitMessage = false;

	/// <summary>
	/// Puts the name line above the notice line, for system messages that SetItem composes itself.
	/// </summary>
	static readonly string chatFormat = "{0}\n{1}";
	
	/// <summary>
	/// For example, level 12 gives "[Lv. 12 Name]".
	/// </summary>
	static readonly string nameFormat = "[Lv. {0} {1}]";
	/// <summary>
	/// NGUI color markup of the form [rrggbb]text[-]. SetItem wraps the name tag in one of the four
	/// user colors.
	/// </summary>
	static readonly string colorFormatUser0 = "[ffffff]{0}[-]";
	static readonly string colorFormatUser1 = "[fac8a0]{0}[-]";
	static readonly string colorFormatUser2 = "[ff8c69]{0}[-]";
	static readonly string colorFormatUser3 = "[c88782]{0}[-]";

	static readonly string colorFormatNormalMsg = "[ffffff]{0}[-]";
	static readonly string colorFormatSystemMsg = "[91cd50]{0}[-]";

	/// <summary>
	/// For example "[Name ★5]". cardNameStr adds a color only at 4 stars or more.
	/// </summary>
	static readonly string cardNameFormat = "[{0} ★{1}]";
	static readonly string colorFormatCard4 = "[f59646]{0}[-]";
	static readonly string colorFormatCard5 = "[ff0000]{0}[-]";

	/// <summary>
	/// Polling interval in seconds, compared against m_fChatUpdateTime in Update.
	/// </summary>
	static readonly float m_fChatUpdatePeriod = 2f;


	void Awake()
	{
		// Normal is the starting channel, so the first Show requests the Normal log.
		Instance = this;
		IsShow = false;
		m_nChatType = ChatType.Normal;
	}
	void Start()
	{
		// Starting from -1 makes the first request ask from the beginning, and any entry with nIdx
		// of -1 or more passes the merge check.
		GlobalVariables.lastChatIdxForChatBox = -1;
		GlobalVariables.lastChatIdxForFleetChat = -1;	
	}
	void OnDestroy()
	{
		Instance = null;
	}

	
	public void Show()
	{
		// Keeps repeated Show calls from starting a second coroutine and a second request.
		if (IsShow == false)
		{
			IsShow = true;
			StartCoroutine(ShowEnumerator());
		}
	}
	
	IEnumerator ShowEnumerator()
	{	
		ActiveAnimation animation = ActiveAnimation.Play(GetComponent<Animation>(), AnimationOrTween.Direction.Forward);
		// Yields a single frame while the animation plays, not until it ends, before the width is
		// read.
		if (animation.isPlaying)
		{
			yield return null;
		}

		// The width is stored before onChange is hooked, so the first callback compares against
		// the size at show time. Hide unhooks it.
		m_nWidgetWidth = mainWidget.width;
		mainWidget.onChange = OnWidgetSizeChanged;
		
		// The coroutine then waits frame by frame until the reply callback clears the flag.
		m_bWaitMessage = true;
		RequestChatList();
		while(m_bWaitMessage)
		{
			yield return new WaitForEndOfFrame();
		}
	}
	
	public void Hide()
	{
		// Unhooked so that size changes while hidden no longer relay out the table.
		mainWidget.onChange = null;
		ActiveAnimation.Play(GetComponent<Animation>(), AnimationOrTween.Direction.Reverse);
		IsShow = false;
	}

	/// <summary>
	/// Requests the active channel's log from its stored last index. The timer is reset before
	/// sending, so Update waits another two seconds before the next request even if the reply is
	/// slow.
	/// </summary>
	void RequestChatList()
	{
		m_fChatUpdateTime = 0f;
		
		int nChatWorldIdx = -1;
		int nLastChatIdx = -1;
		// Compared inside the callback, so a reply that comes back after ChangeChatType is dropped
		// instead of merged into the new channel's lists.
		ChatType requestType = m_nChatType;
		
		switch (m_nChatType)
		{
		case ChatType.Normal:
			nChatWorldIdx = -1; // 전체 클랜.
			nLastChatIdx = GlobalVariables.lastChatIdxForChatBox;
			break;
		case ChatType.Fleet:
			nChatWorldIdx = 5; // CLan
			nLastChatIdx = GlobalVariables.lastChatIdxForFleetChat;
			break;
		}
		
		NetworkManager.SystemMsgForChatBox(nChatWorldIdx,nLastChatIdx, delegate(Protocol p) { 
			
			// Set AsyncRequestResult complete.
            m_bWaitMessage = false;
			
			MSGSM_SystemMsg recv = p as MSGSM_SystemMsg;
			if (recv != null)
			{
				if (recv.MSGHeader.bResult)
				{
					m_fChatUpdateTime = 0f;
					if (requestType == m_nChatType)
					{
						UpdateChat(recv.m_Data.Log_Chat_All);
					}
				}
			}
		});
	}
	
	/// <summary>
	/// Dispatches on the channel active now. Both callers have already checked that it matches the
	/// channel the request was made for.
	/// </summary>
	void UpdateChat(List<_Chat> chatList)
	{
		if (m_nChatType == ChatType.Normal)
		{
			UpdateNormalChat(chatList);
		}
		else if (m_nChatType == ChatType.Fleet)
		{
			UpdateFleetChat(chatList);
		}
	}
		
	/// <summary>
	/// Walks the reply from its last element to its first and inserts each accepted entry at the
	/// front. Example: reply nIdx 10, 9, 8 with last index 9. Entry 8 is skipped, 9 and then 10 are
	/// inserted, 10 ends up at index 0, and the last index becomes 11.
	/// </summary>
	void UpdateNormalChat(List<_Chat> chatList)
	{
		for (int i = chatList.Count-1; i >= 0; i--)
		{
			// Checked on every pass of the loop. When the list is full, the oldest row at index
			// showMax-1 goes back to the pool, so the front insert keeps the count at showMax.
			if (lst_NormalChatItems.Count >= showMax)
			{
				pool.Despawn(lst_NormalChatItems[showMax-1].transform);
				lst_NormalChatItems.RemoveAt(showMax-1);
			}
			
			// Entries below the stored last index have been shown already and are skipped.
			if (chatList[i].nIdx >= GlobalVariables.lastChatIdxForChatBox)
			{
				_Chat chat = chatList[i];
				
				Transform tr = pool.Spawn(ChatItemPrefab);
				tr.localScale = Vector3.one;
				
                ChatItem Item = tr.GetComponent<ChatItem>();
				SetItem(Item, chat);
				lst_NormalChats.Insert(0, chat);
				lst_NormalChatItems.Insert(0, Item);
				
				// Moves to one past the entry just added, so the next request and the next check
				// start after it.
				GlobalVariables.lastChatIdxForChatBox = chatList[i].nIdx+1;
				// Trimmed after the insert, so the stored chats also stay at no more than showMax.
				if (lst_NormalChats.Count > showMax)
				{
					lst_NormalChats.RemoveAt(showMax);
				}

				DebugEx.Log("=== [MSGSM_SystemMsg] =================");
				DebugEx.Var(chatList[i].nIdx);
				DebugEx.Var(GlobalVariables.lastChatIdxForChatBox);
				DebugEx.Log("=======================================");
			}
    	}		
		for (int i = 0; i < lst_NormalChatItems.Count; i++)
		{
			// Three-digit padding makes text order match numeric order up to 999, for example 002
			// before 010.
			lst_NormalChatItems[i].gameObject.name = string.Format("{0:000}", i); // 정렬을 위해.
		}
		
		table.enabled = true;
		table.Reposition();	
	}
	/// <summary>
	/// The same merge as UpdateNormalChat, applied to the Fleet lists and
	/// GlobalVariables.lastChatIdxForFleetChat.
	/// </summary>
	void UpdateFleetChat(List<_Chat> chatList)
	{
		for (int i = chatList.Count-1; i >= 0; i--)
		{
			if (lst_FleetChatItems.Count >= showMax)
			{
				pool.Despawn(lst_FleetChatItems[showMax-1].transform);
				lst_FleetChatItems.RemoveAt(showMax-1);
			}
			
			if (chatList[i].nIdx >= GlobalVariables.lastChatIdxForFleetChat)
			{
				_Chat chat = chatList[i];
				
				Transform tr = pool.Spawn(ChatItemPrefab);
				tr.localScale = Vector3.one;
				
                ChatItem Item = tr.GetComponent<ChatItem>();
				SetItem(Item, chat);
				lst_FleetChats.Insert(0, chat);
				lst_FleetChatItems.Insert(0, Item);
				
				GlobalVariables.lastChatIdxForFleetChat = chatList[i].nIdx+1;
				if (lst_FleetChats.Count > showMax)
				{
					lst_FleetChats.RemoveAt(showMax);
				}

				DebugEx.Log("=== [MSGSM_SystemMsg] =================");
				DebugEx.Var(chatList[i].nIdx);
				DebugEx.Var(GlobalVariables.lastChatIdxForFleetChat);
				DebugEx.Log("=======================================");
			}
    	}		
		for (int i = 0; i < lst_FleetChatItems.Count; i++)
		{
			lst_FleetChatItems[i].gameObject.name = string.Format("{0:000}", i); // 정렬을 위해.
		}
		
		table.enabled = true;
		table.Reposition();
	}
	
	
	/// <summary>
	/// The same merge as UpdateNormalChat, reading the log from a system-message reply. It always
	/// fills the Normal lists, whatever m_nChatType is.
	/// </summary>
	void UpdateChat(MSGSM_SystemMsg pp)
	{
		int nChatIdx = lst_NormalChats.Count > 0 ? lst_NormalChats[0].nIdx : -1;

		int i = 0;
		// collect all the messages.
		for (i = pp.m_Data.Log_Chat_All.Count-1; i >= 0; i--)
		{
			if (lst_NormalChatItems.Count >= showMax)
			{
				pool.Despawn(lst_NormalChatItems[showMax-1].transform);
				lst_NormalChatItems.RemoveAt(showMax-1);
			}
			
			if (pp.m_Data.Log_Chat_All[i].nIdx >= GlobalVariables.lastChatIdxForChatBox)
			{
				_Chat chat = pp.m_Data.Log_Chat_All[i];
				
				Transform tr = pool.Spawn(ChatItemPrefab);
				tr.localScale = new Vector3(1f, 1f, 1f);
				
                ChatItem Item = tr.GetComponent<ChatItem>();
				SetItem(Item, chat);
				lst_NormalChats.Insert(0, chat);
				lst_NormalChatItems.Insert(0, Item);
				
				GlobalVariables.lastChatIdxForChatBox = pp.m_Data.Log_Chat_All[i].nIdx+1;

				if (lst_NormalChats.Count > showMax)
				{
					lst_NormalChats.RemoveAt(showMax);
				}
				DebugEx.Log("=== [MSGSM_SystemMsg] =================");
				DebugEx.Var(pp.m_Data.Log_Chat_All[i].nIdx);
				DebugEx.Var(GlobalVariables.lastChatIdxForChatBox);
				DebugEx.Log("=======================================");
			}
    	}		
		for (i = 0; i < lst_NormalChatItems.Count; i++)
		{
			lst_NormalChatItems[i].gameObject.name = string.Format("{0:000}", i); // 정렬을 위해.
		}
		
		table.enabled = true;
		table.Reposition();		
	}

	/// <summary>
	/// The same Normal-channel merge, reading the log from a send reply.
	/// </summary>
	void UpdateChat(MSGSM_CHAT_SEND pp)
	{
		int chatInfoIdx = lst_NormalChats.Count > 0 ? lst_NormalChats[0].nIdx : -1; // 마지막 대화 인덱스.
		int i = 0;
		
		// collect all the messages.
		for (i = pp.m_Data.Log_Chat_All.Count-1; i >= 0; i--) // 역순으로 봐야함.
		{
			if (lst_NormalChatItems.Count >= showMax)
			{
				pool.Despawn(lst_NormalChatItems[showMax-1].transform);
				lst_NormalChatItems.RemoveAt(showMax-1);
			}
			
			if (pp.m_Data.Log_Chat_All[i].nIdx >= GlobalVariables.lastChatIdxForChatBox)
			{
				_Chat chat = pp.m_Data.Log_Chat_All[i];
				
				Transform tr = pool.Spawn(ChatItemPrefab);
				tr.localScale = new Vector3(1f, 1f, 1f);
				
                ChatItem Item = tr.GetComponent<ChatItem>();
				SetItem(Item, chat);
				lst_NormalChats.Insert(0, chat);
				lst_NormalChatItems.Insert(0, Item);
				
				GlobalVariables.lastChatIdxForChatBox = pp.m_Data.Log_Chat_All[i].nIdx+1;

				if (lst_NormalChats.Count > showMax)
				{
					lst_NormalChats.RemoveAt(showMax);
				}
				DebugEx.Log("=== [MSGSM_CHAT_SEND] =================");
				DebugEx.Var(pp.m_Data.Log_Chat_All[i].nIdx);
				DebugEx.Var(GlobalVariables.lastChatIdxForChatBox);
				DebugEx.Log("=======================================");
			}
    	}

		for (i = 0; i < lst_NormalChatItems.Count; i++)
		{
			lst_NormalChatItems[i].gameObject.name = string.Format("{0:000}", i); // 정렬을 위해.
		}
		
		table.enabled = true;
		table.Reposition();		
	}
	/// <summary>
	/// Returns every pooled row and empties both channels' data and row lists. The GlobalVariables
	/// last indices are left unchanged, so later requests still start after the last entry seen.
	/// </summary>
	void ClearChat()
	{
		pool.DespawnAll();
		lst_NormalChats.Clear();
		lst_NormalChatItems.Clear();
		lst_FleetChats.Clear();
		lst_FleetChatItems.Clear();
	}
	
	/// <summary>
	/// Switches the channel and rebuilds rows from the new channel's stored chats in the same
	/// order, with index 0 newest. Every row is despawned first, because rows exist for only one
	/// channel at a time. Stored chats of both channels are kept.
	/// </summary>
	void ChangeChatType(ChatType type)
	{
		m_nChatType = type;
		pool.DespawnAll();
		lst_NormalChatItems.Clear();
		lst_FleetChatItems.Clear();

		if (m_nChatType == ChatType.Normal)
		{
			for(int i = 0; i < lst_NormalChats.Count; i++)
			{		
				Transform tr = pool.Spawn(ChatItemPrefab);
				tr.localScale = Vector3.one;	        
	  			
                ChatItem Item = tr.GetComponent<ChatItem>();
				SetItem(Item, lst_NormalChats[i]);
				lst_NormalChatItems.Insert(i, Item);

				// 최신 값 업데이트.
				if(GlobalVariables.lastChatIdxForChatBox < lst_NormalChats[i].nIdx){
					 // Example: with a last index of 5, a stored nIdx of 7 makes it 8, while a
					 // stored nIdx of 5 leaves it at 5.
					 GlobalVariables.lastChatIdxForChatBox = lst_NormalChats[i].nIdx+1;
				}
			}
		}
		else if (m_nChatType == ChatType.Fleet)
		{
			for(int i = 0; i < lst_FleetChats.Count; i++)
			{		
				Transform tr = pool.Spawn(ChatItemPrefab);
				tr.localScale = Vector3.one;	        
	  			
                ChatItem Item = tr.GetComponent<ChatItem>();
				SetItem(Item, lst_FleetChats[i]);
				lst_FleetChatItems.Insert(i, Item);

				// 최신 값 업데이트.
				if(GlobalVariables.lastChatIdxForFleetChat < lst_FleetChats[i].nIdx){
					 GlobalVariables.lastChatIdxForFleetChat = lst_FleetChats[i].nIdx+1;
				}
			}
		}

		DebugEx.LogF("Check Reposition 1");
		table.enabled = true;
		table.Reposition();		
		DebugEx.LogF("Check Reposition 2");
	}
	
	/// <summary>
	/// Example: 4 stars gives "[f59646][Name ★4][-]". Five or more stars use colorFormatCard5, and
	/// fewer than 4 stay uncolored.
	/// </summary>
	string cardNameStr(PlayingCardInfozData data)
	{
		string nameStr = string.Format(cardNameFormat, LanguageData.GirlName(data.nGirlIdx), data.nStar);

		if (data.nStar >= 5)
		{
			nameStr = string.Format(colorFormatCard5, nameStr);
		}
		else if(data.nStar == 4)
		{
			nameStr = string.Format(colorFormatCard4, nameStr);
		}

		return nameStr;
	}

	/// <summary>
	/// Fills one row from a chat entry. System-message kinds 1 to 14 build a two-line text, assign
	/// it to chat.szChat and pass it to SetSystemMsg. Any other kind passes the name and raw text
	/// to SetChat. The leader card and anchors are set in every case.
	/// </summary>
	void SetItem(ChatItem item, _Chat chat)
	{
		item.label.color = Color.white;

		string nameStr = string.Format(nameFormat, chat.nLevel, chat.szFromGameUserName);
		
		// A VIP level of 0 or less keeps the name white. Otherwise the player level picks the
		// color: under 5, under 10, or 10 and up. Example: VIP 2 at level 7 gets colorFormatUser2.
		if(chat.nVIPLevel <= 0){
			nameStr = string.Format(colorFormatUser0, nameStr);
		}else if(chat.nLevel < 5){
			nameStr = string.Format(colorFormatUser1, nameStr);
		}else if(chat.nLevel < 10){
			nameStr = string.Format(colorFormatUser2, nameStr);
		}else{
			nameStr = string.Format(colorFormatUser3, nameStr);
		}

		// system message.
		if (chat.nSysTemMsgInfozIdx == 1) // Gacha
		{
			PlayingCardInfozData CardData = GameData.playingCards.GetPlayingCard(chat.nCardIdx);
			if (CardData != null)
			{
				string cardStr = cardNameStr(CardData);
				
				string str = string.Format(LanguageData.UIString(LanguageKey.SystemMsg_Gacha), cardStr);
				// Gacha and the card-skill notices (kinds 12 to 14) use the normal-message color.
				// The other notice kinds use colorFormatSystemMsg.
				str = string.Format(colorFormatNormalMsg, str);
				chat.szChat = string.Format(chatFormat, nameStr, str);
				
				item.SetSystemMsg(chat.nVIPLevel, chat.szChat);
			}
		}
		else if (chat.nSysTemMsgInfozIdx == 2) // Evolve
		{
			PlayingCardInfozData cardData = GameData.playingCards.GetPlayingCard(chat.nCardIdx);
			if (cardData != null)
			{
				string cardStr = cardNameStr(cardData);
				
				string str = string.Format(LanguageData.UIString(LanguageKey.SystemMsg_Evolve), cardStr);
				str = string.Format(colorFormatSystemMsg, str);
				chat.szChat = string.Format(chatFormat, nameStr, str);
				
				item.SetSystemMsg(chat.nVIPLevel, chat.szChat);
			}
		}
		else if (chat.nSysTemMsgInfozIdx == 3) // Reward
		{
			PlayingCardInfozData cardData = GameData.playingCards.GetPlayingCard(chat.nCardIdx);
			if (cardData != null)
			{
				string cardStr = cardNameStr(cardData);
				
				string str = string.Format(LanguageData.UIString(LanguageKey.SystemMsg_Reward), cardStr);
				str = string.Format(colorFormatSystemMsg, str);
				chat.szChat = string.Format(chatFormat, nameStr, str);
				
				item.SetSystemMsg(chat.nVIPLevel, chat.szChat);
			}
		}	
		else if (chat.nSysTemMsgInfozIdx == 4) // MaxLucky
		{
			PlayingCardInfozData cardData = GameData.playingCards.GetPlayingCard(chat.nCardIdx);
			if (cardData != null)
			{
				string cardStr = cardNameStr(cardData);
				
				string str = string.Format(LanguageData.UIString(LanguageKey.SystemMsg_MaxLucky), cardStr);
				str = string.Format(colorFormatSystemMsg, str);
				chat.szChat = string.Format(chatFormat, nameStr, str);
				
				item.SetSystemMsg(chat.nVIPLevel, chat.szChat);
			}
		}	
		else if (chat.nSysTemMsgInfozIdx == 5) // Raid
		{
			RaidInfozData RaidData = GameData.raids.GetRaid(chat.nRaidInfoIdx); 
			if (RaidData != null)
			{
				// SetRaidName
				nameStr = string.Format(nameFormat, chat.nLevel, chat.szRoomHostNickName); 
				string str = string.Format(LanguageData.UIString(LanguageKey.SystemMsg_Raid), LanguageData.raidName(RaidData.nIdx));
				str = string.Format(colorFormatSystemMsg, str);
				chat.szChat = string.Format(chatFormat, nameStr, str);
				
				item.SetSystemMsg(chat.nVIPLevel, chat.szChat);
			}
		}	
		else if (chat.nSysTemMsgInfozIdx == 6) // Achievement
		{
			AchievementInfozData Achievement = GameData.achievements.GetAcheievement(chat.nAchievementInfoIdx);
			if (Achievement != null)
			{
				string str = string.Format(LanguageData.UIString(LanguageKey.SystemMsg_Achievement), LanguageData.AchievementTitle(Achievement.nIdx));
				str = string.Format(colorFormatSystemMsg, str);
				chat.szChat = string.Format(chatFormat, nameStr, str);
				
				item.SetSystemMsg(chat.nVIPLevel, chat.szChat);
			}
		}
		else if (chat.nSysTemMsgInfozIdx == 7) // Challenge
		{
			string str = LanguageData.UIString(LanguageKey.SystemMsg_Challenge);
			str = string.Format(colorFormatSystemMsg, str);
			chat.szChat = string.Format(chatFormat, nameStr, str);
			
			item.SetSystemMsg(chat.nVIPLevel, chat.szChat);
		}
		else if (chat.nSysTemMsgInfozIdx == 8) // Level20 in Game.
		{
			string str = string.Format(LanguageData.UIString(LanguageKey.SystemMsg_8LevelUp20), chat.nLevel);
			str = string.Format(colorFormatSystemMsg, str);
			chat.szChat = string.Format(chatFormat, nameStr, str);
			
			item.SetSystemMsg(chat.nVIPLevel, chat.szChat);
		}
		else if (chat.nSysTemMsgInfozIdx == 9) // Max Level of Card.
		{
			// Like the other card notices, cases 9 and 10 skip the message when the lookup finds
			// nothing.
			PlayingCardInfozData data = GameData.playingCards.GetPlayingCard(chat.nCardIdx);
			if (data != null)
			{
				string str = string.Format(LanguageData.UIString(LanguageKey.SystemMsg_9CardLevelMax), LanguageData.GirlName(data.nGirlIdx));
				str = string.Format(colorFormatSystemMsg, str);
				chat.szChat = string.Format(chatFormat, nameStr, str);
				
				item.SetSystemMsg(chat.nVIPLevel, chat.szChat);
			}
		}	
		else if (chat.nSysTemMsgInfozIdx == 10) // Max Level Of Date.
		{
			GirlInfozData data = GameData.girls.GetGirl(chat.nGirlIdx);
			if (data != null)
			{
				string str = string.Format(LanguageData.UIString(LanguageKey.SystemMsg_10DateMax), LanguageData.GirlName(data.nIdx));
				str = string.Format(colorFormatSystemMsg, str);
				chat.szChat = string.Format(chatFormat, nameStr, str);
				
				item.SetSystemMsg(chat.nVIPLevel, chat.szChat);
			}
		}
		else if (chat.nSysTemMsgInfozIdx == 11) // VIP Level Up.
		{
			string str = string.Format(LanguageData.UIString(LanguageKey.SystemMsg_11VIPLevelUp), chat.nVIPLevel);
			str = string.Format(colorFormatSystemMsg, str);
			chat.szChat = string.Format(chatFormat, nameStr, str);
			
			item.SetSystemMsg(chat.nVIPLevel, chat.szChat);
		}	
		else if (chat.nSysTemMsgInfozIdx == 12) // MaxWingmanLevel.
		{
			PlayingCardInfozData CardData = GameData.playingCards.GetPlayingCard(chat.nCardIdx);
			if (CardData != null)
			{
				string cardStr = cardNameStr(CardData);

				string str = string.Format(LanguageData.UIString(LanguageKey.SystemMsg_12WingManLevel), cardStr, chat.nWingManLevel);
				str = string.Format(colorFormatNormalMsg, str);
				chat.szChat = string.Format(chatFormat, nameStr, str);
				
				item.SetSystemMsg(chat.nVIPLevel, chat.szChat);
			}
		}
		else if (chat.nSysTemMsgInfozIdx == 13) // MaxEvadeSkillLevel.
		{
			PlayingCardInfozData CardData = GameData.playingCards.GetPlayingCard(chat.nCardIdx);
			if (CardData != null)
			{
				string cardStr = cardNameStr(CardData);
				
				string str = string.Format(LanguageData.UIString(LanguageKey.SystemMsg_13EvadeSkillLevel), cardStr, chat.nEvadeSkillLevel);
				str = string.Format(colorFormatNormalMsg, str);
				chat.szChat = string.Format(chatFormat, nameStr, str);
				
				item.SetSystemMsg(chat.nVIPLevel, chat.szChat);
			}	
		}
		else if (chat.nSysTemMsgInfozIdx == 14) // MaxActiveSkillLevel.
		{
			PlayingCardInfozData CardData = GameData.playingCards.GetPlayingCard(chat.nCardIdx);
			if (CardData != null)
			{
				string cardStr = cardNameStr(CardData);
				
				string str = string.Format(LanguageData.UIString(LanguageKey.SystemMsg_14ActiveSkillLevel), cardStr, chat.nActiveSkillLevel);
				str = string.Format(colorFormatNormalMsg, str);
				chat.szChat = string.Format(chatFormat, nameStr, str);
				
				item.SetSystemMsg(chat.nVIPLevel, chat.szChat);
			}
		}	
		else // Normal Message and not succ.
		{
			item.SetChat(chat.nVIPLevel, nameStr, chat.szChat);
		}

		// LeaderCard Setting
		PlayingCardInfozData leaderCardData = GameData.playingCards.GetPlayingCard(chat.m_LeaderCard.nPlayerCardInfoIdx);
		if (leaderCardData == null)
		{
			leaderCardData = GameData.playingCards.GetPlayingCard(0); // 기본 데이터 카드로 대체.
		}
		int nexp = chat.m_LeaderCard.nExp;
		int nlucky = chat.m_LeaderCard.nLuck;
		item.SetLeaderCard(leaderCardData, nexp, nlucky, false);
		// Copying the panel's left and right anchors makes each row stretch with the panel's
		// width.
		UIWidget w = item.GetComponent<UIWidget>();
		w.leftAnchor = anchorPanel.leftAnchor;
		w.rightAnchor = anchorPanel.rightAnchor;
	}
	
	/// <summary>
	/// Time is counted only while the list is visible and no receive is pending. Once it passes two
	/// seconds, RequestChatList resets it to zero.
	/// </summary>
	void Update()
	{
		if (IsShow == false || NetworkManager.Instance.waitingRecv == true)
		{
			return;
		}

		m_fChatUpdateTime += Time.deltaTime;
		if (m_fChatUpdateTime > m_fChatUpdatePeriod)
		{
			RequestChatList();
		}
	}

	/// <summary>
	/// Changes that keep the same width, such as a change to height only, do not relay out the
	/// table.
	/// </summary>
	void OnWidgetSizeChanged()
	{
		if (m_nWidgetWidth != mainWidget.width)
		{
			m_nWidgetWidth = mainWidget.width;
			table.enabled = true;
			table.Reposition();
		}
	}
}
