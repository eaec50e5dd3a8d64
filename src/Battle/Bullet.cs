// The game's player bullet: flies along its direction, speeding up from its initial to its
// top speed, hits enemies and breakable enemy bullets through OnTriggerEnter, and goes back to the bullet
// pool off-screen or once its pierce count is used up.
using UnityEngine;

public class Bullet : MonoBehaviour
{
	//! Damage callback of whatever the bullet hits (Enemy.Damaged, SplittingBullet.Damaged)
	public delegate void DamagedHandler(Elemental elemental, float damage, float ignoreDefense, float armorPen, bool isDot);

	static readonly float acceleration = 6f;	// world units per second², from SetSpeed's init to max speed

	public float damage;
	public int ignoreDefense;
	public int passThroughNum;
	public float armorPen;
	//! Set on the prefab: the bullet also cancels enemy fragments it touches
	public bool RemoveEnemyBullet;
	public ElementalRatios elementalDamageRatios = new ElementalRatios();

	protected Transform tm;
	protected float speed;
	protected Vector3 velocity;

	float maxSpeed;
	Vector3 direction = new Vector3(0, 0, -1);
	Elemental elemental = Elemental.None;
	int passCount;

	void Awake()
	{
		tm = this.transform;
	}

	//! Called by the pool on each spawn, so a reused bullet starts with its full pierce count
	void OnSpawned()
	{
		if (tm == null) tm = this.transform;
		passCount = 0;
		// A player shot is of the flying plane's element unless its launcher sets another.
		if (Player.Instance != null && Player.Instance.playerPlane != null) elemental = Player.Instance.elemental;
	}

	protected virtual void Update()
	{
		if (PatternManager.Instance != null && PatternManager.Instance.NowPause) return;
		float dt = Time.deltaTime;
		if (speed < maxSpeed)
		{
			// The gain is added along the flight direction, so a curve set by a subclass keeps its shape.
			float newSpeed = Mathf.Min(maxSpeed, speed + acceleration * dt);
			velocity += direction * (newSpeed - speed);
			speed = newSpeed;
		}
		tm.position += velocity * dt;
		Rotate();

		Vector3 p = tm.position;
		if (p.z < -4.5f || p.z > 1.5f || p.x < -2f || p.x > 2f)
			Despawn();
	}

	public virtual void SetDirection(Vector3 direction)
	{
		if (tm == null) tm = this.transform;
		this.direction = direction.normalized;
		velocity = this.direction * speed;
		Rotate();
	}

	public void SetSpeed(float initSpeed, float maxSpeed)
	{
		speed = initSpeed;
		this.maxSpeed = Mathf.Max(initSpeed, maxSpeed);
		velocity = direction * speed;
	}

	public void SetElemental(Elemental elemental, int subType)
	{
		this.elemental = elemental;
	}

	public void SetElemental(Elemental elemental, Elemental subElemental)
	{
		this.elemental = elemental;
	}

	//! Hit effect at the bullet
	public virtual void Hit()
	{
		GlobalVariables.SpawnEffect(GlobalVariables.Instance.HitEffect(), tm.position);
	}

	//! Faces the flight direction
	protected virtual void Rotate()
	{
		if (velocity != Vector3.zero)
			tm.rotation = Quaternion.LookRotation(velocity);
	}

	public void Despawn()
	{
		if (!gameObject.activeSelf) return;
		PoolManager.Pools[ReadOnlyValues.BULLET_POOL_NAME].Despawn(tm);
	}

	/// <summary>
	/// Deals this bullet's damage to a target of the given element, scaled by the ratio for that element.
	/// The bullet goes on through up to passThroughNum targets when pierce applies, else it is spent.
	/// </summary>
	public void HitEnemy(GameObject target, Elemental targetElemental, DamagedHandler damaged, bool playHit, bool spend)
	{
		if (!gameObject.activeSelf || !target.activeSelf) return;
		float ratio = targetElemental == Elemental.None ? 1f : elementalDamageRatios[targetElemental];
		// A shot with the leveled look carries the element its launcher set on that look.
		Bullet3 look = GetComponent<Bullet3>();
		damaged(look != null ? look.elemental : elemental, damage * ratio, ignoreDefense, armorPen, false);
		if (playHit) Hit();
		if (spend && ++passCount > passThroughNum)
			Despawn();
	}

	void OnTriggerEnter(Collider collider)
	{
		Enemy enemy = collider.GetComponent<Enemy>();
		if (enemy != null)
		{
			HitEnemy(enemy.gameObject, enemy.elemental, enemy.Damaged, true, true);
			return;
		}
		SplittingBullet splitting = collider.GetComponent<SplittingBullet>();
		if (splitting != null)
		{
			splitting.HitBullet(this);
			return;
		}
		SplittedBullet splitted = collider.GetComponent<SplittedBullet>();
		if (splitted != null)
			splitted.HitBullet(this);
	}
}
