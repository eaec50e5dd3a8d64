/*
 * Drives one shared modal popup whose layout switches between a plain message, an item purchase,
 * an exit prompt and a video-reward offer. Each variant entry point fills its own widgets, sets
 * __popupType, calls SetPopup(title, desc, ...) and then resets __popupType to Common, so the
 * variant applies to that one layout pass only. SetPopup chooses the visible containers, loads a
 * random illustration, stores the confirm and cancel callbacks and calls ShowPopup, which picks
 * the buttons from whether a confirm callback exists. The Clicked* handlers close the popup first
 * and then run the stored callback, which may open a follow-up popup through the same instance.
 */
using UnityEngine;
using System;

public class CommonPopup : MonoBehaviour
{
    /// <summary>
    /// Parameterless callback type used for both the confirm and the cancel action.
    /// </summary>
    public delegate void OnCallBack();

    /// <summary>
    /// Resolves through CommonUI.Instance, so the first access can find or instantiate the CommonUI
    /// prefab; this class keeps no static reference of its own.
    /// </summary>
    public static CommonPopup Instance
    {
        get
        {
            return CommonUI.Instance.CommonPopup;
        }
    }

    /// <summary>
    /// Selects the layout branch in SetPopup. It matters only during a single SetPopup call,
    /// because every method here that changes it restores Common right afterwards.
    /// </summary>
    public enum PopupType
    {
        Common,
        BuyItem,
        Exit,
        Video,
    } PopupType __popupType = PopupType.Common;

    //UILabel
    public UILabel titleLabel;
    public UILabel descLabel;
    public UILabel closeBtnLabel;
    public UILabel confirmBtnLabel;
    public UILabel cancelBtnLabel;

    public GameObject popupObj;
    public GameObject blackSpriteObj;
    public GameObject confirmBtnObj;
    public GameObject cancelBtnObj;
    public GameObject closeBtnObj;

    public Animation popupAnim;
    public AudioClip popupShowClip;

    public UITexture textureGirl;
    public UILabel itemNameLabel;
    public UISprite itemCostTypeSprite;
    public UILabel itemCostValueLabel;
    public UILabel itemBuyingTextLabel;
    public UILabel itemDescLabel;

    public GameObject exitContain;
    public UILabel exitLabel1;
    public UILabel exitLabel2;

    public LoginEventDayItem exitTomorrow;
    public UILabel exitTomorrowLabel;

    /// <summary>
    /// Backing fields for Title and Desc. The property setters also write the labels, so field and
    /// label match only when they are set through the properties.
    /// </summary>
    private string title;
    private string desc;

    /// <summary>
    /// Set on the first Show, so the button labels are refreshed once more the first time the popup
    /// opens, after the refresh in Awake.
    /// </summary>
    private bool isInitialized;

    /// <summary>
    /// onCallback also decides the button layout: ShowPopup shows confirm and cancel when it is
    /// non-null and only the close button otherwise.
    /// </summary>
    public CommonPopup.OnCallBack onCallback;
    public CommonPopup.OnCallBack onCancelCallBack;
    /// <summary>
    /// Holds the callback being run, so the original field can be cleared before the callback is
    /// invoked.
    /// </summary>
    public CommonPopup.OnCallBack tempCallback;

    private bool isShow;
    private bool isShowBlackSprite;
    /// <summary>
    /// True after SetBtnStr replaces the default button text; ClosePopup uses it to put the
    /// localized labels back.
    /// </summary>
    bool strChanged = false;

    //동영상 광고용
    public GameObject Video_Contain;
    public GameObject Video_Effect;
    public GameObject Video_Jam;
    public GameObject Video_Girl;
    public GameObject Video_TextBox;
    public GameObject Video_GoldLine;
    public GameObject Video_Item;
    public UILabel Video_Text;
    public UILabel Video_Reward;

    #region Property
    public string Title
    {
        get
        {
            return this.title;
        }
        set
        {
            title = value;
            titleLabel.text = title;
        }
    }

    public string Desc
    {
        get
        {
            return this.desc;
        }
        set
        {
            desc = value;
            descLabel.text = desc;
        }
    }

