// The game's bullet particle set: one child effect per bullet level; SetLevel shows the
// child of that level (the last one past the end), SetElemental records the element and sub type.
using UnityEngine;

public class BulletParticleLevel : MonoBehaviour
{
	public Elemental elemental;
	public int subType;
	public int level;

	public void SetElemental(Elemental elemental, int subType)
	{
		this.elemental = elemental;
		this.subType = subType;
	}

	public void SetLevel(int level)
	{
		this.level = level;
		int shown = Mathf.Min(level, transform.childCount - 1);
		for (int i = 0; i < transform.childCount; i++)
			transform.GetChild(i).gameObject.SetActive(i == shown);
	}
}
