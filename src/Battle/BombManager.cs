// The game's bomb manager: starts the bomb run (BombAction) with the element's bomb effect,
// and spawns named bomb effects from Resources "Effect/<name>".
using UnityEngine;

public class BombManager : MonoBehaviour
{
	public static BombManager Instance { get; private set; }

	public BombAction bombAction;
	public Vector3 effectPosition = new Vector3(0, -0.3f, 0);

	void Awake()
	{
		Instance = this;
	}

	void OnDestroy()
	{
		Instance = null;
	}

	public bool IsRun()
	{
		return bombAction.IsRun;
	}

	public void Run(Elemental elemental)
	{
		if (bombAction.IsRun) return;
		SpawnEffect(elemental.ToString() + "Bomb");
		bombAction.Run();
	}

	public void SpawnEffect(string name)
	{
		GameObject effect = Resources.Load("Effect/" + name) as GameObject;
		if (effect != null)
			Instantiate(effect, effectPosition, Quaternion.identity);
	}
}
