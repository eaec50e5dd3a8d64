/*
 * Fires the player's main weapon on a timer. SetBulletType copies a plane's data into a firing
 * pattern: prefab indices, mirror flags, fan directions and offsets, delays and speeds. Update
 * counts bulletTime down each frame and spawns a volley from the bullet pool whenever the timer
 * drops below zero. Shots come in bursts of repeat shots shortDelay apart, followed by a longer
 * gap. SetLevel fixes Damage from the level tables, and the player and item multipliers are
 * applied at spawn time. Play, PlayForce and Stop gate firing, and PlayForce also keeps firing
 * while the player is paused.
 */
using UnityEngine;

public class PlayerBulletLauncher : MonoBehaviour {
	/// <summary>
	/// Filled by SetLevel from the card table once plane data has been set.
	/// </summary>
	public float      IgnoreDefense;
    [HideInInspector]
	public float      Damage = 5.0f;
	public float      shortDelay = 0.25f;
	public float      longDelay = 1.3f;
	public int        repeat = 3;
	public float      maxSpeed = 3.0f;
	public float      initSpeed = 3.0f;
	public float      bulletSpeed = 3.0f;
	/// <summary>
	/// Scales both firing timers. For example, 0.5 halves the rate of volleys and of DB side
	/// missiles.
	/// </summary>
	public float      slowRate = 1.0f;
	public Elemental  elemental = Elemental.None;
	/// <summary>
	/// Number of bullets fired side by side per direction. It is used only by the non-NF/SF/AC/DB
	/// branch of Update.
	/// </summary>
	public int	      duplicateNum = 1;
	public Elemental  subElemental = Elemental.None;
	public ElementalRatios elementalRatios = new ElementalRatios ();
	public int        star = 1;
	public int        bulletLevel = 1;
	public int        bulletLevelMax = 30;
	private int       bulletIndex;
	public bool		  BuckShot;
    public int elementalSubType;
    public int passThroughNum;

    public float armorPen;
	public bool hasSubElemental;
	
	/// <summary>
	/// bulletDirections, bulletPositions, bulletIndexz and bulletReflects are read by the same
	/// index. Update stops at the shortest array, so extra entries in a longer one are ignored.
	/// </summary>
	public Vector3[]  bulletDirections;
	public Vector3[]  bulletPositions;
	public int[]	  bulletIndexz;
	public bool[]	  bulletReflects;
	/// <summary>
	/// Seconds until the next shot. It starts at 0 and is tested before it is decremented, so the
	/// first volley after Reset comes on the second playing frame.
	/// </summary>
	private float     bulletTime = 0;
	private int       repeatNum = 0;
	private bool      isPlay = false;

	public PlaneType planeType;
	public int bulletStyle;
	private bool playForce = false;
	/// <summary>
	/// Flipped after each DB side missile and each BuckShot volley. Both alternate left/right from
	/// this one shared flag.
	/// </summary>
	private bool buckShotFlag = false;

	private const int bulletLevelMin = 1;

    /// <summary>
    /// Damage times the player's passive ratio times the main weapon power-up, with either factor
    /// taken as 1 when its singleton is missing. Example: 5 × 1.2 × 1.5 = 9.
    /// </summary>
    private float DamagePassiveItem {
        get {
			return Damage * (Player.Instance != null ? Player.Instance.PassiveAllDamageRatio : 1) *
                (ItemManager.Instance != null ? ItemManager.Instance.MainWeaponPowerUp : 1);
        }
    }
    /// <summary>
    /// Gives any null or empty pattern array one default entry: at the origin, aimed down -Z,
    /// prefab 0, not mirrored. Update then has a shot to fire even before SetBulletType runs.
    /// </summary>
    void Awake() {
		if(bulletPositions == null || bulletPositions.Length == 0) {
			bulletPositions = new Vector3[1];
			bulletPositions[0] = new Vector3();
		}
		if(bulletDirections == null || bulletDirections.Length == 0) {
			bulletDirections = new Vector3[1];
			bulletDirections[0] = new Vector3(0,0,-1);
		}
		if(bulletIndexz == null || bulletIndexz.Length == 0) {
			bulletIndexz = new int[1];
			bulletIndexz[0] = 0;
		}
		if(bulletReflects == null || bulletReflects.Length == 0) {
			bulletReflects = new bool[1];
			bulletReflects[0] = false;
		}
	}

