using System.Linq;
using Prime31;
using UnityEngine;
using Xunit;

// Shop, purchases, gacha, coupon and item use, from the main menu as a user presses; Google Play billing.
public class EconomyTests
{
    static MainMenuPanelManager Menu { get { return MainMenuPanelManager.Instance; } }
    static CommonPopup Popup { get { return CommonPopup.Instance; } }

    /// <summary>
    /// Waits, with a limit of 600, for a settled menu (a panel is set and it is not locked),
    /// presses, then waits again for the target panel with the lock released. A failed second wait
    /// reports the panel's name.
    /// </summary>
    static void Open(System.Action press, string panel)
    {
        Assert.True(Harness.Run(() => Menu.CurrentPanel != "" && !Menu.IsLock, 600));
        press();
        Assert.True(Harness.Run(() => Menu.CurrentPanel == panel && !Menu.IsLock, 600), "panel " + panel + " not reached");
    }

    // Logs in as a user would, the stand-in's account being set up by the test as the login answers.
    internal static void LoginWith(System.Action<_PCInfo> setUp)
    {
        Harness.Boot();
        // A fresh entry to the menu (an earlier test's battle result may have left its return panel).
        GlobalVariables.Instance.MainMenuPanelName = string.Empty;
        // The wrapper runs the original login handler first so the reply's account exists. It then
        // passes that account to setUp before the client reads the reply.
        var login = Harness.Server.Handlers[typeof(MSGCM_Login)];
        Harness.Server.Handlers[typeof(MSGCM_Login)] = (q, r) => { login(q, r); setUp(((MSGSM_Login)r).m_Data.m_PCInfo); };
        // Restored even when the login fails, so other tests don't inherit the wrapper.
        try { Harness.LoginToMainMenu(); } finally { Harness.Server.Handlers[typeof(MSGCM_Login)] = login; }
    }

    /// <summary>
    /// First throws when no row has that shop index, so a row that isn't listed fails the test at
    /// once.
    /// </summary>
    static ShopItem Row(int shopIdx) { return Harness.Find<ShopPanel>().DragPanel.List.Select(i => i.Target.GetComponent<ShopItem>()).First(r => r.itemIdx == shopIdx); }

    [Fact]
    public void ShopBuysWithTheAccountsCashAndRefusesWhatItCannotPay()
    {
        // Buying the friend slot from 15 cash leaves 5, which the test expects to be too little
        // for deck slot 3.
        LoginWith(pc => pc.m_Data.nCash = 15);
        Open(Menu.OnClickShopTab, PanelNames.PANEL_SHOP);
        Harness.Find<ShopPanel>().OnClickItemShop();
        int friends = UserData.Instance.FriendMax;
        Row(ShopGameData.BuyFriendSlotIdx).OnClick();
        Popup.ClickedConfirmBtn();
        Assert.True(Harness.Run(() => UserData.Instance.FriendMax == friends + 5));
        Assert.Equal(5, UserData.Instance.Cash);
        Row(ShopGameData.DeckSlotIdx3).OnClick();
        // The popup's text is checked right after the click, so the refusal is decided on the
        // client.
        Assert.Equal(LanguageData.UIString(LanguageKey.Shop_InsufficientCash_PopupDesc), Popup.Desc);
        // A condition that never holds just lets 30 frames pass, so any request the click sent
        // would reach the server before its cash is read.
        Harness.Run(() => false, 30);
        Assert.Equal(5, Harness.Server.Accounts[Protocol.LoginKey].m_Data.nCash);
    }

    // The ghem tab's rows cost their nbuyvalue in cash for their namount of ghem, after a confirm; one the account can't pay
    // shows the insufficient-cash popup.
    [Fact]
    public void GhemRowIsBoughtWithCashAndRefusedWhenUnaffordable()
    {
        // Depends on the row order: the first ghem row fits 60 cash and the second does not.
        LoginWith(pc => pc.m_Data.nCash = 60);
        Open(Menu.OnClickShopTab, PanelNames.PANEL_SHOP);
        Harness.Find<ShopPanel>().OnClickGhemShop();
        int ghem = UserData.Instance.Money;
        ShopGhemItem[] rows = Harness.Find<ShopPanel>().DragPanel.List.Select(i => i.Target.GetComponent<ShopGhemItem>()).ToArray();
        rows[0].OnClick();
        EngineHost.RunFrames(10);
        Assert.Equal(ghem, UserData.Instance.Money);                  // nothing is bought before the confirm
        Popup.ClickedConfirmBtn();
        Assert.True(Harness.Run(() => UserData.Instance.Money == ghem + rows[0].Data.nAmount));
        Assert.Equal(60 - rows[0].Data.nBuyValue, UserData.Instance.Cash);
        rows[1].OnClick();
        Assert.True(Harness.Run(() => Popup.Desc == LanguageData.UIString(LanguageKey.Shop_InsufficientCash_PopupDesc)));
        // Only the first row's ghem reached the server account.
        Assert.Equal(ghem + rows[0].Data.nAmount, Harness.Server.Accounts[Protocol.LoginKey].m_Data.nGhem);
    }

