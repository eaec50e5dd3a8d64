/*
 * One child bullet produced by a splitting bullet. Init must run after the bullet is spawned from
 * the pool: it sets the firing angle, resets distance and homing state, and attaches a pooled
 * model. Update moves the bullet along a distance-over-time curve and can steer it toward a player
 * position captured once. It despawns the bullet when it leaves the play area. The Hit methods,
 * called by other objects, apply player damage, laser wear or bullet cancellation, and then return
 * the bullet to the pool.
 */
using UnityEngine;

public class SplittedBullet : MonoBehaviour 
{
	#region 변수들 및 프로퍼티
	BulletPattern pattern;

	Transform tm;
	SpawnPool BulletPool;
	Transform tmModel = null;

	Vector3 direction = Vector3.zero;
	Elemental elemental = Elemental.None;
	float movDist;
	float elapsedTime;
	float initAngle, angle;
	float damage;
	float laserDestroyTime = 0.15f;

	// 유도 관련
	bool nowGuide;
	Vector3 guideTargetPosition = Vector3.zero;

	/// <summary>
	/// Table distances are divided by this value to get world units, so 30 table units move 1 unit.
	/// </summary>
	static readonly float distUnit = 30f;

	/////////////////////// 패턴에서 값들 알아오기 //////////////////////
	float InitSpeed {get {return pattern!=null ? pattern.initSpeedSplitter : 0f;}}
	float AccDistance {get {return pattern!=null ? pattern.accDistanceSplitter : 0f;}}
	float EndSpeed {get {return pattern!=null ? pattern.endSpeedSplitter : 0f;}}
	#endregion

	/// <summary>
	/// The transform and pool are cached lazily because pooled objects are reused and Init runs on
	/// every spawn.
	/// </summary>
	void Init() {
		if (tm==null) tm = this.transform;
		if (BulletPool==null) BulletPool = PoolManager.Pools[ReadOnlyValues.BULLET_POOL_NAME];
	}

	public void Init(BulletPattern pattern, float angleDeg, Elemental elemental, float damage) {
		Init();

		this.pattern = pattern;
		initAngle = angleDeg;
		angle = angleDeg;
		SetDirection(angle);
		movDist = 0;
		elapsedTime = 0;
		this.elemental = elemental;
		this.damage = damage;
		nowGuide = false;
		guideTargetPosition = Vector3.zero;

		// The model comes from the pool and is parented here so it moves with the bullet; Despawn
		// returns it to the pool separately.
		Transform model = GlobalVariables.Instance.BulletModel(pattern.splitterModelIdx);
		if (model!=null) {
			tmModel = BulletPool.Spawn(model);
			tmModel.parent = tm;
			tmModel.localPosition = Vector3.zero; tmModel.localRotation = Quaternion.identity;
			tmModel.GetComponent<BulletModel>().Init(elemental);
		} else {
			tmModel = null;
		}
		// Reset on every spawn because HitLaser counts it down.
		laserDestroyTime = 0.15f;
	}
	void Update() {
		if (PatternManager.Instance!=null && PatternManager.Instance.NowPause == true) return;

		// 화면 밖에 나가면 디스폰
		if (tm.position.z < -4 || tm.position.z > 1.0f || tm.position.x < -2 || tm.position.x > 2) {
			Despawn();
		} else { 
			elapsedTime += Time.deltaTime;
			// Position follows the total distance at the elapsed time, so each frame moves the
			// bullet only by the difference since the last frame.
			float newMovDist = DistFromTime(elapsedTime);
			float dDist = newMovDist - movDist;

			tm.position += (dDist/distUnit) * direction;
			movDist += dDist;

			// Homing starts only after the bullet has covered guidedDistance.
			if (pattern.isGuided > 0 && movDist > pattern.guidedDistance) {
				if (!nowGuide) {
					// The target is captured once, when homing starts, so later player movement is
					// not followed.
					guideTargetPosition = (Player.Instance!=null) ? Player.Instance.Position : Vector3.zero;
					nowGuide = true;
				}
				float dz = guideTargetPosition.z, dx = guideTargetPosition.x;
				float incZ = dz - tm.position.z, incX = dx - tm.position.x;

				// The bullet turns only while the target is still ahead of it along z.
				if (incZ > 0) {
					// Atan2(x, z) measures the angle from +z toward +x, the same convention
					// SetDirection uses.
					float angleRad = Mathf.Atan2(incX,incZ);
					float angleDeg = Mathf.Rad2Deg * angleRad;
					if (angle < angleDeg) {
						// Each frame the bullet turns by at most guidedAngularVelocity degrees per
						// second, never past the target bearing or initAngle plus guidedAngle. For
						// example, with angle 0, bearing 30, 60 deg/s and dt 0.1, the new angle is
						// 6 if the cap allows it.
						angle = Mathf.Min(
							angle + pattern.guidedAngularVelocity * Time.deltaTime,
							angleDeg,
							initAngle + pattern.guidedAngle);
					} else if (angle > angleDeg) {
						angle = Mathf.Max(
							angle - pattern.guidedAngularVelocity * Time.deltaTime,
							angleDeg,
							initAngle - pattern.guidedAngle
						);
					}
					SetDirection(angle);
				}
			}
		}
	}

