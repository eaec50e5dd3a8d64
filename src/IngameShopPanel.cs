/*
 * Lists the shop items that can be bought before a mission and lets the player start the game from
 * here. ShowPanel rebuilds the item list from the shop table on each open and hands its count to
 * the draggable panel, whose callback fills each row by index; HidePanel empties the list.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class IngameShopPanel : BasePanel {
	public CustomDraggablePanel dragPanel;
	public UILabel startLabel;
	public IngameItemInfoPopup infoPopup;
	public RankUpHelper rankUpHelper;

	private List<ShopInfozData> dataList = new List<ShopInfozData>();
	
	public IngameShopPanel() : base() {}

	protected override void Start() {
		base.Start();
		
		startLabel.text = LanguageData.UIString(LanguageKey.FormationSelect_Start_Btn);
	}

	public override void ShowPanel() {
		base.ShowPanel();

		MainMenuPanelManager.Instance.CommonTitle.SetTitle(LanguageData.UIString(LanguageKey.IngameShop_Title_Label), string.Empty, true);

		MainMenuPanelManager.Instance.CommonTitle.Show(true);

		dataList.Clear();

		for (int i = 0; i < GameData.shops.Size; i++) {
			ShopInfozData info = GameData.shops.GetShopItem(i);

			// An item is listed only when nActiveShop has bit value 2 set, nAmount is 1, and nUsed
			// is 2 or 99.
			if ((info.nActiveShop & 2) != 0 && info.nAmount == 1){
				if (info.nUsed == 2 || info.nUsed == 99) 
					dataList.Add(info);
			}
		}

		// Rows are filled on demand from dataList using the row index the panel passes in.
		dragPanel.Init(dataList.Count, delegate(UIListItem item, int index){
			IngameShopItem shopItem = item.Target.GetComponent<IngameShopItem>();
			shopItem.Init(dataList[index]);
		});
		dragPanel.ResetPosition();

		// The rank-up helper is optional and is toggled only when assigned.
		if (UserData.Instance.IsRankUp) {
			if (rankUpHelper) rankUpHelper.Enable();
		} else {
			if (rankUpHelper) rankUpHelper.Disable();
		}
	}

	public override void HidePanel() {
		base.HidePanel();

		dataList.Clear();

		MainMenuPanelManager.Instance.CommonTitle.Show(false);
	}

	public override IEnumerator ShowPanelPostProcess() {
		yield return null;
	}

	public void OnClickStartBtn() {
		// The spinner is shown before the game start call.
		LoadingSpinner.Instance.Show();
		
		GlobalVariables.Instance.StartGame(); //강제출격
	}

	public void ShowInfo(ShopInfozData infozData) {
		infoPopup.Show(infozData);
	}
}
