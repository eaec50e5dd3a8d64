// The game's tutorial step that the panels queue on TutorialUI: its type, two display
// flags, the text, the object it points at (or null) with the arrow offset, the action run when the step
// ends, a second action, and whether the pointed object is highlighted.
using UnityEngine;

public class TutorialData
{
	public TutorialType type;
	public bool dim;
	public bool top;
	public string text;
	public GameObject target;
	public Vector3 offset;
	public EventDelegate.Callback onAction;
	public EventDelegate.Callback onAction2;
	public bool highlight;

	public TutorialData(TutorialType type, bool dim, bool top, string text)
		: this(type, dim, top, text, null, Vector3.zero, null, null, false)
	{
	}

	public TutorialData(TutorialType type, bool dim, bool top, string text, GameObject target, Vector3 offset,
		EventDelegate.Callback onAction = null, EventDelegate.Callback onAction2 = null, bool highlight = false)
	{
		this.type = type;
		this.dim = dim;
		this.top = top;
		this.text = text;
		this.target = target;
		this.offset = offset;
		this.onAction = onAction;
		this.onAction2 = onAction2;
		this.highlight = highlight;
	}
}
