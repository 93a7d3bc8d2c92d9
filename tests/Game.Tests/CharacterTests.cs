/*
 * Plays the character window through its slots: dragging wearables between the pocket and the
 * equipment slots, with the hint on valid targets, the model previews, defense and the backpack
 * flag, then the main tool, and renaming with its cooldown. Drags are the pointer calls in the
 * order a real drag makes them, all sharing one PointerEventData. Objects are found by name under
 * the window roots, inactive ones included.
 */
using System;
using Example;
using TMPro;
using UltimateSurvival;
using UltimateSurvival.GUISystem;
using UnityEngine;
using UnityEngine.EventSystems;
using Velnotia.Core;
using Velnotia.Storage;
using Velnotia.UI;
using Velnotia.UI.Notification;
using Xunit;

namespace Game.Tests
{
    public class CharacterTests
    {
        internal static readonly PointerEventData Data = new PointerEventData(null);

        internal static Slot PocketSlot(string item)
        {
            // A null item finds the first empty pocket slot; any other name finds the first slot
            // holding that item.
            return InventoryUIController.I.PocketContainer.Slots.Find(x => item == null ? !x.HasItem : x.HasItem && x.CurrentItem.Name == item);
        }

        static GameObject Shown(string name)
        {
            // Inactive objects are searched too, so a test can check activeSelf whether a preview
            // is shown or hidden.
            return Array.Find(CharacterUIController.I.Root.GetComponentsInChildren<Transform>(true), x => x.name == name).gameObject;
        }

        static void Tap(GameObject window, string button)
        {
            Array.Find(window.GetComponentsInChildren<UnityEngine.UI.Button>(true), x => x.name == button).onClick.Invoke();
        }

        static bool Hinted(Slot slot)
        {
            // A slot's Hint child is active while a dragged item could be dropped there.
            return Array.Find(slot.GetComponentsInChildren<Transform>(true), x => x.name == "Hint").gameObject.activeSelf;
        }

        static void Drag(Slot from, Slot to)
        {
            from.OnPointerDown(Data);
            from.OnBeginDrag(Data);
            to.OnDrop(Data);
            from.OnEndDrag(Data);
        }

