/*
 * Binds this list entry's NGUI widget fields by reflection on Awake, then draws an icon and a
 * selected or unselected frame. Awake takes the type name's last underscore token as a prefix. It
 * groups this type's fields by exact widget type and child transforms by name suffix, then assigns
 * each prefixed child's component to the field whose second underscore token matches the child's.
 * Start and SetData run every Setting_ step, while SelectedIndex redraws only the sprites.
 * Clicking the frame button passes this entry's index to the parent popup.
 */
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;


public class UI_016_931_FleetPopup_Country_CountryIcon : cUIScrollListBase
{
//----------------------------------------
// Field Variables
//----------------------------------------
	private string						prefix;											// 접두사

	private UIButton					btn_FrameBG;									// Optional

	private UISprite					spr_FrameBG;									// Optional
	private UISprite					spr_Icon;										// Optional

	bool								bIsSelected;									// Faction 선택 유무

	private Hashtable					hash							= new Hashtable();

	private List< FieldInfo >			valList_Label					= new List< FieldInfo >();
	private List< FieldInfo >			valList_Button					= new List< FieldInfo >();
	private List< FieldInfo >			valList_Sprite					= new List< FieldInfo >();
	private List< FieldInfo >			valList_Texture					= new List< FieldInfo >();
	private List< FieldInfo >			valList_Toggle					= new List< FieldInfo >();
	private List< FieldInfo >			valList_DragPanel				= new List< FieldInfo >();
	private List< FieldInfo >			valList_Input					= new List< FieldInfo >();

	private List< Transform >			objList_Label					= new List< Transform >();
	private List< Transform >			objList_Button					= new List< Transform >();
	private List< Transform >			objList_Sprite					= new List< Transform >();
	private List< Transform >			objList_Texture					= new List< Transform >();
	private List< Transform >			objList_Toggle					= new List< Transform >();
	private List< Transform >			objList_DragPanel				= new List< Transform >();
	private List< Transform >			objList_Input					= new List< Transform >();

	/// <summary>
	/// Stays -1 until SetData runs, so a SettingData pass from Start before then looks up the icon
	/// with -1.
	/// </summary>
	private int							nIdx							= -1;


//----------------------------------------
// Basic MonoBehaviour
//----------------------------------------
	private void Awake()
	{
		// For this class the type name splits into UI, 016, 931, FleetPopup, Country and
		// CountryIcon, so the prefix becomes "CountryIcon".
		string[] sSplit = GetType().ToString().Split( '_' );
		
		prefix = sSplit[ sSplit.Length - 1 ];
		
		Initialize();
	}

	private void Start()
	{
		SettingData();
	}

//----------------------------------------
// Public Functions
//----------------------------------------


//----------------------------------------
// Private Functions
//----------------------------------------
	private void Initialize()
	{
		// Fields and children must be collected before the per-type binding steps, because those
		// steps only walk the collected lists.
		Initialize_FieldsInfo();
		Initialize_ObjectsInfo();
		Initialize_Label();
		Initialize_Button();
		Initialize_Sprite();
		Initialize_Texture();
		Initialize_Toggle();
		Initialize_Input();
		Initialize_DragPanel();
		
		// Runs last because the binding steps still need the lists that this check may clear.
		Initialize_CheckList();
	}
	
	private void Initialize_FieldsInfo()
	{
		// Only fields whose declared type is exactly one of the widget types are collected; a
		// field typed as a subclass or base class is skipped.
		FieldInfo[] fInfo = GetType().GetFields( BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance );
		
		foreach( FieldInfo val in fInfo )
		{
			if( val.FieldType == typeof( UILabel ) )				valList_Label.Add( val );
			else if( val.FieldType == typeof( UIButton ) )			valList_Button.Add( val );
			else if( val.FieldType == typeof( UISprite ) )			valList_Sprite.Add( val );
			else if( val.FieldType == typeof( UITexture ) )			valList_Texture.Add( val );
			else if( val.FieldType == typeof( UIToggle ) )			valList_Toggle.Add( val );
			else if( val.FieldType == typeof( UIInput ) )			valList_Input.Add( val );
			else if( val.FieldType == typeof( CustomDraggablePanel ) )	valList_DragPanel.Add( val );
		}
	}
	
