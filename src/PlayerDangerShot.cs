/*
 * Fires a plane-specific counter-attack when an enemy bullet enters this object's trigger, then
 * ignores triggers for 0.2 seconds. NF and SF fire random homing lasers, DB fires arrows aimed at
 * the nearest enemy, and AC fires a shotgun fan. Shot count and damage percentage come from the
 * evade skill level table. Pause and Resume gate the trigger.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayerDangerShot : MonoBehaviour 
{
	private float coolTime = 0.2f;
	private float remainTime = 0;
	public AudioClip[] clips;
	private bool nowPause = false;
	
	/// <summary>
	/// clips must not be empty, since one clip is picked at random. Plane types other than the four
	/// listed only play the voice.
	/// </summary>
	void Shoot() {
        PlaneType type = Player.Instance.playerPlane.PlaneType;
		AudioManager.Instance.playVoiceSound(clips[Random.Range(0, clips.Length)], 2.0f);
		if(type == PlaneType.NF) {
			this.ShootLaser();
		} else if(type == PlaneType.SF) {
			this.ShootLaser();
		} else if(type == PlaneType.DB) {
			this.ShootArrow();
		} else if(type == PlaneType.AC) {
			this.ShootShotGun();
		}
	}

	void ShootShotGun() {
		int lv = Player.Instance.playerPlane.PlaneData.evadeSkillLevel;
		EvadeSkillLevelInfozData data = GameData.evadeSkillLevels.GetEvadeSkillLevel(lv);
		if(data == null) {
			DebugEx.LogError("null infoz data");
			return;
		}
		// nNum bullets are spread evenly from -40 to 40 degrees around -Z; nNum 5 gives -40, -20,
		// 0, 20 and 40.
		for(int i = 0; i < data.nNum; i ++) {
			Transform tmPlr = PoolManager.Pools[ReadOnlyValues.BULLET_POOL_NAME].
                Spawn( GlobalVariables.Instance.Bullet(28), transform.position, Quaternion.identity);
			
			float angle = -40.0f + i * 80f / (data.nNum - 1);
            Vector3 direction = new Vector3(Mathf.Sin(angle * Mathf.Deg2Rad), 0, -Mathf.Cos(angle * Mathf.Deg2Rad));

            Bullet bullet = tmPlr.GetComponent<Bullet>();
            bullet.SetDirection(direction);
			// nDamage is a percentage of the plane's damage, so 150 means 1.5 times.
			bullet.damage = Player.Instance.playerPlane.Damage * (data.nDamage / 100.0f);
            bullet.SetSpeed(2, 5);
            var bullet3 = tmPlr.GetComponent<Bullet3>();
            if (bullet3 != null)
            {
                bullet3.SetElemental(Player.Instance.elemental, Player.Instance.elementalSubType);
                // Integer division: skill level 7 gives bullet level 1.
                bullet3.SetLevel(lv / 4);
            }
        }
    }

	void ShootArrow() {
		StartCoroutine(ShootArrowEnumerator());
	}

	/// <summary>
	/// Arrows go out 0.07 s apart, and each one rescans all enemies. It aims at the nearest enemy
	/// whose z is not greater than this object's z. With none found the arrow is skipped, but the
	/// wait still happens.
	/// </summary>
	IEnumerator ShootArrowEnumerator() {
		int baseLevel = Player.Instance.playerPlane.PlaneData.BaseLevel;
		int level = Player.Instance.playerPlane.PlaneData.evadeSkillLevel;
		EvadeSkillLevelInfozData infoz = GameData.evadeSkillLevels.GetEvadeSkillLevel(level);
		if(infoz == null) {
			DebugEx.LogError("null infoz data");
			yield break;
		}
		for(int i = 0; i < infoz.nNum; i ++) {
            Enemy nearEnemy = null;
            float distMin = float.MaxValue;
            var enemies = FindObjectsOfType<Enemy>();
            for (int j = 0; j < enemies.Length; j++)
            {
                if (enemies[j].transform.position.z > transform.position.z)
                    continue;

                float dist = Vector3.Distance(enemies[j].transform.position, transform.position);
                if (dist < distMin)
                {
                    nearEnemy = enemies[j];
                    distMin = dist;
                }
            }
            if (nearEnemy != null)
            {
                Transform tmBullet = PoolManager.Pools[ReadOnlyValues.BULLET_POOL_NAME].
                Spawn(GlobalVariables.Instance.Bullet(27), transform.position, Quaternion.identity);
                Bullet bullet = tmBullet.GetComponent<Bullet>();
                Vector3 direction = (nearEnemy.transform.position - transform.position).normalized;
                bullet.SetDirection(direction);
                // Here the level is divided as a float, unlike the integer level passed to
                // SetLevel below.
                bullet.damage = LAUtils.BaseDamageValue(baseLevel, level / 4f);
                bullet.SetSpeed(3, 3);

                var bullet3 = tmBullet.GetComponent<Bullet3>();
                if (bullet3 != null)
                {
                    bullet3.SetElemental(Player.Instance.elemental, Player.Instance.elementalSubType);
                    bullet3.SetLevel(level / 4);
                }
            }
			yield return new WaitForSeconds(0.07f);
		}
		yield return null;
	}

	void ShootMissile() {
		for(int i = 0; i < 5; i ++) {
			Transform tmMissile = PoolManager.Pools["Bullets"].Spawn(
				GlobalVariables.Instance.Missile(Player.Instance.playerPlane.PlaneData), transform.position, Quaternion.identity);
			Missile missile = tmMissile.GetComponent<Missile>();
			Vector3 direction = new Vector3(Random.Range(-1f, 1f), 0, -1f);
			missile.SetDirection(direction);
			missile.Init();
            missile.damage = Player.Instance.playerPlane.Damage * 2.0f;
        }
    }
	
	private void ShootLaser() {
        int lv = Player.Instance.playerPlane.PlaneData.evadeSkillLevel;
        EvadeSkillLevelInfozData data = GameData.evadeSkillLevels.GetEvadeSkillLevel(lv);
		if(data == null) {
			DebugEx.LogError("null infoz data");
			return;
		}
        for (int i = 0; i < data.nNum; i++)
        {
			const float maxAngle = Mathf.PI;// 180도
			// Headings cover the full circle, since (sin, 0, cos) of -π to π spans every
			// direction.
			float angle = Random.Range(-maxAngle, maxAngle);
			float x = Mathf.Sin(angle);
			float z = Mathf.Cos(angle);
			Transform tmLaser = PoolManager.Pools["Bullets"].Spawn(GlobalVariables.Instance.Missile2(), transform.position, Quaternion.identity);
			Missile laster = tmLaser.GetComponent<Missile>();
			laster.SetDirection(new Vector3(x, 0, z));
			laster.SetSpeed(2.0f, 4.0f);
			laster.SetAngleVel(150, 300);
            laster.damage = Player.Instance.playerPlane.Damage * (data.nDamage / 100.0f);
        }
	}

	/// <summary>
	/// Uses unscaled frame time, so slowRate does not stretch the cooldown.
	/// </summary>
	void Update() {
		if(remainTime > 0) {
			remainTime -= Time.deltaTime;
		}
	}
	
	public void Pause()
	{
		nowPause = true;
	}
	public void Resume()
	{
		nowPause = false;
	}
	
	// collider를 넓게 만들기 위해서 Trigger로 충돌 체크
	void OnTriggerEnter(Collider collider)
	{
		if(nowPause) return;
		if(remainTime > 0)
			return;
        // Only enemy bullets trigger a shot, and the cooldown starts only after a shot.
        if (collider.tag == TagHelper.EnemyBulletTag)
        {
            Shoot();
            remainTime = coolTime;
        }
    }
}
