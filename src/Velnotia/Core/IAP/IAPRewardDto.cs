using System.Collections.Generic;
using Velnotia.Dto;

namespace Velnotia.Core.IAP
{
    /// <summary>
    /// What a SKU grants; StoreHelper.PurchaseProduct hands out each part whose flag is set.
    /// </summary>
    public class IAPRewardDto
    {
        public bool IsResources;
        public List<SimpleItemDto> ResourceItems = new List<SimpleItemDto>();
        public bool IsCoins;
        public int Coins;
        public bool IsExperieceBoost;
        public float ExperieceBoostFactor;
        public int ExperieceBoostSeconds;
    }
}
