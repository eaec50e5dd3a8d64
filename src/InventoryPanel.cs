/*
 * Lists the player's cards in the shared card list and reacts to clicks. A plain card stores its
 * info and opens the card info panel. A card with nTag 3 instead goes through its gacha: the code
 * checks that the gacha uses an item and that enough of that item is owned. It then confirms with
 * a popup, calls NetworkManager.UseSecretCard, and shows either the drawn cards or a failure
 * popup. When items are short, it offers a jump to the shop's item tab.
 */
using UnityEngine;

public class InventoryPanel : BasePanel {

	#region Member Variables
	/// <summary>
	/// Borrowed from MainMenuPanelManager on show; HidePanel relies on ShowPanel having set it.
	/// </summary>
	private PlayingCardListUI CardList;
	#endregion
	public override void ShowPanel() {
		base.ShowPanel();

        MainMenuPanelManager.Instance.CommonTitle.SetTitle(LanguageData.UIString(LanguageKey.Inventory_Title_Label), string.Empty, true);
		MainMenuPanelManager.Instance.CommonTitle.Show(true);

		CardList = MainMenuPanelManager.Instance.cardList;
		CardList.SetActive(true);
		CardList.ResetCard(false);
        CardList.SetSize(CardListSize.Full);
		CardList.onClickItem = new PlayingCardItem.OnClickDel(OnClickItem);
	}

	public override void HidePanel() {
		base.HidePanel();

		MainMenuPanelManager.Instance.CommonTitle.Show(false);

		CardList.SetActive(false);
        // Hiding both deactivates and clears the shared list, and drops this panel's click
        // handler.
        CardList.Clear();
		CardList.onClickItem = null;

    }

	void OnClickItem(PlayingCardItem item) {
        // Stored for every clicked card, including the secret-card path, which does not open the
        // info panel here.
        CardInfoPanel.UpdateInfo(item.Key, item.CardData, item.Exp);

        if(item.CardData.nTag == 3) {
            GachaInfozData secretCardGacha = GameData.gachas.GetGacha(item.CardData.nGachaInfozIdx);

            // ガチャ情報がなかったら
            if(secretCardGacha == null) {
                // Only logged; the player sees no popup and nothing else happens.
                DebugEx.Log("Fail: find the gacha information for secret card.");
                return;
            }

            // ゲットタイプがアイテムじゃなかったら
            if(secretCardGacha.nBuyType != 0) {
                DebugEx.Log("Fail: Gacha buying type is not item");
                return;
            }

            // A null result means the item is not owned and goes to the shop branch. Example: cost
            // 3 with 2 owned also goes there.
            UserItemData ItemData = UserData.Instance.GetItem(secretCardGacha.nItemInfozIdx);

            // ガチャを開くアイテムの残数があるかどうか
            if(ItemData != null && ItemData.Amount >= secretCardGacha.nBuyCost) {
                // 親友カード使用確認ポップアップ表示
                CommonPopup.Instance.SetPopup(
                    LanguageData.UIString(LanguageKey.SecretCard_Check_Title),
                    string.Format(LanguageData.UIString(LanguageKey.SecretCard_Check_Desc), secretCardGacha.nBuyCost),
                    ()=>{
                        // 通信表示
                        LoadingSpinner.Instance.Show();

                        // The spinner is hidden first thing in the callback, before the cast and
                        // result checks, so it goes away even when the reply is unusable.
                        NetworkManager.UseSecretCard(item.Key, (Protocol p)=>{
                            // 通信非表示
                            LoadingSpinner.Instance.Hide();

                            // キャストチェック
                            MSGSM_UseSecretCard recvMsg = p as MSGSM_UseSecretCard;
                            // A reply of another message type is ignored without any message.
                            if(recvMsg == null)
                                return;

                            // リザルトチェック
                            if(recvMsg.MSGHeader.bResult == false) {
                                // 親友カード使用失敗
                                CommonPopup.Instance.SetPopup(
                                    LanguageData.UIString(LanguageKey.SecretCard_Check_Fail),
                                    LanguageData.UIString(LanguageKey.SecretCard_Check_Fail_Desc),
                                    null,
                                    ()=>{}
                                    );
                                return;
                            }

                            // 任意のカードを引いていたら
                            if(recvMsg.m_Data.Cardz.Count > 0) {
                                // 得られたカードの表示
                                PlayingCardInfozData resultCardData = GameData.playingCards.GetPlayingCard(recvMsg.m_Data.Cardz[0].nPlayerCardInfoIdx);

                                // カード入手結果表示
                                SecretCardResultPanel.InitInfo(recvMsg.m_Data.Cardz);

                                // 親友カードのオープン結果表示を表示させる
                                MainMenuPanelManager.Instance.EnableChangePrevPanel = true;
                                // EnableChangePrevPanel is set before the switch. If no cards came
                                // back, the result panel is never opened.
                                MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_SECRET_CARD_RESULT);
                            }
                        });
                    },
                    ()=>{}
                    );
            } else {
                // イベントでもらえるアイテムが不足している場合
                // アイテム不足のポップアップを表示する
                CommonPopup.Instance.SetPopup(
                    LanguageData.UIString(LanguageKey.Shop_BuyCash_PopupTitle),
                    string.Format(LanguageData.UIString(LanguageKey.SecretCard_Shop_Move_Desc), secretCardGacha.nBuyCost),
                    ()=>{
                        // ショップ画面に移動する
                        GlobalVariables.InitShopTab = ShopPanel.eShopType.eItem;
                        // The tab is stored in a global before the switch, where the shop panel
                        // can read it.
                        MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_SHOP);
                    },
                    ()=>{}
                    );
                return;
            }
        //  かつ、選抜カードじゃない場合は情報表示のみ
        }else { 
            // Cards without nTag 3 only open the info panel.
            MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_CARD_INFO);
        }
    }

    #region Button

	#endregion

}