    public bool Show
    {
        get
        {
            return this.isShow;
        }
        // This private setter is the only place that activates or deactivates popupObj, switches
        // UI event reception and plays the show animation forward or in reverse.
        private set
        {
            isShow = value;
            popupObj.SetActive(value);
            // Passes false while the popup is open and true once it closes, so the receiver state
            // is always the opposite of visibility.
            GlobalVariables.Instance.SetUIEventReceiver(!value);

            if (isShow)
            {
                if (!isInitialized)
                {
                    isInitialized = true;
                    SetLabel();
                }

                // Only opening plays the sound; closing plays the same clip reversed, with no
                // sound.
                ActiveAnimation.Play(popupAnim, popupAnim.clip.name, AnimationOrTween.Direction.Forward);
                AudioManager.Instance.playSoundEffect(popupShowClip, 1.0f);
            }
            else
                ActiveAnimation.Play(popupAnim, popupAnim.clip.name, AnimationOrTween.Direction.Reverse);
        }
    }
    public bool ShowBlackSprite
    {
        get
        {
            return isShowBlackSprite;
        }
        set
        {
            if (value == true)
                blackSpriteObj.SetActive(value);
            isShowBlackSprite = value;
        }
    }
    #endregion

    #region Unity Method
    /// <summary>
    /// Adds SetLabel under the "CommonPopup" key only when the key is absent, which avoids a
    /// duplicate entry; OnDestroy removes the key again.
    /// </summary>
    void Awake()
    {
        SetLabel();

        if (GlobalVariables.Instance.LabelUpdateDelegate.ContainsKey("CommonPopup") == false)
            GlobalVariables.Instance.LabelUpdateDelegate.Add("CommonPopup", SetLabel);
    }

    /// <summary>
    /// Applies fonts and the localized Cancel, Confirm and Close texts. It clears strChanged
    /// because any custom button text has now been overwritten.
    /// </summary>
    void SetLabel()
    {
        cancelBtnLabel.SetFont();
        confirmBtnLabel.SetFont();
        closeBtnLabel.SetFont();
        cancelBtnLabel.text = LanguageData.UIString(LanguageKey.Common_Cancel_Btn);
        confirmBtnLabel.text = LanguageData.UIString(LanguageKey.Common_Confirm_Btn);
        closeBtnLabel.text = LanguageData.UIString(LanguageKey.Common_Close_Btn);

        strChanged = false;
    }

    protected void OnDestroy()
    {
        // Unregisters the label refresh so that no delegate to this destroyed component stays
        // registered.
        GlobalVariables.Instance.LabelUpdateDelegate.Remove("CommonPopup");
    }
    #endregion

    /// <summary>
    /// Example: ShowInsufficientGhemPopup passes only a cancel callback, so onCallback is null and
    /// only the close button appears.
    /// </summary>
    public void ShowPopup()
    {
        bool isCallBack = true;

        if (onCallback == null)
            isCallBack = false;

        confirmBtnObj.SetActive(isCallBack);
        cancelBtnObj.SetActive(isCallBack);
        closeBtnObj.SetActive(!isCallBack);

        Show = true;
    }

    /// <summary>
    /// Hides the popup first, then restores the default button text only if SetBtnStr changed it,
    /// so custom labels last until the next close.
    /// </summary>
    public void ClosePopup()
    {
        Show = false;

        if (strChanged)
            SetLabel();
    }

    /// <summary>
    /// Overrides both button texts for the current popup; the defaults return in ClosePopup.
    /// </summary>
    public void SetBtnStr(string confirmBtnStr, string cancelBtnStr)
    {
        confirmBtnLabel.text = confirmBtnStr;
        cancelBtnLabel.text = cancelBtnStr;
        strChanged = true;
    }

