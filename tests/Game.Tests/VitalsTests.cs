/*
 * Checks the player's vital stats: saved values, eating and drinking from pocket slots, warning
 * icons, stat messages and experience levels. The restart test runs FirstRun and SecondRun over
 * one data directory and compares the stored health, hunger, thirst and stamina. The other tests
 * change stats through the player's Set and Try calls, then read back the values, the warning
 * objects and the recorded analytics events.
 */
using System;
using System.Linq;
using Firebase.Analytics;
using Example;
using Object = UnityEngine.Object;
using TMPro;
using UltimateSurvival;
using UltimateSurvival.GUISystem;
using UnityEngine;
using UnityEngine.UI;
using Velnotia.Core;
using Velnotia.Storage;
using Velnotia.UI;
using Xunit;

namespace Game.Tests
{
    public class VitalsTests
    {
        static Slot PocketSlot(string item)
        {
            // First throws when no pocket slot holds an item of that name.
            return InventoryUIController.I.PocketContainer.Slots.First(s => s.HasItem && s.CurrentItem.Name == item);
        }

        [Fact]
        public void VitalsSurviveARestart()
        {
            var dir = Sandbox.NewDataDir();
            Sandbox.Run(GetType(), nameof(FirstRun), dir);
            Sandbox.Run(GetType(), nameof(SecondRun), dir);
        }

        public void FirstRun()
        {
            var p = Program.Start().Player;
            Assert.True(p.IsStatsInited);
            p.Hunger.Set(40f);
            // Raw meat raises hunger from 40 to 50, which SecondRun reads back, and takes one from
            // a stack of 5.
            var meat = PocketSlot("RawMeat");
            Assert.True(p.ConsumeItem.Try(meat));
            Assert.Equal(4, meat.CurrentItem.CurrentInStack);
            p.Thirst.Set(7f);
            p.Stamina.Set(0.2f);
            p.ChangeHealth.Try(new HealthEventData(-30f));
        }

        public void SecondRun()
        {
            var p = Program.Start().Player;
            Assert.Equal(new[] { 70f, 50f, 7f, 0.2f }, new[] { p.Health.Current, p.Hunger.Get(), p.Thirst.Get(), p.Stamina.Get() });
        }

        [Fact]
        public void ConsumeNeedsAConsumableAndAPause()
        {
            if (Sandbox.Rerun()) return;
            var p = Program.Start().Player;
            p.Thirst.Set(50f);
            var water = PocketSlot("WaterBottle");
            Assert.True(p.ConsumeItem.Try(water));
            // A second consume right after the first is refused. Thirst is raised only once, from
            // 50 to 80, and the bottles drop only once, from 3 to 2.
            Assert.False(p.ConsumeItem.Try(water));
            Assert.Equal(80f, p.Thirst.Get());
            Assert.Equal(2, water.CurrentItem.CurrentInStack);
            EngineHost.Step(0.2f);
            // After the 0.2 s pause, a non-consumable item is refused and its stack stays at 1.
            Assert.False(p.ConsumeItem.Try(PocketSlot("StoneHatchet")));
            Assert.Equal(1, PocketSlot("StoneHatchet").CurrentItem.CurrentInStack);
            InventoryUIController.I.AddItem("CookedMeat", 1, out _);
            p.ChangeHealth.Try(new HealthEventData(-50f));
            // Health of 50 plus 5 from cooked meat gives 55, so the pause after drinking is at
            // most 0.2 s.
            Assert.True(p.ConsumeItem.Try(PocketSlot("CookedMeat")));
            Assert.Equal(55f, p.Health.Current);
        }

