namespace Velnotia.SaveStateSystem
{
    using System.Linq;
    using Dto;
    using UltimateSurvival;
    using UltimateSurvival.Building;
    using UnityEngine;

    /// <summary>
    /// Puts the saved buildings back at the start, each piece made from its BuildableDatabase
    /// template, and writes every building of the scene when the game pauses or quits.
    /// </summary>
    public class BuildableSaveController : MonoBehaviour
    {
        private readonly BuildableSaveSystem _saveSystem = new BuildableSaveSystem("Buildings.json");

        private void Start()
        {
            foreach (var building in _saveSystem.TryRestoreState().dataList)
            {
                var holder = new GameObject("Building").AddComponent<BuildingHolder>().transform;
                Restore(holder, building.BuildingsHolder);
                Restore(holder, building.StorageBoxesHolder);
                Restore(holder, building.OneItemInteractableHolder);
                Restore(holder, building.BurnableItemInteractableHolder);
                Restore(holder, building.ConstructableItemInteractableHolder);
            }
        }

        /// <summary>
        /// The entry is handed over before the piece's Start, which restores its content from it.
        /// </summary>
        private static void Restore<T>(Transform holder, ListHolderDto<T> pieces) where T : BuildablePieceDto
        {
            var database = MonoSingleton<GameController>.Instance.BuildableDatabase;
            foreach (var data in pieces.dataList)
            {
                var piece = Instantiate(database.GetGameObject(data.objName), holder);
                // A copy is named "(Clone)"; the piece is saved again under its template's name.
                piece.name = data.objName;
                piece.transform.position = Vector3Dto.ParseToVector3(data.position);
                piece.transform.eulerAngles = Vector3Dto.ParseToVector3(data.rotation);
                piece.GetComponent<IRestorableItem<T>>().RestoreData(data);
            }
        }

        private void OnApplicationPause(bool paused)
        {
            if (paused)
            {
                Save();
            }
        }

        private void OnApplicationQuit()
        {
            Save();
        }

        private void Save()
        {
            _saveSystem.BuildingHolders = FindObjectsOfType<BuildingHolder>().ToList();
            _saveSystem.SaveState();
        }
    }
}
