/*
 * Plays the starter camp's campfire and furnace: loading items into them by drag, running frames,
 * paid skips, and catching up on time away from saved station data. Open starts the game and
 * interacts with the first station of the given type. Put moves a stack from the pocket into a
 * slot of whichever station window is open. Held renders a holder as "Name count" for compact
 * checks. Each test returns at once when Sandbox.Rerun() is true.
 */
using System;
using System.IO;
using System.Linq;
using Example;
using TMPro;
using UltimateSurvival;
using UltimateSurvival.Building;
using UltimateSurvival.GUISystem;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Velnotia.Core.Utils;
using Velnotia.Dto;
using Velnotia.SaveStateSystem.Dto;
using Velnotia.Storage;
using Velnotia.UI;
using Velnotia.UI.Notification;
using Xunit;

namespace Game.Tests
{
    // Campfire (one-item): RawMeat -> CookedMeat (10 s, stack 20), 3 Berry -> BerryTea (8 s).
    // Furnace (smelting): MetalOre (Burn Time 5) -> MetalFragment; fuel Log (Fuel Time 20).
    // A one-item step adds 0.05 s a wait, a smelting tick 0.1 s: frames of 0.1 s end one wait each.
    public class StationTests
    {
        // Starts the game and interacts with the starter camp's station.
        static T Open<T>() where T : ProgressInteractableObject
        {
            var player = Program.Start().Player;
            var station = UnityEngine.Object.FindObjectOfType<T>();
            station.OnInteract(player, player.GetComponent<FPManager>());
            return station;
        }

        static AbstractUIController Window
        {
            // The one-item window is checked first; when it is closed, the furnace window is
            // returned whether it is open or not.
            get { return OneItemInteractableUIController.I.Root.activeSelf ? OneItemInteractableUIController.I : BurnableItemInteractableUIController.I; }
        }

        // Gets the items into the pocket and drags their stack onto the open window's slot.
        public static void Put(string item, int count, string slot)
        {
            // The out parameter reuses count, so after this line count holds what AddItem reports,
            // not the requested number.
            InventoryUIController.I.AddItem(item, count, out count);
            // Takes the last matching pocket slot and drags the whole stack in it, so items
            // already in the pocket go along: the start's RawMeat x5 plus 1 makes 6.
            var from = InventoryUIController.I.PocketContainer.Slots.Last(x => x.HasItem && x.CurrentItem.Name == item);
            var data = new PointerEventData(null);
            // Pointer down, begin drag, drop on the target's first slot and end drag: the order a
            // real drag delivers.
            from.OnPointerDown(data);
            from.OnBeginDrag(data);
            Find<ItemContainer>(Window, slot).Slots[0].OnDrop(data);
            from.OnEndDrag(data);
        }

        static T Find<T>(Component ui, string name) where T : Component
        {
            return ui.GetComponentsInChildren<T>(true).First(x => x.name == name);
        }

        public static string Held(ItemHolder holder)
        {
            // For example "Berry 6", or an empty string for an empty holder.
            return holder.HasItem ? holder.CurrentItem.Name + " " + holder.CurrentItem.CurrentInStack : "";
        }

        static ItemDto Item(string name, int count, string property = null, float value = 0f)
        {
            // With a property name, the DTO carries one name and value pair, such as Fuel Time 20.
            return property == null ? new ItemDto { ItemName = name, ItemCount = count }
                : new ItemDto { ItemName = name, ItemCount = count, propertyNames = { property }, propertyValues = { value } };
        }

        static long SecondsAgo(double seconds)
        {
            // 25.1 s ago is 251,000,000 ticks before now.
            return DateTime.UtcNow.Ticks - (long)(seconds * TimeSpan.TicksPerSecond);
        }

