// Stand-in for the game server's cards and economy: upgrade, evolve, decks, shop, gacha, purchases, coupons, items, ads and gifts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public partial class Server
    {
        /// <summary>
        /// Coupon codes the server accepts, each with its gift {reward type, index, amount}; an unknown code is refused with 256.
        /// WELCOME gives 500 ghem, CASH50 50 cash, BOMB5 five bombs (the in-battle bomb item).
        /// </summary>
        public readonly Dictionary<string, int[]> Coupons = new Dictionary<string, int[]>
        {
            { "WELCOME", new[] { (int)RewardType.Ghem, 0, 500 } }, { "CASH50", new[] { (int)RewardType.Cash, 0, 50 } }, { "BOMB5", new[] { (int)RewardType.Item, ItemGameData.IngameBomb, 5 } },
        };
        readonly HashSet<string> usedCoupons = new HashSet<string>();
        readonly HashSet<string> receipts = new HashSet<string>();

        static int LevelOf(int exp)
        {
            int level = 1;
            foreach (Dictionary<string, object> r in Table("LevelInfoz"))
            {
                if (Int(r, "naccexp") <= exp)
                    level = Int(r, "nlevel");
            }
            return level;
        }

        // The exp a level starts at; a level past the table's last row counts as that row.
        static int AccExp(int level)
        {
            int exp = 0;
            foreach (Dictionary<string, object> r in Table("LevelInfoz"))
            {
                if (Int(r, "nlevel") <= level)
                    exp = Math.Max(exp, Int(r, "naccexp"));
            }
            return exp;
        }

        // The evolved or transcended card takes the base card's place in every deck.
        static _PlayerCard Replace(_PCInfo pc, int baseIdx, int cardInfoIdx, List<int> materials)
        {
            _PlayerCard card = AddCard(pc, cardInfoIdx);
            foreach (int m in materials)
                RemoveCard(pc, m);
            foreach (List<int> deck in pc.m_PlayerCardIdxDeckz.Values)
            {
                for (int i = 0; i < deck.Count; i++)
                {
                    if (deck[i] == baseIdx)
                        deck[i] = card.nIdx;
                }
            }
            pc.m_PlayerCardInven.Remove(Key(baseIdx));
            pc.m_Data.nTotal_Evolution++;
            pc.m_Data.Daily_nTotal_Evolution++;
            pc.m_Data.Weekly_nTotal_Evolution++;
            return card;
        }

        // Cards a gacha gives: those naming it in ngachainfozidx, else every whole card row (one with its stars) that is not
        // a secret card (ntag 3).
        static List<_PlayerCard> Draw(_PCInfo pc, int gachaIdx, int count)
        {
            List<Dictionary<string, object>> pool = Table("PlayingCardInfoz").FindAll(r => Int(r, "ngachainfozidx") == gachaIdx && Int(r, "ntag") != 3);
            if (pool.Count == 0)
                pool = Table("PlayingCardInfoz").FindAll(r => Int(r, "nstar") > 0 && Int(r, "ntag") != 3);
            List<_PlayerCard> cards = new List<_PlayerCard>();
            for (int i = 0; i < count && pool.Count > 0; i++)
                cards.Add(AddCard(pc, Int(pool[random.Next(pool.Count)], "nidx")));
            pc.m_Data.nTotal_Gacha += cards.Count;
            return cards;
        }

        // What using an item does, by its ItemInfoz nitemtype; other types (in-battle items) are just used up.
        static void Apply(_PCInfo pc, int itemInfoIdx, int amount)
        {
            Dictionary<string, object> item = Row("ItemInfoz", itemInfoIdx);
            int value = Int(item, "ntypevalue") * amount;
            switch (Int(item, "nitemtype"))
            {
                case ItemGameData.Stamina: Stamina(pc); pc.m_Data.nSTP += value; break;
                case ItemGameData.AddInventory: pc.m_Data.nAdditionalCard += value; pc.m_Data.nTotal_UseExtendCardInven++; break;
                case ItemGameData.FriendSlot: pc.m_Data.nAdditionalBuddy += value; break;
                case ItemGameData.Cash: pc.m_Data.nCash += value; break;
                case ItemGameData.Ghem: pc.m_Data.nGhem += value; break;
                case ItemGameData.RaidTicket: pc.m_Data.nRaidReset += value; break;
                case ItemGameData.ChallengeTicket: pc.m_Data.nRemainChallengeReset += value; break;
            }
        }

        void TakeGift(_PCInfo pc, int giftIdx, int[] got, List<_PlayerCard> cards)
        {
            _Gift gift;
            if (!pc.m_GiftBox.TryGetValue(Key(giftIdx), out gift))
                throw new ServerError(Refused);
            pc.m_GiftBox.Remove(Key(giftIdx));
            _PlayerCard card = Grant(pc, gift.nType, gift.nRewardItemInfoIdx, gift.nRewardItemAmount);
            if (card != null)
                cards.Add(card);
            got[0] = gift.nType;
            got[1] = gift.nRewardItemAmount;
        }

        void AddEconomyHandlers()
        {
            // Exp from the materials as the upgrade panel counts it, times 1, 1.5 or 2 (fProb); costs ghem, materials are used up.
            On<MSGCM_Player_Upgrade, MSGSM_Player_Upgrade>((q, r) =>
            {
                _PCInfo pc = Account();
                _PlayerCard card = CardOf(pc, q.m_Data.nSourceCardIdx);
                Dictionary<string, object> info = Row("PlayingCardInfoz", card.nPlayerCardInfoIdx);
                int star = Int(info, "nstar"), level = LevelOf(card.nExp);
                if (q.m_Data.nFromIdxz.Count == 0 || level >= Int(info, "nmaxlevel") || q.m_Data.nFromIdxz.Contains(card.nIdx))
                    throw new ServerError(Refused);
                int exp = 0, luck = 0;
                foreach (int idx in q.m_Data.nFromIdxz)
                {
                    _PlayerCard m = CardOf(pc, idx);
                    Dictionary<string, object> mInfo = Row("PlayingCardInfoz", m.nPlayerCardInfoIdx);
                    int mStar = Int(mInfo, "nstar");
                    exp += Int(mInfo, "nexp") + (int)(AccExp(LevelOf(m.nExp)) * 0.1f / (mStar >= star ? 1 : star - mStar));
                    if (m.nPlayerCardInfoIdx == card.nPlayerCardInfoIdx)
                        luck += m.nLuck;
                }
                int cost = q.m_Data.nFromIdxz.Count * star * level * 100;
                Pay(pc, GachaGameData.BuyTypeGhem, cost - cost * Int(Row("VIPLevelInfoz", pc.m_Data.nVIPLevel, "nviplevel"), "nupgradeghem") / 100);
                foreach (int idx in q.m_Data.nFromIdxz)
                    RemoveCard(pc, idx);
                int roll = random.Next(100);
                r.m_Data.fProb = roll < 10 ? 2f : roll < 30 ? 1.5f : 1f;
                if (roll < 10) pc.m_Data.nTotal_GreatSuccessUpgrade++;
                else if (roll < 30) pc.m_Data.nTotal_BigSuccessUpgrade++;
                card.nExp = Math.Min(card.nExp + (int)(exp * (r.m_Data.fProb)), AccExp(Int(info, "nmaxlevel")));
                card.nLuck += luck;
                pc.m_Data.nTotal_Upgrade++;
                pc.m_Data.Daily_nTotal_Upgrade++;
                pc.m_Data.Weekly_nTotal_Upgrade++;
            });
            // The base card becomes its nevolveidx card for nevolutioncost ghem. The materials are the client's
            // (CardEvolveSelectMaterialPanel): one unlocked card of each star from 1 to the base card's, each at its max
            // level; else 251, which the client's ShowErrorPopup answers by hiding its spinner.
            On<MSGCM_Player_Evolution, MSGSM_Player_Evolution>((q, r) =>
            {
                _PCInfo pc = Account();
                Dictionary<string, object> info = Row("PlayingCardInfoz", CardOf(pc, q.m_Data.nSourceCardIdx).nPlayerCardInfoIdx);
                if (Int(info, "nevolveidx") < 0 || q.m_Data.nFromIdxz.Contains(q.m_Data.nSourceCardIdx))
                    throw new ServerError(Refused);
                Func<_PlayerCard, int> star = m => m.bLocking || LevelOf(m.nExp) < Int(Row("PlayingCardInfoz", m.nPlayerCardInfoIdx), "nmaxlevel") ? 0 : Int(Row("PlayingCardInfoz", m.nPlayerCardInfoIdx), "nstar");
                if (!q.m_Data.nFromIdxz.Select(i => star(CardOf(pc, i))).OrderBy(i => i).SequenceEqual(Enumerable.Range(1, Int(info, "nstar"))))
                    throw new ServerError(251);
                q.m_Data.nFromIdxz.ForEach(i => CardOf(pc, i));
                Pay(pc, GachaGameData.BuyTypeGhem, Int(info, "nevolutioncost"));
                r.m_Data.nCardIdx = Replace(pc, q.m_Data.nSourceCardIdx, Int(info, "nevolveidx"), q.m_Data.nFromIdxz).nIdx;
                SystemLine(pc, 2, c => c.nCardIdx = Int(info, "nevolveidx"));
            });
            // The base card becomes its ntranscend card for ntranscendcost ghem, using the cards nmaterialidx0..4 name.
            On<MSGCM_Card_Transcend, MSGSM_Card_Transcend>((q, r) =>
            {
                _PCInfo pc = Account();
                Dictionary<string, object> info = Row("PlayingCardInfoz", CardOf(pc, q.m_Data.nSourceCardIdx).nPlayerCardInfoIdx);
                List<int> need = Enumerable.Range(0, 5).Select(i => Int(info, "nmaterialidx" + i)).Where(i => i >= 0).OrderBy(i => i).ToList();
                List<int> have = q.m_Data.nFromIdxz.Select(i => CardOf(pc, i).nPlayerCardInfoIdx).OrderBy(i => i).ToList();
                if (Row("PlayingCardInfoz", Int(info, "ntranscend")) == null || !need.SequenceEqual(have) || q.m_Data.nFromIdxz.Contains(q.m_Data.nSourceCardIdx))
                    throw new ServerError(Refused);
                Pay(pc, GachaGameData.BuyTypeGhem, Int(info, "ntranscendcost"));
                r.m_Data.nCardIdx = Replace(pc, q.m_Data.nSourceCardIdx, Int(info, "ntranscend"), q.m_Data.nFromIdxz).nIdx;
            });
            // Special upgrades: the card's active skill, evade skill or wingman goes up one level (nRandLevel) for 100 ghem
            // a level (nUpgradeType 0) or 10 cash a level (other types); the reply carries the account's cards.
            On<MSGCM_UpgradeActiveSkill, MSGSM_UpgradeActiveSkill>((q, r) =>
            {
                _PlayerCard card = CardOf(Account(), q.m_Data.nCardIdx);
                r.m_Data.nRandLevel = card.nActiveSkillLevel = SpecialUpgrade(q.m_Data.nUpgradeType, card.nActiveSkillLevel);
                r.m_Data.m_PlayerCardInven = Me.m_PlayerCardInven;
            });
            On<MSGCM_UpgradeEvadeSkill, MSGSM_UpgradeEvadeSkill>((q, r) =>
            {
                _PlayerCard card = CardOf(Account(), q.m_Data.nCardIdx);
                r.m_Data.nRandLevel = card.nEvadeSkillLevel = SpecialUpgrade(q.m_Data.nUpgradeType, card.nEvadeSkillLevel);
                r.m_Data.m_PlayerCardInven = Me.m_PlayerCardInven;
            });
            // A card without a wingman is refused.
            On<MSGCM_UpgradeWingman, MSGSM_UpgradeWingman>((q, r) =>
            {
                _PlayerCard card = CardOf(Account(), q.m_Data.nCardIdx);
                if (card.m_WingManInfo == null || card.m_WingManInfo.nIdx < 0)
                    throw new ServerError(Refused);
                r.m_Data.nRandLevel = card.m_WingManInfo.nLevel = SpecialUpgrade(q.m_Data.nUpgradeType, card.m_WingManInfo.nLevel);
                r.m_Data.m_PlayerCardInven = Me.m_PlayerCardInven;
            });
            // The five decks as sent; a card index of 0 or more must be owned.
            On<MSGCM_Cardz_Set, MSGSM_Cardz_Set>((q, r) =>
            {
                _PCInfo pc = Account();
                List<int>[] decks = { q.m_Data.Deckz.Deck0, q.m_Data.Deckz.Deck1, q.m_Data.Deckz.Deck2, q.m_Data.Deckz.Deck3, q.m_Data.Deckz.Deck4 };
                foreach (List<int> deck in decks)
                    deck.FindAll(i => i >= 0).ForEach(i => CardOf(pc, i));
                for (int i = 0; i < decks.Length; i++)
                    pc.m_PlayerCardIdxDeckz["Deck" + i] = decks[i];
            });
            // A secret card (ntag 3) opens its gacha for that gacha's item cost and is used up.
            On<MSGCM_UseSecretCard, MSGSM_UseSecretCard>((q, r) =>
            {
                _PCInfo pc = Account();
                Dictionary<string, object> info = Row("PlayingCardInfoz", CardOf(pc, q.m_Data.nCardIdx).nPlayerCardInfoIdx);
                Dictionary<string, object> gacha = Row("GachaInfoz", Int(info, "ngachainfozidx"));
                if (Int(info, "ntag") != 3 || gacha == null || Int(gacha, "nbuytype") != 0)
                    throw new ServerError(Refused);
                TakeItem(pc, Int(gacha, "niteminfozidx"), Int(gacha, "nbuycost"));
                RemoveCard(pc, q.m_Data.nCardIdx);
                r.m_Data.Cardz = Draw(pc, Int(gacha, "nidx"), 1);
            });
            // The sold cards go for the sum of their nresaleprice in ghem; a card in a deck is refused, a locked one gets 278.
            On<MSGCM_SHOP_SELL_Card, MSGSM_SHOP_SELL_Card>((q, r) =>
            {
                _PCInfo pc = Account();
                if (q.m_Data.nCardIdxz.Count == 0 || q.m_Data.nCardIdxz.Any(i => pc.m_PlayerCardIdxDeckz.Values.Any(d => d.Contains(i))))
                    throw new ServerError(Refused);
                int price = q.m_Data.nCardIdxz.Sum(i => Int(Row("PlayingCardInfoz", CardOf(pc, i).nPlayerCardInfoIdx), "nresaleprice"));
                foreach (int idx in q.m_Data.nCardIdxz)
                    RemoveCard(pc, idx);
                pc.m_Data.nGhem += price;
            });
            // nCardPieceIdx names the card (its PlayingCardInfoz nidx): its ncompletepiece pieces make one card.
            On<MSGCM_UseCardPiece, MSGSM_UseCardPiece>((q, r) =>
            {
                _PCInfo pc = Account();
                _CardPiece piece;
                int need = Int(Row("PlayingCardInfoz", q.m_Data.nCardPieceIdx), "ncompletepiece");
                if (need <= 0 || !pc.m_CardPieceMgr.TryGetValue(Key(q.m_Data.nCardPieceIdx), out piece) || piece.nAmount < need)
                    throw new ServerError(Refused);
                piece.nAmount -= need;
                if (piece.nAmount == 0)
                    pc.m_CardPieceMgr.Remove(Key(q.m_Data.nCardPieceIdx));
                r.m_Data.Card = AddCard(pc, q.m_Data.nCardPieceIdx);
            });
            const string ExploreSlotKey = "Shop_BuyItem_ExploreSlot";
            // A ShopInfoz row bought with its buy type: deck slots 3-5 and explore slots open, others give the item (used at once when asked).
            On<MSGCM_SHOP_BUY_ITEM, MSGSM_SHOP_BUY_ITEM>((q, r) =>
            {
                _PCInfo pc = Account();
                Dictionary<string, object> shop = Row("ShopInfoz", q.m_Data.nShopInfoIdx);
                int idx = q.m_Data.nShopInfoIdx;
                int deckSlot = idx == ShopGameData.DeckSlotIdx3 ? 3 : idx == ShopGameData.DeckSlotIdx4 ? 4 : idx == ShopGameData.DeckSlotIdx5 ? 5 : 0;
                // An explore slot row ("Shop_BuyItem_ExploreSlotN") opens slot N, the next one.
                string key = shop != null ? shop["szitemname_key"] as string : null;
                int exploreSlot = key != null && key.StartsWith(ExploreSlotKey) ? int.Parse(key.Substring(ExploreSlotKey.Length)) : 0;
                if (shop == null || Int(shop, "nused") == 0 || deckSlot > 0 && pc.m_Data.nDeckSlot != deckSlot - 1
                    || exploreSlot > 0 && pc.m_Data.nExploreSlot != exploreSlot - 1)
                    throw new ServerError(Refused);
                Pay(pc, Int(shop, "nbuytype"), Int(shop, "nbuyvalue"));
                if (deckSlot > 0)
                    pc.m_Data.nDeckSlot = deckSlot;
                else if (exploreSlot > 0)
                    pc.m_Data.nExploreSlot = exploreSlot;
                else if (q.m_Data.bIsUseItem)
                    Apply(pc, Int(shop, "niteminfoidx"), Int(shop, "namount"));
                else
                    AddItem(pc, Int(shop, "niteminfoidx"), Int(shop, "namount"));
            });
            // A GhemInfoz row: its nbuyvalue in cash for its namount of ghem.
            On<MSGCM_Shop_Buy_Ghem, MSGSM_Shop_Buy_Ghem>((q, r) =>
            {
                _PCInfo pc = Account();
                Dictionary<string, object> ghem = Row("GhemInfoz", q.m_Data.nIdx);
                if (ghem == null)
                    throw new ServerError(Refused);
                Pay(pc, GachaGameData.BuyTypeCash, Int(ghem, "nbuyvalue"));
                pc.m_Data.nGhem += Int(ghem, "namount");
            });
            // Cards drawn from the gacha for its cost: eleven for the eleven-draw gachas (GachaGameData 11 and 12), else one.
            On<MSGCM_SHOP_BUY_GOTCHA, MSGSM_SHOP_BUY_GOTCHA>((q, r) =>
            {
                _PCInfo pc = Account();
                Dictionary<string, object> gacha = Row("GachaInfoz", q.m_Data.nGachaIdx);
                if (gacha == null)
                    throw new ServerError(Refused);
                if (Int(gacha, "nbuytype") == 0)
                    TakeItem(pc, Int(gacha, "niteminfozidx"), Int(gacha, "nbuycost"));
                else
                    Pay(pc, Int(gacha, "nbuytype"), Int(gacha, "nbuycost"));
                if (Int(gacha, "nbuytype") == GachaGameData.BuyTypeFP) pc.m_Data.Daily_nTotal_FPGacha++;
                else pc.m_Data.Daily_nTotal_PremiumGacha++;
                r.m_Data.Cardz = Draw(pc, q.m_Data.nGachaIdx, q.m_Data.nGachaIdx == 11 || q.m_Data.nGachaIdx == 12 ? 11 : 1);
                if (r.m_Data.Cardz.Count > 0)
                    SystemLine(pc, 1, c => c.nCardIdx = r.m_Data.Cardz.Select(d => d.nPlayerCardInfoIdx).OrderByDescending(i => Int(Row("PlayingCardInfoz", i), "nstar")).First());
            });
            On<MSGCM_Check_IAP, MSGSM_Check_IAP>((q, r) =>
            {
                if (Int(Row("IAPInfoz", q.m_Data.nIAPInfoIdx), "nused") == 0)
                    throw new ServerError(Refused);
            });
            // A receipt counts once (55); cash products add nvalue + nbonusvalue cash, others are kept as bought packages; VIP points grow by nvalue.
            On<MSGCM_IAP, MSGSM_IAP>((q, r) =>
            {
                _PCInfo pc = Account();
                Dictionary<string, object> iap = Row("IAPInfoz", q.m_Data.nIAPInfoIdx);
                if (iap == null || string.IsNullOrEmpty(q.m_Data.szRecipt))
                    throw new ServerError(Refused);
                if (!receipts.Add(q.m_Data.szRecipt))
                    throw new ServerError(55);
                int type = Int(iap, "nitemtype"), value = Int(iap, "nvalue") + Int(iap, "nbonusvalue");
                if (type == ItemGameData.Ghem)
                    pc.m_Data.nGhem += value;
                else
                {
                    pc.m_Data.nCash += value;
                    if (type != ItemGameData.Cash)
                    {
                        _BuyIAPInfo bought = new _BuyIAPInfo();
                        bought.nIAPInfozIdx = q.m_Data.nIAPInfoIdx;
                        bought.nItemType = type;
                        bought.nStartTime = Now();
                        bought.nEndTime = Now() + 30L * 24 * 3600 * 1000;
                        pc.m_BuyIAPInfo[Key(q.m_Data.nIAPInfoIdx)] = bought;
                    }
                }
                pc.m_Data.nVIPPoint += Int(iap, "nvalue");
                Refresh(pc);
            });
            // A known code puts its gift in the gift box once per account (253 after); an unknown code is refused with 256.
            On<MSGCM_Use_Coupon, MSGSM_Use_Coupon>((q, r) =>
            {
                int[] gift;
                if (!Coupons.TryGetValue(q.m_Data.szCouponNum, out gift))
                    throw new ServerError(256);
                if (!usedCoupons.Add(Account()._id + "/" + q.m_Data.szCouponNum))
                    throw new ServerError(253);
                AddGift(Me, gift[0], gift[1], gift[2], q.m_Data.szCouponNum);
            });
            On<MSGCM_Use_Item, MSGSM_Use_Item>((q, r) =>
            {
                TakeItem(Account(), q.m_Data.nItemIdx, q.m_Data.nAmount);
                Apply(Me, q.m_Data.nItemIdx, q.m_Data.nAmount);
            });
            // Cash pieces (the GoldPiece item) or the doubled ghem of a video ad; the reply carries the whole inventory.
            On<MSGCM_ViewMovieAD, MSGSM_ViewMovieAD>((q, r) =>
            {
                _PCInfo pc = Account();
                if (q.m_Data.nType == (int)Video_RewardType.Cash_Piece)
                    AddItem(pc, ItemGameData.GoldPiece, Math.Max(0, q.m_Data.nPoint));
                else if (q.m_Data.nType == (int)Video_RewardType.Ghem_Double)
                    pc.m_Data.nGhem += Math.Max(0, q.m_Data.nGhem);
                else
                    throw new ServerError(Refused);
                r.m_Data.nGhem = pc.m_Data.nGhem;
                r.m_Data.m_Inven = pc.m_Inven;
            });
            On<MSGCM_Gift_Take, MSGSM_Gift_Take>((q, r) =>
            {
                int[] got = new int[2];
                TakeGift(Account(), q.m_Data.nGiftIdx, got, r.m_Data.Cardz);
                r.m_Data.nType = got[0];
                r.m_Data.nAmount = got[1];
                r.m_Data.nGhem = got[0] == 2 ? got[1] : 0;
                if (r.m_Data.Cardz.Count > 0)
                    r.m_Data.Card = r.m_Data.Cardz[0];
            });
            On<MSGCM_All_Gift_Take, MSGSM_All_Gift_Take>((q, r) =>
            {
                foreach (_Gift gift in Account().m_GiftBox.Values.ToList())
                    TakeGift(Me, gift.nIdx, new int[2], new List<_PlayerCard>());
            });
            On<MSGCM_Gift_Del, MSGSM_Gift_Del>((q, r) =>
            {
                if (!Account().m_GiftBox.Remove(Key(q.m_Data.nGiftIdx)))
                    throw new ServerError(Refused);
            });
            // Every gift not kept (bSave) is deleted; the reply lists what is left.
            On<MSGCM_All_Gift_Del, MSGSM_All_Gift_Del>((q, r) =>
            {
                foreach (KeyValuePair<string, _Gift> g in Account().m_GiftBox.ToList())
                {
                    if (!g.Value.bSave)
                        Me.m_GiftBox.Remove(g.Key);
                }
                r.m_Data.m_GiftBox = Me.m_GiftBox;
            });
            On<MSGCM_Gift_Save_On_Off, MSGSM_Gift_Save_On_Off>((q, r) => GiftOf(q.m_Data.nGiftIdx).bSave = q.m_Data.bSave);
            On<MSGCM_Gift_Read, MSGSM_Gift_Read>((q, r) => GiftOf(q.m_Data.nGiftIdx).bRead = true);
            // A reward-box gift gives a card of its box; asked again (bdefault false) it gives a second one, then it is gone.
            On<MSGCM_Gift_RewardBox, MSGSM_Gift_RewardBox>((q, r) =>
            {
                _Gift gift = GiftOf(q.m_Data.nGiftIdx);
                if (gift.nType != (int)RewardType.RewardBox || gift.bApply == q.m_Data.bdefault)
                    throw new ServerError(Refused);
                gift.bApply = true;
                r.m_Data.Card = Grant(Me, (int)RewardType.RewardBox, gift.nRewardItemInfoIdx, 1) ?? r.m_Data.Card;
                r.m_Data.nType = (int)RewardType.Card;
                r.m_Data.nAmount = 1;
                if (!q.m_Data.bdefault)
                    Me.m_GiftBox.Remove(Key(gift.nIdx));
            });
        }

        // The next level of a special upgrade, paid before it is given.
        int SpecialUpgrade(int upgradeType, int level)
        {
            Pay(Me, upgradeType == 0 ? GachaGameData.BuyTypeGhem : GachaGameData.BuyTypeCash, upgradeType == 0 ? 100 * level : 10 * level);
            return level + 1;
        }

        _Gift GiftOf(int idx)
        {
            _Gift gift;
            if (!Account().m_GiftBox.TryGetValue(Key(idx), out gift))
                throw new ServerError(Refused);
            return gift;
        }
    }
}
