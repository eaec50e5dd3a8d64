/*
 * One row of the exploration list. Init rebuilds the row from an ExploreInfozData plus the user's
 * slot count and missions, and picks one of five states. The states are: a slot beyond the next
 * one to buy (locked, price shown), the next slot to buy, a finished mission waiting for its
 * reward, a mission in progress with a countdown and instant-clear price, or a free slot ready to
 * send a card. While a countdown runs, Update calls Init again when the current minute's leftover
 * seconds run out, which keeps the minute label current. The button handlers send start,
 * instant-clear, reward or slot-buy requests, and on success they redraw the row or reset
 * ExplorePanel.
 */
using System;
using UnityEngine;

public class ExploreItem : MonoBehaviour
{
    /// <summary>
    /// Filled with the 1-based slot number, so exploreIdx 2 looks up Shop_BuyItem_ExploreSlot3.
    /// </summary>
    static readonly string BuySlotShopItemNameFormat = "Shop_BuyItem_ExploreSlot{0}";

    public UISprite BGSprite;
    public UILabel TitleLabel;
    public PlayingCardItem cardItem;

    public GameObject SendExploreBtnObj;
    public GameObject RewardBtnObj;
    public GameObject ClearNowBtnObj;
    public GameObject BuySlotBtnObj;
    public GameObject CannotBuySlotBtnObj;
    public GameObject InactiveObj;
    public GameObject RemainTimeObj;
    public GameObject CompleteObj;
    public GameObject[] Stars;

    public UILabel SendExploreBtnLabel;
    public UILabel RewardBtnLabel;
    public UILabel ClearNowCashLabel;
    public UILabel BuySlotCashLabel;
    public UILabel CannotBuySlotCashLabel;
    public UILabel RemainTimeHourLabel;
    public UILabel RemainTimeCenterLabel;
    public UILabel RemainTimeMinuteLabel;
    public UILabel CompleteLabel;

    int BuyPrice;
    int hours;
    int minutes;
    int second;
    /// <summary>
    /// Seconds left until the countdown is redrawn. Any value at or below zero means no redraw is
    /// pending.
    /// </summary>
    float updateTime = -1;

    ExploreInfozData infozData;
    /// <summary>
    /// Shop entry for this row's slot. It is set only when the row is locked or buyable, and
    /// OnClickedBuySlotBtn refuses to act while it is null.
    /// </summary>
    ShopInfozData buySlotShopData;

    void Start()
    {
        SendExploreBtnLabel.text = LanguageData.UIString(LanguageKey.ExploreItem_SendExplore_Label);
        RewardBtnLabel.text = LanguageData.UIString(LanguageKey.ExploreItem_Reward_Label);
        CompleteLabel.text = LanguageData.UIString(LanguageKey.ExploreItem_Complete_Label);
    }

    void Update()
    {
        // Counts down in frame time. On reaching zero it disarms itself before calling Init, which
        // arms it again if the mission is still running.
        if (updateTime > 0)
        {
            updateTime -= Time.deltaTime;
            if (updateTime <= 0)
            {
                updateTime = -1;
                Init(infozData);
            }
        }
    }

