/*
 * Drives the crafting window through its own UI entry points and checks learning, crafting, the
 * details panel and the hold-to-inspect popup against game data. The helpers read private fields
 * of CraftingUIController and its details panel by name, through Get from the static Play import,
 * so renaming one of those fields breaks them. Each test starts the program before it opens
 * crafting, because Details and Tap read singletons that only exist after start. Time moves only
 * through EngineHost.Step or Run, so timed behaviour such as craft duration and hold delay is
 * checked at exact offsets.
 */
using System.Linq;
using Example;
using Firebase.Analytics;
using TMPro;
using UltimateSurvival;
using UltimateSurvival.GUISystem;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Velnotia.Storage;
using Velnotia.UI;
using Xunit;
using static Game.Tests.Play;

namespace Game.Tests
{
    public class CraftingTests
    {
        /// <summary>
        /// Looked up again on every use, so it always gives the controller's current _details field
        /// rather than a cached panel.
        /// </summary>
        static CraftingDetailsUIController Details => Get<CraftingDetailsUIController>(CraftingUIController.I, "_details");

        /// <summary>
        /// Reads a named private field of the details panel; Press, the notificator, the progress
        /// bar and the highlight all come through here.
        /// </summary>
        static T Part<T>(string field) => Get<T>(Details, field);

        /// <summary>
        /// Inactive children are included, so a hidden slot's label can still be read; the first
        /// text found is used.
        /// </summary>
        static string Text(Component c) => c.GetComponentInChildren<TextMeshProUGUI>(true).text;

        /// <summary>
        /// Uses activeSelf, so a part counts as on even when one of its parents is hidden.
        /// </summary>
        static bool On(Component c) => c.gameObject.activeSelf;

        /// <summary>
        /// Inactive slots are included, so indices stay fixed across recipes: Slots[1] of a
        /// one-ingredient recipe still exists but is off, as the Rope checks expect.
        /// </summary>
        static RequiredItemSlot[] Slots => Details.GetComponentsInChildren<RequiredItemSlot>(true);

        // The way in from the main screen: its crafting button.
        static void OpenCrafting()
        {
            Object.FindObjectOfType<CraftingButtonController>().GetComponent<Button>().onClick.Invoke();
            // One 0.1 second step lets the window open before the tests read its parts.
            EngineHost.Step(0.1f);
        }

        static void Tap(string item)
        {
            // Selects a recipe the way a touch does, with a down then an up on the same slot and
            // no step between them, so no hold time passes.
            var slot = Get<ItemContainer>(CraftingUIController.I, "_recipes").Slots.Find(x => x.CurrentItem.Name == item);
            slot.OnPointerDown(new PointerEventData(null));
            slot.OnPointerUp(new PointerEventData(null));
        }

        /// <summary>
        /// Invokes onClick directly, so listeners run whatever the button's active state; the tests
        /// check On separately.
        /// </summary>
        static void Press(string button) => Part<Button>(button).onClick.Invoke();

        /// <summary>
        /// Badge digits on the main screen's crafting button, read through its BadgeController's
        /// _counter; the tests compare them with UnlearnedRecipesCount.
        /// </summary>
        static string Badge => Get<TextMeshProUGUI>(Get<BadgeController>(Object.FindObjectOfType<CraftingButtonController>(), "_badge"), "_counter").text;

