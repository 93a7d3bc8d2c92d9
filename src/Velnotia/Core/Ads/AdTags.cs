/*
 * Occasions in the game at which an ad can be requested.
 */
namespace Velnotia.Core.Ads
{
    public enum AdTags
    {
        SceneLoaded,
        InventoryOpen,
        BuildingOpen,
        CraftingOpen,
        SettingsOpen,
        PlayerDie,
        FreeCoins,
        DailyReward,
    }
}
