// The game's bullet model: a bullet prefab with one child model per element; Init shows the
// child of the given element (child i = Elemental i) and hides the others.
using UnityEngine;

public class BulletModel : MonoBehaviour
{
	public Elemental elemental;

	public void Init(Elemental elemental)
	{
		this.elemental = elemental;
		for (int i = 0; i < transform.childCount; i++)
			transform.GetChild(i).gameObject.SetActive(i == (int)elemental);
	}
}
