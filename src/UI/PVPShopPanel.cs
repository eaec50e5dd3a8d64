// The game's pre-battle shop of PvP: the items marked for the PvP shop, their info popup and the start button.
using System.Collections.Generic;
using UnityEngine;

public class PVPShopPanel : BasePanel
{
	// nActiveShop bit of the items sold before a PvP battle (bit 2 is the ordinary pre-battle shop).
	const int PVPShopBit = 4;

	public CustomDraggablePanel dragPanel;
	public IngameItemInfoPopup infoPopup;

	List<ShopInfozData> dataList = new List<ShopInfozData>();

	public override void ShowPanel()
	{
		base.ShowPanel();
		dataList.Clear();
		for (int i = 0; i < GameData.shops.Size; i++)
		{
			ShopInfozData info = GameData.shops.GetShopItem(i);
			if ((info.nActiveShop & PVPShopBit) != 0)
				dataList.Add(info);
		}
		dragPanel.Init(dataList.Count, (UIListItem item, int index) =>
		{
			item.Target.GetComponent<IngameShopItem>().Init(dataList[index]);
		});
		dragPanel.ResetPosition();
	}

	public void ShowInfo(ShopInfozData infozData)
	{
		infoPopup.Show(infozData);
	}

	public void OnClickStartBtn()
	{
		LoadingSpinner.Instance.Show();
		GlobalVariables.Instance.StartGame();
	}
}
