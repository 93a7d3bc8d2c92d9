/*
 * Save record for an anvil on top of the base piece fields: the item being repaired, the repaired
 * result, the elapsed time and a BackupTime tick value, all set from the constructor.
 */
namespace Velnotia.SaveStateSystem.Dto
{
    using System;
    using Velnotia.Dto;

    [Serializable]
    public class AnvilDto : BuildablePieceDto
    {
        public FloatPropertyItemDto ItemToRepair;
        public FloatPropertyItemDto ItemRepaired;
        public float elapsedTime = 0f;
        public long BackupTime;

        public AnvilDto(string objName, Vector3Dto position, Vector3Dto rotation, FloatPropertyItemDto itemToRepair, FloatPropertyItemDto itemRepaired, float elapsedTime, long backupTime) : base(objName, position, rotation)
        {
            this.ItemToRepair = itemToRepair;
            this.ItemRepaired = itemRepaired;
            this.elapsedTime = elapsedTime;
            this.BackupTime = backupTime;
        }
    }
}
