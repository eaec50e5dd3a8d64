// The game's in-game bomb/skill button: shows how many are left and greys out at zero.
using UnityEngine;

public class SkillBtnUI : MonoBehaviour
{
	public UILabel NumLabel;
	public UISprite BtnSprite;

	public void SetNum(int num)
	{
		NumLabel.text = num.ToString();
		BtnSprite.color = num > 0 ? Color.white : Color.gray;
	}
}