	/// <summary>
	/// Firing stays off until Play or PlayForce is called.
	/// </summary>
	void Start() {
		isPlay = false;
		Reset();
	}

	/// <summary>
	/// Restarts the burst timing only; it does not start or stop firing.
	/// </summary>
	public void Reset() {
		bulletTime = 0;
		repeatNum = 0;
	}

	public void Stop() {
		isPlay = false;
		playForce = false;
	}

	public void Play() {
		isPlay = true;
	}

	public void PlayForce() {
		isPlay = true;
		playForce = true;
	}

	/// <summary>
	/// The pause check runs before isPlay, so only PlayForce keeps firing through a player pause.
	/// </summary>
	void Update () {
		if(Player.Instance != null && Player.Instance.NowPause && !playForce) return;
		if(!isPlay) return;
        // Side missiles for DB planes of 3+ stars, on their own 1.13 s timer. planeData must
        // already be set by SetBulletType. Adding the period instead of assigning it carries over
        // frame overshoot.
        if (planeType == PlaneType.DB && planeData.Star >= 3) {
            dbMissileTime -= Time.deltaTime * slowRate;
            if (dbMissileTime < 0) {
                dbMissileTime += 1.13f;
                Vector3 offset = Vector3.zero;
                // The spawn side alternates each missile via buckShotFlag: left (-0.2) or right
                // (+0.2), both 0.2 along +Z.
                if (buckShotFlag)
                    offset = new Vector3(-0.2f, 0, 0.2f);
                else
                    offset = new Vector3(0.2f, 0, 0.2f);
                int bulletIndex2 = 21;
                // bulletStyle 0, 1 or 2 picks the prefab index; any other style keeps 21.
                switch (bulletStyle)
                {
                    case 0:
                        bulletIndex2 = 21;
                        break;
                    case 1:
                        bulletIndex2 = 34;
                        break;
                    case 2:
                        bulletIndex2 = 36;
                        break;
                }
                Transform tmMissile = PoolManager.Pools[ReadOnlyValues.BULLET_POOL_NAME].
                    Spawn(GlobalVariables.Instance.Bullet(bulletIndex2), 
                    transform.position + offset,
                    Quaternion.identity);

                Bullet missile = tmMissile.GetComponent<Bullet>();
                // The heading leans toward the spawn side, so a left missile flies along
                // (-1,0,-2).
                if (buckShotFlag)
                    missile.SetDirection(new Vector3(-1, 0, -2));
                else
                    missile.SetDirection(new Vector3(1, 0, -2));
                missile.elementalDamageRatios.SetAll( elementalRatios);
                missile.damage = DamagePassiveItem;
                missile.ignoreDefense = 0;
                missile.passThroughNum = passThroughNum;
                missile.armorPen = armorPen;
                var bullet3 = tmMissile.GetComponent<Bullet3>();
                if (bullet3 != null)
                {
                    bullet3.SetElemental(elemental, elementalSubType);
                    bullet3.SetLevel(bulletLevel);
                }
                buckShotFlag = !buckShotFlag;
            }
        }
		// Burst timing example with repeat 3, shortDelay 0.25 and longDelay 1.3. Shots 1 and 2 add
		// 0.25 each. Shot 3 adds lag = 1.3 - 2×0.25 = 0.8, so a whole cycle lasts longDelay. The
		// clamp keeps the gap at least shortDelay.
		if(bulletTime < 0) {
			repeatNum ++;
			if(repeatNum >= repeat) {
				float lag = longDelay - (repeat -1) *shortDelay;
				lag = Mathf.Clamp (lag, shortDelay, float.MaxValue);
				bulletTime += lag;
				repeatNum = 0;
			} else {
				bulletTime += shortDelay;
			}
			// 미사일은 index로 정보를 가져옴.

			if(planeType == PlaneType.NF || planeType == PlaneType.SF || planeType == PlaneType.AC|| planeType == PlaneType.DB) {
                // In these plane types each pattern slot spawns its own prefab from bulletIndexz
                // at its own offset.
                var count = Mathf.Min(bulletDirections.Length, bulletPositions.Length, bulletIndexz.Length, bulletReflects.Length);
				for(int i = 0; i < count; i++) {
					Vector3 position = transform.position;
					position += bulletPositions[i];
					
					Transform tmMissile = PoolManager.Pools["Bullets"].Spawn(GlobalVariables.Instance.Bullet(bulletIndexz[i]), position, Quaternion.identity);
					Vector3 scale = tmMissile.transform.localScale;
					// The sign of x scale is set outright from Abs, so mirroring does not depend
					// on the spawned object's current scale.
					if(bulletReflects[i]) {
						scale.x = - Mathf.Abs(scale.x);
					} else {
						scale.x = Mathf.Abs(scale.x);
					}
					tmMissile.transform.localScale = scale;
					
					Bullet missile = tmMissile.GetComponent<Bullet>();
					missile.SetDirection(bulletDirections[i]);
                    // DB bullets get a random first speed value between 0.1 and 1.0 for each
                    // bullet; the other types use initSpeed.
                    if (planeType == PlaneType.DB)
                        missile.SetSpeed(Random.Range(0.1f, 1.0f), maxSpeed);
                    else missile.SetSpeed(initSpeed * 1.0f, maxSpeed);
					missile.elementalDamageRatios.SetAll( elementalRatios);
					missile.damage = DamagePassiveItem;
					missile.passThroughNum = passThroughNum;
					missile.armorPen = armorPen;
					// Bullet3 prefabs take the elemental and the level; plain bullets get only the
					// elemental. A BulletParticleLevel, if present, also gets both.
					var bullet3 = tmMissile.GetComponent<Bullet3>();
					if(bullet3 != null) {
						bullet3.SetElemental(elemental, elementalSubType);
						bullet3.SetLevel(bulletLevel);
					} else {
						missile.SetElemental(elemental, elementalSubType);
					}
					BulletParticleLevel bpl = tmMissile.GetComponent<BulletParticleLevel>();
					if(bpl != null) {
						bpl.SetLevel(bulletLevel);
						bpl.SetElemental(elemental, elementalSubType);
					}
				}
            }
            else {
                // Every slot here uses the single BulletIndex prefab; bulletIndexz and
                // bulletReflects are not read.
                Quaternion rotation = Quaternion.identity;
                Vector3 basePosition = transform.position;
                if (BuckShot)
                {
                    // BuckShot shifts the volley 0.05 left or right in turn. It also turns the
                    // whole volley by a random angle between -2 and 4 degrees, mirrored on
                    // alternate volleys.
                    basePosition += new Vector3(buckShotFlag ? -0.05f : 0.05f, 0.0f, 0.0f);
                    float angle = UnityEngine.Random.Range(-2.0f, 4.0f);
                    rotation = Quaternion.Euler(new Vector3(0.0f, buckShotFlag ? angle : -angle, 0.0f));
                    buckShotFlag = !buckShotFlag;                    
                }
                
                int count = Mathf.Min(bulletDirections.Length, bulletPositions.Length);
				for(int i = 0; i < count; i++) {
                    for (int j = 0; j < duplicateNum; j++)
                    {
                        Vector3 direction = rotation * bulletDirections[i];
                        // Duplicates sit 0.03 apart, perpendicular to their direction and centred
                        // on the slot. With duplicateNum 3, j - 1 gives -1, 0, 1, so the offsets
                        // are -0.03, 0 and 0.03. With 1 the offset is 0.
                        Vector3 positionOffset = Quaternion.Euler(0, 90, 0) * direction.normalized  * 0.03f * (j - (duplicateNum - 1) / 2f);
                        Transform tmMissile = PoolManager.Pools["Bullets"].Spawn(GlobalVariables.Instance.Bullet(BulletIndex),
                            basePosition + bulletPositions[i] + positionOffset, 
                            Quaternion.identity);
                        
                        Bullet missile = tmMissile.GetComponent<Bullet>();
                        missile.SetDirection(direction);
                        missile.SetSpeed(initSpeed * 1.0f, maxSpeed);
                        if (hasSubElemental)
                            missile.SetElemental(elemental, subElemental);
                        else
                            missile.SetElemental(elemental, elementalSubType);

                        missile.elementalDamageRatios.SetAll(elementalRatios);
                        missile.damage = DamagePassiveItem;
                        missile.passThroughNum = passThroughNum;
                        missile.armorPen = armorPen;
                    }
				}
			}
		}
		// The decrement comes after the firing test, and slowRate scales it.
		bulletTime -= Time.deltaTime * slowRate;
	}
    private float dbMissileTime;
	private PlayerPlaneData planeData;

