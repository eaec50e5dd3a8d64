/*
 * Highlights one of six nation flags: nations 0 to 2 are in the first camp and 3 to 5 in the
 * second. SetFlag gives every flag the 2 suffix, then gives the chosen one the 1 suffix. Trace:
 * SetFlag(4) finds 4 is not below 3, so imgFlagAllied[1] becomes "flag_us1".
 */
using UnityEngine;

public class SelectCampPanel : MonoBehaviour {
	public UISprite [] imgFlagAxis;
	public UISprite [] imgFlagAllied;
	
	public static string[] flagAxis = new string[]{ "flag_ger{0}", "flag_japan{0}", "flag_Italy{0}" };
	public static string[] flagAllied = new string[]{ "flag_uk{0}", "flag_us{0}", "flag_SovietUnion{0}" };
	// Use this for initialization
	void Start () {
		SetFlag (0);
	}
	
	void OnBtnAxis()
	{
		SetFlag (0);
	}
	
	/// <summary>
	/// Choosing a camp highlights that camp's first nation.
	/// </summary>
	void OnBtnAllied()
	{
		SetFlag (3);
	}
	
	void OnBtnGer()
	{
		SetFlag (0);
	}
	
	void OnBtnJap()
	{
		SetFlag (1);
	}
	
	void OnBtnIta()
	{
		SetFlag (2);
	}
	
	void OnBtnUK()
	{
		SetFlag (3);
	}
	
	void OnBtnUSA()
	{
		SetFlag (4);
	}	
	
	void OnBtnSov()
	{
		SetFlag (5);
	}
	
	void SetFlag( int nation )
	{
		bool bAxis = nation < 3;
		
		for (int i = 0; i < 3; ++i) {
			imgFlagAxis[i].spriteName = string.Format( flagAxis[i], 2);
			imgFlagAllied[i].spriteName = string.Format( flagAllied[i], 2);
		}
		
		
		if (bAxis) {
			imgFlagAxis[ nation ].spriteName = string.Format( flagAxis[nation], 1);
		} else {
			imgFlagAllied[ nation % 3 ].spriteName = string.Format( flagAllied[nation % 3], 1);
		}
		
		// Element 3 of each sprite array is not a nation flag. It gets a fixed sprite chosen by
		// which camp is active.
		imgFlagAxis[3].spriteName = bAxis ? "flag_allies1" : "flag_allies2";
		imgFlagAllied[3].spriteName = bAxis ? "flag_Axis2" : "flag_Axis1";
	}
}
