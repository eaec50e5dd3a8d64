// The game's leveled bullet look: one child model per element (child i = Elemental i), shown
// by SetElemental; SetLevel keeps the launcher's bullet level for the look.
using UnityEngine;

public class Bullet3 : MonoBehaviour
{
	public Elemental elemental = Elemental.None;
	public int subType;
	public int level;

	public void SetElemental(Elemental elemental, int subType)
	{
		this.elemental = elemental;
		this.subType = subType;
		for (int i = 0; i < transform.childCount; i++)
			transform.GetChild(i).gameObject.SetActive(i == (int)elemental);
	}

	public void SetLevel(int level)
	{
		this.level = level;
	}
}
