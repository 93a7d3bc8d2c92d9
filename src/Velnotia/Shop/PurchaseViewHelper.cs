/*
 * Shows localized result windows for store purchases and reports each step to AnController.
 * HandleStorePurchase starts a buy through the app-wide Store and passes callbacks that route to
 * HandleSuccessPurchase or HandleFailedPurchase with the same sku and item. A success builds a
 * description that depends on the reward kind and shows an OK window. A failure shows an OK/Cancel
 * window; its retry button calls the caller's callback or, by default, starts HandleStorePurchase
 * again, so a purchase can cycle through failure and retry for as long as the user keeps choosing
 * retry.
 */
using Velnotia.Localization;
using Velnotia.UI.Notification;
using System;
using static Velnotia.Core.AppModel;
using Velnotia.Core.Dto.Store;

namespace Velnotia.Shop {
    public static class PurchaseViewHelper {
        public static void HandleSuccessPurchase(string sku, StoreItemDto storeItemDto) {
            string title = Localizer.Localize("PurchaseSuccessTitleKey");
            string rewardDesc = Localizer.Localize("PurchaseSuccessDescKey");
            // Coins are checked first, so they win if both flags are set; any other reward keeps
            // the generic success text.
            if(storeItemDto.Reward.IsCoins) {
                rewardDesc = Localizer.Localize("PurchaseSuccessCoinsDescKey");
                rewardDesc = String.Format(rewardDesc, storeItemDto.Reward.Coins);
            }
            else if(storeItemDto.Reward.IsExperieceBoost) {
                rewardDesc = Localizer.Localize("PurchaseSuccessBoostDescKey");
                // Seconds are split into parts for format slots {1} to {3}, with the factor in
                // {0}; 90000 seconds gives 1 day, 1 hour, 0 minutes, and leftover seconds are
                // dropped.
                TimeSpan ts = TimeSpan.FromSeconds(storeItemDto.Reward.ExperieceBoostSeconds);
                rewardDesc = String.Format(rewardDesc, 
                                           storeItemDto.Reward.ExperieceBoostFactor,
                                           ts.Days,
                                           ts.Hours,
                                           ts.Minutes
                                          );
            }
            // The OK button only closes the window.
            NotificationWindowUIController.I.OpenOk(title, rewardDesc, () => NotificationWindowUIController.I.CloseCurrentWindow());
            AnController.PurchasedShopItem(sku);
        }

        public static void HandleFailedPurchase(string sku, StoreItemDto storeItemDto, string reason, System.Action retryCallback = null) {
            string title = Localizer.Localize("PurchaseFailedTitleKey");
            string rewardDesc = Localizer.Localize("PurchaseFailedDescKey");
            // This event is sent as the failure window opens; ProceedRetryBuyShopItem is sent only
            // if the user presses retry.
            AnController.RetryBuyShopItem(sku);
            NotificationWindowUIController.I.OpenOkCancel(
                title, rewardDesc, 
                () => {
                    AnController.ProceedRetryBuyShopItem(sku);
                    NotificationWindowUIController.I.CloseCurrentWindow();
                    // A caller-supplied callback replaces the default of restarting the same
                    // purchase.
                    if(retryCallback != null) {
                        retryCallback();
                    }
                    else {
                        HandleStorePurchase(sku, storeItemDto);
                    }
                },
                () => NotificationWindowUIController.I.CloseCurrentWindow(),
                Localizer.Localize("RetryKey"));
            // A null reason still passes this check and is reported.
            if(reason != String.Empty) {
                AnController.FailedBuyShopItem(sku, reason);
            }
        }

        public static void HandleStorePurchase(string sku, StoreItemDto storeItemDto) {
            // The analytics event is sent before the store call, so it is recorded even if the
            // purchase later fails.
            AnController.ProceedBuyShopItem(sku);
            Velnotia.Core.AppModel.Store.BuyProduct(sku, 
                                           () => HandleSuccessPurchase(sku, storeItemDto), 
                                           (string reason) => HandleFailedPurchase(sku, storeItemDto, reason));
        }
    }
}
