/*
 * Walks the in-game windows through their buttons, close actions and other triggers, checking
 * which windows and HUD groups are shown. Shown reads a controller's Root, Tap presses a named
 * button under the player-input controller, and the private button groups are read with Play.Get.
 * The single test runs as one sequence, so each step starts from the state the previous one left.
 */
using Example;
using Menu;
using TMPro;
using UltimateSurvival;
using UnityEngine;
using UnityEngine.UI;
using Velnotia.UI;
using Xunit;

namespace Game.Tests
{
    public class WindowsTests
    {
        static bool Shown(AbstractUIController window) => window.Root.activeSelf;

        static void Tap(string button)
        {
            Play.Press(PlayerInputUIController.I.Root, button);
        }

        [Fact]
        public void ButtonsOpenWindowsAndEachCloseRunsTheChainItsOpenSet()
        {
            if (Sandbox.Rerun()) return;
            Program.Start();
            var actions = Play.Get<GameObject>(GameActionsUIController.I, "_actionButtons");
            var nav = Play.Get<GameObject>(NavigationButtonsUIController.I, "_buttons");
            var planClose = Play.Get<Button>(BuildingPlanUIController.I, "_closeBtn");
            var image = Play.Get<Image>(ConstructableUIController.I, "_constructableImage");
            var inventory = InventoryUIController.I;
            var character = CharacterUIController.I;

            Tap("Inventory");
            Assert.True(Shown(inventory) && Shown(character));
            inventory.CloseBtnAction();
            // Closing the inventory also closes the character window that opened with it.
            Assert.False(Shown(inventory) || Shown(character));

            Tap("Crafting");
            Assert.True(Shown(CraftingUIController.I));
            Play.Close(CraftingUIController.I);
            Assert.False(Shown(CraftingUIController.I));
            Tap("Shop");
            Play.Close(Velnotia.UI.Shop.ShopUIController.I);
            Assert.False(Shown(Velnotia.UI.Shop.ShopUIController.I));

            Tap("Building");
            Assert.True(Shown(BuildingPlanUIController.I));
            // The building plan hides the action and navigation buttons and the level progress.
            // Its close button and the player's death both bring them back.
            Assert.False(actions.activeSelf || nav.activeSelf || Shown(LevelProgressUIController.I));
            planClose.onClick.Invoke();
            Assert.False(Shown(BuildingPlanUIController.I));
            Assert.True(actions.activeSelf && nav.activeSelf && Shown(LevelProgressUIController.I));
            Tap("Building");
            GameController.LocalPlayer.Death.Send();
            Assert.False(Shown(BuildingPlanUIController.I));
            Assert.True(actions.activeSelf && nav.activeSelf);

            UnityEngine.Object.FindObjectOfType<UltimateSurvival.Building.BuildingHolder>().GetComponentInChildren<LootObject>().OnInteract(GameController.LocalPlayer, null);
            // Opening loot pairs the inventory with the loot window instead of the character
            // window, and closing the inventory closes both.
            Assert.True(Shown(inventory) && Shown(LootUIController.I));
            Assert.False(Shown(character));
            inventory.CloseBtnAction();
            Assert.False(Shown(inventory) || Shown(LootUIController.I));

            // A construction site placed from its template.
            var site = UnityEngine.Object.Instantiate(GameController.Instance.BuildableDatabase.GetGameObject("ConstructionSite")).GetComponent<ConstructableItem>();
            site.OnInteract(GameController.LocalPlayer, null);
            var slots = ConstructableUIController.I.ItemContainer.Slots;
            Assert.Single(slots);
            // The site's single slot reads 0/3, and the construction image takes the site's own
            // sprite.
            Assert.Equal("0/3", slots[0].GetComponentInChildren<TextMeshProUGUI>(true).text);
            Assert.Same(Play.Get<Sprite>(site, "m_Sprite"), image.sprite);
            Assert.True(Shown(inventory) && Shown(ConstructableUIController.I));
            Assert.False(Shown(character));
            inventory.CloseBtnAction();
            Assert.False(Shown(inventory) || Shown(ConstructableUIController.I));

            Tap("Inventory");
            // Opening the inventory from its button again pairs it with the character window and
            // leaves the construction window closed.
            Assert.True(Shown(character));
            Assert.False(Shown(ConstructableUIController.I));
        }
    }
}
