// The game's enemy bullet pattern: one fire entry of an enemy (a row of the bullet pattern
// sheet), in table units (30 = 1 world unit). From startTime it shoots a SplittingBullet every interval
// (shotCount times, 0 = no limit); that bullet reads its flight, split and guidance values from here.
using UnityEngine;

public class BulletPattern : MonoBehaviour
{
	public Transform bullet;			// SplittingBullet prefab
	public float startTime;
	public float interval = 1f;
	public int shotCount;

	// main bullet
	public float initSpeed = 60f;
	public float accDistance;
	public float endSpeed = 60f;
	public float splitDistance = 300f;
	public int modelIdx;
	public float hp = 1f;
	public int canErase;				// 1: a player's shot erases it, 2: makes it burst
	public float angle;					// firing angle, 0 = straight down the screen (+z)

	// burst
	public int numBullet = 1;
	public float splittingAngle;
	public float startAngle;
	public float horzGap;
	public float splittingDelay;
	public int splittingEffectIdx;
	public int splittingDamage;
	public float splittingDamageRange;

	// fragments
	public float initSpeedSplitter = 60f;
	public float accDistanceSplitter;
	public float endSpeedSplitter = 60f;
	public int splitterModelIdx;
	public int isGuided;
	public float guidedDistance;
	public float guidedAngle;
	public float guidedAngularVelocity;

	float nextTime;
	int shots;

	public void ResetFire()
	{
		nextTime = startTime;
		shots = 0;
	}

	//! elapsed: time since the owner spawned
	public void UpdateFire(float elapsed, Vector3 position, Elemental elemental, float damage)
	{
		if (bullet == null) return;
		if (PatternManager.Instance != null && PatternManager.Instance.StopSpawn) return;
		while (elapsed >= nextTime && (shotCount <= 0 || shots < shotCount))
		{
			Transform tm = PoolManager.Pools[ReadOnlyValues.BULLET_POOL_NAME].Spawn(bullet, position, Quaternion.identity);
			tm.GetComponent<SplittingBullet>().Init(this, elemental, damage, angle);
			shots++;
			nextTime += Mathf.Max(interval, 0.05f);
		}
	}
}