	private void Initialize_ObjectsInfo()
	{
		// Uses Unity's default, which includes this object itself and leaves out inactive
		// children.
		Transform[] oTr = GetComponentsInChildren< Transform >();
		
		foreach( Transform obj in oTr )
		{
			// The checks are independent, so a name holding two suffixes lands in both lists.
			if( obj.name.Contains( Suffix.Label ) )				objList_Label.Add( obj );
			if( obj.name.Contains( Suffix.Button ) )			objList_Button.Add( obj );
			if( obj.name.Contains( Suffix.Sprite ) )			objList_Sprite.Add( obj );
			if( obj.name.Contains( Suffix.Texture ) )			objList_Texture.Add( obj );
			if( obj.name.Contains( Suffix.Toggle ) )			objList_Toggle.Add( obj );
			if( obj.name.Contains( Suffix.Input ) )				objList_Input.Add( obj );
			if( obj.name.Contains( Suffix.DragPanel ) )			objList_DragPanel.Add( obj );
		}
	}

	private void Initialize_CheckList()
	{
		// Equal counts clear both lists, since nothing reads them after binding; on a mismatch
		// they are kept and a warning is logged. The counts include children without the prefix,
		// though binding ignores those.
		if( valList_Label.Count == objList_Label.Count )				{	valList_Label.Clear(); objList_Label.Clear(); }
		else															DebugEx.LogWarningF( "Missmatch UILabel : Value[{0}] / Object[{1}]", valList_Label.Count, objList_Label.Count );

		if( valList_Button.Count == objList_Button.Count )				{	valList_Button.Clear(); objList_Button.Clear(); }
		else															DebugEx.LogWarningF( "Missmatch UIButton : Value[{0}] / Object[{1}]", valList_Button.Count, objList_Button.Count ); 

		if( valList_Sprite.Count == objList_Sprite.Count )				{	valList_Sprite.Clear(); objList_Sprite.Clear(); }
		else															DebugEx.LogWarningF( "Missmatch UISprite : Value[{0}] / Object[{1}]", valList_Sprite.Count, objList_Sprite.Count );
	
		if( valList_Texture.Count == objList_Texture.Count )			{ 	valList_Texture.Clear(); objList_Texture.Clear(); }
		else															DebugEx.LogWarningF( "Missmatch UITexture : Value[{0}] / Object[{1}]", valList_Texture.Count, objList_Texture.Count );

		if( valList_Toggle.Count == objList_Toggle.Count )				{	valList_Toggle.Clear(); objList_Toggle.Clear(); }
		else															DebugEx.LogWarningF( "Missmatch UIToggle : Value[{0}] / Object[{1}]", valList_Toggle.Count, objList_Toggle.Count );
	
		if( valList_Input.Count == objList_Input.Count )				{	valList_Input.Clear(); objList_Input.Clear(); }
		else															DebugEx.LogWarningF( "Missmatch UIInput : Value[{0}] / Object[{1}]", valList_Input.Count, objList_Input.Count );

		if( valList_DragPanel.Count == objList_DragPanel.Count )		{	valList_DragPanel.Clear(); objList_DragPanel.Clear(); }
		else															DebugEx.LogWarningF( "Missmatch DragPanel : Value[{0}] / Object[{1}]", valList_DragPanel.Count, objList_DragPanel.Count );
	}
	
