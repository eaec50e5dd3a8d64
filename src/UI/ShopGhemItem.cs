// The game's gem shop row: one gem package, bought with a press.
using UnityEngine;

public class ShopGhemItem : cUIScrollListBase
{
	public UILabel AmountLabel;
	public UILabel PriceLabel;
	public UISprite IconSprite;

	public GhemInfozData Data { get; private set; }

	public void Init(GhemInfozData data)
	{
		Data = data;
		AmountLabel.text = data.nAmount.ToString();
		PriceLabel.text = data.nBuyValue.ToString();
		IconSprite.spriteName = "ghem_" + data.nIdx;
	}

	public void OnClick()
	{
		LoadingSpinner.Instance.Show();
		NetworkManager.BuyGhem(Data.nIdx, (Protocol p) =>
		{
			LoadingSpinner.Instance.Hide();
		});
	}
}
