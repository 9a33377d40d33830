/*
 * Connects the game to Unity IAP. On Start, a persistent object registers each configured in-app
 * item as a consumable and stores the resulting controller in static fields. Static Buy finds a
 * product by its game ID and starts the purchase. ProcessPurchase then passes the bought ID to the
 * pending callback once and completes the transaction. Buy only works after OnInitialized has run.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

namespace Global
{
    public class UnityStore : MonoBehaviour, IStoreListener
    {
        /// <summary>
        /// Static, so it is shared by every instance; it stays null until OnInitialized, and Buy
        /// checks it first.
        /// </summary>
        static IStoreController _controller;
        static IExtensionProvider _extensions;
        static Product _product;
        /// <summary>
        /// Only one pending callback is held, so a second Buy before ProcessPurchase replaces the
        /// first.
        /// </summary>
        static Action<string> _finishBuy;
        private void Start()
        {
            // Keeps the listener alive across scene loads.
            DontDestroyOnLoad(this);
            // Skips a second initialisation once a controller has been stored.
            if (_controller == null)
            {
                Init();
            }
        }

        public void Init()
        {
            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
            foreach (UnityStoreItem item in IdsSetting.Instance.InAppList)
            {
                // gameID is the ID Buy matches against; the one storeID is used for both stores.
                builder.AddProduct(item.gameID, ProductType.Consumable, new IDs
                {
                    { item.storeID, GooglePlay.Name },
					{ item.storeID, MacAppStore.Name },
                });
            }
            // Asynchronous; the result arrives in OnInitialized or OnInitializeFailed.
            UnityPurchasing.Initialize(this, builder);
        }

        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            Debug.LogError("Init ok");
            _controller = controller;
            _extensions = extensions;
        }

        public static void Buy(string name, Action<string> callback)
        {
            _finishBuy = callback;
            // Each early exit clears the callback so it never fires for a purchase that was not
            // started.
            if (_controller == null)
            {
                _finishBuy = null;
                Debug.LogError("Not initialization");
                return;
            }
            _product = null;
            // Linear search, e.g. Buy("coins") matches the product added with gameID "coins".
            foreach (var p in _controller.products.all)
            {
                if (p.definition.id == name)
                {
                    _product = p;
                    break;
                }
            }
            if (_product != null)
            {
                _controller.InitiatePurchase(_product);
            }
            else
            {
                _finishBuy = null;
                Debug.LogError("Bad initialization");
            }
        }

        public void OnInitializeFailed(InitializationFailureReason error)
        {
            Debug.LogError("Init false");
        }

        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
        {
            // The callback fires at most once and is then cleared; a purchase with no pending
            // callback is still completed.
            if(_finishBuy != null)
            {
                _finishBuy.Invoke(e.purchasedProduct.definition.id);
                _finishBuy = null;
            }
            // Complete marks the consumable as consumed, so it is not delivered again.
            return PurchaseProcessingResult.Complete;
        }

        public void OnPurchaseFailed(Product i, PurchaseFailureReason p)
        { }
    }

    /// <summary>
    /// Pairs an in-game product ID with its store product ID for entries of IdsSetting.InAppList.
    /// </summary>
    [System.Serializable]
    public class UnityStoreItem
    {
        public string gameID;
        public string storeID;
    }
}