        [Fact]
        public void LearnThenCraftAnItemAndTryWithoutItsItems()
        {
            if (Sandbox.Rerun()) return;
            Program.Start();
            OpenCrafting();
            // Recording starts here, and the check at the end expects exactly the learn and craft
            // events that follow.
            AdsTests.RecordAnalytics();
            var note = Part<TextMeshProUGUI>("_notificator");
            Tap("Plank");
            // With no learn points at start, learning is refused and the notificator says so.
            Press("_learnBtn");
            Assert.Equal("Not enough learn points", note.text);
            Assert.False(RpgData.IsLearned("Plank"));

            // One point is exactly the Plank price, so learning leaves 0 and the badge drops to
            // the new unlearned count.
            RpgData.LearnPoints.Set(1);
            Press("_learnBtn");
            Assert.True(RpgData.IsLearned("Plank") && On(Part<Button>("_craftBtn")));
            Assert.Equal(0, RpgData.LearnPoints.Get());
            Assert.Equal(CraftingUIController.I.UnlearnedRecipesCount.ToString(), Badge);

            // With no Log, crafting is refused; the animator has seen Show twice, once for each
            // refusal.
            Press("_craftBtn");
            Assert.Equal("Not enough items to craft", note.text);
            Assert.Equal(new[] { "Show", "Show" }, note.GetComponent<Animator>().Triggers);

            // The Log is taken as soon as crafting starts, but the Plank arrives only at the end
            // of the craft time. At 2.9 seconds the bar is at least 0.9 full and there is still no
            // Plank; at 3.1 seconds the Plank is in and the highlight is off.
            InventoryUIController.I.AddItem("Log", 1, out _);
            Press("_craftBtn");
            Assert.Equal(0, InventoryUIController.I.GetItemCount("Log"));
            Assert.True(Part<GameObject>("_craftingBtnHighlight").activeSelf);
            EngineHost.Run(2.9f);
            Assert.Equal(0, InventoryUIController.I.GetItemCount("Plank"));
            Assert.InRange(Get<Image>(Part<ProgressBar>("_progressBar"), "_progress").fillAmount, 0.9f, 1f);
            EngineHost.Run(0.2f);
            Assert.Equal(1, InventoryUIController.I.GetItemCount("Plank"));
            Assert.False(Part<GameObject>("_craftingBtnHighlight").activeSelf);
            // A learn event and then a craft event, each name ending in the item name.
            Assert.Equal(new[] { "craftL_Plank", "craft_Plank" }, FirebaseAnalytics.Events.Select(e => e.Name));
        }

        [Fact]
        public void DetailsShowHeldCountsThenLockLearnOrCraft()
        {
            if (Sandbox.Rerun()) return;
            Program.Start();
            OpenCrafting();
            // Captured before any learning, so later badge values can be checked as this count
            // minus one.
            var unlearned = CraftingUIController.I.UnlearnedRecipesCount;
            Assert.Equal(unlearned.ToString(), Badge);
            // Two Logs and one Stone give Pickaxe one met requirement and one short one.
            InventoryUIController.I.AddItem("Log", 2, out _);
            InventoryUIController.I.AddItem("Stone", 1, out _);

            Tap("Pickaxe");
            Assert.Equal("Pickaxe", Part<TextMeshProUGUI>("_name").text);
            // Held/needed for each ingredient; a shortfall wraps the held count in a red color
            // tag, so 1 of 5 Stone shows in red.
            Assert.Equal("2/2", Text(Slots[0]));
            Assert.Equal("<color=\"red\">1</color>/5", Text(Slots[1]));
            // Pickaxe has two ingredients, so the third slot is off; while unlearned it has no
            // craft button and no lock, only the learn button priced at 1 point.
            Assert.False(On(Slots[2]) || On(Part<Button>("_craftBtn")) || On(Part<Image>("_locked")));
            Assert.True(On(Part<Button>("_learnBtn")));
            Assert.Equal("1", Part<TextMeshProUGUI>("_pointsPrice").text);

            RpgData.LearnBlueprint("Pickaxe");
            // Changing the points makes the button refresh its badge, which now counts one fewer
            // unlearned recipe.
            RpgData.LearnPoints.Set(RpgData.LearnPoints.Get() + 1);
            Assert.Equal((unlearned - 1).ToString(), Badge);
            Tap("Pickaxe");
            Assert.True(On(Part<Button>("_craftBtn")));
            Assert.False(On(Part<Button>("_learnBtn")));

            // Rope has one ingredient: holding zero shows red, and the second slot is hidden.
            Tap("Rope");
            Assert.Equal("<color=\"red\">0</color>/5", Text(Slots[0]));
            Assert.False(On(Slots[1]));

            // A learned Axe above the player's level shows the lock and the level text, and
            // neither action button.
            RpgData.LearnBlueprint("Axe");
            Tap("Axe");
            Assert.Equal("Level 2 required", Part<TextMeshProUGUI>("_levelReq").text);
            Assert.True(On(Part<Image>("_locked")));
            Assert.False(On(Part<Button>("_craftBtn")) || On(Part<Button>("_learnBtn")));

            // A crafting button that is gone no longer follows the learn points.
            var button = Object.FindObjectOfType<CraftingButtonController>();
            // The counter is kept before the button is destroyed; Destroy takes effect in the
            // step, and the later point change leaves the text at unlearned minus one.
            var counter = Get<TextMeshProUGUI>(Get<BadgeController>(button, "_badge"), "_counter");
            Object.Destroy(button.gameObject);
            EngineHost.Step(0.1f);
            RpgData.LearnPoints.Set(RpgData.LearnPoints.Get() + 1);
            Assert.Equal((unlearned - 1).ToString(), counter.text);
        }

