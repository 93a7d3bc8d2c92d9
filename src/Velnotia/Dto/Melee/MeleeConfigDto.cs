/*
 * Holds three weapon configs, melee, spear and hitscan, each a list of per-weapon setups keyed by
 * Name, with name constants for the first two.
 */
using System.Collections.Generic;

namespace Velnotia.Dto.Melee
{
    public class MeleeConfigDto
    {
        public List<MeleeSetupDto> Melees;
    }

    public class MeleeSetupDto
    {
        public string Name;
        public float MaxReach;
        public float TimeBetweenAttacks;
        /// <summary>
        /// Damage is an integer here but a float in SpearSetupDto.
        /// </summary>
        public int DamagePerHit;
        public float ImpactForce;
    }

    public static class Melees
    {
        /// <summary>
        /// BareHands and IronPickaxe appear here but not in Items, so not every melee name is an
        /// item name.
        /// </summary>
        public const string
            BareHands = "BareHands", StoneHatchet = "StoneHatchet", Axe = "Axe", Pickaxe = "Pickaxe",
            BoneClub = "BoneClub", BaseballBat1 = "BaseballBat1", BaseballBat2 = "BaseballBat2",
            BaseballBat3 = "BaseballBat3", FireAxe = "FireAxe", Hammer = "Hammer", Knife = "Knife",
            Machete = "Machete", IronHatchet = "IronHatchet", IronPickaxe = "IronPickaxe", Rowing = "Rowing",
            Shovel = "Shovel", Cleaver = "Cleaver";
    }

    public class SpearConfigDto
    {
        public List<SpearSetupDto> Spears;
    }

    public class SpearSetupDto
    {
        public string Name;
        public float MaxReach;
        public float SpawnDelay;
        public float DamagePerLaunch;
        public float MaxMasterity;
        public float MasterityPerLaunch;
        public float LaunchSpeed;
    }

    public static class Spears
    {
        public const string WoodenSpear = "WoodenSpear", IronSpear = "IronSpear", WoodenBow = "WoodenBow";
    }

    public class HitscanConfigDto
    {
        /// <summary>
        /// There are no name constants for hitscans; Weapons in the Items file holds names such as
        /// Revolver.
        /// </summary>
        public List<HitscanSetupDto> Hitscans;
    }

    public class HitscanSetupDto
    {
        public string Name;
        /// <summary>
        /// MaxReach is an int here, while the melee and spear setups use a float.
        /// </summary>
        public int MaxReach;
        public float MasterityPerShot;
        public float MaxMasterity;
        public int DamagePerShot;
        public float NormalSpread;
        public float AimSpread;
    }
}
