/*
 * Shows one fleet member's row in a scroll list: nickname, rank, formatted fleet points, a grade
 * medal and a score bar whose width scales with points. In Awake it finds its own UI fields by
 * reflection, collects child transforms by name, and assigns each field the component on the child
 * whose name carries the class-name prefix and matching middle segment. Start and SetData both
 * call SettingData, which writes the current _info into the bound widgets. SetData is the entry
 * point the list calls with the member record and the largest point value, used to scale the bar.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

public class UI_016_001_FleetMain_MemberItem : cUIScrollListBase
{
	/// <summary>
	/// Last '_' segment of the runtime type name, set in Awake; only children whose names contain
	/// it are bound.
	/// </summary>
	string prefix;
	
	#region FieldDefine
	UILabel lbl_Name;
	UILabel lbl_Rank;
	UILabel lbl_Score;
	
	UISprite spr_Medal;
	UISprite spr_Scorebar;
	#endregion
	
	#region LocalData
	int nBarValue;
	Hashtable hash = new Hashtable();
	
	/// <summary>
	/// Reflected fields of this class, one list per widget type, filled by Initialize_FieldsInfo
	/// and matched against the objList_ transforms of the same type.
	/// </summary>
	List<FieldInfo> valList_Label = new List<FieldInfo>();
	List<FieldInfo> valList_Button = new List<FieldInfo>();
	List<FieldInfo> valList_Sprite = new List<FieldInfo>();
	List<FieldInfo> valList_Texture = new List<FieldInfo>();
	List<FieldInfo> valList_Toggle = new List<FieldInfo>();
	List<FieldInfo> valList_DragPanel = new List<FieldInfo>();
	List<FieldInfo> valList_Input = new List<FieldInfo>();
	
	/// <summary>
	/// Child transforms grouped by name suffix; one transform can sit in several lists because each
	/// suffix test is independent.
	/// </summary>
	List<Transform> objList_Label = new List<Transform>();
	List<Transform> objList_Button = new List<Transform>();
	List<Transform> objList_Sprite = new List<Transform>();
	List<Transform> objList_Texture = new List<Transform>();
	List<Transform> objList_Toggle = new List<Transform>();
	List<Transform> objList_DragPanel = new List<Transform>();
	List<Transform> objList_Input = new List<Transform>();
	
	/// <summary>
	/// Bounds for the score bar width: 0 points gives 40, points equal to the max give 154.
	/// </summary>
	readonly int nBarMinValue = 40;
	readonly int nBarMaxValue = 154;
	#endregion
	
	/// <summary>
	/// Default record until SetData replaces it, so a Start before SetData paints this empty record
	/// and a zero bar width.
	/// </summary>
	_FleetPCInfo _info = new _FleetPCInfo();
	 
	
	void Awake()
	{
		// 프리팹 이름 잡기
		string[] a = this.GetType().ToString().Split('_');
		// For this class the split yields "MemberItem", so the same code works unchanged in any
		// class that follows the underscore naming.
		this.prefix = a[a.Length - 1];
		
		// Binding must run here, before Start and any SetData call, because SettingData
		// dereferences the bound fields.
		Initialize();
	}
	
	void Start()
	{
		SettingData();
	}
	
	#region Initialize
	void Initialize() 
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
		// Runs after every binding pass, so clearing the lists only frees them and does not affect
		// what was bound.
		Initialize_CheckList();
	}
	
	// FieldsInfo 불러오기
	void Initialize_FieldsInfo()
	{
		// Both public and private instance fields are scanned, so the plain private lbl_ and spr_
		// fields are found; only exact type matches are collected.
		FieldInfo[] tempArray = this.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		
		foreach (FieldInfo t in tempArray)
		{
			if (t.FieldType == typeof(UILabel))	{ valList_Label.Add(t); }
			else if (t.FieldType == typeof(UIButton))	{ valList_Button.Add(t); }
			else if (t.FieldType == typeof(UISprite)) { valList_Sprite.Add(t); }
			else if (t.FieldType == typeof(UITexture)) { valList_Texture.Add(t); }
			else if (t.FieldType == typeof(UIToggle)) { valList_Toggle.Add(t); }
			else if (t.FieldType == typeof(UIInput)) { valList_Input.Add(t); }
			else if (t.FieldType == typeof(CustomDraggablePanel)) { valList_DragPanel.Add(t); }
		}
	}
	
	// GameObject List 불러오기
	void Initialize_ObjectsInfo()
	{
		// Includes this object's own transform as well as all active children.
		Transform[] tempArray = this.transform.GetComponentsInChildren<Transform>();
		foreach (Transform t in tempArray)
		{
			if (t.name.Contains(Suffix.Label)) { objList_Label.Add(t); }
			if (t.name.Contains(Suffix.Button)) { objList_Button.Add(t); }
			if (t.name.Contains(Suffix.Sprite)) { objList_Sprite.Add(t); }
			if (t.name.Contains(Suffix.Texture)) { objList_Texture.Add(t); }
			if (t.name.Contains(Suffix.Toggle)) { objList_Toggle.Add(t); }
			if (t.name.Contains(Suffix.Input)) { objList_Input.Add(t); }
			if (t.name.Contains(Suffix.DragPanel)) { objList_DragPanel.Add(t); }
		}
	}
	
	// List Validity Check
	void Initialize_CheckList()
	{
		// Equal counts are taken as consistent and the lists are dropped; a mismatch logs both
		// counts and leaves the lists populated.
		if(valList_Label.Count == objList_Label.Count)		{ valList_Label.Clear(); objList_Label.Clear();  }
		else   { DebugEx.LogWarningF("Missmatch UILabel : Value[{0}] / Object[{1}]", valList_Label.Count, objList_Label.Count);  }
		
		if(valList_Button.Count == objList_Button.Count) { valList_Button.Clear(); objList_Button.Clear(); }
		else  { DebugEx.LogWarningF("Missmatch UIButton : Value[{0}] / Object[{1}]", valList_Button.Count, objList_Button.Count);  }
		
		if(valList_Sprite.Count == objList_Sprite.Count) { valList_Sprite.Clear(); objList_Sprite.Clear(); }
		else  { DebugEx.LogWarningF("Missmatch UISprite : Value[{0}] / Object[{1}]", valList_Sprite.Count, objList_Sprite.Count); }
		
		if(valList_Texture.Count == objList_Texture.Count) { valList_Texture.Clear(); objList_Texture.Clear(); }
		else   { DebugEx.LogWarningF("Missmatch UITexture : Value[{0}] / Object[{1}]", valList_Texture.Count, objList_Texture.Count); }
		
		if(valList_Toggle.Count == objList_Toggle.Count) { valList_Toggle.Clear(); objList_Toggle.Clear(); }
		else   { DebugEx.LogWarningF("Missmatch UIToggle : Value[{0}] / Object[{1}]", valList_Toggle.Count, objList_Toggle.Count); }
		
		if(valList_Input.Count == objList_Input.Count) { valList_Input.Clear(); objList_Input.Clear(); }
		else   { DebugEx.LogWarningF("Missmatch UIInput : Value[{0}] / Object[{1}]", valList_Input.Count, objList_Input.Count); }
		
		if(valList_DragPanel.Count == objList_DragPanel.Count) { valList_DragPanel.Clear(); objList_DragPanel.Clear(); }
		else   { DebugEx.LogWarningF("Missmatch DragPanel : Value[{0}] / Object[{1}]", valList_DragPanel.Count, objList_DragPanel.Count); }
	}
	
	// UILabel 값 대입
	void Initialize_Label()
	{
		foreach(Transform obj in objList_Label)
		{
			if (obj.name.Contains(prefix)) 
			{
				UILabel component = obj.GetComponent<UILabel>();
				
				if (component != null)
				{
					// Binding compares only the second underscore segment: a child whose name
					// splits to [?, "Score", ...] matches lbl_Score, whose name splits to ["lbl",
					// "Score"]. A name with no '_' makes n[1] throw IndexOutOfRangeException.
					string[] n = obj.name.Split('_');
					bool isSuccess = false;
					
					foreach( FieldInfo value in valList_Label)
					{
						string[] s = value.Name.Split('_');
						if (n[1] == s[1])
						{
							// The first matching field wins because of the break; a second field
							// with the same middle segment is never filled.
							value.SetValue(this, component);
							isSuccess = true;
							break;
						}
					}
					// An unmatched child only logs a warning, and the field it would have filled
					// stays null.
					if (!isSuccess) { DebugEx.LogWarningF("Failed Set Value : {0}", obj.name); }
				}
				else
				{
					DebugEx.LogErrorF("Failed Get Component : {0}", obj.name);
				}
			}
		}
	}

	// UIButton 값 대입
	void Initialize_Button()
	{
		foreach(Transform obj in objList_Button)
		{
			if (obj.name.Contains(prefix)) 
			{
				UIButton component = obj.GetComponent<UIButton>();
				
				if (component == null)
				{
					// A missing UIButton is created on the spot, with a BoxCollider added first if
					// the object has none, so the button can receive clicks.
					if(obj.GetComponent<BoxCollider>() == null)
						obj.gameObject.AddComponent<BoxCollider>();
					
					component = obj.gameObject.AddComponent<UIButton>();
					DebugEx.LogWarningF("Set Components : {0}", obj.name);
				}

				string[] n = obj.name.Split('_');
				bool isSuccess = false;
				
				foreach( FieldInfo value in valList_Button)
				{
					string[] s = value.Name.Split('_');
					if (n[1] == s[1])
					{
						value.SetValue(this, component);
						isSuccess = true;
						break;
					}
				}
				
				if (!isSuccess)  { DebugEx.LogWarningF("Failed Set Value : {0}", obj.name); }
			}
		}
	}
	
	// UISprite 값 대입
	void Initialize_Sprite()
	{
		foreach(Transform obj in objList_Sprite)
		{
			if (obj.name.Contains(prefix)) 
			{
				UISprite component = obj.GetComponent<UISprite>();
				
				if (component != null)
				{
					string[] n = obj.name.Split('_');
					bool isSuccess = false;
					
					foreach( FieldInfo value in valList_Sprite)
					{
						string[] s = value.Name.Split('_');
						if (n[1] == s[1])
						{
							value.SetValue(this, component);
							isSuccess = true;
							break;
						}
					}
					if (!isSuccess)  { DebugEx.LogWarningF("Failed Set Value : {0}", obj.name); }
				}
				else
				{
					DebugEx.LogErrorF("Failed Get Component : {0}", obj.name);
				}
			}
		}
	}
	
	// UITexture 값 대입
	void Initialize_Texture()
	{
		foreach(Transform obj in objList_Texture)
		{
			if (obj.name.Contains(prefix)) 
			{
				UITexture component = obj.GetComponent<UITexture>();

				if (component == null)
				{
					// Unlike labels, sprites, toggles, inputs and drag panels, a missing UITexture
					// is added instead of logged as an error.
					component = obj.gameObject.AddComponent<UITexture>();
					DebugEx.LogWarningF("Set Components : {0}", obj.name);
				}
				
				string[] n = obj.name.Split('_');
				bool isSuccess = false;
				
				foreach( FieldInfo value in valList_Texture)
				{
					string[] s = value.Name.Split('_');
					if (n[1] == s[1])
					{
						value.SetValue(this, component);
						isSuccess = true;
						break;
					}
				}
				if (!isSuccess)  { DebugEx.LogWarningF("Failed Set Value : {0}", obj.name); }
			}
		}
	}
	
	// UIToggle 값 대입
	void Initialize_Toggle()
	{
		foreach(Transform obj in objList_Toggle)
		{
			if (obj.name.Contains(prefix)) 
			{
				UIToggle component = obj.GetComponent<UIToggle>();
				
				if (component != null)
				{
					string[] n = obj.name.Split('_');
					bool isSuccess = false;
					
					foreach( FieldInfo value in valList_Toggle)
					{
						string[] s = value.Name.Split('_');
						if (n[1] == s[1])
						{
							value.SetValue(this, component);
							isSuccess = true;
							break;
						}
					}
					if (!isSuccess)  { DebugEx.LogWarningF("Failed Set Value : {0}", obj.name); }
				}
				else
				{
					DebugEx.LogErrorF("Failed Get Component : {0}", obj.name);
				}
			}
		}
	}

	// UIInput 값 대입
	void Initialize_Input()
	{
		foreach(Transform obj in objList_Input)
		{
			if (obj.name.Contains(prefix)) 
			{
				UIInput component = obj.GetComponent<UIInput>();
				
				if (component != null)
				{
					string[] n = obj.name.Split('_');
					bool isSuccess = false;
					
					foreach( FieldInfo value in valList_Input)
					{
						string[] s = value.Name.Split('_');
						if (n[1] == s[1])
						{
							value.SetValue(this, component);
							isSuccess = true;
							break;
						}
					}
					if (!isSuccess)  { DebugEx.LogWarningF("Failed Set Value : {0}", obj.name); }
				}
				else
				{
					DebugEx.LogErrorF("Failed Get Component : {0}", obj.name);
				}
			}
		}
	}
	
	// DragPanel 값 대입
	void Initialize_DragPanel()
	{
		foreach(Transform obj in objList_DragPanel)
		{
			if (obj.name.Contains(prefix)) 
			{
				CustomDraggablePanel component = obj.GetComponent<CustomDraggablePanel>();
				
				if (component != null)
				{
					string[] n = obj.name.Split('_');
					bool isSuccess = false;
					
					foreach( FieldInfo value in valList_DragPanel)
					{
						string[] s = value.Name.Split('_');
						if (n[1] == s[1])
						{
							value.SetValue(this, component);
							isSuccess = true;
							break;
						}
					}
					if (!isSuccess)  { DebugEx.LogWarningF("Failed Set Value : {0}", obj.name); }
				}
				else
				{
					DebugEx.LogErrorF("Failed Get Component : {0}", obj.name);
				}
			}
		}
	}
	#endregion
	
	/// <summary>
	/// 데이터 기입 함수
	/// </summary>
	void SettingData() 
	{
		// Called from Start and again from SetData, so it must be safe to repeat; each setter
		// simply overwrites widget values.
		Setting_Label();
		Setting_Button();
		Setting_Sprite();
		Setting_Texture();
		Setting_Toggle();
		Setting_Input();
		Setting_DragPanel();
	}
	
	// UILabel 데이터 기입
	void Setting_Label()
	{
		lbl_Name.text = _info.szNickName;
		// Rank text comes from a localized format string filled with the member level.
		lbl_Rank.text = LanguageData.UIString(LanguageKey.Friend_Rank_Format, _info.m_Data.nLevel);
		
		// N0 adds group separators and drops decimals, so 1234567 shows as 1,234,567 in an
		// invariant-style culture.
		lbl_Score.text = string.Format("{0:N0}", _info.m_Data.nFleetPoint);
	}
	
	// UIButton 데이터 기입
	void Setting_Button() { }
	
	// UISprite 데이터 기입
	void Setting_Sprite() 
	{
		// The member type integer is cast to Fleet_MemberType to choose the medal sprite name.
		spr_Medal.spriteName = FleetData.GetGradeMedal((Fleet_MemberType)_info.nMemberType);
		
		spr_Scorebar.spriteName = "Fleet_Bar_Green00_Spr";
		// nBarValue is computed in SetData; before SetData it is 0, so the bar has zero width.
		spr_Scorebar.width = nBarValue;
	}
	
	// UITexture 데이터 기입
	void Setting_Texture() { }

	// UIToggle 데이터 기입
	void Setting_Toggle() { }

	// UIInput 데이터 기입
	void Setting_Input() { }

	// DragPanel 데이터 기입
	void Setting_DragPanel() { }
	
	// 실제로 쓰이는 함수
	public void SetData(_FleetPCInfo info, int nMaxValue)
	{
		_info = info;
		// Width maps points linearly onto 40..154: with 500 points and nMaxValue 1000, 40 +
		// (int)(114 * 0.5) = 97. The float cast keeps the ratio fractional, and points above
		// nMaxValue give a width over 154 since nothing clamps it.
		nBarValue = nBarMinValue + (int)((nBarMaxValue - nBarMinValue) * ((float)_info.m_Data.nFleetPoint / nMaxValue));
		// Repaints at once so a recycled row shows the new member without waiting for another
		// Start.
		SettingData();
	}
}