	/// <summary>
	/// Star 1 gives 30 and star 3 gives 50.
	/// </summary>
	public int BulletLevelMax( int star ) {
		return star * 10 + 20;
	}
	
	/// <summary>
	/// Order matters. planeData, star and bulletLevelMax are set before SetLevel, so the clamp uses
	/// the new maximum and Damage is recomputed. Delays are divided by AttackSpeed in float:
	/// ShortDelay 1 with AttackSpeed 4 gives 0.25. AttackType values 0, 1, 3 and 6 get patterns;
	/// any other value logs an error.
	/// </summary>
	public void SetBulletType(PlayerPlaneData planeData) {
        this.planeData = planeData;
		star = planeData.Star;
		bulletLevelMax = BulletLevelMax(star);
		SetLevel(planeData.Level);
		planeType = (PlaneType)planeData.AttackType;
		bulletStyle = planeData.BulletStyle;
		elemental = planeData.Elemental;
        elementalSubType = planeData.BulletStyle;
		shortDelay = (float)planeData.ShortDelay / planeData.AttackSpeed;
		longDelay = (float)planeData.LongDelay / planeData.AttackSpeed;
		passThroughNum = 0;
		armorPen = 0;
        if (planeData.AttackType == 0) {
			bulletIndexz = new int[3];
			// Type 0 has three slots. The middle one uses (Star-1)×2 and the outer two use that
			// plus 1, so Star 2 gives 3, 2, 3 in a 20 degree fan.
			bulletIndexz[0] = (planeData.Star - 1) * 2 + 1;
			bulletIndexz[1] = (planeData.Star - 1) * 2;
			bulletIndexz[2] = (planeData.Star - 1) * 2 + 1;
			bulletReflects = new bool[3];
			bulletReflects[0] = false;
			bulletReflects[1] = false;
			bulletReflects[2] = false;
			repeat = planeData.BulletRepeat;
			initSpeed = 3.0f;
			maxSpeed = 3.0f;
			BuckShot = false;
			SetBulletDirections(3, 20, 0.07f);
		}else if (planeData.AttackType == 1) {
			bulletIndexz = new int[2];
			// Type 1 fires two copies of prefab 15+Star-1, the first mirrored, both parallel and
			// 0.18 apart.
			bulletIndexz[0] = 15 + planeData.Star - 1;
			bulletIndexz[1] = 15 + planeData.Star - 1;
			bulletReflects = new bool[2];
			bulletReflects[0] = true;
			bulletReflects[1] = false;
			repeat = planeData.BulletRepeat;
			initSpeed = 3.0f;
			maxSpeed = 3.0f;
			BuckShot = false;
			SetBulletDirections(2, 0, 0.18f);
		}
		else if (planeData.AttackType == 3) {
			bulletIndexz = new int[1];
			bulletReflects = new bool[1];
			bulletIndexz[0] = 10 + planeData.Star - 1;
			bulletReflects[0] = false;
			// Here the data's repeat and the delays computed above are overridden. The result is
			// bursts of 12 shots 0.03 apart, with a final gap of 0.8 - 11×0.03 = 0.47.
			repeat = planeData.BulletRepeat;
			initSpeed = 5.0f;
			maxSpeed = 5.0f;
			BuckShot = false;
			shortDelay = 0.03f;
			repeat = 12;
			longDelay = 0.8f;
			SetBulletDirections(1, 0, 0.07f);
		} else if (planeData.AttackType == 6) {
            // Type 6 has one slot per star, in a fan of Star-1 degrees; Star 3 gives headings -1,
            // 0 and 1 degree. A bulletStyle outside 0 to 2 leaves the index at 0, the array
            // default.
            int count = planeData.Star;
            bulletIndexz = new int[count];
            bulletReflects = new bool[count];
            for (int i = 0; i < count; i++)
            {
                switch (bulletStyle)
                {
                    case 0:
                        bulletIndexz[i] = 20;
                        break;
                    case 1:
                        bulletIndexz[i] = 33;
                        break;
                    case 2:
                        bulletIndexz[i] = 35;
                        break;
                }
                bulletReflects[i] = false;
            }
            repeat = planeData.BulletRepeat;
            initSpeed = 0.1f;
            maxSpeed = 4.0f;
            BuckShot = false;
            SetBulletDirections(planeData.Star, planeData.Star - 1, 0.1f);
        }
        else {
			// Falls back to one straight shot with bulletIndex 0. bulletIndexz, bulletReflects and
			// repeat keep their previous values.
			DebugEx.LogError("unknown bullet type");
			bulletIndex = 0;
			initSpeed = 3.0f;
			maxSpeed = 3.0f;
			BuckShot = false;
			SetBulletDirections(1, 0, 0.07f);
		}
    }

