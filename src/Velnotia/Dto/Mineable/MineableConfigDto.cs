/*
 * Health, resistance and chance-weighted item rewards for each mineable object, keyed by Name.
 */
using System.Collections.Generic;

namespace Velnotia.Dto.Mineable
{
    public class MineableConfigDto
    {
        public List<MineableDto> Mineables;
    }

    public class MineableDto
    {
        public string Name;
        public int Health;
        public float Resistance;
        public List<SimpleItemChanceDto> Reward;
    }

    public static class Mineables
    {
        /// <summary>
        /// Each value equals its identifier; PlantFiber is also an item name in Items, so the same
        /// string names both a mineable and an item.
        /// </summary>
        public const string
            RockSmall = "RockSmall", RockFlat = "RockFlat", RockPointy = "RockPointy",
            RockMetalSmall = "RockMetalSmall", RockMetalFlat = "RockMetalFlat", RockMetalPointy = "RockMetalPointy",
            RockSulfurSmall = "RockSulfurSmall", RockSulfurFlat = "RockSulfurFlat", RockSulfurPointy = "RockSulfurPointy",
            PalmTreeThin = "PalmTreeThin", PalmTree = "PalmTree", PalmTreeThick = "PalmTreeThick",
            BerrySeeds = "BerrySeeds", PlantFiberSeeds = "PlantFiberSeeds", PlantFiber = "PlantFiber";
    }
}
