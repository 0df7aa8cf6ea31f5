/*
 * Wraps Unity IAP for a list of products set in the Inspector. On Start it registers each
 * product's productID as the store id for both the App Store and Google Play, then starts
 * asynchronous initialization with itself as the listener. BuyProduct only starts a purchase. A
 * completed purchase comes back through ProcessPurchase, which maps the store id back to an
 * IAPProduct and calls ProductPurchase. A failed one goes through OnPurchaseFailed to
 * FailPurchaseProduct. Restoring compares per-product purchase counts from IAPCloud with local
 * PlayerPrefs counts and replays the difference through ProductPurchase.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Purchasing;
using WelbeVel.iCloud;

namespace WelbeVel.IAP
{

    /// <summary>
    /// Subclasses change the outcome by overriding the protected virtual hooks ProductPurchase,
    /// FailPurchaseProduct and UnrecognizedPurchaseProduct; the store callbacks below route into
    /// them.
    /// </summary>
    public class vg_IAPManagers : Singleton<vg_IAPManagers>, IStoreListener
    {
        /// <summary>
        /// Every lookup matches on productID with Find or FindIndex, so only the first entry with a
        /// given id is ever used.
        /// </summary>
        public List<IAPProduct> products = new List<IAPProduct>();
        public bool showDebugLog = true;

        public OnProductPurchaseEvent onPurchase = new OnProductPurchaseEvent();
        public OnFailPurchaseProductEvent onFailPurchase = new OnFailPurchaseProductEvent();
        public onUnrecognizedPurchaseEvent onUnrecognizedPurchase = new onUnrecognizedPurchaseEvent();
        public onInitializeFailEvent onInitializeFail = new onInitializeFailEvent();
        public UnityEvent onRestorePurchases = new UnityEvent();
        public UnityEvent onInitialized = new UnityEvent();

        /// <summary>
        /// Gets onRestorePurchases.Invoke added once per RestorePurchases call. It is cleared after
        /// it fires, so two calls made before it fires make onRestorePurchases run twice.
        /// </summary>
        private Action tempRestorePurchases;
        /// <summary>
        /// Callbacks queued by CanRestorePurchases; they fire together and are cleared at the first
        /// product whose cloud count exceeds its local count.
        /// </summary>
        private Action canRestorePurchases;
        IAPCloudSaving IAPCloud = new IAPCloudSaving();

        /// <summary>
        /// Static, so the controller outlives this component and is shared by every instance; Start
        /// checks it so Initialize is not requested again.
        /// </summary>
        private static IStoreController m_StoreController;
        private static IExtensionProvider m_StoreExtensionProvider;


        /// <summary>
        /// When true, RestorePurchases asks the Apple extension to restore transactions on iPhone
        /// and macOS players; when false it only logs.
        /// </summary>
        public bool RestorePurchasesFromIOSCloud;

        protected virtual void Start()
        {
            if (m_StoreController == null)
            {
                InitializePurchasing();
            }
        }

        private bool IsInitialized()
        {
            // Both must be set; OnInitialized assigns the extension provider last, so this stays
            // false until that callback has finished its product loop.
            return m_StoreController != null && m_StoreExtensionProvider != null;
        }

        private void InitializePurchasing()
        {
            if (IsInitialized())
            {
                return;
            }

            // Each product uses its own productID as the id for both stores, so the same id string
            // has to exist in both store catalogues.
            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

            foreach (var product in products)
            {
                IDs ids = new IDs();
                ids.Add(product.productID, "AppleAppStore");
                ids.Add(product.productID, "GooglePlay");
                builder.AddProduct(product.productID, product.productType, ids);
            }
            // Returns before initialization finishes; the outcome arrives later in OnInitialized
            // or OnInitializeFailed.
            UnityPurchasing.Initialize(this, builder);
        }

        public void BuyProduct(String productID)
        {
            // Resolves the id to its position with FindIndex, then goes through the index overload
            // to the IAPProduct overload.
            BuyProduct(products.FindIndex(p => p.productID == productID));
        }
        public void BuyProduct(int index)
        {
            BuyProduct(products[index]);
        }
        public void BuyProduct(IAPProduct iapProduct)
        {
            // Null whenever the store is not initialized yet; that case is reported below as an
            // initialization failure.
            var product = m_StoreController != null ? m_StoreController.products.WithID(iapProduct.productID) : null;
            try
            {
                if (IsInitialized())
                {
                    if (product != null && product.availableToPurchase)
                    {
                        // Only starts the purchase; its result comes back asynchronously through
                        // ProcessPurchase or OnPurchaseFailed.
                        m_StoreController.InitiatePurchase(product);
                    }
                    else
                    {
                        FailPurchaseProduct(
                            "FAIL. Not purchasing product, either is not found or is not available for purchase",
                            iapProduct);
                    }
                }
                else
                {
                    FailPurchaseProduct("FAIL. To initialize.", iapProduct);
                }
            }
            catch (Exception e)
            {
                FailPurchaseProduct("FAIL. Exception during purchase" + e, iapProduct);
            }
        }

        protected virtual void ProductPurchase(IAPProduct product)
        {
            // Records the purchase with IAPCloud and bumps a per-product PlayerPrefs counter keyed
            // by productID (a stored 2 becomes 3). RestorePurchases relies on these counts
            // matching the cloud counts.
            IAPCloud.PurchasesProduct(product.productID);
            PlayerPrefs.SetInt(product.productID, PlayerPrefs.GetInt(product.productID, 0) + 1);
            // Saved immediately so the count survives even if the app closes before the next save.
            PlayerPrefs.Save();
            if (showDebugLog)
            {
                Debug.Log("-------- Purchasing product: " + product.productID + " --------");
            }

            if (onPurchase != null)
            {
                onPurchase.Invoke(product);
            }
        }

        protected virtual void FailPurchaseProduct(string errorMessage, IAPProduct product)
        {
            if (showDebugLog)
            {
                Debug.Log("--- FailPurchaseProduct:" + errorMessage + " product: " + product.productID + " --------");
            }

            if (onFailPurchase != null)
            {
                onFailPurchase.Invoke(errorMessage, product);
            }
        }

        protected virtual void UnrecognizedPurchaseProduct(string errorMessage, string productID)
        {
            if (showDebugLog)
            {
                Debug.Log("--- UnrecognizedPurchaseProduct:" + errorMessage + " product: " + productID + " --------");
            }

            if (onUnrecognizedPurchase != null)
            {
                onUnrecognizedPurchase.Invoke(errorMessage, productID);
            }
        }

        public virtual void InitializeFail(string errorMessage)
        {
            if (showDebugLog)
            {
                Debug.Log("Initialize Failed, FailureReason:" + errorMessage);
            }

            if (onInitializeFail != null)
            {
                onInitializeFail.Invoke(errorMessage);
            }
        }


        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
        {
            // A store id not found in products goes to UnrecognizedPurchaseProduct and grants
            // nothing.
            var product = products.Find(p => p.productID == args.purchasedProduct.definition.id);
            if (product != null)
            {
                ProductPurchase(product);
            }
            else
            {
                UnrecognizedPurchaseProduct("ProcessPurchase: FAIL. Unrecognized product:", args.purchasedProduct.definition.id);
            }

            // Returns Complete in both branches, so the store treats every delivered transaction
            // as finished, including unrecognized ones.
            return PurchaseProcessingResult.Complete;
        }

        public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
        {
            // prod is null when the failed store product's id is not in products.
            var prod = products.Find(p => p.productID == product.definition.id);
            FailPurchaseProduct("Fail to purchase product. PurchaseFailureReason:" + failureReason, prod);
        }

        #region Restore Purchases

        /// <summary>
        /// Fetches cloud counts asynchronously and fires the queued callbacks once if any product's
        /// cloud count is above its local count. For example, cloud 3 and local 1 fires them, but
        /// cloud 2 and local 2 does not. If nothing qualifies, the callbacks stay queued for a
        /// later call.
        /// </summary>
        public void CanRestorePurchases(Action callback)
        {
            canRestorePurchases += callback;
            IAPCloud.GetPurchasesProducts((IAPS) =>
            {
                foreach (var IAP in IAPS)
                {

                    var ppi = PlayerPrefs.GetInt(IAP.Key, 0);
                    if (IAP.Value - ppi > 0 && IAP.Value != 0)
                    {
                        if (canRestorePurchases != null)
                        {
                            canRestorePurchases();
                        }
                        canRestorePurchases = null;
                        // Stops after the first qualifying product, so the callbacks fire at most
                        // once per fetch.
                        return;
                    }
                }
            }
                );
        }

        public void RestorePurchases()
        {
            tempRestorePurchases += onRestorePurchases.Invoke;
            // Captured by the lambda; it becomes true only if at least one purchase is replayed.
            bool RestorePurchases = false;
            IAPCloud.GetPurchasesProducts((IAPS) =>
            {
                foreach (var IAP in IAPS)
                {
                    var product = products.Find(p => p.productID == IAP.Key);
                    var ppi = PlayerPrefs.GetInt(IAP.Key, 0);
                    // Replays the missing purchases; cloud 3 and local 1 runs ProductPurchase
                    // twice. Each pass also bumps the local counter and records to IAPCloud again.
                    for (int i = 0; i < IAP.Value - ppi; i++)
                    {
                        RestorePurchases = true;
                        ProductPurchase(product);
                    }
                    // Overwrites the local counter with the cloud count after the replays, so the
                    // two agree (3 in the example).
                    PlayerPrefs.SetInt(IAP.Key, IAP.Value);
                }

                // Restore callbacks fire from this path only when something was actually replayed.
                if (RestorePurchases == true)
                {
                    if (tempRestorePurchases != null)
                    {
                        tempRestorePurchases();
                        tempRestorePurchases = null;
                    }
                }

                PlayerPrefs.Save();
            }
                );

            // The cloud fetch above starts whether or not the store is initialized; this check
            // gates only the Apple transaction restore.
            if (!IsInitialized())
            {
                Debug.Log("RestorePurchases FAIL. Not initialized.");
                return;
            }
            // Restore purchase
            if (RestorePurchasesFromIOSCloud)
            {
                if (Application.platform == RuntimePlatform.IPhonePlayer ||
                    Application.platform == RuntimePlatform.OSXPlayer)
                {
                    Debug.Log("RestorePurchases started ...");
                    var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
                    // Whichever of this callback and the cloud callback runs first fires the
                    // pending restore callbacks and clears them. Here they fire whatever the
                    // result.
                    apple.RestoreTransactions((result) =>
                    {
                        Debug.Log("RestorePurchases continuing: " + result +
                                  ". If no further messages, no purchases available to restore.");
                        if (tempRestorePurchases != null)
                        {
                            tempRestorePurchases();
                            tempRestorePurchases = null;
                        }
                    });
                }
            }
            else
            {
                Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " +
                          Application.platform);
            }
        }

        #endregion
        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            if (showDebugLog)
            {
                Debug.Log("OnInitialized: PASS");
            }

            // Caches each store Product on its IAPProduct, so other code can reach store data
            // through IAPProduct.product after initialization.
            m_StoreController = controller;
            
            foreach (var iapProduct in products)
            {
                iapProduct.product = controller.products.WithID(iapProduct.productID);
            }
            m_StoreExtensionProvider = extensions;

            if (onInitialized != null)
            {
                onInitialized.Invoke();
            }
        }
        public void OnInitializeFailed(InitializationFailureReason error)
        {
            InitializeFail(error.ToString());
        }

        /// <summary>
        /// Inspector-serialized catalogue entry. product is a property, so it is not serialized and
        /// stays null until OnInitialized fills it.
        /// </summary>
        [Serializable]
        public class IAPProduct
        {
            public ProductType productType;
            public string productID;
            public string readableName = "Money pack";
            public float price;
            public Product product { get; set; }
        }

    }

    /// <summary>
    /// Non-generic subclasses of UnityEvent, so Unity can serialize these events and show them in
    /// the Inspector.
    /// </summary>
    [Serializable]
    public class OnProductPurchaseEvent : UnityEvent<vg_IAPManagers.IAPProduct>
    { }
    [Serializable]
    public class OnFailPurchaseProductEvent : UnityEvent<string, vg_IAPManagers.IAPProduct>
    { }
    [Serializable]
    public class onUnrecognizedPurchaseEvent : UnityEvent<string, string>
    { }
    [Serializable]
    public class onInitializeFailEvent : UnityEvent<string>
    { }

}
