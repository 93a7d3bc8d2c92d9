using TMPro;
using UltimateSurvival;
using UltimateSurvival.Building;
using UltimateSurvival.GUISystem;
using UnityEngine;
using UnityEngine.UI;
using Velnotia.SaveStateSystem;
using Velnotia.UI;

namespace Example
{
    // The first scene's GameController's BuildableDatabase and the station windows.
    public partial class GameScene
    {
        void AddBuildings()
        {
            var game = Root.GetComponentInChildren<GameController>(true);
            game.CameraConfigDataHolder = Resources.Load<CameraConfigDataHolder>("Scriptables/CameraConfig");
            game.BuildableDatabase = ScriptableObject.CreateInstance<BuildableDatabase>();

            // The database's templates stand for its prefabs: under an inactive object they never run.
            var templates = Child(Root.transform, "Buildables");
            templates.SetActive(false);
            var site = Add<ConstructableItem>(templates.transform, "ConstructionSite");
            var need = new ConstructableSlotInfo();
            Set(need, "m_name", "Log");
            Set(need, "m_amount", 3);
            Set(site, "m_RequiredItems", new[] { need });
            Set(site, "m_Sprite", NewSprite("ConstructionSite", 100, 100));
            Station<OneItemInteractable>(templates.transform, "Campfire");
            Station<BurnableItemInteractable>(templates.transform, "Furnace");
            Add<LootObject>(templates.transform, "StorageBox");
            Add<BuildingPiece>(templates.transform, "Wall");
            foreach (var piece in templates.GetComponentsInChildren<InteractableObject>(true))
                piece.gameObject.AddComponent<BuildingPiece>();
            foreach (var piece in templates.GetComponentsInChildren<BuildingPiece>(true))
                game.BuildableDatabase.Pieces.Add(piece.gameObject);
            Add<BuildableSaveController>(Root.transform, "Buildings");

            var oneItem = Window<OneItemInteractableUIController>(Gui, "OneItem");
            StationPanel(oneItem, "Input", "Result");
            Add<Button>(oneItem.Root.transform, "Recipes").onClick.AddListener(oneItem.OpenRecipesBtnAction);
            StationPanel(Window<BurnableItemInteractableUIController>(Gui, "Smelting"), "Fuel", "Input", "Result");
        }

        // A station named after its workstation; a smelting one with its fire, sound, light and damage area.
        static T Station<T>(Transform parent, string name) where T : ProgressInteractableObject
        {
            var station = Add<T>(parent, name);
            Set(station, "m_WorkstationName", name);
            if (station is BurnableItemInteractable)
            {
                Set(station, "m_Fire", Add<ParticleSystem>(station.transform, "Fire"));
                Set(station, "m_FireSource", station.gameObject.AddComponent<AudioSource>());
                Set(station, "m_FireLight", Add<Firelight>(station.transform, "Light"));
                Set(station, "m_DamageArea", Add<DamageArea>(station.transform, "Damage"));
            }
            return station;
        }

        static void StationPanel(AbstractUIController ui, params string[] containers)
        {
            var root = ui.Root.transform;
            Set(ui, "_title", Add<TextMeshProUGUI>(root, "Title"));
            Set(ui, "m_ProgressBar", Add<Image>(root, "Bar"));
            Set(ui, "m_timer", Add<TextMeshProUGUI>(root, "Timer"));
            var skip = Add<Button>(root, "Skip").gameObject.AddComponent<SkipButtonController>();
            Set(skip, "_amount", Add<TextMeshProUGUI>(skip.transform, "Amount"));
            Set(ui, "m_SkipButton", skip);
            foreach (var name in containers)
                Add<ItemContainer>(root, name);
        }
    }
}