	/// <summary>
	/// An angle of 0 degrees points along +z and 90 points along +x; the rotation turns the bullet
	/// to face its direction of travel.
	/// </summary>
	void SetDirection(float angleDeg) {
		float angleRad = Mathf.Deg2Rad * angleDeg;
		direction = new Vector3(Mathf.Sin(angleRad),0,Mathf.Cos(angleRad));
		tm.rotation = Quaternion.LookRotation(direction);
	}

	/// <summary>
	/// The model is detached before both are returned to the pool. Clearing tmModel means a second
	/// Despawn does not return the model again.
	/// </summary>
	public void Despawn() {
		if (tmModel!=null) {
			tmModel.parent = BulletPool.transform;
			BulletPool.Despawn(tmModel);
			tmModel = null;
		}
		BulletPool.Despawn(tm);
	}

	/// <summary>
	/// Speed changes linearly from InitSpeed to EndSpeed over AccDistance, then stays at EndSpeed.
	/// With speeds 2 and 6 and AccDistance 8, accTime = 16/8 = 2. At t=1 the speed is 4 and the
	/// distance 3; at t=3 the distance is 8 + 6 = 14.
	/// </summary>
	float DistFromTime(float t) {
		float initSpeed = InitSpeed, endSpeed = EndSpeed;				// s = v0*t + (1/2) * a * t^2
		float accDist = AccDistance;
		// If the two speeds sum to zero, there is no acceleration phase and all of t is travel at
		// EndSpeed.
		float accTime = (initSpeed + endSpeed == 0) ? 0 : ((2*accDist) / (initSpeed + endSpeed));
		if (t < 0) {
			return 0;
		} else if (t < accTime) {
			float k = ((endSpeed - initSpeed) / accTime);
			float curSpeed = k * t + initSpeed;
			float s = (curSpeed + initSpeed) * t / 2;
			return s;
		} else {
			float flatTime = (t - accTime);
			float flatDist = flatTime * endSpeed;
			return accDist + flatDist;
		}
	}

	public void HitPlayer() {
		Player.Instance.Damaged(damage, elemental);
		Despawn();
	}

	/// <summary>
	/// Laser contact time adds up across calls; once it passes 0.15 s in total, the bullet bursts.
	/// </summary>
	public void HitLaser(float dt) {
		laserDestroyTime -= dt;
		if (laserDestroyTime < 0) {
			GlobalVariables.SpawnEffect(GlobalVariables.Instance.HitEffect(), this.transform.position);
			Despawn();
		}
	}

	public void HitBullet(Bullet bullet) {
		if (bullet==null) return;
		// Both objects must still be active, so a pair already returned to the pool is not handled
		// again.
		if (bullet.RemoveEnemyBullet && bullet.gameObject.activeSelf && this.gameObject.activeSelf) {
			bullet.Despawn();
			Despawn();

			GlobalVariables.SpawnEffect(GlobalVariables.Instance.Effect(1), this.transform.position);
		}
	}
}
