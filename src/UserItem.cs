/*
 * Shows one inventory row and handles its use button. Init fills the row from the item table and
 * lays it out for usable or non-usable items. The use handler runs checks per item type. Some
 * types stop with a message. Raid reset opens a panel, and challenge reset calls the server at
 * once. Rice asks for confirmation and then uses a multiple of ten. The remaining types reach a
 * shared confirm popup that uses one item. OnUseItem, set by the owning list, refreshes it after a
 * use.
 */
using UnityEngine;

public class UserItem : cUIScrollListBase {
	public delegate void OnUseItemDel();

	public UISprite IConItemSprite;
	public UILabel ItemName;
	public UILabel ItemAmount;
	public UILabel ItemDesc;
	public UILabel UseBtnLabel;
	public UISprite ItemNameSprite ;
	public UISprite ItemAmountSprite;
	public UISprite ItemDescSprite;
	public GameObject UseBtn;

	/// <summary>
	/// Stored only when the item info lookup succeeds; the use handler reads it.
	/// </summary>
	private UserItemData itemData;
	public OnUseItemDel OnUseItem;

	void Start() {
		UseBtnLabel.text = LanguageData.UIString(LanguageKey.ItemInventory_Item_UseBtn);
	}
	
	public void Init(UserItemData itemData)
	{
		// If no item info is found, nothing on the row changes, including itemData.
		ItemInfozData iteminfo = GameData.items.GetItem(itemData.ItemInfoIdx);
		
		if(iteminfo != null)
		{
			IConItemSprite.spriteName = GlobalVariables.GetItemIconSpriteName(iteminfo.nIdx);
			ItemName.text = LanguageData.UIString(iteminfo.szItemName_Key);
			ItemAmount.text = string.Format(LanguageData.UIString(LanguageKey.Item_Amount),
			                                itemData.Amount);
			ItemDesc.text = LanguageData.UIString(iteminfo.szItemDesc_Key);
			this.itemData = itemData;

			// Non-usable items hide the button and make the name sprite 115 wider and the
			// description sprite 117 wider.
			if(iteminfo.nUsableInInventory == 0 ) {
				UseBtn.SetActive(false);
				ItemAmountSprite.transform.localPosition = new Vector3(144,27,0);
				ItemNameSprite.width = 345;
				ItemDescSprite.width = 477;
			}
			else
			{
				UseBtn.SetActive(true);
				ItemAmountSprite.transform.localPosition = new Vector3(25,27,0);
				ItemNameSprite.width = 230;
				ItemDescSprite.width = 360;

				
			}

			
		}
	}
	
