/*
 * Runs the client side of a raid boss fight. Init reads the mission time and boss HP, then asks
 * the server for room status; IsInit becomes true only when that reply succeeds, and Update does
 * nothing until then. Damage passed to Damaged adds to a score, and Update sends the unsent part
 * every ReqTerm seconds through SendDamage, which keeps one request in flight and queues any more.
 * Server replies can lower the local boss HP and refresh the score UI. Update also ends the
 * mission when the boss given to SetBoss dies or the mission timer runs out.
 */
using UnityEngine;

public class RaidManager : MonoBehaviour 
{
	public static RaidManager Instance { get; private set; }

	private static readonly float ReqTerm = 10;

	public int InitCurHP { get; private set; }
	public int MaxHP { get; private set; }
	public float CurHP { get; private set; }
	public static int currentDamage;
	public static float BossHP;
	private float missionTime;

	_RaidRoom raidRoom;

	private bool isClear = false;
	/// <summary>
	/// Counts down to the next damage send and is reset to ReqTerm each time it drops below zero.
	/// </summary>
	private float reqTime = 10;
	private bool sendNow = false;
	private int sendStack = 0;

	EnemyBase boss;

	void Awake()
	{
		Instance = this;
	}

	public bool IsInit { get; private set; }
	public _RaidRoom RaidRoom{
		get{ return raidRoom; }
	}

	/// <summary>
	/// 레이드 보스 이니셜라이즈.
	/// </summary>
	/// <param name="raidData">Raid data.</param>
	private float score = 0f;
	private int sendedScore = 0;

	public void Init(RaidInfozData raidData)
	{
		IsInit = false;

		missionTime = raidData.nMissionTime;

		MaxHP = raidData.nBossHP;

		score = 0;
		sendedScore = 0;
		reqTime = ReqTerm;
		isClear = false;

		InitCurHP = MaxHP;
		CurHP = InitCurHP;

		BossHP = CurHP;

		// CurHP is a float, so this is a fraction of MaxHP, not integer division.
		GameUI.Instance.RaidBossHPBar.SetHPBar(CurHP / MaxHP);

		NetworkManager.RaidReqStatus(GlobalVariables.Instance.RaidRoomIdx, delegate(Protocol p)
        {
			MSGSM_Raid_REQ_Status protocol = p as MSGSM_Raid_REQ_Status;
        	if(protocol == null || protocol.MSGHeader.bResult == false)
        		return;

			raidRoom = protocol.m_Data.RaidRoom;
			// Replaces the starting HP with the server's current boss HP, so the bar reflects
			// damage already done by others.
			InitCurHP = raidRoom.nCurrentBossHP;
			CurHP = InitCurHP;

			GameUI.Instance.RaidBossHPBar.SetHPBar(CurHP / MaxHP);
			UpdateRaidScoreUI();
			IsInit = true;
        });
	}

	void Start()
	{
		currentDamage = 0;
	}

	public bool IsClear
	{
		get { return isClear; }
	}

	void Update()
	{
		if(IsInit == false)
			return;

		reqTime -= Time.deltaTime;
		if(reqTime < 0)
		{
			reqTime = ReqTerm;
			// Truncation applies to the running total, so fractions carry over: score 125.7 with
			// 100 already sent gives 25, and sendedScore becomes 125.
			int damage = (int)score - sendedScore;
			if(damage > 0)
			{
				sendedScore += damage;
				SendDamage(damage);
				
				currentDamage =  sendedScore;
			}
		}

		if(boss != null)
		{
			// Takes the whole-number part of the boss HP from the live enemy each frame.
			CurHP = (int)boss.CurHP;

			GameUI.Instance.RaidBossHPBar.SetHPBar(CurHP / MaxHP);

			if(CurHP <= 0)
			{
				PatternManager.Instance.DespawnAllEnemiesExceptBoss(boss.gameObject);
				PatternManager.Instance.DespawnAllEnemyBullets();
				PatternManager.Instance.DespawnAllEnemySkills();
				
				PatternManager.Instance.SpawnStop();
				
				isClear = true;
			}
		}
		
		// EndMission waits until the boss object is deactivated, and clearing boss stops this from
		// running again.
		if (isClear == true && boss != null && boss.gameObject.activeSelf == false) {
			Player.Instance.EndMission();
			boss = null;
		}

		if( Player.Instance.NowPause == false)  {
			missionTime -= Time.deltaTime;
		}

		GameUI.Instance.SetTime((int)missionTime); 
		

		// On timeout the boss backs away along z at 0.5 units per second until z reaches -3.5,
		// then it is forcibly removed and the mission ends.
		if(missionTime <= 0 && boss != null)
		{
			EnemyPlanePhase planePhase = boss.GetComponent<EnemyPlanePhase>();

			if(planePhase != null)
				planePhase.Stop();

			EnemyBulletPhase bulletPhase = boss.GetComponent<EnemyBulletPhase>();
			if(bulletPhase != null)
				bulletPhase.Stop();

			if(boss.transform.position.z  > -3.5f)
				boss.transform.Translate(0, 0, Time.deltaTime*-0.5f);
			else{
				//보스 강제 철수 시킴
				
				boss.Despawn();
			
				PatternManager.Instance.DespawnAllEnemiesExceptBoss(boss.gameObject);
				PatternManager.Instance.DespawnAllEnemyBullets();
				PatternManager.Instance.DespawnAllEnemySkills();
				
				PatternManager.Instance.SpawnStop();

				Player.Instance.EndMission();
				boss = null;
				
			}
		}
	}

	public void SendDamage(int damage)
	{
		// Only one request runs at a time. Damage arriving meanwhile is added to sendStack and
		// sent after the reply.
		if(sendNow)
		{
			sendStack += damage;
			return;
		}
		
		sendNow = true;
		// Logs and popups are switched off for this request and turned back on in the callback.
		NetworkManager.ShowLog = false;
      	NetworkManager.ShowPopup = false;

		NetworkManager.RaidDamage(GlobalVariables.Instance.RaidRoomIdx, damage, delegate(Protocol p)
		{
			sendNow = false;
			NetworkManager.ShowLog = true;
        	NetworkManager.ShowPopup = true;
			
			MSGSM_Raid_Attack protocol = p as MSGSM_Raid_Attack;
			
		   	if(protocol == null || protocol.MSGHeader.bResult == false)
			{
		   		// Damage from a failed request is queued again, so the check below resends it.
		   		sendStack += damage;
			}
			else
			{
				raidRoom = protocol.m_Data.RaidRoom;
				BossHPSync();
				UpdateRaidScoreUI();
			}
			
			if(sendStack > 0)
			{
				// sendNow is already false here, so this call starts a new request at once. The
				// stack is cleared after it.
				SendDamage(sendStack);
				sendStack = 0;
			}
		});
	}

	void BossHPSync()
	{
		if(boss != null)
		{
			// Only lowers the local boss HP to the server value and never raises it.
			if(boss.CurHP > raidRoom.nCurrentBossHP)
			{
				boss.CurHP = raidRoom.nCurrentBossHP;

				CurHP = raidRoom.nCurrentBossHP;

				GameUI.Instance.RaidBossHPBar.SetHPBarByOthers(CurHP / MaxHP);
			}
		}
	}

	void UpdateRaidScoreUI()
    {
        GameUI.Instance.RaidScoreUI.UpdateUI(raidRoom, MaxHP);
    }

	public void SetBoss(EnemyBase boss)
	{
		this.boss = boss;
	}

	public void Damaged(float damage)
	{
		score += damage;
	}

	public float GetCurrentScore()
	{
		return score;
	}
}
