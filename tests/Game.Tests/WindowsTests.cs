using Example;
using Menu;
using TMPro;
using UltimateSurvival;
using UltimateSurvival.GUISystem;
using UnityEngine;
using UnityEngine.UI;
using Velnotia.UI;
using Xunit;
using static Game.Tests.CharacterTests;

namespace Game.Tests
{
    public class WindowsTests
    {
        static bool Shown(AbstractUIController window) => window.Root.activeSelf;

        [Fact]
        public void ButtonsOpenWindowsAndEachCloseRunsTheChainItsOpenSet()
        {
            if (Sandbox.Rerun()) return;
            GameObject actions = null, nav = null;
            Button planClose = null;
            Image image = null;
            Start(s =>
            {
                GameScene.Window<PlayerInputUIController>(s.Gui, "Input");
                GameScene.Window<CraftingUIController>(s.Gui, "Crafting");
                actions = GameScene.Child(s.Gui, "Actions");
                GameScene.Set(GameScene.Add<GameActionsUIController>(s.Gui, "GameActions"), "_actionButtons", actions);
                nav = GameScene.Child(s.Gui, "Nav");
                GameScene.Set(GameScene.Add<NavigationButtonsUIController>(s.Gui, "Navigation"), "_buttons", nav);
                var level = GameScene.Window<LevelProgressUIController>(s.Gui, "Level");
                Add<TextMeshProUGUI>(level, "_level");
                Add<Image>(level, "_progress");
                level.Root.SetActive(true);
                planClose = Add<Button>(GameScene.Window<BuildingPlanUIController>(s.Gui, "Plan"), "_closeBtn");
                var loot = GameScene.Window<LootUIController>(s.Gui, "Loot");
                Add<ItemContainer>(loot, "_itemContainer", loot.Root.transform);
                var cons = GameScene.Window<ConstructableUIController>(s.Gui, "Constructable");
                Add<ItemContainer>(cons, "_itemContainer", cons.Root.transform);
                image = Add<Image>(cons, "_constructableImage", cons.Root.transform);
            });
            var input = PlayerInputUIController.I;
            var inventory = InventoryUIController.I;
            var character = CharacterUIController.I;

            input.OnOpenInventory();
            Assert.True(Shown(inventory) && Shown(character));
            inventory.CloseBtnAction();
            Assert.False(Shown(inventory) || Shown(character));

            input.OnOpenCrafting();
            Assert.True(Shown(CraftingUIController.I));
            WindowsUIConroller.I.CloseCrafting();
            Assert.False(Shown(CraftingUIController.I));

            input.OnOpenBuildable();
            Assert.True(Shown(BuildingPlanUIController.I));
            Assert.False(actions.activeSelf || nav.activeSelf || Shown(LevelProgressUIController.I));
            planClose.onClick.Invoke();
            Assert.False(Shown(BuildingPlanUIController.I));
            Assert.True(actions.activeSelf && nav.activeSelf && Shown(LevelProgressUIController.I));
            input.OnOpenBuildable();
            GameController.LocalPlayer.Death.Send();
            Assert.False(Shown(BuildingPlanUIController.I));
            Assert.True(actions.activeSelf && nav.activeSelf);

            new GameObject("Box").AddComponent<LootObject>().OnInteract(GameController.LocalPlayer, null);
            Assert.True(Shown(inventory) && Shown(LootUIController.I));
            Assert.False(Shown(character));
            inventory.CloseBtnAction();
            Assert.False(Shown(inventory) || Shown(LootUIController.I));

            var site = new GameObject("Site").AddComponent<ConstructableItem>();
            var need = new ConstructableSlotInfo();
            GameScene.Set(need, "m_name", "Log");
            GameScene.Set(need, "m_amount", 3);
            GameScene.Set(site, "m_RequiredItems", new[] { need });
            MonoSingleton<InventoryController>.Instance.Database.FindItemByName("Log", out ItemData log);
            GameScene.Set(site, "m_Sprite", log.Icon);
            site.OnInteract(GameController.LocalPlayer, null);
            var slots = ConstructableUIController.I.ItemContainer.Slots;
            Assert.Single(slots);
            Assert.Equal("0/3", slots[0].GetComponentInChildren<TextMeshProUGUI>(true).text);
            Assert.Same(log.Icon, image.sprite);
            Assert.True(Shown(inventory) && Shown(ConstructableUIController.I));
            Assert.False(Shown(character));
            inventory.CloseBtnAction();
            Assert.False(Shown(inventory) || Shown(ConstructableUIController.I));

            input.OnOpenInventory();
            Assert.True(Shown(character));
            Assert.False(Shown(ConstructableUIController.I));
        }
    }
}
