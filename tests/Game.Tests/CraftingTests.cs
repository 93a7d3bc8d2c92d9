using Example;
using TMPro;
using UltimateSurvival;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Velnotia.Storage;
using Velnotia.UI;
using Xunit;
using static Game.Tests.CharacterTests;

namespace Game.Tests
{
    public class CraftingTests
    {
        static RequiredItemSlot Required(Transform parent)
        {
            var slot = GameScene.Add<RequiredItemSlot>(parent, "Slot");
            slot.gameObject.AddComponent<RectTransform>();
            Add<Image>(slot, "_image");
            Add<TextMeshProUGUI>(slot, "_text");
            return slot;
        }

        static string Text(Component c) => c.GetComponentInChildren<TextMeshProUGUI>(true).text;

        static ItemData Item(string name)
        {
            MonoSingleton<InventoryController>.Instance.Database.FindItemByName(name, out ItemData item);
            return item;
        }

        static bool On(Component c) => c.gameObject.activeSelf;

        [Fact]
        public void DetailsShowHeldCountsThenLockLearnOrCraft()
        {
            if (Sandbox.Rerun()) return;
            CraftingDetailsUIController d = null;
            TextMeshProUGUI name = null, price = null, level = null, badge = null;
            Button craft = null, learn = null;
            Image locked = null;
            var slots = new RequiredItemSlot[6];
            Start(s =>
            {
                d = GameScene.Add<CraftingDetailsUIController>(GameScene.Window<CraftingUIController>(s.Gui, "Crafting").Root.transform, "Details");
                Add<Image>(d, "_image");
                name = Add<TextMeshProUGUI>(d, "_name");
                Add<TextMeshProUGUI>(d, "_description");
                Add<TextMeshProUGUI>(d, "_notificator").gameObject.AddComponent<Animator>();
                price = Add<TextMeshProUGUI>(d, "_pointsPrice");
                level = Add<TextMeshProUGUI>(d, "_levelReq");
                locked = Add<Image>(d, "_locked");
                craft = Add<Button>(d, "_craftBtn");
                learn = Add<Button>(d, "_learnBtn");
                for (int i = 0; i < slots.Length; i++)
                    slots[i] = Required(d.transform);
                badge = Add<TextMeshProUGUI>(Add<BadgeController>(GameScene.Add<CraftingButtonController>(s.Gui, "CraftingButton"), "_badge"), "_counter");
            });
            var unlearned = CraftingUIController.I.UnlearnedRecipesCount;
            Assert.Equal(unlearned.ToString(), badge.text);
            WindowsUIConroller.I.OpenCrafting();
            EngineHost.Step(0.1f);
            InventoryUIController.I.AddItem("Log", 2, out _);
            InventoryUIController.I.AddItem("Stone", 1, out _);

            d.ShowDetails(Item("Pickaxe"));
            Assert.Equal("Pickaxe", name.text);
            Assert.Equal("2/2", Text(slots[0]));
            Assert.Equal("<color=\"red\">1</color>/5", Text(slots[1]));
            Assert.False(On(slots[2]) || On(craft) || On(locked));
            Assert.True(On(learn));
            Assert.Equal("1", price.text);

            RpgData.LearnBlueprint("Pickaxe");
            RpgData.LearnPoints.Set(RpgData.LearnPoints.Get() + 1);
            Assert.Equal((unlearned - 1).ToString(), badge.text);
            d.ShowDetails(Item("Pickaxe"));
            Assert.True(On(craft));
            Assert.False(On(learn));

            d.ShowDetails(Item("Rope"));
            Assert.Equal("<color=\"red\">0</color>/5", Text(slots[0]));
            Assert.False(On(slots[1]));

            RpgData.LearnBlueprint("Axe");
            d.ShowDetails(Item("Axe"));
            Assert.Equal("Level 2 required", level.text);
            Assert.True(On(locked));
            Assert.False(On(craft) || On(learn));
        }

        [Fact]
        public void HoldingASlotShowsTheInspectorOnScreenUntilRelease()
        {
            if (Sandbox.Rerun()) return;
            ItemInspectorUIController inspector = null;
            RequiredItemSlot required = null;
            TextMeshProUGUI title = null, desc = null;
            Start(s =>
            {
                s.Gui.parent.gameObject.AddComponent<RectTransform>();
                inspector = GameScene.Window<ItemInspectorUIController>(s.Gui, "Inspector");
                inspector.Root.AddComponent<RectTransform>();
                GameScene.Set(inspector, "waitTime", 0.5f);
                title = Add<TextMeshProUGUI>(inspector, "_title");
                desc = Add<TextMeshProUGUI>(inspector, "_description");
                required = Required(s.Gui);
            });
            var data = new PointerEventData(null) { pressEventCamera = new GameObject("Camera").AddComponent<Camera>() };
            WindowsUIConroller.I.OpenInventory();
            var slot = PocketSlot("StoneHatchet");
            var root = inspector.Root;
            slot.OnPointerDown(data);
            EngineHost.Step(0.3f);
            Assert.False(root.activeSelf);
            EngineHost.Step(0.3f);
            Assert.True(root.activeSelf);
            Assert.Equal("Stone hatchet", title.text);
            Assert.Equal("Chops trees.", desc.text);
            Assert.Equal(new Vector3(0, 100, 0), root.transform.localPosition);
            slot.OnPointerUp(data);
            Assert.False(root.activeSelf);

            // Near the top edge: above and right would leave the screen, so it goes below.
            slot.transform.position = new Vector3(0, 500, 0);
            slot.OnPointerDown(data);
            EngineHost.Step(0.6f);
            Assert.Equal(new Vector3(0, 400, 0), root.transform.localPosition);
            PocketSlot(null).OnPointerDown(data);
            Assert.False(root.activeSelf);

            slot.OnPointerDown(data);
            EngineHost.Step(0.2f);
            slot.OnPointerUp(data);
            EngineHost.Step(0.6f);
            Assert.False(root.activeSelf);

            required.Init(new RequiredItem { Name = "Rope" }, Item("Rope"), 0);
            required.OnPointerDown(data);
            Assert.Equal("Rope", title.text);
            Assert.True(root.activeSelf);
            required.OnPointerUp(data);
            Assert.False(root.activeSelf);
        }
    }
}
