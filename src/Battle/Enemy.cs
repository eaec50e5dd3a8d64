// The game's enemy plane: flies its wave's Bezier curve (or straight down the screen), fires
// its BulletPattern children on their timers, takes damage from the player's bullets and bomb, and on
// death counts the kill, drops its items and goes back to the enemy pool.
using UnityEngine;

public class Enemy : EnemyBase
{
	public float speed = 0.5f;			// straight flight along +z when the wave gives no curve
	public float bulletDamage = 10f;
	public Transform[] dropItems = new Transform[0];
	public Transform hudDamage;			// pooled EnemyHUDDamage prefab ("HUD" pool)
	//! A boss's stand-in core collider that takes no hits of its own
	public bool IsDummy;

	//! A boss part still in the fight
	public bool IsOn { get { return gameObject.activeSelf && !Killed; } }

	Bezier2Player mover;
	BulletPattern[] patterns = new BulletPattern[0];
	float elapsed;

	public void Init(EnemyFormationWave wave, Bezier2Curve curve, Vector3 position, bool isBoss)
	{
		InitBase(wave, isBoss);
		elapsed = 0f;
		transform.position = position;
		mover = null;
		if (curve != null && curve.points.Count > 0)
		{
			mover = new Bezier2Player(curve, transform);
			mover.Init(position);
		}
		patterns = GetComponentsInChildren<BulletPattern>();
		for (int i = 0; i < patterns.Length; i++)
			patterns[i].ResetFire();

		if (isBoss)
		{
			if (PatternManager.Instance != null)
				PatternManager.Instance.PlayBossCutScene(enemyName, elemental, (int)bulletDamage);
			if (RaidManager.Instance != null)
				RaidManager.Instance.SetBoss(this);
		}
	}

	void Update()
	{
		if (Killed || Leaving || (PatternManager.Instance != null && PatternManager.Instance.NowPause)) return;
		float dt = Time.deltaTime;
		elapsed += dt;

		// An enemy that reaches the end of its path (or the bottom of the screen) leaves the wave
		// without a kill; a boss stays at the end of its path.
		if (mover != null)
		{
			mover.Update(dt);
			if (mover.IsEnd() && !IsBoss)
			{
				Despawn();
				return;
			}
		}
		else
		{
			transform.position += new Vector3(0, 0, speed * dt);
			if (transform.position.z > 1.5f)
			{
				Despawn();
				return;
			}
		}

		for (int i = 0; i < patterns.Length; i++)
			patterns[i].UpdateFire(elapsed, transform.position, elemental, bulletDamage);
	}

	/// <summary>
	/// Defence is taken off each hit, lowered by armour penetration (0..1) and skipped by ignoreDefense;
	/// every hit does at least 1.
	/// </summary>
	public void Damaged(Elemental attacker, float damage, float ignoreDefense, float armorPen, bool isDot)
	{
		if (Killed || Leaving || IsDummy || !gameObject.activeSelf) return;
		float def = ignoreDefense > 0 ? 0f : defence * Mathf.Clamp01(1f - armorPen);
		int dmg = Mathf.Max(1, Mathf.RoundToInt(damage - def));
		CurHP -= dmg;
		if (IsBoss && RaidManager.Instance != null)
			RaidManager.Instance.Damaged(dmg);

		SpawnPool hudPool;
		if (hudDamage != null && PoolManager.Pools.TryGetValue("HUD", out hudPool))
		{
			EnemyHUDDamage hud = hudPool.Spawn(hudDamage).GetComponent<EnemyHUDDamage>();
			hud.SetDamage(attacker, dmg, damage > 0 ? dmg / damage : 1f);
			hud.Show(transform);
		}

		if (CurHP <= 0)
			Die();
	}

	void Die()
	{
		Killed = true;
		if (GameUI.Instance != null)
			GameUI.Instance.AddKill(IsBoss);
		GlobalVariables.SpawnEffect(GlobalVariables.Instance.Effect(0), transform.position);
		for (int i = 0; i < dropItems.Length; i++)
		{
			Transform item = PoolManager.Pools[ReadOnlyValues.ITEM_POOL_NAME].Spawn(dropItems[i], transform.position, Quaternion.identity);
			item.GetComponent<Item>().Init(transform.position, Vector3.zero);
		}
		Despawn();
	}
}
