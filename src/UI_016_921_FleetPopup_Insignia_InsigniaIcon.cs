/*
 * Builds one insignia choice in a fleet insignia popup: it binds its own widget fields to child
 * objects by name, draws the insignia for an index and marks whether that index is selected. Awake
 * uses reflection to collect the typed fields and name-matched child transforms, then writes each
 * matching component into its field. Start and SetData then redraw through SettingData. A click
 * reports the stored index to the parent popup, and SelectedIndex only redraws the frame and
 * insignia sprites.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class UI_016_921_FleetPopup_Insignia_InsigniaIcon : cUIScrollListBase
{
	/// <summary>
	/// Field-name segment matching in the Initialize_ methods skips this field, because only fields
	/// of the widget types are gathered.
	/// </summary>
	private Hashtable hash = new Hashtable();

	/// <summary>
	/// Last '_'-separated segment of the runtime type name, here "InsigniaIcon"; a child object is
	/// bound only when its name contains it.
	/// </summary>
	private string prefix;

	/// <summary>
	/// Reflected fields of each widget type, paired by count with the objList_ lists below; a pair
	/// is cleared once Initialize_CheckList finds the counts equal.
	/// </summary>
	private List<FieldInfo> valList_Label = new List<FieldInfo>();

	private List<FieldInfo> valList_Button = new List<FieldInfo>();

	private List<FieldInfo> valList_Sprite = new List<FieldInfo>();

	private List<FieldInfo> valList_Texture = new List<FieldInfo>();

	private List<FieldInfo> valList_Toggle = new List<FieldInfo>();

	private List<FieldInfo> valList_DragPanel = new List<FieldInfo>();

	private List<FieldInfo> valList_Input = new List<FieldInfo>();

	/// <summary>
	/// Child transforms whose names contain a Suffix marker; no else is used, so a name containing
	/// several markers lands in several lists.
	/// </summary>
	private List<Transform> objList_Label = new List<Transform>();

	private List<Transform> objList_Button = new List<Transform>();

	private List<Transform> objList_Sprite = new List<Transform>();

	private List<Transform> objList_Texture = new List<Transform>();

	private List<Transform> objList_Toggle = new List<Transform>();

	private List<Transform> objList_DragPanel = new List<Transform>();

	private List<Transform> objList_Input = new List<Transform>();

	/// <summary>
	/// Insignia index shown by this icon; it stays -1 until SetData is called.
	/// </summary>
	private int nIdx = -1;

	/// <summary>
	/// The three widget fields below are filled by reflection in Initialize_Button and
	/// Initialize_Sprite, matched by the second segment of their names ("FrameBG", "Insignia").
	/// </summary>
	private UIButton btn_FrameBG;

	private UISprite spr_FrameBG;

	private UISprite spr_Insignia;

	private bool bIsSelected;

	/// <summary>
	/// The prefix must be set before Initialize, since every binding step filters child names by
	/// it.
	/// </summary>
	private void Awake()
	{
		string[] array = GetType().ToString().Split('_');
		prefix = array[array.Length - 1];
		Initialize();
	}

	private void Start()
	{
		SettingData();
	}

	/// <summary>
	/// Order matters: the field and object lists must be filled before binding, and
	/// Initialize_CheckList must run last, because it empties every list whose counts match. Called
	/// earlier, it would leave those fields unbound.
	/// </summary>
	private void Initialize()
	{
		Initialize_FieldsInfo();
		Initialize_ObjectsInfo();
		Initialize_Label();
		Initialize_Button();
		Initialize_Sprite();
		Initialize_Texture();
		Initialize_Toggle();
		Initialize_Input();
		Initialize_DragPanel();
		Initialize_CheckList();
	}

	private void Initialize_FieldsInfo()
	{
		// NonPublic is needed because all the widget fields here are private; only an exact type
		// match counts, so subclasses of these widgets are not gathered.
		FieldInfo[] fields = GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		foreach (FieldInfo fieldInfo in fields)
		{
			if (fieldInfo.FieldType == typeof(UILabel))
			{
				valList_Label.Add(fieldInfo);
				continue;
			}
			if (fieldInfo.FieldType == typeof(UIButton))
			{
				valList_Button.Add(fieldInfo);
				continue;
			}
			if (fieldInfo.FieldType == typeof(UISprite))
			{
				valList_Sprite.Add(fieldInfo);
				continue;
			}
			if (fieldInfo.FieldType == typeof(UITexture))
			{
				valList_Texture.Add(fieldInfo);
				continue;
			}
			if (fieldInfo.FieldType == typeof(UIToggle))
			{
				valList_Toggle.Add(fieldInfo);
				continue;
			}
			if (fieldInfo.FieldType == typeof(UIInput))
			{
				valList_Input.Add(fieldInfo);
				continue;
			}
			if (fieldInfo.FieldType == typeof(CustomDraggablePanel))
			{
				valList_DragPanel.Add(fieldInfo);
				continue;
			}
		}
	}

	private void Initialize_ObjectsInfo()
	{
		// GetComponentsInChildren includes this object's own transform as well as its descendants.
		Transform[] componentsInChildren = base.transform.GetComponentsInChildren<Transform>();
		foreach (Transform transform in componentsInChildren)
		{
			if (transform.name.Contains(Suffix.Label))
			{
				objList_Label.Add(transform);
			}
			if (transform.name.Contains(Suffix.Button))
			{
				objList_Button.Add(transform);
			}
			if (transform.name.Contains(Suffix.Sprite))
			{
				objList_Sprite.Add(transform);
			}
			if (transform.name.Contains(Suffix.Texture))
			{
				objList_Texture.Add(transform);
			}
			if (transform.name.Contains(Suffix.Toggle))
			{
				objList_Toggle.Add(transform);
			}
			if (transform.name.Contains(Suffix.Input))
			{
				objList_Input.Add(transform);
			}
			if (transform.name.Contains(Suffix.DragPanel))
			{
				objList_DragPanel.Add(transform);
			}
		}
	}

	/// <summary>
	/// Equal counts mean the pairing is finished, so both lists are released. On a mismatch, both
	/// lists are kept and only a warning is logged.
	/// </summary>
	private void Initialize_CheckList()
	{
		if (valList_Label.Count == objList_Label.Count)
		{
			valList_Label.Clear();
			objList_Label.Clear();
		}
		else
		{
			DebugEx.LogWarningF("Missmatch UILabel : Value[{0}] / Object[{1}]", valList_Label.Count, objList_Label.Count);
		}
		if (valList_Button.Count == objList_Button.Count)
		{
			valList_Button.Clear();
			objList_Button.Clear();
		}
		else
		{
			DebugEx.LogWarningF("Missmatch UIButton : Value[{0}] / Object[{1}]", valList_Button.Count, objList_Button.Count);
		}
		if (valList_Sprite.Count == objList_Sprite.Count)
		{
			valList_Sprite.Clear();
			objList_Sprite.Clear();
		}
		else
		{
			DebugEx.LogWarningF("Missmatch UISprite : Value[{0}] / Object[{1}]", valList_Sprite.Count, objList_Sprite.Count);
		}
		if (valList_Texture.Count == objList_Texture.Count)
		{
			valList_Texture.Clear();
			objList_Texture.Clear();
		}
		else
		{
			DebugEx.LogWarningF("Missmatch UITexture : Value[{0}] / Object[{1}]", valList_Texture.Count, objList_Texture.Count);
		}
		if (valList_Toggle.Count == objList_Toggle.Count)
		{
			valList_Toggle.Clear();
			objList_Toggle.Clear();
		}
		else
		{
			DebugEx.LogWarningF("Missmatch UIToggle : Value[{0}] / Object[{1}]", valList_Toggle.Count, objList_Toggle.Count);
		}
		if (valList_Input.Count == objList_Input.Count)
		{
			valList_Input.Clear();
			objList_Input.Clear();
		}
		else
		{
			DebugEx.LogWarningF("Missmatch UIInput : Value[{0}] / Object[{1}]", valList_Input.Count, objList_Input.Count);
		}
		if (valList_DragPanel.Count == objList_DragPanel.Count)
		{
			valList_DragPanel.Clear();
			objList_DragPanel.Clear();
		}
		else
		{
			DebugEx.LogWarningF("Missmatch DragPanel : Value[{0}] / Object[{1}]", valList_DragPanel.Count, objList_DragPanel.Count);
		}
	}

	/// <summary>
	/// Pairs a child to a field when the second '_' segment of both names is equal. For example, a
	/// child whose name splits to "x", "Title", … fills a field named lbl_Title. Names must contain
	/// at least one '_' for index 1 to exist. The first matching field wins.
	/// </summary>
	private void Initialize_Label()
	{
		foreach (Transform item in objList_Label)
		{
			if (!item.name.Contains(prefix))
			{
				continue;
			}
			UILabel component = item.GetComponent<UILabel>();
			if (component != null)
			{
				string[] array = item.name.Split('_');
				bool flag = false;
				foreach (FieldInfo fieldInfo in valList_Label)
				{
					string[] array2 = fieldInfo.Name.Split('_');
					if (array[1] == array2[1])
					{
						// SetValue with this instance writes straight into the private field,
						// replacing any earlier value.
						fieldInfo.SetValue(this, component);
						flag = true;
						break;
					}
				}
				// A child that passed the prefix filter but matched no field is only logged and
				// otherwise left unbound.
				if (!flag)
				{
					DebugEx.LogWarningF("Failed Set Value : {0}", item.name);
				}
			}
			else
			{
				DebugEx.LogErrorF("Failed Get Component : {0}", item.name);
			}
		}
	}

	private void Initialize_Button()
	{
		foreach (Transform item in objList_Button)
		{
			if (!item.name.Contains(prefix))
			{
				continue;
			}
			UIButton uIButton = item.GetComponent<UIButton>();
			// Unlike labels, a missing button is created rather than reported. A BoxCollider is
			// added first, unless one exists, so the new UIButton has a collider to receive
			// clicks.
			if (uIButton == null)
			{
				if (item.GetComponent<BoxCollider>() == null)
				{
					item.gameObject.AddComponent<BoxCollider>();
				}
				uIButton = item.gameObject.AddComponent<UIButton>();
				DebugEx.LogWarningF("Set Components : {0}", item.name);
			}
			string[] array = item.name.Split('_');
			bool flag = false;
			foreach (FieldInfo fieldInfo in valList_Button)
			{
				string[] array2 = fieldInfo.Name.Split('_');
				if (array[1] == array2[1])
				{
					fieldInfo.SetValue(this, uIButton);
					flag = true;
					break;
				}
			}
			if (!flag)
			{
				DebugEx.LogWarningF("Failed Set Value : {0}", item.name);
			}
		}
	}

	private void Initialize_Sprite()
	{
		foreach (Transform item in objList_Sprite)
		{
			if (!item.name.Contains(prefix))
			{
				continue;
			}
			UISprite component = item.GetComponent<UISprite>();
			if (component != null)
			{
				string[] array = item.name.Split('_');
				bool flag = false;
				foreach (FieldInfo fieldInfo in valList_Sprite)
				{
					string[] array2 = fieldInfo.Name.Split('_');
					if (array[1] == array2[1])
					{
						fieldInfo.SetValue(this, component);
						flag = true;
						break;
					}
				}
				if (!flag)
				{
					DebugEx.LogWarningF("Failed Set Value : {0}", item.name);
				}
			}
			else
			{
				DebugEx.LogErrorF("Failed Get Component : {0}", item.name);
			}
		}
	}

	private void Initialize_Texture()
	{
		foreach (Transform item in objList_Texture)
		{
			if (!item.name.Contains(prefix))
			{
				continue;
			}
			UITexture uITexture = item.GetComponent<UITexture>();
			// A missing UITexture is added on the spot, so texture fields always get a component
			// once a name matches.
			if (uITexture == null)
			{
				uITexture = item.gameObject.AddComponent<UITexture>();
				DebugEx.LogWarningF("Set Components : {0}", item.name);
			}
			string[] array = item.name.Split('_');
			bool flag = false;
			foreach (FieldInfo fieldInfo in valList_Texture)
			{
				string[] array2 = fieldInfo.Name.Split('_');
				if (array[1] == array2[1])
				{
					fieldInfo.SetValue(this, uITexture);
					flag = true;
					break;
				}
			}
			if (!flag)
			{
				DebugEx.LogWarningF("Failed Set Value : {0}", item.name);
			}
		}
	}

	private void Initialize_Toggle()
	{
		foreach (Transform item in objList_Toggle)
		{
			if (!item.name.Contains(prefix))
			{
				continue;
			}
			UIToggle component = item.GetComponent<UIToggle>();
			if (component != null)
			{
				string[] array = item.name.Split('_');
				bool flag = false;
				foreach (FieldInfo fieldInfo in valList_Toggle)
				{
					string[] array2 = fieldInfo.Name.Split('_');
					if (array[1] == array2[1])
					{
						fieldInfo.SetValue(this, component);
						flag = true;
						break;
					}
				}
				if (!flag)
				{
					DebugEx.LogWarningF("Failed Set Value : {0}", item.name);
				}
			}
			else
			{
				DebugEx.LogErrorF("Failed Get Component : {0}", item.name);
			}
		}
	}

	private void Initialize_Input()
	{
		foreach (Transform item in objList_Input)
		{
			if (!item.name.Contains(prefix))
			{
				continue;
			}
			UIInput component = item.GetComponent<UIInput>();
			if (component != null)
			{
				string[] array = item.name.Split('_');
				bool flag = false;
				foreach (FieldInfo fieldInfo in valList_Input)
				{
					string[] array2 = fieldInfo.Name.Split('_');
					if (array[1] == array2[1])
					{
						fieldInfo.SetValue(this, component);
						flag = true;
						break;
					}
				}
				if (!flag)
				{
					DebugEx.LogWarningF("Failed Set Value : {0}", item.name);
				}
			}
			else
			{
				DebugEx.LogErrorF("Failed Get Component : {0}", item.name);
			}
		}
	}

	private void Initialize_DragPanel()
	{
		foreach (Transform item in objList_DragPanel)
		{
			if (!item.name.Contains(prefix))
			{
				continue;
			}
			CustomDraggablePanel component = item.GetComponent<CustomDraggablePanel>();
			if (component != null)
			{
				string[] array = item.name.Split('_');
				bool flag = false;
				foreach (FieldInfo fieldInfo in valList_DragPanel)
				{
					string[] array2 = fieldInfo.Name.Split('_');
					if (array[1] == array2[1])
					{
						fieldInfo.SetValue(this, component);
						flag = true;
						break;
					}
				}
				if (!flag)
				{
					DebugEx.LogWarningF("Failed Set Value : {0}", item.name);
				}
			}
			else
			{
				DebugEx.LogErrorF("Failed Get Component : {0}", item.name);
			}
		}
	}

	/// <summary>
	/// Runs from Start and again on every SetData, so each Setting_ step must be safe to repeat.
	/// </summary>
	private void SettingData()
	{
		Setting_Label();
		Setting_Button();
		Setting_Sprite();
		Setting_Texture();
		Setting_Toggle();
		Setting_Input();
		Setting_DragPanel();
	}

	private void Setting_Label()
	{
	}

	private void Setting_Button()
	{
		// Clearing first keeps exactly one click handler on the frame button, even though
		// SettingData runs more than once.
		btn_FrameBG.onClick.Clear();
		EventDelegate.Add(btn_FrameBG.onClick, OnClicked_FrameBGBtn);
	}

	private void Setting_Sprite()
	{
		// FleetData.GetInsignia maps the stored index to a sprite name. Before SetData, nIdx is
		// still -1 and that value is passed through.
		spr_Insignia.spriteName = FleetData.GetInsignia(nIdx);
		// The frame sprite is the only selection cue: one background name for selected and another
		// for unselected.
		if (bIsSelected)
		{
			spr_FrameBG.spriteName = "ms_setdeck_bg1";
		}
		else
		{
			spr_FrameBG.spriteName = "ms_setdeck_bg4";
		}
	}

	private void Setting_Texture()
	{
	}

	private void Setting_Toggle()
	{
	}

	private void Setting_Input()
	{
	}

	private void Setting_DragPanel()
	{
	}

	/// <summary>
	/// Stores the index first so that every redraw step, and later clicks, use the new value.
	/// Called right after instantiation, it can run before Start, which then draws the same data a
	/// second time.
	/// </summary>
	public void SetData(int index)
	{
		nIdx = index;
		SettingData();
	}

	private void OnClicked_FrameBGBtn()
	{
		// Looks up the nearest UI_016_920_FleetPopup_Insignia at or above this object, so the icon
		// must sit under that popup in the hierarchy. The icon reports only its index and leaves
		// the choice to the popup.
		UI_016_920_FleetPopup_Insignia componentInParent = GetComponentInParent<UI_016_920_FleetPopup_Insignia>();
		componentInParent.OnClicked_InsigniaIcon(nIdx);
	}

	/// <summary>
	/// Each icon receives the chosen index and compares it with its own. For example, with nIdx 3,
	/// SelectedIndex(3) selects it and SelectedIndex(5) clears it. Only the sprites are refreshed,
	/// leaving the click handler untouched.
	/// </summary>
	public void SelectedIndex(int index)
	{
		bIsSelected = index == nIdx;
		Setting_Sprite();
	}
}
