/*
 * Checks world objects on the started scene: resources that respawn, animal stats and loot taken
 * from config, and the enabler that switches animals on and off by distance. The tests damage
 * entities through ChangeHealth, advance simulated time with EngineHost and read private fields
 * through Play.Get. Results therefore depend on how much time has passed as much as on the calls
 * made.
 */
using System.Collections.Generic;
using System.Linq;
using Example;
using UltimateSurvival;
using UltimateSurvival.AI;
using UltimateSurvival.GUISystem;
using UnityEngine;
using Velnotia;
using Velnotia.UI;
using Xunit;

namespace Game.Tests
{
    public class WorldTests
    {
        [Fact]
        public void DeadResourceComesBackAfterItsRespawnTime()
        {
            if (Sandbox.Rerun()) return;
            var death = Program.Start().Root.GetComponentInChildren<RespawnableEntityDeathHandler>();
            var tree = death.Entity;
            tree.ChangeHealth.Try(new HealthEventData(-150f));
            Assert.False(tree.gameObject.activeSelf);
            // The respawn time is 30 s: the tree is still gone after 29 s and back after 30.1 s,
            // with its full health of 100.
            EngineHost.Run(29f);
            Assert.False(tree.gameObject.activeSelf);
            EngineHost.Run(1.1f);
            Assert.True(tree.gameObject.activeSelf);
            Assert.Equal(100f, tree.Health.Current);

            // With this PlayerPrefs flag set, the same resource is back within 10.1 s.
            PlayerPrefs.SetInt("devmode_QuickResourcesRespawn", 1);
            tree.ChangeHealth.Try(new HealthEventData(-150f));
            EngineHost.Run(10.1f);
            Assert.True(tree.gameObject.activeSelf);

            // A resource that is destroyed on death does not come back.
            GameScene.Set(death, "m_destroyOnDeath", true);
            tree.ChangeHealth.Try(new HealthEventData(-150f));
            EngineHost.Step();
            Assert.True(tree == null);
        }

        [Fact]
        public void AnimalTakesItsStatsFromTheConfig()
        {
            if (Sandbox.Rerun()) return;
            var raptor = Program.Start().Root.GetComponentInChildren<AnimalStatsUpdater>().gameObject;
            var entity = raptor.GetComponent<EntityEventHandler>();
            Assert.Equal(new[] { 240f, 240f }, new[] { entity.Health.MaxHealth, entity.Health.Current });
            var ai = raptor.GetComponent<AISettings>();
            Assert.Equal(new[] { 14f, 8.5f }, new[] { ai.HitDamage, ai.MaxAttackDistance });
            // Health 240, hit damage 14, attack distance 8.5 and four raw meat in the loot all
            // come from the config.
            var meat = raptor.GetComponentInChildren<LootObject>(true).ItemHolders.First(h => h.HasItem);
            Assert.Equal("RawMeat", meat.CurrentItem.Name);
            Assert.Equal(4, meat.CurrentItem.CurrentInStack);
        }

        // Killed, the animal shows its loot; the player opens it and drags its meat into the pocket.
        [Fact]
        public void KilledAnimalsLootIsOpenedAndTaken()
        {
            if (Sandbox.Rerun()) return;
            var raptor = Program.Start().Root.GetComponentInChildren<AnimalStatsUpdater>().GetComponent<EntityEventHandler>();
            var loot = raptor.GetComponentInChildren<LootObject>(true);
            raptor.ChangeHealth.Try(new HealthEventData(-100f));
            // 100 damage out of 240 health leaves the raptor alive, so the loot stays hidden until
            // the killing blow.
            Assert.False(loot.gameObject.activeSelf);
            raptor.ChangeHealth.Try(new HealthEventData(-1000f));
            Assert.True(loot.gameObject.activeSelf);

            loot.OnInteract(GameController.LocalPlayer, null);
            Assert.True(LootUIController.I.Root.activeSelf);
            var meat = Play.Get<ItemContainer>(LootUIController.I, "_itemContainer").Slots[0];
            var pocket = InventoryUIController.I.PocketContainer;
            meat.OnBeginDrag(null);
            pocket.Slots.First(s => !s.HasItem).OnDrop(null);
            meat.OnEndDrag(null);
            Assert.False(meat.HasItem);
            // The pocket already held 5 raw meat, so the dragged 4 make 9. The drag runs as begin,
            // drop onto an empty pocket slot, then end.
            Assert.Equal(9, pocket.GetItemCount("RawMeat"));
        }

        [Fact]
        public void AnimalsSwitchByDistanceToThePlayer()
        {
            if (Sandbox.Rerun()) return;
            var player = Program.Start().Player;
            // The enabler checks every half second since the scene's animal started; one ran just now.
            EngineHost.Step();
            var xs = new[] { 10f, 90f, 78f, -78f };
            var animals = xs.Select(x => new GameObject("Animal")).ToArray();
            for (int i = 0; i < xs.Length; i++)
            {
                animals[i].transform.position = new Vector3(xs[i], 0f, 0f);
                AnimalEnabler.I.StartTracking(animals[i]);
            }
            animals[2].SetActive(false);
            // 0.4 s in, no check has run yet, so the animal at x 90 is still active.
            EngineHost.Run(0.4f);
            Assert.True(animals[1].activeSelf);
            EngineHost.Run(0.2f);
            // The check at 0.5 s turns off the animal at 90 and leaves the ones at x 78 and -78 in
            // the states they had.
            Assert.Equal(new[] { true, false, false, true }, animals.Select(a => a.activeSelf));
            player.transform.position = new Vector3(20f, 0f, 0f);
            EngineHost.Run(0.5f);
            // From x 20 the distances are 10, 70, 58 and 98: the animals at 70 and 58 turn on and
            // the one at 98 turns off.
            Assert.Equal(new[] { true, true, true, false }, animals.Select(a => a.activeSelf));
        }

        // The scene's animal is tracked from its start until it is destroyed.
        [Fact]
        public void AnimalsTrackThemselvesWhileTheyLive()
        {
            if (Sandbox.Rerun()) return;
            var scene = Program.Start();
            var raptor = scene.Root.GetComponentInChildren<AnimalStatsUpdater>().gameObject;
            scene.Player.transform.position = new Vector3(200f, 0f, 0f);
            EngineHost.Run(0.5f);
            Assert.False(raptor.activeSelf);
            scene.Player.transform.position = new Vector3(0f, 0f, 0f);
            EngineHost.Run(0.5f);
            Assert.True(raptor.activeSelf);
            Object.Destroy(raptor);
            EngineHost.Step();
            // Destroying the animal removes it from the enabler's tracked list after one step.
            Assert.Empty(Play.Get<List<GameObject>>(AnimalEnabler.I, "_trackedAnimals"));
        }
    }
}
