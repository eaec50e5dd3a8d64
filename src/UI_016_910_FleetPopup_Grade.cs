/*
 * Shows a popup for choosing a fleet member's grade. On Awake it binds its private widget fields
 * by reflection: it sorts its own fields by exact component type, gathers child transforms by name
 * suffix, and links each child whose name contains the class-name prefix to the field with the
 * same second underscore segment. Start and SetData then fill localized labels, hook the click
 * handlers, and set each grade button's highlight and enabled state from the target's and the
 * viewer's member types. Grade clicks store nSelectType and move the selection marker, and Confirm
 * sends it to the parent UI_016_010_FleetMember.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

public class UI_016_910_FleetPopup_Grade : MonoBehaviour 
{
	/// <summary>
	/// Only children whose names contain this string are bound. For this class, splitting
	/// "UI_016_910_FleetPopup_Grade" on '_' and keeping the last piece gives "Grade".
	/// </summary>
	private string prefix = null;
	
	/// <summary>
	/// Label fields are filled by Initialize_Label, not in the Inspector. "lbl_Title" splits to
	/// "lbl" and "Title", so it takes the UILabel of a child whose second '_' segment is "Title".
	/// </summary>
	private UILabel lbl_Title;
	private UILabel lbl_CancelBtn;
	private UILabel lbl_ConfirmBtn;
	
	/// <summary>
	/// Initialize_Button fills these by the same second-segment matching. If a matched child has no
	/// UIButton, it first adds one, plus a BoxCollider.
	/// </summary>
	private UIButton btn_Confirm;
	private UIButton btn_Cancel;
	private UIButton btn_Banned;
	private UIButton btn_Newbie;
	private UIButton btn_Member;
	private UIButton btn_SubMaster;
	private UIButton btn_Master;
	
	/// <summary>
	/// Each grade has three sprites: *Btn is the background that marks the target's current grade,
	/// the plain one is the icon tinted by permission, and Select* is the choice marker moved by
	/// SelectedGrade.
	/// </summary>
	private UISprite spr_BannedBtn;
	private UISprite spr_Banned;
	private UISprite spr_SelectBanned;
	private UISprite spr_NewbieBtn;
	private UISprite spr_Newbie;
	private UISprite spr_SelectNewbie;
	private UISprite spr_MemberBtn;
	private UISprite spr_Member;
	private UISprite spr_SelectMember;
	private UISprite spr_SubMasterBtn;
	private UISprite spr_SubMaster;
	private UISprite spr_SelectSubMaster;
	private UISprite spr_MasterBtn;
	private UISprite spr_Master;
	private UISprite spr_SelectMaster;
	
	private Hashtable hash = new Hashtable();
	
	/// <summary>
	/// FieldInfo lists per component type, built by Initialize_FieldsInfo and used by the
	/// Initialize_X binders. Initialize_CheckList empties them afterwards, but only when the counts
	/// match.
	/// </summary>
	List<FieldInfo> valList_Label = new List<FieldInfo>();
	List<FieldInfo> valList_Button = new List<FieldInfo>();
	List<FieldInfo> valList_Sprite = new List<FieldInfo>();
	List<FieldInfo> valList_Texture = new List<FieldInfo>();
	List<FieldInfo> valList_Toggle = new List<FieldInfo>();
	List<FieldInfo> valList_DragPanel = new List<FieldInfo>();
	List<FieldInfo> valList_Input = new List<FieldInfo>();
	//================================================================================
	// Object 목록
	//================================================================================
	List<Transform> objList_Label = new List<Transform>();
	/// <summary>
	/// Child transforms grouped by name suffix. They are matched to the valList_* entries by name,
	/// not by position.
	/// </summary>
	List<Transform> objList_Button = new List<Transform>();
	List<Transform> objList_Sprite = new List<Transform>();
	List<Transform> objList_Texture = new List<Transform>();
	List<Transform> objList_Toggle = new List<Transform>();
	List<Transform> objList_DragPanel = new List<Transform>();
	List<Transform> objList_Input = new List<Transform>();

	// Info
	private _FleetPCInfo _targetInfo = new _FleetPCInfo();
	/// <summary>
	/// Both infos start as default instances and are replaced in SetData. Setting_Sprite and the
	/// confirm handler read their nMemberType and _id.
	/// </summary>
	private _FleetPCInfo _myInfo = new _FleetPCInfo();
	// 선택 타입
	private int nSelectType = -1;

	// Awake
	void Awake()
	{		
		// The last '_' segment of the runtime type name becomes the prefix.
		string[] s = GetType().ToString().Split('_');
		prefix = s[s.Length - 1];
		
		// Binding runs in Awake so the fields are set before SetData or Start call SettingData.
		Initialize();
	}

	// Use this for initialization
	void Start() 
	{
		// If SetData ran first, this repeats SettingData with the same data. That is harmless,
		// because Setting_Button clears each button's listeners before adding one.
		SettingData();		
	}
	
	#region Initialize Function
	// 초기화
	void Initialize()
	{
		// Both lists must exist before the binders read them. Initialize_CheckList must come last
		// because it may clear them.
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
	// 필드 정보 초기화
	void Initialize_FieldsInfo()
	{
		// Public, NonPublic and Instance together return the private widget fields declared here.
		// The type test below needs an exact type match, so a field typed as a subclass goes in no
		// list.
		FieldInfo[] infos = GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);

		foreach( FieldInfo info in infos )
		{
			if (info.FieldType == typeof(UILabel))
			{
				valList_Label.Add(info);
			}
			else if (info.FieldType == typeof(UIButton))
			{
				valList_Button.Add(info);
			}
			else if (info.FieldType == typeof(UISprite))
			{
				valList_Sprite.Add(info);
			}
			else if (info.FieldType == typeof(UITexture))
			{
				valList_Texture.Add(info);
			}
			else if (info.FieldType == typeof(UIToggle))
			{
				valList_Toggle.Add(info);
			}
			else if (info.FieldType == typeof(UIInput))
			{
				valList_Input.Add(info);
			}
			else if (info.FieldType == typeof(CustomDraggablePanel))
			{
				valList_DragPanel.Add(info);
			}
		}
	}
	// 오브젝트 정보 초기화
	void Initialize_ObjectsInfo()
	{
		// Without includeInactive, Unity returns only active objects, plus this object's own
		// transform.
		Transform[] trans = GetComponentsInChildren<Transform>();	
		
		foreach( Transform tran in trans)
		{
			// These are separate ifs, unlike the else-if chain for fields. A name holding several
			// suffixes lands in several lists.
			if (tran.name.Contains(Suffix.Label))
			{
				objList_Label.Add(tran);
			}
			if (tran.name.Contains(Suffix.Button))
			{
				objList_Button.Add(tran);
			}
			if (tran.name.Contains(Suffix.Sprite))
			{
				objList_Sprite.Add(tran);
			}
			if (tran.name.Contains(Suffix.Texture))
			{
				objList_Texture.Add(tran);
			}
			if (tran.name.Contains(Suffix.Toggle))
			{
				objList_Toggle.Add(tran);
			}
			if (tran.name.Contains(Suffix.Input))
			{
				objList_Input.Add(tran);
			}
			if (tran.name.Contains(Suffix.DragPanel))
			{
				objList_DragPanel.Add(tran);
			}
		}
	}
	
	// Object 매칭 리스트 확인 (Generic 형식의 자료구조를 Sorting 등의 이슈로 매칭할 경우)
	void Initialize_CheckList()
	{
		// Counts every suffix-matched child, whatever its prefix. With equal counts, for example
		// three label fields and three label objects, both lists are cleared. With unequal counts,
		// a warning is logged and the lists stay filled.
		if (valList_Label.Count == objList_Label.Count)
		{
			valList_Label.Clear();
			objList_Label.Clear();
		}
		else
		{
			DebugEx.LogWarningF(
				"Missmatch UILabel : Value[{0}] / Object[{1}]", 
				valList_Label.Count, 
				objList_Label.Count);
		}
			
		if (valList_Button.Count == objList_Button.Count)
		{
			valList_Button.Clear();
			objList_Button.Clear();
		}
		else
		{
			DebugEx.LogWarningF(
				"Missmatch UIButton : Value[{0}] / Object[{1}]", 
				valList_Button.Count, 
				objList_Button.Count);
		}
			
		if (valList_Sprite.Count == objList_Sprite.Count)
		{
			valList_Sprite.Clear();
			objList_Sprite.Clear();
		}
		else
		{
			DebugEx.LogWarningF(
				"Missmatch UISprite : Value[{0}] / Object[{1}]", 
				valList_Sprite.Count, 
				objList_Sprite.Count);
		}
			
		if (valList_Texture.Count == objList_Texture.Count)
		{
			valList_Texture.Clear();
			objList_Texture.Clear();
		}
		else
		{
			DebugEx.LogWarningF(
				"Missmatch UITexture : Value[{0}] / Object[{1}]", 
				valList_Texture.Count, 
				objList_Texture.Count);
		}
			
		if (valList_Toggle.Count == objList_Toggle.Count)
		{
			valList_Toggle.Clear();
			objList_Toggle.Clear();
		}
		else
		{
			DebugEx.LogWarningF(
				"Missmatch UIToggle : Value[{0}] / Object[{1}]", 
				valList_Toggle.Count, 
				objList_Toggle.Count);
		}
			
		if (valList_Input.Count == objList_Input.Count)
		{
			valList_Input.Clear();
			objList_Input.Clear();
		}
		else
		{
			DebugEx.LogWarningF(
				"Missmatch UIInput : Value[{0}] / Object[{1}]", 
				valList_Input.Count, 
				objList_Input.Count);
		}
			
		if (valList_DragPanel.Count == objList_DragPanel.Count)
		{
			valList_DragPanel.Clear();
			objList_DragPanel.Clear();
		}
		else
		{
			DebugEx.LogWarningF(
				"Missmatch DragPanel : Value[{0}] / Object[{1}]", 
				valList_DragPanel.Count, 
				objList_DragPanel.Count);
		}
	}
	
	// Label 초기화
	void Initialize_Label()
	{
		foreach( Transform tran in objList_Label )
		{		
			// Children without the prefix are skipped, even though they were counted in the list.
			if (tran.name.Contains(prefix))
			{				
				UILabel comp;

				comp = tran.GetComponent<UILabel>();
				
				if (comp != null)
				{				
					// Index 1 is read on both the object name and the field name, so both must
					// contain at least one '_'.
					string[] s_tran = tran.name.Split('_');
					bool exist = false;
					
					foreach( FieldInfo v in valList_Label )
					{
						string[] s_val = v.Name.Split('_');
						
						// The first field with the same second segment takes the component, and
						// break stops a second field from also getting it.
						if (s_tran[1] == s_val[1])
						{
							v.SetValue(this, comp);
							exist = true;
							break;
						}
					}
					
					if (!exist)
					{
						DebugEx.LogWarningF("Failed Set Value : {0}", tran.name);
					}
				}
				else
				{
					// A label child without a UILabel is logged as an error and its field stays
					// unset. Buttons and textures instead get a component added.
					DebugEx.LogErrorF("Failed Get Component : {0}", tran.name);
				}
			}
		}
	}
	// Button 초기화
	void Initialize_Button()
	{
		foreach( Transform tran in objList_Button )
		{		
			if (tran.name.Contains(prefix))
			{
				var comp = tran.GetComponent<UIButton>();
				
				if (comp == null)
				{
					// The collider is added before the UIButton so the new button has something
					// for NGUI's raycast to hit.
					if (tran.GetComponent<BoxCollider>() == null)
					{
						tran.gameObject.AddComponent<BoxCollider>();
					}
					
					// A component added here lives only for this run and is logged so the prefab
					// can be corrected.
					comp = tran.gameObject.AddComponent<UIButton>();
					
					DebugEx.LogWarningF("Set Components : {0}", tran.name);
				}
				
				string[] s_tran = tran.name.Split('_');
				bool exist = false;
				
				foreach( FieldInfo v in valList_Button )
				{
					string[] s_val = v.Name.Split('_');
					
					if (s_tran[1] == s_val[1])
					{
						v.SetValue(this, comp);
						exist = true;
						break;
					}
				}
				
				if (!exist)
				{
					DebugEx.LogWarningF("Failed Set Value : {0}", tran.name);
				}
			}
		}
	}
	// Sprite 초기화
	void Initialize_Sprite()	
	{
		foreach( Transform tran in objList_Sprite )
		{	
			if (tran.name.Contains(prefix))
			{				
				UISprite comp = tran.GetComponent<UISprite>();
				
				if (comp != null)
				{				
					string[] s_tran = tran.name.Split('_');
					bool exist = false;
					
					foreach( FieldInfo v in valList_Sprite )
					{
						string[] s_val = v.Name.Split('_');
						
						if (s_tran[1] == s_val[1])
						{
							v.SetValue(this, comp);
							exist = true;
							break;
						}
					}
					
					if (!exist)
					{
						DebugEx.LogWarningF("Failed Set Value : {0}", tran.name);
					}
				}
				else
				{
					DebugEx.LogErrorF("Failed Get Component : {0}", tran.name);
				}
			}	
		}
	}
	// Texture 초기화
	void Initialize_Texture()
	{
		foreach( Transform tran in objList_Texture )
		{	
			if (tran.name.Contains(prefix))
			{				
				UITexture comp = tran.GetComponent<UITexture>();
				
				if (comp == null)
				{
					// A missing UITexture is added here, but no collider, since a texture needs no
					// click input.
					comp = tran.gameObject.AddComponent<UITexture>();
					
					DebugEx.LogWarningF("Set Components : {0}", tran.name);
				}
				
				string[] s_tran = tran.name.Split('_');
				bool exist = false;
				
				foreach( FieldInfo v in valList_Texture )
				{
					string[] s_val = v.Name.Split('_');
					
					if (s_tran[1] == s_val[1])
					{
						v.SetValue(this, comp);
						exist = true;
						break;
					}
				}
				
				if (!exist)
				{
					DebugEx.LogWarningF("Failed Set Value : {0}", tran.name);
				}
			}	
		}
	}
	// Toggle 초기화
	void Initialize_Toggle()
	{
		foreach( Transform tran in objList_Toggle )
		{	
			if (tran.name.Contains(prefix))
			{				
				UIToggle comp = tran.GetComponent<UIToggle>();
				
				if (comp != null)
				{				
					string[] s_tran = tran.name.Split('_');
					bool exist = false;
					
					foreach( FieldInfo v in valList_Toggle )
					{
						string[] s_val = v.Name.Split('_');
						
						if (s_tran[1] == s_val[1])
						{
							v.SetValue(this, comp);
							exist = true;
							break;
						}
					}
					
					if (!exist)
					{
						DebugEx.LogWarningF("Failed Set Value : {0}", tran.name);
					}
				}
				else
				{
					DebugEx.LogErrorF("Failed Get Component : {0}", tran.name);
				}
			}	
		}
	}
	// Input 초기화
	void Initialize_Input()
	{
		foreach( Transform tran in objList_Input )
		{	
			if (tran.name.Contains(prefix))
			{				
				UIInput comp = tran.GetComponent<UIInput>();
				
				if (comp != null)
				{				
					string[] s_tran = tran.name.Split('_');
					bool exist = false;
					
					foreach( FieldInfo v in valList_Input )
					{
						string[] s_val = v.Name.Split('_');
						
						if (s_tran[1] == s_val[1])
						{
							v.SetValue(this, comp);
							exist = true;
							break;
						}
					}
					
					if (!exist)
					{
						DebugEx.LogWarningF("Failed Set Value : {0}", tran.name);
					}
				}
				else
				{
					DebugEx.LogErrorF("Failed Get Component : {0}", tran.name);
				}
			}	
		}
	}
	// DragPanel 초기화
	void Initialize_DragPanel()
	{
		foreach( Transform tran in objList_DragPanel )
		{	
			if (tran.name.Contains(prefix))
			{				
				CustomDraggablePanel comp = tran.GetComponent<CustomDraggablePanel>();
				
				if (comp != null)
				{				
					string[] s_tran = tran.name.Split('_');
					bool exist = false;
					
					foreach( FieldInfo v in valList_DragPanel )
					{
						string[] s_val = v.Name.Split('_');
						
						if (s_tran[1] == s_val[1])
						{
							v.SetValue(this, comp);
							exist = true;
							break;
						}
					}
					
					if (!exist)
					{
						DebugEx.LogWarningF("Failed Set Value : {0}", tran.name);
					}
				}
				else
				{
					DebugEx.LogErrorF("Failed Get Component : {0}", tran.name);
				}
			}	
		}
	}
	
	#endregion // Initialize Function
	
	#region Setting Data
	// View에 필요한 Data 세팅
	void SettingData()
	{
		// Every Setting_X dereferences fields bound in Awake. This must therefore run after
		// Initialize, which Awake and Start ordering ensure.
		Setting_Label();
		Setting_Button();
		Setting_Sprite();		
		Setting_Texture();
		Setting_Toggle();
		Setting_Input();
		Setting_DragPanel();
	}
	
	// Label 다국어 세팅
	void Setting_Label()
	{
		// 타이틀
		lbl_Title.text = LanguageData.UIString (LanguageKey.Fleet_Grade);
		// 취소 버튼
		lbl_CancelBtn.text = LanguageData.UIString (LanguageKey.Common_Cancel_Btn);
		// 확인 버튼
		lbl_ConfirmBtn.text = LanguageData.UIString (LanguageKey.Common_Confirm_Btn);
	}
	// Button 이벤트 리스너 세팅
	void Setting_Button()
	{
		// Clearing before each Add leaves exactly one handler per button, even though SettingData
		// runs from both Start and SetData.
		btn_Confirm.onClick.Clear();
		EventDelegate.Add(btn_Confirm.onClick, OnClicked_ConfirmBtn );
		btn_Cancel.onClick.Clear();
		EventDelegate.Add(btn_Cancel.onClick, OnClicked_CancelBtn );
		btn_Banned.onClick.Clear();
		EventDelegate.Add(btn_Banned.onClick, OnClicked_BannedBtn );
		btn_Newbie.onClick.Clear();
		EventDelegate.Add(btn_Newbie.onClick, OnClicked_NewbieBtn );
		btn_Member.onClick.Clear();
		EventDelegate.Add(btn_Member.onClick, OnClicked_MemberBtn );
		btn_SubMaster.onClick.Clear();
		EventDelegate.Add(btn_SubMaster.onClick, OnClicked_SubMasterBtn );
		btn_Master.onClick.Clear();
		EventDelegate.Add(btn_Master.onClick, OnClicked_MasterBtn );
	}
	// Sprite 세팅
	void Setting_Sprite()
	{
		// Marks the target's current grade. The current grade gets "ms_setdeck_bg1" and the
		// "mshangar_bt2" marker, and every other grade gets bg4 and bt3. Fire is drawn on the
		// Banned controls, and a type outside these five cases leaves the sprites unchanged.
		switch( (Fleet_MemberType)_targetInfo.nMemberType )
		{
		case Fleet_MemberType.Fleet_MemberType_Newbie:
			spr_NewbieBtn.spriteName = "ms_setdeck_bg1";
			spr_MemberBtn.spriteName = "ms_setdeck_bg4";
			spr_SubMasterBtn.spriteName  = "ms_setdeck_bg4";
			spr_MasterBtn.spriteName  = "ms_setdeck_bg4";
			spr_BannedBtn.spriteName  = "ms_setdeck_bg4";
			
			spr_SelectNewbie.spriteName = "mshangar_bt2";
			spr_SelectMember.spriteName = "mshangar_bt3";
			spr_SelectSubMaster.spriteName  = "mshangar_bt3";
			spr_SelectMaster.spriteName  = "mshangar_bt3";
			spr_SelectBanned.spriteName  = "mshangar_bt3";
			break;
		case Fleet_MemberType.Fleet_MemberType_Member:
			spr_NewbieBtn.spriteName = "ms_setdeck_bg4";
			spr_MemberBtn.spriteName = "ms_setdeck_bg1";
			spr_SubMasterBtn.spriteName  = "ms_setdeck_bg4";
			spr_MasterBtn.spriteName  = "ms_setdeck_bg4";
			spr_BannedBtn.spriteName  = "ms_setdeck_bg4";
			
			spr_SelectNewbie.spriteName = "mshangar_bt3";
			spr_SelectMember.spriteName = "mshangar_bt2";
			spr_SelectSubMaster.spriteName  = "mshangar_bt3";
			spr_SelectMaster.spriteName  = "mshangar_bt3";
			spr_SelectBanned.spriteName  = "mshangar_bt3";
			break;
		case Fleet_MemberType.Fleet_MemberType_SubMaster:
			spr_NewbieBtn.spriteName = "ms_setdeck_bg4";
			spr_MemberBtn.spriteName = "ms_setdeck_bg4";
			spr_SubMasterBtn.spriteName  = "ms_setdeck_bg1";
			spr_MasterBtn.spriteName  = "ms_setdeck_bg4";
			spr_BannedBtn.spriteName  = "ms_setdeck_bg4";
			
			spr_SelectNewbie.spriteName = "mshangar_bt3";
			spr_SelectMember.spriteName = "mshangar_bt3";
			spr_SelectSubMaster.spriteName  = "mshangar_bt2";
			spr_SelectMaster.spriteName  = "mshangar_bt3";
			spr_SelectBanned.spriteName  = "mshangar_bt3";
			break;
		case Fleet_MemberType.Fleet_MemberType_Master:
			spr_NewbieBtn.spriteName = "ms_setdeck_bg4";
			spr_MemberBtn.spriteName = "ms_setdeck_bg4";
			spr_SubMasterBtn.spriteName  = "ms_setdeck_bg4";
			spr_MasterBtn.spriteName  = "ms_setdeck_bg1";
			spr_BannedBtn.spriteName  = "ms_setdeck_bg4";
			
			spr_SelectNewbie.spriteName = "mshangar_bt3";
			spr_SelectMember.spriteName = "mshangar_bt3";
			spr_SelectSubMaster.spriteName  = "mshangar_bt3";
			spr_SelectMaster.spriteName  = "mshangar_bt2";
			spr_SelectBanned.spriteName  = "mshangar_bt3";
			break;
		case Fleet_MemberType.Fleet_MemberType_Fire:
			spr_NewbieBtn.spriteName = "ms_setdeck_bg4";
			spr_MemberBtn.spriteName = "ms_setdeck_bg4";
			spr_SubMasterBtn.spriteName  = "ms_setdeck_bg4";
			spr_MasterBtn.spriteName  = "ms_setdeck_bg4";
			spr_BannedBtn.spriteName  = "ms_setdeck_bg1";
			
			spr_SelectNewbie.spriteName = "mshangar_bt3";
			spr_SelectMember.spriteName = "mshangar_bt3";
			spr_SelectSubMaster.spriteName  = "mshangar_bt3";
			spr_SelectMaster.spriteName  = "mshangar_bt3";
			spr_SelectBanned.spriteName  = "mshangar_bt2";
			break;
		};
		
		// Sets what the viewer may pick. In every case the icon colour mirrors isEnabled:
		// SelectColor when enabled, DisableColor when not. Banned is enabled in all four cases.
		// Master is never enabled. A viewer type outside the cases, including Fire, leaves earlier
		// states in place.
		switch( (Fleet_MemberType)_myInfo.nMemberType )
		{
		// A Newbie or Member viewer may only keep the target at the viewer's own grade or ban
		// them.
		case Fleet_MemberType.Fleet_MemberType_Newbie:			
			spr_Newbie.color = GlobalVariables.SelectColor;
			spr_Member.color = GlobalVariables.DisableColor;
			spr_SubMaster.color = GlobalVariables.DisableColor;
			spr_Master.color = GlobalVariables.DisableColor;
			spr_Banned.color = GlobalVariables.SelectColor;
			
			btn_Newbie.isEnabled = true;
			btn_Member.isEnabled = false;
			btn_SubMaster.isEnabled = false;
			btn_Master.isEnabled = false;
			btn_Banned.isEnabled = true;
			break;
		case Fleet_MemberType.Fleet_MemberType_Member:
			spr_Newbie.color = GlobalVariables.DisableColor;
			spr_Member.color = GlobalVariables.SelectColor;
			spr_SubMaster.color = GlobalVariables.DisableColor;
			spr_Master.color = GlobalVariables.DisableColor;
			spr_Banned.color = GlobalVariables.SelectColor;
			
			btn_Newbie.isEnabled = false;
			btn_Member.isEnabled = true;
			btn_SubMaster.isEnabled = false;
			btn_Master.isEnabled = false;
			btn_Banned.isEnabled = true;
			break;
		case Fleet_MemberType.Fleet_MemberType_SubMaster:
			// Equal _id values mean the viewer is editing their own entry.
			if( _myInfo._id == _targetInfo._id )
			{
				spr_Newbie.color = GlobalVariables.DisableColor;
				spr_Member.color = GlobalVariables.DisableColor;
				spr_SubMaster.color = GlobalVariables.SelectColor;
				spr_Master.color = GlobalVariables.DisableColor;
				spr_Banned.color = GlobalVariables.SelectColor;
				
				btn_Newbie.isEnabled = false;
				btn_Member.isEnabled = false;
				btn_SubMaster.isEnabled = true;
				btn_Master.isEnabled = false;
				btn_Banned.isEnabled = true;
			}
			else
			{
				spr_Newbie.color = GlobalVariables.SelectColor;
				spr_Member.color = GlobalVariables.SelectColor;
				spr_SubMaster.color = GlobalVariables.SelectColor;
				spr_Master.color = GlobalVariables.DisableColor;
				spr_Banned.color = GlobalVariables.SelectColor;
				
				btn_Newbie.isEnabled = true;
				btn_Member.isEnabled = true;
				btn_SubMaster.isEnabled = true;
				btn_Master.isEnabled = false;
				btn_Banned.isEnabled = true;
			}
			break;
		case Fleet_MemberType.Fleet_MemberType_Master:
			if( _myInfo._id == _targetInfo._id )
			{
				spr_Newbie.color = GlobalVariables.DisableColor;
				spr_Member.color = GlobalVariables.DisableColor;
				spr_SubMaster.color = GlobalVariables.DisableColor;
				spr_Master.color = GlobalVariables.DisableColor;
				spr_Banned.color = GlobalVariables.SelectColor;
				
				btn_Newbie.isEnabled = false;
				btn_Member.isEnabled = false;
				btn_SubMaster.isEnabled = false;
				btn_Master.isEnabled = false;
				btn_Banned.isEnabled = true;
			}
			else
			{
				spr_Newbie.color = GlobalVariables.SelectColor;
				spr_Member.color = GlobalVariables.SelectColor;
				spr_SubMaster.color = GlobalVariables.SelectColor;
				spr_Master.color = GlobalVariables.DisableColor;
				spr_Banned.color = GlobalVariables.SelectColor;
				
				btn_Newbie.isEnabled = true;
				btn_Member.isEnabled = true;
				btn_SubMaster.isEnabled = true;
				btn_Master.isEnabled = false;
				btn_Banned.isEnabled = true;
			}
			break;
		};
	}
	// Texture 세팅
	void Setting_Texture()
	{
	}
	// Toggle 세팅
	void Setting_Toggle()
	{
	}
	// Input 세팅
	void Setting_Input()
	{
	}
	// DragPanel 세팅
	void Setting_DragPanel()
	{
	}
	
	// 셋팅용 함수
	public void SetData(_FleetPCInfo member, _FleetPCInfo myInfo)
	{
		// Both infos are replaced before SettingData runs again, so the highlight and permissions
		// reflect the new pair.
		_targetInfo = member;
		_myInfo = myInfo;
		// The selection starts at the target's current grade, so Confirm without a grade click
		// sends the existing grade.
		nSelectType = _targetInfo.nMemberType;
		
		// SettingData already draws the marker for the current grade, so SelectedGrade need not be
		// called here.
		SettingData();
	}

	// 선택한 계급으로 지정
	void SelectedGrade(int nIndex)
	{
		// The index is stored before the switch. A value matching no case still becomes
		// nSelectType, but the markers stay as they were.
		nSelectType = nIndex;
		
		// Only the Select* markers move; the *Btn backgrounds keep showing the target's current
		// grade. For example, with a Member target, clicking SubMaster gives "mshangar_bt2" to
		// spr_SelectSubMaster, while spr_MemberBtn stays bg1.
		switch( (Fleet_MemberType)nSelectType )
		{
		case Fleet_MemberType.Fleet_MemberType_Newbie:
			spr_SelectNewbie.spriteName = "mshangar_bt2";
			spr_SelectMember.spriteName = "mshangar_bt3";
			spr_SelectSubMaster.spriteName  = "mshangar_bt3";
			spr_SelectMaster.spriteName  = "mshangar_bt3";
			spr_SelectBanned.spriteName  = "mshangar_bt3";
			break;
		case Fleet_MemberType.Fleet_MemberType_Member:
			spr_SelectNewbie.spriteName = "mshangar_bt3";
			spr_SelectMember.spriteName = "mshangar_bt2";
			spr_SelectSubMaster.spriteName  = "mshangar_bt3";
			spr_SelectMaster.spriteName  = "mshangar_bt3";
			spr_SelectBanned.spriteName  = "mshangar_bt3";
			break;
		case Fleet_MemberType.Fleet_MemberType_SubMaster:
			spr_SelectNewbie.spriteName = "mshangar_bt3";
			spr_SelectMember.spriteName = "mshangar_bt3";
			spr_SelectSubMaster.spriteName  = "mshangar_bt2";
			spr_SelectMaster.spriteName  = "mshangar_bt3";
			spr_SelectBanned.spriteName  = "mshangar_bt3";
			break;
		case Fleet_MemberType.Fleet_MemberType_Master:
			spr_SelectNewbie.spriteName = "mshangar_bt3";
			spr_SelectMember.spriteName = "mshangar_bt3";
			spr_SelectSubMaster.spriteName  = "mshangar_bt3";
			spr_SelectMaster.spriteName  = "mshangar_bt2";
			spr_SelectBanned.spriteName  = "mshangar_bt3";
			break;
		case Fleet_MemberType.Fleet_MemberType_Fire:
			spr_SelectNewbie.spriteName = "mshangar_bt3";
			spr_SelectMember.spriteName = "mshangar_bt3";
			spr_SelectSubMaster.spriteName  = "mshangar_bt3";
			spr_SelectMaster.spriteName  = "mshangar_bt3";
			spr_SelectBanned.spriteName  = "mshangar_bt2";
			break;
		}
	}

	#endregion // Data Setting
	#region Event Linstener 
	// 버튼 이벤트 리스너
	void OnClicked_ConfirmBtn()
	{
		// GetComponentInParent searches this object and its ancestors, so the popup must be
		// created under a UI_016_010_FleetMember.
		UI_016_010_FleetMember popup = GetComponentInParent<UI_016_010_FleetMember>();
		// The third argument is true when the viewer changed their own grade, using the same _id
		// test as Setting_Sprite.
		popup.SetMemberGrade(_targetInfo, nSelectType, _myInfo._id == _targetInfo._id);
		
		// The popup closes only after the grade change has been handed over.
		popup.ClosePopup();
	}
	void OnClicked_CancelBtn()
	{
		// Cancel closes the popup without sending nSelectType, so clicked grades are discarded.
		UI_016_010_FleetMember popup = GetComponentInParent<UI_016_010_FleetMember>();
		popup.ClosePopup();
	}
	void OnClicked_BannedBtn()
	{
		// The Banned button maps to Fleet_MemberType_Fire, the same type Setting_Sprite draws on
		// the Banned sprites.
		SelectedGrade((int)Fleet_MemberType.Fleet_MemberType_Fire);
	}
	void OnClicked_NewbieBtn()
	{
		// The remaining grade buttons each pass their own Fleet_MemberType as an int, and
		// SelectedGrade casts it back to pick the marker.
		SelectedGrade((int)Fleet_MemberType.Fleet_MemberType_Newbie);
	}
	void OnClicked_MemberBtn()
	{
		SelectedGrade((int)Fleet_MemberType.Fleet_MemberType_Member);
	}
	void OnClicked_SubMasterBtn()
	{
		SelectedGrade((int)Fleet_MemberType.Fleet_MemberType_SubMaster);
	}
	void OnClicked_MasterBtn()
	{
		SelectedGrade((int)Fleet_MemberType.Fleet_MemberType_Master);
	}
	#endregion
}
