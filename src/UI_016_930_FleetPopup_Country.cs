/*
 * Drives a popup for picking one of eight country entries in a scrollable list. On Awake it
 * reflects over its own fields and gathers child transforms by name suffix. It then binds each
 * field to the child whose name contains the type-name prefix and shares the field's second
 * underscore segment, adding button or texture components where they are missing. Start, and any
 * later SetData call, go through SettingData to set localized label text, re-wire the two buttons
 * and rebuild the list. Confirm hands the chosen index to the enclosing fleet-create screen and
 * closes the popup, while Cancel only closes it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

public class UI_016_930_FleetPopup_Country : MonoBehaviour {

	#region :: Declaration UEOBject

	/// <summary>
	/// Last underscore segment of the runtime type name, set in Awake; a child transform takes part
	/// in binding only if its name contains this text.
	/// </summary>
	private string prefix;

	//	Label Component
	private UILabel lbl_Title;
	private UILabel lbl_CancelBtn;
    private UILabel lbl_ConfirmBtn;

	//	Button Component
	private UIButton btn_Confirm;
	private UIButton btn_Cancel;

	//	Image Component(sprite)
	//	Image Component(texture)
	//	Image Component(toggle)
	//	Image Component(input)
	//	Image Component(drag panel)
	private CustomDraggablePanel drg_CountryList;

	#endregion

	#region :: Inner_Value

	// Inner 값
	private System.Collections.Hashtable hash = new System.Collections.Hashtable();
	/// <summary>
	/// Chosen country index; stays -1 until SetData or an icon click sets it, and is the value
	/// Confirm passes on.
	/// </summary>
	private int nSelectedIdx = -1;

	#endregion

	#region Component_list

	//	Label List
	private List<FieldInfo> valList_Label = new List<FieldInfo>();
	private List<Transform> objList_Label = new List<Transform>();

	//	Button List
	private List<FieldInfo> valList_Button = new List<FieldInfo>();
	private List<Transform> objList_Button = new List<Transform>();

	//	Image(sprite) List
	private List<FieldInfo> valList_Sprite = new List<FieldInfo>();
	private List<Transform> objList_Sprite = new List<Transform>();

	//	Image(texture) List
	private List<FieldInfo> valList_Texture = new List<FieldInfo>();
	private List<Transform> objList_Texture = new List<Transform>();

	//	Image(toggle) List
	private List<FieldInfo> valList_Toggle = new List<FieldInfo>();
	private List<Transform> objList_Toggle = new List<Transform>();

	//	Image(input) List
	private List<FieldInfo> valList_Input = new List<FieldInfo>();
	private List<Transform> objList_Input = new List<Transform>();

	//	Image(drag panel) List
	private List<FieldInfo> valList_DragPanel = new List<FieldInfo>();
	private List<Transform> objList_DragPanel = new List<Transform>();


	#endregion Component_list



	//*----------------------------------------------*
	//						AWAKE
	//
	void Awake()
	{
		// For this type, splitting "UI_016_930_FleetPopup_Country" on '_' yields five parts, so
		// the prefix is "Country"; a subclass would get its own name's last segment instead.
		var strings = this.GetType().ToString().Split('_');
		this.prefix = strings[strings.Length - 1];

		// Binding runs in Awake so the fields are set before Start or any outside SetData call
		// reads them.
		this.Initialize();
	}
	//	Initialize method for this script
	void Start()
	{
		this.SettingData();
	}


	#region :: Initialize - Declaration & Check :
	void Initialize()
	{
		// Both scans must come before the per-type binders, which walk the lists these two fill.
		this.Initialize_FieldsInfo();
		this.Initialize_ObjectsInfo();

		this.Initialize_Label();
		this.Initialize_Button();
		this.Initialize_Sprite();
		this.Initialize_Texture();
		this.Initialize_Toggle();
		this.Initialize_Input();
		this.Initialize_DragPanel();

		// The count check runs after binding, so it only reports or releases the lists; it does
		// not change which fields were set.
		this.Initialize_CheckList();
	}

	#region :: Initialize - Detail

	void Initialize_FieldsInfo()
	{
		// Fields are grouped by exact declared type, so a field typed as a subclass of one of
		// these components is not picked up. Here that gives three labels, two buttons and one
		// drag panel, and the other lists stay empty.
		var valObjs = this.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);

		foreach (var val in valObjs)
		{
			if ( val.FieldType == typeof(UILabel) )
			{
				this.valList_Label.Add(val);
			}
			else if ( val.FieldType == typeof(UIButton) )
			{
				this.valList_Button.Add(val);
			}
			else if ( val.FieldType == typeof(UISprite) )
			{
				this.valList_Sprite.Add(val);
			}
			else if ( val.FieldType == typeof(UITexture) )
			{
				this.valList_Texture.Add(val);
			}
			else if ( val.FieldType == typeof(UIToggle) )
			{
				this.valList_Toggle.Add(val);
			}
			else if ( val.FieldType == typeof(UIInput) )
			{
				this.valList_Input.Add(val);
			}
			else if ( val.FieldType == typeof(CustomDraggablePanel) )
			{
				this.valList_DragPanel.Add(val);
			}	
		}
	}

	void Initialize_ObjectsInfo()
	{
		// GetComponentsInChildren includes this object's own transform and, with no argument,
		// skips inactive children, so inactive parts of the popup are not bound.
		Transform[] list = base.transform.GetComponentsInChildren<Transform>();
		foreach (Transform obj in list)
		{
			// These are independent ifs, not else-ifs, so a name containing several suffixes lands
			// in several lists.
			if (obj.name.Contains (Suffix.Label)) {
				this.objList_Label.Add (obj);
			}				
			if (obj.name.Contains (Suffix.Button)) {
				this.objList_Button.Add (obj);
			}
			if (obj.name.Contains (Suffix.Sprite)) {
				this.objList_Sprite.Add (obj);
			}
			if (obj.name.Contains (Suffix.Texture)) {
				this.objList_Texture.Add (obj);
			}
			if (obj.name.Contains (Suffix.Toggle)) {
				this.objList_Toggle.Add (obj);
			}
			if (obj.name.Contains (Suffix.Input)) {
				this.objList_Input.Add (obj);
			}
			if (obj.name.Contains (Suffix.DragPanel)) {
				this.objList_DragPanel.Add (obj);
			}
        }
	}

	void Initialize_CheckList()
	{
		// Equal counts release both lists; a mismatch logs the two counts and keeps them. The
		// object count includes every suffixed child, whether or not its name contains the prefix,
		// so it can differ from the field count even when every field was bound.
		if (this.valList_Label.Count == this.objList_Label.Count) {
			this.valList_Label.Clear ();
			this.objList_Label.Clear ();
		} else {
			DebugEx.LogWarningF ("Missmatch UILabel : Value[{0}] / Object[{1}]", this.valList_Label.Count, this.objList_Label.Count);
		}

		if (this.valList_Button.Count == this.objList_Button.Count) {
			this.valList_Button.Clear();
			this.objList_Button.Clear();
		} else {
			DebugEx.LogWarningF("Missmatch UIButton : Value[{0}] / Object[{1}]", this.valList_Button.Count, this.objList_Button.Count);
		}

		if (this.valList_Sprite.Count == this.objList_Sprite.Count) {
			this.valList_Sprite.Clear();
			this.objList_Sprite.Clear();
		} else {
			DebugEx.LogWarningF("Missmatch UISprite : Value[{0}] / Object[{1}]", this.valList_Sprite.Count, this.objList_Sprite.Count);
		}

		if (this.valList_Texture.Count == this.objList_Texture.Count) {
			this.valList_Texture.Clear();
			this.objList_Texture.Clear();
		} else {
			DebugEx.LogWarningF("Missmatch UITexture : Value[{0}] / Object[{1}]", this.valList_Texture.Count, this.objList_Texture.Count);
		}

		if (this.valList_Toggle.Count == this.objList_Toggle.Count) {
			this.valList_Toggle.Clear();
			this.objList_Toggle.Clear();
		} else {
			DebugEx.LogWarningF("Missmatch UIToggle : Value[{0}] / Object[{1}]", this.valList_Toggle.Count, this.objList_Toggle.Count);
		}

		if (this.valList_Input.Count == this.objList_Input.Count) {
			this.valList_Input.Clear();
			this.objList_Input.Clear();
		} else {
			DebugEx.LogWarningF("Missmatch UIInput : Value[{0}] / Object[{1}]", this.valList_Input.Count, this.objList_Input.Count);
		}

		if (this.valList_DragPanel.Count == this.objList_DragPanel.Count) {
			this.valList_DragPanel.Clear();
			this.objList_DragPanel.Clear();
		} else {
			DebugEx.LogWarningF("Missmatch DragPanel : Value[{0}] / Object[{1}]", this.valList_DragPanel.Count, this.objList_DragPanel.Count);
		}
	}

	void Initialize_Label()
	{
		foreach (Transform obj in this.objList_Label)
		{
			// Children whose names lack the prefix are skipped without any log.
			if (obj.name.Contains(this.prefix))
			{
				UILabel uRet = obj.GetComponent<UILabel>();
				if (uRet != null)
				{
					// Matching compares the second underscore segment of the child name with that
					// of the field name: a child whose second segment is "Title" binds to
					// lbl_Title. Child names must contain at least one underscore, since segment 1
					// is read unconditionally, and the first matching field wins.
					string[] split = obj.name.Split('_');

					bool bFind = false;
					foreach(var val in this.valList_Label)
					{
						string[] valSplit = val.Name.Split('_');
						if ( split[ 1 ] == valSplit[ 1 ] )
						{
							val.SetValue(this, uRet);
							bFind = true;
							break;
						}
					}

					if (bFind == false)
					{
						// An unmatched child only warns and leaves its field unset; Setting_Label
						// later reads the label fields directly.
						DebugEx.LogWarningF("Failed Set Value : {0}", obj.name);
					}
				}
				else
				{
					DebugEx.LogErrorF("Failed Get Component : {0}", obj.name);
				}
			}			
		}
	}

	void Initialize_Button()
	{
		foreach ( Transform obj in this.objList_Button)
		{
			if (obj.name.Contains(this.prefix))
			{
				UIButton uRet = obj.GetComponent<UIButton>();
				// A button child without a UIButton gets one added at runtime, with a BoxCollider
				// added first if it has none, and binding then proceeds with the new component.
				if (uRet == null)
				{
					if (obj.GetComponent<BoxCollider>() == null)
					{
						obj.gameObject.AddComponent<BoxCollider>();
					}
					
					uRet = obj.gameObject.AddComponent<UIButton>();
					DebugEx.LogWarningF("Set Components : {0}", obj.name);
				}


				{
					string[] split = obj.name.Split('_');
					
					bool bFind = false;
					foreach(var val in this.valList_Button)
					{
						string[] valSplit = val.Name.Split('_');
						// The field names btn_Confirm and btn_Cancel give "Confirm" and "Cancel"
						// as their keys.
						if ( split[ 1 ] == valSplit[ 1 ] )
						{
							val.SetValue(this, uRet);
							bFind = true;
							break;
						}
					}
					
					if (bFind == false)
					{
						DebugEx.LogWarningF("Failed Set Value : {0}", obj.name);
					}
				}
			}			
		}
	}
	
	void Initialize_Sprite()
	{
		foreach ( Transform obj in this.objList_Sprite)
		{
			if (obj.name.Contains(this.prefix))
			{
				UISprite uRet = obj.GetComponent<UISprite>();
				if (uRet != null)
				{
					string[] split = obj.name.Split('_');
					
					bool bFind = false;
					foreach(var val in this.valList_Sprite)
					{
						string[] valSplit = val.Name.Split('_');
						if ( split[ 1 ] == valSplit[ 1 ] )
						{
							val.SetValue(this, uRet);
							bFind = true;
							break;
						}
					}
					
					if (bFind == false)
					{
						DebugEx.LogWarningF("Failed Set Value : {0}", obj.name);
					}
				}
				else
				{
					DebugEx.LogErrorF("Failed Get Component : {0}", obj.name);
				}
			}			
		}
	}
	
	void Initialize_Texture()
	{
		foreach ( Transform obj in this.objList_Texture)
		{
			if (obj.name.Contains(this.prefix))
			{
				UITexture uRet = obj.GetComponent<UITexture>();
                // Unlike labels, sprites, toggles, inputs and panels, a missing UITexture is added
                // rather than reported as an error.
                if (uRet == null)
                {
					uRet = obj.gameObject.AddComponent<UITexture>();
					DebugEx.LogWarningF("Set Components : {0}", obj.name);
                }

				{
					string[] split = obj.name.Split('_');
					
					bool bFind = false;
					foreach(var val in this.valList_Texture)
					{
						string[] valSplit = val.Name.Split('_');
						if ( split[ 1 ] == valSplit[ 1 ] )
						{
							val.SetValue(this, uRet);
							bFind = true;
							break;
						}
					}
					
					if (bFind == false)
					{
						DebugEx.LogWarningF("Failed Set Value : {0}", obj.name);
					}
				}
			}			
		}
	}

	void Initialize_Toggle()
	{
		foreach ( Transform obj in this.objList_Toggle)
		{
			if (obj.name.Contains(this.prefix))
			{
				UIToggle uRet = obj.GetComponent<UIToggle>();
				if (uRet != null)
				{
					string[] split = obj.name.Split('_');
					
					bool bFind = false;
					foreach(var val in this.valList_Toggle)
					{
						string[] valSplit = val.Name.Split('_');
						if ( split[ 1 ] == valSplit[ 1 ] )
						{
							val.SetValue(this, uRet);
							bFind = true;
							break;
						}
					}
					
					if (bFind == false)
					{
						DebugEx.LogWarningF("Failed Set Value : {0}", obj.name);
					}
				}
				else
				{
					DebugEx.LogErrorF("Failed Get Component : {0}", obj.name);
				}
			}			
		}
	}

	void Initialize_Input()
	{
		foreach ( Transform obj in this.objList_Input)
		{
			if (obj.name.Contains(this.prefix))
			{
				UIInput uRet = obj.GetComponent<UIInput>();
				if (uRet != null)
				{
					string[] split = obj.name.Split('_');
					
					bool bFind = false;
					foreach(var val in this.valList_Input)
					{
						string[] valSplit = val.Name.Split('_');
						if ( split[ 1 ] == valSplit[ 1 ] )
						{
							val.SetValue(this, uRet);
							bFind = true;
							break;
						}
					}
					
					if (bFind == false)
					{
						DebugEx.LogWarningF("Failed Set Value : {0}", obj.name);
					}
				}
				else
				{
					DebugEx.LogErrorF("Failed Get Component : {0}", obj.name);
				}
			}			
		}
	}

	void Initialize_DragPanel()
	{
		foreach ( Transform obj in this.objList_DragPanel)
		{
			if (obj.name.Contains(this.prefix))
			{
				CustomDraggablePanel uRet = obj.GetComponent<CustomDraggablePanel>();
				if (uRet != null)
				{
					string[] split = obj.name.Split('_');
					
                    bool bFind = false;
                    foreach (var val in this.valList_DragPanel)
					{
						string[] valSplit = val.Name.Split('_');
						if ( split[ 1 ] == valSplit[ 1 ] )
						{
							val.SetValue(this, uRet);
							bFind = true;
							break;
						}
					}
					
					if (bFind == false)
					{
						DebugEx.LogWarningF("Failed Set Value : {0}", obj.name);
					}
				}
				else
				{
					DebugEx.LogErrorF("Failed Get Component : {0}", obj.name);
				}
			}			
		}
	}
	#endregion

	#endregion

	#region :: Setting - Sync Value :
	/// <summary>
	/// Called from Start and again from every SetData, so each step must tolerate running more than
	/// once.
	/// </summary>
	void SettingData()
	{
		this.Setting_Label();
		this.Setting_Button();
		this.Setting_Sprite();
		this.Setting_Texture();
		this.Setting_Toggle();
		this.Setting_Input();
		this.Setting_DragPanel();
	}


	void Setting_Label()
    {
        // These three labels must have been bound in Awake; a null one stops SettingData here,
        // before the buttons and list are set up.
        this.lbl_Title.text = LanguageData.UIString(LanguageKey.Fleet_Title_Country);
        this.lbl_ConfirmBtn.text = LanguageData.UIString(LanguageKey.Common_Confirm_Btn);
        this.lbl_CancelBtn.text = LanguageData.UIString(LanguageKey.Common_Cancel_Btn);
    }
	
	void Setting_Button()
    {
        // Clearing before adding keeps one handler per button when SettingData runs again; without
        // it each SetData call would stack another confirm or cancel handler.
        this.btn_Confirm.onClick.Clear();
        EventDelegate.Add(this.btn_Confirm.onClick, this.OnClicked_ConfirmBtn);

        this.btn_Cancel.onClick.Clear();
        EventDelegate.Add(this.btn_Cancel.onClick, this.OnClicked_CancelBtn);
    }

	void Setting_Sprite()
	{
	}

	void Setting_Texture(){	}
	
	
	void Setting_Toggle()	{	}
	

	void Setting_Input()	{	}
	

	void Setting_DragPanel()
	{
		// Without a bound list panel, the list step is skipped quietly.
		if (this.drg_CountryList == null)
		{
			return;
		}

		// The icon template is loaded only while unassigned; later rebuilds reuse the prefab
		// already set on the panel.
		if (this.drg_CountryList.TemplatePrefab == null)
		{
			this.drg_CountryList.TemplatePrefab = ResourceManager.Instance.LoadAsset("MainMenuPrefabs", "UI_016_931_FleetPopup_Country_CountryIcon", typeof(GameObject)) as GameObject;
		}

		// RemoveAll runs before every Init. Init is given 8 items, and its callback hands each
		// item's icon component its own index, 0 through 7.
		this.drg_CountryList.RemoveAll();
		this.drg_CountryList.Init (8, delegate(UIListItem item, int index) {
			UI_016_931_FleetPopup_Country_CountryIcon ct = item.Target.GetComponent<UI_016_931_FleetPopup_Country_CountryIcon>();
			ct.SetData(index);
		});

		// Runs after Init so the position reset applies to the newly created items.
		this.drg_CountryList.ResetPosition();
	}
	#endregion


	/// <summary>
	/// Stores the preselected index and then rebuilds labels, buttons and the list; it relies on
	/// fields bound in Awake.
	/// </summary>
	public void SetData(int selected)
	{
		this.nSelectedIdx = selected;
		this.SettingData();
	}

	#region :: Delegate For All Listener :
	/// <summary>
	/// Every list item is told the new index so each icon can update its own selection state, and
	/// the index is then kept for Confirm. The list is read without a null check, so the drag panel
	/// must be bound.
	/// </summary>
	public void OnClicked_CountryIcon(int nIdx)
	{
		foreach (UIListItem item in drg_CountryList.List){
			item.Target.GetComponent<UI_016_931_FleetPopup_Country_CountryIcon>().SelectedIndex(nIdx);
		}
		this.nSelectedIdx = nIdx;
	}

	/// <summary>
	/// The popup must sit under a UI_016_300_FleetCreate. The country is set before closing; if no
	/// icon was clicked and SetData was never called, -1 is passed.
	/// </summary>
	void OnClicked_ConfirmBtn ()
	{
		UI_016_300_FleetCreate parent = GetComponentInParent<UI_016_300_FleetCreate> ();
		parent.SetCountry (nSelectedIdx);
        parent.ClosePopup ();
	}

	/// <summary>
	/// Cancel closes the popup without passing the current index to the parent.
	/// </summary>
	void OnClicked_CancelBtn ()
	{
		UI_016_300_FleetCreate parent = GetComponentInParent<UI_016_300_FleetCreate> ();
		parent.ClosePopup ();
	}

	#endregion

}
