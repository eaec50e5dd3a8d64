/*
 * Runs client-to-server request checks from a Unity component. Each coroutine sends one or more
 * NetworkManager requests, then waits frame by frame until the response callback sets a local flag
 * or counter. It checks the reply and the UserData singleton with ASSERT, which only logs. Start
 * chains a few of these steps in order, and larger scenarios nest helpers such as Login,
 * CheckLogin, SetNick, GameStart and GameResult through yield return StartCoroutine, so each step
 * finishes before the next begins. Accounts come from NewID, a counter kept in PlayerPrefs, so
 * repeated runs use fresh login keys, and several scenarios switch the active account by logging
 * in again before reading UserData, so their step order matters.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class NetworkTestHelper : MonoBehaviour
{
	int count = 0;
	private int gameIndex;

	/// <summary>
	/// Public, so Unity serializes it and shows it in the Inspector. TestPVP overwrites its index,
	/// id, score and type before sending it, so Inspector values for those four fields never reach
	/// the requests.
	/// </summary>
	public _PVPMission m_PVPMission = new _PVPMission();
	
	// Use this for initialization
	IEnumerator Start ()
	{
		// Start returns IEnumerator, so Unity runs it as a coroutine. Each yield return
		// StartCoroutine below waits for that step to end before the next one starts. ShowLog is
		// switched on here; TestVersion turns it off only around its own request and then restores
		// it.
		NetworkManager.ShowLog = true;
        
        yield return StartCoroutine(TestServerInfo());
		yield return StartCoroutine(TestVersion());

        // Logs in with a fixed string key instead of a NewID account, so every run reuses the same
        // login. This overload also sets bFlowed once the reply has arrived.
        yield return StartCoroutine(Login("qwtf"));

        yield return StartCoroutine(TestDevClientBugReport());
	}
	
	void Update ()
	{
	}

    /// <summary>
    /// Set to true by Login(string) after its reply has been received, not when the request is
    /// sent.
    /// </summary>
    bool bFlowed = false;
    /// <summary>
    /// Wraps TestAll so the whole sequence can be started and awaited as a single nested coroutine.
    /// </summary>
    IEnumerator TestFlow()
    {
        yield return StartCoroutine(TestAll());
    }

    int NewID
    {
        get
        {
            // Each read returns the stored counter and stores the next value, so two reads never
            // return the same number. On a device with no saved key the first read gives 50000 and
            // the next gives 50001. PlayerPrefs keeps the value across runs, so later sessions
            // continue from where the last one stopped.
            int result = PlayerPrefs.GetInt("NEW_ID", 50000);
            PlayerPrefs.SetInt("NEW_ID", result + 1);
            return result;
        }
    }
	
	IEnumerator TestEncryptZip()
	{
        // The first step only yields, so the round trip below runs on the following frame.
        yield return null;
        string key = "1{1}가나다라마바사 AMskdlmaqio3mrnio {1,2,3.}[][]";
        DebugEx.Log(key);
		// The text is turned into UTF-8 bytes, passed through Zlib.Zip, logged as Base64, then
		// passed through Zlib.Unzip and decoded. The last log should match the first one when
		// Unzip restores exactly the bytes that Zip received.
		byte[] objData = Encoding.UTF8.GetBytes(key);
		byte[] zipData = Zlib.Zip(objData);
		DebugEx.Log(Convert.ToBase64String(zipData));
		byte[] unZip = Zlib.Unzip(zipData);
		DebugEx.Log(Encoding.UTF8.GetString(unZip));
	}
	
	IEnumerator CheckLogin()
	{
		// A positive nIdx in Protocol.PCInfo counts as an existing session, so that account is
		// reused. Otherwise a new NewID account logs in. Tests that call this after some other
		// login therefore act on that earlier account.
		if(Protocol.PCInfo.nIdx > 0) yield break;
		yield return StartCoroutine(Login(NewID));
	}
	
	/// <summary>
	/// Sends the login request, then polls once per frame until the callback sets end. If no reply
	/// ever arrives, the coroutine keeps waiting.
	/// </summary>
	IEnumerator Login(string key)
	{
		bool end = false;
		NetworkManager.Login(key, string.Empty, delegate(Protocol p) 
		{
			MSGSM_Login msg = p as MSGSM_Login;
			// ASSERT only logs, so end is still set after a failed login and the caller carries
			// on.
			ASSERT(msg != null && msg.MSGHeader.bResult, "Fail Login");
			end = true;
		});
		
		while(!end)
		yield return null;
		
		// Reached only after the reply has arrived, so bFlowed marks a completed login round trip.
		bFlowed = true;
	}
	
	/// <summary>
	/// Works like Login(string) but uses the number's decimal text as the key, so 50003 becomes
	/// "50003". The buddy checks compare login keys against id.ToString() because of this. This
	/// overload leaves bFlowed untouched.
	/// </summary>
	IEnumerator Login(int id)
	{
		bool end = false;
		NetworkManager.Login(id.ToString(), string.Empty, delegate(Protocol p) 
		{
			MSGSM_Login msg = p as MSGSM_Login;
			ASSERT(msg != null && msg.MSGHeader.bResult, "Fail Login");
			end = true;
		});
		
		while(!end)
		yield return null;
	}

    /// <summary>
    /// Renames whichever account is logged in at that moment, so callers must switch to the
    /// intended account before calling it.
    /// </summary>
    IEnumerator SetNick(string nick)
    {
        bool end = false;
        NetworkManager.ChangeNickName(nick, delegate(Protocol p)
        {
            MSGSM_Change_NickName msg = p as MSGSM_Change_NickName;
            ASSERT(msg != null && msg.MSGHeader.bResult, "Fail Change Nickname");
            end = true;
        });
        while (!end)
            yield return null;
    }

    /// <summary>
    /// CheckLogin runs first, so the recommendation is requested for the current session or for a
    /// fresh NewID account.
    /// </summary>
    IEnumerator TestBuddyzRecommend()
    {
        DebugEx.Log("Test Buddyz Recommend");
        yield return StartCoroutine(CheckLogin());
        bool end = false;
        NetworkManager.BuddyRecommend(delegate(Protocol p)
        {
            MSGSM_Buddyz_Recommend msg = p as MSGSM_Buddyz_Recommend;
            ASSERT(msg != null && msg.MSGHeader.bResult, "Fail Buddyz Recommend");
            // Requires at least one recommendation. With an empty list an error is logged, and the
            // loop below simply prints nothing before the count of 0.
            ASSERT(msg.Recommends.Count > 0, "Buddyz Recommend Count = 0");
            foreach (var friend in msg.Recommends)
            {
                DebugEx.Log(friend.szLoginKey);
            }
            DebugEx.Log(msg.Recommends.Count);
            end = true;
        });
        // yield return true waits one frame, just as null does, because Unity treats any value
        // that is not a yield instruction that way.
        while (!end)
            yield return true;
    }

    /// <summary>
    /// Searches by the numeric login key after making sure a session exists.
    /// </summary>
    IEnumerator TestBuddySearch(int loginKey)
    {
        DebugEx.Log("Test Buddy Search");
        yield return StartCoroutine(CheckLogin());
        bool end = false;
        NetworkManager.BuddySearchLoginKey(loginKey, delegate(Protocol p)
        {
            MSGSM_Buddy_Search msg = p as MSGSM_Buddy_Search;
            ASSERT(msg != null && msg.MSGHeader.bResult, "Fail Buddy Search");
            // The reply must carry the searched number as text, so a search for 50010 must come
            // back with szLoginKey "50010".
            ASSERT(msg.m_Data.PCInfo.szLoginKey == loginKey.ToString(), "Buddy Search LoginKey Error");
            end = true;
        });
        while (!end)
            yield return true;
    }

    IEnumerator TestBuddy()
    {
        DebugEx.Log("Test Buddy");
        bool end = false;

        // NewID is read in this order. With the counter at 50000, the requester gets 50000, the
        // accepter 50001 and the rejecter 50002.
        int reqID = NewID;
        int acceptID = NewID;
        int rejectID = NewID;
        string reqId = string.Empty;
        string acceptId = string.Empty;
        string rejectId = string.Empty;

        string reqNick = "req";
        string acceptNick = "accept";

        // Each account logs in once so its Idx and Id can be copied from UserData, because the
        // buddy requests address accounts by that pair. Only the accepter and the requester get
        // nicknames, since the later checks read those two.
        yield return StartCoroutine(Login(acceptID));
        int acceptIdx = UserData.Instance.Idx;
        acceptId = UserData.Instance.Id;
        yield return StartCoroutine(SetNick(acceptNick));

        yield return StartCoroutine(Login(rejectID));
        int rejectIdx = UserData.Instance.Idx;
        rejectId = UserData.Instance.Id;

        yield return StartCoroutine(Login(reqID));
        int reqIdx = UserData.Instance.Idx;
        reqId = UserData.Instance.Id;
        yield return StartCoroutine(SetNick(reqNick));
        // The accepter and then the requester log in again, which leaves the requester as the
        // active session that sends both requests below.
        yield return StartCoroutine(Login(acceptID));
        yield return StartCoroutine(Login(reqID));
        
        DebugEx.Log("Test Buddy Req");
        end = false;
        // The requester asks the accepter first and the rejecter second. Each request is awaited
        // before the next, so both are stored before the accepter logs in.
        NetworkManager.BuddyReqAdd(acceptIdx, acceptId, delegate(Protocol p)
        {
            MSGSM_Buddy_ReqAdd msg = p as MSGSM_Buddy_ReqAdd;
            ASSERT(msg != null && msg.MSGHeader.bResult, "Fail Buddy Req");
            end = true;
        });
        while (!end) yield return true;

        end = false;
        NetworkManager.BuddyReqAdd(rejectIdx, rejectId, delegate(Protocol p)
        {
            MSGSM_Buddy_ReqAdd msg = p as MSGSM_Buddy_ReqAdd;
            ASSERT(msg != null && msg.MSGHeader.bResult, "Fail Buddy Req");
            end = true;
        });
        while (!end) yield return true;

        DebugEx.Log("Test Buddy Accept");
        yield return StartCoroutine(Login(acceptID));
        // After switching to the accepter, exactly one pending request is expected. It must carry
        // the requester's key (its NewID as text) and the nickname set earlier.
        ASSERT(UserData.Instance.FriendReceive.Count == 1, "Req Count Error");
        ASSERT(UserData.Instance.FriendReceive[0].loginKey == reqID.ToString(), "Req loginKey Error");
        ASSERT(UserData.Instance.FriendReceive[0].nickName == reqNick, "Req Nick Error");
        end = false;
        NetworkManager.BuddyAcceptAdd(reqIdx, reqId, delegate(Protocol p)
        {
            MSGSM_Buddy_AcceptAdd msg = p as MSGSM_Buddy_AcceptAdd;
            ASSERT(msg != null && msg.MSGHeader.bResult, "Fail Buddy Accept");
            end = true;
        });
        while (!end) yield return true;

        // Accepting must move the entry from FriendReceive into Friends, so the counts must read 1
        // and 0 right after the reply.
        ASSERT(UserData.Instance.Friends.Count == 1, "Accept Friend Count Error");
        ASSERT(UserData.Instance.FriendReceive.Count == 0, "Accept FriendReceive Count Error");
        ASSERT(UserData.Instance.Friends[0].loginKey == reqID.ToString(), "Req loginKey Error");
        ASSERT(UserData.Instance.Friends[0].nickName == reqNick, "Req Nick Error");

        DebugEx.Log("Test Buddy Reject");
        // The rejecter must see the same single pending request. Rejecting it must remove the
        // request without adding a friend, leaving both lists empty.
        yield return StartCoroutine(Login(rejectID));
        ASSERT(UserData.Instance.FriendReceive.Count == 1, "Req Count Error");
        ASSERT(UserData.Instance.FriendReceive[0].loginKey == reqID.ToString(), "Req loginKey Error");
        ASSERT(UserData.Instance.FriendReceive[0].nickName == reqNick, "Req Nick Error");
        end = false;
        NetworkManager.BuddyRejectAdd(reqIdx, reqId, delegate(Protocol p)
        {
            MSGSM_Buddy_RejectAdd msg = p as MSGSM_Buddy_RejectAdd;
            ASSERT(msg != null && msg.MSGHeader.bResult, "Fail Buddy Accept");
            end = true;
        });
        while (!end) yield return true;

        ASSERT(UserData.Instance.Friends.Count == 0, "Reject Friend Count Error");
        ASSERT(UserData.Instance.FriendReceive.Count == 0, "Reject FriendReceive Count Error");

        // Logging back in as the requester checks the accepted link from the other side, with the
        // accepter's key and nickname.
        yield return StartCoroutine(Login(reqID));
        ASSERT(UserData.Instance.Friends.Count == 1, "Friend Count Error");
        ASSERT(UserData.Instance.Friends[0].loginKey == acceptID.ToString(), "Friend loginKey Error");
        ASSERT(UserData.Instance.Friends[0].nickName == acceptNick, "Friend Nick Error");

        DebugEx.Log("Test Buddy Del");
        end = false;
        // Deleting the accepter must empty the requester's friend list. Logging in as the accepter
        // afterwards checks that the link is gone on that side too.
        NetworkManager.BuddyDel(acceptIdx, acceptId, delegate(Protocol p)
        {
            MSGSM_Buddy_Del msg = p as MSGSM_Buddy_Del;
            ASSERT(msg != null && msg.MSGHeader.bResult, "Fail Buddy Del");
            end = true;
        });
        while (!end) yield return true;

        ASSERT(UserData.Instance.Friends.Count == 0, "Del Friend Count Error");

        yield return StartCoroutine(Login(acceptID));
        ASSERT(UserData.Instance.Friends.Count == 0, "Del Friend Count Error");

    }

	IEnumerator InfozAllReload()
	{
		DebugEx.Log("Infoz All Reload");
		bool end = false;
		// Sends the dev reload without logging in first, so it runs under whatever session is
		// current, and only the reply's result flag is checked.
		NetworkManager.DevInfozAllReload(delegate(Protocol p)
		{
			MSGSM_Dev_InfozAll_Reload msg = p as MSGSM_Dev_InfozAll_Reload;
			ASSERT(msg != null && msg.MSGHeader.bResult, "Fail Infoz All Reload");
			end = true;
		});
		
		while(!end) yield return null;
	}
	
	IEnumerator Infoz0Reload()
	{
		DebugEx.Log("Infoz 0 Reload");
		bool end = false;
		// Same pattern as InfozAllReload, but for the 0 reload request and its own reply type.
		NetworkManager.DevInfoz0Reload(delegate(Protocol p)
		{
			MSGSM_Dev_Infoz0_Reload msg = p as MSGSM_Dev_Infoz0_Reload;
            ASSERT(msg != null && msg.MSGHeader.bResult, "Fail Infoz 0 Reload");
			end = true;
		});
		
		while(!end) yield return null;
	}

	IEnumerator Infoz1Reload()
	{
		DebugEx.Log("Infoz 1 Reload");
		bool end = false;
		// Same pattern as InfozAllReload, but for the 1 reload request and its own reply type.
		NetworkManager.DevInfoz1Reload(delegate(Protocol p)
		{
			MSGSM_Dev_Infoz1_Reload msg = p as MSGSM_Dev_Infoz1_Reload;
			ASSERT(msg != null && msg.MSGHeader.bResult, "Fail Infoz 1 Reload");
			end = true;
		});
		
		while(!end) yield return null;
	}

    IEnumerator TestMailClient()
    {
        DebugEx.Log("Test Mail Client");
        // Sent without a callback, so there is nothing to wait for. The coroutine yields one frame
        // and ends.
        NetworkManager.SendMailClient("Test Client Error Mail", "Test");
        yield return null;
    }
	
	IEnumerator TestPingPong()
	{
		DebugEx.Log("Test PingPong");
		bool end = false;
		
		NetworkManager.PingPong(delegate(Protocol p) 
		{
			// The reply is cast to MSGCM_PING_PONG. A reply of any other type leaves msg null and
			// fails the check.
			MSGCM_PING_PONG msg = p as MSGCM_PING_PONG;
			ASSERT(msg != null && msg.MSGHeader.bResult, "Fail Ping Pong");
			end = true;
		});
		
		while(!end) yield return null;
	}
	
	IEnumerator TestSystemMsg()
	{
		DebugEx.Log("Test SystsemMsg");
		bool end = false;
        // Both arguments are -1, and only the reply's result flag is checked.
        NetworkManager.SystemMsgForChatBox(-1, -1, delegate(Protocol p)
		{
			MSGSM_SystemMsg msg = p as MSGSM_SystemMsg;
			ASSERT(msg != null && msg.MSGHeader.bResult, "Fail SystemMsg");
			end = true;
		});
		
		while(!end) yield return null;
	}
	
	IEnumerator TestVersion()
	{
		DebugEx.Log("Test Version");
		bool end = false;
		// The caller's ShowLog value is saved and switched off for this request. It is restored
		// only after the reply arrives, so the caller's setting survives.
		bool showLog = NetworkManager.ShowLog;
		NetworkManager.ShowLog = false;
		NetworkManager.Version(delegate(Protocol p) 
		{
			MSGSM_Version msg = p as MSGSM_Version;
			ASSERT(msg != null && msg.MSGHeader.bResult, "Fail Version");
			// Logs the nInfozVersion carried in the reply's global data.
			DebugEx.Log("Infoz Version : " + msg.m_Data.GlobalData.nInfozVersion);
			end = true;
		});
		
		while(!end) yield return true;
		NetworkManager.ShowLog = showLog;
	}
	
	IEnumerator TestServerInfo()
	{
		DebugEx.Log("Test ServerInfo");
		bool end = false;
		NetworkManager.ServerInfo(delegate(Protocol p) 
		{
			MSGSM_ServerInfo msg = p as MSGSM_ServerInfo;
			ASSERT(msg != null && msg.MSGHeader.bResult, "Fail ServerInfo");
			end = true;
		});
		
		while(!end) yield return true;
	}

	/// <summary>
	/// Always logs in a new NewID account, unlike CheckLogin, which keeps a live session.
	/// </summary>
	IEnumerator TestLogin()
	{
		DebugEx.Log("Test Login");
		yield return StartCoroutine(Login(NewID));
	}
	
	IEnumerator TestInitUserInfo()
	{
		DebugEx.Log("Test Init User Info");
		yield return StartCoroutine(CheckLogin());
		bool end = false;
		// Sent with argument 1 after CheckLogin has made sure a session exists.
		NetworkManager.InitUserInfo(1, delegate(Protocol p)
		{
			MSGSM_InitUserInfo msg = p as MSGSM_InitUserInfo;
			ASSERT(msg != null && msg.MSGHeader.bResult, "Fail Init User Info");
			end = true;
		});
		
		while(!end) yield return true;
	}
	
	IEnumerator TestNickName()
	{
		DebugEx.Log("Test Nickname");
		bool end = false;
		NetworkManager.ChangeNickName("닉네임 테스트.", delegate(Protocol p)
		{
			MSGSM_Change_NickName msg = p as MSGSM_Change_NickName;
			ASSERT(msg != null && msg.MSGHeader.bResult, "Fail Change Nickname");
			end = true;
		});
		
		while(!end) yield return true;
		
		// Checked after the wait, so UserData must already hold the new nickname, exactly as sent,
		// by the time the callback has run. No login happens here, so the current account is
		// renamed.
		ASSERT(UserData.Instance.Nickname == "닉네임 테스트.", "Nickname Error");
		
	}

	/// <summary>
	/// Starts mission idx with an empty list and 0 after CheckLogin, and checks only the reply's
	/// result flag.
	/// </summary>
	IEnumerator GameStart(int idx)
	{
		yield return StartCoroutine(CheckLogin());
		bool end = false;

		NetworkManager.GameStart(idx, new List<int>(), 0, delegate(Protocol p)
		{
			MSGSM_GAME_START msg = p as MSGSM_GAME_START;
			ASSERT(msg != null && msg.MSGHeader.bResult, "Fail Gamestart");


			end = true;
		});
		
		while(!end)
		yield return null;
	}

    /// <summary>
    /// Reports a result for mission idx with the given grade and fixed values for every other
    /// argument. TestRewardBox, TestGirl and TestGirlPresent run it before requests that follow a
    /// finished game.
    /// </summary>
    IEnumerator GameResult(int idx, int grade)
    {
        yield return StartCoroutine(CheckLogin());
        bool end = false;

        NetworkManager.GameResult(idx, grade, 0, 0, 0, 0, 0, true, -1, 3, string.Empty, delegate(Protocol p)
        {
            MSGSM_GAME_RESULT msg = p as MSGSM_GAME_RESULT;
            ASSERT(msg != null && msg.MSGHeader.bResult, "Fail GameResult");
            end = true;
        });

        while (!end)
            yield return null;
    }

	IEnumerator TestGameStart()
	{
		DebugEx.Log("Test Game Start");
        yield return StartCoroutine(CheckLogin());

        // Tries missions (1,1), (2,2) and (3,3) in turn, and stops at the first one that current
        // stamina cannot pay for.
        for (int i = 1; i <= 3; i++)
        {
            int stp = UserData.Instance.StaminaNow;
            var mission = GameData.missions.GetMission(i, i);
            // stp, mission and end are declared inside the loop, so each callback captures the
            // values of its own round.
            bool end = false;

            if (stp < mission.nNeedSTP) break;
            NetworkManager.GameStart(mission.nIdx, new List<int>(), 0, delegate(Protocol p)
            {
                MSGSM_GAME_START msg = p as MSGSM_GAME_START;
                ASSERT(msg != null && msg.MSGHeader.bResult, "Fail Gamestart");
                int stpNow = UserData.Instance.StaminaNow;
                // Stamina must drop by exactly nNeedSTP and stay non-negative. For example, with
                // 30 before and a cost of 6, StaminaNow must read 24 in the callback.
                ASSERT((stp - mission.nNeedSTP == stpNow) && stpNow >= 0, "Fail GameStart. Stp error");
                end = true;
            });
            while (!end)
                yield return true;
        }
	}
	
	IEnumerator TestNewRewardBox()
	{
        yield return null;
	}

    /// <summary>
    /// Opens the reward box for mission idx with clearCount and logs the card in the reply. It does
    /// not log in first.
    /// </summary>
    IEnumerator RewardBox(int idx, int clearCount)
    {
        DebugEx.Log("Reward Box");
        bool end = false;
        NetworkManager.RewardBox(idx, clearCount, 0, delegate(Protocol p)
        {
            MSGSM_RewardBox msg = p as MSGSM_RewardBox;
            ASSERT(msg != null && msg.MSGHeader.bResult, "Fail RewardBox");


            DebugEx.Log("Reward : " + msg.m_Data.Card.ToString());

            end = true;
        });
        while (!end)
            yield return true;
    }

    
	
	IEnumerator TestRewardBox()
	{
		DebugEx.Log("Test RewardBox");
		yield return StartCoroutine(CheckLogin());
		// A game result for mission 0 is reported first. Then one box is opened, and
		// RewardBoxRetry runs six times with the same arguments, each one awaited before the next.
		yield return StartCoroutine(GameResult(0, 0));

        bool end = false;
		NetworkManager.RewardBox(0, 1, 0, delegate(Protocol p)
		{
			MSGSM_RewardBox msg = p as MSGSM_RewardBox;
			ASSERT(msg != null && msg.MSGHeader.bResult, "Fail RewardBox");
			DebugEx.Log("Reward : " + msg.m_Data.Card.ToString());
				
			end = true;
		});
		while(!end)
		yield return true;

		for (int i = 0; i < 6; i++)
		{
			end = false;
			NetworkManager.RewardBoxRetry(0, 1, 0, delegate(Protocol p)
			              {
				MSGSM_RewardBox msg = p as MSGSM_RewardBox;
				ASSERT(msg != null && msg.MSGHeader.bResult, "Fail RewardBox");
				DebugEx.Log("Reward : " + msg.m_Data.Card.ToString());

				end = true;
			});
			while(!end) yield return true;
		}
    }

    IEnumerator TestRewardBoxProbability()
    {
        DebugEx.Log("Test RewardBox Probability");
        yield return StartCoroutine(CheckLogin());
        bool showLog = NetworkManager.ShowLog;
        NetworkManager.ShowLog = false;
        // Only mission 0 is sampled here. Every index added to this array gets its own separate
        // tally and log line.
        int[] missionIdxz = { 0 };


		
        int repeat = 100;
        int endCount = 0;

        foreach (int missionIdx in missionIdxz)
        {
            // A new dictionary per mission keeps each mission's counts apart, and endCount is
            // reset for the same reason.
            Dictionary<int, int> counts = new Dictionary<int, int>();
            endCount = 0;
            // All 100 requests are sent without waiting. The callbacks only update the tally and
            // endCount, and the wait below ends once every reply has been counted.
            for (int i = 0; i < repeat; i++)
            {
                NetworkManager.RewardBox(missionIdx, 1, 0, delegate(Protocol p)
                {
                    MSGSM_RewardBox msg = p as MSGSM_RewardBox;
                    ASSERT(msg != null && msg.MSGHeader.bResult, "Fail RewardBox");
                    int idx = msg.m_Data.Card.nPlayerCardInfoIdx;
					if(counts.ContainsKey(idx))
					{
						counts[idx]++;
					}
					else
					{
						counts[idx] = 1;
					}
                    endCount++;
                });
            }
            while (endCount < repeat) yield return null;
			// Builds one line per mission of the form "missionIdx : 0. " followed by
			// card-info-index:count pairs, in the order the dictionary enumerates its keys.
			string result = "missionIdx : " + missionIdx + ". ";
			foreach(int idx in counts.Keys)
			{
				result += idx + ":" + counts[idx] + " ";
			}
			DebugEx.Log(result);
        }
        // The caller's ShowLog is restored only after every mission has been sampled.
        NetworkManager.ShowLog = showLog;
        yield return null;
    }

	IEnumerator TestCardzSet()
	{
		DebugEx.Log("Test Cardz Set");
		bool end = false;

        List<int> cardz0 = new List<int>();
        // Takes the inventory indexes of at most the first five cards. With three cards, cardz0
        // holds three entries; with none, it is empty.
        for (int i = 0; i < Mathf.Min(5, UserData.Instance.Cards.Count); i++)
        {
            cardz0.Add(UserData.Instance.Cards[i].invenIdx);
        }
        List<int> cardz1 = new List<int>();
        // cardz1 is cardz0 shifted right by one, with -1 in front and the last entry dropped, so
        // [10, 11, 12] becomes [-1, 10, 11].
        cardz1.Add(-1);
        for (int i = 0; i < cardz0.Count - 1; i++)
        {
            cardz1.Add(cardz0[i]);
        }

        // cardz0 goes in the first slot and the other four lists are sent empty.
        NetworkManager.CardzSet(cardz0, new List<int>(), new List<int>(), new List<int>(), new List<int>(), delegate(Protocol p)
		 {
			MSGSM_Cardz_Set msg = p as MSGSM_Cardz_Set;
			ASSERT(msg != null && msg.MSGHeader.bResult, "Fail Cardz Set");
			end = true;
		});
		
		while(!end)
		yield return true;
	}

	IEnumerator TestCardzGet()
	{
		DebugEx.Log("Test CardzGet");
		bool end = false;
		NetworkManager.CardzGet(delegate(Protocol p) 
		{
			MSGSM_Cardz_Get msg = p as MSGSM_Cardz_Get;
			ASSERT(msg != null && msg.MSGHeader.bResult, "Fail Cardz Get");
			end = true;
		});
		
		while(!end)
		yield return true;
	}

	IEnumerator TestCardUpgrade()
	{
		DebugEx.Log("Test CardUpgrade");
		bool end = false;
		// Needs a base card plus at least one material. With fewer than two cards it logs an error
		// and ends without sending anything.
		if(UserData.Instance.Cards.Count < 2)
		{
			DebugEx.LogError("Test Card Upgrade, Card Count < 2");
			yield break;
		}
		int baseCard = UserData.Instance.Cards[0].invenIdx;
		List<int> materials = new List<int>();
		int baseExp = UserData.Instance.Cards[0].exp;
		int expBasic = 0;
		int expHave = 0;
		// Cards 1 through 5 at most become materials. Both their current exp and the base nExp of
		// their card info are summed.
		for (int i = 1; i < Mathf.Min(6, UserData.Instance.Cards.Count); i++)
		{
			materials.Add(UserData.Instance.Cards[i].invenIdx);
			expHave += UserData.Instance.Cards[i].exp;
			expBasic += GameData.playingCards.GetPlayingCard(UserData.Instance.Cards[i].cardInfoIdx).nExp;
		}
		
		NetworkManager.CardUpgrade(baseCard, materials, delegate(Protocol p) 
		{
			MSGSM_Player_Upgrade msg = p as MSGSM_Player_Upgrade;
			ASSERT(msg != null && msg.MSGHeader.bResult, "Fail Card Upgrade");

			// The expected gain is the reply's fProb times the summed base exp, plus the
			// materials' own exp, truncated to int. With fProb 1.5, expBasic 100 and expHave 20,
			// the base card must gain 170. baseExp was read before the request, so the comparison
			// is against the state before the upgrade.
			int expRet = (int)(msg.m_Data.fProb * expBasic + expHave);
			ASSERT(UserData.Instance.GetCard(baseCard).exp == baseExp + expRet, "Fail Card Upgrade ExpError");
            end = true;
		});
		while(!end)
		yield return true;
	}
	
	IEnumerator TestCardEvolve()
	{
		bool end = false;
		// Three reward boxes, one for mission 0 and two for mission 1, are each awaited, so
		// UserData holds the new cards before the base card is chosen.
		NetworkManager.RewardBox(0, 1, 0, delegate(Protocol p)
		{
			MSGSM_RewardBox msg = p as MSGSM_RewardBox;
			ASSERT(msg != null && msg.MSGHeader.bResult, "Fail RewardBox 0");
			end = true;
		});
		while(!end)
		yield return true;
		
		end = false;
		NetworkManager.RewardBox(1, 1, 0, delegate(Protocol p)
		{
			MSGSM_RewardBox msg = p as MSGSM_RewardBox;
			ASSERT(msg != null && msg.MSGHeader.bResult, "Fail RewardBox 1");
			end = true;
		});
		while(!end)
		yield return true;
		
		end = false;
		NetworkManager.RewardBox(1, 1, 0, delegate(Protocol p)
		{
			MSGSM_RewardBox msg = p as MSGSM_RewardBox;
			ASSERT(msg != null && msg.MSGHeader.bResult, "Fail RewardBox 1");
			end = true;
		});
		while(!end)
		yield return true;
		
		// The base card is the first one whose card info index is 0. The lookup runs after the
		// rewards so it can see the cards they added.
		UserCardData baseCard = UserData.Instance.Cards.Find(card => card.cardInfoIdx == 0);
		// Matches every card except the base card itself.
		List<UserCardData> materialCards = UserData.Instance.Cards.FindAll(card => card != baseCard);
		
		ASSERT(baseCard != null, "Base Card Null");
		// At least two materials are needed: the first feeds an upgrade and the second feeds the
		// evolution.
		ASSERT(materialCards.Count > 1, "materialCard <=1");
		
		end = false;
		NetworkManager.CardUpgrade(baseCard.invenIdx, new List<int>(new int[] { materialCards[0].invenIdx }), delegate(Protocol p)
		{
			MSGSM_Player_Upgrade msg = p as MSGSM_Player_Upgrade;
			ASSERT(msg != null && msg.MSGHeader.bResult, "Fail Card Upgrade");
			end = true;
		});
		while(!end)
		yield return true;
		end = false;
		NetworkManager.CardEvolution(baseCard.invenIdx, new List<int>(new int[] { materialCards[1].invenIdx }), delegate(Protocol p)
		{
			MSGSM_Player_Evolution msg = p as MSGSM_Player_Evolution;
			ASSERT(msg != null && msg.MSGHeader.bResult, "Fail Card Evolution");
			
			// The evolved card is found through the nEvolveIdx of card info 0, and it must start
			// with zero exp.
			UserCardData card = UserData.Instance.Cards.Find(c=>c.cardInfoIdx == GameData.playingCards.GetPlayingCard(0).nEvolveIdx);
			ASSERT(card != null, "Can't Find Evolution Result");
			ASSERT(card.exp == 0, "RESULT EXP ERROR");
			
			
			end = true;
		});
		while(!end)
		yield return true;
		yield return null;
	}

	IEnumerator TestCardSell()
	{
		DebugEx.Log("Test Card Sell");
		bool end = false;
		// Three mission-0 reward boxes are opened first. The sale then takes the first two cards
		// in the inventory, so at least two cards must be held by then.
		for (int i = 0; i < 3; i++)
		{
			end = false;
			NetworkManager.RewardBox(0, 1, 0, delegate(Protocol p)
			{
				MSGSM_RewardBox msg = p as MSGSM_RewardBox;
				ASSERT(msg != null && msg.MSGHeader.bResult, "Fail RewardBox");
				end = true;
			});
			while(!end) yield return true;
		}
		List<int> sellCards = new List<int>();

		int key0 = UserData.Instance.Cards[0].invenIdx;
		int key1 = UserData.Instance.Cards[1].invenIdx;
        sellCards.Add(key0);
        sellCards.Add(key1);

        // Expected income is the sum of both cards' nResalePrice. With 100 money and prices of 20
        // and 30, Money must read 150 after the sale.
        int getMoney = GameData.playingCards.GetPlayingCard(UserData.Instance.Cards[0].cardInfoIdx).nResalePrice;
        getMoney += GameData.playingCards.GetPlayingCard(UserData.Instance.Cards[1].cardInfoIdx).nResalePrice;

        // Money and card count are snapshotted before the request so the callback can compare
        // against the state before the sale.
        int haveMoney = UserData.Instance.Money;
        int cardNum = UserData.Instance.Cards.Count;

        end = false;
        NetworkManager.CardSell(sellCards, delegate(Protocol p)
		{
			MSGSM_SHOP_SELL_Card msg = p as MSGSM_SHOP_SELL_Card;
			ASSERT(msg != null && msg.MSGHeader.bResult, "Fail Card Sell");


            ASSERT(UserData.Instance.Money == getMoney + haveMoney, "Card Sell Money Error");
            ASSERT(UserData.Instance.Cards.Count == cardNum - 2, "Card Sell Card Num Error");
            // Neither sold inventory index may remain, and the count must be exactly two lower.
            ASSERT(UserData.Instance.Cards.FindAll(c=> c.invenIdx == key0 || c.invenIdx == key1).Count == 0, "Card Sell Card Exist Error");
            
            end = true;
		});
		while(!end)
		yield return true;
	}

    IEnumerator TestChallengeUpdate()
    {
        DebugEx.Log("Test Challenge Update");

        List<_ChallengeCard> cards = new List<_ChallengeCard>();
        // Every field of each card is set to its position, so card 1 has SP 1 and card 2 has HP 2.
        // The checks below rely on this.
        for (int i = 0; i < 3; i++)
        {
            _ChallengeCard card = new _ChallengeCard();
            card.nPlayerCardInfoIdx = i;
            card.nIdx = i;
            card.nHP = i;
            card.nSP = i;
            cards.Add(card);
        }

        List<int> scores = new List<int>();
        // Fifteen scores are sent, 0 through 14.
        for (int i = 0; i < 15; i++)
            scores.Add(i);

        bool end = false;
        NetworkManager.ChallengeUpdate("test", 3, 2, 4, scores, cards, delegate(Protocol p)
                        {
            MSGSM_ChallengeMissionUpdate msg = p as MSGSM_ChallengeMissionUpdate;
            ASSERT(msg != null && msg.MSGHeader.bResult, "Fail Challenge Update");
            end = true;
        });
        while (!end) yield return true;
        // Checked after the wait. Stage 3 and wave 2 must match the second and third update
        // arguments, and all three cards must come back in order.
        ASSERT(UserData.Instance.ChallengeStage == 3, "Stage Num Error");
        ASSERT(UserData.Instance.ChallengeWave == 2, "Wave Num Error");
        ASSERT(UserData.Instance.ChallengeUserCards.Count == 3, "UserCards Count Error");
        ASSERT(UserData.Instance.ChallengeUserCards[0].Idx == 0, "UserCards idx Error");
        ASSERT(UserData.Instance.ChallengeUserCards[1].SP == 1, "UserCards SP Error");
        ASSERT(UserData.Instance.ChallengeUserCards[2].HP == 2, "UserCards HP Error");
        
    }

    IEnumerator TestChallengeDefaulReset()
    {
        DebugEx.Log("Test Challenge Default Reset");
        bool end = false;
        NetworkManager.ChallengeResetDefault(delegate(Protocol p)
        {
            MSGSM_ChallengeMissionReset msg = p as MSGSM_ChallengeMissionReset;
            ASSERT(msg != null && msg.MSGHeader.bResult, "Fail Challenge Default Reset");
            end = true;
        });
        while (!end) yield return true;
    }

    IEnumerator TestChallengeCashReset()
    {
        DebugEx.Log("Test Challenge Cash Reset");
        bool end = false;
        NetworkManager.ChallengeResetCash(delegate(Protocol p)
        {
            MSGSM_ChallengeMissionReset msg = p as MSGSM_ChallengeMissionReset;
            ASSERT(msg != null && msg.MSGHeader.bResult, "Fail Challenge Cash Reset");
            end = true;
        });
        while (!end) yield return true;
    }

	IEnumerator TestRaidInfoList()
	{
		DebugEx.Log("Test Raid Info List");
		bool end = false;
		NetworkManager.RaidInfoList( delegate(Protocol p)
		{
			MSGSM_Raid_Info_List msg = p as MSGSM_Raid_Info_List;
			ASSERT(msg != null && msg.MSGHeader.bResult, "Fail Raid Info List");
			end = true;
		} );
		while(!end) yield return true;
	}

	IEnumerator TestRaidReqStatus(int idx)
	{
		DebugEx.Log("Test Raid Req Status");
		bool end = false;
		
		NetworkManager.RaidReqStatus( idx, delegate(Protocol p) 
		{
			MSGSM_Raid_REQ_Status msg = p as MSGSM_Raid_REQ_Status;
			ASSERT(msg != null && msg.MSGHeader.bResult, "Fail Raid Req Status");
			end = true;
		});
		
		while(!end) yield return null;
	}

	/// <summary>
	/// url and port are passed through unchanged, with 0 as the fourth argument.
	/// </summary>
	IEnumerator TestRaidStart(int idx, string url, int port)
	{
		DebugEx.Log("Test Raid Start");
		bool end = false;
		
		NetworkManager.RaidStart( idx, url, port, 0, delegate(Protocol p) 
		{
			MSGSM_Raid_Start msg = p as MSGSM_Raid_Start;
			ASSERT(msg != null && msg.MSGHeader.bResult, "Fail Raid Start");
			end = true;
		});
		
		while(!end) yield return null;
	}

	IEnumerator TestRaidEnter(int infoIdx, int roomIdx, string IP, int port)
	{
		DebugEx.Log("Test Raid Enter");
		bool end = false;
		
		// Enters the room with an empty list and 0, alongside the given address and port.
		NetworkManager.RaidEnter( infoIdx, roomIdx,  new List<int>(), 0, IP, port, delegate(Protocol p) 
		{
			MSGSM_Raid_Enter msg = p as MSGSM_Raid_Enter;
			ASSERT(msg != null && msg.MSGHeader.bResult, "Fail Raid Enter");
			end = true;
		});
		
		while(!end) yield return null;
	}

	IEnumerator TestRaidDamage(int roomIdx, int damage)
	{
		DebugEx.Log("Test Raid Damage");
		bool end = false;
		
		NetworkManager.RaidDamage(roomIdx, damage, delegate(Protocol p) 
		{
			MSGSM_Raid_Attack msg = p as MSGSM_Raid_Attack;
			ASSERT(msg != null && msg.MSGHeader.bResult, "Fail Raid Damage");
			end = true;
		});
		
		while(!end) yield return null;
	}
	
	IEnumerator TestRaidEnd(int infoIdx, int roomIdx, bool success)
	{
		DebugEx.Log("Test Raid End");
		yield return null;
		bool end = false;
		
		// Yields one frame before sending. The end request passes success along with fixed zeros,
		// false and -1.
		NetworkManager.RaidEnd(infoIdx, roomIdx, 0, 0, 0, 0, success, false, -1,delegate(Protocol p) 
		{
			MSGSM_Raid_End msg = p as MSGSM_Raid_End;
			ASSERT(msg != null && msg.MSGHeader.bResult, "Fail Raid End");
			end = true;
		});
		
		while(!end) yield return null;
		
	}

    IEnumerator TestRVRInfo()
    {
        DebugEx.Log("Test RvR Info");
        bool end = false;
        NetworkManager.RVRInfo( delegate(Protocol p)
        {
            MSGSM_RVR_Info msg = p as MSGSM_RVR_Info;
            ASSERT(msg != null && msg.MSGHeader.bResult, "Fail RvR Info");
            end = true;
        });
        while (!end) yield return null;
    }

    IEnumerator TestRVRReqStatus()
    {
        DebugEx.Log("Test RvR Req Status");
        bool end = false;

        NetworkManager.RVRReqStatus(delegate(Protocol p)
        {
            MSGSM_RVR_REQ_Status msg = p as MSGSM_RVR_REQ_Status;
            ASSERT(msg != null && msg.MSGHeader.bResult, "Fail RvR Req Status");
            end = true;
        });

        while (!end) yield return null;
    }

    IEnumerator TestRVRStart(int nodeIdx)
    {
        DebugEx.Log("Test RvR Start");
        bool end = false;

        NetworkManager.RVRStart(nodeIdx, delegate(Protocol p)
        {
            MSGSM_RVR_Start msg = p as MSGSM_RVR_Start;
            ASSERT(msg != null && msg.MSGHeader.bResult, "Fail RvR Start");
            end = true;
        });

        while (!end) yield return null;
    }

    IEnumerator TestRVREnd(int nodeIdx)
    {
        DebugEx.Log("Test RvR End");
        bool end = false;

        NetworkManager.RVREnd(nodeIdx, delegate(Protocol p)
        {
            MSGSM_RVR_End msg = p as MSGSM_RVR_End;
            ASSERT(msg != null && msg.MSGHeader.bResult, "Fail RvR End");
            end = true;
        });

        while (!end) yield return null;
    }


	IEnumerator TestChangeTeam(int team)
	{
		DebugEx.Log("Test Change Team");
		bool end = false;
		NetworkManager.ChangeTeamNum(team, delegate(Protocol p) 
		{
			MSGSM_Change_TeamNum msg = p as MSGSM_Change_TeamNum;
			ASSERT(msg != null && msg.MSGHeader.bResult, "Change Team Num Failed");
			// Checked inside the callback, so UserData.Team must already hold the requested team
			// when the reply is handled.
			ASSERT(UserData.Instance.Team == team, "Change Team Num Team Error");
			end = true;
		});
		
		while(!end)
		yield return null;
	}

    
	/// <summary>
	/// Buys type 1 once and checks only the reply flag, without comparing UserData.
	/// </summary>
	IEnumerator Gacha()
	{
		bool end = false;
		NetworkManager.BuyGacha(1, delegate(Protocol p) 
				{
			MSGSM_SHOP_BUY_GOTCHA msg = p as MSGSM_SHOP_BUY_GOTCHA;
			ASSERT(msg != null && msg.MSGHeader.bResult, "Fail Buy Gacha");
			end = true;
		});
		
		while(!end) yield return true;
	}
	
	IEnumerator TestGacha()
	{
		DebugEx.Log("Test Buy Gacha");
		bool end = false;

        end = false;
        // Card count and cash are snapshotted right before each purchase. Type 1 must add one card
        // for 5 cash, and type 3 must add eleven cards for 50 cash.
        int cardCount = UserData.Instance.Cards.Count;
        int cash = UserData.Instance.Cash;
        NetworkManager.BuyGacha(1, delegate(Protocol p)
		{
			MSGSM_SHOP_BUY_GOTCHA msg = p as MSGSM_SHOP_BUY_GOTCHA;
			ASSERT(msg != null && msg.MSGHeader.bResult, "Fail Buy Gacha");
            ASSERT(UserData.Instance.Cards.Count == cardCount + 1, "BuyGacha 1 CardCount Error");
            ASSERT(UserData.Instance.Cash == cash - 5, "BuyGacha 1 Cash Error");
			end = true;
		});
		while(!end) yield return true;
		end = false;

        // The snapshot is taken again after the first purchase, so the second check measures only
        // its own change.
        cardCount = UserData.Instance.Cards.Count;
        cash = UserData.Instance.Cash;
        NetworkManager.BuyGacha(3, delegate(Protocol p)
		{
			MSGSM_SHOP_BUY_GOTCHA msg = p as MSGSM_SHOP_BUY_GOTCHA;
			ASSERT(msg != null && msg.MSGHeader.bResult, "Fail Buy Gacha");
            ASSERT(UserData.Instance.Cards.Count == cardCount + 11, "BuyGacha 11 CardCount Error");
            ASSERT(UserData.Instance.Cash == cash - 50, "BuyGacha 11 Cash Error");
			end = true;
		});
		while(!end) yield return true;
	}

	IEnumerator TestGachaProbability()
	{

		DebugEx.Log("Test Gacha Probability");
		bool end = false;
		// Logs in a new NewID account inline before any sampling starts.
		NetworkManager.Login(NewID.ToString(), string.Empty, delegate(Protocol p) 
		{
			MSGSM_Login msg = p as MSGSM_Login;
			ASSERT(msg != null && msg.MSGHeader.bResult, "Fail Login");
			end = true;
		});
		
		while (!end) yield return null;
		
		
		end = true;
		
		while(!end)
		yield return true;
		


		// Sends 100 batches of 20 type-3 purchases each. A batch's requests go out together, and
		// the next batch starts only after all 20 replies are counted.
		int repeat1 = 100;
		int repeat2 = 20;
		NetworkManager.ShowLog = false;
		for (int j = 0; j < repeat1; j++)
		{
			

			// endCount is declared inside each batch, so each batch's callbacks update only their
			// own counter.
			int endCount = 0;
			for (int i = 0; i < repeat2; i++)
			{
				NetworkManager.BuyGacha(3, delegate(Protocol p) 
				{
					MSGSM_SHOP_BUY_GOTCHA msg = p as MSGSM_SHOP_BUY_GOTCHA;
					ASSERT(msg != null && msg.MSGHeader.bResult, "Fail Buy Gacha");
					endCount++;
				});
			}
			
			while(endCount < repeat2)
			yield return null;

			DebugEx.Log(j);
		}
		var dic = new Dictionary<int, int> ();
		// The tally covers every card in the inventory after the batches, so any cards held before
		// the purchases are counted too.
		foreach(var card in UserData.Instance.Cards)
		{
			if(dic.ContainsKey(card.cardInfoIdx) )
			{
				dic[card.cardInfoIdx] = dic[card.cardInfoIdx] + 1;
			}
			else
			{
				dic.Add(card.cardInfoIdx, 1);
			}
		}
		int Count = UserData.Instance.Cards.Count;
		StringBuilder sb = new StringBuilder();
        // Keys are sorted ascending so the report lists card info indexes in numeric order.
        var keys = new List<int>(dic.Keys);
        keys.Sort();
        foreach (var i in keys)
		{
			// Prints each card info index with its share of the whole inventory, as a zero-padded
			// percentage with two decimals. For example, 55 of 1100 cards prints "05.00%".
			sb.Append(String.Format("{0} : {1:00.00}%\n", i, ((float)dic[i])/(float)Count * 100f) );
		}
		DebugEx.Log(sb.ToString());
	}

	IEnumerator TestBuyInventory()
	{
		DebugEx.Log("Test Buy Inventory");
		yield return StartCoroutine(CheckLogin());
		bool end = false;
		NetworkManager.BuyInventory(delegate(Protocol p) 
		{
			MSGSM_SHOP_BUY_ITEM msg = p as MSGSM_SHOP_BUY_ITEM;
			ASSERT(msg != null && msg.MSGHeader.bResult, "Fail Buy Inventory");
			end = true;
		});
		
		while(!end) yield return true;

		// Exactly one item is expected after the purchase, so the account must start with no
		// items. That item is then used once.
		ASSERT(UserData.Instance.Items.Count == 1, "Shop Item Count Error");

		end = false;
		NetworkManager.UseItem(UserData.Instance.Items[0].Idx, 1, delegate(Protocol p)
		{
			MSGSM_Use_Item msg = p as MSGSM_Use_Item;
			ASSERT(msg != null && msg.MSGHeader.bResult, "Fail Use Item");
			end = true;
		});
		
		while(!end) yield return true;
	}
	
	IEnumerator TestBuyStamina()
	{
		DebugEx.Log("Test Buy Stamina");
		yield return StartCoroutine(CheckLogin());
		// A game is started on mission 0 before stamina is bought. Afterwards exactly one item
		// must exist, and it is used once.
		yield return StartCoroutine(GameStart(0));
		bool end = false;

        NetworkManager.BuyStamina(false, delegate(Protocol p)
        {
            MSGSM_SHOP_BUY_ITEM msg = p as MSGSM_SHOP_BUY_ITEM;
            ASSERT(msg != null && msg.MSGHeader.bResult, "Fail Buy Stamina");
            end = true;
        });

        while (!end) yield return true;

        ASSERT(UserData.Instance.Items.Count == 1, "Shop Item Count Error");

        end = false;
        NetworkManager.UseItem(UserData.Instance.Items[0].Idx, 1, delegate(Protocol p)
        {
            MSGSM_Use_Item msg = p as MSGSM_Use_Item;
            ASSERT(msg != null && msg.MSGHeader.bResult, "Fail Use Item");
            end = true;
        });

        while (!end) yield return true;
    }

	IEnumerator BuyItem(int idx)
	{
		DebugEx.Log("Test Buy Item");
		bool end = false;
		NetworkManager.BuyItem(idx, false, delegate(Protocol p) 
		              {
			MSGSM_SHOP_BUY_ITEM msg = p as MSGSM_SHOP_BUY_ITEM;
			ASSERT(msg != null && msg.MSGHeader.bResult, "Fail Buy Item");
			end = true;
		});
		
		while(!end) yield return null;
		
		end = false;
		// The use step takes whichever item is first in UserData.Items, with a count of 1.
		NetworkManager.UseItem(UserData.Instance.Items[0].Idx, 1, delegate(Protocol p)
		{
			MSGSM_Use_Item msg = p as MSGSM_Use_Item;
			ASSERT(msg != null && msg.MSGHeader.bResult, "Fail Use Item");
			end = true;
		});
		
		while(!end) yield return null;
	}

	IEnumerator TestStamina()
	{
		DebugEx.Log("Test Stamina");
		yield return StartCoroutine(TestLogin());
		// A new NewID account is expected to start at rank 1 with full stamina.
		ASSERT(UserData.Instance.Rank == 1, "Rank Error");
		ASSERT(UserData.Instance.StaminaNow == UserData.Instance.StaminaMax, "Stamina Error");
		var mission = GameData.missions.GetMission(1, 1);
		bool end = false;
		int staminaBefore = UserData.Instance.StaminaNow;
		NetworkManager.GameStart(mission.nIdx, new List<int>(), 0, delegate(Protocol p) 
		          {
			MSGSM_GAME_START msg = p as MSGSM_GAME_START;
			ASSERT(msg != null && msg.MSGHeader.bResult, "Fail Game Start");
			ASSERT(UserData.Instance.StaminaNow == staminaBefore - mission.nNeedSTP, "Used Stamina Error");
			// After mission (1,1) starts, stamina must fall by its nNeedSTP, and StaminaRemainTime
			// must lie strictly between 290 and 310.
			ASSERT(UserData.Instance.StaminaRemainTime < 310, "Stamin Remain Time Error. Time : " + UserData.Instance.StaminaRemainTime);
			ASSERT(UserData.Instance.StaminaRemainTime > 290, "Stamin Remain Time Error. Time : " + UserData.Instance.StaminaRemainTime);
			end = true;
		});
		
		while(!end) yield return null;
		
	}

	IEnumerator TestGiftTake(int giftIdx)
	{
		DebugEx.Log("Test Gift");
		bool end = false;
		NetworkManager.GiftTake(giftIdx, delegate(Protocol p)
		{
			MSGSM_Gift_Take msg = p as MSGSM_Gift_Take;
			ASSERT(msg != null && msg.MSGHeader.bResult, "Fail Gift Take");
			end = true;
		});
		while(!end) yield return null;
	}

	IEnumerator TestReqAchivemenet ()
	{
		DebugEx.Log("Test Req Achivement");
		bool end = false;
		NetworkManager.ReqAchievement(1, 37, delegate(Protocol p)
		              {
			MSGSM_Req_Achievement msg = p as MSGSM_Req_Achievement;
			ASSERT(msg != null && msg.MSGHeader.bResult, "Fail Req Achiemenet");
			end = true;
		});
		
		while(!end) yield return null;
	}
	IEnumerator TestSetPlayerTitle(int titleIdx)
	{
		DebugEx.Log("Test Set Player title");
		bool end = false;
		NetworkManager.SetPlayerTitle(titleIdx, delegate(Protocol p) 
		              {
			MSGSM_Set_PlayerTitle msg = p as MSGSM_Set_PlayerTitle;
			ASSERT(msg != null && msg.MSGHeader.bResult, "Fail Set Player Title");
			end = true;
		});
		
		while(!end) yield return null;
	}

	IEnumerator TestNote()
	{
		DebugEx.Log("Test Note Send/Get");


		// The sender takes the first NewID and the receiver takes the second.
		int sendID = NewID;
		int getID = NewID;
		// DateTime.Now makes the message text differ from run to run.
		string msg = "Test Note Message at : " + DateTime.Now;

		int getIdx = 0;


		bool end = false;

		// The receiver logs in first only to read its nIdx from the reply, because NoteSend
		// addresses the note by that index.
		NetworkManager.Login(getID.ToString(), string.Empty, delegate(Protocol p)
        {
            MSGSM_Login msgL = p as MSGSM_Login;
            ASSERT(msgL != null && msgL.MSGHeader.bResult, "Note Test Login 1 Failed");


            getIdx = msgL.m_Data.m_PCInfo.nIdx;

            end = true;
		});
		while(!end)
		yield return null;
		
		
		
		end = false;
		NetworkManager.Login(sendID.ToString(), string.Empty, delegate(Protocol p) 
		{
			MSGSM_Login msg2 = p as MSGSM_Login;
			ASSERT(msg2 != null && msg2.MSGHeader.bResult, "Note Test Login 2 Failed");
			end = true;
		});
		while(!end)
		yield return null;
		
		
		end = false;
		// Sent while the sender's session is active, with string.Empty as the second argument.
		NetworkManager.NoteSend(getIdx, string.Empty, msg, delegate(Protocol p) 
		{
			MSGSM_NOTE_SEND msg3 = p as MSGSM_NOTE_SEND;
			ASSERT(msg3 != null && msg3.MSGHeader.bResult, "Failed Note Send");


			end = true;
		});
		while(!end) yield return null;


        end = false;
        // The receiver logs in again so that NoteGet below reads the receiver's notes rather than
        // the sender's.
        NetworkManager.Login(getID.ToString(), string.Empty, delegate(Protocol p)
        {
            MSGSM_Login msgL = p as MSGSM_Login;
            ASSERT(msgL != null && msgL.MSGHeader.bResult, "Note Test Login 3 Failed");
       


            end = true;
        });
        while (!end)
            yield return null;



		
		
		end = false;
		NetworkManager.NoteGet(delegate(Protocol p) 
		{
			MSGSM_NOTE_GET msg4 = p as MSGSM_NOTE_GET;
			ASSERT(msg4 != null && msg4.MSGHeader.bResult, "Failed Note Get");
			end = true;
		});
		while(!end) yield return null;   

	}
	/// <summary>
	/// Runs each listed test in turn, awaiting each one: system message, version, server info, a
	/// fresh login, mission starts, deck set, evolution, gacha, and finally the stamina check,
	/// which logs in yet another new account.
	/// </summary>
	IEnumerator TestAll() 
	{
		NetworkManager.ShowLog = true;

        yield return StartCoroutine(TestSystemMsg());
        yield return StartCoroutine(TestVersion());
        yield return StartCoroutine(TestServerInfo());
        yield return StartCoroutine(TestLogin());

        yield return StartCoroutine(TestGameStart());
        yield return StartCoroutine(TestCardzSet());
        yield return StartCoroutine(TestCardEvolve());
        yield return StartCoroutine(TestGacha());

        yield return StartCoroutine(TestStamina());
        yield return null;
	}

	IEnumerator SetRaidInfo()
	{
		DebugEx.Log("Set Raid Info");

		bool end = false;
		Dictionary<string, _RaidInfo> raidInfo = null;
		// Fetches raid info with argument 1. If the reply carries a dictionary, it is sent back
		// unchanged through GMUpdateRaidInfo.
		NetworkManager.GMGetRaidInfo( 1, delegate(Protocol p) 
		{
			MSGSM_GM_GetRaidInfo msg = p as MSGSM_GM_GetRaidInfo;
			ASSERT(msg != null && msg.MSGHeader.bResult, "Get Raid Info From Google Sheet Failed");
			raidInfo = msg.m_Data.RaidInfo;
			end = true;
		});
		while(!end) 
			yield return null;

		// A null dictionary ends the coroutine after logging, so no update request is sent.
		if(raidInfo == null)
		{
			DebugEx.LogError("Raid Info Null");
			yield break;	
		}

		end = false;
		NetworkManager.GMUpdateRaidInfo(raidInfo, delegate(Protocol p) 
		{
			MSGSM_GM_UpdateRaidInfo msg = p as MSGSM_GM_UpdateRaidInfo;
			ASSERT(msg != null && msg.MSGHeader.bResult, "Update Raid Info Failed");
			end = true;
		});
		while(!end) 
			yield return null;
	}

	IEnumerator GetRaidInfo()
	{
		DebugEx.Log("Get Raid Info");
		
		bool end = false;
		// Fetches with argument 0 and checks only the reply flag; the returned data is not kept.
		NetworkManager.GMGetRaidInfo( 0, delegate(Protocol p) 
		{
			MSGSM_GM_GetRaidInfo msg = p as MSGSM_GM_GetRaidInfo;
			ASSERT(msg != null && msg.MSGHeader.bResult, "Get Raid Info Failed");
			end = true;
		});
		while(!end) 
			yield return null;
		
	}

	IEnumerator SetRVRInfo()
	{
		DebugEx.Log("Set RVR Info");
		
		bool end = false;
		Dictionary<string, _RVRInfo> RVRInfo = null;
		// Mirrors SetRaidInfo: fetch with argument 1, then send the returned dictionary back
		// through GMUpdateRVRInfo.
		NetworkManager.GMGetRVRInfo( 1, delegate(Protocol p) 
		{
			MSGSM_GM_GetRVRInfo msg = p as MSGSM_GM_GetRVRInfo;
			ASSERT(msg != null && msg.MSGHeader.bResult, "Get RVR Info From Google Sheet Failed");
			RVRInfo = msg.m_Data.RVRInfo;
			end = true;
		});
		while(!end) 
			yield return null;
		
		// A null dictionary stops here, so GMUpdateRVRInfo is never called with null.
		if(RVRInfo == null)
		{
			DebugEx.LogError("RVR Info Null");
			yield break;	
		}
		
		end = false;
		NetworkManager.GMUpdateRVRInfo(RVRInfo, delegate(Protocol p) 
		{
			MSGSM_GM_UpdateRVRInfo msg = p as MSGSM_GM_UpdateRVRInfo;
			ASSERT(msg != null && msg.MSGHeader.bResult, "Update RVR Info Failed");
			end = true;
		});
		while(!end) 
			yield return null;
	}
	
	IEnumerator GetRVRInfo()
	{
		DebugEx.Log("Get RVR Info");
		
		bool end = false;
		// Uses argument 1, like SetRVRInfo, but checks only the reply flag.
		NetworkManager.GMGetRVRInfo( 1, delegate(Protocol p) 
		                            {
			MSGSM_GM_GetRVRInfo msg = p as MSGSM_GM_GetRVRInfo;
			ASSERT(msg != null && msg.MSGHeader.bResult, "Get RVR Info Failed");
			end = true;
		});
		while(!end) 
			yield return null;
		
	}

	IEnumerator DevGiftAdd()
	{
        // CheckLogin runs first, so the gift request always has an account behind it.
        yield return StartCoroutine(CheckLogin());
		DebugEx.Log("Dev Gift Add");
		
		bool end = false;
		NetworkManager.DevGiftAdd(delegate(Protocol p) 
		                             {
			MSGSM_Dev_Gift_Add msg = p as MSGSM_Dev_Gift_Add;
			ASSERT(msg != null && msg.MSGHeader.bResult, "Dev Gift Add Failed");
			end = true;
		});
		while(!end) 
			yield return null;
	}

	IEnumerator TestGetSpecialMissionInfo()
	{
		DebugEx.Log("Test Get SpecialMissionInfo");
		
		bool end = false;
		NetworkManager.GMGetSpecialMissionInfo(delegate(Protocol p) 
		                             {
			MSGSM_GM_GetSpecialMissionInfo msg = p as MSGSM_GM_GetSpecialMissionInfo;
			ASSERT(msg != null && msg.MSGHeader.bResult, "Dev Gift Add Failed");
			end = true;
		});
		while(!end) 
			yield return null;
	}

    IEnumerator TestDevClientBugReport()
    {
		DebugEx.Log("Test Client Bug Report");
        // Sent without a callback, so the coroutine yields one frame and ends.
        NetworkManager.DevClientBugReport("test report message");
			yield return null;
    }

	IEnumerator TestGetLoginEventInfo()
	{
		DebugEx.Log("Test Get LoginEventInfo");
		
		bool end = false;

		NetworkManager.GMGetLoginEventInfo(delegate(Protocol p) 
		                             {
			MSGSM_GM_GetLoginEventInfo msg = p as MSGSM_GM_GetLoginEventInfo;
			ASSERT(msg != null && msg.MSGHeader.bResult, "Get Login Event Info Failed");
			end = true;
		});
		while(!end) 
			yield return null;
	}


	IEnumerator TestGetRaidInfo()
	{
		DebugEx.Log("Test Get RaidInfo");
		
		bool end = false;
		NetworkManager.GMGetRaidInfo(0, delegate(Protocol p) 
		                             {
			MSGSM_GM_GetRaidInfo msg = p as MSGSM_GM_GetRaidInfo;
			ASSERT(msg != null && msg.MSGHeader.bResult, "Get Raid Info Failed");
			end = true;
		});
		while(!end) 
			yield return null;
	}

	IEnumerator TestGetTriggerPopupInfo()
	{
		DebugEx.Log("Test TriggerPopup Info");
		
		bool end = false;
		NetworkManager.GetTriggerPopupInfo(delegate(Protocol p) 
		                             {
			MSGSM_Trigger_Popup msg = p as MSGSM_Trigger_Popup;
			ASSERT(msg != null && msg.MSGHeader.bResult, "Get Trigger Popup Info Failed");
			end = true;
		});
		while(!end) 
			yield return null;
	}

	IEnumerator TestChallengeInfo()
	{
		DebugEx.Log("test ChallengeInfo");
		bool end = false;
        NetworkManager.ChallengeInfo(delegate(Protocol p)
		              {
            MSGSM_ChallengeMission_Info msg = p as MSGSM_ChallengeMission_Info;
			ASSERT(msg != null && msg.MSGHeader.bResult, "GetC Challenge Info Failed");
			end = true;
		});
		while(!end) 
			yield return null;
	}

	IEnumerator TestChat()
	{
		DebugEx.Log("test chat");
		
		bool end = false;
		// Sends the chat text with 3 and -1 as the other arguments, and checks only the reply
		// flag.
		NetworkManager.ChatSend("test chat", 3, -1, delegate(Protocol p) 
		              {
			MSGSM_CHAT_SEND msg = p as MSGSM_CHAT_SEND;
			ASSERT(msg != null && msg.MSGHeader.bResult, "Chat Send Failed");
			end = true;
		});
		while(!end) 
			yield return null;
	}
	



	IEnumerator TestRank(string key)
	{
		DebugEx.Log("test rank");
		
		bool end = false;
		NetworkManager.Rank(key, delegate(Protocol p) 
		              {
			MSGSM_Rank msg = p as MSGSM_Rank;
			ASSERT(msg != null && msg.MSGHeader.bResult, "Rank Failed");
			end = true;
		});
		while(!end) 
			yield return null;
	}

	IEnumerator TestUpdateRank(string key, int score)
	{
		DebugEx.Log("test update rank");
		
		bool end = false;
		NetworkManager.UpdateRank(key, score, delegate(Protocol p) 
		                    {
			MSGSM_Update_Rank msg = p as MSGSM_Update_Rank;
			ASSERT(msg != null && msg.MSGHeader.bResult, "Update Rank Failed");
			end = true;
		});
		while(!end) 
			yield return null;
	}

	IEnumerator TestGirl()
	{
		DebugEx.Log("test girl");
		
		bool end = false;


        // One _Girl object is reused for every update, so each later request also carries the
        // favor, date and event entries set before it.
        _Girl girl = new _Girl();
		girl.nFavor = 3;

		NetworkManager.UpdateGirl(0, 0, 0, false, girl, delegate(Protocol p) 
		                          {
			MSGSM_Update_Girl msg = p as MSGSM_Update_Girl;
			ASSERT(msg != null && msg.MSGHeader.bResult, "Update Girl Failed");
			end = true;
		});
		while(!end)
			yield return null;
		
        // Adds a date entry under key "nIdx3" at location 3 and sets the last location to match,
        // before the second update.
        _GirlDate date = new _GirlDate();
		date.nLocationIdx = 3;
		date.nCount = 1;
		girl.GirlDate.Add("nIdx3", date);
        girl.nLastLocationIdx = 3;

		
		end = false;
		NetworkManager.UpdateGirl(0, 1, 0, false, girl, delegate(Protocol p) 
		                          {
			MSGSM_Update_Girl msg = p as MSGSM_Update_Girl;
			ASSERT(msg != null && msg.MSGHeader.bResult, "Update Girl Failed");
			end = true;
		});
		while(!end)
			yield return null;

        // A game result for mission 0 with grade 1 is reported between the date update and the
        // event updates.
        yield return StartCoroutine(GameResult(0, 1));

		_GirlEvent e = new _GirlEvent();
		e.nEventIdx = 2;
		e.nCount = 1;
		girl.GirlEvent.Add("nIdx2", e);
        girl.nLastEventIdx = 2;

		end = false;
		// The last two updates differ only in the third argument, 4000 and then 10000, and both
		// carry the event entry under key "nIdx2".
		NetworkManager.UpdateGirl(0, 0, 4000, false, girl, delegate(Protocol p) 
		                          {
			MSGSM_Update_Girl msg = p as MSGSM_Update_Girl;
			ASSERT(msg != null && msg.MSGHeader.bResult, "Update Girl Failed");
			end = true;
		});
		while(!end) 
			yield return null;

        end = false;
		NetworkManager.UpdateGirl(0, 0, 10000, false, girl, delegate(Protocol p) 
							  {
			MSGSM_Update_Girl msg = p as MSGSM_Update_Girl;
			ASSERT(msg != null && msg.MSGHeader.bResult, "Update Girl Failed");
			end = true;
		});
		while(!end) 
			yield return null;
		
	}

	IEnumerator TestGirlCooltime()
	{
		DebugEx.Log("test girl");
		
		bool end = false;
        _Girl girl = new _Girl();
		girl.nFavor = 3;
		// Follows the same steps as TestGirl with the fourth argument true. The first two updates
		// use favor 3 and the last two use favor 5.
		NetworkManager.UpdateGirl(0, 0, 0, true, girl, delegate(Protocol p) 
		                          {
			MSGSM_Update_Girl msg = p as MSGSM_Update_Girl;
			ASSERT(msg != null && msg.MSGHeader.bResult, "Update Girl Failed");
			end = true;
		});
		while(!end)
			yield return null;
		
        _GirlDate date = new _GirlDate();
		date.nLocationIdx = 3;
		date.nCount = 1;
		girl.GirlDate.Add("nIdx3", date);
        girl.nLastLocationIdx = 3;
		
		
		end = false;
		NetworkManager.UpdateGirl(0, 1, 0, true, girl, delegate(Protocol p) 
		                          {
			MSGSM_Update_Girl msg = p as MSGSM_Update_Girl;
			ASSERT(msg != null && msg.MSGHeader.bResult, "Update Girl Failed");
			end = true;
		});
		while(!end)
			yield return null;
		
		
		// Favor is raised on the same object, so the repeated pair of updates also resends the
		// date entry added earlier.
		girl.nFavor = 5;
		end = false;
		NetworkManager.UpdateGirl(0, 0, 0, true, girl, delegate(Protocol p) 
		                          {
			MSGSM_Update_Girl msg = p as MSGSM_Update_Girl;
			ASSERT(msg != null && msg.MSGHeader.bResult, "Update Girl Failed");
			end = true;
		});
		while(!end)
			yield return null;
		

		end = false;
		NetworkManager.UpdateGirl(0, 1, 0, true, girl, delegate(Protocol p) 
		                          {
			MSGSM_Update_Girl msg = p as MSGSM_Update_Girl;
			ASSERT(msg != null && msg.MSGHeader.bResult, "Update Girl Failed");
			end = true;
		});
		while(!end)
			yield return null;
		
        // The closing GameStart has an empty callback and is not awaited, so the coroutine ends as
        // soon as the request is sent.
        NetworkManager.GameStart(0, new List<int>(), 0, delegate(Protocol p)
                                 {
		});
	}

	IEnumerator TestGirlPresent()
	{
        bool end = false;
        // A game result for mission 0 with grade 1 is reported first. Then presents 1 and 9 are
        // bought one after the other.
        yield return StartCoroutine(GameResult(0, 1));
        NetworkManager.PresentGirl(1, delegate(Protocol p)
		              {
            MSGSM_Shop_Buy_Girl_Present msg = p as MSGSM_Shop_Buy_Girl_Present;
			ASSERT(msg != null && msg.MSGHeader.bResult, "Present Girl Failed");
			end = true;
		});
		while(!end) yield return null;

        end = false;
        NetworkManager.PresentGirl(9, delegate(Protocol p)
        {
            MSGSM_Shop_Buy_Girl_Present msg = p as MSGSM_Shop_Buy_Girl_Present;
            ASSERT(msg != null && msg.MSGHeader.bResult, "Present Girl Failed");
            end = true;
        });
        while (!end) yield return null;
	}

    IEnumerator TestBuyGhem(int idx)
    {
        bool end = false;
        NetworkManager.BuyGhem(idx, delegate(Protocol p)
        {
            MSGSM_Shop_Buy_Ghem msg = p as MSGSM_Shop_Buy_Ghem;
            ASSERT(msg != null && msg.MSGHeader.bResult, "Buy Ghem Failed");
            end = true;
        });
        while (!end) yield return null;
    }

	IEnumerator TestGetAchievement()
	{
		bool end = false;
		NetworkManager.GetAchievementInfo(delegate(Protocol p) 
		                                  {
			MSGSM_GetAchievementInfoz msg = p as MSGSM_GetAchievementInfoz;
			ASSERT(msg != null && msg.MSGHeader.bResult, "Get Achievement Failed");
			end = true;
		});
		while(!end)
			yield return null;
	}
    
	IEnumerator TestExplore()
	{
		bool end = false;
		// Starts exploration 0 with the first card's inventory index, so at least one card must be
		// held. It is then ended with false once the start reply arrives.
		NetworkManager.ExploreStart(0, UserData.Instance.Cards[0].invenIdx, 1, delegate(Protocol p) 
		                            {
			MSGSM_Explore_Start msg = p as MSGSM_Explore_Start;
			ASSERT(msg != null && msg.MSGHeader.bResult, "Explore Start Failed");
			end = true;

		});
		while(!end)
			yield return null;
		
		end = false;
		NetworkManager.ExploreEnd(0, false, delegate(Protocol p) 
		                          {
			MSGSM_Explore_End msg = p as MSGSM_Explore_End;
			ASSERT(msg != null && msg.MSGHeader.bResult, "Explore End Failed");
            end = true;
		});
        while (!end)
            yield return null;
	}

	IEnumerator TestPVP()
	{
        // The shared m_PVPMission is filled in here and passed to both requests, so PVPResult
        // reports on the same mission that PVPStart began.
        m_PVPMission.nIdx = 177;
        m_PVPMission._id = "GUS_MS_777";
        m_PVPMission.nScore = 0;
        m_PVPMission.nPVPType = 0;

        bool end = false;
        
        NetworkManager.PVPStart(m_PVPMission, new List<int>(), delegate(Protocol p)
		              {
			MSGSM_PVP_Start msg = p as MSGSM_PVP_Start;
			ASSERT(msg != null && msg.MSGHeader.bResult, "PVPStart Failed");
			end = true;

		});
		while(!end)
			yield return null;

        end = false;
        // Sent only after the start reply has arrived, with 0 as the second argument.
        NetworkManager.PVPResult(m_PVPMission, 0, delegate(Protocol p)
		              {
			MSGSM_PVP_Result msg = p as MSGSM_PVP_Result;
			ASSERT(msg != null && msg.MSGHeader.bResult, "PVPResult Failed");
			end = true;

		});
        while (!end)
            yield return null;
        
	}

	IEnumerator TestVIP(int point)
	{
		bool end = false;
		while(!end)
			yield return null;
	}

	void ASSERT(bool b, string message)
	{
		// Only logs the message when the condition is false. It never throws or returns early, so
		// callers continue and still set their completion flags.
		if(!b)
		{
			DebugEx.LogError(message);
		}
	}
}
