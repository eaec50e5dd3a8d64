/*
 * Shows one cash purchase offer: amount and bonus, price, a pack sprite chosen by offer index, and
 * an optional animated tag. Its confirm popup passes the offer to CashShopHelper for in-app
 * purchase. Init stores the offer and sets the helper's completion callback. OnClicked reads the
 * stored offer, so Init must run first.
 */
using UnityEngine;
using System.Collections;

public class ShopCashItem : cUIScrollListBase {
    public UILabel CashLabel;
    public UILabel CashBonusLabel;
    public UILabel PriceLabel;
    public UISprite CashSprite;
    public AudioClip cautionClip;
    public UISprite TagSprite;
    public UISpriteAnimation TagSpriteAnimation;
    public UILabel TagLabel_New;
    public UILabel TagLabel_Hot;
    public UILabel TagLabel_Sale;
    public UILabel TagLabel_Bonus;

    /// <summary>
    /// Pack sizes used to pick the sprite, indexed from the end of the array as described in Init.
    /// </summary>
    int[] cashChunks = new int[] { 1, 6, 15, 30, 50, 100 };

    IAPInfozData __iapData;

    static ShopCashItem instance;
    public static ShopCashItem Instance
    {
        get
        {
            if (instance == null)
                instance = new ShopCashItem();

            return instance;
        }
    }

    public delegate void OnCallBack();


    string spriteName(int value)
    {
        return string.Format("ms_item_cash{0}", value);
    }