	private void Initialize_Label()
	{
		foreach( Transform obj in objList_Label )
		{
			// Children lacking the prefix are skipped, and every name that passes must contain an
			// underscore, or indexing [1] throws.
			if( obj.name.Contains( prefix ) )
			{
				UILabel lbl = obj.GetComponent< UILabel >();
				
				if( lbl != null )
				{
					string[] sSplit = obj.name.Split( '_' );
					bool bMatch = false;

					foreach( FieldInfo val in valList_Label )
					{
						string[] sVal = val.Name.Split( '_' );
						
						// Matches on the second token only: field spr_Icon yields "Icon", so a
						// child named with "Icon" as its second token binds to it. The first
						// matching field wins.
						if( sSplit[ 1 ] == sVal[ 1 ] )
						{
							val.SetValue( this, lbl );

							bMatch = true;
							break;
						}
					}

					if( !bMatch ) DebugEx.LogWarningF( "Failed Set Value : {0}", obj.name );
				}
				else
				{
					// A child with the label suffix but no UILabel is reported and left unbound,
					// and its field stays null.
					DebugEx.LogErrorF( "Failed Get Component : {0}", obj.name );
				}
			}
		}
	}
	
	private void Initialize_Button()
	{
		foreach( Transform obj in objList_Button )
		{
			if( obj.name.Contains( prefix ) )
			{
				UIButton btn = obj.GetComponent< UIButton >();
				
				if( btn == null )
				{
					// A collider is added before the UIButton, so the button has something to
					// receive clicks on.
					if( obj.GetComponent< BoxCollider >() == null )
					{
						obj.gameObject.AddComponent< BoxCollider >();
					}

					btn = obj.gameObject.AddComponent< UIButton >();
					DebugEx.LogWarningF( "Set Components : {0}", obj.name );
				}
				
				string[] sSplit = obj.name.Split( '_' );
				bool bMatch = false;

				foreach( FieldInfo val in valList_Button )
				{
					string[] sVal = val.Name.Split( '_' );
					
					if( sSplit[ 1 ] == sVal[ 1 ] )
					{
						val.SetValue( this, btn );

						bMatch = true;
						break;
					}
				}

				if( !bMatch ) DebugEx.LogWarningF( "Failed Set Value : {0}", obj.name );
			}
		}
	}
	
	private void Initialize_Sprite()
	{
		foreach( Transform obj in objList_Sprite )
		{
			if( obj.name.Contains( prefix ) )
			{
				UISprite spr = obj.GetComponent< UISprite >();
				
				if( spr != null )
				{
					string[] sSplit = obj.name.Split( '_' );
					bool bMatch = false;

					foreach( FieldInfo val in valList_Sprite )
					{
						string[] sVal = val.Name.Split( '_' );
						
						if( sSplit[ 1 ] == sVal[ 1 ] )
						{
							val.SetValue( this, spr );

							bMatch = true;
							break;
						}
					}

					if( !bMatch ) DebugEx.LogWarningF( "Failed Set Value : {0}", obj.name );
				}
				else
				{
					DebugEx.LogErrorF( "Failed Get Component : {0}", obj.name );
				}
			}
		}
	}
	
	private void Initialize_Texture()
	{
		foreach( Transform obj in objList_Texture )
		{
			if( obj.name.Contains( prefix ) )
			{
				UITexture tex = obj.GetComponent< UITexture >();
				
				// Unlike labels and sprites, a missing UITexture is created instead of reported,
				// so this field is always bound for a prefixed child.
				if( tex == null )
				{					
					tex = obj.gameObject.AddComponent< UITexture >();
					DebugEx.LogWarningF( "Set Components : {0}", obj.name );
				}
				
				string[] sSplit = obj.name.Split( '_' );
				bool bMatch = false;

				foreach( FieldInfo val in valList_Texture )
				{
					string[] sVal = val.Name.Split( '_' );
					
					if( sSplit[ 1 ] == sVal[ 1 ] )
					{
						val.SetValue( this, tex );

						bMatch = true;
						break;
					}
				}

				if( !bMatch ) DebugEx.LogWarningF( "Failed Set Value : {0}", obj.name );
			}
		}
	}
	
