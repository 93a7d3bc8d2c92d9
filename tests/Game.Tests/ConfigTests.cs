/*
 * Tests the remote game config. A LocalServer answers for the config host, and each start runs in
 * a Sandbox process on its own data directory. A good download is applied, raises OnModelUpdated
 * once and is saved to the model file, which the next start loads. A missing or bad download, or
 * an unusable model file, leaves the config from the GameState resource.
 */
using System.IO;
using Example;
using I2.Loc;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Velnotia.Core;
using Velnotia.Core.Utils;
using Xunit;

namespace Game.Tests
{
    public class ConfigTests
    {
        const string Host = "config-api.example", Url = "/config/com.velnotia.survival";

        /// <summary>
        /// Where a downloaded config is saved.
        /// </summary>
        static string Model => Application.persistentDataPath + "/model";

        static int CountLocalizations()
        {
            var count = 0;
            // Reading AppModel.GameState loads the config if needed; the count is the localize
            // events that load raised: 1 from the resource and 0 from a saved model in these
            // tests.
            LocalizationManager.OnLocalizeEvent += () => count++;
            var touch = AppModel.GameState;
            return count;
        }

        [Fact]
        public void DownloadedConfigIsAppliedAndLoadedOnTheNextStart()
        {
            var dir = Sandbox.NewDataDir();
            using (var server = new LocalServer(Host))
            {
                var json = JObject.Parse(Resources.Load<TextAsset>("GameState").text);
                json["OutGameConfig"]["AppleId"] = "42";
                // The served config is the bundled one with only AppleId changed, so reading 42
                // proves the download was used.
                server.Bodies[Url] = json.ToString();
                Sandbox.Run(GetType(), nameof(UpdatingStart), dir);
                Assert.Equal(1, server.Requests);
            }
            Sandbox.Run(GetType(), nameof(NextStart), dir);
        }

        public void UpdatingStart()
        {
            var updates = 0;
            AppModel.OnModelUpdated += () => updates++;
            Program.Start();
            EngineHost.LoadScene("Game");
            EngineHost.Run(0.5f);
            Assert.Equal(1, updates);
            Assert.Equal("42", AppModel.GameState.OutGameConfig.AppleId);
            Assert.True(File.Exists(Model));
        }

        public void NextStart()
        {
            // The saved model is used without localizing and already gives 42.
            Assert.Equal(0, CountLocalizations());
            Assert.Equal("42", AppModel.GameState.OutGameConfig.AppleId);
            // No host is reachable now: the failed download keeps the saved config.
            AppModel.Init();
            EngineHost.Run(0.5f);
            Assert.Equal("42", AppModel.GameState.OutGameConfig.AppleId);
        }

        [Fact]
        public void BadDownloadsChangeNothing()
        {
            Sandbox.Run(GetType(), nameof(FailedUpdate), Sandbox.NewDataDir());
            // First no server, then a server with no body for the URL, then a cut-off JSON body;
            // each failing start asks twice, at Init and at the scene load.
            foreach (var body in new[] { null, "{\"OutGameConfig\":" })
                using (var server = new LocalServer(Host))
                {
                    if (body != null) server.Bodies[Url] = body;
                    Sandbox.Run(GetType(), nameof(FailedUpdate), Sandbox.NewDataDir());
                    Assert.Equal(2, server.Requests);
                }
        }

        public void FailedUpdate()
        {
            var updates = 0;
            AppModel.OnModelUpdated += () => updates++;
            AppModel.Init();
            EngineHost.Run(0.5f);
            // The next scene load tries again.
            EngineHost.LoadScene("Game");
            EngineHost.Run(0.5f);
            Assert.Equal(0, updates);
            Assert.False(File.Exists(Model));
            // The AppleId is still the bundled resource value.
            Assert.Equal("123456789", AppModel.GameState.OutGameConfig.AppleId);
        }

        // An unreadable model file, one that is not JSON, or one that fails half way falls back to the resource.
        [Fact]
        public void UnusableModelFileFallsBackToTheResource()
        {
            foreach (var text in new[] { null, "not json", "{\"OutGameConfig\":{\"AppleId\":\"7\"},\"StoreDto\":5}" })
            {
                var dir = Sandbox.NewDataDir();
                // The first case writes plain text where an encrypted file is expected; the third
                // is valid JSON whose StoreDto is a number.
                if (text == null)
                    File.WriteAllText(Path.Combine(dir, "model"), "x");
                else
                    FileUtils.EncryptStringToFile(text, Path.Combine(dir, "model"));
                Sandbox.Run(GetType(), nameof(ResourceStart), dir);
            }
        }

        public void ResourceStart()
        {
            Assert.Equal(1, CountLocalizations());
            var state = AppModel.GameState;
            Assert.Equal("123456789", state.OutGameConfig.AppleId);
            Assert.Equal("Cleaver", state.StartConfigDto.StartItems[3].ItemName);
            var items = state.StoreDto.Items;
            Assert.Equal(100, items.Find(x => x.GameSku == "Money1").Reward.Coins);
            Assert.Equal(2, items.Find(x => x.GameSku == "Food2").Reward.ResourceItems[0].ItemCount);
            Assert.Equal(10, items.Find(x => x.GameSku == "Building1").Reward.ResourceItems[0].ItemCount);
            Assert.Equal(1, items.Find(x => x.GameSku == "Equipment2").Reward.ResourceItems[0].ItemCount);
        }
    }
}
