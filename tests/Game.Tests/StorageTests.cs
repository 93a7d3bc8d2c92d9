/*
 * Checks that game data written through RpgData and LocalStorage outlives a restart, and how
 * single values map onto storage. The restart test runs FirstRun and then SecondRun over one
 * directory from Sandbox.NewDataDir, so what the first run stores is what the second loads.
 */
using System;
using Example;
using UltimateSurvival;
using UnityEngine.Purchasing;
using Velnotia.Core.IAP;
using Velnotia.Core.Utils;
using Velnotia.Storage;
using Xunit;

namespace Game.Tests
{
    public class StorageTests
    {
        [Fact]
        public void ProgressIsKeptAcrossARestart()
        {
            var dir = Sandbox.NewDataDir();
            Sandbox.Run(GetType(), nameof(FirstRun), dir);
            Sandbox.Run(GetType(), nameof(SecondRun), dir);
        }

        public void FirstRun()
        {
            Assert.True(RpgData.IsFirstTime);
            Assert.True(RpgData.ShowTutorial);
            Assert.True(RpgData.Consent.Get());
            Assert.Equal(1, RpgData.PlayerLevel.Get());
            Assert.Equal(100f, RpgData.Thirst.Get());
            var scene = Program.Start();
            Assert.Equal(100, RpgData.Coins.Get());
            Assert.Equal(100f, scene.Player.Health.Current);
            // FirstRun starts with 100 coins and SecondRun expects 350, so this purchase adds 250.
            // The 30 damage leaves health at 70 for the next start.
            StoreHelper.PurchaseProduct("Money2", ProductType.Consumable);
            scene.Player.ChangeHealth.Try(new HealthEventData(-30f));
            RpgData.PlayerLevel.Set(3);
            RpgData.Consent.Set(false);
        }

        public void SecondRun()
        {
            var scene = Program.Start();
            Assert.False(RpgData.IsFirstTime);
            Assert.Equal(350, RpgData.Coins.Get());
            Assert.Equal(70f, scene.Player.Health.Current);
            Assert.Equal(3, RpgData.PlayerLevel.Get());
            Assert.False(RpgData.Consent.Get());
        }

        [Fact]
        public void PodTypesMapOntoStorage()
        {
            if (Sandbox.Rerun()) return;
            var time = new DateTime(2020, 5, 1, 12, 0, 30, DateTimeKind.Utc);
            Assert.Equal(-7, Pod(-7));
            Assert.Equal(0.1 + 0.2, Pod(0.1 + 0.2));
            Assert.True(Pod(true));
            Assert.Equal(2.5f, Pod(2.5f));
            Assert.Equal('x', Pod('x'));
            // A char is stored as an int, so the raw int read equals 'x'.
            Assert.Equal('x', LocalStorage.GetInt("k"));
            Assert.Equal(1L << 40, Pod(1L << 40));
            Assert.Equal("text", Pod("text"));
            Assert.Equal(time, Pod(time));
            // A DateTime is kept as a double count of seconds and reads back as the same UTC time.
            Assert.Equal(1588334430.0, LocalStorage.GetDouble("k"));
            LocalStorage.DeleteKey("k");
            // A decimal is not stored: the read gives 0, and the key, deleted just before, stays
            // absent.
            Assert.Equal(0m, Pod(3m));
            Assert.False(LocalStorage.HasKey("k"));
            Assert.Equal(0L, LocalStorage.GetPOD<long>("k"));
            Assert.Equal(TimeUtils.Epoch, LocalStorage.GetPOD<DateTime>("k"));
        }

        static T Pod<T>(T value)
        {
            LocalStorage.SetPOD("k", value);
            return LocalStorage.GetPOD<T>("k");
        }

        [Fact]
        public void ImpreciseValueWritesOnlyAfterMoreThanHalfAPoint()
        {
            if (Sandbox.Rerun()) return;
            const string key = "velnotia_player_health";
            var health = RpgData.Health;
            // Only a change of more than 0.5 from the last written value reaches storage, while
            // Get always returns the latest Set. From 100, 99.7 differs by 0.3 and writes nothing.
            // 99.4 differs by 0.6 and writes. 98.95 is 0.45 below 99.4 and is held back. 98.8 is
            // 0.6 below 99.4 and writes.
            health.Set(99.7f);
            Assert.Equal(99.7f, health.Get());
            Assert.False(LocalStorage.HasKey(key));
            health.Set(99.4f);
            Assert.Equal(99.4f, LocalStorage.GetFloat(key));
            health.Set(98.95f);
            Assert.Equal(99.4f, LocalStorage.GetFloat(key));
            health.Set(98.8f);
            Assert.Equal(98.8f, LocalStorage.GetFloat(key));
            // As on the next start: the loaded value counts as the last written one.
            var loaded = new ImprecisePersistedValue(key, 100f);
            Assert.Equal(98.8f, loaded.Get());
            // 98.4 is only 0.4 below the loaded 98.8, so storage keeps 98.8.
            loaded.Set(98.4f);
            Assert.Equal(98.8f, LocalStorage.GetFloat(key));
        }
    }
}
