/*
 * Shows a join-request popup for one fleet. On Awake it fills its NGUI widget fields by reflection
 * from child objects whose names match, and on Start or SetData it fills those widgets from a
 * _FleetInfo. Fields are grouped by component type and child transforms by name suffix, and a
 * child is bound to the field whose second underscore-separated name part equals its own. Confirm
 * sends a join request for the fleet's index and, on success, shows a notice that closes this
 * popup and returns to the main panel; Cancel asks the parent fleet list to close it.
 */
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// 016_900
/// </summary>
public class UI_016_900_FleetPopup_Join : MonoBehaviour
{
	/// <summary>
	/// Filter used by every Initialize_ binder, so it must be set before Initialize runs, which
	/// Awake does.
	/// </summary>
	private string prefix;

	// Label
	UILabel lbl_ConfirmBtn;
	/// <summary>
	/// These label fields are set only by Initialize_Label through reflection: the part after
	/// "lbl_" (CancelBtn here) must equal the second underscore-separated part of a matching
	/// child's name, or the field stays null and Setting_Label throws on it.
	/// </summary>
	UILabel lbl_CancelBtn;
	UILabel lbl_Name;
	UILabel lbl_FleetString;
	UILabel lbl_JoinType;
	UILabel lbl_JoinTypeExplain;
	UILabel lbl_Check;
	UILabel lbl_Title;

	// Button
	UIButton btn_Confirm;
	/// <summary>
	/// Bound by Initialize_Button, which adds a UIButton, and a BoxCollider if needed, to a
	/// matching child that has none.
	/// </summary>
	UIButton btn_Cancel;

	// Sprite
	UISprite spr_Insignia;

	#region Private Fields
	private Hashtable hash = new Hashtable();

	/// <summary>
	/// Instance fields of any visibility whose declared type is exactly UILabel. Each val list
	/// pairs with the obj list of the same type below, and each pair is used only during
	/// Initialize.
	/// </summary>
	private List<FieldInfo> valList_Label = new List<FieldInfo>();
	private List<FieldInfo> valList_Button = new List<FieldInfo>();
	private List<FieldInfo> valList_Sprite = new List<FieldInfo>();
	private List<FieldInfo> valList_Texture = new List<FieldInfo>();
	private List<FieldInfo> valList_Toggle = new List<FieldInfo>();
	private List<FieldInfo> valList_DragPanel = new List<FieldInfo>();
	private List<FieldInfo> valList_Input = new List<FieldInfo>();

	/// <summary>
	/// Child transforms whose names contain the matching Suffix value; one transform can land in
	/// several of these lists because each suffix is tested separately.
	/// </summary>
	private List<Transform> objList_Label = new List<Transform>();
	private List<Transform> objList_Button = new List<Transform>();
	private List<Transform> objList_Sprite = new List<Transform>();
	private List<Transform> objList_Texture = new List<Transform>();
	private List<Transform> objList_Toggle = new List<Transform>();
	private List<Transform> objList_DragPanel = new List<Transform>();
	private List<Transform> objList_Input = new List<Transform>();
	#endregion

	#region MonoBehaviour Methods
	/// <summary>
	/// Binding happens here so the fields are set before this object's Start, or an early SetData,
	/// reads them.
	/// </summary>
	void Awake()
	{
		// Keeps the text after the last underscore of the type name, "Join" for
		// UI_016_900_FleetPopup_Join, so only child objects whose names contain it are bound.
		var temp = this.GetType().ToString().Split('_');
		prefix = temp[temp.Length - 1];
		Initialize();
	}

	/// <summary>
	/// Fills the widgets from whatever _info holds now, a default-constructed _FleetInfo unless
	/// SetData has already run.
	/// </summary>
	void Start()
	{
		SettingData();
	}
	#endregion

