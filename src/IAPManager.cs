/*
 * Wraps the Google in-app billing plugin in one component that persists across scenes. Init
 * subscribes its private handlers to the plugin's static events and starts billing. Each public
 * request (query, purchase or consume) stores the caller's success and fail callbacks in fields
 * and issues the plugin call. When the plugin raises the matching event, its handler invokes the
 * stored callback and then clears both callbacks of that kind. Only one callback pair per kind is
 * held, so a second request of the same kind made before the first answers replaces the first
 * one's callbacks.
 */
using UnityEngine;
using System.Collections.Generic;
using Prime31;

public class IAPManager : MonoBehaviour {
	/// <summary>
	/// Cached singleton reference, set by Awake or lazily by the Instance getter.
	/// </summary>
	private static IAPManager instance;
	
	private static readonly string key = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";

	/// <summary>
	/// Callback pairs for the single outstanding request of each kind; the matching event handler
	/// clears each pair after use.
	/// </summary>
	private purchaseSuccessdDel purchaseSuccess;
	private purchaseFailDel purchaseFail;
	private consumeSuccessDel consumeSuccess;
	private consumeFailDel consumeFail;

	private queryInventorySuccessDel querySuccess;
	private queryInventoryFailDel queryFail;

	private Dictionary<string,int> productPrice = new Dictionary<string, int>();

	/// <summary>
	/// Set when CheckRemainProduct starts, so any later call returns immediately.
	/// </summary>
	private bool bCheckRemain;

    /// <summary>
    /// Guards Init so the handlers are added only once; adding them twice would run every handler,
    /// and so every stored callback, twice per event.
    /// </summary>
    private bool initialized = false;

	// Public Static Instance
	public static IAPManager Instance {
		// Finds an IAPManager already in the scene or creates a GameObject carrying one, so
		// callers always get an instance; the new component's Awake then runs Init.
		get { 
			if (instance == null) {
				IAPManager obj = GameObject.FindObjectOfType<IAPManager>();
				if (obj == null) {
					GameObject go = new GameObject("IAPManager");
					obj = go.AddComponent<IAPManager>();
				}
				instance = obj;
			}
			return instance;
		}
	}

    private void Awake() {
		if (instance == null)
			instance = this;
		// Keeps the manager across scene loads, so plugin events that arrive after a scene change
		// still reach these handlers and the stored callbacks.
		DontDestroyOnLoad(this);
		DontDestroyOnLoad(this.gameObject);
		
		Init();
	}

	// 특정 Google Product의 가격을 리턴한다.
	public int GetPrice(string productId)
	{
		// An unknown product id gives -1; for example, GetPrice("x") with no "x" entry returns -1.
		if(productPrice.ContainsKey (productId))
			return productPrice[productId];

		return -1;
	}
    
	//========================================================================================
	#region Init
    public void Init() {
        if (!initialized) {
            // listen for events to find out what's going on
            GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
            GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
            GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
            GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
            GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
            GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
            GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
            GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
            GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;

            // Google  상점
            GoogleIAB.init(key);

            // The billing outcome arrives through billingSupportedEvent or
            // billingNotSupportedEvent, and both of those only log.
            initialized = true;
        }
	}
	#endregion
	//========================================================================================
	
	#region PlayerPrefs
	//====================================================================================
	
