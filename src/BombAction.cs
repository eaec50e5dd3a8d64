/*
 * Runs a timed bomb sweep. Run arms it and sets the damage from the current player plane. Each
 * unpaused Update then moves three effect rows toward negative z, spawns explosion effects on
 * per-row timers, clears enemy bullets on a schedule and damages enemies that row 0 has passed.
 * Run is ignored while a sweep is active, and Update does nothing while the player is paused, so
 * every timer freezes during a pause.
 */
using UnityEngine;
using System.Collections.Generic;

public class BombAction : MonoBehaviour
{
    private static readonly string EffectPath = "Effect/RedBomb";

    /// <summary>
    /// Run-length clock compared against RunTime; it counts only unpaused frames.
    /// </summary>
    private float ElapsedTime;

    private float PlaneVelocity = 1.2f;
    private float RunTime = 5f;

    /// <summary>
    /// Per-row countdowns to the next effect spawn; a row spawns once its value drops below zero,
    /// then waits another 0.7 s.
    /// </summary>
    private float[] times = new float[3];
    /// <summary>
    /// Z coordinate of each effect row; row 0 also serves as the damage line.
    /// </summary>
    private float[] positions = new float[3];

    public bool IsRun { get; private set; }

    /// <summary>
    /// Enemies already hit in the current sweep, so each active enemy takes the bomb damage once
    /// per Run.
    /// </summary>
    private List<Enemy> damagedEnemy = new List<Enemy>();
    private float damageTick = 0.1f;
    private float damageTickTime = 0f;
    private float damage = 100f;

    private int DespawnEnemyBulletIndex = 0;
    /// <summary>
    /// Seconds into the sweep at which all enemy bullets are cleared; the index advances at most
    /// one entry per frame.
    /// </summary>
    private float[] DespawnEnemyBulletTime = new float[] { 1.0f, 2.0f, 3.0f, 4.0f };
    private float elapsedTime = 0f;
    
    // Use this for initialization
    void Start()
    {
        IsRun = false;
    }

    public void Run()
    {
        if (IsRun)
        {
            return;
        }

        Player.Instance.LoopEvasion();

        positions[0] = 1f;
        positions[1] = 1.7f;
        positions[2] = 2.4f;

        ElapsedTime = 0f;
        IsRun = true;
        times[0] = 1.3f;
        times[1] = 1.15f;
        times[2] = 1.0f;

        damagedEnemy.Clear();
        damageTickTime = 0f;

        elapsedTime = 0f;
        DespawnEnemyBulletIndex = 0;
        // Example: plane Damage 10, BombDamage 0.5 and PassiveAllDamageRatio 1 give 10 × 30 × 1.5
        // × 1 = 450 per hit.
        damage = Player.Instance.playerPlane.Damage * 30f * (1f + Player.Instance.Passive.BombDamage) * Player.Instance.PassiveAllDamageRatio;
    }

    private void SpawnEffect(Vector3 position)
    {
        // The prefab is loaded on every spawn; if the resource is missing, nothing is spawned.
        GameObject effect = Resources.Load(EffectPath) as GameObject;
        if (effect != null)
        {
            GameObject.Instantiate(effect, position, Quaternion.identity);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Player.Instance.NowPause ||
            !IsRun)
        {
            return;
        }

        // elapsedTime drives only the bullet-clear schedule; ElapsedTime, advanced below, ends the
        // sweep.
        elapsedTime += Time.deltaTime;
        // despawn && pause
        if (DespawnEnemyBulletIndex < DespawnEnemyBulletTime.Length &&
            DespawnEnemyBulletTime[DespawnEnemyBulletIndex] < elapsedTime)
        {
            PatternManager.Instance.DespawnAllEnemyBullets();
            ++DespawnEnemyBulletIndex;
        }

        // move forward
        positions[0] -= Time.deltaTime * PlaneVelocity;
        positions[1] -= Time.deltaTime * PlaneVelocity;
        positions[2] -= Time.deltaTime * PlaneVelocity;
        ElapsedTime += Time.deltaTime;

        // SPAWN Effect
        for (int i = 0; i < times.Length; ++i)
        {
            times[i] -= Time.deltaTime;
            if (times[i] < 0)
            {
                // The ternary binds the random offset to odd rows only: rows 0 and 2 sit at x
                // 0.25, row 1 anywhere from -0.75 to 0.25. Row 2 first fires at 1.0 s, then at 1.7
                // s, 2.4 s and so on.
                Vector3 pos = new Vector3(i % 2 == 0 ? 0.25f : -0.25f + Random.Range(-0.5f, 0.5f), -0.3f, positions[i]);
                SpawnEffect(pos);
                // Adding rather than resetting keeps the frame overshoot, so the 0.7 s period does
                // not drift.
                times[i] += 0.7f;
            }
        }

        // Damage
        damageTickTime += Time.deltaTime;
        if (damageTickTime > damageTick)
        {
            // Resetting to zero drops any excess over the 0.1 s tick, so damage checks run at most
            // once per frame and a little less often than every 0.1 s.
            damageTickTime = 0f;

            // Dropping inactive enemies lets a pooled enemy that is reactivated during the sweep
            // be hit again.
            damagedEnemy.RemoveAll(enemy => enemy.gameObject.activeSelf == false);

            SpawnPool pool = PoolManager.Pools[ReadOnlyValues.ENEMY_POOL_NAME];
            for (int i = 0; i < pool.Count; ++i)
            {
                Enemy enemy = pool[i].GetComponent<Enemy>();
                if (enemy == null)
                {
                    continue;
                }

                if (damagedEnemy.Contains(enemy) == false)
                {
                    // An enemy is hit once it is beyond row 0 minus 0.2. Row 0 starts at z 1 and
                    // moves 1.2 per second, so after 2 s it is at -1.4 and enemies with z above
                    // -1.6 qualify.
                    if (enemy.transform.position.z > positions[0] - 0.2f)
                    {
                        EnemyBossPattern boss = enemy.gameObject.GetComponent<EnemyBossPattern>();
                        if (boss != null)
                        {
                            // A boss takes damage on its main collider unless that collider is a
                            // dummy, plus on each part that is on; the whole boss counts as one
                            // entry in damagedEnemy.
                            if (!boss.bossCollider.IsDummy)
                            {
                                boss.bossCollider.Damaged(Elemental.None, damage, 0, 0.5f, false);
                            }

                            for (int j = 0; j < boss.parts.Length; ++j)
                            {
                                if (boss.parts[j].IsOn)
                                {
                                    boss.parts[j].Damaged(Elemental.None, damage, 0, 0.5f, false);
                                }
                            }
                        }
                        else
                        {
                            enemy.Damaged(Elemental.None, damage, 0, 1f, false);
                        }
                        damagedEnemy.Add(enemy);
                    }
                }
            }
        }

        // With RunTime 5, the sweep ends on the first frame after 5 s of unpaused time.
        if (ElapsedTime > RunTime)
        {
            IsRun = false;
        }
    }
}
