using System.Linq;
using Example;
using UltimateSurvival;
using UltimateSurvival.AI;
using UnityEngine;
using Velnotia;
using Xunit;

namespace Game.Tests
{
    public class WorldTests
    {
        static EntityEventHandler Resource(GameScene s, string name, bool destroyOnDeath)
        {
            var tree = GameScene.Child(s.Root.transform, name);
            var entity = tree.AddComponent<EntityEventHandler>();
            tree.AddComponent<EntityVitals>();
            var death = tree.AddComponent<RespawnableEntityDeathHandler>();
            GameScene.Set(death, "m_RespawnTime", 30f);
            GameScene.Set(death, "m_destroyOnDeath", destroyOnDeath);
            return entity;
        }

        [Fact]
        public void DeadResourceComesBackAfterItsRespawnTime()
        {
            if (Sandbox.Rerun()) return;
            EntityEventHandler tree = null, rock = null;
            VitalsTests.StartGame(s =>
            {
                tree = Resource(s, "Tree", false);
                rock = Resource(s, "Rock", true);
            });
            tree.ChangeHealth.Try(new HealthEventData(-150f));
            rock.ChangeHealth.Try(new HealthEventData(-150f));
            Assert.False(tree.gameObject.activeSelf);
            EngineHost.Run(29f);
            Assert.False(tree.gameObject.activeSelf);
            Assert.True(rock == null);
            EngineHost.Run(1.1f);
            Assert.True(tree.gameObject.activeSelf);
            Assert.Equal(100f, tree.Health.Current);

            PlayerPrefs.SetInt("devmode_QuickResourcesRespawn", 1);
            tree.ChangeHealth.Try(new HealthEventData(-150f));
            EngineHost.Run(10.1f);
            Assert.True(tree.gameObject.activeSelf);
        }

        [Fact]
        public void AnimalTakesItsStatsFromTheConfig()
        {
            if (Sandbox.Rerun()) return;
            GameObject raptor = null;
            VitalsTests.StartGame(s =>
            {
                raptor = GameScene.Child(s.Root.transform, "Raptor");
                raptor.AddComponent<EntityEventHandler>();
                raptor.AddComponent<EntityVitals>();
                raptor.AddComponent<AISettings>();
                GameScene.Set(raptor.AddComponent<AnimalStatsUpdater>(), "_name", "Velociraptor");
                GameScene.Child(raptor.transform, "Loot").AddComponent<LootObject>().gameObject.SetActive(false);
            });
            var entity = raptor.GetComponent<EntityEventHandler>();
            Assert.Equal(new[] { 240f, 240f }, new[] { entity.Health.MaxHealth, entity.Health.Current });
            var ai = raptor.GetComponent<AISettings>();
            Assert.Equal(new[] { 14f, 8.5f }, new[] { ai.HitDamage, ai.MaxAttackDistance });
            var meat = raptor.GetComponentInChildren<LootObject>(true).ItemHolders.First(h => h.HasItem);
            Assert.Equal("RawMeat", meat.CurrentItem.Name);
            Assert.Equal(4, meat.CurrentItem.CurrentInStack);
        }

        [Fact]
        public void AnimalsSwitchByDistanceToThePlayer()
        {
            if (Sandbox.Rerun()) return;
            var player = VitalsTests.StartGame();
            var xs = new[] { 10f, 90f, 78f, -78f };
            var animals = xs.Select(x => new GameObject("Animal")).ToArray();
            for (int i = 0; i < xs.Length; i++)
            {
                animals[i].transform.position = new Vector3(xs[i], 0f, 0f);
                AnimalEnabler.I.StartTracking(animals[i]);
            }
            animals[2].SetActive(false);
            EngineHost.Run(0.4f);
            Assert.True(animals[1].activeSelf);
            EngineHost.Run(0.2f);
            Assert.Equal(new[] { true, false, false, true }, animals.Select(a => a.activeSelf));
            player.transform.position = new Vector3(20f, 0f, 0f);
            EngineHost.Run(0.5f);
            Assert.Equal(new[] { true, true, true, false }, animals.Select(a => a.activeSelf));
        }
    }
}
