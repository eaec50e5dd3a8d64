// Stand-in for the game server's account side: the game's tables, a new account, stamina, rewards, and the start-chain and home requests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace GameServer
{
    public partial class Server
    {
        /// <summary>
        /// Refusal code for a request that names something the account does not have (the client changes server on it).
        /// </summary>
        public const int Refused = 138;
        public const int NoCash = 5;

        /// <summary>
        /// What a new account starts with; the cards are the first PlayingCardInfoz rows, the first one leads deck 0.
        /// A new account has no cards, as in the game (the element choice gives the starter card); tests may set some.
        /// </summary>
        public int StartGhem = 5000, StartCash = 100, StartFP = 200, StartCards = 0, StartDeckSlots = 2;
        // The exp a new account starts with (its rank follows from it); the game modes open at ranks 10, 15 and 20.
        public int StartExp = 0;
        // Extra cards a new account gets, by PlayingCardInfoz index (the start program's --cards).
        public List<int> StartCardIdxz = new List<int>();
        public int HelperFP = 10;
        /// <summary>
        /// A new account's nickname: empty, as the game's first run expects (the title leads it to the nickname input).
        /// </summary>
        public string StartNickname = "";

        readonly Dictionary<string, int> attendDay = new Dictionary<string, int>();
        readonly Dictionary<string, DateTime> questWeek = new Dictionary<string, DateTime>();
        readonly Dictionary<string, int> receivedFP = new Dictionary<string, int>();
        // When each account last used each helper (helper _id to ms epoch): the helper list's cooldown.
        readonly Dictionary<string, Dictionary<string, long>> helperUses = new Dictionary<string, Dictionary<string, long>>();
        static readonly Dictionary<string, List<Dictionary<string, object>>> tables = new Dictionary<string, List<Dictionary<string, object>>>();
        static readonly Random random = new Random();

        /// <summary>
        /// The rows of one of the client's tables (AssetBundles/Infoz3/name.asset.json beside the game assembly); keys are lower case.
        /// </summary>
        public static List<Dictionary<string, object>> Table(string name)
        {
            lock (tables)
            {
                List<Dictionary<string, object>> rows;
                if (tables.TryGetValue(name, out rows))
                    return rows;
                rows = new List<Dictionary<string, object>>();
                string path = Path.Combine(Path.GetDirectoryName(typeof(Protocol).Assembly.Location), "AssetBundles", "Infoz3", name + ".asset.json");
                if (File.Exists(path))
                {
                    foreach (object row in (IList)((IDictionary)MiniJSON.Json.Deserialize(File.ReadAllText(path)))["dataArray"])
                        rows.Add((Dictionary<string, object>)row);
                }
                return tables[name] = rows;
            }
        }

        public static Dictionary<string, object> Row(string table, int idx, string key = "nidx")
        {
            return Table(table).Find(r => Int(r, key) == idx);
        }

        public static int Int(Dictionary<string, object> row, string key)
        {
            object v;
            return row != null && row.TryGetValue(key, out v) ? Convert.ToInt32(v) : 0;
        }

        static int Global(string key)
        {
            List<Dictionary<string, object>> rows = Table("GlobalInfo");
            return rows.Count == 0 ? 0 : Int(rows[0], key);
        }

        _PCInfo Account()
        {
            if (Me == null)
                throw new ServerError(60);
            return Me;
        }

        static string Key(int idx) { return "nIdx" + idx; }

        void Starter(_PCInfo pc)
        {
            pc.szNickName = StartNickname;
            pc.m_Data.nGhem = StartGhem;
            pc.m_Data.nCash = StartCash;
            pc.m_Data.nFP = StartFP;
            pc.m_Data.nDeckSlot = StartDeckSlots;
            pc.m_Data.nExp = StartExp;
            pc.m_Data.nExploreSlot = 1;
            pc.m_Data.nRaidReset = 1;
            pc.m_Data.nRemainChallengeReset = 1;
            pc.m_Data.nRemainChallengeReset_Cash = 1;
            pc.m_Data.nChallengeTicket = 1;
            pc.m_Data.nLoginEventInfoIdx = -1;
            pc.m_OperationBaseInfo.nLevel = 1;
            pc.m_OperationBaseInfo.OperationBaseTime = Now();
            List<Dictionary<string, object>> cards = Table("PlayingCardInfoz");
            for (int i = 0; i < StartCards && i < cards.Count; i++)
            {
                _PlayerCard card = AddCard(pc, Int(cards[i], "nidx"));
                if (i == 0)
                    SetLeader(pc, card.nIdx);
            }
            foreach (int cardIdx in StartCardIdxz)
                AddCard(pc, cardIdx);
            for (int i = 0; i < 5; i++)
            {
                while (pc.m_PlayerCardIdxDeckz["Deck" + i].Count < 5)
                    pc.m_PlayerCardIdxDeckz["Deck" + i].Add(-1);
            }
            // The gifts of a new account, newest first: the game install's 1000 ghem, 30 cash and 5 bombs, then the
            // first arrivals' reward box.
            int[,] gifts = { { (int)RewardType.Ghem, 0, 1000 }, { (int)RewardType.Cash, 0, 30 }, { (int)RewardType.Item, ItemGameData.IngameBomb, 5 }, { (int)RewardType.RewardBox, 0, 1 } };
            for (int i = 0; i < 4; i++)
            {
                _Gift gift = AddGift(pc, gifts[i, 0], gifts[i, 1], gifts[i, 2], "");
                gift.nSourceIdx = (int)(i < 3 ? GiftType.GameInstall : GiftType.OrderOfArrival);
                gift.RecvDate -= 1 + i;
            }
            Refresh(pc);
            pc.m_Data.nSTP = MaxStamina(pc);
        }

        static void SetLeader(_PCInfo pc, int cardIdx)
        {
            List<int> deck = pc.m_PlayerCardIdxDeckz["Deck0"];
            deck.Remove(cardIdx);
            deck.Insert(0, cardIdx);
            if (deck.Count > 5)
                deck.RemoveAt(deck.Count - 1);
        }

        public static _PlayerCard AddCard(_PCInfo pc, int cardInfoIdx)
        {
            _PlayerCard card = new _PlayerCard();
            foreach (_PlayerCard c in pc.m_PlayerCardInven.Values)
                card.nIdx = Math.Max(card.nIdx, c.nIdx);
            card.nIdx++;
            card.nPlayerCardInfoIdx = cardInfoIdx;
            card.nLuck = Int(Row("PlayingCardInfoz", cardInfoIdx), "ninitluck");
            card.nActiveSkillLevel = 1;
            card.nEvadeSkillLevel = 1;
            // The wingman tables (WingmanName/DescStringInfoz) hold one wingman, 0: each card flies with it, of its element.
            card.m_WingManInfo.nIdx = 0;
            card.m_WingManInfo.nLevel = 1;
            card.m_WingManInfo.nElementalType = Int(Row("PlayingCardInfoz", cardInfoIdx), "nelementaltype");
            pc.m_PlayerCardInven[Key(card.nIdx)] = card;
            _CardBook book = new _CardBook();
            book.nPlayerCardInfoIdx = cardInfoIdx;
            pc.m_CardBookMgr[Key(cardInfoIdx)] = book;
            return card;
        }

        static _PlayerCard CardOf(_PCInfo pc, int idx)
        {
            _PlayerCard card;
            if (!pc.m_PlayerCardInven.TryGetValue(Key(idx), out card))
                throw new ServerError(Refused);
            return card;
        }

        static void RemoveCard(_PCInfo pc, int idx)
        {
            if (CardOf(pc, idx).bLocking)
                throw new ServerError(278);
            pc.m_PlayerCardInven.Remove(Key(idx));
            foreach (List<int> deck in pc.m_PlayerCardIdxDeckz.Values)
            {
                for (int i = 0; i < deck.Count; i++)
                {
                    if (deck[i] == idx)
                        deck[i] = -1;
                }
            }
        }

        // Items are keyed by their ItemInfoz index, which is also their inventory index.
        public static void AddItem(_PCInfo pc, int itemInfoIdx, int amount)
        {
            _UserItemInfo item;
            if (!pc.m_Inven.TryGetValue(Key(itemInfoIdx), out item))
            {
                item = new _UserItemInfo();
                item.nIdx = item.nItemInfoIdx = itemInfoIdx;
                item.StartDate = Now();
                pc.m_Inven[Key(itemInfoIdx)] = item;
            }
            item.nAmount += amount;
            if (item.nAmount <= 0)
                pc.m_Inven.Remove(Key(itemInfoIdx));
        }

        static void TakeItem(_PCInfo pc, int itemIdx, int amount)
        {
            _UserItemInfo item;
            if (amount < 0 || !pc.m_Inven.TryGetValue(Key(itemIdx), out item) || item.nAmount < amount)
                throw new ServerError(Refused);
            AddItem(pc, itemIdx, -amount);
        }

        /// <summary>
        /// Spends cost of a buy type (GachaGameData: 2 ghem, 4 cash, 5 FP); refuses without funds.
        /// </summary>
        static void Pay(_PCInfo pc, int buyType, int cost)
        {
            if (buyType == GachaGameData.BuyTypeCash)
            {
                if (pc.m_Data.nCash < cost)
                    throw new ServerError(NoCash);
                pc.m_Data.nCash -= cost;
            }
            else if (buyType == GachaGameData.BuyTypeFP)
            {
                if (pc.m_Data.nFP < cost)
                    throw new ServerError(271);
                pc.m_Data.nFP -= cost;
            }
            else
            {
                if (pc.m_Data.nGhem < cost)
                    throw new ServerError(Refused);
                pc.m_Data.nGhem -= cost;
                pc.m_Data.nTotal_Ghem += cost;
            }
        }

        /// <summary>
        /// Gives a reward of a reward type (ItemClass: 0 item, 1 card, 2 ghem, 3 reward box, 4 cash, 5 FP); a card is returned.
        /// </summary>
        public static _PlayerCard Grant(_PCInfo pc, int type, int idx, int amount)
        {
            switch (type)
            {
                case (int)RewardType.Item: AddItem(pc, idx, amount); break;
                case (int)RewardType.Card: return AddCard(pc, idx);
                case (int)RewardType.Ghem: pc.m_Data.nGhem += amount; break;
                case (int)RewardType.RewardBox:
                    List<Dictionary<string, object>> box = Table("RewardBoxInfoz").FindAll(r => Int(r, "nrewardboxidx") == idx);
                    return box.Count == 0 ? null : AddCard(pc, Int(box[random.Next(box.Count)], "nplayingcardidx"));
                case (int)RewardType.Cash: pc.m_Data.nCash += amount; break;
                case (int)RewardType.FP: pc.m_Data.nFP += amount; break;
            }
            return null;
        }

        static Dictionary<string, object> RankRow(_PCInfo pc)
        {
            Dictionary<string, object> rank = null;
            foreach (Dictionary<string, object> r in Table("RankInfoz"))
            {
                if (Int(r, "ntotalexp") <= pc.m_Data.nExp)
                    rank = r;
            }
            return rank;
        }

        static int MaxStamina(_PCInfo pc)
        {
            return Int(RankRow(pc), "nmaxstp") + Int(Row("VIPLevelInfoz", pc.m_Data.nVIPLevel, "nviplevel"), "nmaxstp");
        }

        // Rank (level), card and friend limits from the exp, VIP level from the VIP points.
        static void Refresh(_PCInfo pc)
        {
            Dictionary<string, object> rank = RankRow(pc);
            pc.m_Data.nLevel = Math.Max(1, Int(rank, "nrank"));
            pc.m_Data.nMaxHaveCard = Int(rank, "nmaxhavecard");
            pc.m_Data.nMaxHaveBuddy = Int(rank, "nmaxhavebuddy");
            foreach (Dictionary<string, object> vip in Table("VIPLevelInfoz"))
            {
                if (Int(vip, "nneedpoint") <= pc.m_Data.nVIPPoint)
                    pc.m_Data.nVIPLevel = Math.Max(pc.m_Data.nVIPLevel, Int(vip, "nviplevel"));
            }
        }

        // Stamina regenerates nstpcharge every nstpchargetick seconds up to the rank's (plus VIP) maximum.
        static void Stamina(_PCInfo pc)
        {
            long now = Now(), tick = Math.Max(1, Global("nstpchargetick")) * 1000L;
            int max = MaxStamina(pc);
            if (pc.m_Data.nSTP < max)
            {
                long n = (now - pc.m_Data.nSTPTime) / tick;
                pc.m_Data.nSTP = (int)Math.Min(max, pc.m_Data.nSTP + n * Math.Max(1, Global("nstpcharge")));
                pc.m_Data.nSTPTime += n * tick;
            }
            if (pc.m_Data.nSTP >= max)
                pc.m_Data.nSTPTime = now;
            pc.m_Data.NowDate4STP = now;
        }

        static void UseStamina(_PCInfo pc, int amount)
        {
            Stamina(pc);
            if (pc.m_Data.nSTP < amount)
                throw new ServerError(Refused);
            pc.m_Data.nSTP -= amount;
        }

        static void AddExp(_PCInfo pc, int exp)
        {
            pc.m_Data.nExp += exp;
            Refresh(pc);
        }

        static _Gift AddGift(_PCInfo pc, int type, int idx, int amount, string title)
        {
            _Gift gift = new _Gift();
            foreach (_Gift g in pc.m_GiftBox.Values)
                gift.nIdx = Math.Max(gift.nIdx, g.nIdx);
            gift.nIdx++;
            gift.nType = type;
            gift.nRewardItemInfoIdx = idx;
            gift.nRewardItemAmount = amount;
            gift.RecvDate = Now();
            gift.szTitle = gift.szDesc = title;
            pc.m_GiftBox[Key(gift.nIdx)] = gift;
            return gift;
        }

        // The 90-day attendance table: a ghem reward growing over each five days, a card box every fifth day.
        static _LoginEventInfo LoginEvent(int i)
        {
            _LoginEventInfo info = new _LoginEventInfo();
            DateTime day = DateTime.Today.AddDays(i);
            info.nIdx = i;
            info.nYear = day.Year;
            info.nMonth = day.Month;
            info.nDay = day.Day;
            info.nRewardType = i % 5 == 4 ? (int)RewardType.RewardBox : (int)RewardType.Ghem;
            info.nRewardItemAmount = i % 5 == 4 ? 1 : 100 * (i % 5 + 1);
            info.nEff = 1;
            return info;
        }

        // The first login of a day moves the attendance on, puts its reward in the gift box and renews the quests.
        List<_Gift> Attend(_PCInfo pc)
        {
            List<_Gift> gifts = new List<_Gift>();
            int day;
            if (attendDay.TryGetValue(pc._id, out day) && day == DateTime.Today.DayOfYear)
                return gifts;
            attendDay[pc._id] = DateTime.Today.DayOfYear;
            Quests(pc, "Daily", pc.m_DailyAchievementz);
            DateTime week = DateTime.Today.AddDays(-(((int)DateTime.Today.DayOfWeek + 6) % 7)), last;
            if (!questWeek.TryGetValue(pc._id, out last) || last != week)
                Quests(pc, "Weekly", pc.m_WeeklyAchievementz);
            questWeek[pc._id] = week;
            pc.m_Data.nLoginEventInfoIdx = (pc.m_Data.nLoginEventInfoIdx + 1) % 90;
            pc.m_Data.nTotal_Attend++;
            _LoginEventInfo e = LoginEvent(pc.m_Data.nLoginEventInfoIdx);
            gifts.Add(AddGift(pc, e.nRewardType, e.nRewardItemInfoIdx, e.nRewardItemAmount, "Login"));
            return gifts;
        }

        // Today's daily or this (Monday to Sunday) week's weekly quests, as the client's AchievementSchedule dates them: one open
        // entry per row of the quest table, their counters (m_Data's Daily_/Weekly_ fields) from zero.
        static void Quests(_PCInfo pc, string kind, Dictionary<string, _UserDailyWeeklyAchievement> list)
        {
            list.Clear();
            foreach (Dictionary<string, object> row in Table(kind + "AchievementInfoz"))
                list[Key(Int(row, "nidx"))] = new _UserDailyWeeklyAchievement { nIdx = Int(row, "nidx") };
            foreach (System.Reflection.FieldInfo f in pc.m_Data.GetType().GetFields())
            {
                if (f.Name.StartsWith(kind + "_"))
                    f.SetValue(pc.m_Data, 0);
            }
        }

        /// <summary>
        /// Registers a handler typed by its request and reply classes.
        /// </summary>
        protected void On<TRequest, TReply>(Action<TRequest, TReply> handler) where TRequest : Protocol where TReply : Protocol
        {
            Handlers[typeof(TRequest)] = (q, r) => handler((TRequest)q, (TReply)r);
        }

        void AddAccountHandlers()
        {
            On<MSGCM_Change_NickName, MSGSM_Change_NickName>((q, r) =>
            {
                string name = q.m_Data.szNickName.Trim();
                r.m_Data.bOverlap = Accounts.Values.Any(a => a != Me && a.szNickName == name);
                r.m_Data.bProhibition = name.Length == 0;
                if (!r.m_Data.bOverlap && !r.m_Data.bProhibition)
                    Account().szNickName = name;
            });
            // The chosen element's starting card (GlobalInfo n{fire,water,tree}begincardinfoidx4) leads deck 0; card 444 comes
            // with it, the material that the guided tutorial's upgrade step asks for (CardUpgradeSelectMaterialAllPanel). Before
            // it come the free max-level cards that the evolve step takes (CardEvolvePanel.CheckTutorial), one of each star up to
            // the starting card's: card 444 (1 star), card 3 (2 stars).
            On<MSGCM_InitUserInfo, MSGSM_InitUserInfo>((q, r) =>
            {
                string[] keys = { "nfirebegincardinfoidx4", "nwaterbegincardinfoidx4", "ntreebegincardinfoidx4" };
                if (q.m_Data.nInitElement < 0 || q.m_Data.nInitElement >= keys.Length)
                    throw new ServerError(Refused);
                _PlayerCard start = AddCard(Account(), Global(keys[q.m_Data.nInitElement]));
                SetLeader(Me, start.nIdx);
                foreach (int idx in new[] { 444, 3 }.Take(Int(Row("PlayingCardInfoz", start.nPlayerCardInfoIdx), "nstar")))
                    AddCard(Me, idx).nExp = AccExp(Int(Row("PlayingCardInfoz", idx), "nmaxlevel"));
                AddCard(Me, 444);
            });
            On<MSGCM_GM_GetLoginEventInfo, MSGSM_GM_GetLoginEventInfo>((q, r) =>
            {
                for (int i = 0; i < 90; i++)
                    r.m_Data.LoginEventInfo[Key(i)] = LoginEvent(i);
            });
            // FP that friends earned by using this player as a helper since the last ask.
            On<MSGCM_ReceivedFPInfo, MSGSM_ReceivedFPInfo>((q, r) =>
            {
                int fp;
                receivedFP.TryGetValue(Account()._id, out fp);
                receivedFP.Remove(Me._id);
                Me.m_Data.nFP += fp;
                r.m_Data.nReceivedFP = fp;
            });
            // No daily event quests are in the tables: the list is empty.
            On<MSGCM_DailyEventQuestList, MSGSM_DailyEventQuestList>((q, r) => r.m_Data.DailyQuestz.Clear());
            // One supply reward per noperationbasechargetick seconds since the base's time, up to nmaxoperationbaserewardcnt.
            On<MSGCM_GetOperationBase, MSGSM_GetOperationBase>((q, r) =>
            {
                _OperationBaseInfo b = Account().m_OperationBaseInfo;
                long n = (Now() - b.OperationBaseTime) / (Math.Max(1, Global("noperationbasechargetick")) * 1000L);
                b.nNowRewardNum = (int)Math.Min(Global("nmaxoperationbaserewardcnt"), n);
                r.m_Data.m_OperationBaseInfo = b;
            });
        }
    }
}
