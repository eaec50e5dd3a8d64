// The game's homing missile/laser of the evade skill: a Bullet that turns toward the nearest
// live enemy at an angular speed picked in SetAngleVel's range. The laser (isLaser) also burns through the
// enemy fragments it stays in contact with (SplittedBullet.HitLaser, each frame of the contact).
using UnityEngine;

public class Missile : Bullet
{
	public bool isLaser;

	float angleVel = 180f;		// degrees per second
	Transform target;

	public void Init()
	{
		target = null;
	}

	public void SetAngleVel(float min, float max)
	{
		angleVel = Random.Range(min, max);
	}

	protected override void Update()
	{
		if (PatternManager.Instance != null && PatternManager.Instance.NowPause) return;
		if (tm == null) tm = transform;
		if (target == null || !target.gameObject.activeSelf)
			target = Nearest();
		if (target != null && velocity != Vector3.zero)
		{
			Vector3 to = target.position - tm.position;
			to.y = 0;
			if (to != Vector3.zero)
			{
				Quaternion turn = Quaternion.RotateTowards(Quaternion.LookRotation(velocity), Quaternion.LookRotation(to), angleVel * Time.deltaTime);
				velocity = turn * Vector3.forward * velocity.magnitude;
			}
		}
		base.Update();
	}

	Transform Nearest()
	{
		SpawnPool pool = PoolManager.Pools[ReadOnlyValues.ENEMY_POOL_NAME];
		Transform best = null;
		float bestDist = float.MaxValue;
		for (int i = 0; i < pool.Count; i++)
		{
			float dist = (pool[i].position - tm.position).sqrMagnitude;
			if (dist < bestDist && pool[i].GetComponent<Enemy>() != null)
			{
				best = pool[i];
				bestDist = dist;
			}
		}
		return best;
	}

	void OnTriggerStay(Collider collider)
	{
		if (!isLaser || !gameObject.activeSelf) return;
		SplittedBullet fragment = collider.GetComponent<SplittedBullet>();
		if (fragment != null && fragment.gameObject.activeSelf)
			fragment.HitLaser(Time.deltaTime);
	}
}
