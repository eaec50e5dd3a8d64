/*
 * Shows one in-game shop entry and handles buying it and long-pressing it. Init fills the price
 * with a cash or gem icon, an optional animated tag, the localized item name, the sprite and the
 * owned count. Init must run first, because SetNum, OnClicked, BuyItem and the long-press check
 * all read shopInfozData. A tap opens a confirm popup whose OK callback is BuyItem, which checks
 * the balance, calls the server and refreshes the count on success. The press and release
 * callbacks drive a per-frame check in Update that opens the info view of whichever shop panel is
 * active.
 */
using UnityEngine;
using System.Collections;

public class IngameShopItem : cUIScrollListBase
{
    /// <summary>
    /// Total pointer movement, in screen pixels, at which a press stops counting toward a long tap.
    /// </summary>
    private static readonly float pressDistMax = 5f;

    /// <summary>
    /// nowPress stays set from press until release or until the long tap fires. pressTime and
    /// pressDist accumulate each frame, and pressPos holds the pointer position sampled last frame.
    /// </summary>
    private bool nowPress;
    private float pressTime;
    private float pressDist;
    private Vector3 pressPos = Vector3.zero;

    public UILabel TitleLabel;
    public UILabel PriceLabel;
    public GameObject GhemObj;
    public GameObject CashObj;
    public GameObject SelectObj;
    public UISprite ItemSprite;
    public ShopInfozData shopInfozData { get; private set; }
    public UISprite TagSprite;
    public UISpriteAnimation TagSpriteAnimation;
    public UILabel TagLabel_New;
    public UILabel TagLabel_Hot;
    public UILabel TagLabel_Sale;
    public UILabel TagLabel_Bonus;
    public UILabel NumLabel;

    private void Update()
    {
        UpdateLongTouch();
    }

    /// <summary>
    /// The sprite name is the lower-cased enum member name with a fixed prefix, so a member named
    /// AbcDef gives "ms_ingameitem_abcdef". An integer with no matching member prints as digits,
    /// giving for example "ms_ingameitem_7".
    /// </summary>
    private string spriteName(IngameItem itemType)
    {
        return string.Format("ms_ingameitem_{0}", itemType.ToString().ToLower());
    }

	public void Init (ShopInfozData shopInfozData)
    {
        // A null argument logs and returns, leaving any earlier data and display untouched.
        if( shopInfozData == null)
        {
            DebugEx.LogError("null infoz");
            return;
        }

        // Stored before any lookup so that SetNum and the click and long-press handlers can read
        // it.
        this.shopInfozData = shopInfozData;

        PriceLabel.text = shopInfozData.nBuyValue.ToString();
		// Buy type 4 shows the cash icon and type 2 the gem icon. OnClicked and BuyItem test the
		// same two values, and any other value hides both icons.
		if ( shopInfozData.nBuyType == 4 )
		{
            CashObj.SetActive(true);
            GhemObj.SetActive(false);
		}
		else if ( shopInfozData.nBuyType == 2 )
		{
            CashObj.SetActive(false);
            GhemObj.SetActive(true);
		}
		else
		{
			DebugEx.LogError("unknown buy type");
            CashObj.SetActive(false);
            GhemObj.SetActive(false);
		}

        // The tag is set before the item lookup, so it still appears when that lookup fails.
        SetTag(shopInfozData);

        ItemInfozData itemInfoz = GameData.items.GetItem(shopInfozData.nItemInfoIdx);

        // When the item entry is missing, the title, sprite and owned count keep their previous
        // values and the long-press state is not reset.
        if (itemInfoz == null)
        {
            DebugEx.LogError("null item infoz data");
            return;
        }

        TitleLabel.text = LanguageData.UIString(itemInfoz.szItemName_Key);

        ItemSprite.spriteName = spriteName((IngameItem)itemInfoz.nItemType);

        SetNum();
        InitLongTouch();
	}

    /// <summary>
    /// Reads the owned count from UserData, so shopInfozData must already be set. BuyItem calls it
    /// again after a successful purchase to refresh the label.
    /// </summary>
    public void SetNum()
    {
        var num = UserData.Instance.GetNumItem(shopInfozData.nItemInfoIdx);
		NumLabel.text = num.ToString();

        // SelectObj marks entries of which the player owns at least one.
        if ( num > 0 )
		{
            SelectObj.SetActive(true);
		}
		else
		{
            SelectObj.SetActive(false);
		}
    }

