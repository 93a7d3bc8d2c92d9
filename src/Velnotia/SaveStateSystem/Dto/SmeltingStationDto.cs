/*
 * Save record for pieces with a BurnableItemInteractable component: fuel item, input item, a
 * simple loot item and a BackupTime value on top of the base fields.
 */
namespace Velnotia.SaveStateSystem.Dto
{
    using System;
    using Velnotia.Dto;

    [Serializable]
    public class SmeltingStationDto : BuildablePieceDto
    {
        public ItemDto FuelItem;
        public ItemDto InputItem;
        public SimpleItemDto LootItem;
        public long BackupTime;

        public SmeltingStationDto(string objName, Vector3Dto position, Vector3Dto rotation,
            ItemDto fuelItem, ItemDto inputItem, SimpleItemDto lootItem, long backupTime) 
            : base(objName, position, rotation)
        {
            FuelItem = fuelItem;
            InputItem = inputItem;
            LootItem = lootItem;
            BackupTime = backupTime;
        }
    }
}