        [Fact]
        public void WarningsShowBelowTheirLimits()
        {
            if (Sandbox.Rerun()) return;
            AppModel.GameState.PlayerConfig.MaxHealth = 200;
            var p = Program.Start().Player;
            var signs = Object.FindObjectOfType<PlayerVitalSigns>();
            GameObject health = Play.Get<GameObject>(signs, "_health"), hunger = Play.Get<GameObject>(signs, "_hunger"), thirst = Play.Get<GameObject>(signs, "_thirst");
            p.Hunger.Set(9.9f);
            p.Thirst.Set(9f);
            Assert.Equal(200f, p.Health.MaxHealth);
            // With the maximum at 200, 81 damage leaves 119 health. Hunger at 9.9 and thirst at 9
            // are below 10, so all three warnings show.
            p.ChangeHealth.Try(new HealthEventData(-81f));
            Assert.True(hunger.activeSelf && thirst.activeSelf && health.activeSelf);
            p.Hunger.Set(10f);
            p.Thirst.Set(10f);
            // At 120 health, with hunger and thirst at exactly 10, none of the warnings show: each
            // appears only strictly below its limit.
            p.ChangeHealth.Try(new HealthEventData(1f));
            Assert.False(hunger.activeSelf || thirst.activeSelf || health.activeSelf);
        }

        [Fact]
        public void DamageMessageShowsInTheGivenColour()
        {
            if (Sandbox.Rerun()) return;
            Program.Start();
            var message = Object.FindObjectOfType<StatsMessageController>();
            var icon = Play.Get<Sprite>(message, "m_ThirstIcon");
            message.Show(StatMessageType.Thirst, new Color(1f, 0f, 0f, 0.3f));
            var text = message.GetComponentInChildren<TextMeshProUGUI>();
            Assert.Equal("You are dying of thirst!", text.text);
            // The given colour's alpha is replaced by full opacity, while its red, green and blue
            // are kept.
            Assert.Equal(new Color(1f, 0f, 0f, 1f), text.color);
            Assert.Same(icon, message.GetComponentInChildren<Image>().sprite);
            Assert.Equal("Show", message.GetComponent<Animator>().Triggers.Single());
        }

        [Fact]
        public void XpChainsLevelUps()
        {
            if (Sandbox.Rerun()) return;
            var p = Program.Start().Player;
            AdsTests.RecordAnalytics();
            p.Hunger.Set(20f);
            p.ChangeHealth.Try(new HealthEventData(-40f));
            // At 19 XP the player stays at level 1 and hunger keeps its set value, so nothing is
            // refilled short of a level.
            p.IncreaseXp.Try(19);
            Assert.Equal(1, p.Level.Get());
            Assert.Equal(20f, p.Hunger.Get());
            p.IncreaseXp.Try(1);
            // The 20th point reaches level 2 with 1 XP, grants 3 learn points and refills hunger
            // and health to 100.
            Assert.Equal(new[] { 2, 1, 3 }, new[] { p.Level.Get(), p.XP.Get(), RpgData.LearnPoints.Get() });
            Assert.Equal(new[] { 100f, 100f }, new[] { p.Hunger.Get(), p.Health.Current });
            p.IncreaseXp.Try(400);
            // 400 XP crosses two more levels in one call, ending at level 4 with 3 XP. Each level
            // adds 3 learn points and one CurrentLevel_ event, and RpgData holds the same level
            // and XP.
            Assert.Equal(new[] { 4, 3, 6, 6 }, new[] { p.Level.Get(), p.XP.Get(), RpgData.LearnPoints.Get(), RpgData.TotalLearnPoints.Get() });
            Assert.Equal(new[] { 4, 3 }, new[] { RpgData.PlayerLevel.Get(), RpgData.XP.Get() });
            Assert.Equal(new[] { "CurrentLevel_2", "CurrentLevel_3", "CurrentLevel_4" },
                FirebaseAnalytics.Events.Select(e => e.Name).Where(n => n.StartsWith("CurrentLevel_")));
            RpgData.BoostFactor.Set(1.5f);
            RpgData.XpBoostExpiredDate = DateTime.UtcNow.AddHours(1);
            p.IncreaseXp.Try(7);
            // While the boost is active, 7 × 1.5 = 10.5 is added as 11, taking XP from 3 to 14.
            // Once the boost has expired, 7 is added as it is.
            Assert.Equal(14, p.XP.Get());
            RpgData.XpBoostExpiredDate = DateTime.UtcNow.AddHours(-1);
            p.IncreaseXp.Try(7);
            Assert.Equal(21, p.XP.Get());
        }
    }
}