    public void Init(ExploreInfozData infozData)
    {
        this.infozData = infozData;

        int nowSlot = UserData.Instance.ExploreSlot;
        
        // Every state object is hidden first, so each Init shows only the set for the current
        // state and nothing left over from an earlier one.
        SendExploreBtnObj.SetActive(false);
        RewardBtnObj.SetActive(false);
        ClearNowBtnObj.SetActive(false);
        BuySlotBtnObj.SetActive(false);
        CannotBuySlotBtnObj.SetActive(false);
        InactiveObj.SetActive(false);
        RemainTimeObj.SetActive(false);
        CompleteObj.SetActive(false);
        cardItem.gameObject.SetActive(false);

        // Shows the first nStar stars. For example, nStar 2 with five star objects lights indices
        // 0 and 1.
        for (int i = 0; i < Stars.Length; ++i)
        {
            if (i < infozData.nStar)
            {
                Stars[i].SetActive(true);
            }
            else
            {
                Stars[i].SetActive(false);
            }
        }

        int exploreIdx = infozData.nIdx;

        // The title key and the shop key both use the 1-based slot number.
        TitleLabel.text = LanguageData.UIString(string.Format(LanguageKey.Explore_Name_x, exploreIdx+1));
        buySlotShopData = null;
        
        // A slot past the next buyable one is shown locked with its price. A missing shop entry
        // shows a price of 0.
        if (exploreIdx > nowSlot)
        {
            CannotBuySlotBtnObj.SetActive(true);
            InactiveObj.SetActive(true);

            string itemKey = string.Format(BuySlotShopItemNameFormat, exploreIdx + 1);
            buySlotShopData = GameData.shops.GetShopItemByItemNameKey(itemKey);
            
            int cashPrice = buySlotShopData != null ? buySlotShopData.nBuyValue : 0;
            
            CannotBuySlotCashLabel.text = cashPrice.ToString();
        }
        else if (exploreIdx == nowSlot)
        {
            // Under the KR area code, only indices below 3 get the buy button. Higher indices show
            // the locked button instead, though their price is still looked up and shown on the
            // buy label.
            if (GlobalVariables.areaCode == AreaCode.KR)
            {
                if (exploreIdx >= 3)
                {
                    CannotBuySlotBtnObj.SetActive(true);
                }
                else
                {
                    BuySlotBtnObj.SetActive(true);
                }
            }
            else
            {
                BuySlotBtnObj.SetActive(true);
            }
            InactiveObj.SetActive(true);

            string itemKey = string.Format(BuySlotShopItemNameFormat, exploreIdx + 1);
            buySlotShopData = GameData.shops.GetShopItemByItemNameKey(itemKey);

            int cashPrice = buySlotShopData != null ? buySlotShopData.nBuyValue : 0;

            BuySlotCashLabel.text = cashPrice.ToString();
        }
        else if (UserData.Instance.ExploreMissions.ContainsKey(exploreIdx))
        {
            // startTime is converted to local time through LAUtils and exploreTime is added as
            // milliseconds. Now is the local clock plus ServerTimeOffset.
            ExploreData data = UserData.Instance.ExploreMissions[exploreIdx];

            DateTime startTime = LAUtils.LocalTimeFromEpoch1000(data.startTime);
            DateTime endTime = startTime + TimeSpan.FromMilliseconds(data.exploreTime);
            DateTime nowTime = DateTime.Now + NetworkManager.ServerTimeOffset;

            UserCardData userCardData = UserData.Instance.GetCard(data.cardInvenIdx);
            // Without the card, the row returns with every state object hidden and the card item
            // off.
            if (userCardData == null)
            {
                DebugEx.LogError("null card data");
                return;
            }

            PlayingCardInfozData cardInfoData = GameData.playingCards.GetPlayingCard(userCardData.cardInfoIdx);

            cardItem.Init(data.cardInvenIdx, cardInfoData, userCardData.exp, userCardData.locking);
            cardItem.gameObject.SetActive(true);

            if (nowTime >= endTime)//complete
            {
                RemainTimeObj.SetActive(true);
                // Time since completion plus one minute. For example, 7h05m20s past the end
                // becomes 7h06m20s, which shows +7 and 06 in yellow. The colours are green under 6
                // hours, yellow from 6 to 11, and red from 12, where the display is capped at +12
                // and 00.
                TimeSpan remainTime = nowTime - endTime + TimeSpan.FromMinutes(1);
                hours = (int)remainTime.TotalHours;
                minutes = remainTime.Minutes;
                second = remainTime.Seconds;

                if (hours < 6)
                {
                    RemainTimeHourLabel.color = Color.green;
                    RemainTimeCenterLabel.color = Color.green;
                    RemainTimeMinuteLabel.color = Color.green;

                    RemainTimeHourLabel.text = "+" + hours.ToString();
                }
                else if (hours >= 6 && hours < 12)
                {
                    RemainTimeHourLabel.color = Color.yellow;
                    RemainTimeCenterLabel.color = Color.yellow;
                    RemainTimeMinuteLabel.color = Color.yellow;

                    RemainTimeHourLabel.text = "+" + hours.ToString();
                }
                else if (hours >= 12)
                {
                    RemainTimeHourLabel.color = Color.red;
                    RemainTimeCenterLabel.color = Color.red;
                    RemainTimeMinuteLabel.color = Color.red;
                    RemainTimeHourLabel.text = "+12";
                    RemainTimeMinuteLabel.text = "00";
                }
                if (hours < 12)
                {
                    RemainTimeMinuteLabel.text = string.Format("{0:00}", minutes);
                }
                RewardBtnObj.SetActive(true);
            }
            else//progress
            {
                ClearNowBtnObj.SetActive(true);
                RemainTimeObj.SetActive(true);

                // Remaining time plus one minute, so the display rounds up. For example, 1h00m30s
                // left shows 1 and 01 and arms updateTime for 31 seconds; after that the minute
                // label drops to 00.
                TimeSpan remainTime = endTime - nowTime + TimeSpan.FromMinutes(1);
                hours = (int)remainTime.TotalHours;
                minutes = remainTime.Minutes;
                second = remainTime.Seconds;

                RemainTimeHourLabel.text = hours.ToString();
                RemainTimeMinuteLabel.text = string.Format("{0:00}", minutes);
                updateTime = second + 1;

                ExploreInfozData exploreData = GameData.explores.GetExplore(exploreIdx);
                // The cost takes the Hours component of the unrounded remaining time, plus one.
                // For example, 2h40m left costs 3 × nQuickCashPerHour.
                int cash = ((endTime - nowTime).Hours+1) * exploreData.nQuickCashPerHour;
                ClearNowCashLabel.text = cash.ToString();
            }
        }
        else //select
        {
            SendExploreBtnObj.SetActive(true);
        }
    }

