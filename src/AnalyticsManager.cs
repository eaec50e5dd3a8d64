/*
 * Writes each analytics event to the debug log and forwards it to IgaworksLink, converting enum
 * values to their member names first.
 */
using UnityEngine;

public class AnalyticsManager : MonoBehaviour
{
	public enum ActionType
	{
		BuyByCash,
		BuyByGhem,
		Quest,
		Raid,
		Challenge,
		PvP,
		Training,
		Date,
		Friend,
		RankUp,
		ClearStage,
		Card,
	}
	
	public enum PlayAction
	{
		QuestStart,
		QuestSuccess,
		QuestFail,
		ChallengeStart,
		ChallengeSuccess,
		ChallengeFail,
		RaidCreate,
		RaidJoin,
		RaidResult,
		PvPAttack,
		PvPDefense,
		PvPResultWin,
		PvPResultLose,
		PvPResultDraw,
	}
	
	public enum BuyByGhemAction
	{
		InShop,
		BeforeQuest,
		BeforeRaid,
		BeforePvP,
	}
	
	public enum TrainingAction
	{
		Begin,
		End,
		EndByCash,
		CheckReward,
	}
	
	public enum CardAction
	{
		Upgrade,
		EvadeSkillUpgrade,
		WingmanSkillUpgrade,
		Evolution,
		Sell,
	}
	
	public enum FriendAction
	{
		Request,
		CancelRequest,
		Accept,
		Reject,
		Delete,
	}
	
	/// <summary>
	/// Unlike the other methods, this forwards a purchase event rather than a retention event.
	/// </summary>
	public static void BuyIAP(string itemName)
	{
		
		DebugEx.Log(string.Format("Analytics - BuyIAP({0})", itemName));
		IgaworksLink.BuyIAP(itemName);
	}
	
	public static void BuyByCash(string itemName)
	{
		
		DebugEx.Log(string.Format("Analytics - BuyByCash({0})", itemName));
		IgaworksLink.BuyByCash(itemName);
	}
	
	public static void BuyByGhem(string itemName)
	{
		
		DebugEx.Log(string.Format("Analytics - BuyByGhem({0})", itemName));
		IgaworksLink.BuyByGhem(itemName);
	}
	
	/// <summary>
	/// Passes command by name to the string overload of IgaworksLink.Play, so the recorded event
	/// name is the member name. Renaming a PlayAction member changes what is sent.
	/// </summary>
	public static void Play(PlayAction command, string param, bool firstTime = false)
	{
		
		DebugEx.Log(string.Format("Analytics - Play({0}, {1}, {2})", command.ToString(), param, firstTime.ToString()));
		IgaworksLink.Play(command.ToString(), param, firstTime);
	}
	
	/// <summary>
	/// Goes through IgaworksLink.Card's string overload, which records under the fixed category
	/// "Card" with the member name as the detail.
	/// </summary>
	public static void Card(CardAction command, bool firstTime = false)
	{
		
		DebugEx.Log(string.Format("Analytics - card({0}, {1})", command.ToString(), firstTime.ToString()));
		IgaworksLink.Card(command.ToString(), firstTime);
	}
	
	/// <summary>
	/// Also forwarded by name, into the fixed "Friend" category.
	/// </summary>
	public static void Friend(FriendAction command)
	{
		
		DebugEx.Log(string.Format("Analytics - Friend({0})", command.ToString()));
		IgaworksLink.Friend(command.ToString());
	}
}
