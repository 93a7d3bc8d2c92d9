/*
 * Offer whose reward lists several items. After the shared setup in InitBase, resource rewards go
 * to the grid; any other reward type leaves the grid as the prefab set it.
 */
using Velnotia.Core;
using Velnotia.Core.Dto.Store;
using Velnotia.Dto;
using Velnotia.Dto.Pack;
using Velnotia.Localization;
using Velnotia.Shop;
using I2.Loc;
using TMPro;
using UltimateSurvival;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Velnotia.UI.Shop.Offers
{
    public class ManyItemsShopOffer : BasicShopOffer
    {
        [SerializeField]
        protected GridController _gridController;

        protected override void Init()
        {
            InitBase();
			
            if (_storeItemDto.Reward.IsResources)
            {
                _gridController.Init(_storeItemDto.Reward.ResourceItems);
            }
        }
    }
}