        [Fact]
        public void ModelLoadsAndWornItemsShowTheirPreviewAndAddDefense()
        {
            if (Sandbox.Rerun()) return;
            Program.Start();
            GameObject underwear = Shown("Underwear"), chest = Shown("LeatherChestplate"), wood = Shown("WoodChestplate"), backpack = Shown("Backpack");
            var ui = CharacterUIController.I;
            var player = GameController.LocalPlayer;
            Assert.Equal("PlayerModelFemale(Clone)", ui.Root.GetComponentInChildren<CharacterModelUIHolder>(true).transform.GetChild(1).name);
            Assert.Equal("Cleaver", ui.MainTool.Slots[0].CurrentItem.Name);
            InventoryUIController.I.AddItem("LeatherChestplate", 1, out _);
            InventoryUIController.I.AddItem("Backpack", 1, out _);
            InventoryUIController.I.AddItem("LeatherHelmet", 1, out _);
            WindowsUIConroller.I.OpenInventory();
            EngineHost.Step(0.1f);

            var item = PocketSlot("LeatherChestplate");
            // Mid-drag the torso slot is hinted as a target for the chestplate and the head slot
            // is not; the hint goes after the drop.
            item.OnPointerDown(Data);
            item.OnBeginDrag(Data);
            Assert.True(Hinted(ui.Torso.Slots[0]));
            Assert.False(Hinted(ui.Head.Slots[0]));
            ui.Torso.Slots[0].OnDrop(Data);
            item.OnEndDrag(Data);
            Assert.False(Hinted(ui.Torso.Slots[0]));
            Assert.True(chest.activeSelf);
            Assert.False(wood.activeSelf || underwear.activeSelf);
            // Defense reads 3 with the leather chestplate, 5 with the helmet added and 2 once the
            // chestplate is removed, so the chestplate gives 3 and the helmet 2.
            Assert.Equal(3, player.Defense.Get());
            Drag(PocketSlot("LeatherHelmet"), ui.Head.Slots[0]);
            Assert.Equal(5, player.Defense.Get());

            Assert.False(RpgData.IsWearingBackPack.Get());
            InventoryUIController.I.AddItem("WoodenHelmet", 1, out _);
            // The bag slot refuses a helmet; only the backpack goes in and sets IsWearingBackPack.
            Drag(PocketSlot("WoodenHelmet"), ui.Bag.Slots[0]);
            Assert.False(ui.Bag.Slots[0].HasItem);
            Drag(PocketSlot("Backpack"), ui.Bag.Slots[0]);
            Assert.True(backpack.activeSelf && RpgData.IsWearingBackPack.Get());

            Drag(ui.Torso.Slots[0], PocketSlot(null));
            Assert.False(chest.activeSelf);
            // With the torso empty the underwear preview shows instead.
            Assert.True(underwear.activeSelf);
            Assert.Equal(2, player.Defense.Get());
            Drag(ui.Bag.Slots[0], PocketSlot(null));
            Assert.False(backpack.activeSelf || RpgData.IsWearingBackPack.Get());

            MonoSingleton<InventoryController>.Instance.Database.FindItemByName("BareHands", out ItemData hands);
            var bare = new SavableItem(hands);
            // With bare hands as main tool, UpdateMainTool gives true, the player holds that item
            // and the main tool slot shows as empty.
            Assert.True(ui.UpdateMainTool(bare));
            Assert.Same(bare, player.EquippedItem.Get());
            Assert.False(ui.MainTool.Slots[0].HasItem);

            // The main tool's helmet swapped for sandals: the head preview goes, the feet one shows.
            var db = MonoSingleton<InventoryController>.Instance.Database;
            db.FindItemByName("WoodenHelmet", out ItemData helmet);
            db.FindItemByName("WoodenSandals", out ItemData sandals);
            ui.MainTool.ItemHolders[0].SetItem(new SavableItem(helmet));
            Assert.True(Shown("WoodenHelmet").activeSelf);
            ui.MainTool.ItemHolders[0].SetItem(new SavableItem(sandals));
            Assert.False(Shown("WoodenHelmet").activeSelf);
            Assert.True(Shown("WoodenSandals").activeSelf);
        }

        static void Rename(string name)
        {
            // Taps Rename, types the name into the notification window's input field and confirms
            // with Ok.
            Tap(CharacterUIController.I.Root, "Rename");
            NotificationWindowUIController.I.Root.GetComponentInChildren<TMP_InputField>(true).text = name;
            Tap(NotificationWindowUIController.I.Root, "Ok");
        }

        [Fact]
        public void ANewNameIsSavedAndLocksRenamingFor30Days()
        {
            if (Sandbox.Rerun()) return;
            Program.Start();
            WindowsUIConroller.I.OpenInventory();
            var old = RpgData.Name.Get();
            // An empty name and the unchanged name both leave the name as it was and start no
            // lock.
            Rename("");
            Rename(old);
            Assert.Equal(old, RpgData.Name.Get());
            Assert.True(RpgData.NextTimeChangeName <= DateTime.UtcNow);

            RpgData.NextTimeChangeName = DateTime.UtcNow.AddDays(-61);
            // The name comes back shortened to "Robinson Crusoe", the lock runs 30 days from now
            // and the window closes.
            Rename("Robinson Crusoe Island");
            Assert.Equal("Robinson Crusoe", RpgData.Name.Get());
            Assert.InRange((RpgData.NextTimeChangeName - DateTime.UtcNow).TotalDays, 29.9, 30);
            Assert.False(NotificationWindowUIController.I.Root.activeSelf);

            RpgData.NextTimeChangeName = DateTime.UtcNow.AddDays(12.5);
            Tap(CharacterUIController.I.Root, "Rename");
            // 12.5 days left reads as 12 days, and the tap only shows this message.
            Assert.Equal("You can change your name in 12 days.", NotificationWindowUIController.I.Root.GetComponentsInChildren<TextMeshProUGUI>()[1].text);
            Assert.Equal("Robinson Crusoe", RpgData.Name.Get());
        }
    }
}
