using UnityEngine;
using System.Collections;

public class CashShopHelper : MonoBehaviour {

    private static CashShopHelper instance;
    public static CashShopHelper Instance { get { return instance; } }

    private IAPInfozData iapInfozData;

    public delegate void OnCallBack();
    public OnCallBack onCallback;

    #region StoreProcess
    private bool checkIAP = true;
    private bool checkIAPResult = true;
    #endregion

    void Awake () {
        instance = this;

        DontDestroyOnLoad(gameObject);
    }

    void Start () {
        DebugEx.Log ("CashShopHelper::Start()");

#if UNITY_EDITOR || UNITY_ANDROID
        DebugEx.Log("No editor region in CashShopHelper::Start()");

        IAPManager manager = IAPManager.Instance;
        if (manager != null) {
            DebugEx.Log ("Try to initialize IAPManager.");
            manager.Init ();
        } else {
            manager = IAPManager.Instance;
            if (manager != null) {
                DebugEx.Log ("Try to initialize IAPManager.");
                manager.Init ();
            } else {
                DebugEx.Log ("Error: cannot initialize IAPManager.");
            }
        }
#endif
	}
    
    void Update () {
		
	}

	public IEnumerator CheckPurchasing()
	{
        DebugEx.Log ("CheckPurchasing");

		LoadingSpinner.Instance.Show();

		yield return null;

		IAPManager.Instance.QueryInventory(GameData.IAPGoogleStores.GetProductList().ToArray(),
			new IAPManager.queryInventorySuccessDel((delegatePurchases, delegateShuk)=>{
                
                DebugEx.Log ("QueryInventory Success");
				if(delegatePurchases.Count > 0)
				{
					int idx = GameData.IAPGoogleStores.GetIndexFromProductCode(delegatePurchases[0].productId);
					IAPInfozData iapInfozData = GameData.iaps.GetIAPInfozData(idx);

					// 소비성 재화 소모.
					IAPManager.Instance.ConsumeProduct(delegatePurchases[0].productId,
						new IAPManager.consumeSuccessDel((delegateConsumeSuccess)=>{
                            DebugEx.Log("Consume Success");
						}),
						new IAPManager.consumeFailDel((delegateConsumeFail)=>{
                            DebugEx.Log("Consume Fail");
					}));

					// 재화 반영.
					NetworkManager.BuyIAPAndroid(iapInfozData.nIdx, iapInfozData.nValue, 
                        delegatePurchases[0].signature,
						delegatePurchases[0].originalJson, 
						(Protocol p)=>{
                        MSGSM_IAP msgSM_IAP = p as MSGSM_IAP;
                        if (msgSM_IAP == null || !msgSM_IAP.MSGHeader.bResult) {
                            DebugEx.Log("CheckPurchasing : MSGSM_IAP Fail");
                        } else {
                            DebugEx.Log("CheckPurchasing : MSGSM_IAP Success");
                        }
                        });

					AnalyticsManager.BuyIAP(iapInfozData.szItemName);

					if(iapInfozData.nItemType == 3)
					CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Shop_BuyCash_PopupTitle),
						LanguageData.UIString(LanguageKey.Shop_BuyCash_ResultDesc),
						null, 
						null,
						false
						);
					else
					CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Buy_Package_1),
						LanguageData.UIString(LanguageKey.Buy_Success_Message),
						null, 
						null,
						false
						);
					}
				else
                    DebugEx.Log("Consume BuyIAPAndroid Fail");
			}),
			new IAPManager.queryInventoryFailDel((delegateFail)=>{
                DebugEx.Log("QueryInventory Fail");
			}));

		LoadingSpinner.Instance.Hide();

		yield return null;
	}

    private void BuyIAP (bool byPass = false)
    {
         LoadingSpinner.Instance.Show ();

        DebugEx.Log("BuyIAP");

        if (!byPass) {
            checkIAP = true;
            checkIAPResult = true;
        }
        StartCoroutine (Purchase (byPass));
    }

    public void BuyIAP (IAPInfozData infozData)
    {
        if(infozData == null)
            return;

        iapInfozData = infozData;
        
        // 체크 구매 선행.
        NetworkManager.CheckIAP (iapInfozData.nIdx, (Protocol p)=>{

            DebugEx.Log("CheckIAP");
            
            MSGSM_Check_IAP msgSMCheckIAP = p as MSGSM_Check_IAP;

            if (msgSMCheckIAP == null) {
                LoadingSpinner.Instance.Hide ();
                CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Buy_Package_Fail_Title),
                                               LanguageData.UIString(LanguageKey.Shop_Faile_StartPackage),
                                               null, 
                                               null,
                                               false
                                               );
                    DebugEx.Log("CheckIAP error 1");
                    checkIAPResult = false;
                    checkIAP = true;
                return;
            }

            if (!msgSMCheckIAP.MSGHeader.bResult) {
                LoadingSpinner.Instance.Hide ();
                CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Buy_Package_Fail_Title),
                                               LanguageData.UIString(LanguageKey.Shop_Faile_StartPackage),
                                               null, 
                                               null,
                                               false
                                               );
                    DebugEx.Log("CheckIAP error 2");
                    checkIAPResult = false;
                    checkIAP = true;
                return;
            }

            checkIAPResult = true;
            checkIAP = true;

            DebugEx.Log("CheckIAP pass");
        });

        checkIAP = false;
        checkIAPResult = false;

        StartCoroutine (Purchase (true));
    }

    private IEnumerator Purchase(bool byPass)
    {
        DebugEx.Log ("Purchase() Pass 1");

        if (byPass == false) {
            NetworkManager.PushSendState (false);

            while (NetworkManager.Instance.waitingRecv) {
                yield return null;
            }
        }

        while (!checkIAP) {
            yield return null;
        }

        if (!checkIAPResult) {
            yield break;
        }

        DebugEx.Log ("Purchase() Pass 2");
        DebugEx.Log ("Purchase(): " + iapInfozData.nIdx.ToString());

        IAPManager.Instance.PurchaseProduct (iapInfozData.nIdx,
            new IAPManager.purchaseSuccessdDel ((delegatePurchaseSuccess) => {
         
            NetworkManager.PopAllSendState ();

            LoadingSpinner.Instance.Show ();
            // 구입 기록 & 게임 재화 상향.
            NetworkManager.BuyIAPAndroid (iapInfozData.nIdx, iapInfozData.nValue, delegatePurchaseSuccess.signature, delegatePurchaseSuccess.originalJson, (Protocol p) => {

                MSGSM_IAP msgSMIAP = p as MSGSM_IAP;

                if (msgSMIAP == null || !msgSMIAP.MSGHeader.bResult) {
                    if (iapInfozData.nItemType == 3) {
                    CommonPopup.Instance.SetPopup (LanguageData.UIString (LanguageKey.Error_Title),
                        LanguageData.UIString (LanguageKey.Shop_BuyCashNetworkError_Desc),
                        null,
                        null,
                        false);
                    } else {
                    CommonPopup.Instance.SetPopup (LanguageData.UIString (LanguageKey.Error_Title),
                        LanguageData.UIString (LanguageKey.Shop_Faile_StartPackage),
                        null,
                        null,
                        false);
                    }
                } else {

                    if (msgSMIAP.m_Data.szCouponNum != string.Empty) {
                    CommonPopup.Instance.SetPopup (LanguageData.UIString (LanguageKey.Coupon),
                        string.Format (LanguageData.UIString (LanguageKey.FriendCoupon_Desc), msgSMIAP.m_Data.szCouponNum),
                        null,
                        null,
                        false);
                    } else {
                        // 소비성 재화 소모.
                        IAPManager.Instance.ConsumeProduct(delegatePurchaseSuccess.productId,
                            new IAPManager.consumeSuccessDel((delegateConsumeSuccess)=>{
                            DebugEx.Log("Consume Success");
                            }),
                            new IAPManager.consumeFailDel((delegateConsumeFail)=>{
                            DebugEx.Log("Consume Fail");
                            }));

                        // 구매 완료 팝업.
                        if(iapInfozData.nItemType == 3)
                        CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Shop_BuyCash_PopupTitle),
                            LanguageData.UIString(LanguageKey.Shop_BuyCash_ResultDesc), 
                            null, 
                            null,
                            false);
                        else
                        CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Buy_Package_1),
                            LanguageData.UIString(LanguageKey.Buy_Success_Message), 
                            null, 
                            null,
                            false);
                    }

                    // Analytics
                    AnalyticsManager.BuyIAP (iapInfozData.szItemName);
                }

                LoadingSpinner.Instance.Hide ();
            });
        }),
            new IAPManager.purchaseFailDel((delegatePurchaseFail) => {

            }));

        yield return null;
    }
}
