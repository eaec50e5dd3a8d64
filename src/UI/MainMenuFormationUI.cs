// The game's formation shown on the main panel: the selected deck's cards.
using UnityEngine;

public class MainMenuFormationUI : MonoBehaviour
{
	public FormationUI formation;

	public void Show()
	{
		gameObject.SetActive(true);
		formation.Init(UserData.Instance.Formations[UserData.Instance.SelectedDeck]);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}
}
