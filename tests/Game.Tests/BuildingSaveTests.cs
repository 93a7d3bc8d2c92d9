using System.Collections.Generic;
using System.Linq;
using Example;
using UltimateSurvival;
using UltimateSurvival.Building;
using UnityEngine;
using Velnotia.SaveStateSystem;
using Velnotia.SaveStateSystem.Dto;
using Xunit;

namespace Game.Tests
{
    public class BuildingSaveTests
    {
        const string File = "Buildings.json";

        [Fact]
        public void SavedPiecesComeBackOnTheNextStartEachInTheListOfItsFirstRestorableComponent()
        {
            var dir = Sandbox.NewDataDir();
            Sandbox.Run(GetType(), nameof(FirstRun), dir);
            Sandbox.Run(GetType(), nameof(SecondRun), dir);
        }

        static T Piece<T>(T component) where T : Component
        {
            component.gameObject.AddComponent<BuildingPiece>();
            return component;
        }

        // A wall, a storage box, a campfire at work, a furnace, a construction site, and a box that is
        // also a campfire.
        public void FirstRun()
        {
            BuildingHolder building = null;
            OneItemInteractable campfire = null;
            StationTests.Start(s =>
            {
                var parent = (building = GameScene.Add<BuildingHolder>(s.Root.transform, "Base")).transform;
                var wall = GameScene.Add<BuildingPiece>(parent, "Wall").transform;
                wall.position = new Vector3(1, 2, 3);
                wall.eulerAngles = new Vector3(0, 90, 0);
                Piece(GameScene.Add<LootObject>(parent, "Box"));
                campfire = Piece(StationTests.Station<OneItemInteractable>(parent, "Campfire"));
                Piece(StationTests.Station<BurnableItemInteractable>(parent, "Furnace"));
                GameScene.Set(Piece(GameScene.Add<ConstructableItem>(parent, "Site")), "m_RequiredItems", new ConstructableSlotInfo[0]);
                Piece(StationTests.Station<OneItemInteractable>(parent, "Campfire")).gameObject.AddComponent<LootObject>().name = "CampfireBox";
            });
            var save = new BuildableSaveSystem(File) { BuildingHolders = new List<BuildingHolder> { building } };
            Assert.Empty(save.TryRestoreState().dataList);

            ItemData meat;
            GameController.Instance.ItemDatabase.FindItemByName("RawMeat", out meat);
            campfire.InputHolder.TryAddItem(meat, 5, out int added);
            EngineHost.Run(3f, 0.1f);
            save.SaveState();
        }

        public void SecondRun()
        {
            StationTests.Start();
            var building = new BuildableSaveSystem(File).TryRestoreState().dataList.Single();
            var wall = building.BuildingsHolder.dataList.Single();
            Assert.Equal("Wall", wall.objName);
            Assert.Equal(new[] { 1f, 2f, 3f, 90f }, new[] { wall.position.X, wall.position.Y, wall.position.Z, (float)System.Math.Round(wall.rotation.Y, 3) });
            Assert.Equal(new[] { "Box", "CampfireBox" }, building.StorageBoxesHolder.dataList.Select(x => x.objName));
            Assert.Equal("Campfire", building.OneItemInteractableHolder.dataList.Single().objName);
            Assert.Equal("Furnace", building.BurnableItemInteractableHolder.dataList.Single().objName);
            Assert.Equal("Site", building.ConstructableItemInteractableHolder.dataList.Single().objName);

            // The campfire's saved 1.5 s of progress goes on, plus the whole seconds between the starts.
            var campfire = StationTests.Place<OneItemInteractable, OneItemDto>("Campfire", building.OneItemInteractableHolder.dataList[0])[0];
            Assert.Equal("RawMeat 5", StationTests.Held(campfire.InputHolder));
            Assert.InRange(campfire.Progress.Get(), 0.15f, 0.8f);
        }
    }
}
