// The game's gem shop row: one gem package, bought with cash after a confirm.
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

	// Paid with cash: short of it, the insufficient-cash popup; else the purchase waits for the confirm.
	public void OnClick()
	{
		if (Data.nBuyValue > UserData.Instance.Cash)
		{
			CommonPopup.Instance.ShowInsufficientCashPopup();
			return;
		}
		CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Shop_BuyCash_PopupTitle),
			string.Format(LanguageData.UIString(LanguageKey.Shop_BuyCash_PopupDesc), Data.nBuyValue, Data.nAmount), () =>
		{
			LoadingSpinner.Instance.Show();
			NetworkManager.BuyGhem(Data.nIdx, (Protocol p) =>
			{
				LoadingSpinner.Instance.Hide();
			});
		}, () => { });
	}
}
