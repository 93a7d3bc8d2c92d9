/*
 * Persists placed buildings as JSON and reads them back. SaveState walks every piece of each
 * assigned BuildingHolder and records its name, position and Euler rotation in a base DTO. It then
 * lets the piece's specialized component turn that DTO into a typed one in one of five per-holder
 * lists. Each holder's lists are wrapped in a BuildingHolderDto, and the whole set is written to
 * the path given at construction. TryRestoreState returns that file's data when it exists, or else
 * the InitialBuildings resource.
 */
namespace Velnotia.SaveStateSystem
{
    using System.Collections.Generic;
    using Dto;
    using UltimateSurvival;
    using UltimateSurvival.Building;
	using Velnotia.Core.Utils;

    public class BuildableSaveSystem : ISaveSystem<ListHolderDto<BuildingHolderDto>>
    {
        private readonly string _pathToSave;

        /// <summary>
        /// Empty until BuildingHolders is assigned; the setter stores the given list itself, so
        /// later changes to it show up in the next save.
        /// </summary>
        private List<BuildingHolder> m_buildingHolders = new List<BuildingHolder>();

        public BuildableSaveSystem(string pathToSave)
        {
            _pathToSave = pathToSave;
        }

        public List<BuildingHolder> BuildingHolders
        {
            set { m_buildingHolders = value; }
        }

        public ListHolderDto<BuildingHolderDto> TryRestoreState()
        {
            if (FileUtils.FileExists(_pathToSave, true))
            {
                return FileUtils.DeserializeFromJson<ListHolderDto<BuildingHolderDto>>(_pathToSave, true);
            }
            else
            {
                return FileUtils.DeserializeFromResourcesFile<ListHolderDto<BuildingHolderDto>>("InitialBuildings", false);
            }
        }

        public void SaveState()
        {
            var buildingsHoldersDto = new List<BuildingHolderDto>();
            foreach (var buildingHolder in m_buildingHolders)
            {
                var buildablePieceDtoList = new List<BuildablePieceDto>();
                var storageBoxDtoList = new List<StorageBoxDto>();
                var oneItemDtoList = new List<OneItemDto>();
                var smeltingStationDtoList = new List<SmeltingStationDto>();
                var constructableItemDtoList = new List<ConstructableItemDto>();

                foreach (var piece in buildingHolder.Pieces)
                {
                    var pieceDto = new BuildablePieceDto(
                        piece.Name,
                        Vector3Dto.ParseToVector3Dto(piece.transform.position),
                        Vector3Dto.ParseToVector3Dto(piece.transform.eulerAngles)
                    );
                    
                    bool saved = false;
                    
                    // Each || stops at the first match, so order sets priority: a piece with both
                    // a LootObject and a ConstructableItem is saved only as a storage box.
                    saved = saved || SaveRestorableItem<StorageBoxDto, LootObject>(piece, pieceDto, storageBoxDtoList);
                    saved = saved || SaveRestorableItem<OneItemDto, OneItemInteractable>(piece, pieceDto, oneItemDtoList);
                    saved = saved || SaveRestorableItem<SmeltingStationDto, BurnableItemInteractable>(piece, pieceDto, smeltingStationDtoList);
                    saved = saved || SaveRestorableItem<ConstructableItemDto, ConstructableItem>(piece, pieceDto, constructableItemDtoList);
                    
                    if (!saved)
                    {
                        // Pieces with none of the four components are saved through their
                        // BuildingPiece component as plain pieces.
                        SaveRestorableItem<BuildablePieceDto, BuildingPiece>(piece, pieceDto, buildablePieceDtoList);
                    }

                }

                buildingsHoldersDto.Add(new BuildingHolderDto(
                    new ListHolderDto<BuildablePieceDto>(buildablePieceDtoList),
                    new ListHolderDto<StorageBoxDto>(storageBoxDtoList),
                    new ListHolderDto<OneItemDto>(oneItemDtoList),
                    new ListHolderDto<SmeltingStationDto>(smeltingStationDtoList),
                    new ListHolderDto<ConstructableItemDto>(constructableItemDtoList)
                ));
            }

            FileUtils.SerializeToJson(new ListHolderDto<BuildingHolderDto>(buildingsHoldersDto), _pathToSave, true);
        }

        /// <summary>
        /// Adds the DTO that the piece's T1 component builds from the base pieceDto, and returns
        /// whether that component exists.
        /// </summary>
        private bool SaveRestorableItem<T, T1>(BuildingPiece piece, 
            BuildablePieceDto buildablePieceDto, 
            List<T> list) where T1 : UnityEngine.Component, IRestorableItem<T>
        {
            var item = piece.GetComponent<T1>();
            if (item != null)
            {
                list.Add(item.GetStorageData(buildablePieceDto));
                return true;
            }

            return false;
        }
    }
}
