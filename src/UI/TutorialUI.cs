// The game's tutorial overlay: keeps the tutorial step (in PlayerPrefs), queues the steps the panels
// add and shows them one at a time (text, dim, arrow at the pointed object); a step ends by a tap (ShowText),
// a press (ClickBtn / Popup: OnClick) or the awaited action (DoAction: Action), then runs its callbacks.
using System.Collections.Generic;
using UnityEngine;

public class TutorialUI : MonoBehaviour
{
	public static readonly int Tutorial_Ingame_Basic = 0;
	public static readonly int Tutorial_Ingame_Bomb = 1;
	public static readonly int Tutorial_Ingame_Friend = 2;
	public static readonly int Tutorial_Ingame_Boss = 3;

	const string TutorialStepPref = "TutorialStep";

	public GameObject DimObj;
	public GameObject Obj;				// stands on the pointed object
	public GameObject ArrowObj;
	public GameObject TopTextBox;
	public UILabel TopTextLabel;
	public GameObject RightBottomTextBox;
	public UILabel BottomTextLabel;
	public GameObject RightNPC;
	public UISprite FingerSprite;

	Queue<TutorialData> steps = new Queue<TutorialData>();
	TutorialData current;

	static TutorialUI instance;
	public static TutorialUI Instance
	{
		get
		{
			if (instance == null && CommonUI.Instance != null)
				instance = CommonUI.Instance.TutorialUI;
			return instance;
		}
	}

	// -1: no tutorial running; otherwise the step the panels check and advance.
	public static int TutorialStep
	{
		get { return PlayerPrefs.GetInt(TutorialStepPref, -1); }
		set { PlayerPrefs.SetInt(TutorialStepPref, value); PlayerPrefs.Save(); }
	}

	// True while a step is shown or waiting.
	public static bool TutorialNow()
	{
		return instance != null && (instance.current != null || instance.steps.Count > 0);
	}

	public static bool IsTutorialMission()
	{
		return GlobalVariables.Instance.MissionType == MissionType.Tutorial;
	}

	void Awake()
	{
		instance = this;
		Hide();
	}

	void OnDestroy()
	{
		if (instance == this)
			instance = null;
	}

	public void AddTutorial(TutorialData data)
	{
		steps.Enqueue(data);
		if (current == null)
			ShowNext();
	}

	// Adds a callback that runs once, the next time the list (a button's onClick) is executed.
	public void AddEventDelegate(List<EventDelegate> list, EventDelegate.Callback callback)
	{
		EventDelegate.Callback once = null;
		once = delegate
		{
			EventDelegate.Remove(list, once);
			callback();
		};
		EventDelegate.Add(list, once);
	}

	// The pointed button (or the awaited popup) was pressed. A ClickBtn step with no action of its own presses
	// the button it points at.
	public void OnClick()
	{
		TutorialData data = current;
		if (data == null)
			return;
		UIButton button = (data.type == TutorialType.ClickBtn && data.onAction == null && data.target != null) ? data.target.GetComponent<UIButton>() : null;
		End(data);
		if (button != null)
			EventDelegate.Execute(button.onClick);
		if (current == null)
			ShowNext();
	}

	// A tap on the screen ends a text step.
	public void OnClickedScreen()
	{
		if (current != null && current.type == TutorialType.ShowText)
		{
			End(current);
			if (current == null)
				ShowNext();
		}
	}

	// The awaited action was done.
	public void Action()
	{
		if (current != null && current.type == TutorialType.DoAction)
		{
			End(current);
			if (current == null)
				ShowNext();
		}
	}

	public void ShowFinger(Vector3 pos, string spriteName)
	{
		FingerSprite.spriteName = spriteName;
		FingerSprite.transform.localPosition = pos;
		FingerSprite.gameObject.SetActive(true);
	}

	public void HideFinger()
	{
		FingerSprite.gameObject.SetActive(false);
	}

	void ShowNext()
	{
		if (steps.Count == 0)
		{
			Hide();
			return;
		}

		TutorialData data = steps.Dequeue();
		current = data;
		gameObject.SetActive(true);
		DimObj.SetActive(data.dim);
		TopTextBox.SetActive(data.top);
		RightBottomTextBox.SetActive(!data.top);
		RightNPC.SetActive(!data.top);
		(data.top ? TopTextLabel : BottomTextLabel).text = data.text;

		ArrowObj.SetActive(data.target != null);
		if (data.target != null)
		{
			Obj.transform.position = data.target.transform.position;
			ArrowObj.transform.localPosition = Obj.transform.localPosition + data.offset;

			// Pressing the pointed button itself also ends the step.
			UIButton button = data.type == TutorialType.ClickBtn && data.onAction == null ? data.target.GetComponent<UIButton>() : null;
			if (button != null)
				AddEventDelegate(button.onClick, delegate
				{
					if (current == data)
					{
						End(data);
						if (current == null)
							ShowNext();
					}
				});
		}
	}

	void End(TutorialData data)
	{
		current = null;
		ArrowObj.SetActive(false);
		if (data.onAction != null)
			data.onAction();
		if (data.onAction2 != null)
			data.onAction2();
	}

	void Hide()
	{
		DimObj.SetActive(false);
		ArrowObj.SetActive(false);
		TopTextBox.SetActive(false);
		RightBottomTextBox.SetActive(false);
		FingerSprite.gameObject.SetActive(false);
	}
}
