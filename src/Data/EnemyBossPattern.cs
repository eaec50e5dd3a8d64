// The game's boss body: the boss's core collider and its breakable parts, each an Enemy
// that takes hits on its own.
using UnityEngine;

public class EnemyBossPattern : MonoBehaviour
{
	public Enemy bossCollider;
	public Enemy[] parts = new Enemy[0];
}
