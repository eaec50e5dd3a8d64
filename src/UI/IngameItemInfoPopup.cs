// The game's item info popup of the pre-battle shops: the item's icon, name and description.
using UnityEngine;

public class IngameItemInfoPopup : MonoBehaviour
{
	public UISprite IconSprite;
	public UILabel NameLabel;
	public UILabel DescLabel;

	public void Show(ShopInfozData data)
	{
		IconSprite.spriteName = GlobalVariables.GetItemIconSpriteName(data.nItemInfoIdx);
		NameLabel.text = LanguageData.UIString(data.szItemName_key);
		ItemInfozData item = GameData.items.GetItem(data.nItemInfoIdx);
		DescLabel.text = item != null ? LanguageData.UIString(item.szItemDesc_Key) : string.Empty;
		gameObject.SetActive(true);
	}

	public void OnClickCloseBtn()
	{
		gameObject.SetActive(false);
	}
}
