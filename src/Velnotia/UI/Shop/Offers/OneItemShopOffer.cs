/*
 * Offer that shows a single reward amount and asks for confirmation before purchase. Init adds a
 * counter after the shared setup, and OnBtnAction replaces the direct purchase with an OK/Cancel
 * dialog.
 */
using Velnotia.Analytics;
using Velnotia.Core;
using Velnotia.Core.Dto.Store;
using Velnotia.Dto;
using Velnotia.Dto.Pack;
using Velnotia.Localization;
using Velnotia.Shop;
using Velnotia.UI.Notification;
using I2.Loc;
using TMPro;
using UltimateSurvival;
using UnityEngine;
using UnityEngine.UI;

namespace Velnotia.UI.Shop.Offers
{
    public class OneItemShopOffer : BasicShopOffer
    {
        [SerializeField] private TextMeshProUGUI _counter;

        protected override void Init()
        {
            InitBase();
            // Reward kinds are checked in this order: resources show the first item's count (so
            // the list must be non-empty), then coins, then the boost factor. Any other kind
            // leaves the counter text unchanged.
            if (_storeItemDto.Reward.IsResources)
            {
                var simpleItemDto = _storeItemDto.Reward.ResourceItems[0];
                _counter.text = simpleItemDto.ItemCount.ToString();
            }
            else if(_storeItemDto.Reward.IsCoins)
            {
                _counter.text = _storeItemDto.Reward.Coins.ToString();
            }
            else if(_storeItemDto.Reward.IsExperieceBoost)
            {
                _counter.text = _storeItemDto.Reward.ExperieceBoostFactor.ToString();
            }
        }

        protected override void OnBtnAction()
        {
            var itemName = sku.ToString();
            AppModel.AnController.StartBuyShopItem(itemName);
            // Title and Description are the texts currently displayed, and Price is the label
            // LocalizePrice set. Only the confirm callback purchases; both other callbacks report
            // the same cancel reason, and the last one does so without closing the window.
            NotificationWindowUIController.I.OpenOkCancel(
                Title,
                Description,
                () =>
                {
                    NotificationWindowUIController.I.CloseCurrentWindow();
                    PurchaseViewHelper.HandleStorePurchase(itemName, _storeItemDto);
                }, 
                () =>
                {
                    NotificationWindowUIController.I.CloseCurrentWindow();
                    AppModel.AnController.FailedBuyShopItem(itemName, "_Cancel");
                },
                Price, null,
                () =>
                {
                    AppModel.AnController.FailedBuyShopItem(itemName, "_Cancel");
                }
            );
        }
    }
}