    /// <summary>
    /// Each case enables only its own label and starts the looping tag animation. The random 0 to
    /// 0.5 second addition staggers the loops so neighbouring entries do not pulse together. A tag
    /// value matching no case leaves the tag objects as they were and starts no animation.
    /// </summary>
    public void SetTag(ShopInfozData shopInfozData)
    {
        switch (shopInfozData.nTag)
        {
            case (int)shopTag.Nothing:
                TagSprite.gameObject.SetActive(false);
                TagLabel_Sale.gameObject.SetActive(false);
                TagLabel_Bonus.gameObject.SetActive(false);
                TagLabel_Hot.gameObject.SetActive(false);
                TagLabel_New.gameObject.SetActive(false);
                break;

            case (int)shopTag.Sale:
                TagSprite.gameObject.SetActive(true);
                TagSpriteAnimation.namePrefix = "eff_shop_decoration" + (int)shopTag.Sale;
                TagLabel_Sale.gameObject.SetActive(true);
                TagLabel_Bonus.gameObject.SetActive(false);
                TagLabel_Hot.gameObject.SetActive(false);
                TagLabel_New.gameObject.SetActive(false);
                TagLabel_Sale.text = shopInfozData.nTagValue.ToString() + "%\nOFF";
                StartCoroutine(StartBtnAnimator(1.5f + UnityEngine.Random.Range(0f, 0.5f)));
                break;

            case (int)shopTag.Bonus:
                TagSprite.gameObject.SetActive(true);
                TagSpriteAnimation.namePrefix = "eff_shop_decoration" + (int)shopTag.Bonus;
                // Bonus and Hot move the tag sprite to (-60, -45), while Sale and New keep its
                // current local position.
                TagSprite.gameObject.transform.localPosition = new Vector3(-60, -45, 0);
                TagLabel_Sale.gameObject.SetActive(false);
                TagLabel_Bonus.gameObject.SetActive(true);
                TagLabel_Hot.gameObject.SetActive(false);
                TagLabel_New.gameObject.SetActive(false);
                TagLabel_Bonus.text = shopInfozData.nTagValue.ToString() + "%\nBonus";
                StartCoroutine(StartBtnAnimator(2.75f + UnityEngine.Random.Range(0f, 0.5f)));
                break;

            case (int)shopTag.Hot:
                TagSprite.gameObject.SetActive(true);
                TagSpriteAnimation.namePrefix = "eff_shop_decoration" + (int)shopTag.Hot;
                TagSprite.gameObject.transform.localPosition = new Vector3(-60, -45, 0);
                TagLabel_Sale.gameObject.SetActive(false);
                TagLabel_Bonus.gameObject.SetActive(false);
                TagLabel_Hot.gameObject.SetActive(true);
                TagLabel_New.gameObject.SetActive(false);
                TagLabel_Hot.text = "HOT";
                StartCoroutine(StartBtnAnimator(2.0f + UnityEngine.Random.Range(0f, 0.5f)));
                break;

            case (int)shopTag.New:
                TagSpriteAnimation.namePrefix = "eff_shop_decoration" + (int)shopTag.New;
                TagSprite.gameObject.SetActive(true);
                TagLabel_Sale.gameObject.SetActive(false);
                TagLabel_Bonus.gameObject.SetActive(false);
                TagLabel_Hot.gameObject.SetActive(false);
                TagLabel_New.gameObject.SetActive(true);
                TagLabel_New.text = "NEW";
                StartCoroutine(StartBtnAnimator(2.25f + UnityEngine.Random.Range(0f, 0.5f)));
                break;

            // One-plus-one reuses the Hot decoration prefix and the Hot label, changing only the
            // text.
            case (int)shopTag.OnePlusOne:
                TagSpriteAnimation.namePrefix = "eff_shop_decoration" + (int)shopTag.Hot;
                TagSprite.gameObject.SetActive(true);
                TagLabel_Sale.gameObject.SetActive(false);
                TagLabel_Bonus.gameObject.SetActive(false);
                TagLabel_Hot.gameObject.SetActive(true);
                TagLabel_New.gameObject.SetActive(false);
                TagLabel_Hot.text = "1 + 1";
                StartCoroutine(StartBtnAnimator(2.0f + UnityEngine.Random.Range(0f, 0.5f)));
                break;
        }
    }

    /// <summary>
    /// Plays the sprite animation once and waits frame by frame until it ends. It then rewinds and
    /// pauses on the first frame and idles for time seconds before repeating. It ends only when
    /// Unity stops the coroutine, as when the object is deactivated or destroyed.
    /// </summary>
    IEnumerator StartBtnAnimator(float time)
    {
        while (true)
        {
            TagSpriteAnimation.Play();
            while (TagSpriteAnimation.isPlaying)
            {
                yield return null;
            }
            TagSpriteAnimation.ResetToBeginning();
            TagSpriteAnimation.Pause();
            yield return new WaitForSeconds(time);
        }
    }

