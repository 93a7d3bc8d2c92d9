/*
 * Save record for pieces with a OneItemInteractable component: one input item, one output item,
 * elapsed time and a BackupTime tick value on top of the base fields.
 */
namespace Velnotia.SaveStateSystem.Dto
{
    using System;
    using Velnotia.Dto;

    [Serializable]
    public class OneItemDto : BuildablePieceDto
    {
        public ItemDto InputItem;
        public ItemDto OutputItem;
        public float elapsedTime = 0f;
        public long BackupTime;

        public OneItemDto(string objName, Vector3Dto position, Vector3Dto rotation, 
            ItemDto inputItem, ItemDto outputItem, float elapsedTime, long backupTime) : base(objName, position, rotation)
        {
            this.InputItem = inputItem;
            this.OutputItem = outputItem;
            this.elapsedTime = elapsedTime;
            this.BackupTime = backupTime;
        }
    }
}