        [Fact]
        public void OneItemStationTurnsEachThreeBerriesIntoATeaUntilTheInputRunsOut()
        {
            if (Sandbox.Rerun()) return;
            var campfire = Open<OneItemInteractable>();
            var ui = OneItemInteractableUIController.I;
            Assert.True(ui.Root.activeSelf && InventoryUIController.I.Root.activeSelf);
            Assert.Equal("Campfire", Find<TextMeshProUGUI>(ui, "Title").text);

            Put("Berry", 6, "Input");
            // 80 frames of 0.05 s make 4 s of the 8 s tea. No berries are used yet, the bar is
            // about half full and the timer reads 00:04.
            EngineHost.Run(8f, 0.1f);
            Assert.Equal("Berry 6", Held(campfire.InputHolder));
            Assert.InRange(Find<Image>(ui, "Bar").fillAmount, 0.45f, 0.55f);
            Assert.Equal("00:04", Find<TextMeshProUGUI>(ui, "Timer").text);
            // 82 more frames add 4.1 s, which passes 8 s, so one tea is made from three berries.
            EngineHost.Run(8.2f, 0.1f);
            Assert.Equal("Berry 3", Held(campfire.InputHolder));
            Assert.Equal("BerryTea 1", Held(campfire.OutputHolder));

            var console = Console.Out;
            var log = new StringWriter();
            // Console output is captured while the input runs out, to check that no exception is
            // printed then.
            Console.SetOut(log);
            // 200 frames give 10 s, enough for the second tea's 8 s. After that the input is empty
            // and processing stops.
            EngineHost.Run(20f, 0.1f);
            Console.SetOut(console);
            Assert.DoesNotContain("Exception", log.ToString());
            Assert.Equal("", Held(campfire.InputHolder));
            Assert.Equal("BerryTea 2", Held(campfire.OutputHolder));
            Assert.False(campfire.Processing.Active || Find<TextMeshProUGUI>(ui, "Timer").gameObject.activeSelf);

            Find<Button>(ui, "Recipes").onClick.Invoke();
            var recipes = Find<TextMeshProUGUI>(NotificationWindowUIController.I, "Recipes").text;
            Assert.Contains("1x Raw meat -> Cooked meat", recipes);
            Assert.Contains("3x Berry -> Berry tea", recipes);
        }

        [Fact]
        public void SkipShowsItsPriceAndFinishesTheItemOnlyWhenTheCoinsHoldIt()
        {
            if (Sandbox.Rerun()) return;
            var campfire = Open<OneItemInteractable>();
            Put("RawMeat", 1, "Input");
            EngineHost.Run(1f, 0.1f);
            var skip = Find<Button>(Window, "Skip");
            Assert.True(skip.gameObject.activeSelf);
            // After 10 frames, 0.5 s of the 10 s meat is done, and the skip price reads 8.
            Assert.Equal("8", Find<TextMeshProUGUI>(skip, "Amount").text);

            RpgData.Coins.Set(7);
            // With 7 coins the skip does nothing: the coins and the output are unchanged.
            skip.onClick.Invoke();
            EngineHost.Step(0.1f);
            Assert.Equal(7, RpgData.Coins.Get());
            Assert.Equal("", Held(campfire.OutputHolder));

            RpgData.Coins.Set(8);
            skip.onClick.Invoke();
            EngineHost.Step(0.1f);
            // With 8 coins the whole price is paid and the current meat finishes, so the input
            // goes from 6 to 5.
            Assert.Equal(0, RpgData.Coins.Get());
            Assert.Equal("CookedMeat 1", Held(campfire.OutputHolder));
            Assert.Equal("RawMeat 5", Held(campfire.InputHolder));
        }

