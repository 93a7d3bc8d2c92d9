/*
 * Covers the inventory: stack limits across the pocket and the worn bag, actions on a selected
 * slot, building from a placeable item, and saving across starts. A slot is selected by a pointer
 * up, and Tap presses buttons by name under the inventory root, so an action always applies to the
 * last slot selected. Confirmations go through the notification window, which Answer checks is
 * shown and then closed by the chosen button. The save test runs SaveRun and then RestoreRun as
 * two starts that share one data directory.
 */
using System.Linq;
using Example;
using Menu;
using TMPro;
using UltimateSurvival;
using UltimateSurvival.GUISystem;
using UnityEngine;
using UnityEngine.EventSystems;
using Velnotia.Storage;
using Velnotia.UI;
using Velnotia.UI.Notification;
using Xunit;

namespace Game.Tests
{
    // The pocket starts with the start items: StoneHatchet x1, RawMeat x5, WaterBottle x3.
    public class InventoryTests
    {
        static InventoryUIController Inv { get { return InventoryUIController.I; } }

        static void Tap(string button)
        {
            Play.Press(Inv.Root, button);
        }

        /// <summary>
        /// A pointer up alone selects the slot, with no hold, and the slot is returned so it can be
        /// read after actions.
        /// </summary>
        static Slot Select(ItemContainer container, int index)
        {
            var slot = container.Slots[index];
            slot.OnPointerUp(new PointerEventData(null));
            return slot;
        }

        /// <summary>
        /// Name plus the slot's label; a single item shows an empty label, as in the StoneHatchet
        /// check.
        /// </summary>
        static string Shown(Slot slot)
        {
            return slot.HasItem ? slot.CurrentItem.Name + " " + slot.GetComponentInChildren<TextMeshProUGUI>(true).text : "";
        }

        /// <summary>
        /// Yes presses Ok, which must be labelled Yes, and no presses Cancel, labelled No; the
        /// window must be closed after either.
        /// </summary>
        static void Answer(bool yes)
        {
            Assert.True(NotificationWindowUIController.I.Root.activeSelf);
            var button = Play.ButtonIn(NotificationWindowUIController.I.Root, yes ? "Ok" : "Cancel");
            Assert.Equal(yes ? "Yes" : "No", button.GetComponentInChildren<TextMeshProUGUI>(true).text);
            button.onClick.Invoke();
            Assert.False(NotificationWindowUIController.I.Root.activeSelf);
        }

        [Fact]
        public void AddsRemovesAndCountsAcrossPocketAndWornBag()
        {
            if (Sandbox.Rerun()) return;
            Program.Start();
            int added;
            Inv.AddItem("RawMeat", 20, out added);
            Assert.Equal(20, added);
            // The existing stack of 5 fills up to 20, and the other 5 start a new stack later in
            // the pocket.
            Assert.Equal(new[] { "RawMeat 20", "RawMeat 5" }, Inv.PocketContainer.Slots.Where(x => x.HasItem && x.CurrentItem.Name == "RawMeat").Select(Shown));
            Inv.AddItem("Stone", 1000, out added);
            // Only 400 Stones fit in the pocket's free room; after that no Stone fits, while
            // exactly 15 more RawMeat still do.
            Assert.Equal(400, added);
            Assert.False(Inv.CanAddItem("Stone"));
            Assert.True(Inv.CanAddItem("RawMeat", 15));
            Assert.False(Inv.CanAddItem("RawMeat", 16));
            Assert.False(Inv.BagContainer.gameObject.activeSelf);

            // Wearing the bag shows its container and adds room for 800 Stones, so 1200 is 400 in
            // the pocket plus 800 in the bag.
            RpgData.IsWearingBackPack.Set(true);
            Assert.True(Inv.BagContainer.gameObject.activeSelf);
            Assert.True(Inv.CanAddItem("Stone", 800));
            Assert.False(Inv.CanAddItem("Stone", 801));
            Inv.AddItem("Stone", 1000, out added);
            Assert.Equal(800, added);
            Assert.Equal(1200, Inv.GetItemCount("Stone"));
            // Removal empties the pocket's 400 first and then takes 100 from the bag, leaving all
            // 700 in the bag.
            Inv.RemoveItem("Stone", 500, out int removed);
            Assert.Equal(500, removed);
            Assert.Equal(700, Inv.GetItemCount("Stone"));
            Assert.Equal(700, Inv.BagContainer.GetItemCount("Stone"));

            // Once the bag is off its items leave every count and the room check, so the pocket
            // again takes at most 400.
            RpgData.IsWearingBackPack.Set(false);
            Assert.Equal(0, Inv.GetItemCount("Stone"));
            Assert.False(Inv.CanAddItem("Stone", 401));
        }

