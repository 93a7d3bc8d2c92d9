/*
 * Describes packs as items grouped into common, rare, very rare and extremely rare lists, with a
 * chance for each rarer tier, looked up by name.
 */
using System.Collections.Generic;

namespace Velnotia.Dto.Pack
{
    public class PackConfigDto
    {
        public List<PackDto> Packs;

        public bool IsPack(string itemName)
        {
            return Packs.Exists(x => x.Name == itemName);
        }

        public PackDto GetPack(string itemName)
        {
            // Returns null for a name that is not a pack; IsPack answers the same question as a
            // bool.
            return Packs.Find(x => x.Name == itemName);
        }
    }

    public class PackDto
    {
        public string Name;
        public List<SimpleItemDto> CommonItems;
        public List<SimpleItemDto> RareItems;
        public List<SimpleItemDto> VeryRareItems;
        public List<SimpleItemDto> ExtremelyRareItems;
        /// <summary>
        /// Common items have no chance field; only the three rarer tiers have one.
        /// </summary>
        public float RareChance;
        public float VeryRareChance;
        public float ExtremelyRareChance;
    }

    /// <summary>
    /// Pack names; a pack is an item of the item database too.
    /// </summary>
    public static class Packs
    {
        public const string
            SimplePack = "SimplePack", InventoryPack = "InventoryPack", SomeFoodPack = "SomeFoodPack",
            LotOfFoodPack = "LotOfFoodPack", HandWeaponPack = "HandWeaponPack", GunsPack = "GunsPack",
            WeaponsPack = "WeaponsPack", ToolsPack = "ToolsPack", ClothAndWeaponPack = "ClothAndWeaponPack",
            BuildingPack = "BuildingPack", FoodPack = "FoodPack";
    }
}