	public void CheckRemainProduct() {
		if (bCheckRemain)
			return;
		bCheckRemain = true;
		// The spinner stays up until a branch below hides it: no purchases found, a query failure,
		// a server rejection, or the end of the server reply handler.
		LoadingSpinner.Instance.Show();

		QueryInventory(
			GameData.IAPGoogleStores.GetProductList().ToArray(),
			delegate(List<GooglePurchase> delegatePurchases, List<GoogleSkuInfo> delegateShuk) {
			// Only the first returned purchase is handled. Its product id is mapped to a store
			// index and then to item data, which is sent to the server with the purchase signature
			// and raw JSON.
			if(delegatePurchases.Count > 0) {
				int idx = GameData.IAPGoogleStores.GetIndexFromProductCode(delegatePurchases[0].productId);
				IAPInfozData data = GameData.iaps.GetIAPInfozData(idx);
				NetworkManager.BuyIAPAndroid(
					data.nIdx,
					data.nValue, 
					delegatePurchases[0].signature,
					delegatePurchases[0].originalJson,
					delegate(Protocol p) { 
						MSGSM_IAP retMsg = p as MSGSM_IAP;
						// A null or failed server reply hides the spinner and returns before any
						// consume call, so the purchase stays owned.
						if (retMsg == null || retMsg.MSGHeader.bResult == false) {
							LoadingSpinner.Instance.Hide();
							return;
						}

						// A reply that carries a coupon number shows the coupon popup and skips
						// the consume. Otherwise the product is consumed by id, and a cash or
						// package success popup is chosen by the item type.
						if (retMsg.m_Data.szCouponNum != string.Empty) {
							// 친구 쿠폰
							CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Coupon), string.Format(LanguageData.UIString(LanguageKey.FriendCoupon_Desc), retMsg.m_Data.szCouponNum), null, null, false);
						}
						else {
							Instance.ConsumeProduct(
								delegatePurchases[0].productId,
								delegate(GooglePurchase delegateConsumeSuccess) {
									DebugEx.Log ("Consume Success");
								},
								delegate(string delegateConsumeFail) {
									DebugEx.Log ("Consume Fail");
								}
							);
							if(data.nItemType == (int)IAsset.Cash) {
								// 캐쉬 구매
								CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Shop_BuyCash_PopupTitle), LanguageData.UIString(LanguageKey.Shop_BuyCash_ResultDesc), null, null, false);
							}
							else {
								// 패키지 구매
								CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Buy_Package_1), LanguageData.UIString(LanguageKey.Buy_Success_Message), null, null, false);
							}
						}
						// Runs after both the coupon branch and the consume branch.
						AnalyticsManager.BuyIAP(data.szItemName);
						LoadingSpinner.Instance.Hide();
					}
				);
			}else {
				LoadingSpinner.Instance.Hide();
			}
			},delegate(string delegateFail) {
				LoadingSpinner.Instance.Hide();
			}
		);
	}

	public void CheckCurrency() {
		 QueryInventory(
			GameData.IAPGoogleStores.GetProductList().ToArray(),
			delegate(List<GooglePurchase> delegatePurchases, List<GoogleSkuInfo> delegateShuk) {
				DebugEx.Log("-------------- Get Currency");

				// The currency is initialised once, from the first SKU's currency code.
				if(GameData.IAPCurrency2.isInit == false) {
					DebugEx.LogF("sku Data : {0}", delegateShuk[0].ToString());
					GameData.IAPCurrency2.Initialize(delegateShuk[0].priceCurrencyCode);
					DebugEx.LogF("CurrencyCode : {0}", delegateShuk[0].priceCurrencyCode);
				}
				
			}, delegate(string delegateFail) {
				LoadingSpinner.Instance.Hide();
			});
	}
	#endregion
	
	//========================================================================================
	#region google

	public delegate void queryInventorySuccessDel(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus);
	public delegate void queryInventoryFailDel(string error);
	
	public delegate void purchaseSuccessdDel(GooglePurchase purchase);
	public delegate void purchaseFailDel(string error);
	
	public delegate void consumeSuccessDel(GooglePurchase purchase);
	public delegate void consumeFailDel(string error);

	/// <summary>
	/// The query is issued before the callbacks are stored, so this relies on the result event
	/// arriving later rather than during the queryInventory call.
	/// </summary>
	public void QueryInventory(string[] skus, queryInventorySuccessDel success, queryInventoryFailDel fail) {
		GoogleIAB.queryInventory(skus);
		querySuccess = success;
		queryFail = fail;
	}

	public void ConsumeProduct(string szProduct, consumeSuccessDel delegateSuccess, consumeFailDel delegateFail) {
		// Callbacks are stored before the plugin call, so they are already in place when the
		// consume event fires.
		consumeSuccess = delegateSuccess;
		consumeFail = delegateFail;
		GoogleIAB.consumeProduct(szProduct);
	}

	// idx -- 인덱스 번호
	public void PurchaseProduct(int idx, purchaseSuccessdDel delegateSuccess, purchaseFailDel delegateFail) {
		// Maps the store index to a product code. An empty code shows an error popup ending in -1
		// and returns without calling the plugin or either callback, which leaves the stored pair
		// set until a later purchase event.
		string code = GameData.IAPGoogleStores.GetProductCode(idx);

		purchaseSuccess = delegateSuccess;
		purchaseFail = delegateFail;

		if(code == string.Empty) {
			CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Error_Title), LanguageData.UIString(LanguageKey.AndroidIAP_Error_Purchase) + "\n" + -1, null, null, false);
			return;
		}

		GoogleIAB.purchaseProduct(code);
	}

	public void ConsumeProduct(int idx, consumeSuccessDel success, consumeFailDel fail) {
		string code = string.Empty;

		GoogleIAB.consumeProduct(code);
		consumeSuccess = success;
		consumeFail = fail;
	}
	
	// Delegate Codes
	void billingSupportedEvent() {
		DebugEx.Log("billingSupportedEvent");
	}
	
	
	void billingNotSupportedEvent(string error) {
		DebugEx.Log("billingNotSupportedEvent: " + error);
	}
	
	/// <summary>
	/// Logs the counts and the SKU JSON, then passes both lists to the stored success callback.
	/// Both query callbacks are cleared whether or not one was set.
	/// </summary>
	void queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) {
		DebugEx.Log("queryInventorySucceededEvent. total purchases: " + purchases.Count + ", total skus: " + skus.Count);
		DebugEx.LogF("JSON : {0}", skus.toJson());
		DebugEx.LogF("String : {0}", skus.ToString());
		if(querySuccess != null) {
			querySuccess(purchases, skus);
		}
		querySuccess = null;
		queryFail = null;
	}
	
	
	void queryInventoryFailedEvent(string error) {
		DebugEx.Log("queryInventoryFailedEvent: " + error);
		if(queryFail != null) {
			queryFail(error);
		}
		querySuccess = null;
		queryFail = null;
	}

	
	/// <summary>
	/// Only logs; the purchase callbacks run from purchaseSucceededEvent and purchaseFailedEvent.
	/// </summary>
	void purchaseCompleteAwaitingVerificationEvent(string purchaseData, string signature) {
		DebugEx.Log("purchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature);
	}
	
	
	void purchaseSucceededEvent(GooglePurchase purchase) {
		DebugEx.Log("purchaseSucceededEvent: " + purchase);
		if(purchaseSuccess != null) {
			purchaseSuccess(purchase);
		}
		purchaseSuccess = null;
		purchaseFail = null;
	}
	
	
	/// <summary>
	/// The numeric response is only logged; the fail callback receives the error text alone.
	/// </summary>
	void purchaseFailedEvent(string error, int response) {
		DebugEx.Log("purchaseFailedEvent error : " + error + " response : " + response.ToString());
		if(purchaseFail != null) {
			purchaseFail(error);
		}
		purchaseSuccess = null;
		purchaseFail = null;
	}
	
	
	void consumePurchaseSucceededEvent(GooglePurchase purchase) {
		DebugEx.Log("consumePurchaseSucceededEvent: " + purchase);
		if(consumeSuccess != null) {
			consumeSuccess(purchase);
		}
		consumeSuccess = null;
		consumeFail = null;
	}
	
	
	/// <summary>
	/// Clearing both consume callbacks here and in the success handler means a later event with no
	/// new request invokes nothing.
	/// </summary>
	void consumePurchaseFailedEvent(string error) {
		DebugEx.Log("consumePurchaseFailedEvent: " + error);
		if(consumeFail != null) {
			consumeFail(error);
		}
		consumeSuccess = null;
		consumeFail = null;
	}
	#endregion
	//========================================================================================
}