	public void OnClickedUseItemBtn()
	{
		ItemInfozData iteminfo = GameData.items.GetItem(itemData.ItemInfoIdx);
		DebugEx.Log("Click the button");

		if( iteminfo == null){
			return;
		}

		// This is the default confirm text. The friend and flight-card cases add a line showing
		// the current and new limit.
		string _desc = string.Format( LanguageData.UIString(LanguageKey.Item_Use_Item_PopupDesc), ItemName.text);
		//아이템 정보에 의해 사용시 가능불가능 체크
		//체크 사항에 해당하지 않을 시 기본 문구 반환
		switch(iteminfo.nItemType)
		{
		case GameData.s_Item_Type.ITEM_TYPE_HP:
			//만약 이미 스테미나가 맥스 상태라면 막음
			if(UserData.Instance.StaminaNow >= UserData.Instance.StaminaMax)
			{
				CommonPopup.Instance.SetPopup(ItemName.text, 
				    LanguageData.UIString(LanguageKey.Item_Use_Already_Max_Stamina_PopupDesc), null, null, false);
				return;
			}
			break;			
		case GameData.s_Item_Type.ITEM_TYPE_FRIEND:
			_desc += "\n";
			// For example, FriendMax 50 with nTypeValue 10 formats the new line with 50 and 60.
			_desc += string.Format( LanguageData.UIString(LanguageKey.Item_Use_Item_Now_Format), UserData.Instance.FriendMax,UserData.Instance.FriendMax + iteminfo.nTypeValue);
			break;
		case GameData.s_Item_Type.ITEM_TYPE_FLIGHTCARD:
			// Refused once CardMax has reached the cap for the user's VIP level.
			if(UserData.Instance.CardMax >= GameData.VIPLevels.GetMaxHaveCard(UserData.Instance.VIPLevel))
			{
				string _none = string.Format(LanguageData.UIString( LanguageKey.Item_Use_InventoryNone_PopupDesc) , 
				                             UserData.Instance.CardMax, GameData.VIPLevels.GetMaxHaveCard(UserData.Instance.VIPLevel) );
				
				 CommonPopup.Instance.SetPopup(LanguageData.UIString( iteminfo.szItemName_Key), _none, null, null, false);
				return;
			}
			
			_desc += "\n";
			_desc += string.Format( LanguageData.UIString(LanguageKey.Item_Use_Item_Now_Format), UserData.Instance.CardMax,UserData.Instance.CardMax + iteminfo.nTypeValue);
			break;
		//레이드 초기화권
		case GameData.s_Item_Type.ITEM_TYPE_RAID_RESET:
			
			//사용하면 남은 초기화 횟수가 있는지 판단, 0회 라면 막음.
			if(UserData.Instance.RaidCashReset <= 0) {
				CommonPopup.Instance.SetPopup(ItemName.text,
				                              LanguageData.UIString(LanguageKey.Item_UseRaidTicketNone_PopupDesc), null, null, false);
			}
			else
			{
				MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_RAID);
			}

			return;
		case GameData.s_Item_Type.ITEM_TYPE_CHALLENGE_RESET:
			
			//소탕권
			//다른 엔드 소탕권과 다르게 사용시 바로 초기화 하고 UI표시. ( 간소화하여 _desc 제외 )
			if(UserData.Instance.ChallengeRemainCashReset <= 0) {
				CommonPopup.Instance.SetPopup(ItemName.text, 
				                              LanguageData.UIString(LanguageKey.Item_Use_Ticket_ResetNone_PopupDesc), null, null, false);
				return;
			}
			
			LoadingSpinner.Instance.Show();
			// Used straight away with no confirm popup. On success the challenge key resets and
			// the list refreshes. On failure only the spinner is hidden.
			NetworkManager.ChallengeResetCash ( delegate(Protocol p) 
			                                   {
				LoadingSpinner.Instance.Hide();
				MSGSM_ChallengeMissionReset resetAck = p as MSGSM_ChallengeMissionReset;
				if(resetAck != null&& resetAck.MSGHeader.bResult == true)
				{
					ChallengeDeckPanel.ResetKey ();
					//사용한 아이템 표시 갱신
					OnUseItem();
				}
			});
			return;

		case GameData.s_Item_Type.ITEM_TYPE_PLANTICKET:
			
			// The hangar-full popup appears once the owned card count reaches CardMax.
			if(UserData.Instance.CardMax <= UserData.Instance.Cards.Count)
			{
				MainMenuPanelManager.Instance.HangarFullPopup.Show();
				return;
			}
			
			GachaResultPanel.SetUserCardBooks();
			// The spinner is shown before the confirm popup and is hidden here only if the popup is cancelled.
			LoadingSpinner.Instance.Show();
			break;
		//볶음쌀
		case GameData.s_Item_Type.ITEM_TYPE_RICE:
			CommonPopup.Instance.SetPopup(ItemName.text, 
			                              _desc
			                              	, delegate { 
					// The amount is rounded down to a multiple of ten: 27 gives 20, and 9 gives 0.
					GlobalVariables.Instance.UseItem(iteminfo, itemData.Idx, 
					                                 10 * (itemData.Amount / 10), delegate 
					                                 { 
							OnUseItem(); 
					});
			}, delegate { }, false);
			return;
		}




		// Reached by the stamina, friend, flight-card and plane-ticket cases, and by any type the
		// switch does not list. Each of these uses a quantity of 1.
		CommonPopup.Instance.SetPopup(ItemName.text, _desc
		                              	, delegate { 
				GlobalVariables.Instance.UseItem(iteminfo, itemData.Idx, 1, delegate { OnUseItem();} );
		}, delegate {
				if(iteminfo.nItemType == GameData.s_Item_Type.ITEM_TYPE_PLANTICKET)
					LoadingSpinner.Instance.Hide();
		}, false);
	}
}
