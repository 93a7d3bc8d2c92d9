/*
 * Save record for pieces with a LootObject component: base fields plus the list of stored items.
 */
namespace Velnotia.SaveStateSystem.Dto
{
    using System.Collections.Generic;
    using Newtonsoft.Json;
    using Velnotia.Dto;
    using UltimateSurvival;

    public class StorageBoxDto : BuildablePieceDto
    {
        [JsonProperty]
        public List<ItemDto> storedItems;

        public StorageBoxDto(string objName, Vector3Dto position, Vector3Dto rotation, List<ItemDto> storedItems) : 
            base(objName, position, rotation)
        {
            this.storedItems = storedItems;
        }
    }
}
