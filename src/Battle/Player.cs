// The game's player craft: owns the PlayerController (moved each frame), holds the flying
// plane, its launcher, passive values and sub weapon, takes enemy hits (shield and invincibility first),
// switches to a live plane or offers a continue when its plane is down, picks up items and coins, and
// ends the mission.
using UnityEngine;

public class Player : MonoBehaviour
{
	//! Sub weapon of the flying plane: after a sub-weapon pickup it fires `level` shots every interval
	public class SubWeaponLauncher : MonoBehaviour
	{
		public float interval = 1.5f;

		PlayerPlaneData planeData;
		SubWeapon weapon = SubWeapon.None;
		int level;
		float time;

		public void SetInfo(PlayerPlaneData planeData)
		{
			this.planeData = planeData;
		}

		public void Play(SubWeapon weapon)
		{
			this.weapon = weapon;
			time = 0f;
		}

		public void SetLevel(int level)
		{
			this.level = level;
		}

		void Update()
		{
			if (weapon == SubWeapon.None || level <= 0 || planeData == null || Player.Instance.NowPause) return;
			time -= Time.deltaTime;
			if (time > 0f) return;
			time += interval;
			Transform prefab = weapon == SubWeapon.Laser ? GlobalVariables.Instance.Missile2() : GlobalVariables.Instance.Missile(planeData);
			float damage = Player.Instance.playerPlane.Damage * (ItemManager.Instance != null ? ItemManager.Instance.SubWeaponPowerUp : 1f);
			for (int i = 0; i < level; i++)
			{
				Transform tm = PoolManager.Pools[ReadOnlyValues.BULLET_POOL_NAME].Spawn(prefab, transform.position, Quaternion.identity);
				Bullet bullet = tm.GetComponent<Bullet>();
				bullet.SetSpeed(2f, 4f);
				bullet.SetDirection(new Vector3((i - (level - 1) / 2f) * 0.3f, 0, -1f));
				bullet.damage = damage;
			}
		}
	}

	static readonly float MagnetTime = 10f;
	static readonly float ShieldItemTime = 5f;
	static readonly float BombRunTime = 5f;

	public static Player Instance { get; private set; }

	public GameObject ShieldObj;
	public SubWeaponLauncher WeaponLauncher;
	public PlayerWingTrail wingTrail;

	public PlayerBulletLauncher bulletLauncher { get; set; }
	public PlayerPlane playerPlane { get; set; }
	public PlayerPlaneData.PassiveValues Passive { get; set; }
	public bool NowPause { get; private set; }
	public int Coin { get; private set; }

	public bool OnMagnet { get { return magnetTime > 0f; } }
	public Vector3 Position { get { return transform.position; } }
	public Elemental elemental { get { return playerPlane.elemental; } }
	public int elementalSubType { get { return playerPlane.PlaneData.BulletStyle; } }
	public float PassiveAllDamageRatio { get { return Passive != null ? 1f + Passive.AllDamage : 1f; } }

	PlayerController controller;
	int maxHP;
	float shieldTime;		// > 0: timed shield; the item shield (no timer) breaks on its first hit
	float invincibleTime;
	float magnetTime;
	bool clear;

	void Awake()
	{
		Instance = this;
		controller = new PlayerController(transform);
	}

	void OnDestroy()
	{
		Instance = null;
	}

	void Update()
	{
		float dt = Time.deltaTime;
		// The controller has its own pause, so the tutorial can give back control while the player is paused.
		controller.Update(dt);
		if (NowPause) return;

		if (shieldTime > 0f)
		{
			shieldTime -= dt;
			if (shieldTime <= 0f) ShieldObj.SetActive(false);
		}
		invincibleTime -= dt;
		magnetTime -= dt;
	}

	public void Pause()
	{
		NowPause = true;
		controller.Pause();
	}

	//! Also starts the flying plane's gun (its launcher's own Start stops it) while the plane lives and the mission runs
	public void Resume()
	{
		NowPause = false;
		controller.Resume();
		if (bulletLauncher != null && !clear && !IsDead()) bulletLauncher.Play();
	}

	public void ResumeController()
	{
		controller.Resume();
	}

	public void ResetPosition()
	{
		controller.ResetPosition();
	}