    public void OnClicked()
    {
        if(shopInfozData == null)
        {
            DebugEx.LogError("null infoz");
            return;
        }

        // The message template gets the price as {0} and this localized title as {1}. An unknown
        // buy type logs and shows no popup.
        var title = LanguageData.UIString(shopInfozData.szItemName_key);
        string message = string.Empty;

		if ( shopInfozData.nBuyType == 4 )
		{
            message = LanguageData.UIString(LanguageKey.IngameItem_BuyCash_PopupDesc);
		}
		else if ( shopInfozData.nBuyType == 2 )
		{
            message = LanguageData.UIString(LanguageKey.IngameItem_BuyGhem_PopupDesc);
		}
		else
		{
			DebugEx.LogError("unknown buy type");
			return;
		}

		CommonPopup.Instance.SetPopup( 
			title, 
			string.Format(message, shopInfozData.nBuyValue, title),
            BuyItem,
			null);
    }

    /// <summary>
    /// Runs only as the confirm callback of the popup. Type 4 is checked against UserData.Cash and
    /// type 2 against UserData.Money. A short balance shows the matching popup and returns without
    /// contacting the server.
    /// </summary>
    void BuyItem()
    {
		if ( shopInfozData.nBuyType == 4 )
		{
			if ( UserData.Instance.Cash < shopInfozData.nBuyValue )
			{
                CommonPopup.Instance.ShowInsufficientCashPopup();
				return;
			}
		}
		else if ( shopInfozData.nBuyType == 2 )
		{
			if ( UserData.Instance.Money < shopInfozData.nBuyValue )
			{
                CommonPopup.Instance.ShowInsufficientGhemPopup();
				return;
			}
		}

        // The spinner is shown before the request and hidden first in the callback, whatever the
        // reply.
        LoadingSpinner.Instance.Show();

        NetworkManager.BuyItem(shopInfozData.nIdx, false, delegate (Protocol p)
                {
                    LoadingSpinner.Instance.Hide();

                    // Only a MSGSM_SHOP_BUY_ITEM reply with a true result refreshes the count and
                    // reports analytics. Any other reply only hides the spinner.
                    var rcv = p as MSGSM_SHOP_BUY_ITEM;
                    if (rcv != null)
                    {
                        if (rcv.MSGHeader.bResult == true)
                        {
                            SetNum();
							if ( shopInfozData.nBuyType == 4 )
							{
								AnalyticsManager.BuyByCash(shopInfozData.szItemName);
							}
							else if ( shopInfozData.nBuyType == 2 )
							{
								AnalyticsManager.BuyByGhem(shopInfozData.szItemName);
							}
                        }
                    }
                });
    }

    public void OnPressBtn()
    {
        // Starts measuring from the current pointer position with both counters at zero.
        pressPos = Input.mousePosition;
        nowPress = true;
        pressDist = 0;
		pressTime = 0;
    }

    public void OnReleaseBtn()
    {
        // Releasing cancels a pending long tap.
        nowPress = false;
		pressTime = 0;
        pressDist = 0;
    }

    private void InitLongTouch()
    {
        pressPos = Vector3.zero;
        nowPress = false;
        pressTime = 0;
        pressDist = 0;
    }

    /// <summary>
    /// Each frame, while the press is held and total movement is under pressDistMax, this adds the
    /// frame time and the distance moved since last frame. For example, moves of 2 and then 4
    /// pixels give pressDist 6, and later frames add nothing until the next press. The frame that
    /// crosses the limit still adds time and can trigger the long tap.
    /// </summary>
    private void UpdateLongTouch()
    {
        if (shopInfozData == null)
            return;

        if (nowPress)
        {
            if (pressDist < pressDistMax)
            {
                pressTime += Time.deltaTime;
                pressDist += Vector3.Distance(pressPos, Input.mousePosition);
                pressPos = Input.mousePosition;

                // Opens the info view on whichever of the two shop panels exists and has its UIObj
                // active. Clearing nowPress makes this fire at most once per press.
                if (pressTime > GlobalVariables.LongTapTime)
                {
                    var pvpShopPanel = GameObject.FindObjectOfType<PVPShopPanel>();
                    if (pvpShopPanel != null && pvpShopPanel.UIObj.activeSelf)
                    {
                        pvpShopPanel.ShowInfo(shopInfozData);
                    }

                    var ingameShopPanel = GameObject.FindObjectOfType<IngameShopPanel>();
                    if (ingameShopPanel != null && ingameShopPanel.UIObj.activeSelf)
                    {
                        ingameShopPanel.ShowInfo(shopInfozData);
                    }

                    nowPress = false;
                }
            }
        }
    }
}
