// The game's enemy base: hit points and defence from its EnemyInfoz row (by name), the
// wave that spawned it, and leaving the enemy pool either killed (Despawn after death) or swept (Remove).
using UnityEngine;

public class EnemyBase : MonoBehaviour
{
	public string enemyName;
	public Elemental elemental = Elemental.None;
	//! Used when the enemy table has no row of that name
	public int defaultHP = 100;

	public int CurHP { get; set; }
	public int MaxHP { get; protected set; }
	public bool IsBoss { get; protected set; }
	public bool Killed { get; protected set; }

	protected int defence;
	EnemyFormationWave wave;

	protected void InitBase(EnemyFormationWave wave, bool isBoss)
	{
		this.wave = wave;
		IsBoss = isBoss;
		Killed = false;
		Leaving = false;
		EnemyInfozData row = GameData.enemies != null ? GameData.enemies.GetEnemy(enemyName) : null;
		MaxHP = row != null ? row.nHp : defaultHP;
		defence = row != null ? row.nDefence : 0;
		CurHP = MaxHP;
	}

	//! Swept off by the pattern manager: leaves without counting as a kill, at the end of the frame (the sweep walks
	//! the pool by index, so the pool keeps its count until then)
	public void Remove()
	{
		if (gameObject.activeSelf) Leaving = true;
	}

	//! Removed, going back to the pool at the end of this frame
	public bool Leaving { get; private set; }

	void LateUpdate()
	{
		if (!Leaving) return;
		Leaving = false;
		Despawn();
	}

	public void Despawn()
	{
		if (!gameObject.activeSelf) return;
		PoolManager.Pools[ReadOnlyValues.ENEMY_POOL_NAME].Despawn(transform);
	}

	// Any way out of play (pool despawn, pool sweep, scene end) tells the wave once.
	void OnDisable()
	{
		if (wave != null)
		{
			EnemyFormationWave w = wave;
			wave = null;
			w.EnemyGone(this);
		}
	}
}
