/*
 * SetCamp takes one camp's flag templates from SelectCampPanel and highlights the first. Select
 * gives the chosen index suffix 1 and the others suffix 2, e.g. camp 1 with Select(1) gives
 * "flag_us1".
 */
using UnityEngine;

public class SelectPlanePanel : MonoBehaviour {
	public UISprite [] imgFlags;
	private string[] flags;
	
	public void SetCamp( int camp)
	{
		switch (camp) {
		case 0 : flags = SelectCampPanel.flagAxis; break;
		case 1 : flags = SelectCampPanel.flagAllied; break;
		}
		
		Select (0);
	}
	
	void OnBtnFirst()
	{
		Select (0);
	}
	
	void OnBtnSecond()
	{
		Select (1);
	}
	
	void OnBtnThird()
	{
		Select (2);
	}
	
	void Select( int index )
	{
		for (int i = 0; i < 3; ++i) {
			imgFlags[i].spriteName = string.Format( flags[i], (index == i) ? 1 : 2);	
		}	
	}
}