	public void SetHP(int cur, int max)
	{
		maxHP = max;
		GameUI.Instance.SetHP(cur, max);
	}

	public void SetWingTrail(PlayerPlane plane)
	{
		wingTrail.SetTarget(plane.transform);
		wingTrail.Enable();
	}

	//! The newly selected plane starts firing
	public void Changed()
	{
		bulletLauncher.Play();
	}

	public void ShieldOn(float time)
	{
		shieldTime = time;
		ShieldObj.SetActive(true);
	}

	//! Invincible through the bomb run while the plane loops away
	public void LoopEvasion()
	{
		invincibleTime = BombRunTime;
	}

	public bool IsClear()
	{
		return clear;
	}

	public bool IsDead()
	{
		return playerPlane == null || playerPlane.CurHP <= 0;
	}

	/// <summary>
	/// An active shield takes the hit instead (the item shield breaks on it). Otherwise the plane loses
	/// the damage; at 0 HP another live plane takes over, or the continue offer shows when none is left.
	/// </summary>
	public void Damaged(float damage, Elemental elemental)
	{
		if (clear || NowPause || IsDead()) return;
		if (ShieldObj.activeSelf)
		{
			if (shieldTime <= 0f) ShieldObj.SetActive(false);
			return;
		}
		if (invincibleTime > 0f) return;

		playerPlane.CurHP = Mathf.Max(0, playerPlane.CurHP - Mathf.Max(1, Mathf.RoundToInt(damage)));
		SetHP(playerPlane.CurHP, maxHP);
		GlobalVariables.SpawnEffect(GlobalVariables.Instance.HitEffect(), transform.position);
		if (playerPlane.CurHP > 0) return;

		bulletLauncher.Stop();
		PlayerPlanes.Instance.btns[PlayerPlanes.Instance.SelectedPlaneIdx].SetDie();
		if (PlayerPlanes.Instance.IsAllDieBeforeContinue())
			GameUI.Instance.ShowContinue();
		else
			PlayerPlanes.Instance.ChangeByForce();
	}

	//! The tutorial's scripted hit: the hit shows, no HP is lost
	public void DamagedForTutorial()
	{
		GlobalVariables.SpawnEffect(GlobalVariables.Instance.HitEffect(), transform.position);
		invincibleTime = 1f;
	}

	public void GetItem(ItemType type)
	{
		switch (type)
		{
			case ItemType.Bomb:
				if (!BombManager.Instance.IsRun())
					BombManager.Instance.Run(playerPlane.elemental);
				break;
			case ItemType.Levelup:
				bulletLauncher.LevelUp(1);
				break;
			case ItemType.SubWeapon:
				GetSubWeapon(1);
				break;
			case ItemType.Magnet:
				magnetTime = MagnetTime;
				break;
			case ItemType.Shield:
				ShieldOn(ShieldItemTime);
				break;
		}
	}

	public void GetSubWeapon(int level)
	{
		WeaponLauncher.SetLevel(level);
	}

	public void AddCoin(int point)
	{
		Coin += point;
		GameUI.Instance.SetCoin(Coin);
	}

	//! Patterns done (or raid over): stops firing and shows the result once
	public void EndMission()
	{
		if (clear) return;
		clear = true;
		bulletLauncher.Stop();
		GameUI.Instance.GameEnd(RaidManager.Instance != null ? RaidWon() : !IsDead());
	}

	//! A raid is won once its boss is down. RaidManager marks that in its own Update, which can come after the
	//! mission's end check of the same frame, so the wave's boss kill counts as well.
	bool RaidWon()
	{
		EnemyFormationWave wave = PatternManager.Instance.formationWave;
		return RaidManager.Instance.IsClear || (wave != null && wave.AllBossDead());
	}

	// Enemy fragments and enemy bodies hit the player; the fragment handles its own despawn.
	void OnTriggerEnter(Collider collider)
	{
		SplittedBullet bullet = collider.GetComponent<SplittedBullet>();
		if (bullet != null)
		{
			if (!clear && !NowPause) bullet.HitPlayer();
			return;
		}
		Enemy enemy = collider.GetComponent<Enemy>();
		if (enemy != null)
			Damaged(enemy.bulletDamage, enemy.elemental);
	}
}
