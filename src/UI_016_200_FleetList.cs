/*
 * Builds the fleet list screen: it fetches fleets from the server, shows them in a scrolling list,
 * searches them by keyword and lets the user create a fleet or join or leave one. During Awake it
 * binds its private UI fields by reflection. Fields are grouped by component type and child
 * transforms by name suffix, and each child whose name contains the class-name prefix goes to the
 * field whose second underscore-separated token matches. The initial list response and each
 * successful search response replace fleetList and rerun SettingData, which relabels the screen,
 * rewires the buttons and rebuilds the list. Clicking a row either opens the join popup behind a
 * blocking button or confirms leaving through CommonPopup and FleetLeave.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

public class UI_016_200_FleetList : BasePanel
{
	/// <summary>
	/// Last underscore token of the runtime type name. Only children whose names contain it are
	/// bound to fields.
	/// </summary>
	private string prefix;
	private UILabel lbl_SearchBtn;
	private UILabel lbl_SearchInput;
	private UILabel lbl_CreateBtn;

	private UIButton btn_Search;
	private UIButton btn_Create;
	private UIButton btn_PopupBlock;

	private UIInput ipt_Search;

	private CustomDraggablePanel drg_Groupitem;
	private UI_016_900_FleetPopup_Join pop_FleetJoin;

	private Hashtable hash = new Hashtable();

	// Set Datas
	private List<FieldInfo> valList_Label = new List<FieldInfo>();
	private List<FieldInfo> valList_Button = new List<FieldInfo>();
	private List<FieldInfo> valList_Sprite = new List<FieldInfo>();
	private List<FieldInfo> valList_Texture = new List<FieldInfo>();
	private List<FieldInfo> valList_Toggle = new List<FieldInfo>();
	private List<FieldInfo> valList_DragPanel = new List<FieldInfo>();
	private List<FieldInfo> valList_Input = new List<FieldInfo>();

	// GameObjects
	private List<Transform> objList_Label = new List<Transform>();
	private List<Transform> objList_Button = new List<Transform>();
	private List<Transform> objList_Sprite = new List<Transform>();
	private List<Transform> objList_Texture = new List<Transform>();
	private List<Transform> objList_Toggle = new List<Transform>();
	private List<Transform> objList_DragPanel = new List<Transform>();
	private List<Transform> objList_Input = new List<Transform>();

	/// <summary>
	/// Data source for drg_Groupitem. Its reference is replaced wholesale by each successful list
	/// or search response, and the row callback indexes into it.
	/// </summary>
	private List<_FleetInfo> fleetList = new List<_FleetInfo>();

	/// <summary>
	/// True while btn_PopupBlock is active. OnClicked_Groupitem turns it on together with the join
	/// popup, and ClosePopup and Setting_Button turn it off.
	/// </summary>
	public bool isPopupOpen { get { return btn_PopupBlock.gameObject.activeInHierarchy; } }

	#region BasePanel
	protected override void Awake()
	{
		// For example, "UI_016_200_FleetList" splits into four tokens, so prefix becomes
		// "FleetList".
		string[] names = this.GetType().ToString().Split('_');
		prefix = names[names.Length - 1];

		// Fields must be bound before RequestData, because its response calls SettingData, which
		// dereferences the labels, buttons and drag panel.
		Initialize();
		RequestData();
	}

	protected override void Start()
	{
		base.Start();

		// Runs with whatever fleetList holds at that moment, which is empty unless the response
		// has already arrived. This still wires the buttons and labels, and the later response
		// rebuilds the list.
		SettingData();
	}

	public override void ShowPanel()
	{
		base.ShowPanel();

		// Marks the Friend tab as selected and shows the shared title with the fleet caption. The
		// title is hidden again in HidePanel.
		MainMenuPanelManager.Instance.SelectTab(MainMenuTab.Friend);
		MainMenuPanelManager.Instance.CommonTitle.SetTitle(LanguageData.UIString(LanguageKey.Community_Fleet_Btn), string.Empty, true);
		MainMenuPanelManager.Instance.CommonTitle.Show(true);
		MainMenuPanelManager.Instance.VIPBtn.HideVIPBtn();
	}

	public override void HidePanel()
	{
		base.HidePanel();

		MainMenuPanelManager.Instance.CommonTitle.Show(false);
	}
	#endregion

	#region Initialize
	private void Initialize()
	{
		// The two info passes must run first, because every binder reads the lists they fill.
		// Initialize_CheckList must run last, because it clears those lists when the counts agree.
		Initialize_BasePanelScript();
		Initialize_FieldsInfo();
		Initialize_ObjectsInfo();

		Initialize_Label();
		Initialize_Button();
		Initialize_Sprite();
		Initialize_Texture();
		Initialize_Toggle();
		Initialize_Input();
		Initialize_DragPanel();

		// Depends on Popups_Parent, which Initialize_BasePanelScript looks up from a child UIPanel
		// named "Popup".
		Initialize_Popup();
		Initialize_CheckList();
	}

	private void Initialize_BasePanelScript()
	{
		// Supplies the default main BGM clip name when the base panel has none assigned.
		if (BGM == null)
		{
			BGM = new AudioClipName();
			BGM.clipName = "BGM_Main";
		}

		// The whole lookup is skipped when UIObj is already set, so Popups_Parent is then not
		// searched here either.
		if (UIObj == null)
		{
			UIPanel[] panels = transform.GetComponentsInChildren<UIPanel>();
			foreach (UIPanel v in panels)
			{
				if (v.gameObject.name == "UI")
				{
					UIObj = v.gameObject;
				}
				else if (v.gameObject.name == "Popup")
				{
					Popups_Parent = v.transform;
				}

				// Stops scanning once both panels are found. If either one is absent, the loop
				// runs through every child panel.
				if (UIObj != null && Popups_Parent != null)
				{
					break;
				}
			}
		}
	}

	private void Initialize_FieldsInfo()
	{
		// Collects this type's instance fields of any visibility. The type check below is an exact
		// match, so a field whose type derives from one of these components is not collected.
		FieldInfo[] objFields = this.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);

		foreach (FieldInfo v in objFields)
		{
			if (v.FieldType == typeof(UILabel))
			{
				valList_Label.Add(v);
			}
			else if (v.FieldType == typeof(UIButton))
			{
				valList_Button.Add(v);
			}
			else if (v.FieldType == typeof(UISprite))
			{
				valList_Sprite.Add(v);
			}
			else if (v.FieldType == typeof(UITexture))
			{
				valList_Texture.Add(v);
			}
			else if (v.FieldType == typeof(UIToggle))
			{
				valList_Toggle.Add(v);
			}
			else if (v.FieldType == typeof(UIInput))
			{
				valList_Input.Add(v);
			}
			else if (v.FieldType == typeof(CustomDraggablePanel))
			{
				valList_DragPanel.Add(v);
			}
		}
	}

	private void Initialize_ObjectsInfo()
	{
		// Unity's GetComponentsInChildren includes this object's own transform and skips inactive
		// children by default. The checks below are independent, so a name containing several
		// suffixes lands in several lists.
		Transform[] objTransforms = this.transform.GetComponentsInChildren<Transform>();
		foreach (Transform v in objTransforms)
		{
			if (v.name.Contains(Suffix.Label))
			{
				objList_Label.Add(v);
			}

			if (v.name.Contains(Suffix.Button))
			{
				objList_Button.Add(v);
			}

			if (v.name.Contains(Suffix.Sprite))
			{
				objList_Sprite.Add(v);
			}

			if (v.name.Contains(Suffix.Texture))
			{
				objList_Texture.Add(v);
			}

			if (v.name.Contains(Suffix.Toggle))
			{
				objList_Toggle.Add(v);
			}

			if (v.name.Contains(Suffix.Input))
			{
				objList_Input.Add(v);
			}

			if (v.name.Contains(Suffix.DragPanel))
			{
				objList_DragPanel.Add(v);
			}
		}
	}

	private void Initialize_CheckList()
	{
		// Counts compare every field of a type against every child with the suffix, whether or not
		// it carries the prefix. Agreeing lists are released; on a mismatch they are only logged
		// and kept.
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
	/// Pattern shared by all binders: the child name must contain prefix and at least one
	/// underscore, and its token at index 1 is compared with the token at index 1 of each field
	/// name. The first equal pair wins, so a field named lbl_SearchBtn takes the first such child
	/// whose second token is "SearchBtn".
	/// </summary>
	private void Initialize_Label()
	{
		foreach (Transform v in objList_Label)
		{
			if (v.name.Contains(prefix))
			{
				UILabel label = v.GetComponent<UILabel>();
				if (label != null)
				{
					string[] split = v.name.Split('_');

					bool valueSetted = false;
					foreach (FieldInfo objval in valList_Label)
					{
						string[] valsplit = objval.Name.Split('_');
						if (split[1] == valsplit[1])
						{
							objval.SetValue(this, label);
							valueSetted = true;
							break;
						}
					}

					// No field matched this child, so it stays unbound and only a warning is
					// logged.
					if (!valueSetted)
					{
						DebugEx.LogWarningF("Failed Set Value : {0}", v.name);
					}
				}
				else
				{
					// A named child without the component is logged as an error and skipped;
					// nothing is added.
					DebugEx.LogErrorF("Failed Get Component : {0}", v.name);
				}
			}
		}
	}

	private void Initialize_Button()
	{
		foreach (Transform v in objList_Button)
		{
			if (v.name.Contains(prefix))
			{
				UIButton button = v.GetComponent<UIButton>();
				// Unlike labels, a missing button is created on the spot. A BoxCollider is added
				// first if absent, so NGUI can deliver clicks to the new button.
				if (button == null)
				{
					if (v.GetComponent<BoxCollider>() == null)
					{
						v.gameObject.AddComponent<BoxCollider>();
					}
					button = v.gameObject.AddComponent<UIButton>();
					DebugEx.LogWarningF("Set Components : {0}", v.name);
				}

				string[] split = v.name.Split('_');

				bool valueSetted = false;
				foreach (FieldInfo objval in valList_Button)
				{
					string[] valsplit = objval.Name.Split('_');
					if (split[1] == valsplit[1])
					{
						objval.SetValue(this, button);
						valueSetted = true;
						break;
					}
				}

				if (!valueSetted)
				{
					DebugEx.LogWarningF("Failed Set Value : {0}", v.name);
				}
			}
		}
	}

	private void Initialize_Sprite()
	{
		foreach (Transform v in objList_Sprite)
		{
			if (v.name.Contains(prefix))
			{
				UISprite sprite = v.GetComponent<UISprite>();
				if (sprite != null)
				{
					string[] split = v.name.Split('_');

					bool valueSetted = false;
					foreach (FieldInfo objval in valList_Sprite)
					{
						string[] valsplit = objval.Name.Split('_');
						if (split[1] == valsplit[1])
						{
							objval.SetValue(this, sprite);
							valueSetted = true;
							break;
						}
					}

					if (!valueSetted)
					{
						DebugEx.LogWarningF("Failed Set Value : {0}", v.name);
					}
				}
				else
				{
					DebugEx.LogErrorF("Failed Get Component : {0}", v.name);
				}
			}
		}
	}

	private void Initialize_Texture()
	{
		foreach (Transform v in objList_Texture)
		{
			if (v.name.Contains(prefix))
			{
				UITexture texture = v.GetComponent<UITexture>();
				// A missing UITexture is added and bound rather than skipped, and a warning is
				// logged.
				if (texture == null)
				{
					texture = v.gameObject.AddComponent<UITexture>();
					DebugEx.LogWarningF("Set Components : {0}", v.name);
				}

				string[] split = v.name.Split('_');

				bool valueSetted = false;
				foreach (FieldInfo objval in valList_Texture)
				{
					string[] valsplit = objval.Name.Split('_');
					if (split[1] == valsplit[1])
					{
						objval.SetValue(this, texture);
						valueSetted = true;
						break;
					}
				}

				if (!valueSetted)
				{
					DebugEx.LogWarningF("Failed Set Value : {0}", v.name);
				}
			}
		}
	}

	private void Initialize_Toggle()
	{
		foreach (Transform v in objList_Toggle)
		{
			if (v.name.Contains(prefix))
			{
				UIToggle toggle = v.GetComponent<UIToggle>();
				if (toggle != null)
				{
					string[] split = v.name.Split('_');

					bool valueSetted = false;
					foreach (FieldInfo objval in valList_Toggle)
					{
						string[] valsplit = objval.Name.Split('_');
						if (split[1] == valsplit[1])
						{
							objval.SetValue(this, toggle);
							valueSetted = true;
							break;
						}
					}

					if (!valueSetted)
					{
						DebugEx.LogWarningF("Failed Set Value : {0}", v.name);
					}
				}
				else
				{
					DebugEx.LogErrorF("Failed Get Component : {0}", v.name);
				}
			}
		}
	}

	private void Initialize_Input()
	{
		foreach (Transform v in objList_Input)
		{
			if (v.name.Contains(prefix))
			{
				UIInput input = v.GetComponent<UIInput>();
				if (input != null)
				{
					string[] split = v.name.Split('_');

					bool valueSetted = false;
					foreach (FieldInfo objval in valList_Input)
					{
						string[] valsplit = objval.Name.Split('_');
						if (split[1] == valsplit[1])
						{
							objval.SetValue(this, input);
							valueSetted = true;
							break;
						}
					}

					if (!valueSetted)
					{
						DebugEx.LogWarningF("Failed Set Value : {0}", v.name);
					}
				}
				else
				{
					DebugEx.LogErrorF("Failed Get Component : {0}", v.name);
				}
			}
		}
	}

	private void Initialize_DragPanel()
	{
		foreach (Transform v in objList_DragPanel)
		{
			if (v.name.Contains(prefix))
			{
				CustomDraggablePanel drag = v.GetComponent<CustomDraggablePanel>();
				if (drag != null)
				{
                    string[] split = v.name.Split('_');

					bool valueSetted = false;
					foreach (FieldInfo objval in valList_DragPanel)
					{
						string[] valsplit = objval.Name.Split('_');
						if (split[1] == valsplit[1])
						{
							objval.SetValue(this, drag);
							valueSetted = true;
							break;
						}
					}

					if (!valueSetted)
					{
						DebugEx.LogWarningF("Failed Set Value : {0}", v.name);
					}
				}
				else
				{
					DebugEx.LogErrorF("Failed Get Component : {0}", v.name);
				}
			}
		}
	}

	private void Initialize_Popup()
    {
        // The join popup is created once per panel, moved under the popup root and kept hidden
        // until a row click opens it.
        var obj = GlobalVariables.Instance.Load_MainMenuPrefabs("UI_016_900_FleetPopup_Join");
        pop_FleetJoin = obj.GetComponent<UI_016_900_FleetPopup_Join>();
        pop_FleetJoin.transform.parent = Popups_Parent;
        pop_FleetJoin.gameObject.SetActive(false);
    }
	#endregion

	#region Setting Data
	private void SettingData()
	{
		// Safe to call repeatedly: Start calls it, and so does every successful list or search
		// response.
		Setting_Label();
		Setting_Button();
		Setting_Sprite();
		Setting_Texture();
		Setting_Toggle();
		Setting_Input();
		Setting_DragPanel();

		Setting_Popup();
	}

	private void Setting_Label()
	{
		lbl_SearchBtn.text = LanguageData.UIString(LanguageKey.Friend_Search_Btn);
		// The search label is emptied on every call, so a successful search also clears the typed
		// keyword.
		lbl_SearchInput.text = string.Empty;

		lbl_CreateBtn.text = LanguageData.UIString(LanguageKey.Fleet_Create);
	}

	private void Setting_Button()
	{
		// Handlers are cleared before being added, so repeated SettingData calls leave a single
		// handler per button.
		btn_Create.onClick.Clear();
		EventDelegate.Add(btn_Create.onClick, OnClicked_CreateBtn);

		btn_Search.onClick.Clear();
		EventDelegate.Add(btn_Search.onClick, OnClicked_SearchBtn);

		btn_PopupBlock.onClick.Clear();
		EventDelegate.Add(btn_PopupBlock.onClick, OnClicked_PopupBlockBtn);
		// Each rebuild also hides the popup blocker, so isPopupOpen reads false afterward.
		btn_PopupBlock.gameObject.SetActive(false);
	}

	private void Setting_Sprite()
	{
	}

	private void Setting_Texture()
	{
	}

	private void Setting_Toggle()
	{
	}

    private void Setting_Popup()
    {
    }

	private void Setting_Input()
	{
	}

	private void Setting_DragPanel()
	{
		// Nothing is built if no child was bound to drg_Groupitem.
		if (drg_Groupitem == null)
		{
			return;
		}

		if (drg_Groupitem.TemplatePrefab == null)
		{
			// The row template is loaded only when the panel has none, so the asset is fetched
			// once and reused by later rebuilds.
			drg_Groupitem.TemplatePrefab = ResourceManager.Instance.LoadAsset("MainMenuPrefabs", "UI_016_201_FleetList_Groupitem", typeof(GameObject)) as GameObject;
		}

		drg_Groupitem.RemoveAll();
		// Existing rows are removed first, then the list is created with fleetList.Count rows.
		// Each row is filled through the callback with the fleet at its index, so an empty
		// fleetList yields an empty list.
		drg_Groupitem.Init(fleetList.Count, delegate (UIListItem item, int index)
		{
			UI_016_201_FleetList_Groupitem gitem = item.Target.GetComponent<UI_016_201_FleetList_Groupitem>();
			gitem.SetData(fleetList[index]);
		});
		// Scrolls back to the start after each rebuild.
		drg_Groupitem.ResetPosition();
	}
	#endregion

	#region Request Data
	private void RequestData()
	{
		LoadingSpinner.Instance.Show();
		// The spinner is hidden on every response, whether it succeeded or not.
		NetworkManager.RequestFleetList((p) =>
		{
			LoadingSpinner.Instance.Hide();

			MSGSM_Fleet_List msg = p as MSGSM_Fleet_List;
			if (msg != null && msg.MSGHeader.bResult)
			{
				// Only a successful response replaces the data. On failure fleetList and the
				// displayed rows stay as they were, and an error popup is shown.
				fleetList = msg.m_Data.FleetListz;
				SettingData();
			}
			else
			{
				CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Error_Title), LanguageData.UIString(LanguageKey.Stage_LoadStageError_Desc), null, null, false);
			}
		});
	}
	#endregion

	#region Event
	private void OnClicked_SearchBtn()
	{
		// The keyword is read from the label text, not from ipt_Search. An empty or null keyword
		// sends no request.
		string searchKeyword = lbl_SearchInput.text;
		if (string.IsNullOrEmpty(searchKeyword))
		{
			return;
		}

		LoadingSpinner.Instance.Show();
		NetworkManager.FleetSearch(searchKeyword, (p) =>
		{
			LoadingSpinner.Instance.Hide();

			MSGSM_Fleet_Find msg = p as MSGSM_Fleet_Find;
			if (msg != null && msg.MSGHeader.bResult)
			{
				fleetList = msg.m_Data.FleetInfo;
				SettingData();
			}
			else
			{
				// A failed search empties the visible list but leaves fleetList unchanged. A later
				// SettingData call would show the old entries again.
				drg_Groupitem.RemoveAll();
				drg_Groupitem.ResetPosition();
				CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Error_Title), LanguageData.UIString(LanguageKey.Stage_LoadStageError_Desc), null, null, false);
			}
		});
	}

	private void OnClicked_CreateBtn()
	{
		// 클랜이 없을 경우
		if (UserData.Instance.m_UserFleetInfo.nIdx == -1)
		{
			CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Fleet_Title_Create), LanguageData.UIString(LanguageKey.Fleet_Create_New), ()=>
			{
				MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_FLEET_CREATE);
			}, null, false);
		}
		else
		{
			// Otherwise two confirmations are chained, each opened from the previous popup's
			// confirm callback. Only after both does FleetLeave get sent.
			CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Fleet_Title_JoinRequest), LanguageData.UIString(LanguageKey.Fleet_Already_Request), () =>
			{
				CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Fleet_Title_JoinCancel), LanguageData.UIString(LanguageKey.Fleet_Join_Cancel), () =>
				{
					LoadingSpinner.Instance.Show();
					NetworkManager.FleetLeave((p) => {

						LoadingSpinner.Instance.Hide();

						MSGSM_Fleet_Leave msg = p as MSGSM_Fleet_Leave;
						// On success the cached fleet and member list are reset and the main panel
						// is shown. On failure only the spinner is hidden.
						if (msg != null && msg.MSGHeader.bResult)
						{
							UserData.Instance.m_FleetInfo = new _FleetInfo();
							UserData.Instance.m_FleetMemeberList.Clear();
							MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_MAIN);
						}
					});
				}, null, false);
			}, null, false);
		}
	}

	/// <summary>
	/// Public so that list rows can report a click with their fleet data. The handler branches on
	/// the user's own fleet index compared with the clicked fleet.
	/// </summary>
	public void OnClicked_Groupitem(_FleetInfo info)
	{
		// 클랜이 없는 경우 가입 신청
		if (UserData.Instance.m_UserFleetInfo.nIdx == -1)
		{
			// The blocker is shown along with the join popup and is hidden again by ClosePopup.
			btn_PopupBlock.gameObject.SetActive(true);
			pop_FleetJoin.SetData(info);
			pop_FleetJoin.gameObject.SetActive(true);
		}
		else if (info.nIdx == UserData.Instance.m_UserFleetInfo.nIdx)		// 내가 있는 클랜이 선택될시 탈퇴
		{
			CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Fleet_Title_JoinCancel), LanguageData.UIString(LanguageKey.Fleet_Join_Cancel), () =>
			{
				LoadingSpinner.Instance.Show();
				NetworkManager.FleetLeave((p) => {

					LoadingSpinner.Instance.Hide();

					MSGSM_Fleet_Leave msg = p as MSGSM_Fleet_Leave;
					if (msg != null && msg.MSGHeader.bResult)
					{
						UserData.Instance.m_FleetInfo = new _FleetInfo();
						UserData.Instance.m_FleetMemeberList.Clear();
						MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_MAIN);
					}
				});
			}, null, false);
		}
		else        // 다른쪽 클랜 취소
		{
			// A different fleet while the user already has one goes through the same two-step
			// confirmation and FleetLeave flow as the create button.
			CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Fleet_Title_JoinRequest), LanguageData.UIString(LanguageKey.Fleet_Already_Request), () =>
			{
				CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Fleet_Title_JoinCancel), LanguageData.UIString(LanguageKey.Fleet_Join_Cancel), () =>
				{
					LoadingSpinner.Instance.Show();
					NetworkManager.FleetLeave((p) => {

						LoadingSpinner.Instance.Hide();

						MSGSM_Fleet_Leave msg = p as MSGSM_Fleet_Leave;
						if (msg != null && msg.MSGHeader.bResult)
						{
							UserData.Instance.m_FleetInfo = new _FleetInfo();
							UserData.Instance.m_FleetMemeberList.Clear();
							MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_MAIN);
						}
					});
				}, null, false);
			}, null, false);
		}
	}

    private void OnClicked_PopupBlockBtn()
    {
    }

	public void ClosePopup()
	{
        // Hides the join popup and its blocker together, which makes isPopupOpen false.
        pop_FleetJoin.gameObject.SetActive(false);
        btn_PopupBlock.gameObject.SetActive(false);
	}
	#endregion
}