    /// <summary>
    /// For SF, level 1 gives one shot. Levels 2 to 8 give one bullet per level, with the fan
    /// widening 5 degrees per extra bullet. Above 8 the fan stays at 40 degrees.
    /// </summary>
    private void SetBulletShape(PlaneType type, int bulletLevel) {
		if(type == PlaneType.SF) {
			if(bulletLevel <= 1) {
				SetBulletDirections(1, 0, 0.07f);
			} else if(bulletLevel <= 8) {
				SetBulletDirections(bulletLevel, (bulletLevel - 1) * 5, 0.07f);
			} else { 
				SetBulletDirections(bulletLevel, 40, 0.07f);
			}
		}
	}

    /// <summary>
    /// up만큼 레벨을 증가
    /// </summary>
    public void LevelUp(int up) {
        // SetLevel clamps the result into the current level range.
        SetLevel(bulletLevel + up);
    }

    /// <summary>
    /// down에큼 레벨을 감소시킨다.
    /// </summary>
    public void LevelDown(int down) {
        SetLevel(bulletLevel - down);
    }

    /// <summary>
    /// Clamps to [1, bulletLevelMax]; the minimum is checked last, so it wins if the maximum is
    /// below 1. Damage = table damage × BulletDamageFactor × (1 + NormalDamage), e.g. 100 × 1.2 ×
    /// 1.1 = 132.
    /// </summary>
    private void SetLevel(int level) {
		bulletLevel = level;
		if(bulletLevel > bulletLevelMax) {
			bulletLevel = bulletLevelMax;
		}
		if(bulletLevel < bulletLevelMin) {
			bulletLevel = bulletLevelMin;
		}

        if (planeData != null) {
            Damage = GameData.playingCards.GetDamage(planeData.Idx, bulletLevel) * 
                planeData.BulletDamageFactor * (1 + planeData.Passive.NormalDamage);
            IgnoreDefense = GameData.playingCards.GetIgnoreDefense(planeData.Idx);
        }
	}