    // A tap (the mouse key held one frame, released the next) pulls the lever: the cards are revealed.
    static void PullTheLever()
    {
        // Waits for the result panel's private stickOn flag before tapping. Pressed and held are
        // set for one frame and cleared, so the next frame's Input sees the key released.
        Assert.True(Harness.Run(() => Harness.Field<bool>(Harness.Find<GachaResultPanel>(), "stickOn")));
        Input.PressedKeys.Add(KeyCode.Mouse0);
        Input.HeldKeys.Add(KeyCode.Mouse0);
        EngineHost.RunFrames(1);
        Input.PressedKeys.Clear();
        Input.HeldKeys.Clear();
    }

    [Fact]
    public void GachaDrawAddsTheDrawnCards()
    {
        LoginWith(pc => pc.m_Data.nCash = 100);
        Open(Menu.OnClickGachaTab, PanelNames.PANEL_GACHA);
        int cards = UserData.Instance.Cards.Count;
        Harness.Find<GachaPanel>().OnClickedRareOnceBtn();
        Popup.ClickedConfirmBtn();
        Assert.True(Harness.Run(() => Menu.CurrentPanel == PanelNames.PANEL_GACHA_RESULT));
        // The client's card list and the server's card inventory each grow by one.
        Assert.Equal(cards + 1, UserData.Instance.Cards.Count);
        Assert.Equal(cards + 1, Harness.Server.Accounts[Protocol.LoginKey].m_PlayerCardInven.Count);
        PullTheLever();
        // EnableChangePrevPanel is taken as the end of the reveal.
        Assert.True(Harness.Run(() => Menu.EnableChangePrevPanel));
    }

    // A drawn card that the client's tables don't hold is left out of the reveal, which still comes to its end.
    [Fact]
    public void GachaCardMissingFromTheTablesIsLeftOutOfTheReveal()
    {
        LoginWith(pc => pc.m_Data.nCash = 100);
        Open(Menu.OnClickGachaTab, PanelNames.PANEL_GACHA);
        var buy = Harness.Server.Handlers[typeof(MSGCM_SHOP_BUY_GOTCHA)];
        // Runs the real purchase, then gives every drawn card the info index 99999, which the test
        // treats as absent from the client's tables.
        Harness.Server.Handlers[typeof(MSGCM_SHOP_BUY_GOTCHA)] = (q, r) => { buy(q, r); ((MSGSM_SHOP_BUY_GOTCHA)r).m_Data.Cardz.ForEach(c => c.nPlayerCardInfoIdx = 99999); };
        try
        {
            Harness.Find<GachaPanel>().OnClickedRareOnceBtn();
            Popup.ClickedConfirmBtn();
            Assert.True(Harness.Run(() => Menu.CurrentPanel == PanelNames.PANEL_GACHA_RESULT));
        }
        finally { Harness.Server.Handlers[typeof(MSGCM_SHOP_BUY_GOTCHA)] = buy; }
        PullTheLever();
        Assert.True(Harness.Run(() => Menu.EnableChangePrevPanel));
    }