    /// <summary>
    /// Returns without showing anything if the shop entry or its item is missing, or if the buy
    /// type has no currency sprite. With no error text, confirming sends the purchase behind the
    /// loading spinner and shows a success or failure popup from the reply. With aErrorDesc, the
    /// error replaces the item description and only the close button is offered.
    /// </summary>
    public void SetPopupBuyItem(string aTitle, ShopInfozData aShopInfozData, OnCallBack aSuccessCallBack = null, string aErrorDesc = null)
    {
        if (aShopInfozData == null)
        {
            return;
        }

        ItemInfozData item = GameData.items.GetItem(aShopInfozData.nItemInfoIdx);

        if (item == null)
        {
            return;
        }

        // Only buy types 4, 2 and 5 have a currency sprite; any other value leaves the popup
        // unopened.
        switch (aShopInfozData.nBuyType)
        {
            case 4: // Cash
                itemCostTypeSprite.spriteName = "main_topbg_cash";
                break;
            case 2: // Ghem
                itemCostTypeSprite.spriteName = "main_topbg_ghem";
                break;
            case 5: // FP
                itemCostTypeSprite.spriteName = "ms_fp";
                break;
            default:
                return;
        }

        itemNameLabel.text = LanguageData.UIString(aShopInfozData.szItemName_key);
        // "#,##0" groups thousands and keeps a single zero: 12500 becomes "12,500" and 0 becomes
        // "0".
        itemCostValueLabel.text = aShopInfozData.nBuyValue.ToString("#,##0");
        itemBuyingTextLabel.text = LanguageData.UIString(LanguageKey.Common_BuyPopup_DescLabel);

        itemDescLabel.text = LanguageData.UIString(item.szItemDesc_Key);
        // Set just before SetPopup so that call uses the BuyItem layout; it is reset below once
        // SetPopup returns.
        __popupType = PopupType.BuyItem;
        if (aErrorDesc == null)
        {
            SetPopup(aTitle, string.Empty,
                    () =>   // confirmCallBack
                    {
                        LoadingSpinner.Instance.Show();

                        // The reply arrives after __popupType has already been reset, so the
                        // success and failure popups use the Common layout.
                        NetworkManager.BuyItem(aShopInfozData.nIdx, true, (Protocol p) =>
                        {
                            LoadingSpinner.Instance.Hide();

                            MSGSM_SHOP_BUY_ITEM result = p as MSGSM_SHOP_BUY_ITEM;

                            // Success needs both a reply of type MSGSM_SHOP_BUY_ITEM and a true
                            // header result; any other reply shows the failure text.
                            if ((result != null) && (result.MSGHeader.bResult != false))
                            {
                                // 구매 성공
                                SetPopup(
                                    LanguageData.UIString(LanguageKey.Common_BuySuccess_TitleLabel),            // aTitle
                                    LanguageData.UIString(LanguageKey.Common_BuySuccess_DescLabel),             // aDesc
                                    null,
                                    null
                                    );
                                // The caller's success callback runs after the success popup has
                                // been set up.
                                if (aSuccessCallBack != null)
                                {
                                    aSuccessCallBack();
                                }
                            }
                            else
                            {
                                // 구매 실패
                                SetPopup(
                                    LanguageData.UIString(LanguageKey.Common_BuyFail_TitleLabel),               // aTitle
                                    LanguageData.UIString(LanguageKey.Common_BuyFail_DescLabel),                // aDesc
                                    null,
                                    null
                                    );
                            }
                        });

                    },
                    // cancelCallBack
                    () =>
                    {

                    }
                );
        }
        else
        {
            // Clearing the buying prompt leaves the error text in itemDescLabel as the only body
            // text, and null callbacks give a close-only popup.
            itemBuyingTextLabel.text = string.Empty;
            itemDescLabel.text = aErrorDesc;
            SetPopup(aTitle, string.Empty,
                    null,
                    null
                );
        }

        // Restores the default so that later SetPopup calls, including those from the purchase
        // reply, use the plain layout.
        __popupType = PopupType.Common;

    }