	private void Initialize_Toggle()
	{
		foreach( Transform obj in objList_Toggle )
		{
			if( obj.name.Contains( prefix ) )
			{
				UIToggle tog = obj.GetComponent< UIToggle >();
				
				if( tog != null )
				{
					string[] sSplit = obj.name.Split( '_' );
					bool bMatch = false;

					foreach( FieldInfo val in valList_Toggle )
					{
						string[] sVal = val.Name.Split( '_' );
						
						if( sSplit[ 1 ] == sVal[ 1 ] )
						{
							val.SetValue( this, tog );

							bMatch = true;
							break;
						}
					}

					if( !bMatch ) DebugEx.LogWarningF( "Failed Set Value : {0}", obj.name );
				}
				else
				{
					DebugEx.LogErrorF( "Failed Get Component : {0}", obj.name );
				}
			}
		}
	}
	
	private void Initialize_Input()
	{
		foreach( Transform obj in objList_Input )
		{
			if( obj.name.Contains( prefix ) )
			{
				UIInput inp = obj.GetComponent< UIInput >();
				
				if( inp != null )
				{
					string[] sSplit = obj.name.Split( '_' );
					bool bMatch = false;

					foreach( FieldInfo val in valList_Input )
					{
						string[] sVal = val.Name.Split( '_' );
						
						if( sSplit[ 1 ] == sVal[ 1 ] )
						{
							val.SetValue( this, inp );

							bMatch = true;
							break;
						}
					}

					if( !bMatch ) DebugEx.LogWarningF( "Failed Set Value : {0}", obj.name );
				}
				else
				{
					DebugEx.LogErrorF( "Failed Get Component : {0}", obj.name );
				}
			}
		}
	}
	
	private void Initialize_DragPanel()
	{
		foreach( Transform obj in objList_DragPanel )
		{
			if( obj.name.Contains( prefix ) )
			{
				CustomDraggablePanel drag = obj.GetComponent< CustomDraggablePanel >();
				
				if( drag != null )
				{
					string[] sSplit = obj.name.Split( '_' );
					bool bMatch = false;

					foreach( FieldInfo val in valList_DragPanel )
					{
						string[] sVal = val.Name.Split( '_' );
						
						if( sSplit[ 1 ] == sVal[ 1 ] )
						{
							val.SetValue( this, drag );

							bMatch = true;
							break;
						}
					}

					if( !bMatch ) DebugEx.LogWarningF( "Failed Set Value : {0}", obj.name );
				}
				else
				{
					DebugEx.LogErrorF( "Failed Get Component : {0}", obj.name );
				}
			}
		}
	}

	/// <summary>
	/// Invoked from Start and again from every SetData call, so each step must be safe to repeat.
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
		// Clearing first keeps repeated SettingData calls from stacking duplicate click handlers.
		btn_FrameBG.onClick.Clear();
		EventDelegate.Add( btn_FrameBG.onClick, OnClicked_FrameBGBtn );
	}

	private void Setting_Sprite()
	{
		// Throws if no child bound spr_Icon or spr_FrameBG, because both fields are dereferenced
		// without a null check.
		spr_Icon.spriteName = FleetData.GetCountry( nIdx );

		// The frame sprite name follows bIsSelected alone, which only SelectedIndex sets; before
		// that call it is false and shows the unselected frame.
		if( bIsSelected )	spr_FrameBG.spriteName = "ms_setdeck_bg1";
		else				spr_FrameBG.spriteName = "ms_setdeck_bg4";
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
	/// Stores the index first, so the icon lookup and the click handler both use the new value.
	/// </summary>
	public void SetData( int index )
	{
		nIdx = index;

		SettingData();
	}

	private void OnClicked_FrameBGBtn()
	{
		// Searches upward from this object, itself included, and throws on the next line if no
		// popup is found.
		UI_016_930_FleetPopup_Country pop = GetComponentInParent< UI_016_930_FleetPopup_Country >();

		pop.OnClicked_CountryIcon( nIdx );
	}

	public void SelectedIndex( int index )
	{
		// Every entry gets the same index from its caller. With entries holding 0, 1 and 2,
		// SelectedIndex(1) marks only entry 1 and clears the other two.
		bIsSelected = index == nIdx;

		// Only the sprites depend on selection, so the button and other steps are not rerun.
		Setting_Sprite();
	}
}
