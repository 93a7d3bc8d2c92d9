/*
 * Holds name constants grouped by kind; every value is the same as its identifier, so a constant
 * and the string it stands for read alike in code and in data.
 */
namespace Velnotia.Dto
{
    /// <summary>
    /// Item names as the item database holds them.
    /// </summary>
    public static class Items
    {
        /// <summary>
        /// Some names recur in other groups as the same string, for example Cleaver and FireAxe in
        /// Melees, WoodenBow in Spears and PlantFiber in Mineables, so those strings compare equal
        /// across groups.
        /// </summary>
        public const string
            StoneHatchet = "StoneHatchet", RawMeat = "RawMeat", WaterBottle = "WaterBottle", Cleaver = "Cleaver",
            Stone = "Stone", MetalOre = "MetalOre", SulfurOre = "SulfurOre", Log = "Log", Seeds = "Seeds",
            Berry = "Berry", PlantFiber = "PlantFiber", Rope = "Rope", Bone = "Bone", AnimalRawhide = "AnimalRawhide",
            EmptyBottle = "EmptyBottle", Plank = "Plank", Coal = "Coal", Sulfur = "Sulfur", Cloth = "Cloth",
            Jerky = "Jerky", LeatherHelmet = "LeatherHelmet", LeatherChestplate = "LeatherChestplate",
            LeatherLeggings = "LeatherLeggings", LeatherBoots = "LeatherBoots", Axe = "Axe", Pickaxe = "Pickaxe",
            FireAxe = "FireAxe", WoodenBow = "WoodenBow", Torch = "Torch", IronHatchet = "IronHatchet",
            BaseballBat1 = "BaseballBat1", BaseballBat2 = "BaseballBat2", BaseballBat3 = "BaseballBat3",
            Carrot = "Carrot", BerryTea = "BerryTea", CarrotStew = "CarrotStew", CookedMeat = "CookedMeat",
            Alcohol = "Alcohol", BoneClub = "BoneClub", Knife = "Knife", Rowing = "Rowing", Shovel = "Shovel",
            WoodenSpear = "WoodenSpear", Hammer = "Hammer", Machete = "Machete", HuntingRifle = "HuntingRifle",
            WoodenHelmet = "WoodenHelmet", WoodenLeggings = "WoodenLeggings", WoodChestplate = "WoodChestplate",
            WoodenSandals = "WoodenSandals", Backpack = "Backpack", MetalFragment = "MetalFragment",
            BoneHelmet = "BoneHelmet", BoneChestplate = "BoneChestplate", BoneLeggings = "BoneLeggings";
    }

    /// <summary>
    /// HuntingRifle has the same value here and in Items, so the two constants compare equal.
    /// </summary>
    public static class Weapons
    {
        public const string
            Revolver = "Revolver", Shotgun = "Shotgun", HuntingRifle = "HuntingRifle", AssaultRifle = "AssaultRifle";
    }
}