    /// <summary>
    /// Shows the quit prompt together with tomorrow's login reward; confirming quits the
    /// application.
    /// </summary>
    public void SetPopupExit(string aTitle)
    {
        exitLabel1.text = LanguageData.UIString(LanguageKey.Quit_Popup_Desc);
        exitLabel2.text = LanguageData.UIString(LanguageKey.Quit_Popup_Desc2);

        _LoginEventInfo info = null;

        // Takes the entry after LoginEventInfoIdx and wraps to entry 0 when the next index would
        // reach 90. For example, index 88 shows entry 89 and index 89 shows entry 0.
        if (UserData.Instance.LoginEventInfoIdx + 1 < 90)
        {
            info = UserData.Instance.GotLoginEvent[UserData.Instance.LoginEventInfoIdx + 1];
        }
        else
        {
            info = UserData.Instance.GotLoginEvent[0];
        }

        exitTomorrow.Init(info, false);
        exitTomorrowLabel.text = LanguageData.UIString(LanguageKey.LoginEvent_Tomorrow);

        Show = true;

        __popupType = PopupType.Exit;
        SetPopup(aTitle, string.Empty,
                    // confirmCallBack
                    () =>
                    {
                        // Only the confirm path ends the app; the cancel callback is null, so
                        // cancelling just closes the popup.
                        Application.Quit();
                    },
                    // cancelCallBack
                    null
                );
        __popupType = PopupType.Common;

    }
    /// <summary>
    /// reward is formatted into the Reward_Double_Value text and is passed to the ad manager when
    /// the ad is played.
    /// </summary>
    public void SetPopupVideo(int reward)
    {
        //동영상 광고 보상 설정 (개수 전달)
        Video_Text.text = LanguageData.UIString(LanguageKey.Reward_Double_Text);
        Video_Reward.text = string.Format(LanguageData.UIString(LanguageKey.Reward_Double_Value), reward);
        Show = true;

        __popupType = PopupType.Video;
        SetPopup(LanguageData.UIString(LanguageKey.Reward_Double_Title), string.Empty,
                    // confirmCallBack
                    () =>
                    {
                        LoadingSpinner.Instance.Show();

                        // The spinner is shown first and hidden again when no ad is ready.
                        if (VideoAdsManager.Instance.isReady == true)
                        {
                            VideoAdsManager.Instance.ShowVideo_GhemDouble(reward);
                        }
                        else
                        {
                            LoadingSpinner.Instance.Hide();
                        }
                    },
                    // cancelCallBack
                    () =>
                    {
                        // Cancelling notifies the ad manager through VideoAdsCancel.
                        VideoAdsManager.Instance.VideoAdsCancel();
                    }
                );

        __popupType = PopupType.Common;

    }

    /// <summary>
    /// Main entry point: sets the texts, sets container visibility from __popupType, picks an
    /// illustration, stores the callbacks and opens the popup. alignLeft switches the description
    /// from centered to left-aligned.
    /// </summary>
    public void SetPopup(string _title, string _desc,
        OnCallBack _confirmCallback = null, OnCallBack _cancelCallback = null, bool alignLeft = false)
    {
        int cnt = 0;
        Title = _title;
        Desc = _desc;

        int girlIdx = 0;

        // Each branch sets all five widgets explicitly so nothing stays visible from an earlier
        // variant; the video layout is the only one without the illustration.
        switch (__popupType)
        {
            case PopupType.BuyItem:
                textureGirl.gameObject.SetActive(true);
                descLabel.gameObject.SetActive(false);
                itemNameLabel.gameObject.SetActive(true);
                exitContain.SetActive(false);
                Video_Contain.SetActive(false);
                break;
            case PopupType.Exit:
                textureGirl.gameObject.SetActive(true);
                descLabel.gameObject.SetActive(false);
                itemNameLabel.gameObject.SetActive(false);
                exitContain.SetActive(true);
                Video_Contain.SetActive(false);
                break;
            case PopupType.Video:
                textureGirl.gameObject.SetActive(false);
                descLabel.gameObject.SetActive(false);
                itemNameLabel.gameObject.SetActive(false);
                exitContain.SetActive(false);
                Video_Contain.SetActive(true);
                break;
            default:
                textureGirl.gameObject.SetActive(true);
                descLabel.gameObject.SetActive(true);
                itemNameLabel.gameObject.SetActive(false);
                exitContain.SetActive(false);
                Video_Contain.SetActive(false);
                break;
        }

        // Tries up to five random illustration indices in 0..74 (Range's int upper bound is
        // exclusive) and stops at the first one that loads; if all five fail, the texture stays
        // null.
        do
        {
            girlIdx = UnityEngine.Random.Range(0, 75);
            textureGirl.mainTexture = ResourceManager.Instance.LoadIllustIdx(girlIdx);
            cnt++;
        } while (cnt < 5 && textureGirl.mainTexture == null);

        if (alignLeft == true)
            descLabel.alignment = NGUIText.Alignment.Left;
        else
            descLabel.alignment = NGUIText.Alignment.Center;

        // The callbacks must be stored before ShowPopup, because ShowPopup reads onCallback to
        // choose the buttons.
        SetPopup(_confirmCallback, _cancelCallback);
        ShowPopup();
    }

