/*
 * Fills one fleet row in a scroll list with the fleet's name, level, master nickname, score,
 * member count and country sprite, plus a join/cancel button. In Awake it binds its own private
 * widget fields by reflection: fields are grouped by widget type, child transforms are grouped by
 * name suffix, and each child whose name contains the class prefix is assigned to the field with
 * the same second underscore-separated token. Start and SetData both push the cached _FleetInfo
 * into those bound widgets, so a reused row can be refreshed. A button click hands the row's fleet
 * to the enclosing UI_016_200_FleetList.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class UI_016_201_FleetList_Groupitem : cUIScrollListBase
{
	//prefix variable
	private string prefix;
	
	//TargetObjects
	private UILabel lbl_Name;
	private UILabel lbl_Level;
	private UILabel lbl_UserName;
	private UILabel lbl_JoinBtn;
	private UILabel lbl_Score;
	private UILabel lbl_MemberCount;

	private UIButton btn_FleetJoin;

	private UISprite spr_Country;

	//CachedValues
	private Hashtable	hash				= new Hashtable();
	/// <summary>
	/// Row data shown by SettingData; replaced by SetData, otherwise Start renders this default
	/// instance.
	/// </summary>
	private _FleetInfo	_info				= new _FleetInfo();

	/// <summary>
	/// Reflected fields of this class, one list per widget type; filled by Initialize_FieldsInfo
	/// and cleared by Initialize_CheckList when binding counts agree.
	/// </summary>
	private List<FieldInfo>	valList_Label		= new List<FieldInfo>();
	private List<FieldInfo>	valList_Button		= new List<FieldInfo>();
	private List<FieldInfo>	valList_Sprite		= new List<FieldInfo>();
	private List<FieldInfo>	valList_Texture		= new List<FieldInfo>();
	private List<FieldInfo>	valList_Toggle		= new List<FieldInfo>();
	private List<FieldInfo>	valList_DragPanel	= new List<FieldInfo>();
	private List<FieldInfo>	valList_Input		= new List<FieldInfo>();

	/// <summary>
	/// Child transforms whose names contain each widget suffix; paired against the valList_ lists
	/// above.
	/// </summary>
	private List<Transform>	objList_Label		= new List<Transform>();
	private List<Transform>	objList_Button		= new List<Transform>();
	private List<Transform>	objList_Sprite		= new List<Transform>();
	private List<Transform>	objList_Texture		= new List<Transform>();
	private List<Transform>	objList_Toggle		= new List<Transform>();
	private List<Transform>	objList_DragPanel	= new List<Transform>();
	private List<Transform>	objList_Input		= new List<Transform>();

	//Methods
	private void Awake()
	{
		// The type name split on '_' gives the last token as prefix, e.g.
		// "UI_016_201_FleetList_Groupitem" yields "Groupitem", which child object names must
		// contain to be bound.
		string[]	_nameArr = this.GetType().ToString().Split('_');
		prefix = _nameArr[_nameArr.Length - 1];

		// Binding runs in Awake so the widget fields are set before Start or an early SetData call
		// reads them.
		Initialize();
	}

	private void Start()
	{
		SettingData();
	}
	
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
		
		// Runs last, after every Initialize_* pass has used the lists it clears.
		Initialize_CheckList();
	}
	
	private void Initialize_FieldsInfo()
	{
		// Only fields declared on this type are found here, since private fields of the base class
		// are not returned for a derived type; types are matched exactly, so a field of a widget
		// subclass is ignored.
		FieldInfo[] valueList = this.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);

		foreach(FieldInfo info in valueList)
		{
			if(info.FieldType == typeof(UILabel)) valList_Label.Add(info);
			else if(info.FieldType == typeof(UIButton)) valList_Button.Add(info);
			else if(info.FieldType == typeof(UISprite)) valList_Sprite.Add(info);
			else if(info.FieldType == typeof(UITexture)) valList_Texture.Add(info);
			else if(info.FieldType == typeof(UIToggle)) valList_Toggle.Add(info);
			else if(info.FieldType == typeof(UIInput)) valList_Input.Add(info);
			else if(info.FieldType == typeof(CustomDraggablePanel)) valList_DragPanel.Add(info);
		}
	}
	
	private void Initialize_ObjectsInfo()
	{
		// Returns this object's own transform too, and skips inactive children, so only active
		// objects can be bound.
		Transform[]	_childList = this.transform.GetComponentsInChildren<Transform>();

		foreach(Transform child in _childList)
		{
			// These checks are independent, so a name containing several suffixes lands in several
			// lists.
			if(child.name.Contains(Suffix.Label)) objList_Label.Add(child);
			if(child.name.Contains(Suffix.Button)) objList_Button.Add(child);
			if(child.name.Contains(Suffix.Sprite)) objList_Sprite.Add(child);
			if(child.name.Contains(Suffix.Texture)) objList_Texture.Add(child);
			if(child.name.Contains(Suffix.Toggle)) objList_Toggle.Add(child);
			if(child.name.Contains(Suffix.Input)) objList_Input.Add(child);
			if(child.name.Contains(Suffix.DragPanel)) objList_DragPanel.Add(child);
		}
	}

	private void Initialize_CheckList()
	{
		// Equal counts mean binding is assumed complete and the lists are dropped; on a mismatch
		// they are kept and the counts logged, e.g. "Value[6] / Object[5]" when one label object
		// is missing.
		if(valList_Label.Count == objList_Label.Count)		
		{
			valList_Label.Clear();
			objList_Label.Clear();
		}
		else
		{
			DebugEx.LogWarningF("Missmatch UILabel : Value[{0}] / Object[{1}]",valList_Label.Count,objList_Label.Count);
		}
		
		if(valList_Button.Count == objList_Button.Count)	
		{
			valList_Button.Clear();
			objList_Button.Clear();
		}
		else
		{
			DebugEx.LogWarningF("Missmatch UIButton : Value[{0}] / Object[{1}]",valList_Button.Count,objList_Button.Count);
		}
		
		if(valList_Sprite.Count == objList_Sprite.Count)	
		{
			valList_Sprite.Clear();
			objList_Sprite.Clear();
		}
		else
		{
			DebugEx.LogWarningF("Missmatch UISprite : Value[{0}] / Object[{1}]",valList_Sprite.Count,objList_Sprite.Count);
		}
		
		if(valList_Texture.Count == objList_Texture.Count)	
		{
			valList_Texture.Clear();
			objList_Texture.Clear();
		}
		else
		{
			DebugEx.LogWarningF("Missmatch UITexture : Value[{0}] / Object[{1}]",valList_Texture.Count,objList_Texture.Count);
		}
		
		if(valList_Toggle.Count == objList_Toggle.Count)	
		{
			valList_Toggle.Clear();
			objList_Toggle.Clear();
		}
		else
		{
			DebugEx.LogWarningF("Missmatch UIToggle : Value[{0}] / Object[{1}]",valList_Toggle.Count,objList_Toggle.Count);
		}
		
		if(valList_Input.Count == objList_Input.Count)	
		{
			valList_Input.Clear();
			objList_Input.Clear();
		}
		else
		{
			DebugEx.LogWarningF("Missmatch UIInput : Value[{0}] / Object[{1}]",valList_Input.Count,objList_Input.Count);
		}
		
		if(valList_DragPanel.Count == objList_DragPanel.Count)	
		{
			valList_DragPanel.Clear();
			objList_DragPanel.Clear();
		}
		else
		{
			DebugEx.LogWarningF("Missmatch DragPanel : Value[{0}] / Object[{1}]",valList_DragPanel.Count,objList_DragPanel.Count);
		}
	}

	private void Initialize_Label()
	{
		foreach(Transform obj in objList_Label)
		{
			if(obj.name.Contains(prefix))
			{
				UILabel	label = obj.GetComponent<UILabel>();

				if(label != null)
				{
					// The object name needs a token after its first underscore, because _name[1]
					// is compared with the field's second token, e.g. field "lbl_Score" matches on
					// "Score".
					string[]	_name = obj.name.Split('_');
					bool		bSet= false;

					foreach(FieldInfo info in valList_Label)
					{
						string[] splited = info.Name.Split('_');

						// Exact, case-sensitive match; the first matching field wins, so "Name"
						// never binds to "lbl_UserName".
						if(_name[1] == splited[1])
						{
							info.SetValue(this, label);
							bSet = true;
							break;
						}
					}

					if(bSet == false)
					{
						DebugEx.LogWarningF("Failed Set Value : {0}",obj.name);
					}
				}
				else
				{
					// A matching object without the component is reported and left unbound,
					// leaving its field null.
					DebugEx.LogErrorF("Failed Get Component : {0}", obj.name);
				}
			}
		}
	}

	private void Initialize_Button()
	{
		foreach(Transform obj in objList_Button)
		{
			if(obj.name.Contains(prefix))
			{
				UIButton	btn = obj.GetComponent<UIButton>();
				
				// Unlike labels, a missing button is created on the spot; a BoxCollider is added
				// first when absent because NGUI buttons receive clicks through a collider.
				if(btn == null)
				{
					if(obj.GetComponent<BoxCollider>() == null)
						obj.gameObject.AddComponent<BoxCollider>();

					btn = obj.gameObject.AddComponent<UIButton>();

					DebugEx.LogWarningF("Set Components : {0}", obj.name);
				}
				
				string[]	_name = obj.name.Split('_');
				bool		bSet= false;
				
				foreach(FieldInfo info in valList_Button)
				{
					string[] splited = info.Name.Split('_');
					
					if(_name[1] == splited[1])
					{
						info.SetValue(this, btn);
						bSet = true;
						break;
					}
				}
				
				if(bSet == false)
				{
					DebugEx.LogWarningF("Failed Set Value : {0}",obj.name);
				}
			}
		}
	}

	private void Initialize_Sprite()
	{
		foreach(Transform obj in objList_Sprite)
		{
			if(obj.name.Contains(prefix))
			{
				UISprite	sprite = obj.GetComponent<UISprite>();

				if(sprite != null)
				{
					string[]	_name = obj.name.Split('_');
					bool		bSet= false;

					foreach(FieldInfo info in valList_Sprite)
					{
						string[] splited = info.Name.Split('_');

						if(_name[1] == splited[1])
						{
							info.SetValue(this, sprite);
							bSet = true;
							break;
						}
					}

					if(bSet == false)
					{
						DebugEx.LogWarningF("Failed Set Value : {0}",obj.name);
					}
				}
				else
				{
					DebugEx.LogErrorF("Failed Get Component : {0}", obj.name);
				}
			}
		}
	}

	private void Initialize_Texture()
	{
		foreach(Transform obj in objList_Texture)
		{
			if(obj.name.Contains(prefix))
			{
				UITexture	texture = obj.GetComponent<UITexture>();
				
				if(texture == null)
				{
					// A missing texture is created rather than reported, as with buttons.
					texture = obj.gameObject.AddComponent<UITexture>();

					DebugEx.LogWarningF("Set Components : {0}", obj.name);
				}
				
				string[]	_name = obj.name.Split('_');
				bool		bSet= false;
				
				foreach(FieldInfo info in valList_Texture)
				{
					string[] splited = info.Name.Split('_');
					
					if(_name[1] == splited[1])
					{
						info.SetValue(this, texture);
						bSet = true;
						break;
					}
				}
				
				if(bSet == false)
				{
					DebugEx.LogWarningF("Failed Set Value : {0}",obj.name);
				}
			}
		}
	}

	private void Initialize_Toggle()
	{
		foreach(Transform obj in objList_Toggle)
		{
			if(obj.name.Contains(prefix))
			{
				UIToggle	toggle = obj.GetComponent<UIToggle>();

				if(toggle != null)
				{
					string[]	_name = obj.name.Split('_');
					bool		bSet= false;

					foreach(FieldInfo info in valList_Toggle)
					{
						string[] splited = info.Name.Split('_');

						if(_name[1] == splited[1])
						{
							info.SetValue(this, toggle);
							bSet = true;
							break;
						}
					}

					if(bSet == false)
					{
						DebugEx.LogWarningF("Failed Set Value : {0}",obj.name);
					}
				}
				else
				{
					DebugEx.LogErrorF("Failed Get Component : {0}", obj.name);
				}
			}
		}
	}

	private void Initialize_Input()
	{
		foreach(Transform obj in objList_Input)
		{
			if(obj.name.Contains(prefix))
			{
				UIInput input = obj.GetComponent<UIInput>();
				
				if(input != null)
				{
					string[]	_name	= obj.name.Split('_');
					bool		bSet	= false;
					
					foreach(FieldInfo info in valList_Input)
					{
						string[] splited = info.Name.Split('_');
						
						if(_name[1] == splited[1])
						{
							info.SetValue(this, input);
							bSet = true;
							break;
						}
					}
					
					if(bSet == false)
					{
						DebugEx.LogWarningF("Failed Set Value : {0}",obj.name);
					}
				}
				else
				{
					DebugEx.LogErrorF("Failed Get Component : {0}", obj.name);
				}
			}
		}
	}

	private void Initialize_DragPanel()
	{
		foreach(Transform obj in objList_DragPanel)
		{
			if(obj.name.Contains(prefix))
			{
				CustomDraggablePanel	dragPanel = obj.GetComponent<CustomDraggablePanel>();

				if(dragPanel != null)
				{
					string[]	_name = obj.name.Split('_');
					bool		bSet= false;

					foreach(FieldInfo info in valList_DragPanel)
					{
						string[] splited = info.Name.Split('_');

						if(_name[1] == splited[1])
						{
							info.SetValue(this, dragPanel);
							bSet = true;
							break;
						}
					}

					if(bSet == false)
					{
						DebugEx.LogWarningF("Failed Set Value : {0}",obj.name);
					}
				}
				else
				{
					DebugEx.LogErrorF("Failed Get Component : {0}", obj.name);
				}
			}
		}
	}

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
		lbl_Name.text		= _info.szName;
		lbl_Level.text		= LanguageData.UIString(LanguageKey.Main_Level_Format, _info.m_Status.nLevel);
		lbl_UserName.text   = _info.m_Member.m_Master.szNickName;
		// N0 adds group separators with no decimals, e.g. 1234567 becomes "1,234,567" in an
		// English culture.
		lbl_Score.text		= string.Format("{0:N0}", _info.m_Status.nFleetPoint);
		
		// Current versus level cap, e.g. 12 members in a fleet whose level allows 20 shows "12 /
		// 20".
		lbl_MemberCount.text = string.Format("{0} / {1}", 
			                          _info.m_Member.nMemberCnt, 
			                          GameData._FleetLevel.MaxMemberCount(_info.m_Status.nLevel));

		// A fleet whose index equals the player's own fleet index shows the cancel text; any other
		// shows join.
		if (_info.nIdx != UserData.Instance.m_UserFleetInfo.nIdx)
		{
			lbl_JoinBtn.text = LanguageData.UIString (LanguageKey.Fleet_Button_Join);
		}
		else
		{
			lbl_JoinBtn.text = LanguageData.UIString (LanguageKey.Fleet_Button_Cancel);
		}
	}
	
	private void Setting_Button()
	{
		// Clearing first keeps repeated SettingData calls from stacking handlers, which would fire
		// OnClicked_FleetJoinBtn several times per click.
		btn_FleetJoin.onClick.Clear();
		EventDelegate.Add(btn_FleetJoin.onClick, OnClicked_FleetJoinBtn);
	}

	private void Setting_Sprite()
	{
		// The sprite name is looked up from the fleet's country code.
		spr_Country.spriteName = FleetData.GetCountry(_info.nCountryCode);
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

	public void SetData(_FleetInfo info)
	{
		// Stores the reference passed in; a call made before Start is rendered here and again by
		// Start with the same data.
		_info = info;
		SettingData();
	}

	//OnClicked Events
	private void OnClicked_FleetJoinBtn()
	{
		//1. Find Controller
		UI_016_200_FleetList parent = this.transform.GetComponentInParent<UI_016_200_FleetList>();

		//2. Request Fleet Join
		if(parent != null)
		{
			// The list controller decides between join and cancel using this row's fleet; a row
			// with no such controller above it ignores the click.
			parent.OnClicked_Groupitem(_info);
		}
	}
}
