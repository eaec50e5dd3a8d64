// The game's plane view of the evolve screen: the card's name, stars and plane picture.
using UnityEngine;

public class EvolvePlaneView : MonoBehaviour
{
	public UILabel NameLabel;
	public UILabel StarLabel;
	public UISprite PlaneSprite;

	public void Init(PlayingCardInfozData cardData)
	{
		gameObject.SetActive(cardData != null);
		if (cardData == null)
			return;
		NameLabel.text = LanguageData.CardName(cardData.nName_Idx);
		StarLabel.text = cardData.nStar.ToString();
		PlaneSprite.spriteName = "plane_" + cardData.nPlaneIdx;
	}
}
