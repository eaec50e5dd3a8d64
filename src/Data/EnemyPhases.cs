// Stand-in for the game's boss phase runners: EnemyPlanePhase moves the boss and EnemyBulletPhase fires
// its bullet patterns phase by phase in coroutines; Stop ends the running phase for good (raid time-out).
using UnityEngine;

public class EnemyPlanePhase : MonoBehaviour
{
	public bool IsStopped { get; private set; }

	public void Stop()
	{
		IsStopped = true;
		StopAllCoroutines();
	}
}

public class EnemyBulletPhase : MonoBehaviour
{
	public bool IsStopped { get; private set; }

	public void Stop()
	{
		IsStopped = true;
		StopAllCoroutines();
	}
}
