/*
 * Pack offer whose grid previews the pack's contents. Init calls InitBase directly, skipping
 * ManyItemsShopOffer's reward grid, and looks up the pack named by the reward's first resource
 * item.
 */
using Velnotia.Core;
using Velnotia.Core.Dto.Store;
using Velnotia.Dto;
using Velnotia.Dto.Pack;
using Velnotia.Localization;
using Velnotia.Shop;
using I2.Loc;
using System.Collections.Generic;
using TMPro;
using UltimateSurvival;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Velnotia.UI.Shop.Offers
{
    public class PackItemShopOffer : ManyItemsShopOffer
    {
        private const int PreviewCount = 8;

        protected override void Init()
        {
            InitBase();

            var items = new List<SimpleItemDto>();
            var packItem = _storeItemDto.Reward.ResourceItems[0];
            var pack = AppModel.GameState.PackConfig.GetPack(packItem.ItemName);
            items.AddRange(pack.ExtremelyRareItems);
            items.AddRange(pack.VeryRareItems);
            items.AddRange(pack.RareItems);
            // Rarer items come first, then random common items pad the list to 8: for example, 5
            // rare items get 3 commons, possibly repeated. With 8 or more rare items no commons
            // are added.
            for (var i = items.Count; i < PreviewCount; i++)
            {
                items.Add(pack.CommonItems[Random.Range(0, pack.CommonItems.Count)]);
            }
            _gridController.Init(items);
        }
    }
}