    /// <summary>
    /// Builds a fan centred on -Z. With num 3, angle 20 and xInterval 0.07, the headings are -10, 0
    /// and 10 degrees and x is -0.07, 0 and 0.07. The z offset is 0, -0.04 and 0, so the middle
    /// bullet starts ahead. num 1 is handled separately because the spacing divides by num - 1.
    /// </summary>
    private void SetBulletDirections(int num, float angle, float xInterval = 0.07f) {
		bulletDirections = new Vector3[num];
		bulletPositions = new Vector3[num];
		float width = 0.04f;
		if(num == 1) {
			bulletDirections[0] = new Vector3(0, 0, -1);
			bulletPositions[0] = Vector3.zero;
		} else {
			for(int i = 0; i < num; i ++) {
				float degree = -(angle / 2) + (i) * angle / (num - 1);
				float rad = degree * Mathf.Deg2Rad;
				bulletDirections[i] = new Vector3(
					Mathf.Sin(rad), 0, -Mathf.Cos(rad)
					);
				float x = -xInterval * (num - 1) / 2f + xInterval * i;
				float y = ( i  < (num / 2) ? i : (num-1) - i)*(-width);
				bulletPositions[i] = new Vector3(
					x, 0, y
				);
			}
		}
	}

    private void SetBulletDirection360(int num, float angle)
    {
        bulletDirections = new Vector3[num];
        bulletPositions = new Vector3[num];

        float startAngle = 270 - angle / 2;
        for (int i = 0; i < num; i++)
        {
            bulletPositions[i] = new Vector3(0, 0, 0.15f);
            float radian = (startAngle + (angle) / (num -1) * i) * Mathf.Deg2Rad;
            
            bulletDirections[i] = new Vector3(
                Mathf.Cos(radian), 0, Mathf.Sin(radian)
           );
        }
    }

    private int BulletIndex {
        get {
            return bulletIndex;
        }
    }
}
