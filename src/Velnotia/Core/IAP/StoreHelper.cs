using System;
using UnityEngine.Purchasing;
using UnityLogger;
using Velnotia.Shop;
using Velnotia.Storage;

namespace Velnotia.Core.IAP
{
    public static class StoreHelper
    {
        private static readonly ILog Log = LogManager.GetLogger("StoreHelper");

        /// <summary>
        /// Grants the SKU's reward as a completed purchase: coins to the wallet, items and packs
        /// to the inbox, an experience boost from now for its seconds.
        /// </summary>
        public static void PurchaseProduct(string gameSku, ProductType productType)
        {
            Log.InfoF("Grant {0} ({1})", gameSku, productType);
            var reward = AppModel.GameState.StoreDto.GetItem(gameSku).Reward;
            if (reward.IsCoins)
            {
                RpgData.Coins.Set(RpgData.Coins.Get() + reward.Coins);
            }
            if (reward.IsResources)
            {
                foreach (var item in reward.ResourceItems)
                {
                    ShopController.I.AddToInbox(item.ItemName, item.ItemCount, gameSku);
                }
            }
            if (reward.IsExperieceBoost)
            {
                RpgData.BoostFactor.Set(reward.ExperieceBoostFactor);
                RpgData.XpBoostExpiredDate = DateTime.UtcNow.AddSeconds(reward.ExperieceBoostSeconds);
            }
        }
    }
}
