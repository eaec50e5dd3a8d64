/*
 * Bridges the game to the Android analytics plugin. Unity lifecycle callbacks open and close
 * plugin sessions, and static methods send purchase, retention and first-time events. Awake
 * initialises the plugin before Start opens the first session. Init attaches the user id from
 * Protocol.Id later, so it must run once that id is set. Pausing ends the session, and returning
 * to the foreground starts a new one.
 */
using UnityEngine;

public class IgaworksLink : MonoBehaviour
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
	/// Awake runs before Start, so the plugin is initialised before any session call.
	/// </summary>
	void Awake()
	{
		IgaworksUnityAOS.IgaworksUnityPluginAOS.InitPlugin();
		IgaworksUnityAOS.IgaworksUnityPluginAOS.Common.startApplication();
	}
	
	void Start()
	{
		IgaworksUnityAOS.IgaworksUnityPluginAOS.Common.startSession();
		IgaworksUnityAOS.IgaworksUnityPluginAOS.LiveOps.initialize();
		// Names the icon resource the plugin uses for push notifications.
		IgaworksUnityAOS.IgaworksUnityPluginAOS.LiveOps.setNotificationIconName("pushicon");
	}
	
	/// <summary>
	/// Static and called from elsewhere. It reads Protocol.Id at call time, and it resumes LiveOps
	/// as a return to the foreground does.
	/// </summary>
	public static void Init()
	{
		IgaworksUnityAOS.IgaworksUnityPluginAOS.Common.setUserId(Protocol.Id);
		IgaworksUnityAOS.IgaworksUnityPluginAOS.LiveOps.resume();
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	/// <summary>
	/// A true pauseStatus means the app is going to the background; a false one restarts the
	/// session and resumes LiveOps.
	/// </summary>
	void OnApplicationPause(bool pauseStatus) 
	{
		if (pauseStatus)
		{
			DebugEx.Log("go to Background");
			IgaworksUnityAOS.IgaworksUnityPluginAOS.Common.endSession();
		}
		else
		{
			DebugEx.Log("go to Foreground");
			IgaworksUnityAOS.IgaworksUnityPluginAOS.Common.startSession();
			IgaworksUnityAOS.IgaworksUnityPluginAOS.LiveOps.resume();
		}
	}
	
	void OnApplicationQuit() 
	{
		IgaworksUnityAOS.IgaworksUnityPluginAOS.Common.endSession();
	}
	
	/// <summary>
	/// Records a purchase with the item name. The two Buy methods below instead log retention
	/// events named after the ActionType member.
	/// </summary>
	public static void BuyIAP(string itemName)
	{
		IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.buy(itemName);
	}
	
	public static void BuyByCash(string itemName)
	{
		IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention(ActionType.BuyByCash.ToString(), itemName);
	}
	
	public static void BuyByGhem(string itemName)
	{
		IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention(ActionType.BuyByGhem.ToString(), itemName);
	}
	
	/// <summary>
	/// When firstTime is set, a first-time event is recorded before the retention event. The
	/// retention event name is the command's name, with param as the detail.
	/// </summary>
	public static void Play(PlayAction command, string param, bool firstTime = false)
	{
		if (firstTime)
		{
			IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.firstTimeExperience(ActionType.Card.ToString(), command.ToString());
		}
		
		IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention(command.ToString(), param);
	}
	
	/// <summary>
	/// String form that AnalyticsManager calls, with its enum values already turned into names.
	/// </summary>
	public static void Play(string command, string param, bool firstTime = false)
	{
		if (firstTime)
		{
			IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.firstTimeExperience("Card", command.ToString());
		}
		
		IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention(command, param);
	}

	/// <summary>
	/// Both events use the ActionType.Card name as the category and the command name as the detail.
	/// </summary>
	public static void Card(CardAction command, bool firstTime = false)
	{
		if (firstTime)
		{
			IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.firstTimeExperience(ActionType.Card.ToString(), command.ToString());
		}
		
		IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention(ActionType.Card.ToString(), command.ToString());
	}
	
	/// <summary>
	/// String form that AnalyticsManager uses; the category is the literal "Card".
	/// </summary>
	public static void Card(string command, bool firstTime = false)
	{
		if (firstTime)
		{
			IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.firstTimeExperience("Card", command);
		}
		
		IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("Card", command);
	}

	/// <summary>
	/// Friend actions have no first-time variant.
	/// </summary>
	public static void Friend(FriendAction command)
	{
		IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention(ActionType.Friend.ToString(), command.ToString());
	}
	
	public static void Friend(string command)
	{
		IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("Friend", command);
	}
}