	#region Initialize Methods
	/// <summary>
	/// Order matters: fields and children must be gathered before the per-type binders read them,
	/// and Initialize_CheckList runs last because it may empty those lists.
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
		// The type comparison is exact, so a field declared as a subclass or base of one of these
		// types is not collected.
		var fields = this.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		foreach (var field in fields)
		{
			if (field.FieldType == typeof(UILabel))
			{
				valList_Label.Add(field);
			}
			else if (field.FieldType == typeof(UIButton))
			{
				valList_Button.Add(field);
			}
			else if (field.FieldType == typeof(UISprite))
			{
				valList_Sprite.Add(field);
			}
			else if (field.FieldType == typeof(UITexture))
			{
				valList_Texture.Add(field);
			}
			else if (field.FieldType == typeof(UIToggle))
			{
				valList_Toggle.Add(field);
			}
			else if (field.FieldType == typeof(UIInput))
			{
				valList_Input.Add(field);
			}
			else if (field.FieldType == typeof(CustomDraggablePanel))
			{
				valList_DragPanel.Add(field);
			}
		}
	}

	private void Initialize_ObjectsInfo()
	{
		// GetComponentsInChildren includes this object's own transform and, with no argument, only
		// active children.
		var infoFound = this.transform.GetComponentsInChildren<Transform>();
		foreach (var obj in infoFound)
		{
			if (obj.name.Contains(Suffix.Label))
			{
				objList_Label.Add(obj);
			}

			if (obj.name.Contains(Suffix.Button))
			{
				objList_Button.Add(obj);
			}

			if (obj.name.Contains(Suffix.Sprite))
			{
				objList_Sprite.Add(obj);
			}

			if (obj.name.Contains(Suffix.Texture))
			{
				objList_Texture.Add(obj);
			}

			if (obj.name.Contains(Suffix.Toggle))
			{
				objList_Toggle.Add(obj);
			}

			if (obj.name.Contains(Suffix.Input))
			{
				objList_Input.Add(obj);
			}

			if (obj.name.Contains(Suffix.DragPanel))
			{
				objList_DragPanel.Add(obj);
			}
		}
	}

	/// <summary>
	/// When a type's field count equals its candidate child count, both lists are released;
	/// otherwise both stay and the counts are logged. Equal counts do not prove every field was
	/// bound, because children are counted before the prefix filter and the name match.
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

	private void Initialize_Label()
	{
		foreach (var target in objList_Label)
		{
			// Example: a child named A_Title_B that also contains the prefix splits to A, Title, B
			// and binds to lbl_Title, whose second part is also Title. Names here need at least
			// one underscore, since part [1] is read without a length check.
			if (target.name.Contains(prefix))
			{
				UILabel lblComponent = target.GetComponent<UILabel>();
				if (lblComponent != null)
				{
					string[] findValNames = target.name.Split('_');
					bool isFound = false;
					foreach (var val in valList_Label)
					{
						string[] valValNames = val.Name.Split('_');
						// The first field with an equal second part wins and the search stops; a
						// later child with the same second part overwrites that field.
						if (findValNames[1] == valValNames[1])
						{
							val.SetValue(this, lblComponent);
							isFound = true;
							break;
						}
					}
					if (!isFound)
					{
						DebugEx.LogWarningF("Failed Set Value : {0}", target.name);
					}
				}
				else
				{
					// A child without UILabel is logged as an error and skipped, whereas buttons
					// and textures get the component added instead.
					DebugEx.LogErrorF("Failed Get Component : {0}", target.name);
				}
			}
		}
	}

	private void Initialize_Button()
	{
		foreach (var target in objList_Button)
		{
			if (target.name.Contains(prefix))
			{
				UIButton btnComponent = target.GetComponent<UIButton>();

				if (btnComponent == null)
				{
					// NGUI delivers clicks through colliders, so a collider is added before the
					// new UIButton when the child has none.
					if (target.GetComponent<BoxCollider>() == null)
					{
						target.gameObject.AddComponent<BoxCollider>();
					}
					btnComponent = target.gameObject.AddComponent<UIButton>();

					DebugEx.LogWarningF("Set Components : {0}", target.name);
				}

				string[] findValNames = target.name.Split('_');
				bool isFound = false;
				foreach (var val in valList_Button)
				{
					string[] valValNames = val.Name.Split('_');
					if (findValNames[1] == valValNames[1])
					{
						val.SetValue(this, btnComponent);
						isFound = true;
						break;
					}
				}
				if (!isFound)
				{
					DebugEx.LogWarningF("Failed Set Value : {0}", target.name);
				}
			}
		}
	}

	private void Initialize_Sprite()
	{
		foreach (var target in objList_Sprite)
		{
			if (target.name.Contains(prefix))
			{
				UISprite lblComponent = target.GetComponent<UISprite>();
				if (lblComponent != null)
				{
					string[] findValNames = target.name.Split('_');
					bool isFound = false;
					foreach (var val in valList_Sprite)
					{
						string[] valValNames = val.Name.Split('_');
						if (findValNames[1] == valValNames[1])
						{
							val.SetValue(this, lblComponent);
							isFound = true;
							break;
						}
					}
					if (!isFound)
					{
						DebugEx.LogWarningF("Failed Set Value : {0}", target.name);
					}
				}
				else
				{
					DebugEx.LogErrorF("Failed Get Component : {0}", target.name);
				}
			}
		}
	}

	private void Initialize_Texture()
	{
		foreach (var target in objList_Texture)
		{
			if (target.name.Contains(prefix))
			{
				UITexture lblComponent = target.GetComponent<UITexture>();

				// A missing UITexture is added before field matching runs, even if no field then
				// matches this child.
				if (lblComponent == null)
				{
					lblComponent = target.gameObject.AddComponent<UITexture>();

					DebugEx.LogWarningF("Set Components : {0}", target.name);
				}

				string[] findValNames = target.name.Split('_');
				bool isFound = false;
				foreach (var val in valList_Texture)
				{
					string[] valValNames = val.Name.Split('_');
					if (findValNames[1] == valValNames[1])
					{
						val.SetValue(this, lblComponent);
						isFound = true;
						break;
					}
				}
				if (!isFound)
				{
					DebugEx.LogWarningF("Failed Set Value : {0}", target.name);
				}
			}
		}
	}

	/// <summary>
	/// Same matching rule as Initialize_Label; a child without UIToggle is logged and skipped.
	/// </summary>
	private void Initialize_Toggle()
	{
		foreach (var target in objList_Toggle)
		{
			if (target.name.Contains(prefix))
			{
				UIToggle lblComponent = target.GetComponent<UIToggle>();
				if (lblComponent != null)
				{
					string[] findValNames = target.name.Split('_');
					bool isFound = false;
					foreach (var val in valList_Toggle)
					{
						string[] valValNames = val.Name.Split('_');
						if (findValNames[1] == valValNames[1])
						{
							val.SetValue(this, lblComponent);
							isFound = true;
							break;
						}
					}
					if (!isFound)
					{
						DebugEx.LogWarningF("Failed Set Value : {0}", target.name);
					}
				}
				else
				{
					DebugEx.LogErrorF("Failed Get Component : {0}", target.name);
				}
			}
		}
	}

	private void Initialize_Input()
	{
		foreach (var target in objList_Input)
		{
			if (target.name.Contains(prefix))
			{
				UIInput lblComponent = target.GetComponent<UIInput>();
				if (lblComponent != null)
				{
					string[] findValNames = target.name.Split('_');
					bool isFound = false;
					foreach (var val in valList_Input)
					{
						string[] valValNames = val.Name.Split('_');
						if (findValNames[1] == valValNames[1])
						{
							val.SetValue(this, lblComponent);
							isFound = true;
							break;
						}
					}
					if (!isFound)
					{
						DebugEx.LogWarningF("Failed Set Value : {0}", target.name);
					}
				}
				else
				{
					DebugEx.LogErrorF("Failed Get Component : {0}", target.name);
				}
			}
		}
	}

	private void Initialize_DragPanel()
	{
		foreach (var target in objList_DragPanel)
		{
			if (target.name.Contains(prefix))
			{
				CustomDraggablePanel lblComponent = target.GetComponent<CustomDraggablePanel>();
				if (lblComponent != null)
				{
					string[] findValNames = target.name.Split('_');
					bool isFound = false;
					foreach (var val in valList_DragPanel)
					{
						string[] valValNames = val.Name.Split('_');
						if (findValNames[1] == valValNames[1])
						{
							val.SetValue(this, lblComponent);
							isFound = true;
							break;
						}
					}
					if (!isFound)
					{
						DebugEx.LogWarningF("Failed Set Value : {0}", target.name);
					}
				}
				else
				{
					DebugEx.LogErrorF("Failed Get Component : {0}", target.name);
				}
			}
		}
	}
	#endregion

	#region Setting Methods
	/// <summary>
	/// Runs from Start and again from each SetData. Setting_Label, Setting_Button and
	/// Setting_Texture use the bound fields with no null checks, so they rely on Awake having bound
	/// them.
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
		lbl_ConfirmBtn.text = LanguageData.UIString(LanguageKey.Common_Confirm_Btn);
		lbl_CancelBtn.text = LanguageData.UIString(LanguageKey.Common_Cancel_Btn);
		lbl_Name.text = _info.szName;
		lbl_FleetString.text = LanguageData.UIString(LanguageKey.Community_Fleet_Btn);
		// bIsAutoJoinApply picks the free-join title and explanation; false picks the approval
		// wording.
		if (_info.bIsAutoJoinApply)
		{
			lbl_JoinType.text = LanguageData.UIString(LanguageKey.Fleet_JoinType_Free);
			lbl_JoinTypeExplain.text = LanguageData.UIString(LanguageKey.Fleet_JoinFree_Explain);
		}
		else
		{
			lbl_JoinType.text = LanguageData.UIString(LanguageKey.Fleet_JoinType_Approval);
			lbl_JoinTypeExplain.text = LanguageData.UIString(LanguageKey.Fleet_JoinApproval_Explain);
		}
		lbl_Check.text = LanguageData.UIString(LanguageKey.Fleet_Check_Join);
		lbl_Title.text = LanguageData.UIString(LanguageKey.Fleet_Title_JoinRequest);
	}

	private void Setting_Button()
	{
		// Clearing first keeps repeated SettingData calls from stacking handlers, so one click
		// sends one request.
		btn_Confirm.onClick.Clear();
		EventDelegate.Add(btn_Confirm.onClick, OnClicked_ConfirmBtn);

		btn_Cancel.onClick.Clear();
		EventDelegate.Add(btn_Cancel.onClick, OnClicked_CancelBtn);

	}

	private void Setting_Sprite()
	{
	}

	private void Setting_Texture()
	{
		// Maps the fleet's nMarkIdx to a sprite name and sets it on the insignia UISprite.
		spr_Insignia.spriteName = FleetData.GetInsignia(_info.nMarkIdx);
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
	#endregion

	#region Public Methods
	/// <summary>
	/// Starts as a default instance so Start can fill the widgets before SetData supplies real
	/// data.
	/// </summary>
	private _FleetInfo _info = new _FleetInfo();
	/// <summary>
	/// Replaces the shown fleet and refreshes every widget at once; call it only after Awake has
	/// run, or the label and button fields are still null.
	/// </summary>
	public void SetData(_FleetInfo info)
	{
		_info = info;
		SettingData();
	}
	#endregion

	#region OnClicked_Methods
	void OnClicked_ConfirmBtn()
	{
		LoadingSpinner.Instance.Show();
		// The spinner is hidden as soon as a reply arrives. A reply that is not MSGSM_Fleet_Join,
		// or whose bResult is false, leaves the popup open with no message.
		NetworkManager.FleetJoinRequest(_info.nIdx, p =>
		{
			LoadingSpinner.Instance.Hide();
			MSGSM_Fleet_Join msg = p as MSGSM_Fleet_Join;
			if (msg != null)
			{
				if (msg.MSGHeader.bResult)
				{
					// The Fleet_Request_Join text is formatted with the fleet name, and the lambda
					// given to the common popup hides this popup and switches to the main panel.
					CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Fleet_Title_JoinRequest), LanguageData.UIString(LanguageKey.Fleet_Request_Join, _info.szName), null, () =>
					{
						this.gameObject.SetActive(false);
						MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_MAIN);
					}, false);
				}
			}
		});
	}

	void OnClicked_CancelBtn()
	{
		// The popup must sit under a UI_016_200_FleetList, because the result is used without a
		// null check; that list then closes it.
		UI_016_200_FleetList pScript = GetComponentInParent<UI_016_200_FleetList>();
		pScript.ClosePopup();
	}

	#endregion
}
