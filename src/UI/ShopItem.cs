// The game's shop row: one shop entry (name, amount, price, icon); a press hands the row to the shop.
using UnityEngine;

public class ShopItem : cUIScrollListBase
{
	public UILabel TitleLabel;
	public UILabel AmountLabel;
	public UILabel PriceLabel;
	public UISprite IconSprite;

	public delegate void OnClickItemDel(ShopItem item);
	public OnClickItemDel onClickItem;

	public int itemIdx { get; private set; }

	public void Init(ShopInfozData data)
	{
		itemIdx = data.nIdx;
		TitleLabel.text = LanguageData.UIString(data.szItemName_key);
		AmountLabel.text = "x" + data.nAmount;
		PriceLabel.text = data.nBuyValue.ToString();
		IconSprite.spriteName = GlobalVariables.GetItemIconSpriteName(data.nItemInfoIdx);
	}

	public void OnClick()
	{
		if (onClickItem != null)
			onClickItem(this);
	}
}
