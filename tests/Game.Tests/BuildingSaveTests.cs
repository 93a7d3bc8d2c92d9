/*
 * Checks that buildings survive a restart. Two program starts run in turn through Sandbox on one
 * data directory: the first builds, fills containers and quits, and the second asserts what was
 * restored. Pieces are compared by name in each BuildingHolder's Pieces list, and item holders
 * through StationTests.Held.
 */
using System;
using System.Linq;
using Example;
using UltimateSurvival;
using UltimateSurvival.Building;
using UnityEngine;
using Velnotia.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
    public class BuildingSaveTests
    {
        [Fact]
        public void SavedPiecesComeBackOnTheNextStartEachInTheListOfItsFirstRestorableComponent()
        {
            // Both runs share the directory, so the second start reads what the first one saved on
            // quit.
            var dir = Sandbox.NewDataDir();
            Sandbox.Run(GetType(), nameof(FirstRun), dir);
            Sandbox.Run(GetType(), nameof(SecondRun), dir);
        }

        // A piece of the database, placed as the building plan places it.
        static GameObject Build(Transform building, string piece)
        {
            var go = Object.Instantiate(GameController.Instance.BuildableDatabase.GetGameObject(piece), building);
            go.name = piece;
            return go;
        }

        // The starter camp: the campfire gets the start meat, the box logs. A new building: a wall, a
        // construction site, and a box that is also a campfire. Then the game quits.
        public void FirstRun()
        {
            var player = Program.Start().Player;
            var camp = Object.FindObjectOfType<BuildingHolder>();
            Assert.Equal(new[] { "StorageBox", "Campfire", "Furnace" }, camp.Pieces.Select(x => x.Name));
            camp.GetComponentInChildren<OneItemInteractable>().OnInteract(player, null);
            StationTests.Put("RawMeat", 5, "Input");
            GameController.Instance.ItemDatabase.FindItemByName("Log", out ItemData log);
            // Three logs go into the camp's storage box; they are expected back in its first
            // holder.
            CollectionUtils.AddItem(log, 3, camp.GetComponentInChildren<LootObject>().ItemHolders);

            var building = new GameObject("Base").AddComponent<BuildingHolder>().transform;
            var wall = Build(building, "Wall").transform;
            wall.position = new Vector3(1, 2, 3);
            wall.eulerAngles = new Vector3(0, 90, 0);
            Build(building, "ConstructionSite");
            // This extra OneItemInteractable is not restored: after the restart the new building
            // has none.
            Build(building, "StorageBox").AddComponent<OneItemInteractable>();
            // Three seconds in 0.1 s steps let the campfire work before Quit saves the game.
            EngineHost.Run(3f, 0.1f);
            EngineHost.Quit();
        }

        public void SecondRun()
        {
            Program.Start();
            var buildings = Object.FindObjectsOfType<BuildingHolder>();
            // The new building comes back as Wall, StorageBox, ConstructionSite, not in the order
            // its pieces were built.
            Assert.Equal(new[] { "StorageBox Campfire Furnace", "Wall StorageBox ConstructionSite" },
                buildings.Select(b => string.Join(" ", b.Pieces.Select(x => x.Name))));
            Assert.Null(buildings[1].GetComponentInChildren<OneItemInteractable>());
            var wall = buildings[1].Pieces[0].transform;
            // The angle is rounded to three places because Euler angles read back from a rotation
            // carry float error.
            Assert.Equal(new[] { 1f, 2f, 3f, 90f }, new[] { wall.position.x, wall.position.y, wall.position.z, (float)Math.Round(wall.eulerAngles.y, 3) });
            Assert.Equal("Log 3", StationTests.Held(buildings[0].GetComponentInChildren<LootObject>().ItemHolders[0]));
            Assert.Equal(new[] { "StoneHatchet", "WaterBottle" },
                InventoryUIController.I.PocketContainer.ItemHolders.Where(x => x.HasItem).Select(x => x.CurrentItem.Name));

            // The campfire's saved 1.5 s of progress goes on, plus the whole seconds between the starts.
            var campfire = buildings[0].GetComponentInChildren<OneItemInteractable>();
            Assert.Equal("RawMeat 10", StationTests.Held(campfire.InputHolder));
            Assert.InRange(campfire.Progress.Get(), 0.15f, 0.8f);
        }
    }
}
