// Stand-in for Prime31's Android In-App Billing plug-in: no store behind it, so billing answers unpaid unless a test allows a purchase.
using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace Prime31
{
    public class GooglePurchase
    {
        public string productId;
        public string originalJson;
        public string signature;
    }

    public class GoogleSkuInfo
    {
        public string priceCurrencyCode;
    }

    public static class GoogleIAB
    {
        /// <summary>Set by a test only: purchases then succeed (owned until consumed). Otherwise every purchase fails.</summary>
        public static bool purchaseSucceedsForTest;

        // Products bought and not yet consumed, as the store would keep them.
        private static readonly List<GooglePurchase> owned = new List<GooglePurchase>();

        public static void init(string publicKey)
        {
            // Billing is always reported as supported here, whatever the key. Prime31's plug-in
            // asks the Play Store and can raise billingNotSupportedEvent instead.
            GoogleIABManager.Post(() => GoogleIABManager.billingSupportedEvent?.Invoke());
        }

        /// <summary>Reports the owned purchases among the skus; no store answers with sku details.</summary>
        public static void queryInventory(string[] skus)
        {
            List<GooglePurchase> purchases = owned.FindAll(p => Array.IndexOf(skus, p.productId) >= 0);
            // The sku details list is always empty here. The real plug-in returns the store's
            // details for each sku.
            GoogleIABManager.Post(() => GoogleIABManager.queryInventorySucceededEvent?.Invoke(purchases, new List<GoogleSkuInfo>()));
        }

        public static void purchaseProduct(string sku)
        {
            if (owned.Exists(p => p.productId == sku))
            {
                GoogleIABManager.Post(() => GoogleIABManager.purchaseFailedEvent?.Invoke("Item already owned", 7));
                return;
            }
            if (!purchaseSucceedsForTest)
            {
                // Without the test flag, every purchase fails as a user cancel (code 1). The real
                // plug-in opens the store's purchase dialog instead.
                GoogleIABManager.Post(() => GoogleIABManager.purchaseFailedEvent?.Invoke("User canceled", 1));
                return;
            }
            GooglePurchase purchase = new GooglePurchase();
            purchase.productId = sku;
            purchase.originalJson = JsonConvert.SerializeObject(new Dictionary<string, object> {
                { "orderId", Guid.NewGuid().ToString("N") },
                { "productId", sku },
                { "purchaseTime", DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() },
                { "purchaseState", 0 },
                { "purchaseToken", Guid.NewGuid().ToString("N") },
            });
            // The signature is empty here, while a real store purchase carries the store's
            // signature of originalJson.
            purchase.signature = string.Empty;
            owned.Add(purchase);
            GoogleIABManager.Post(() => {
                GoogleIABManager.purchaseCompleteAwaitingVerificationEvent?.Invoke(purchase.originalJson, purchase.signature);
                GoogleIABManager.purchaseSucceededEvent?.Invoke(purchase);
            });
        }

        public static void consumeProduct(string sku)
        {
            GooglePurchase purchase = owned.Find(p => p.productId == sku);
            if (purchase == null)
            {
                GoogleIABManager.Post(() => GoogleIABManager.consumePurchaseFailedEvent?.Invoke("Item not owned"));
                return;
            }
            owned.Remove(purchase);
            GoogleIABManager.Post(() => GoogleIABManager.consumePurchaseSucceededEvent?.Invoke(purchase));
        }
    }

    /// <summary>Holds the plug-in's events and raises them on the next frame, as the platform's answers arrive.</summary>
    public class GoogleIABManager : MonoBehaviour
    {
        public static Action billingSupportedEvent;
        public static Action<string> billingNotSupportedEvent;
        public static Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
        public static Action<string> queryInventoryFailedEvent;
        public static Action<string, string> purchaseCompleteAwaitingVerificationEvent;
        public static Action<GooglePurchase> purchaseSucceededEvent;
        public static Action<string, int> purchaseFailedEvent;
        public static Action<GooglePurchase> consumePurchaseSucceededEvent;
        public static Action<string> consumePurchaseFailedEvent;

        private static GoogleIABManager instance;
        private static readonly List<Action> pending = new List<Action>();

        internal static void Post(Action answer)
        {
            if (instance == null)
            {
                GameObject go = new GameObject("GoogleIABManager");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<GoogleIABManager>();
            }
            pending.Add(answer);
        }

        void Update()
        {
            Action[] answers = pending.ToArray();
            pending.Clear();
            foreach (Action answer in answers)
                answer();
        }
    }

    public static class JsonExtensions
    {
        public static string toJson(this IList obj)
        {
            return JsonConvert.SerializeObject(obj);
        }
    }
}