    /// <summary>
    /// Only stores the callbacks; it neither shows the popup nor changes the buttons.
    /// </summary>
    public void SetPopup(OnCallBack _confirmCallback, OnCallBack _cancelCallback)
    {
        onCallback = _confirmCallback;
        onCancelCallBack = _cancelCallback;
    }

    public void ShowInsufficientGhemPopup()
    {
        // Gives a close-only popup whose cancel callback opens the Shop_Ghem trigger popup.
        SetPopup(LanguageData.UIString(LanguageKey.Common_InsufficientGhem_PopupTitle),
                    LanguageData.UIString(LanguageKey.Common_InsufficientGhem_PopupDesc),
                    null,
                    () => TriggerPopupManager.CheckPopupAndShow(TriggerPopupManager.TriggerType.Shop_Ghem, null)
            );
    }

    public void ShowInsufficientCashPopup()
    {
        SetPopup(LanguageData.UIString(LanguageKey.Shop_InsufficientCash_PopupTitle),
                    LanguageData.UIString(LanguageKey.Shop_InsufficientCash_PopupDesc),
                    null,
                    null
            );
    }

    public void ShowInsufficientStaminaPopup()
    {
        // Same pattern as the ghem popup, with the stamina trigger as the cancel action.
        SetPopup(LanguageData.UIString(LanguageKey.MissionStart_Error_StaminaTitle),
                    LanguageData.UIString(LanguageKey.MissionStart_Error_StaminaDesc),
                    null,
                    () => TriggerPopupManager.CheckPopupAndShow(TriggerPopupManager.TriggerType.Stamina, null)
            );
    }

    /// <summary>
    /// Builds left-aligned text listing the nickname, experience, base level, part-time retries and
    /// active use-items with their days left. Highlights use NGUI's [ffff00]…[-] inline color
    /// markup.
    /// </summary>
    public void ShowMyInfoPopup()
    {
        DateTime localDate;

        System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();

        System.DateTime dtNow = System.DateTime.Now;
        // Adds the gap between the device clock and the stored NowDate4STP timestamp to the
        // current time; item end dates are compared against this adjusted moment.
        dtNow += System.DateTime.Now - LAUtils.LocalTimeFromEpoch1000(UserData.Instance.PCInfo.m_Data.NowDate4STP);

        strBuilder.AppendFormat("{0}: [ffff00]{1}[-]\n\n", LanguageData.UIString(LanguageKey.Nickname), UserData.Instance.Nickname);
        // "{1:#,###}" groups thousands, so 1234567 prints as "1,234,567", while an experience of 0
        // prints as an empty string.
        strBuilder.AppendFormat("{0}: [ffff00]{1:#,###}[-]\n\n", LanguageData.UIString(LanguageKey.Rank_Exp), UserData.Instance.Exp);
        strBuilder.AppendFormat("{0}: [ffff00]{1}[-]\n\n", LanguageData.UIString(LanguageKey.OperationBase_Title), string.Format(LanguageData.UIString(LanguageKey.Evolve_Level_Format), UserData.Instance.OperationBaseInfo.Level));
        strBuilder.AppendFormat("{0}: {1}\n\n", LanguageData.UIString(LanguageKey.World_Arbeit_Btn), string.Format(LanguageData.UIString(LanguageKey.Format_RestTry), UserData.Instance.PartTimeReset));

        int p;
        for (p = 0; p < UserData.Instance.UseItemList.Count; p++)
        {
            ItemInfozData stUseItemInfo = GameData.items.GetItem(UserData.Instance.UseItemList[p].Idx);

            localDate = LAUtils.LocalTimeFromEpoch1000(UserData.Instance.UseItemList[p].EndDate);
            // Lists only items whose end time is at or after the adjusted now. TimeSpan.Days
            // truncates, so 3 days 20 hours shows as 3.
            if (localDate >= dtNow)
            {
                TimeSpan itemLeftTime = localDate - dtNow;
                strBuilder.AppendFormat(LanguageData.UIString(LanguageKey.UseItem_Desc), LanguageData.UIString(stUseItemInfo.szItemName_Key), itemLeftTime.Days);
                strBuilder.Append("\n\n");
            }
        }

        SetPopup(LanguageData.UIString(LanguageKey.MyInfo),
                    strBuilder.ToString(),
                    null,
                    null,
                    true
        );
    }

