/*
 * A bullet that travels straight out to a split distance and then bursts into a fan of
 * SplittedBullets. Init must run after the bullet is spawned: it resets travel and HP and attaches
 * a pooled model. Update moves the bullet along a distance-over-time curve until it reaches
 * SplitDistance, then starts the Split coroutine once. Damaged can also start the split early when
 * the pattern allows it. Player shots reach Damaged through HitBullet, which hands it to the
 * player bullet as a callback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SplittingBullet : MonoBehaviour 
{
	#region 변수들 및 프로퍼티
	BulletPattern pattern = null;
	float damage;						// main bullet의 데미지는 탄흔들리는 현상으로 발사시에만 적용됨

	float movDist;
	float elapsedTime;
	bool isSplit = false;

	Elemental elemental = Elemental.None;

	Transform tm;
	SpawnPool BulletPool;
	Transform tmModel = null;

	/// <summary>
	/// Uses the same scale as SplittedBullet: a table distance divided by 30 gives world units.
	/// </summary>
	static readonly float distUnit = 30f;
	
	/////////////////////// 패턴에서 값들 알아오기 //////////////////////
	float InitSpeed {get {return pattern!=null ? pattern.initSpeed : 0f;}}
	float AccDistance {get {return pattern!=null ? pattern.accDistance : 0f;}}
	float EndSpeed {get {return pattern!=null ? pattern.endSpeed : 0f;}}

	float SplitDistance {get {return pattern!=null ? pattern.splitDistance : 0f;}}
	int ModelIdx {get {return pattern!=null ? pattern.modelIdx : 0;}}

	/// <summary>
	/// Starts at the pattern's hp, and Damaged lowers it.
	/// </summary>
	float curHP;
	float angleOffset;
	#endregion

	void Init() {
		if (tm==null) tm = this.transform;
		if (BulletPool==null) BulletPool = PoolManager.Pools[ReadOnlyValues.BULLET_POOL_NAME];
	}

	/// <summary>
	/// angleOffset turns both this bullet's travel direction and the angle of every child bullet.
	/// </summary>
	public void Init(BulletPattern pattern, Elemental elemental, float damage, float angleOffset = 0) {
		Init();

		this.pattern = pattern;
		this.elemental = elemental;
		this.damage = damage;

		movDist = 0;
		elapsedTime = 0;
		isSplit = false;
		this.angleOffset = angleOffset;

		curHP = pattern.hp;

		Transform model = GlobalVariables.Instance.BulletModel(ModelIdx);
		if (model!=null) {
			tmModel = BulletPool.Spawn(model);
			tmModel.parent = tm;
			tmModel.localPosition = Vector3.zero; tmModel.localRotation = Quaternion.identity;
			tmModel.GetComponent<BulletModel>().Init(elemental);
		} else {
			tmModel = null;
		}
	}
	void Update() {
		if (PatternManager.Instance!=null && PatternManager.Instance.NowPause == true) return;

		// Once movDist reaches SplitDistance the bullet stops moving for good; a SplitDistance of
		// 0 splits on the first frame.
		if (movDist < SplitDistance) {
			elapsedTime += Time.deltaTime;
			float newMovDist = DistFromTime(elapsedTime);
			float dDist = newMovDist - movDist;

			// With angleOffset 0 the bullet moves along +z.
			Vector3 direction = new Vector3(Mathf.Sin(Mathf.Deg2Rad * angleOffset),0,Mathf.Cos(Mathf.Deg2Rad * angleOffset));
			tm.position += direction * dDist / distUnit;

			movDist += dDist;
		} else if (!isSplit) {
			StartCoroutine(Split());
		}
	}
	IEnumerator Split() {
		// Set first so that Update and Damaged cannot start a second Split during the delay below.
		isSplit = true;
		
		Transform effectTm = GlobalVariables.Instance.Effect(pattern.splittingEffectIdx);
		if (effectTm != null) {
			GlobalVariables.SpawnEffect(effectTm, tm.position);
		}

		if (tmModel!=null) {
			// Only the model is hidden; the object stays where it is, as the spawn origin for the
			// children.
			tmModel.gameObject.SetActive(false);
		}

		// 터지는 순간 범위에 든 사람은 피해를 입음
		if (pattern.splittingDamage > 0 && !GlobalVariables.isTest && Player.Instance!=null) {
			// World distance is scaled back into table units before it is compared with the range.
			if (Vector3.Distance(Player.Instance.Position, tm.position) * distUnit < pattern.splittingDamageRange) {
				Player.Instance.Damaged(pattern.splittingDamage, elemental);	// 실드가 데미지 검사를 함.
			}
		}

		yield return new WaitForSeconds(pattern.splittingDelay);		// delay가 0보다 작아도 되도록 해둔 상태

		int num = pattern.numBullet;
		float splitangle = pattern.splittingAngle;

		float startAngle = pattern.startAngle;

		float horzGap = pattern.horzGap;

		Transform bulletTm = GlobalVariables.Instance.SplittedBullet();
		
		
		for (int i = 0; i < num; ++i) {
			// Children are spread evenly around the parent along x. With 3 bullets, the offsets
			// are -1, 0 and +1 times horzGap/30.
			Vector3 initPosition = tm.position + new Vector3((float)(i - (num-1)/2f) * horzGap / distUnit,0,0);

			float angle;
			// Angles fan out across splittingAngle, centred on startAngle. Three bullets over 60
			// degrees get -30, 0 and 30; a single bullet fires at startAngle.
			if (num > 1)
				angle = startAngle + splitangle / (num-1) * i - splitangle / 2f;
			else
				angle = startAngle;

			Transform bulletObj = BulletPool.Spawn(bulletTm);
			bulletObj.transform.position = initPosition;

			SplittedBullet bullet = bulletObj.GetComponent<SplittedBullet>();
			// Each child receives this bullet's damage and element, while the pattern supplies its
			// speeds and homing values.
			bullet.Init(pattern, angle + angleOffset, elemental, damage);
		}
		Despawn();

		yield return null;
	}

	void Despawn() {
		if (tmModel!=null) {
			tmModel.parent = BulletPool.transform;
			BulletPool.Despawn(tmModel);
			tmModel = null;
		}
		BulletPool.Despawn(tm);
	}

	float DistFromTime(float t) {
		float initSpeed = InitSpeed, endSpeed = EndSpeed;				// s = v0*t + (1/2) * a * t^2
		float accDist = AccDistance;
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

	// 다른 스크립트에서의 호출
	public void Damaged(Elemental elemental, float damage, float ignoreDefense, float armorPen, bool isDot = false) {
		curHP -= damage;
		// When HP falls below zero, canErase 1 removes the bullet without splitting and canErase 2
		// splits it early unless it has already split. Any other value leaves the bullet alive.
		if (curHP < 0) {
			if (pattern.canErase == 1) {
				Despawn();
			} else if (pattern.canErase == 2) {
				if (!isSplit) StartCoroutine(Split());
			} else {
			}
		}
	}

	public void HitBullet(Bullet bullet) {
		// Only erasable patterns react. Damaged is passed so the player bullet can apply its
		// damage to this bullet.
		if (pattern.canErase > 0) {
			bullet.HitEnemy(this.gameObject, elemental, Damaged, true, true);
		}
	}
}
