/*
 * Displays one chat row: a VIP tag whose sprite and number color depend on the VIP band, the
 * message label, and a leader card thumbnail that reports clicks back to the row.
 */
using UnityEngine;

public class ChatItem : MonoBehaviour
{
	public UISprite VIPLevel;
	public UILabel VIP;
	public UILabel label;
	public PlayingCardItem cardItem;
	int lucky;
	
	readonly string ChatFormat = "{0}\n{1}";
	readonly string SystemMsgFormat = "{0}";
	
	/// <summary>
	/// Bands: 0 or less hides the tag, while 1 to 4, 5 to 9, and 10 and up each pick their own
	/// sprite and number color. The name and content go on separate lines.
	/// </summary>
	public void SetChat(int vip, string name, string content)
	{
		if (vip <= 0)
		{
			VIPLevel.gameObject.SetActive(false);
		}
		else if (vip < 5)
		{
			VIPLevel.gameObject.SetActive(true);
			VIPLevel.spriteName = "ms_vip_chat_tag_1";
			VIP.text = "[ffaa00]VIP[-] [eeee00]" + vip.ToString() + "[-]";
		}
		else if (vip < 10)
		{
			VIPLevel.gameObject.SetActive(true);
			VIPLevel.spriteName = "ms_vip_chat_tag_2";		
			VIP.text = "[ffaa00]VIP[-] [ff2222]" + vip.ToString() + "[-]";
		}
		else
		{
			VIPLevel.gameObject.SetActive(true);
			VIPLevel.spriteName = "ms_vip_chat_tag_3";		
			VIP.text = "[ffaa00]VIP[-] [ff00ff]" + vip.ToString() + "[-]";
		}

		label.text = string.Format(ChatFormat, name, content);
	}
	
	/// <summary>
	/// Uses the same VIP banding as SetChat. The message is shown as given, already formatted by
	/// the caller.
	/// </summary>
	public void SetSystemMsg(int vip, string msg)
	{
		if (vip <= 0)
		{
			VIPLevel.gameObject.SetActive(false);
		}
		else if (vip < 5)
		{
			VIPLevel.gameObject.SetActive(true);
			VIPLevel.spriteName = "ms_vip_chat_tag_1";
			VIP.text = "[ffaa00]VIP[-] [eeee00]" + vip.ToString() + "[-]";
		}
		else if (vip < 10)
		{
			VIPLevel.gameObject.SetActive(true);
			VIPLevel.spriteName = "ms_vip_chat_tag_2";		
			VIP.text = "[ffaa00]VIP[-] [ff2222]" + vip.ToString() + "[-]";
		}
		else
		{
			VIPLevel.gameObject.SetActive(true);
			VIPLevel.spriteName = "ms_vip_chat_tag_3";		
			VIP.text = "[ffaa00]VIP[-] [ff00ff]" + vip.ToString() + "[-]";
		}
		label.text = string.Format(SystemMsgFormat, msg);
	}
	
	/// <summary>
	/// Initializes the thumbnail with -1 as its first argument and matches its layer to the row's.
	/// It routes the thumbnail's clicks to OnClickedCard. The luck value is only stored.
	/// </summary>
	public void SetLeaderCard(PlayingCardInfozData cardData, int exp, int lucky, bool aLocking)
	{
		cardItem.Init(-1, cardData, exp, aLocking);
		cardItem.gameObject.layer = gameObject.layer;
		cardItem.onClickDel = OnClickedCard;
		this.lucky = lucky;
	}
	
	public void OnClickedCard(PlayingCardItem item)
	{
	}
}
