/*
 * Gathers every config section into one root object, one field per section, so the whole config is
 * handled as a single object; each section type is a plain data holder.
 */
using System.Collections.Generic;
using Velnotia.Core.Dto.Ads;
using Velnotia.Core.Dto.Analytics;
using Velnotia.Core.Dto.Store;
using Velnotia.Dto;
using Velnotia.Dto.Animal;
using Velnotia.Dto.Melee;
using Velnotia.Dto.Mineable;
using Velnotia.Dto.Pack;
using Velnotia.Dto.Player;

namespace Velnotia.Core.Dto.General
{
    /// <summary>
    /// The whole game config, as AppModel generates, saves and loads it.
    /// </summary>
    public class GameStateDto
    {
        public AdConfigDto AdConfig;
        public AnalyticsConfigDto AnalyticsConfig;
        public PlayerConfigDto PlayerConfig;
        public InGameConfigDto InGameConfig;
        public OutGameConfigDto OutGameConfig;
        /// <summary>
        /// Read by Store to register products and to match purchases back to items.
        /// </summary>
        public StoreDto StoreDto;
        public MeleeConfigDto MeleesConfig;
        public SpearConfigDto SpearsConfig;
        public HitscanConfigDto HitscansConfig;
        public AnimalsConfigDto AnimalsConfig;
        public MineableConfigDto MineableConfig;
        /// <summary>
        /// Holds the items a new game starts with.
        /// </summary>
        public StartConfigDto StartConfigDto;
        public PackConfigDto PackConfig;
    }

    public class OutGameConfigDto
    {
        /// <summary>
        /// Host that NetworkUtils.GetConfigUrl uses to build the config address.
        /// </summary>
        public string ApiServer;
        public string AppleId;
        public string BundleId;
    }

    public class InGameConfigDto
    {
        public int PointsPerLevel;
        public List<int> XpPerLevel;
        public List<int> LearningPoints;
        public int PriceToSkipCrafting;
        public bool IsShowMoreApps;
        public int RateUsLevel;
        public int MagicRespawnPrice;
    }
}