        [Fact]
        public void SplitDropRemoveAndUseTheSelectedSlot()
        {
            if (Sandbox.Rerun()) return;
            var player = Program.Start().Player;
            WindowsUIConroller.I.OpenInventory();
            var pocket = Inv.PocketContainer;

            var meat = Select(pocket, 1);
            Inv.AddItem("Stone", 500, out _);
            // Split needs a free slot, so with the pocket full of Stone and no bag it does
            // nothing; with the bag on, 2 of the 5 go to the bag's first slot and 3 stay.
            Tap("Split");
            Assert.Equal(5, meat.CurrentItem.CurrentInStack);
            RpgData.IsWearingBackPack.Set(true);
            Tap("Split");
            Assert.Equal(3, meat.CurrentItem.CurrentInStack);
            Assert.Equal("RawMeat 2", Shown(Inv.BagContainer.Slots[0]));
            // After a split the bottom action group is hidden.
            Assert.False(Inv.GetComponentInChildren<InventoryBottomGroupUIController>(true).gameObject.activeSelf);

            // One bottle raises Thirst from 50 to 80.
            player.Thirst.Set(50f);
            var water = Select(pocket, 2);
            Tap("Use");
            Assert.Equal(80f, player.Thirst.Get());
            Assert.Equal("WaterBottle 2", Shown(water));
            // A use straight after another is ignored; after each 0.2 second step the next use
            // counts, so the last two bottles are spent.
            Tap("Use");
            Assert.Equal("WaterBottle 2", Shown(water));
            EngineHost.Step(0.2f);
            Tap("Use");
            EngineHost.Step(0.2f);
            Tap("Use");
            Assert.False(water.HasItem);
            Select(pocket, 0);
            // Use leaves the StoneHatchet in its slot.
            Tap("Use");
            Assert.Equal("StoneHatchet ", Shown(pocket.Slots[0]));

            // Drop and Remove both ask first: No keeps the item, Yes acts.
            Tap("Drop");
            Answer(false);
            Assert.True(pocket.Slots[0].HasItem);
            Tap("Drop");
            Answer(true);
            Assert.False(pocket.Slots[0].HasItem);

            Select(pocket, 1);
            Tap("Remove");
            Answer(false);
            Assert.Equal(5, Inv.GetItemCount("RawMeat"));
            Tap("Remove");
            Answer(true);
            // Remove takes the whole selected stack of 3, so the 2 in the bag remain.
            Assert.Equal(2, Inv.GetItemCount("RawMeat"));

            // Removing from the main tool slot also clears the player's equipped item.
            Select(CharacterUIController.I.MainTool, 0);
            Tap("Remove");
            Answer(true);
            Assert.False(CharacterUIController.I.MainTool.Slots[0].HasItem);
            Assert.Null(player.EquippedItem.Get());
        }

        [Fact]
        public void BuildSelectedSlotOpensTheFurnitureTab()
        {
            if (Sandbox.Rerun()) return;
            Program.Start();
            var tabs = Play.Get<GameObject[]>(BuildingPlanUIController.I, "_tabs");
            GameObject building = tabs[0], furniture = tabs[1];
            var campfire = MonoSingleton<GameController>.Instance.BuildableDatabase.GetGameObject("Campfire");
            var actions = Play.Get<GameObject>(GameActionsUIController.I, "_actionButtons");
            Inv.AddItem("Campfire", 1, out _);
            Inv.AddItem("Log", 2, out _);
            // Only Campfire counts as placeable; Log does not.
            Assert.Equal(new[] { "Campfire" }, Inv.GetAllPlacable());

            WindowsUIConroller.I.OpenInventory();
            // Index 3 is the first slot after the three start stacks, where the Campfire was put.
            Select(Inv.PocketContainer, 3);
            // Build closes the inventory and opens the building plan on its furniture tab with
            // Campfire selected, and it hides the game action buttons.
            Tap("Build");
            Assert.False(Inv.Root.activeSelf);
            Assert.True(BuildingPlanUIController.I.Root.activeSelf);
            Assert.Equal(BuildingPlanUIController.Tab.Furniture, BuildingPlanUIController.I.CurrentTab);
            Assert.True(furniture.activeSelf);
            Assert.False(building.activeSelf);
            Assert.NotNull(campfire);
            Assert.Same(campfire, BuildingPlanUIController.I.SelectedPiece);
            Assert.False(actions.activeSelf);
        }

        [Fact]
        public void SavedInventoryComesBackAtTheNextStart()
        {
            var dir = Sandbox.NewDataDir();
            Sandbox.Run(GetType(), nameof(SaveRun), dir);
            Sandbox.Run(GetType(), nameof(RestoreRun), dir);
        }

        public void SaveRun()
        {
            // Changes each saved part (bag worn, a smaller stack, a new stack with a changed fuel
            // value, Stone split over pocket and bag, and a helmet), then quits so that the next
            // start can restore them.
            Program.Start();
            RpgData.IsWearingBackPack.Set(true);
            Inv.RemoveItem("RawMeat", 2, out _);
            Inv.AddItem("Log", 3, out _);
            var fuel = Fuel();
            var value = fuel.Float;
            value.Current = 5f;
            // The edited Current is written back through SetValue.
            fuel.SetValue(ItemProperty.Type.Float, value);
            Inv.AddItem("Stone", 900, out _);
            MonoSingleton<InventoryController>.Instance.Database.FindItemByName("LeatherHelmet", out ItemData helmet);
            CharacterUIController.I.Head.ItemHolders[0].SetItem(new SavableItem(helmet));
            EngineHost.Quit();
        }

        static ItemProperty.Value Fuel()
        {
            // Fuel Time of the first Log stack in the pocket.
            return Inv.PocketContainer.ItemHolders.First(x => x.HasItem && x.CurrentItem.Name == "Log").CurrentItem.GetPropertyValue("Fuel Time");
        }

        public void RestoreRun()
        {
            var player = Program.Start().Player;
            // 5 RawMeat less 2 leaves 3; of the 900 Stones, 500 are in the bag and 400 in the
            // pocket.
            Assert.Equal(3, Inv.GetItemCount("RawMeat"));
            Assert.Equal(900, Inv.GetItemCount("Stone"));
            Assert.Equal(500, Inv.BagContainer.GetItemCount("Stone"));
            Assert.Equal(3, Inv.GetItemCount("Log"));
            // The changed current value comes back, and the default is still 20.
            Assert.Equal(5f, Fuel().Float.Current);
            Assert.Equal(20f, Fuel().Float.Default);
            Assert.Equal("Cleaver", player.EquippedItem.Get().Name);
            Assert.Equal("LeatherHelmet", CharacterUIController.I.Head.ItemHolders[0].CurrentItem.Name);
            Assert.Equal(2, player.Defense.Get());
        }
    }
}
