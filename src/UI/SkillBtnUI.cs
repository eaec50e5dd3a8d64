// Stand-in for the game's in-game bomb/skill button: shows how many are left and greys out at zero.
using UnityEngine;

public class SkillBtnUI : MonoBehaviour
{
	public UILabel NumLabel;
	public UISprite BtnSprite;

	public int Num { get; private set; }

	public void SetNum(int num)
	{
		Num = num;
		NumLabel.text = num.ToString();
		BtnSprite.color = num > 0 ? Color.white : Color.gray;
	}
}