    public void Init(IAPInfozData iapData, CashShopHelper.OnCallBack callback)
    {
        __iapData = iapData;
        // The callback is set on CashShopHelper before the null check, so even a null offer
        // replaces it.
        CashShopHelper.Instance.onCallback = callback;

        if (__iapData == null)
            return;

        // nValue includes the bonus, and the base amount is what remains.
        int cash = __iapData.nValue - __iapData.nBonusValue;

        int bonus = __iapData.nBonusValue;

        // Tag value 5 shows half the base amount in each label, with the bonus added to the
        // second. nValue 120 with nBonusValue 20 gives cash 100 and labels "50" and "+70", or "50"
        // and "+50" with no bonus. Integer division drops an odd remainder, so 101 shows as 50.
        if( __iapData.nTag == 5 )
        {
            CashLabel.text = string.Format("{0:n0}", cash/2);

            if (bonus > 0)
            {
                CashBonusLabel.text = string.Format("+{0:n0}", (cash/2) + bonus);
            }
            else
            {
                CashBonusLabel.text = string.Format("+{0:n0}", cash/2);
            }
        }
        else
        {
            // Otherwise the same offer shows "100" and "+20", and with no bonus the bonus label is
            // blank. The n0 format adds group separators with no decimals.
            CashLabel.text = string.Format("{0:n0}", cash);

            if (bonus > 0)
            {
                CashBonusLabel.text = string.Format("+{0:n0}", bonus);
            }
            else
            {
                CashBonusLabel.text = string.Empty;
            }
        }

        PriceLabel.text = string.Format(LanguageData.UIString(LanguageKey.Shop_Price_Format), __iapData.nNeedCash.ToString("n0"));

        // Higher nIdx picks smaller packs. With six sizes, nIdx 1 gives index 5 (ms_item_cash100)
        // and nIdx 6 gives index 0 (ms_item_cash1). Out-of-range values clamp, so nIdx 0 gives 5
        // and nIdx 9 gives 0.
        int index = Mathf.Clamp(cashChunks.Length - __iapData.nIdx, 0, cashChunks.Length - 1);
        CashSprite.spriteName = spriteName(cashChunks[index]);

        // Tagged offers shrink the amount labels to 30 and 22 and place the tag sprite per type.
        // Nothing hides all tag objects and starts no animation.
        switch (__iapData.nTag)
        {
            case (int)shopTag.Nothing:
                TagSprite.gameObject.SetActive(false);
                TagLabel_Sale.gameObject.SetActive(false);
                TagLabel_Bonus.gameObject.SetActive(false);
                TagLabel_Hot.gameObject.SetActive(false);
                TagLabel_New.gameObject.SetActive(false);
                break;

            case (int)shopTag.Sale:
                CashLabel.fontSize = 30;
                CashBonusLabel.fontSize = 22;
                TagSprite.gameObject.SetActive(true);
                TagSpriteAnimation.namePrefix = "eff_shop_decoration" + (int)shopTag.Sale;
                TagSprite.gameObject.transform.localPosition = new Vector3(-135, -32, 0);
                TagLabel_Sale.gameObject.SetActive(true);
                TagLabel_Bonus.gameObject.SetActive(false);
                TagLabel_Hot.gameObject.SetActive(false);
                TagLabel_New.gameObject.SetActive(false);
                TagLabel_Sale.text = __iapData.nTagValue.ToString() + "%\nOFF";
                StartCoroutine(StartBtnAnimator(1.5f + UnityEngine.Random.Range(0f,0.5f)));
                break;

            case (int)shopTag.Bonus:
                CashLabel.fontSize = 30;
                CashBonusLabel.fontSize = 22;
                TagSprite.gameObject.SetActive(true);
                TagSpriteAnimation.namePrefix = "eff_shop_decoration" + (int)shopTag.Bonus;
                TagSprite.gameObject.transform.localPosition = new Vector3(-60, -45, 0);
                TagLabel_Sale.gameObject.SetActive(false);
                TagLabel_Bonus.gameObject.SetActive(true);
                TagLabel_Hot.gameObject.SetActive(false);
                TagLabel_New.gameObject.SetActive(false);
                TagLabel_Bonus.text = __iapData.nTagValue.ToString() + "%\nBonus";
                StartCoroutine(StartBtnAnimator(2.75f + UnityEngine.Random.Range(0f,0.5f)));
                break;

            case (int)shopTag.Hot:
                CashLabel.fontSize = 30;
                CashBonusLabel.fontSize = 22;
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
                CashLabel.fontSize = 30;
                CashBonusLabel.fontSize = 22;
                TagSpriteAnimation.namePrefix = "eff_shop_decoration" + (int)shopTag.New;
                TagSprite.gameObject.transform.localPosition = new Vector3(-135, 30, 0);
                TagSprite.gameObject.SetActive(true);
                TagLabel_Sale.gameObject.SetActive(false);
                TagLabel_Bonus.gameObject.SetActive(false);
                TagLabel_Hot.gameObject.SetActive(false);
                TagLabel_New.gameObject.SetActive(true);
                TagLabel_New.text = "NEW";
                StartCoroutine(StartBtnAnimator(2.25f + UnityEngine.Random.Range(0f, 0.5f)));
                break;

            case (int)shopTag.OnePlusOne:
                // A positive tag value shows green "1 + 1" over a white percentage with the Hot
                // art at (-60, -45). Zero or less shows a plain "1 + 1" with the New art at (-135,
                // 30). Both wait 2 to 2.5 seconds between plays.
                if (__iapData.nTagValue > 0)
                {
                    CashLabel.fontSize = 30;
                    CashBonusLabel.fontSize = 22;
                    TagSpriteAnimation.namePrefix = "eff_shop_decoration" + (int)shopTag.Hot;
                    TagSprite.gameObject.transform.localPosition = new Vector3(-60, -45, 0);
                    TagSprite.gameObject.SetActive(true);
                    TagLabel_Sale.gameObject.SetActive(false);
                    TagLabel_Bonus.gameObject.SetActive(false);
                    TagLabel_Hot.gameObject.SetActive(true);
                    TagLabel_New.gameObject.SetActive(false);
                    TagLabel_Hot.text = "[88ff44]1 + 1[-]\n[ffffff]+ "+__iapData.nTagValue.ToString()+"%[-]";
                }
                else
                {
                    CashLabel.fontSize = 30;
                    CashBonusLabel.fontSize = 22;
                    TagSpriteAnimation.namePrefix = "eff_shop_decoration" + (int)shopTag.New;
                    TagSprite.gameObject.transform.localPosition = new Vector3(-135, 30, 0);
                    TagSprite.gameObject.SetActive(true);
                    TagLabel_Sale.gameObject.SetActive(false);
                    TagLabel_Bonus.gameObject.SetActive(false);
                    TagLabel_Hot.gameObject.SetActive(false);
                    TagLabel_New.gameObject.SetActive(true);
                    TagLabel_New.text = "[ffffff]1 + 1[-]";
                }
                StartCoroutine(StartBtnAnimator(2.0f + UnityEngine.Random.Range(0f, 0.5f)));
                break;
        }

    }

    public void OnClicked()
    {
        // The caution sound plays before the popup opens. The message gets nNeedCash as {0} and
        // nValue, the total including bonus, as {1}. Cancel does nothing.
        AudioManager.Instance.playSoundEffect(cautionClip, 1f);

        CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Shop_BuyCash_PopupTitle),
                                      string.Format(LanguageData.UIString(LanguageKey.Shop_BuyCash_PopupDesc), __iapData.nNeedCash, __iapData.nValue),
                                      delegate()
                                      {
                                          CashShopHelper.Instance.BuyIAP(__iapData);
                                      }, 
                                      delegate()
                                      {
                                      });
    }

    /// <summary>
    /// Plays the tag animation once and waits each frame until it ends. It then rewinds, pauses on
    /// the first frame and waits time seconds before repeating, until Unity stops the coroutine.
    /// </summary>
    IEnumerator StartBtnAnimator(float time)
    {
        while(true)
        { 
            TagSpriteAnimation.Play();
            while(TagSpriteAnimation.isPlaying)
            {
                yield return null;
            }
            TagSpriteAnimation.ResetToBeginning();
            TagSpriteAnimation.Pause();
            yield return new WaitForSeconds(time);
        }
    }
}
