// The game's formation wave (the prefab a mission's WavePatternAsset points at): a timed list
// of enemy spawns, each with its start position, Bezier curve and boss flag. The wave is over when every
// entry has spawned and all its enemies are gone; the boss part is over when every boss is killed.
using System;
using System.Collections.Generic;
using UnityEngine;

public class EnemyFormationWave : MonoBehaviour
{
	[Serializable]
	public class Entry
	{
		public float time;
		public Transform enemy;			// Enemy prefab
		public Vector3 position;
		public Bezier2Curve curve;
		public bool boss;
	}

	public List<Entry> entries = new List<Entry>();

	public float ElapsedTime { get; private set; }

	int next;
	int bossKilled;
	readonly List<EnemyBase> alive = new List<EnemyBase>();

	public void Init()
	{
		ElapsedTime = 0f;
		next = 0;
		bossKilled = 0;
		alive.Clear();
	}

	//! Makes one pooled instance of each enemy prefab ahead of time
	public void PreLoadEnemies()
	{
		SpawnPool pool = PoolManager.Pools[ReadOnlyValues.ENEMY_POOL_NAME];
		List<Transform> done = new List<Transform>();
		for (int i = 0; i < entries.Count; i++)
		{
			if (entries[i].enemy == null || done.Contains(entries[i].enemy)) continue;
			done.Add(entries[i].enemy);
			pool.Despawn(pool.Spawn(entries[i].enemy));
		}
	}

	public void UpdateWave(float deltaTime)
	{
		ElapsedTime += deltaTime;
		bool stop = PatternManager.Instance != null && PatternManager.Instance.StopSpawn;
		while (next < entries.Count && entries[next].time <= ElapsedTime)
		{
			Entry e = entries[next++];
			if (stop || e.enemy == null) continue;
			Transform t = PoolManager.Pools[ReadOnlyValues.ENEMY_POOL_NAME].Spawn(e.enemy, e.position, Quaternion.identity);
			Enemy enemy = t.GetComponent<Enemy>();
			alive.Add(enemy);
			enemy.Init(this, e.curve, e.position, e.boss);
		}
	}

	public void EnemyGone(EnemyBase enemy)
	{
		alive.Remove(enemy);
		if (enemy.IsBoss && enemy.Killed)
			bossKilled++;
	}

	public bool AllEnemyDead()
	{
		return next >= entries.Count && alive.Count == 0;
	}

	public bool AllBossDead()
	{
		int bosses = 0;
		for (int i = 0; i < entries.Count; i++)
			if (entries[i].boss) bosses++;
		return bosses > 0 && bossKilled >= bosses;
	}

	//! Ends the wave: nothing more spawns and whatever is left leaves
	public void Clear()
	{
		next = entries.Count;
		foreach (EnemyBase enemy in alive.ToArray())
			enemy.Despawn();
	}
}
