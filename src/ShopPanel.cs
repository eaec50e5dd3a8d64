/*
 * Drives the main-menu shop screen, where three tabs (cash, item, ghem) share one draggable list.
 * SetSelectedBtn swaps the list's template prefab and rebuilds it from the matching game-data
 * table. ShowPanel sets up the common title and VIP button, subscribes UpdateVIPInfo to user-data
 * changes, and starts the purchase check and the package popup pass. HidePanel undoes the title,
 * the button and the subscription, and ShowPanelPostProcess opens the requested tab. Item taps
 * come back through OnClickShopItem, which checks the balance, branches on special shop entries
 * and sends confirmed purchases through GlobalVariables.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class ShopPanel : BasePanel
{
    /// <summary>
    /// One list is reused by all three tabs, and its TemplatePrefab is replaced before each Init.
    /// </summary>
    public CustomDraggablePanel DragPanel;

    public UILabel CashShopBtnLabel;
    public UILabel ItemShopBtnLabel;
    public UILabel GhemShopBtnLabel;

    public UISprite cashShopSprite;
    public UISprite itemShopSprite;
    public UISprite ghemShopSprite;

    public UIButton cashShopBtn;
    public UIButton itemShopBtn;
    public UIButton ghemShopBtn;

    public GameObject ShopCashPrefab;
    public GameObject ShopItemPrefab;
    public GameObject ShopGhemPrefab;

    public UIProgressBar VIPBar;
    public UILabel VIPLabel;

    /// <summary>
    /// These values match the int stored in selectedShopType.
    /// </summary>
    public enum eShopType
    {
        eCash = 0,
        eItem = 1,
        eGhem = 2
    }

    /// <summary>
    /// Holds the last tab built, as an eShopType cast to int, with -1 meaning none yet, so the
    /// first SetSelectedBtn call always builds a list. It is not reset on hide, so it carries over
    /// to the next showing.
    /// </summary>
    int selectedShopType = -1;

    /// <summary>
    /// The VIP charge text multiplies the remaining points by this, and the zero-point hint ignores
    /// cash items whose nValue is not above it.
    /// </summary>
    static readonly int CashPerVIPPoint = 2;
    /// <summary>
    /// Puts the tab buttons in the cash-selected look before any list exists; SetSelectedBtn
    /// repaints them when a tab is actually chosen.
    /// </summary>
    protected override void Start()
    {
        CashShopBtnLabel.text = LanguageData.UIString(LanguageKey.Shop_CashShop_Btn);
        ItemShopBtnLabel.text = LanguageData.UIString(LanguageKey.Shop_ItemShop_Btn);
        GhemShopBtnLabel.text = LanguageData.UIString(LanguageKey.Shop_MoneyShop_Btn);
        
        cashShopSprite.color = GlobalVariables.SelectColor;
        itemShopSprite.color = GlobalVariables.DefaultColor;
        ghemShopSprite.color = GlobalVariables.DefaultColor;

        CashShopBtnLabel.color = GlobalVariables.SelectColor;
        ItemShopBtnLabel.color = GlobalVariables.DefaultColor;
        GhemShopBtnLabel.color = GlobalVariables.DefaultColor;
    }

    public override void ShowPanel()
    {
        base.ShowPanel();    

        MainMenuPanelManager.Instance.SelectTab(MainMenuTab.Shop);
        
        MainMenuPanelManager.Instance.CommonTitle.SetTitle(LanguageData.UIString(LanguageKey.Shop_Title_Label), string.Empty);
        MainMenuPanelManager.Instance.CommonTitle.Show(true);

        MainMenuPanelManager.Instance.VIPBtn.ShowVIPBtn();

        // Keeps the VIP bar current while the panel is open. HidePanel removes the same handler,
        // so the two calls must stay paired.
        UserData.Instance.OnChangeDelegate.Add(UpdateVIPInfo);

        StartCoroutine(CashShopHelper.Instance.CheckPurchasing());

        StartCoroutine(CheckPackagePopup());
        
        // Fills the VIP bar right away instead of waiting for the next user-data change.
        UpdateVIPInfo();
    }

    public override IEnumerator ShowPanelPostProcess()
    {
        // Opens the tab another screen asked for, then resets the request so the next plain
        // opening starts on the cash tab. If that tab was already selected at the last hide, the
        // early return in SetSelectedBtn leaves the old list as it is.
        SetSelectedBtn(GlobalVariables.InitShopTab);
        GlobalVariables.InitShopTab = eShopType.eCash;
        
        yield return null;
    }

    public override void HidePanel()
    {
        base.HidePanel();

        MainMenuPanelManager.Instance.CommonTitle.Show(false);

        MainMenuPanelManager.Instance.VIPBtn.HideVIPBtn();
        
        UserData.Instance.OnChangeDelegate.Remove(UpdateVIPInfo);
    }

    /// <summary>
    /// StartCoroutine runs this up to its yield at once, so the popup pass happens inside ShowPanel
    /// with the once-a-day and delay filters on.
    /// </summary>
    IEnumerator CheckPackagePopup()
    {
        ShowEventPopup(true);
        
        yield return null;
    }
    
    /// <summary>
    /// Fills up to six package popup slots on MainMenuPanelManager from the shop popup list.
    /// checkTodayView applies the per-popup once-a-day and 30-minute filters stored in PlayerPrefs.
    /// A popupIdx other than -1 limits the result to the list entry at that position.
    /// </summary>
    public void ShowEventPopup(bool checkTodayView, int popupIdx = -1)
    {
        int todayMinutes = (int)DateTime.Now.TimeOfDay.TotalMinutes;
        bool checkPackageTime = true;
        // Clears every slot's product index first, so slots not refilled below keep -1.
        MainMenuPanelManager.Instance.iapIdx = new int[6] {-1, -1, -1, -1, -1, -1};

        GameData.popups.BuildPopupData(PopupGameData.PopupPos.Shop);
        var currentTime = LAUtils.CurrentDateTime;

        // Next free slot; it advances only when a popup is placed.
        int idx = 0;
        //check for time limit item
        for (int i = 0; i < UserData.Instance.BuyIAPInfo.Count; ++i)
        {
            // Any bought item of type 27 whose end time is still ahead turns checkPackageTime off,
            // which later hides popups whose target has that type.
            int type = UserData.Instance.BuyIAPInfo[i].ItemType;
            if (type == 27)
            {
                var endTime = LAUtils.LocalTimeFromEpoch1000(UserData.Instance.BuyIAPInfo[i].EndTime);
                if ((endTime - currentTime).TotalMinutes > 0)
                    checkPackageTime = false;
            }
        }

        // Walks the list from last to first, so later entries take the lower slots.
        for (int i = GameData.popups.popupInfozDataList.Count - 1; i >= 0; --i)
        {
            PopupInfozData item = GameData.popups.popupInfozDataList[i];
            if (item == null)
                continue;
            DebugEx.Log(string.Format("NotPopup_{0} : {1}, Day : {2}", i, PlayerPrefs.GetInt("NotPopup_" + item.nIdx, 0), DateTime.Now.Day));
            DebugEx.Log(string.Format("DelayPopup_{0} : {1}", i, todayMinutes - PlayerPrefs.GetInt("DelayPopup_" + item.nIdx, 0)));

            // Day of month saved for this popup. Minus is true when it differs from today's day,
            // and with nothing saved the default 0 never equals a real day.
            int openDay = PlayerPrefs.GetInt("NotPopup_" + item.nIdx, 0);
            bool Minus = (openDay != System.DateTime.Now.Day);

            if (!checkPackageTime && GameData.iaps.GetItemType(item.nTargetIdx) == 27)
                continue;

            if (checkTodayView)
            {
                // 당일에는 팝업 한 번만 체크
                if (!Minus)
                    continue;
                // Compares minutes since midnight. At 14:10 todayMinutes is 850, so a stored 830
                // gives 20, which is within 30, and the popup is skipped.
                if ((todayMinutes - PlayerPrefs.GetInt("DelayPopup_" + item.nIdx, 0)) <= 30)
                    continue;
            }

            // popupIdx is matched against the list position i, not against the popup's nIdx.
            if (popupIdx == -1 || popupIdx == i)
            {
                // For any other action the slot keeps -1 in iapIdx.
                if (item.nAction == 0)      // 상품 ID만 가져옴
                    MainMenuPanelManager.Instance.iapIdx[idx] = item.nTargetIdx;

                MainMenuPanelManager.Instance.PackagePopupObjs[idx].SetActive(true);

                MainMenuPanelManager.Instance.PackagePopupTexture[idx].mainTexture = ResourceManager.Instance.PackagePopupTexture(item.szTextureName);
                MainMenuPanelManager.Instance.PackagePopupIdx[idx] = item.nIdx;

                // The toggle is on when the popup was already marked today. Under checkTodayView
                // such popups were skipped, so there it is always off.
                MainMenuPanelManager.Instance.PackagePopupToggles[idx].Set(!Minus);

                idx++;

                // Stops at six, the size of iapIdx set above.
                if (idx >= 6)
                    break;
            }
        }
    }

    /// <summary>
    /// Handles a tap on an item-tab entry. It rejects the tap when the price exceeds the matching
    /// balance (Ghem against Money, Cash against Cash) or when the buy type is neither. Otherwise
    /// it shows a confirm popup whose title and follow-up depend on which special entry was tapped.
    /// Each desc is formatted from price, the row's title label and the item description.
    /// </summary>
    public void OnClickShopItem(ShopItem shopItem)
    {
        ShopInfozData infoz = GameData.shops.GetShopItem(shopItem.itemIdx);
        // For an unknown shop index nothing is shown.
        if (infoz == null)
            return;

        string desc = string.Empty;
        if (infoz.nBuyType == (int)eCashType.Ghem)
        {
            if (infoz.nBuyValue > UserData.Instance.Money)
            {
                CommonPopup.Instance.ShowInsufficientGhemPopup();
                return;
            }
        }
        else if (infoz.nBuyType == (int)eCashType.Cash)
        {
            if (infoz.nBuyValue > UserData.Instance.Cash)
            {
                CommonPopup.Instance.ShowInsufficientCashPopup();
                return;
            }
        }
        else
            return;

        // Stamina charge: after the buy succeeds, a success popup names the item.
        if (infoz.nIdx == ShopGameData.StaminaChargeIdx)
        {
            ItemInfozData item = GameData.items.GetItem(infoz.nItemInfoIdx);

            if (infoz.nBuyType == (int)eCashType.Ghem)
            {
                desc = string.Format(LanguageData.UIString(LanguageKey.Shop_BuyItemByGhem_PopupDesc), infoz.nBuyValue, shopItem.TitleLabel.text, LanguageData.UIString(item.szItemDesc_Key));
            }
            else if (infoz.nBuyType == (int)eCashType.Cash)
            {
                desc = string.Format(LanguageData.UIString(LanguageKey.Shop_BuyItem_PopupDesc), infoz.nBuyValue, shopItem.TitleLabel.text, LanguageData.UIString(item.szItemDesc_Key));
            }

            CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Shop_StaminaCharge_PopupTitle),
                                            desc,
                                            () =>
            {
                GlobalVariables.Instance.BuyItem(shopItem.itemIdx, () =>
                {
                    //아이템 구입
                    CommonPopup.Instance.SetPopup(LanguageData.UIString(item.szItemName_Key),
                                              LanguageData.UIString(LanguageKey.Common_BuySuccess_DescLabel), null, null);
                });
            },
            () =>
            {
            });
        }
        else if (infoz.nIdx == ShopGameData.BuyInventoryIdx)
        {
            ItemInfozData item = GameData.items.GetItem(infoz.nItemInfoIdx);

            // Inventory expansion is refused once CardMax has reached the card cap for the user's
            // VIP level, and the popup shows both numbers.
            if (UserData.Instance.CardMax >= GameData.VIPLevels.GetMaxHaveCard(UserData.Instance.VIPLevel))
            {
                string inventoryNotEnoughText = string.Format(LanguageData.UIString(LanguageKey.Item_Use_InventoryNone_PopupDesc), UserData.Instance.CardMax, GameData.VIPLevels.GetMaxHaveCard(UserData.Instance.VIPLevel));
                
                CommonPopup.Instance.SetPopup(LanguageData.UIString(item.szItemName_Key),
                                        inventoryNotEnoughText, null, null, false);
            }
            else
            {
                if (infoz.nBuyType == (int)eCashType.Ghem)
                {
                    desc = string.Format(LanguageData.UIString(LanguageKey.Shop_BuyItemByGhem_PopupDesc), infoz.nBuyValue, shopItem.TitleLabel.text, LanguageData.UIString(item.szItemDesc_Key));
                }
                else if (infoz.nBuyType == (int)eCashType.Cash)
                {
                    desc = string.Format(LanguageData.UIString(LanguageKey.Shop_BuyItem_PopupDesc), infoz.nBuyValue, shopItem.TitleLabel.text, LanguageData.UIString(item.szItemDesc_Key));
                }

                CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Shop_ExpandInventory_PopupTitle),
                                                desc,
                                                () =>
                {
                    GlobalVariables.Instance.BuyItem(shopItem.itemIdx, () =>
                    {
                        // After buying, the first owned item with the same item info is found and
                        // one of it is used to apply the purchase. If no such item is found,
                        // nothing is used.
                        UserItemData uitem = null;
                        for (int i = 0; i < UserData.Instance.Items.Count; ++i)
                        {
                            if (UserData.Instance.Items[i].ItemInfoIdx == infoz.nItemInfoIdx)
                            {
                                uitem = UserData.Instance.Items[i];
                                break;
                            }
                        }

                        ItemInfozData it = GameData.items.GetItem(infoz.nItemInfoIdx);
                        if (uitem != null && it != null)
                        {
                            GlobalVariables.Instance.UseItem(it, uitem.Idx, 1);
                        }
                    });
                },
                () =>
                {
                });
            }
        }
        else if (infoz.nIdx == ShopGameData.BuyFriendSlotIdx)
        {
            // The friend slot follows the same buy-then-use steps as inventory expansion.
            ItemInfozData item = GameData.items.GetItem(infoz.nItemInfoIdx);

            if (infoz.nBuyType == (int)eCashType.Ghem)
            {
                desc = string.Format(LanguageData.UIString(LanguageKey.Shop_BuyItemByGhem_PopupDesc), infoz.nBuyValue, shopItem.TitleLabel.text, LanguageData.UIString(item.szItemDesc_Key));
            }
            else if (infoz.nBuyType == (int)eCashType.Cash)
            {
                desc = string.Format(LanguageData.UIString(LanguageKey.Shop_BuyItem_PopupDesc), infoz.nBuyValue, shopItem.TitleLabel.text, LanguageData.UIString(item.szItemDesc_Key));
            }
            CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Shop_BuyItem_FriendSlot),
                                            desc,
                                            () =>
            {
                //아이템 구입
                GlobalVariables.Instance.BuyItem(shopItem.itemIdx, ()=>
                {                    
                    UserItemData uitem = null;
                    for (int i = 0; i < UserData.Instance.Items.Count; ++i)
                    {
                        if (UserData.Instance.Items[i].ItemInfoIdx == infoz.nItemInfoIdx)
                        {
                            uitem = UserData.Instance.Items[i];
                            break;
                        }
                    }

                    ItemInfozData it = GameData.items.GetItem(infoz.nItemInfoIdx);
                    if (uitem != null && it != null)
                    {
                        GlobalVariables.Instance.UseItem(it, uitem.Idx, 1);
                    }
                });
            },
            () =>
            {
            });
        }
        else if (infoz.nIdx == ShopGameData.DeckSlotIdx3 || 
                 infoz.nIdx == ShopGameData.DeckSlotIdx4 || 
                 infoz.nIdx == ShopGameData.DeckSlotIdx5)
        {
            // Deck slot offers are refused once CardInDeck reaches CardMaxInFormation.
            if (UserData.Instance.CardInDeck >= GlobalVariables.CardMaxInFormation)
            {
                CommonPopup.Instance.SetPopup("deck max", "deck max", null, null, false);
            }
            else
            {
                ItemInfozData item = GameData.items.GetItem(infoz.nItemInfoIdx);

                if (infoz.nBuyType == (int)eCashType.Ghem)
                {
                    desc = string.Format(LanguageData.UIString(LanguageKey.Shop_BuyItemByGhem_PopupDesc), infoz.nBuyValue, shopItem.TitleLabel.text, LanguageData.UIString(item.szItemDesc_Key));
                }
                else if (infoz.nBuyType == (int)eCashType.Cash)
                {
                    desc = string.Format(LanguageData.UIString(LanguageKey.Shop_BuyItem_PopupDesc), infoz.nBuyValue, shopItem.TitleLabel.text, LanguageData.UIString(item.szItemDesc_Key));
                }

                CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Shop_DeckSlot_PopupTitle),
                                                desc,
                                                () =>
                                                {
                                                    // BuyAndUseItem applies the slot directly. SetItems
                                                    // then rebuilds the list, because it shows only the
                                                    // slot offer that matches the new CardInDeck.
                                                    GlobalVariables.Instance.BuyAndUseItem(shopItem.itemIdx, () =>
                                                    {
                                                        SetItems();
                                                        CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Shop_DeckSlot_PopupTitle),
                                                                                        LanguageData.UIString(LanguageKey.Shop_DeckSlot_ResultDesc), null, null);
                                                    });
                                                },
                                                () =>
                                                {
                                                });


            }
        }
        else
        {
            // Any other entry: confirm, then buy with no follow-up callback.
            ItemInfozData item = GameData.items.GetItem(infoz.nItemInfoIdx);

            if (infoz.nBuyType == (int)eCashType.Ghem)
            {
                desc = string.Format(LanguageData.UIString(LanguageKey.Shop_BuyItemByGhem_PopupDesc), infoz.nBuyValue, shopItem.TitleLabel.text, LanguageData.UIString(item.szItemDesc_Key));
            }
            else if (infoz.nBuyType == (int)eCashType.Cash)
            {
                desc = string.Format(LanguageData.UIString(LanguageKey.Shop_BuyItem_PopupDesc), infoz.nBuyValue, shopItem.TitleLabel.text, LanguageData.UIString(item.szItemDesc_Key));
            }

            CommonPopup.Instance.SetPopup(shopItem.TitleLabel.text,
                                            desc,
                                            () =>
            {
                GlobalVariables.Instance.BuyItem(shopItem.itemIdx);
            },
            () =>
            {
            });
        }
    }

    public void OnClickCashShop()
    {
        SetSelectedBtn(eShopType.eCash);
    }

    public void OnClickGhemShop()
    {
        SetSelectedBtn(eShopType.eGhem);
    }

    public void OnClickItemShop()
    {
        SetSelectedBtn(eShopType.eItem);
    }

    /// <summary>
    /// Ignores a repeat of the current tab, recolours the three buttons so only the chosen one uses
    /// SelectColor, then rebuilds the list for that tab.
    /// </summary>
    void SetSelectedBtn(eShopType type)
    {
        if (selectedShopType == (int)type)
            return;

        selectedShopType = (int)type;
        
        cashShopSprite.color = (type == eShopType.eCash) ? GlobalVariables.SelectColor : GlobalVariables.DefaultColor;
        itemShopSprite.color = (type == eShopType.eItem) ? GlobalVariables.SelectColor : GlobalVariables.DefaultColor;
        ghemShopSprite.color = (type == eShopType.eGhem) ? GlobalVariables.SelectColor : GlobalVariables.DefaultColor;

        CashShopBtnLabel.color = (type == eShopType.eCash) ? GlobalVariables.SelectColor : GlobalVariables.DefaultColor;
        ItemShopBtnLabel.color = (type == eShopType.eItem) ? GlobalVariables.SelectColor : GlobalVariables.DefaultColor;
        GhemShopBtnLabel.color = (type == eShopType.eGhem) ? GlobalVariables.SelectColor : GlobalVariables.DefaultColor;
        
        if (type == eShopType.eCash)
        {
            SetCashItems();
        }
        else if (type == eShopType.eItem)
        {
            SetItems();
        }
        else if (type == eShopType.eGhem)
        {
            SetGhemItems();
        }
    }

    #region cash shop

    void SetCashItems()
    {
        // The template must be set before Init so the list creates cash rows.
        DragPanel.TemplatePrefab = ShopCashPrefab;

        List<IAPInfozData> cashs = GameData.iaps.CashInfoz();

        DragPanel.Init(cashs.Count, (item, index) =>
        {
            ShopCashItem shopItem = item.Target.GetComponent<ShopCashItem>();

            // Each row gets UpdateVIPInfo as its callback.
            shopItem.Init(cashs[index], () =>
            {
                //refresh
                UpdateVIPInfo();
            });
        });
        
        DragPanel.ResetPosition();
    }

    /// <summary>
    /// Shows progress from the current VIP level's point threshold to the next. With thresholds 100
    /// and 300 and 150 points, the bar gets (150-100)/(300-100)=0.25, and 150 points remain, shown
    /// as 150*2=300 cash.
    /// </summary>
    void UpdateVIPInfo()
    {
        int level = UserData.Instance.VIPLevel;
        int point = UserData.Instance.VIPPoint;
        // At or above the max level the bar is full and only the max label shows.
        if (level >= GameData.globals.MaxVIPLevel)
        {
            VIPBar.value = 1.0f;
            VIPLabel.text = LanguageData.UIString(LanguageKey.Shop_VIPMax_Label);
        }
        else
        {
            int nextLevel = level + 1;
            int prevPoint = GameData.VIPLevels.GetVIPPointForLevel(level);
            int nextPoint = GameData.VIPLevels.GetVIPPointForLevel(nextLevel);

            float division = (point - prevPoint) / (float)(nextPoint - prevPoint);
            int remainPoint = nextPoint - point;

            VIPBar.value = division;

            // With no points yet, the label shows the smallest cash item nValue above
            // CashPerVIPPoint. If no item qualifies, the value stays at 999999.
            if (point == 0)
            {
                int minPoint = 999999;

                List<IAPInfozData> cashs = GameData.iaps.CashInfoz();
                foreach (IAPInfozData item in cashs)
                {
                    if (minPoint > item.nValue && item.nValue > CashPerVIPPoint)
                    {
                        minPoint = item.nValue;
                    }
                }

                string remainTxt = string.Format(LanguageData.UIString(LanguageKey.Shop_VIPRemain_Label), minPoint, nextLevel, LanguageData.UIString(LanguageKey.COLOR_VIP + nextLevel));
                VIPLabel.text = remainTxt;
            }
            else
            {
                // The key COLOR_VIP + nextLevel is the enum value nextLevel steps after COLOR_VIP.
                string remainTxt = string.Format(LanguageData.UIString(LanguageKey.Shop_VIPRemain_Charge_Label), remainPoint * CashPerVIPPoint, nextLevel, LanguageData.UIString(LanguageKey.COLOR_VIP), LanguageData.UIString(LanguageKey.COLOR_VIP + nextLevel));
                VIPLabel.text = remainTxt;
            }
        }
    }
    #endregion

    #region item

    /// <summary>
    /// Builds the item tab from the shop table. It keeps only entries with bit 0 of nActiveShop set
    /// and whose nUsed is eShopUse.eItem or 99.
    /// </summary>
    void SetItems()
    {
        DragPanel.TemplatePrefab = ShopItemPrefab;

        List<ShopInfozData> items = new List<ShopInfozData>();
        for (int i = 0; i < GameData.shops.Size; ++i)
        {
            ShopInfozData shop = GameData.shops.GetShopItem(i);
            // Only the next deck slot is offered: slot 3 at two cards in deck, slot 4 at three and
            // slot 5 at four. At any other count none of them appear.
            if (shop.nIdx == ShopGameData.DeckSlotIdx5 && UserData.Instance.CardInDeck != 4)
            {
                continue;
            }
            if (shop.nIdx == ShopGameData.DeckSlotIdx4 && UserData.Instance.CardInDeck != 3)
            {
                continue;
            }
            if (shop.nIdx == ShopGameData.DeckSlotIdx3 && UserData.Instance.CardInDeck != 2)
            {
                continue;
            }
            if ((shop.nActiveShop & 0x1) == 0)
                continue;
            if (shop.nUsed == (int)eShopUse.eItem || shop.nUsed == 99)
                items.Add(shop);
            // Logs every entry that passed the deck and active checks, including ones not added.
            DebugEx.Log(shop.szItemName);
        }

        DragPanel.Init(items.Count, (item, index) =>
        {
            ShopItem shopItem = item.Target.GetComponent<ShopItem>();

            shopItem.Init(items[index]);
            // Taps on each row come back to OnClickShopItem.
            shopItem.onClickItem = OnClickShopItem;
        });
        
        DragPanel.ResetPosition();
    }

    #endregion

    #region ghem

    /// <summary>
    /// The ghem tab lists every ghem entry without filtering and passes the list index straight to
    /// GetGhemInfo.
    /// </summary>
    void SetGhemItems()
    {
        DragPanel.TemplatePrefab = ShopGhemPrefab;
        
        //전체 개수 
        DragPanel.Init(GameData.ghems.Size, (item, index) =>
        {
            ShopGhemItem shopItem = item.Target.GetComponent<ShopGhemItem>();
            shopItem.Init(GameData.ghems.GetGhemInfo(index));
        });        
        
        DragPanel.ResetPosition();
    }

    #endregion
}