    [Fact]
    public void CouponIsSentAndAnUnknownOneShowsItsError()
    {
        LoginWith(pc => { });
        Open(() => Menu.ChangePanel(PanelNames.PANEL_SERIAL_NUMBER), PanelNames.PANEL_SERIAL_NUMBER);
        SerialNumberPanel serial = Harness.Find<SerialNumberPanel>();
        serial.GetComponentInChildren<UIInput>().value = "NOSUCHCODE";
        serial.OnClickedOkBtn();
        Assert.True(Harness.Run(() => Popup.Desc == LanguageData.UIString(LanguageKey.Coupon_Use_Fail_Desc_1)));
        serial.GetComponentInChildren<UIInput>().value = "WELCOME";
        serial.OnClickedOkBtn();
        Assert.True(Harness.Run(() => Popup.Desc == LanguageData.UIString(LanguageKey.Coupon_Use_Success_Desc)));
        // The accepted coupon leaves a gift titled with its code in the server account's gift box.
        Assert.Contains(Harness.Server.Accounts[Protocol.LoginKey].m_GiftBox.Values, g => g.szTitle == "WELCOME");
    }

    [Fact]
    public void AnOwnedItemIsUsedFromTheItemInventory()
    {
        // Empties the inventory and adds one of item 2, which the test expects to raise FriendMax
        // by 5.
        LoginWith(pc => { pc.m_Inven.Clear(); GameServer.Server.AddItem(pc, 2, 1); });
        Open(Menu.OnClickHangarTab, PanelNames.PANEL_HANGAR);
        Open(Harness.Find<HangarPanel>().OnClickedItemInventoryBtn, PanelNames.PANEL_ITEM_INVENTORY);
        int friends = UserData.Instance.FriendMax;
        UserItem row = Harness.Find<ItemInventoryPanel>().dragPanel.List[0].Target.GetComponent<UserItem>();
        row.OnClickedUseItemBtn();
        Popup.ClickedConfirmBtn();
        Assert.True(Harness.Run(() => UserData.Instance.FriendMax == friends + 5));
        // Using the item removes it from the server inventory too.
        Assert.Empty(Harness.Server.Accounts[Protocol.LoginKey].m_Inven);
    }

    // A cash row's purchase as the shop runs it; events[0..] record the receipt reaching the stand-in and the consume.
    static System.Collections.Generic.List<string> BuyCash(bool paid)
    {
        // The IAP handler adds its entry under a lock on the list.
        var events = new System.Collections.Generic.List<string>();
        LoginWith(pc => { });
        var iap = Harness.Server.Handlers[typeof(MSGCM_IAP)];
        System.Action<GooglePurchase> consumed = p => events.Add("consumed");
        System.Action<string, int> failed = (e, r) => events.Add("failed");
        Harness.Server.Handlers[typeof(MSGCM_IAP)] = (q, r) => { lock (events) events.Add("receipt"); iap(q, r); };
        GoogleIABManager.consumePurchaseSucceededEvent += consumed;
        GoogleIABManager.purchaseFailedEvent += failed;
        // Chooses whether the billing call pays or fails.
        GoogleIAB.purchaseSucceedsForTest = paid;
        try
        {
            Open(Menu.OnClickShopTab, PanelNames.PANEL_SHOP);
            Harness.Find<ShopPanel>().DragPanel.List[0].Target.GetComponent<ShopCashItem>().OnClicked();
            Popup.ClickedConfirmBtn();
            // Waits for two events when paid (receipt, then consumed) and one when not. The extra
            // 30 frames let any late, unexpected event reach the list.
            Harness.Run(() => events.Count >= (paid ? 2 : 1), 600);
            Harness.Run(() => false, 30);
        }
        finally
        {
            // Reset here so a later purchase is not paid by mistake.
            GoogleIAB.purchaseSucceedsForTest = false;
            GoogleIABManager.consumePurchaseSucceededEvent -= consumed;
            GoogleIABManager.purchaseFailedEvent -= failed;
            Harness.Server.Handlers[typeof(MSGCM_IAP)] = iap;
        }
        return events;
    }

    [Fact]
    public void UnpaidBillingEndsInTheFailedPurchaseAndSendsNoReceipt()
    {
        // A failed payment must never reach the IAP handler.
        Assert.Equal(new[] { "failed" }, BuyCash(false));
    }

    [Fact]
    public void PaidBillingSendsTheReceiptAndConsumesOnlyAfterItsAnswer()
    {
        // The order shows the consume comes only after the receipt request.
        Assert.Equal(new[] { "receipt", "consumed" }, BuyCash(true));
        // After the purchase, client cash matches the server's.
        Assert.Equal(Harness.Server.Accounts[Protocol.LoginKey].m_Data.nCash, UserData.Instance.Cash);
    }

