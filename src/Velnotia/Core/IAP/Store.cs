/*
 * The constructor registers each catalog item's Android SKU and starts Unity IAP with this object
 * as the listener. OnInitialized then stores the controller that BuyProduct needs. BuyProduct
 * keeps the caller's callbacks and starts the purchase. Billing answers through ProcessPurchase or
 * OnPurchaseFailed, which raise the public events before the kept callbacks.
 */
using System;
using UnityEngine.Purchasing;
using UnityLogger;
using Velnotia.Core.Dto.General;

namespace Velnotia.Core.IAP
{
    /// <summary>
    /// The game's side of in-app billing: registers the store items' products, buys one SKU at a
    /// time and grants its reward once billing reports it paid.
    /// </summary>
    public class Store : IStoreListener
    {
        private static readonly ILog Log = LogManager.GetLogger("Store");

        public Action OnInitializedSuccessful;
        public Action OnProductPurchaseStart;
        public Action OnProductPurchaseSuccess;
        public Action<string> OnProductPurchaseFail;

        private readonly GameStateDto _gameState;
        /// <summary>
        /// Null until OnInitialized runs, so BuyProduct must wait for OnInitializedSuccessful.
        /// </summary>
        private IStoreController _controller;
        private Action _onSuccess;
        private Action<string> _onFail;

        public Store(GameStateDto gameState)
        {
            _gameState = gameState;
            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
            foreach (var item in gameState.StoreDto.Items)
            {
                builder.AddProduct(item.AndroidStoreSku, item.ProductType);
            }
            UnityPurchasing.Initialize(this, builder);
        }

        public void BuyProduct(string gameSku, Action onSuccess, Action<string> onFail)
        {
            // Only one pair of callbacks is kept; a second BuyProduct before the first one ends
            // replaces them.
            _onSuccess = onSuccess;
            _onFail = onFail;
            OnProductPurchaseStart?.Invoke();
            _controller.InitiatePurchase(_gameState.StoreDto.GetItem(gameSku).AndroidStoreSku);
        }

        public void OnInitialized(IStoreController controller)
        {
            _controller = controller;
            OnInitializedSuccessful?.Invoke();
        }

        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
        {
            var definition = e.purchasedProduct.definition;
            // Maps the store product id back to the catalog item by its Android SKU, the same id
            // that the constructor registered.
            var item = _gameState.StoreDto.Items.Find(x => x.AndroidStoreSku == definition.id);
            StoreHelper.PurchaseProduct(item.GameSku, definition.type);
            OnProductPurchaseSuccess?.Invoke();
            _onSuccess?.Invoke();
            // Complete tells Unity IAP that the purchase is finished and need not be delivered
            // again.
            return PurchaseProcessingResult.Complete;
        }

        public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
        {
            Log.ErrF("Purchase failed: {0}", reason);
            OnProductPurchaseFail?.Invoke(reason.ToString());
            _onFail?.Invoke(reason.ToString());
        }
    }
}