        [Fact]
        public void HoldingASlotShowsTheInspectorOnScreenUntilRelease()
        {
            if (Sandbox.Rerun()) return;
            Program.Start();
            var inspector = ItemInspectorUIController.I;
            var title = Get<TextMeshProUGUI>(inspector, "_title");
            var desc = Get<TextMeshProUGUI>(inspector, "_description");
            WindowsUIConroller.I.OpenInventory();
            EngineHost.Step();
            // The start kit holds a StoneHatchet in the pocket.
            var slot = InventoryUIController.I.PocketContainer.Slots.Find(x => x.HasItem && x.CurrentItem.Name == "StoneHatchet");
            var data = new PointerEventData(null);
            var root = inspector.Root;
            slot.OnPointerDown(data);
            // The inspector appears only after a hold of between 0.3 and 0.6 seconds: hidden after
            // the first 0.3 second step, shown after the second.
            EngineHost.Step(0.3f);
            Assert.False(root.activeSelf);
            EngineHost.Step(0.3f);
            Assert.True(root.activeSelf);
            Assert.Equal("Stone hatchet", title.text);
            Assert.Equal("Chops trees.", desc.text);
            Assert.Equal(new Vector3(0, 100, 0), root.transform.localPosition);
            // Release hides it at once, with no step.
            slot.OnPointerUp(data);
            Assert.False(root.activeSelf);

            // Near the top edge: above and right would leave the screen, so it goes below.
            slot.transform.position = new Vector3(0, 500, 0);
            slot.OnPointerDown(data);
            EngineHost.Step(0.6f);
            // From a slot at y 500 it lands at local y 400, below rather than above.
            Assert.Equal(new Vector3(0, 400, 0), root.transform.localPosition);
            // A press on another slot, even an empty one, hides the shown inspector.
            InventoryUIController.I.PocketContainer.Slots.Find(x => !x.HasItem).OnPointerDown(data);
            Assert.False(root.activeSelf);

            // A release after 0.2 seconds cancels the pending show, so it is still hidden 0.6
            // seconds later.
            slot.OnPointerDown(data);
            EngineHost.Step(0.2f);
            slot.OnPointerUp(data);
            EngineHost.Step(0.6f);
            Assert.False(root.activeSelf);

            OpenCrafting();
            Tap("WoodenBow");
            var required = Slots[1];
            // In the crafting details, a required-item slot shows the inspector at once on press,
            // with no hold delay; WoodenBow's second ingredient is Rope.
            required.OnPointerDown(data);
            Assert.Equal("Rope", title.text);
            Assert.True(root.activeSelf);
            required.OnPointerUp(data);
            Assert.False(root.activeSelf);
        }
    }
}