    // The gift box from the home panel, its buttons pressed (rows newest first): take, keep, delete, delete all
    // (the kept gift stays), take all; each answer rebuilds the rows from the refreshed gifts; back leads home.
    [Fact]
    public void GiftBoxTakesKeepsAndDeletesGifts()
    {
        // Four type-2 gifts worth 10 to 40, each newer than the one before. Rows therefore start
        // as gifts 4,3,2,1, and the expected strings show row names count from 000.
        LoginWith(pc =>
        {
            pc.m_GiftBox.Clear();
            for (int i = 1; i <= 4; i++)
                pc.m_GiftBox["nIdx" + i] = new _Gift { nIdx = i, nType = 2, nRewardItemAmount = 10 * i, RecvDate = i };
        });
        int ghem = UserData.Instance.Money;
        Open(Menu.OnClickMainTab, PanelNames.PANEL_MAIN);
        Open(Harness.Find<MainPanel>().OnClickGiftBtn, PanelNames.PANEL_GIFT);
        GiftPanel panel = Harness.Find<GiftPanel>();
        // Trace: taking row 003 (gift 1) leaves 432. Keeping row 001 (gift 3) leaves 432. Deleting
        // row 002 (gift 2) leaves 43. Delete all removes 4 but keeps 3, and take all empties the
        // list. The gifts taken are 1 and 3, worth 10 + 30 = 40.
        foreach (var (button, left) in new[] { ("DragPanel/003/TakeBtn", "432"), ("DragPanel/001/SaveBtn", "432"), ("DragPanel/002/DelBtn", "43"), ("AllDelBtn", "3"), ("AllTakeBtn", "") })
        {
            panel.transform.Find("UI/" + button).GetComponent<UIButton>().OnClick();
            // Each step waits for the spinner to hide and the rows to match the expected gift ids;
            // the button path is the failure message.
            Assert.True(Harness.Run(() => !LoadingSpinner.Instance.obj.activeSelf
                && left == string.Concat(panel.dragPanel.List.Select(r => r.Target.GetComponent<GiftItem>().Gift.giftIdx))), button);
        }
        Assert.Equal(ghem + 40, UserData.Instance.Money);
        Open(Menu.ChangePrevPanel, PanelNames.PANEL_MAIN);
    }

    // Ads are never ready, yet the main panel's video button asks the reward straight away: 10 cash pieces.
    [Fact]
    public void TheVideoButtonGetsItsRewardWithoutAnAd()
    {
        // With the gold piece removed, the 10 afterwards come from the reward alone.
        LoginWith(pc => pc.m_Inven.Remove("nIdx" + ItemGameData.GoldPiece));
        Open(Menu.OnClickMainTab, PanelNames.PANEL_MAIN);
        Harness.Find<MainPanel>().OnClickedShowVideo();
        Assert.True(Harness.Run(() => UserData.Instance.GetItem(ItemGameData.GoldPiece) != null));
        Assert.Equal(10, UserData.Instance.GetItem(ItemGameData.GoldPiece).Amount);
    }

    // Only the next deck slot is listed: slot 4 at 3 slots; once it is bought, slot 5.
    [Fact]
    public void TheShopListsOnlyTheNextDeckSlot()
    {
        // Starts with 3 slots and 50 cash, so the slot-4 row is listed and can be bought.
        LoginWith(pc => { pc.m_Data.nDeckSlot = 3; pc.m_Data.nCash = 50; });
        Open(Menu.OnClickShopTab, PanelNames.PANEL_SHOP);
        ShopPanel shop = Harness.Find<ShopPanel>();
        int[] deckSlots = { ShopGameData.DeckSlotIdx3, ShopGameData.DeckSlotIdx4, ShopGameData.DeckSlotIdx5 };
        System.Func<int[]> listed = () => shop.DragPanel.List.Select(i => i.Target.GetComponent<ShopItem>().itemIdx).Where(deckSlots.Contains).ToArray();
        shop.OnClickItemShop();
        Assert.Equal(new[] { ShopGameData.DeckSlotIdx4 }, listed());
        Row(ShopGameData.DeckSlotIdx4).OnClick();
        Popup.ClickedConfirmBtn();
        Assert.True(Harness.Run(() => UserData.Instance.CardInDeck == 4));
        // Switching tabs away and back rebuilds the list with the new slot count.
        shop.OnClickGhemShop();
        shop.OnClickItemShop();
        Assert.Equal(new[] { ShopGameData.DeckSlotIdx5 }, listed());
    }
}
