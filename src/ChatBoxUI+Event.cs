/*
 * Sends the typed line on the active channel and clears the input. If the reply succeeds and the
 * same channel is still active, the returned log is merged into the list.
 */
using UnityEngine;

public partial class ChatBoxUI : MonoBehaviour
{
	public void OnSendBtnClicked()
	{
		string msg = inputLabel.text;
		inputLabel.text = string.Empty;
		
		UIInput input = inputLabel.GetComponentInParent<UIInput>();
		input.value = string.Empty;
		
		if (msg.Trim() == string.Empty)
		{
			return;
		}
		
		int nChatWorldIdx = -1;
		int nLastChatIdx = -1;
		
		if (m_nChatType == ChatType.Normal)
		{
			nChatWorldIdx = 3; // 전 서버.
			nLastChatIdx = GlobalVariables.lastChatIdxForChatBox;
		}
		else if (m_nChatType == ChatType.Fleet)
		{
			nChatWorldIdx = 5; // Clan
			nLastChatIdx = GlobalVariables.lastChatIdxForFleetChat;
		}
		
		// Captured so that a reply arriving after a channel switch is not drawn into the other
		// channel's rows.
		ChatType sendType = m_nChatType;
		NetworkManager.ChatSend( msg, nChatWorldIdx, nLastChatIdx, delegate(Protocol p) {
			MSGSM_CHAT_SEND recv = p as MSGSM_CHAT_SEND;
			if (recv != null)
			{
				if (recv.MSGHeader.bResult && sendType == m_nChatType)
				{
					UpdateChat (recv.m_Data.Log_Chat_All);
				}
			}
		});

	}

	public void OnClicked_ChangeChannel()
	{
	}
}