    /// <summary>
    /// Closes the popup first, then clears onCallback before invoking the saved copy. A callback
    /// that opens another popup through SetPopup therefore keeps its new callbacks instead of
    /// having them wiped.
    /// </summary>
    public void ClickedConfirmBtn()
    {
        ClosePopup();

        if (onCallback != null)
        {
            tempCallback = onCallback;
            onCallback = null;
            tempCallback();
        }
    }

    /// <summary>
    /// Uses the same order as the confirm handler, applied to onCancelCallBack.
    /// </summary>
    public void ClickedCancelBtn()
    {
        ClosePopup();

        if (onCancelCallBack != null)
        {
            tempCallback = onCancelCallBack;
            onCancelCallBack = null;
            tempCallback();
        }
    }

    /// <summary>
    /// Sends the purchase directly, with no confirmation popup or loading spinner; only a null
    /// entry or a failed reply produces a popup.
    /// </summary>
    void __ShowTypeBuyItem(ShopInfozData shopInfozData)
    {
        if (shopInfozData == null)
        {
            SetPopup(LanguageData.UIString(LanguageKey.Buy_Package_Fail_Title), LanguageData.UIString(LanguageKey.Buy_Fail_Message), null, null);
            return;
        }

        NetworkManager.BuyItem(shopInfozData.nIdx, true, (Protocol p) =>
        {
            MSGSM_SHOP_BUY_ITEM result = p as MSGSM_SHOP_BUY_ITEM;

            if ((result != null) && (result.MSGHeader.bResult != false))
            {

            }
            else
            {
                SetPopup(LanguageData.UIString(LanguageKey.Buy_Package_Fail_Title), LanguageData.UIString(LanguageKey.Buy_Fail_Message), null, null);
            }
        });
    }

    /// <summary>
    /// Both overloads resolve a ShopInfozData and show the shared failure popup when the shop item
    /// or its entry cannot be found.
    /// </summary>
    public void ShowTypeBuyItem(ShopItem shopItem)
    {
        if (shopItem == null)
        {
            SetPopup(LanguageData.UIString(LanguageKey.Buy_Package_Fail_Title), LanguageData.UIString(LanguageKey.Buy_Fail_Message), null, null);
            return;
        }

        ShopInfozData shopInfozData = GameData.shops.GetShopItem(shopItem.itemIdx);
        if (shopInfozData == null)
        {
            SetPopup(LanguageData.UIString(LanguageKey.Buy_Package_Fail_Title), LanguageData.UIString(LanguageKey.Buy_Fail_Message), null, null);
            return;
        }

        __ShowTypeBuyItem(shopInfozData);
    }

    public void ShowTypeBuyItem(int shopItemIdx)
    {
        ShopInfozData shopInfozData = GameData.shops.GetShopItem(shopItemIdx);
        if (shopInfozData == null)
        {
            SetPopup(LanguageData.UIString(LanguageKey.Buy_Package_Fail_Title), LanguageData.UIString(LanguageKey.Buy_Fail_Message), null, null);
            return;
        }

        __ShowTypeBuyItem(shopInfozData);
    }
}
