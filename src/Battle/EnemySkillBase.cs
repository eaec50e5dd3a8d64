// The game's enemy skill (a pooled attack object in the "Skills" pool): runs its coroutines
// until Stop, which the pattern manager calls before sweeping it back into the pool.
using UnityEngine;

public class EnemySkillBase : MonoBehaviour
{
	public void Stop()
	{
		StopAllCoroutines();
	}
}
