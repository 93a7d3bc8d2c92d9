/*
 * The store catalog: a list of items, each tying a game SKU to its store SKUs, product type,
 * reward and display keys.
 */
using System.Collections.Generic;
using UnityEngine.Purchasing;
using Velnotia.Core.IAP;

namespace Velnotia.Core.Dto.Store
{
    public class StoreDto
    {
        public int PauseSeconds;
        public bool IsObfuscation;
        public List<StoreItemDto> Items = new List<StoreItemDto>();

        public StoreItemDto GetItem(string gameSku)
        {
            // Gives the first item with that game SKU, or null when none matches.
            return Items.Find(x => x.GameSku == gameSku);
        }
    }

    public class StoreItemDto
    {
        public string GameSku;
        public ProductType ProductType;
        public bool IsActive;
        public string IconName;
        public string AndroidStoreSku;
        public string AppStoreSku;
        public IAPRewardDto Reward;
        public string TitleKey;
        public string DescKey;
    }
}
