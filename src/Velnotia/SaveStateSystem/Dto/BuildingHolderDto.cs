/*
 * Saved pieces of one building, split by kind into one list per DTO type; BuildableSaveSystem puts
 * each piece into exactly one of these lists.
 */
namespace Velnotia.SaveStateSystem.Dto
{
    using System;

    [Serializable]
    public class BuildingHolderDto
    {
        /// <summary>
        /// Pieces that had none of the specialized components and carry only base fields.
        /// </summary>
        public ListHolderDto<BuildablePieceDto> BuildingsHolder;
        public ListHolderDto<StorageBoxDto> StorageBoxesHolder;
        public ListHolderDto<OneItemDto> OneItemInteractableHolder;
        /// <summary>
        /// Pieces with a BurnableItemInteractable component, stored as SmeltingStationDto.
        /// </summary>
        public ListHolderDto<SmeltingStationDto> BurnableItemInteractableHolder;
        public ListHolderDto<ConstructableItemDto> ConstructableItemInteractableHolder;

        public BuildingHolderDto(ListHolderDto<BuildablePieceDto> buildingsHolder, ListHolderDto<StorageBoxDto> storageBoxesHolder, ListHolderDto<OneItemDto> oneItemsHolder, ListHolderDto<SmeltingStationDto> burnableItemsHolder, ListHolderDto<ConstructableItemDto> constructableItemsHolder)
        {
            this.BuildingsHolder = buildingsHolder;
            this.StorageBoxesHolder = storageBoxesHolder;
            this.OneItemInteractableHolder = oneItemsHolder;
            this.BurnableItemInteractableHolder = burnableItemsHolder;
            this.ConstructableItemInteractableHolder = constructableItemsHolder;
        }
    }
}
