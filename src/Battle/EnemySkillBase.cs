// Stand-in for the game's enemy skill (a pooled attack object in the "Skills" pool): runs its coroutines
// until Stop, which the pattern manager calls before sweeping it back into the pool.
using UnityEngine;

public class EnemySkillBase : MonoBehaviour
{
	public bool IsStopped { get; private set; }

	void OnSpawned()
	{
		IsStopped = false;
	}

	public void Stop()
	{
		IsStopped = true;
		StopAllCoroutines();
	}
}
