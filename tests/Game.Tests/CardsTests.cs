/*
 * Drives the card panels from the main menu by calling the same click handlers a user presses,
 * then checks both the client's UserData and the account Harness.Server holds under
 * Protocol.LoginKey. Each test starts with OpenHangar, which logs in through
 * EconomyTests.LoginWith with the account reset and then moves from the title panel to the hangar.
 * Reach follows every step, waiting until the expected panel is current and the menu unlocked.
 * Server answers are awaited by polling UserData, labels or the loading spinner, and a replaced
 * handler or a field OpenHangar doesn't reset is put back in a finally block.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Hangar, card upgrade, evolve, decks, card and item inventories, from the main menu as a user presses.
public class CardsTests
{
    static MainMenuPanelManager Menu { get { return MainMenuPanelManager.Instance; } }

    static void Reach(string panel)
    {
        // Harness.Run polls with a limit of 600, and the message names the panel actually reached,
        // so a wrong turn shows in the failure.
        Assert.True(Harness.Run(() => Menu.CurrentPanel == panel && !Menu.IsLock, 600), "panel " + panel + " not reached (at " + Menu.CurrentPanel + ")");
    }

    // The stand-in's account outlives a test: each test starts it over with two 1-star cards, keys 1 and 2 (1 leading
    // deck 0), 2 deck slots, VIP 0 and 5000 ghem, then its own setUp.
    static void OpenHangar(System.Action<_PCInfo> setUp = null)
    {
        EconomyTests.LoginWith(pc =>
        {
            // Clearing first lets the two added cards take keys 1 and 2 again in every test.
            pc.m_PlayerCardInven.Clear();
            GameServer.Server.AddCard(pc, 0);
            GameServer.Server.AddCard(pc, 1);
            // Deck 0 holds card 1 and the other four decks are empty, with -1 in every unused
            // place.
            for (int i = 0; i < 5; i++)
                pc.m_PlayerCardIdxDeckz["Deck" + i] = new System.Collections.Generic.List<int> { i == 0 ? 1 : -1, -1, -1, -1, -1 };
            pc.m_Data.nDeckSlot = 2;
            pc.m_Data.nVIPLevel = 0;
            pc.m_Data.nGhem = 5000;
            if (setUp != null)
                setUp(pc);
        });
        // Login ends on the title panel, and the hangar tab is pressed only once that panel is
        // reached and unlocked.
        Reach(PanelNames.PANEL_TITLE);
        Menu.OnClickHangarTab();
        Reach(PanelNames.PANEL_HANGAR);
    }

    [Fact]
    public void UpgradeWithAMaterialSendsTheRequestAndShowsTheNewLevel()
    {
        OpenHangar();
        // The hangar shows the card count against UserData.CardMax as "count / max".
        Assert.Equal(UserData.Instance.Cards.Count + " / " + UserData.Instance.CardMax, Harness.Find<HangarPanel>().CardInvenCountLabel.text);
        Harness.Find<HangarPanel>().OnClickedCardUpgradeBtn();
        Reach(PanelNames.PANEL_CARD_UPGRADE_SELECT);
        // The first list item becomes the base and the second the material.
        PlayingCardItem base_ = Menu.cardList.Item(0), material = Menu.cardList.Item(1);
        Assert.Equal(UserData.Instance.Cards.Count, Menu.cardList.GetComponentsInChildren<PlayingCardItem>().Length);
        base_.OnClickCard();
        Menu.simpleCardInfo.OnClickBasicUpgradeBtn();
        Reach(PanelNames.PANEL_CARD_UPGRADE);
        CardUpgradePanel upgrade = CardUpgradePanel.Instance;
        // Both keys and the base's exp are read before the upgrade, because the material's list
        // item and card are gone afterwards.
        int key = base_.Key, materialKey = material.Key, expBefore = UserData.Instance.GetCard(key).exp;
        upgrade.OnClickedSelectAllBtn();
        Reach(PanelNames.PANEL_CARD_UPGRADE_SELECT_MATERIAL_ALL);
        // In the select-all list only the item whose key matches the material is clicked.
        Menu.cardList.Foreach(i => { if (i.Key == materialKey) i.OnClickCard(); });
        Harness.Find<CardUpgradeSelectMaterialAllPanel>().OnClickedOKBtn();
        Reach(PanelNames.PANEL_CARD_UPGRADE);
        upgrade.OnClickedStartUpgradeBtn();
        // The material vanishing from UserData marks that the server's answer has been applied.
        Assert.True(Harness.Run(() => UserData.Instance.GetCard(materialKey) == null));
        Assert.True(UserData.Instance.GetCard(key).exp > expBefore);
        // The popup's level label follows the base's new exp through GameData.levels.GetLevel, and
        // it is waited for because the popup may fill in after the answer.
        Assert.True(Harness.Run(() => upgrade.upgradePopup.descLevelLabel.text == GameData.levels.GetLevel(UserData.Instance.GetCard(key).exp, 20).ToString()));
    }

    /// <summary>
    /// Reads deck i as the server holds it for the logged-in account.
    /// </summary>
    static int[] ServerDeck(int i) { return Harness.Server.Accounts[Protocol.LoginKey].m_PlayerCardIdxDeckz["Deck" + i].ToArray(); }

    [Fact]
    public void ADeckChangeIsKeptByTheServer()
    {
        OpenHangar();
        UserData.Instance.SelectedDeck = 0;
        Harness.Find<HangarPanel>().OnClickedCardDeckBtn();
        Reach(PanelNames.PANEL_SET_DECK);
        // Picking the first deck item asks for a confirm, and once it is confirmed the formation
        // flight panel opens.
        Harness.Find<SetDeckPanel>().dragPanel.List[0].Target.GetComponent<SetDeckItem>().OnClick();
        CommonPopup.Instance.ClickedConfirmBtn();
        Reach(PanelNames.PANEL_FORMATIONFLIGHT);
        // The server's deck 0 is read only after the spinner is gone, and by then it lists card 1
        // and then card 2.
        Assert.True(Harness.Run(() => !LoadingSpinner.Instance.obj.activeSelf && ServerDeck(0).SequenceEqual(new[] { 1, 2 })));
        // Clicking the second place of formation 0 and then card 1 in the list swaps the two, and
        // once the hangar is reached the server's deck must read 2, 1.
        Menu.formationList.formations[0].Cards[1].OnClickCard();
        Menu.cardList.Foreach(i => { if (i.Key == 1) i.OnClickCard(); });
        Menu.OnClickHangarTab();
        Reach(PanelNames.PANEL_HANGAR);
        Assert.True(Harness.Run(() => ServerDeck(0).SequenceEqual(new[] { 2, 1 })));
    }

    [Fact]
    public void EvolveReplacesTheCardInAllFiveDecks()
    {
        OpenHangar(pc =>
        {
            // Card 1 sits second in every deck, and card 2 gets the exp of level 20 so it can
            // serve as the material.
            for (int i = 0; i < 5; i++) pc.m_PlayerCardIdxDeckz["Deck" + i] = new System.Collections.Generic.List<int> { -1, 1 };
            pc.m_PlayerCardInven.Values.Single(c => c.nIdx == 2).nExp = GameData.levels.GetExp(20);
        });
        // The MSGCM_Cardz_Set handler is wrapped so it captures the decks the client sends and
        // still runs, and the finally below restores it.
        var set = Harness.Server.Handlers[typeof(MSGCM_Cardz_Set)];
        MSGCM_Cardz_Set._Data sent = null;
        Harness.Server.Handlers[typeof(MSGCM_Cardz_Set)] = (q, r) => { sent = ((MSGCM_Cardz_Set)q).m_Data; set(q, r); };
        try
        {
            Harness.Find<HangarPanel>().OnClickedCardEvolveBtn();
            Reach(PanelNames.PANEL_CARD_EVOLVE_SELECT);
            Menu.cardList.Foreach(i => { if (i.Key == 1) i.OnClickCard(); });
            Menu.simpleCardInfo.OnClickSelectBtn();
            Reach(PanelNames.PANEL_CARD_EVOLVE);
            CardEvolvePanel evolve = Harness.Find<CardEvolvePanel>();
            evolve.materialItems[0].OnClickCard();
            Reach(PanelNames.PANEL_CARD_EVOLVE_SELECT_MATERIAL);
            Menu.cardList.Foreach(i => { if (i.Key == 2) i.OnClickCard(); });
            Menu.simpleCardInfo.OnClickSelectBtn();
            Reach(PanelNames.PANEL_CARD_EVOLVE);
            evolve.OnClickedStartEvolveBtn();
            // Waits for both the captured decks and the evolve result panel.
            Assert.True(Harness.Run(() => sent != null && Menu.CurrentPanel == PanelNames.PANEL_CARD_EVLOVE_RESULT));
        }
        finally { Harness.Server.Handlers[typeof(MSGCM_Cardz_Set)] = set; }
        // Base and material merge into one card, the only one left.
        int evolved = UserData.Instance.Cards.Single().invenIdx;
        // Every sent deck holds just the evolved card's key, with no -1 places.
        Assert.All(new[] { sent.Deckz.Deck0, sent.Deckz.Deck1, sent.Deckz.Deck2, sent.Deckz.Deck3, sent.Deckz.Deck4 }, d => Assert.Equal(new[] { evolved }, d));
        // The evolved card's info row has nIdx 2.
        Assert.Equal(2, GameData.playingCards.GetPlayingCard(UserData.Instance.GetCard(evolved).cardInfoIdx).nIdx);
    }

    // A 1-star base takes one 1-star material at its max level (20): a level-1 card is not offered, and a start
    // without the material is refused by the server (251: the spinner goes, the base card stays).
    [Fact]
    public void EvolveWantsAMaxLevelMaterialOfEachStar()
    {
        OpenHangar();
        Harness.Find<HangarPanel>().OnClickedCardEvolveBtn();
        Reach(PanelNames.PANEL_CARD_EVOLVE_SELECT);
        Menu.cardList.Foreach(i => { if (i.Key == 1) i.OnClickCard(); });
        Menu.simpleCardInfo.OnClickSelectBtn();
        Reach(PanelNames.PANEL_CARD_EVOLVE);
        CardEvolvePanel evolve = Harness.Find<CardEvolvePanel>();
        evolve.materialItems[0].OnClickCard();
        Reach(PanelNames.PANEL_CARD_EVOLVE_SELECT_MATERIAL);
        // Card 2, still at level 1, is listed with its Collider disabled, so it takes no click.
        Assert.False(Menu.cardList.GetComponentsInChildren<PlayingCardItem>().Single(i => i.Key == 2).GetComponent<Collider>().enabled);
        Menu.ChangePrevPanel();
        Reach(PanelNames.PANEL_CARD_EVOLVE);
        evolve.OnClickedStartEvolveBtn();
        // Start is pressed with no material. Once the spinner is gone the server's card 1 keeps
        // info index 0 and the evolve panel stays current.
        Assert.True(Harness.Run(() => !LoadingSpinner.Instance.obj.activeSelf));
        Assert.Equal(0, Harness.Server.Accounts[Protocol.LoginKey].m_PlayerCardInven.Values.Single(c => c.nIdx == 1).nPlayerCardInfoIdx);
        Assert.Equal(PanelNames.PANEL_CARD_EVOLVE, Menu.CurrentPanel);
    }

    // Checks run in order: max level, no materials, then money, the cost cut by the VIP upgrade discount (VIP 2: 10%).
    [Fact]
    public void UpgradeIsRefusedAtMaxLevelThenWithoutMaterialsThenWithoutMoney()
    {
        // VIP 2 with 90 ghem: one material costs 90, which is 100 less the 10% discount.
        OpenHangar(pc => { pc.m_Data.nVIPLevel = 2; pc.m_Data.nGhem = 90; });
        Harness.Find<HangarPanel>().OnClickedCardUpgradeBtn();
        Reach(PanelNames.PANEL_CARD_UPGRADE_SELECT);
        Menu.cardList.Foreach(i => { if (i.Key == 1) i.OnClickCard(); });
        Menu.simpleCardInfo.OnClickBasicUpgradeBtn();
        Reach(PanelNames.PANEL_CARD_UPGRADE);
        CardUpgradePanel upgrade = CardUpgradePanel.Instance;
        UserCardData card = UserData.Instance.GetCard(1);
        // Each refusal presses start, expects the given error text in the popup and then closes
        // the popup.
        System.Action<string> refused = k => { upgrade.OnClickedStartUpgradeBtn(); Assert.Equal(LanguageData.UIString(k), CommonPopup.Instance.Desc); CommonPopup.Instance.ClickedConfirmBtn(); };
        // Level 20 exp with no materials and no money gives the max-level error, which comes ahead
        // of both other errors.
        card.exp = GameData.levels.GetExp(20);
        UserData.Instance.SetMoney(0);
        refused(LanguageKey.Upgrade_Error_MaxLevelDesc);
        // Back at exp 0, with still no material and no money, the material error comes ahead of
        // the money error.
        card.exp = 0;
        refused(LanguageKey.Upgrade_Error_MaterialDesc);
        upgrade.OnClickedSelectAllBtn();
        Reach(PanelNames.PANEL_CARD_UPGRADE_SELECT_MATERIAL_ALL);
        Menu.cardList.Foreach(i => { if (i.Key == 2) i.OnClickCard(); });
        Harness.Find<CardUpgradeSelectMaterialAllPanel>().OnClickedOKBtn();
        Reach(PanelNames.PANEL_CARD_UPGRADE);
        // 89 is one short of 90, so the money error shows and the material card stays.
        UserData.Instance.SetMoney(89);
        refused(LanguageKey.Upgrade_Error_MoneyDesc);
        Assert.NotNull(UserData.Instance.GetCard(2));
        // Exactly 90 is enough: the material goes and 0 ghem remain.
        UserData.Instance.SetMoney(90);
        upgrade.OnClickedStartUpgradeBtn();
        Assert.True(Harness.Run(() => UserData.Instance.GetCard(2) == null));
        Assert.Equal(0, UserData.Instance.Money);
    }

    // The active skill upgrade asked from the card's special upgrade; the answer's level shows on the panel.
    [Fact]
    public void SpecialUpgradeRaisesTheActiveSkillLevel()
    {
        OpenHangar();
        Harness.Find<HangarPanel>().OnClickedCardUpgradeBtn();
        Reach(PanelNames.PANEL_CARD_UPGRADE_SELECT);
        Menu.cardList.Foreach(i => { if (i.Key == 1) i.OnClickCard(); });
        Menu.simpleCardInfo.OnClickSpecialUpgradeBtn();
        Reach(PanelNames.PANEL_SPECIAL_UPGRADE);
        SpecialUpgradePanel panel = Harness.Find<SpecialUpgradePanel>();
        Assert.Equal("1", panel.ActiveSkillLevelLabel.text);
        panel.OnClickActiveSkillBtn();
        Assert.True(Harness.Run(() => panel.ActiveSkillLevelLabel.text == "2"));
        // UpgradeResult holds the new level, and 5000 less 100 for one level leaves 4900.
        Assert.Equal(2, GlobalVariables.UpgradeResult);
        Assert.Equal(4900, UserData.Instance.Money);
    }

    // An upgrade short of its ghem (100 a level) shows the insufficient-ghem popup and sends nothing.
    [Fact]
    public void SpecialUpgradeShortOfGhemSendsNothing()
    {
        // 99 ghem is one short of a level's 100.
        OpenHangar(pc => pc.m_Data.nGhem = 99);
        // The panel is opened directly for card key 1, without going through the upgrade
        // selection.
        SpecialUpgradePanel.SetKey(1);
        Menu.ChangePanel(PanelNames.PANEL_SPECIAL_UPGRADE);
        Reach(PanelNames.PANEL_SPECIAL_UPGRADE);
        Harness.Find<SpecialUpgradePanel>().OnClickActiveSkillBtn();
        Assert.Equal(LanguageData.UIString(LanguageKey.Common_InsufficientGhem_PopupDesc), CommonPopup.Instance.Desc);
        // The spinner never showing and the server's level staying at 1 mean no request went out.
        Assert.False(LoadingSpinner.Instance.obj.activeSelf);
        Assert.Equal(1, Harness.Server.Accounts[Protocol.LoginKey].m_PlayerCardInven.Values.Single(c => c.nIdx == 1).nActiveSkillLevel);
    }

    // Card 3 transcends into card 91 with the five materials its row names (cards 0, 0, 1, 1, 2), picked by
    // the panel from the hangar; the card 0 in the first deck is not one of them.
    [Fact]
    public void TranscendTurnsCard3Into91WithItsMaterials()
    {
        // The added cards have info 3, 0, 0, 1 and 2. The first of them, info 3, takes key 3, and
        // info 0 now appears three times, so the deck card can be left out.
        OpenHangar(pc => { foreach (int card in new[] { 3, 0, 0, 1, 2 }) GameServer.Server.AddCard(pc, card); });
        Harness.Find<HangarPanel>().OnClickedCardEvolveBtn();
        Reach(PanelNames.PANEL_CARD_EVOLVE_SELECT);
        Menu.cardList.Foreach(i => { if (i.Key == 3) i.OnClickCard(); });
        Menu.simpleCardInfo.OnClickSelectBtn();
        Reach(PanelNames.PANEL_CARD_EVOLVE);
        Harness.Find<CardEvolvePanel>().OnClickedStartEvolveBtn();
        Assert.True(Harness.Run(() => Menu.CurrentPanel == PanelNames.PANEL_CARD_EVLOVE_RESULT));
        // Only the deck card with info 0 and the new card with info 91 remain.
        Assert.Equal(new[] { 0, 91 }, UserData.Instance.Cards.Select(c => c.cardInfoIdx).OrderBy(c => c));
        // The first card of deck 0 still exists, so the panel did not use it as a material.
        Assert.NotNull(UserData.Instance.GetCard(UserData.Instance.Formations[0][0]));
        // 5000 ghem less the 3000 spent leaves 2000.
        Assert.Equal(2000, UserData.Instance.Money);
    }

    // A gacha with a full hangar opens the hangar-full popup, whose expand button buys room for more cards.
    [Fact]
    public void AFullHangarOffersToExpandTheInventory()
    {
        int max = 0;
        // A limit of 2 with two cards fills the hangar. The old limit is kept for the finally
        // because OpenHangar never resets it.
        OpenHangar(pc => { max = pc.m_Data.nMaxHaveCard; pc.m_Data.nMaxHaveCard = 2; pc.m_Data.nAdditionalCard = 0; pc.m_Data.nCash = 100; });
        try
        {
            Menu.OnClickGachaTab();
            Reach(PanelNames.PANEL_GACHA);
            // With the hangar full, the rare draw shows the hangar-full popup.
            Harness.Find<GachaPanel>().OnClickedRareOnceBtn();
            Assert.True(Menu.HangarFullPopup.isShow);
            Menu.HangarFullPopup.OnClickExpandBtn();
            CommonPopup.Instance.ClickedConfirmBtn();
            Assert.True(Harness.Run(() => !LoadingSpinner.Instance.obj.activeSelf));
            // The expand answer raises CardMax, and the result text is formatted with the new
            // limit.
            Assert.True(UserData.Instance.CardMax > 2);
            Assert.Equal(string.Format(LanguageData.UIString(LanguageKey.Shop_ExpandInventory_ResultDesc), UserData.Instance.CardMax), CommonPopup.Instance.Desc);
        }
        finally { Harness.Server.Accounts[Protocol.LoginKey].m_Data.nMaxHaveCard = max; }
    }
    // A secret card (tag 3) from the card inventory opens its gacha for its item and shows the card it gave.
    [Fact]
    public void ASecretCardOpensItsGachaForItsItem()
    {
        // The card with info 92 takes key 3, and item 7 is held once.
        OpenHangar(pc => { GameServer.Server.AddCard(pc, 92); GameServer.Server.AddItem(pc, 7, 1); });
        Harness.Find<HangarPanel>().OnClickedInventoryBtn();
        Reach(PanelNames.PANEL_INVENTORY);
        Menu.cardList.Foreach(i => { if (i.Key == 3) i.OnClickCard(); });
        Assert.Equal(string.Format(LanguageData.UIString(LanguageKey.SecretCard_Check_Desc), 1), CommonPopup.Instance.Desc);
        CommonPopup.Instance.ClickedConfirmBtn();
        Reach(PanelNames.PANEL_SECRET_CARD_RESULT);
        // The single item 7 is used up, and the card with info 92 is now the card with info 63.
        Assert.Null(UserData.Instance.GetItem(7));
        Assert.Equal(63, Harness.Find<SecretCardResultPanel>().cardItems[0].CardData.nIdx);
        Assert.Equal(new[] { 0, 1, 63 }, UserData.Instance.Cards.Select(c => c.cardInfoIdx).OrderBy(i => i));
    }

    // Without the item the secret card asks nothing of the server and offers the shop's item tab.
    [Fact]
    public void ASecretCardWithoutItsItemOffersTheShop()
    {
        // The item inventory is emptied, so item 7 is missing.
        OpenHangar(pc => { GameServer.Server.AddCard(pc, 92); pc.m_Inven.Clear(); });
        Harness.Find<HangarPanel>().OnClickedInventoryBtn();
        Reach(PanelNames.PANEL_INVENTORY);
        Menu.cardList.Foreach(i => { if (i.Key == 3) i.OnClickCard(); });
        Assert.Equal(string.Format(LanguageData.UIString(LanguageKey.SecretCard_Shop_Move_Desc), 1), CommonPopup.Instance.Desc);
        CommonPopup.Instance.ClickedConfirmBtn();
        Reach(PanelNames.PANEL_SHOP);
        // The secret card stays, since nothing went to the server.
        Assert.NotNull(UserData.Instance.GetCard(3));
    }

    // The sale panel leaves deck cards out, sells the picked ones for their sale price.
    [Fact]
    public void CardSaleSellsThePickedCardsForTheirPrice()
    {
        OpenHangar();
        Harness.Find<HangarPanel>().OnClickedCardSaleBtn();
        Reach(PanelNames.PANEL_CARD_SALE);
        CardSalePanel sale = Harness.Find<CardSalePanel>();
        // Card 1 leads deck 0, so only card 2 is enabled, and picking it sets a price of 100.
        Menu.cardList.Foreach(i => { Assert.Equal(i.Key == 2, i.GetComponent<Collider>().enabled); if (i.Key == 2) i.OnClickCard(); });
        Assert.Equal("100", sale.PriceLabel.text);
        sale.OnClickSellBtn();
        CommonPopup.Instance.ClickedConfirmBtn();
        // After the sale the card is gone and the price resets to 0. 5000 plus 100 gives 5100, and
        // one card item is left.
        Assert.True(Harness.Run(() => UserData.Instance.GetCard(2) == null && sale.PriceLabel.text == "0"));
        Assert.Equal(5100, UserData.Instance.Money);
        Assert.Single(Menu.cardList.GetComponentsInChildren<PlayingCardItem>());
    }

    // Card book: each card with its pieces; a card whose pieces are complete is made from them and shown.
    [Fact]
    public void TheCardBookMakesACardFromItsPieces()
    {
        // All pieces are cleared, and then 10 pieces of card info 2 are given.
        OpenHangar(pc => { pc.m_CardPieceMgr.Clear(); pc.m_CardPieceMgr["nIdx2"] = new _CardPiece { nPlayerCardInfoIdx = 2, nAmount = 10 }; });
        Harness.Find<HangarPanel>().OnClickedCardDictionaryBtn();
        Reach(PanelNames.PANEL_CARD_DICTIONARY);
        DictionaryCardItem entry = Harness.Find<CardDictionaryPanel>().Items.Single(i => i.CardData.nIdx == 2);
        // The Piece label shows pieces held against pieces needed, so 10 of 10 is complete.
        Assert.Equal("10 / 10", entry.transform.Find("Piece").GetComponent<UILabel>().text);
        entry.CardItem.OnClickCard();
        CommonPopup.Instance.ClickedConfirmBtn();
        Reach(PanelNames.PANEL_CARD_PIECE_RESULT);
        // The made card takes the next key, 3, with info 2, and it uses all 10 pieces.
        Assert.Equal(2, UserData.Instance.GetCard(3).cardInfoIdx);
        Assert.Equal(0, UserData.Instance.GetNumCardPiece(2));
        Assert.True(Harness.Run(() => Harness.Find<CardPieceResultPanel>().bigCardItem.gameObject.activeSelf));
        Harness.Find<CardPieceResultPanel>().OnClickBackBtn();
        Reach(PanelNames.PANEL_CARD_DICTIONARY);
        // The entry is looked up again after the return, and its label now reads 0 of 10.
        entry = Harness.Find<CardDictionaryPanel>().Items.Single(i => i.CardData.nIdx == 2);
        Assert.Equal("0 / 10", entry.transform.Find("Piece").GetComponent<UILabel>().text);
    }
}