    /// <summary>
    /// Records which slot is being started and opens the card picker; ExploreCardPanel then passes
    /// the chosen card on.
    /// </summary>
    public void OnClickedExploreStartBtn()
    {
        ExploreTimePanel.SetExplore(infozData.nIdx);
        MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_EXPLORE_CARD);
    }

    /// <summary>
    /// Recomputes the cost from the current time instead of reading the label, and asks for
    /// confirmation. Inside the confirm callback it checks cash, then sends ExploreEnd with true as
    /// its second argument; the reward path passes false.
    /// </summary>
    public void OnClickedExploreClearNowBtn()
    {
        if (UserData.Instance.ExploreMissions.ContainsKey(infozData.nIdx) == false)
        {
            DebugEx.LogError("no explore mission in userdata");
            return;
        }

        ExploreData data = UserData.Instance.ExploreMissions[infozData.nIdx];

        DateTime startTime = LAUtils.LocalTimeFromEpoch1000(data.startTime);
        DateTime endTime = startTime + TimeSpan.FromMilliseconds(data.exploreTime);
        DateTime nowTime = DateTime.Now + NetworkManager.ServerTimeOffset;


        int cash = ((endTime - nowTime).Hours + 1) * infozData.nQuickCashPerHour;

        CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Explore_Popup_Title), string.Format(LanguageData.UIString(LanguageKey.Explore_ClearNowPopup_Dsec), cash),
            () =>
            {
                if (UserData.Instance.Cash < cash)
                {
                    CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Shop_InsufficientCash_PopupTitle),
                        LanguageData.UIString(LanguageKey.Shop_InsufficientCash_PopupDesc),
                        null, null, false);
                    return;
                }

                LoadingSpinner.Instance.Show();
                NetworkManager.ExploreEnd(infozData.nIdx, true, (Protocol p) =>
                {
                    LoadingSpinner.Instance.Hide();
                    MSGSM_Explore_End packet = p as MSGSM_Explore_End;
                    if (packet != null &&
                        packet.MSGHeader.bResult == true)
                    {
                        // cardItem keeps the values Init last gave it, so cardItem.Exp serves as
                        // the earlier exp, set against the card's current exp from UserData.
                        Init(infozData);

                        ExplorePanel explorePanel = GameObject.FindObjectOfType<ExplorePanel>();

                        UserCardData newCardData = UserData.Instance.GetCard(cardItem.Key);
                        if (newCardData == null)
                        {
                            DebugEx.LogError("null user card");
                            return;
                        }

                        explorePanel.ShowResult(cardItem, cardItem.Exp, newCardData.exp);
                    }
                });
            },
            () =>
            {
            }
        , false);
    }

    public void OnClickedExploreRewardBtn()
    {
        // Indexes ExploreMissions directly; this button is only shown in the completed state,
        // where Init found the mission.
        ExploreData data = UserData.Instance.ExploreMissions[infozData.nIdx];

        UserCardData userCardData = UserData.Instance.GetCard(data.cardInvenIdx);
        if (userCardData == null)
        {
            DebugEx.LogError("null card data");
            return;
        }

        int oldExp = userCardData.exp;

        LoadingSpinner.Instance.Show();
        NetworkManager.ExploreEnd(infozData.nIdx, false, (Protocol p) =>
        {
            LoadingSpinner.Instance.Hide();
            MSGSM_Explore_End packet = p as MSGSM_Explore_End;
            if (packet != null && 
                packet.MSGHeader.bResult == true)
            {
                Init(infozData); //다시 그리는 방식으로 처리
                
                ExplorePanel explorePanel = GameObject.FindObjectOfType<ExplorePanel>();

                UserCardData newCardData = UserData.Instance.GetCard(cardItem.Key);
                if (newCardData == null)
                {
                    DebugEx.LogError("null user card");
                    return;
                }

                explorePanel.ShowResult(cardItem, cardItem.Exp, newCardData.exp);
            }
        });
    }

    public void OnClickedBuySlotBtn()
    {
        if (buySlotShopData == null)
        {
            DebugEx.LogError("null shop infoz data");
            return;
        }

        CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Explore_BuySlot_PopupTitle),
        string.Format(LanguageData.UIString(LanguageKey.Explore_BuySlot_PopupDesc), buySlotShopData.nBuyValue),
        () =>
        {
            BuySlot();
        }
        , null, false);
    }

    void BuySlot()
    {
        // Cash is checked again at confirm time before the purchase goes to the server. On
        // success, the whole ExplorePanel is reset rather than just this row, if one exists in the
        // scene.
        if (UserData.Instance.Cash < buySlotShopData.nBuyValue)
        {
            CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Shop_InsufficientCash_PopupTitle), LanguageData.UIString(LanguageKey.Shop_InsufficientCash_PopupDesc), null, null, false);
            return;
        }

        LoadingSpinner.Instance.Show();

        NetworkManager.BuyItem(buySlotShopData.nIdx, true, (Protocol p) =>
        {
            LoadingSpinner.Instance.Hide();
            MSGSM_SHOP_BUY_ITEM packet = p as MSGSM_SHOP_BUY_ITEM;
            if (packet != null && packet.MSGHeader.bResult == true)
            {
                ExplorePanel explorePanel = GameObject.FindObjectOfType<ExplorePanel>();
                if (explorePanel != null)
                {
                    explorePanel.Reset();
                }
            }
        });
    }
}