        [Fact]
        public void SmeltingStationBurnsEachOreIntoItsProductWhileFuelAndOreLast()
        {
            if (Sandbox.Rerun()) return;
            var furnace = Open<BurnableItemInteractable>();
            Assert.True(Window.Root.activeSelf && InventoryUIController.I.Root.activeSelf);
            Assert.Equal("Furnace", Find<TextMeshProUGUI>(Window, "Title").text);
            var fire = furnace.GetComponentInChildren<ParticleSystem>(true);
            var light = Find<Firelight>(furnace, "Light").gameObject;
            var damage = furnace.GetComponentInChildren<DamageArea>(true);
            var sound = furnace.GetComponent<AudioSource>();

            // The furnace input takes MetalOre but not the RawMeat stack offered first.
            Put("RawMeat", 1, "Input");
            Put("MetalOre", 2, "Input");
            Assert.Equal("MetalOre 2", Held(furnace.InputHolder));
            // Ore alone does not light the furnace. Fuel does, which starts the fire, the light
            // and the damage area.
            Assert.False(furnace.IsBurning.Get());
            Put("Log", 1, "Fuel");
            Assert.True(furnace.IsBurning.Get() && fire.isPlaying && light.activeSelf && damage.Active);
            // 60 ticks of 0.1 s make 6 s, past the first ore's 5 s.
            EngineHost.Run(6f, 0.1f);
            Assert.Equal("MetalFragment 1", Held(furnace.OutputHolder));
            Assert.Equal(0.6f, sound.volume, 3);

            // 80 more ticks finish the second ore at 10 s. With no ore left the furnace goes out
            // and the sound is silenced.
            EngineHost.Run(8f, 0.1f);
            Assert.Equal("MetalFragment 2", Held(furnace.OutputHolder));
            Assert.Equal("", Held(furnace.InputHolder));
            Assert.False(furnace.IsBurning.Get() || fire.isPlaying || light.activeSelf || damage.Active);
            Assert.Equal(0f, sound.volume);
            Assert.Equal("Log 1", Held(furnace.FuelHolder));
            // Fuel is spent only while ore burns: two ores of 5 s each take 10 of the log's 20 s.
            Assert.Equal(10f, furnace.FuelHolder.CurrentItem.GetPropertyValue("Fuel Time").Float.Current, 0);
        }

        [Fact]
        public void SmeltingStopsWhenTheLastFuelBurnsOutAndAPaidSkipFinishesTheCurrentOre()
        {
            if (Sandbox.Rerun()) return;
            var furnace = Open<BurnableItemInteractable>();
            Put("MetalOre", 6, "Input");
            Put("Log", 1, "Fuel");
            // 400 frames run. One log's 20 s would cover four 5 s ores, but only three finish,
            // which leaves three in the input.
            EngineHost.Run(40f, 0.1f);
            Assert.Equal("", Held(furnace.FuelHolder));
            Assert.False(furnace.IsBurning.Get());
            Assert.Equal("MetalFragment 3", Held(furnace.OutputHolder));
            Assert.Equal("MetalOre 3", Held(furnace.InputHolder));

            // The fourth ore burnt down to ~0 with the fuel; new fuel finishes it on the first tick.
            Put("Log", 1, "Fuel");
            EngineHost.Run(1f, 0.1f);
            Assert.Equal("MetalFragment 4", Held(furnace.OutputHolder));
            RpgData.Coins.Set(8);
            // 8 coins pay for the current, fifth ore, which leaves one of the six.
            Find<Button>(Window, "Skip").onClick.Invoke();
            EngineHost.Step(0.1f);
            Assert.Equal(0, RpgData.Coins.Get());
            Assert.Equal("MetalFragment 5", Held(furnace.OutputHolder));
            Assert.Equal("MetalOre 1", Held(furnace.InputHolder));
        }

