// The game's formation list shared by the hangar and the formation select: one FormationUI per deck,
// the selected deck shown, a card press reported as (deck, slot, card) and a deck change reported with its formation.
using UnityEngine;

public class FormationListUI : MonoBehaviour
{
	public delegate void OnClickItemDel(int formationIndex, int cardIndex, PlayingCardItem item);
	public delegate void OnChangeFormationDel(FormationUI formation);

	public FormationUI[] formations;
	public OnClickItemDel onClickItem;
	public OnChangeFormationDel onChangeFormation;

	public int SelectedFormation { get { return UserData.Instance.SelectedDeck; } }

	public void SetActive(bool active)
	{
		gameObject.SetActive(active);
	}

	// Fills every deck from the user's formations and shows the selected one.
	public void Reset()
	{
		for (int i = 0; i < formations.Length; i++)
		{
			int formationIndex = i;
			if (i < UserData.Instance.Formations.Count)
				formations[i].Init(UserData.Instance.Formations[i]);
			formations[i].onClickItem = (int cardIndex, PlayingCardItem item) =>
			{
				if (onClickItem != null)
					onClickItem(formationIndex, cardIndex, item);
			};
			formations[i].gameObject.SetActive(i == SelectedFormation);
		}
	}

	public void OnClickNextBtn()
	{
		SelectFormation((SelectedFormation + 1) % formations.Length);
	}

	public void OnClickPrevBtn()
	{
		SelectFormation((SelectedFormation + formations.Length - 1) % formations.Length);
	}

	void SelectFormation(int index)
	{
		UserData.Instance.SelectedDeck = index;
		for (int i = 0; i < formations.Length; i++)
			formations[i].gameObject.SetActive(i == SelectedFormation);
		if (onChangeFormation != null)
			onChangeFormation(formations[SelectedFormation]);
	}
}
