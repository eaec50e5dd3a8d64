// The game's active skill object (spawned from GlobalVariables.ActiveSkill by the skill
// button): for its duration it hits every enemy on screen each tick with the skill's table damage, then
// removes itself.
using UnityEngine;

public class ActiveSkillBase : MonoBehaviour
{
	public float duration = 3f;
	public float tick = 0.5f;

	float damage;
	float time;
	float tickTime;

	//! skillId is the ActiveSkillInfoz row's nIdx
	public void Init(int skillId, int star, int baseLevel, int skillLevel)
	{
		damage = 0f;
		for (int i = 0; i < GameData.activeSkills.Size; i++)
		{
			if (GameData.activeSkills.GetActiveSkill(i).nIdx == skillId)
				damage = GameData.activeSkills.GetDamage(i, baseLevel, skillLevel);
		}
		time = 0f;
		tickTime = 0f;
		transform.position = Player.Instance.Position;
	}

	void Update()
	{
		if (PatternManager.Instance != null && PatternManager.Instance.NowPause) return;
		time += Time.deltaTime;
		tickTime -= Time.deltaTime;
		if (tickTime <= 0f)
		{
			tickTime += tick;
			SpawnPool pool = PoolManager.Pools[ReadOnlyValues.ENEMY_POOL_NAME];
			for (int i = pool.Count - 1; i >= 0; i--)
			{
				if (i >= pool.Count) continue;
				Enemy enemy = pool[i].GetComponent<Enemy>();
				if (enemy != null)
					enemy.Damaged(Player.Instance.elemental, damage, 0, 0f, false);
			}
		}
		if (time >= duration)
			Destroy(gameObject);
	}
}