        // Start catches up on the least of: input left, output room, whole seconds away.
        [Fact]
        public void RestoreCatchesUpOnTheTimeAwayUpToTheInputOrTheOutputRoom()
        {
            if (Sandbox.Rerun()) return;
            // meat builds a campfire with five RawMeat, the given output, the given elapsed
            // progress and a last time the given seconds ago.
            Func<ItemDto, float, double, OneItemDto> meat = (output, elapsed, away) =>
                new OneItemDto("Campfire", default, default, Item("RawMeat", 5), output, elapsed, SecondsAgo(away));
            // ore builds a furnace with two logs, the current one at 20 s, and three ores at 5 s
            // each, with no output.
            Func<double, SmeltingStationDto> ore = away => new SmeltingStationDto("Furnace", default, default,
                Item("Log", 2, "Fuel Time", 20f), Item("MetalOre", 3, "Burn Time", 5f), null, SecondsAgo(away));
            // Also: 9 berries (3 a tea) with room for one more tea; a furnace whose output is full.
            var berries = new OneItemDto("Campfire", default, default, Item("Berry", 9), Item("BerryTea", 9), 0f, SecondsAgo(3600));
            var full = new SmeltingStationDto("Furnace", default, default, Item("Log", 2, "Fuel Time", 20f),
                Item("MetalOre", 3, "Burn Time", 2f), new SimpleItemDto { ItemName = "MetalFragment", ItemCount = 100 }, SecondsAgo(3600));
            var none = new { dataList = new object[0] };
            // Written before the start, the saved buildings hold four campfires and three
            // furnaces, in the order the arrays below check.
            FileUtils.SerializeToJson(new { dataList = new[] { new { BuildingsHolder = none, StorageBoxesHolder = none,
                OneItemInteractableHolder = new { dataList = new[] { meat(null, 2f, 25.1), meat(null, 0f, 3600), meat(Item("CookedMeat", 18), 0f, 3600), berries } },
                BurnableItemInteractableHolder = new { dataList = new[] { ore(7.1), ore(3600), full } }, ConstructableItemInteractableHolder = none } } },
                "Buildings.json", true);
            Program.Start();
            var building = UnityEngine.Object.FindObjectOfType<BuildingHolder>();
            var campfires = building.GetComponentsInChildren<OneItemInteractable>();
            // 2 s done plus 25 whole seconds away is 27 s: two 10 s meats are cooked and the third
            // is 7 s in. An hour away cooks all five. An output of 18 has room for only 2 more in
            // a stack of 20. Nine berries with room for one tea use three.
            Assert.Equal(new[] { "RawMeat 3", "", "RawMeat 3", "Berry 6" }, campfires.Select(x => Held(x.InputHolder)));
            Assert.Equal(new[] { "CookedMeat 2", "CookedMeat 5", "CookedMeat 20", "BerryTea 10" }, campfires.Select(x => Held(x.OutputHolder)));
            // 7 s of the third meat done, 1 s more for each whole second that the start itself takes
            // (up to 2.9 s, with no change in the counts), then 0.7 s in the start's second.
            Assert.InRange(campfires[0].Progress.Get(), 0.77f, 0.971f);
            // Its output is full at a stack of 20, so this campfire has stopped.
            Assert.False(campfires[2].Processing.Active);

            var furnaces = building.GetComponentsInChildren<BurnableItemInteractable>();
            // 7 whole seconds finish one 5 s ore. An hour finishes all three, using 15 s and
            // leaving 5 s of the current log. The full furnace does nothing.
            Assert.Equal(new[] { "MetalOre 2", "", "MetalOre 3" }, furnaces.Select(x => Held(x.InputHolder)));
            Assert.Equal(new[] { "MetalFragment 1", "MetalFragment 3", "MetalFragment 100" }, furnaces.Select(x => Held(x.OutputHolder)));
            Assert.Equal(new[] { "Log 2", "Log 2", "Log 2" }, furnaces.Select(x => Held(x.FuelHolder)));
            // 13 s (less the start's whole seconds) and 5 s of the second log left; the burning one has
            // since used nine 0.1 s ticks.
            var fuel = furnaces.Select(x => Math.Round(x.FuelHolder.CurrentItem.GetPropertyValue("Fuel Time").Float.Current, 1)).ToArray();
            Assert.InRange(fuel[0], 10.1, 12.1);
            Assert.Equal(5, fuel[1]);
            Assert.Equal(20, fuel[2]);
            // Only the first furnace still has both ore and fuel, so only it keeps burning.
            Assert.Equal(new[] { true, false, false }, furnaces.Select(x => x.IsBurning.Get()));
        }
    }
}
