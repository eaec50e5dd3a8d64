// The game's list row holder: one row of a CustomDraggablePanel, Target being the instance of the row prefab.
using UnityEngine;

public class UIListItem
{
	public GameObject Target;

	public UIListItem(GameObject target)
	{
		Target = target;
	}
}
