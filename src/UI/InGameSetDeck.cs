// The game's in-battle set-deck notice: the name and effect of the set skill the formation made,
// shown while it is active.
using UnityEngine;

public class InGameSetDeck : MonoBehaviour
{
	public UILabel NameLabel;
	public UILabel DescLabel;

	public bool activate { get; set; }

	public void UpdateInfo(SetDeckGameData.SetDeckSkill skill)
	{
		NameLabel.text = skill.GetNameString();
		DescLabel.text = skill.GetDescString();
	}
}
