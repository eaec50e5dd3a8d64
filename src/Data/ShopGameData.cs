// The game's shop table wrapper: ShopInfoz rows in nIdx order, plus the nIdx of the shop items
// that the code buys directly (stamina, inventory, friend slot, deck slots).
public class ShopGameData
{
	public const int StaminaChargeIdx = 0;
	public const int BuyInventoryIdx = 1;
	public const int BuyFriendSlotIdx = 2;
	public const int DeckSlotIdx3 = 96;
	public const int DeckSlotIdx4 = 62;
	public const int DeckSlotIdx5 = 63;

	private ShopInfoz infoz;

	public ShopGameData(ShopInfoz infoz)
	{
		this.infoz = infoz;
	}

	public int Size { get { return infoz.dataArray.Length; } }

	/// <summary>
	/// Row idx of the table; an idx past the rows is looked up by nIdx (the table may skip numbers).
	/// </summary>
	public ShopInfozData GetShopItem(int idx)
	{
		if (0 <= idx && idx < Size)
			return infoz.dataArray[idx];
		for (int i = 0; i < Size; i++)
		{
			if (infoz.dataArray[i].nIdx == idx)
				return infoz.dataArray[i];
		}
		return null;
	}

	public ShopInfozData GetShopItemByItemNameKey(string key)
	{
		for (int i = 0; i < Size; i++)
		{
			if (infoz.dataArray[i].szItemName_key == key)
				return infoz.dataArray[i];
		}
		return null;
	}

	//! 인벤토리 확장 가격
	public int BuyInventoryPrice
	{
		get
		{
			ShopInfozData data = GetShopItem(BuyInventoryIdx);
			return data == null ? 0 : data.nBuyValue;
		}
	}

	//! 보유 재화로 살 수 있는지
	public bool CanBuyItem(ShopInfozData data)
	{
		if (data == null)
			return false;
		if (data.nBuyType == (int)eCashType.Cash)
			return UserData.Instance.Cash >= data.nBuyValue;
		if (data.nBuyType == (int)eCashType.Ghem)
			return UserData.Instance.Money >= data.nBuyValue;
		return true;
	}
}
