// The game's boss phase runners: EnemyPlanePhase moves the boss and EnemyBulletPhase fires
// its bullet patterns phase by phase in coroutines; Stop ends the running phase for good (raid time-out).
using UnityEngine;

public class EnemyPlanePhase : MonoBehaviour
{
	public void Stop()
	{
		StopAllCoroutines();
	}
}

public class EnemyBulletPhase : MonoBehaviour
{
	public void Stop()
	{
		StopAllCoroutines();
	}
}
