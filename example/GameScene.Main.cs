using Assets.Scripts;
using Menu;
using TMPro;
using UltimateSurvival;
using UltimateSurvival.AI;
using UltimateSurvival.GUISystem;
using UltimateSurvival.StandardAssets;
using UnityEngine;
using UnityEngine.UI;
using Velnotia;
using Velnotia.Config;
using Velnotia.UI;

namespace Example
{
    // The first scene's main screen, WindowsUIConroller and its windows, the HUD and the world.
    public partial class GameScene
    {
        void AddMainScreen()
        {
            // The main screen, shown from the start: the buttons that open the windows, the action
            // buttons, the level, the clock and the vitals' warnings.
            var input = Add<PlayerInputUIController>(Gui, "MainScreen");
            var screen = Child(input.transform, "Root").transform;
            Set(input, "m_Root", screen.gameObject);
            var gameActions = Add<GameActionsUIController>(screen, "GameActions");
            var actions = Child(gameActions.transform, "Buttons");
            Set(gameActions, "_actionButtons", actions);
            var toggle = Add<ToggleButtonUIBehavior>(actions.transform, "Toggle");
            var mark = Child(toggle.transform, "Mark");
            mark.SetActive(false);
            Set(toggle, "_decorations", new[] { mark });
            var navigation = Add<NavigationButtonsUIController>(screen, "Navigation");
            var buttons = Child(navigation.transform, "Buttons").transform;
            Set(navigation, "_buttons", buttons.gameObject);
            _windowButtons = buttons;
            Tap(buttons, "Inventory", input.OnOpenInventory);
            Tap(buttons, "Crafting", input.OnOpenCrafting);
            Tap(buttons, "Shop", input.OnOpenShop);
            Tap(buttons, "Building", input.OnOpenBuildable);
            Tap(buttons, "Settings", input.OnSettings);

            var level = Add<LevelProgressUIController>(screen, "Level");
            var levelRoot = Child(level.transform, "Root").transform;
            Set(level, "m_Root", levelRoot.gameObject);
            Set(level, "_level", Add<TextMeshProUGUI>(levelRoot, "Level"));
            Set(level, "_progress", Add<Image>(levelRoot, "Progress"));

            Add<TimeOfDay>(Root.transform, "Sky");
            var time = Add<TimeViewUIController>(screen, "Time");
            Set(time, "_time", Add<TextMeshProUGUI>(time.transform, "Hour"));
            Set(time, "_image", Add<Image>(time.transform, "Icon"));
            Set(time, "_sun", NewSprite("Sun", 1, 1));
            Set(time, "_moon", NewSprite("Moon", 1, 1));

            var signs = Add<PlayerVitalSigns>(screen, "VitalSigns");
            foreach (var vital in new[] { "Health", "Hunger", "Thirst" })
            {
                var warning = Child(signs.transform, vital);
                warning.SetActive(false);
                Set(signs, "_" + vital.ToLower(), warning);
            }
            var message = Add<StatsMessageController>(screen, "StatsMessage");
            Set(message, "m_Icon", Add<Image>(message.transform, "Icon"));
            Set(message, "m_Text", Add<TextMeshProUGUI>(message.transform, "Text"));
            Set(message, "m_HungerIcon", NewSprite("Hunger", 1, 1));
            Set(message, "m_ThirstIcon", NewSprite("Thirst", 1, 1));
            var stats = Add<StatsViewItem>(screen, "StatsView");
            Set(stats, "_label", Add<TextMeshProUGUI>(stats.transform, "Label"));

            // The player's camera, with the config's cull distances: its effects are on while the game is paused by a window.
            var pause = Add<PlayerPauseHandler>(Player.transform, "Camera");
            pause.gameObject.AddComponent<Camera>();
            pause.gameObject.AddComponent<CameraConfigBehaviour>();
            Set(pause, "m_DOF", pause.gameObject.AddComponent<DOF>());
            Set(pause, "m_ColorCorrectionCurves", pause.gameObject.AddComponent<ColorCorrection>());
            pause.GetComponent<DOF>().enabled = pause.GetComponent<ColorCorrection>().enabled = false;
            Add<RunInBg>(Root.transform, "RunInBg");

            // The loading panel with its tip.
            var panel = Child(Child(Gui, "Loading").transform, "Panel").transform;
            panel.localScale = new Vector3(2f, 2f, 1f);
            Add<RectTransform>(panel, "Tips").gameObject.AddComponent<Image>();
            Add<RectTransform>(panel, "Img").gameObject.AddComponent<Image>().sprite = NewSprite("Img", 1024, 512);
            var tips = Add<TipsController>(panel, "Tip");
            Set(tips, "_image", Add<Image>(tips.transform, "Icon"));
            Set(tips, "_name", Add<TextMeshProUGUI>(tips.transform, "Name"));
            Set(tips, "_description", Add<TextMeshProUGUI>(tips.transform, "Description"));

            // The windows that WindowsUIConroller opens besides the inventory and the character.
            var plan = Window<BuildingPlanUIController>(Gui, "BuildingPlan");
            Set(plan, "_closeBtn", Add<Button>(plan.Root.transform, "Close"));
            Set(plan, "_tabs", new[] { Child(plan.Root.transform, "Building"), Child(plan.Root.transform, "Furniture") });
            var loot = Window<LootUIController>(Gui, "Loot");
            Set(loot, "_itemContainer", Add<ItemContainer>(loot.Root.transform, "Items"));
            var construction = Window<ConstructableUIController>(Gui, "Construction");
            Set(construction, "_itemContainer", Add<ItemContainer>(construction.Root.transform, "Items"));
            Set(construction, "_constructableImage", Add<Image>(construction.Root.transform, "Image"));
            var inspector = Window<ItemInspectorUIController>(Gui, "Inspector");
            inspector.Root.AddComponent<RectTransform>();
            Set(inspector, "waitTime", 0.5f);
            Set(inspector, "_title", Add<TextMeshProUGUI>(inspector.Root.transform, "Title"));
            Set(inspector, "_description", Add<TextMeshProUGUI>(inspector.Root.transform, "Description"));

            // The world: a tree that grows back, and an animal that takes its stats from the config.
            var tree = Child(Root.transform, "Tree");
            tree.transform.position = new Vector3(10f, 0f, 10f);
            tree.AddComponent<EntityEventHandler>();
            tree.AddComponent<EntityVitals>();
            Set(tree.AddComponent<RespawnableEntityDeathHandler>(), "m_RespawnTime", 30f);
            var animal = Child(Root.transform, "Velociraptor");
            animal.transform.position = new Vector3(30f, 0f, 30f);
            animal.AddComponent<EntityEventHandler>();
            animal.AddComponent<EntityVitals>();
            animal.AddComponent<AISettings>();
            Set(animal.AddComponent<AnimalStatsUpdater>(), "_name", "Velociraptor");
            var carcass = Child(animal.transform, "Loot");
            carcass.AddComponent<LootObject>();
            carcass.SetActive(false);
            Set(animal.AddComponent<EntityDeathHandler>(), "m_EnableOnDeath", new[] { carcass });
        }

        Transform _windowButtons;

        // The main screen's button that opens the named window.
        GameObject WindowButton(string name)
        {
            return System.Array.Find(_windowButtons.GetComponentsInChildren<Button>(true), b => b.name == name).gameObject;
        }

        // A sprite of the scene's art, blank here.
        static Sprite NewSprite(string name, int width, int height)
        {
            var sprite = Sprite.Create(new Texture2D(width, height), new Rect(0, 0, width, height), new Vector2(0.5f, 0.5f));
            sprite.name = name;
            return sprite;
        }
    }
}
