/*
 * Keeps the game's shared configuration in one static GameStateDto and keeps it current. On first
 * use, the static constructor fills GameState from an encrypted cache file in the persistent data
 * folder. If that file is missing, decrypts to nothing or throws, it falls back to the bundled
 * GameState text asset, and only then builds the Store, ad and analytics controllers from the
 * loaded state. Init and every scene load start at most one coroutine, which downloads the config
 * JSON, writes it encrypted over the same cache file and reloads GameState from that file, raising
 * OnModelUpdated after a successful download. The remaining private methods build a full
 * GameStateDto in code and serialize it to JSON, and UpdateDtoCount rewrites a few store reward
 * amounts after each load.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Velnotia.Analytics;
using Velnotia.Core.Analytics;
using Velnotia.Core.Ads;
using Velnotia.Core.Dto.Analytics;
using Velnotia.Core.Dto.Ads;
using Velnotia.Core.Dto.General;
using Velnotia.Core.Dto.Store;
using UnityEngine;
using Velnotia.Core.IAP;
using Velnotia.Core.Utils;
using Velnotia.Shop;
using UnityEngine.Networking;
using Newtonsoft.Json;
using UnityEngine.Purchasing;
using UnityLogger;
using Velnotia.Dto;
using Velnotia.Dto.Player;
using Velnotia.Dto.Animal;
using Velnotia.Dto.Melee;
using Velnotia.Dto.Mineable;
using Velnotia.Dto.Pack;
using Velnotia.Localization;
using Debug = UnityEngine.Debug;
using Random = UnityEngine.Random;
using RewardDto = Velnotia.Core.IAP.IAPRewardDto;
using UnityEngine.SceneManagement;

namespace Velnotia.Core
{
    /// <summary>
    /// Static, so GameState, the controllers and both download flags live for the whole process and
    /// are shared by every caller; the first access to any member runs the static constructor
    /// below.
    /// </summary>
    public static class AppModel
    {
        /// <summary>
        /// Assigned first in the static constructor, because LoadGameState, which that constructor
        /// calls, writes to this logger.
        /// </summary>
        private static readonly ILog Log;

        /// <summary>
        /// A plain public delegate field rather than an event, so any code can assign to it, and
        /// assigning with = drops every handler added before; subscribers should use +=. It is
        /// raised only from UpdateModel, after a downloaded JSON has been cached and reloaded into
        /// GameState.
        /// </summary>
        public static Action OnModelUpdated;
        
        /// <summary>
        /// The reference never changes, but LoadGameState overwrites its contents in place with
        /// PopulateObject. Code that keeps GameState itself sees each reload. Because the load uses
        /// ObjectCreationHandling.Replace, nested objects such as AdConfig are rebuilt as new
        /// instances, so a reference to a nested object taken earlier keeps the older data.
        /// </summary>
        public static readonly GameStateDto GameState;
        /// <summary>
        /// Must exist before the first LoadGameState call, because the fallback path reads the
        /// bundled GameState asset through it.
        /// </summary>
        public static readonly ResourceManager ResourceManager;
        /// <summary>
        /// Built from the already loaded GameState, so it is created only after the constructor's
        /// first load has finished.
        /// </summary>
        public static readonly Store Store;
        /// <summary>
        /// Receives the AdConfig object that exists at construction time, not GameState itself.
        /// </summary>
        public static readonly AdController AdController;
        /// <summary>
        /// Receives the AnalyticsConfig object that exists at construction time, in the same way as
        /// the ad controller.
        /// </summary>
        public static readonly AnalyticsController AnController;

        /// <summary>
        /// Becomes true only after a download is cached and reloaded, and nothing resets it. Once
        /// it is set, TryUpdateModel does nothing for the rest of the process, even on later scene
        /// loads.
        /// </summary>
        private static bool _modelUpdated;
        /// <summary>
        /// Holds the running download coroutine; it is non-null while a download is in flight so
        /// that a second request is not started, and cleared when the download ends.
        /// </summary>
        private static IEnumerator _updateModelRoutine;

        /// <summary>
        /// Runs exactly once, before the first use of any AppModel member. The order is required:
        /// the logger and ResourceManager are used by LoadGameState, GameState must exist before it
        /// is populated, and the three controllers must be built after the first load so they start
        /// from loaded values rather than an empty DTO.
        /// </summary>
        static AppModel()
        {
            Log = LogManager.GetLogger("AppModel");
            Log.Color = Color.white;
            // Created before GameState is loaded, because the bundled-asset fallback in
            // LoadGameState calls ResourceManager.LoadTextAsset.
            ResourceManager = new ResourceManager();
            
            GameState = new GameStateDto();
            // The first fill uses only local data, the cache file or the bundled asset. The
            // network is first tried later, from Init or a scene load, so GameState is usable
            // before any download finishes.
            LoadGameState();

            // Store gets the whole GameState object, so it sees later in-place reloads through
            // that same reference.
            Store = new Store(GameState);
            AdController = new AdController(GameState.AdConfig);
            AnController = new AnalyticsController(GameState.AnalyticsConfig);
            // Static subscription that is never removed, so every scene load for the rest of the
            // process calls OnLevelFinishedLoading. Scenes loaded before AppModel is first touched
            // do not trigger it.
            SceneManager.sceneLoaded += OnLevelFinishedLoading;
        }

        /// <summary>
        /// Handles each scene load in two steps. TryUpdateModel retries the download, and does
        /// nothing if one is running or has already succeeded, so a failed download is retried on
        /// the next scene load. It then asks AdController for an interstitial tagged SceneLoaded.
        /// The tag list built by generateAdsConfigDto does not contain SceneLoaded; what
        /// ShowInterstitial does with the tag is decided inside AdController.
        /// </summary>
        private static void OnLevelFinishedLoading(Scene scene, LoadSceneMode mode)
        {
            TryUpdateModel();
            AdController.ShowInterstitial(AdTags.SceneLoaded);
        }

        /// <summary>
        /// Public entry point. Touching AppModel here first runs the static constructor, which
        /// loads cached or bundled state, and then starts the download. Calling it again starts
        /// nothing new while a download is running or after one has succeeded.
        /// </summary>
        public static void Init()
        {
            TryUpdateModel();
        }
        
        /// <summary>
        /// Starts a download only when none has succeeded and none is running. Checking
        /// _updateModelRoutine stops a scene load that happens during a download from starting a
        /// second request that would write the same cache file.
        /// </summary>
        private static void TryUpdateModel()
        {
            if (_modelUpdated || _updateModelRoutine != null) return;
            // The enumerator is stored before it is started, so any call that arrives while it
            // runs sees a non-null marker and returns early.
            _updateModelRoutine = UpdateModel();
            CoroutineLauncher.Start(_updateModelRoutine);
        }

        /// <summary>
        /// Runs as a coroutine over several frames, with three outcomes: a network error, a
        /// rejected body, or success. Only success writes the cache, reloads GameState, sets
        /// _modelUpdated and raises OnModelUpdated. Every path disposes the request and clears the
        /// running marker, so a later TryUpdateModel can try again after a failure.
        /// </summary>
        private static IEnumerator UpdateModel()
        {
            // The URL comes entirely from NetworkUtils; this method adds no query or headers.
            var url = NetworkUtils.GetConfigUrl();
            var request = UnityWebRequest.Get(url);

            // Yielding the operation returned by Send suspends the coroutine until the request
            // completes, so the code below runs in a later frame.
            yield return request.Send();

            // isNetworkError reports transport failures such as no connection or DNS errors. A
            // response with an HTTP error status is not flagged here, so its body goes on to the
            // empty and JSON checks below.
            if (request.isNetworkError)
            {
                // On this path _modelUpdated stays false, and OnModelUpdated is not raised.
                Log.ErrF("Server [{0}] error: {1}", url, request.error);
            }
            else
            {
                // The whole response body, read as text, which is expected to be the serialized
                // GameStateDto.
                var json = request.downloadHandler.text;

                // Rejects an empty body or one that fails the IsValidJson extension check. On this
                // path the cache file is not touched, so both the previous cache and the current
                // GameState stay as they were.
                if (string.IsNullOrEmpty(json) || !json.IsValidJson())
                {
                    Log.ErrF("Downloaded json is corrupted: {0}: [{1}]", url, json);
                }
                else
                {
                    // Logs the persistent data folder so the location of the cache file written
                    // next can be found.
                    Log.InfoF("Path: {0}", Application.persistentDataPath);

                    // Overwrites the cache with the downloaded JSON before reloading. GameState
                    // receives the new data only by reading this file back, and the next launch's
                    // static constructor starts from this same file.
                    FileUtils.EncryptStringToFile(json, Application.persistentDataPath + "/model");
                    
                    // Reloads from the file just written. Because the cache is present and not
                    // empty, LoadGameState takes its early-return path: it populates GameState and
                    // runs UpdateDtoCount but does not regenerate localization.
                    LoadGameState();

                    // _modelUpdated is set only on success; both flags are updated before the event
                    // is raised, so handlers that call Init do not start another download.
                    _modelUpdated = true;
                    _updateModelRoutine = null;

                    // Handlers run after GameState already holds the downloaded values and after
                    // UpdateDtoCount has adjusted the store rewards.
                    OnModelUpdated.TryInvoke();
                }
            }

            // Reached on all three outcomes, so the UnityWebRequest is always disposed once the
            // coroutine gets past Send.
            request.Dispose();
            // A failed download frees the marker as well, so the next scene load tries again.
            _updateModelRoutine = null;
        }

        /// <summary>
        /// Fills the shared GameState in place from one of two sources. First it tries the
        /// encrypted cache file; if that file exists and decrypts to a non-empty string, the method
        /// populates, adjusts rewards and returns. If the file is missing, decrypts to nothing, or
        /// any step throws, it falls back to the bundled GameState asset and also regenerates
        /// localization. Each path calls UpdateDtoCount after populating.
        /// </summary>
        private static void LoadGameState()
        {
            Log.Info("LoadGameState");
            // Must match the path UpdateModel writes to; both are built as persistentDataPath plus
            // "/model", so changing one requires changing the other.
            var path = Application.persistentDataPath + "/model";
            string json = string.Empty;
            
            // The try covers the existence check, the decryption and the populate. Any exception,
            // for example a damaged file or JSON that does not fit GameStateDto, is logged and
            // control falls through to the bundled asset.
            try
            {
                if (path.FileExists())
                {
                    json = FileUtils.EncryptedFileToString(path);
                    // A file that decrypts to null or an empty string is handled like a missing
                    // file and falls through to the bundled asset.
                    if (!string.IsNullOrEmpty(json))
                    {
                        Log.InfoF("Load from {0}", path);
                        // Replace makes Json.NET build new lists and objects for the properties it
                        // reads. With the default Reuse, lists already in GameState would be
                        // appended to, so a second load, such as the one after a download, would
                        // duplicate every store item and pack.
                        var settings = new JsonSerializerSettings()
                        {
                            ObjectCreationHandling = ObjectCreationHandling.Replace,
                        };
                        // Writes into the existing GameState instead of creating a new one, so the
                        // readonly field and everything that holds GameState keep seeing the
                        // current data.
                        JsonConvert.PopulateObject(json, GameState, settings);
                        UpdateDtoCount();
                        // Returning here skips LocalizerHelper.GenerateLocalization, which runs
                        // only on the bundled-asset path below.
                        return;   
                    }
                }
            }
            catch (Exception e)
            {
                // Only the message is logged, without the stack trace, and execution continues
                // into the fallback. If the populate failed halfway, the bundled JSON is then
                // applied over whatever was already written.
                Log.ErrF("Exception: {0}", e.Message);
            }

            // The fallback runs outside any try. An error from loading or parsing the bundled
            // asset escapes the method; during the static constructor that escape leaves AppModel
            // failing with TypeInitializationException on every later access.
            json = ResourceManager.LoadTextAsset("GameState");
            
            // The same Replace handling as the cached path, so both sources produce the same
            // object layout.
            var set = new JsonSerializerSettings()
            {
                ObjectCreationHandling = ObjectCreationHandling.Replace,
            };

            JsonConvert.PopulateObject(json, GameState, set);
            UpdateDtoCount();

            // Reached only when the bundled asset was used; a successful cache load returns before
            // this point.
            LocalizerHelper.GenerateLocalization();
        }

        /// <summary>
        /// Builds a new GameStateDto entirely in code and returns it as JSON; GameState itself is
        /// not read or changed. The output has the same shape LoadGameState reads, since both go
        /// through GameStateDto. Every Random.Range call in the pack and store generators runs once
        /// here, so the rolled counts are fixed in the returned text.
        /// </summary>
        private static string GenerateJson()
        {
            var gameState = new GameStateDto();
            
            // Each generator returns its own new objects. The order matters only for side effects:
            // generateStoreDto writes one log line per store item and draws random counts, and
            // generatePacksConfigDto draws random counts too.
            var outGameConfig = generateOutGameConfigDto();
            var inGameConfig = generateInGameConfigDto();
            var playerConfig = GeneratePlayerConfigDto();
            var adsConfig = generateAdsConfigDto();
            var storeDto = generateStoreDto();
            var analyticsConfig = generateAnalyticsConfigDto();
            var packConfig = generatePacksConfigDto();
            var meleeConfig = generateMeleeConfigDto();
            var spearsConfigDto = generateSpearsConfigDto();
            var hitscansConfigDto = generateHitscansConfigDto();
            var animalsConfigDto = generateAnimalsConfigDto();
            var minableConfigDto = generateMinableConfigDto();
            var startConfigDto = generateStartConfigDto();

            // Every config section of the new DTO is assigned before serializing, so any property
            // not listed here is serialized with whatever default GameStateDto gives it.
            gameState.PackConfig = packConfig;
            gameState.AnalyticsConfig = analyticsConfig;
            gameState.AdConfig = adsConfig;
            gameState.PlayerConfig = playerConfig;
            gameState.InGameConfig = inGameConfig;
            gameState.OutGameConfig = outGameConfig;
            gameState.StoreDto = storeDto;
            gameState.MeleesConfig = meleeConfig;
            gameState.SpearsConfig = spearsConfigDto;
            gameState.HitscansConfig = hitscansConfigDto;
            gameState.AnimalsConfig = animalsConfigDto;
            gameState.MineableConfig = minableConfigDto;
            gameState.StartConfigDto = startConfigDto;

            // Default serializer settings keep no object references. An object shared by several
            // store rewards in memory is therefore written out as a separate copy at each place it
            // appears, and loads back as independent objects.
            return JsonConvert.SerializeObject(gameState);
        }

        /// <summary>
        /// Gives four start entries with fixed counts: one stone hatchet, five raw meat, three
        /// water bottles and one cleaver. How they reach the player is decided by the code that
        /// reads StartConfigDto.
        /// </summary>
        private static StartConfigDto generateStartConfigDto()
        {
            return new StartConfigDto()
            {
                StartItems = new List<SimpleItemDto>()
                {
                    new SimpleItemDto()
                    {
                        ItemName = Items.StoneHatchet,
                        ItemCount = 1,
                    },
                    new SimpleItemDto()
                    {
                        ItemName = Items.RawMeat,
                        ItemCount = 5,
                    },
                    new SimpleItemDto()
                    {
                        ItemName = Items.WaterBottle,
                        ItemCount = 3,
                    },
                    new SimpleItemDto()
                    {
                        ItemName = Items.Cleaver,
                        ItemCount = 1,
                    },
                },
                
            };
        }

        /// <summary>
        /// Builds fifteen mineable entries, each with a list of reward entries, and every reward
        /// entry carries its own Chance and ItemCount. Every entry that sets Resistance sets it to
        /// 0f.
        /// </summary>
        private static MineableConfigDto generateMinableConfigDto()
        {
            return new MineableConfigDto()
            {
                Mineables = new List<MineableDto>()
                {
                    new MineableDto()
                    {
                        // The plain rocks come in three tiers, small, flat and pointy, with health
                        // 28, 52 and 74; the metal and sulfur rocks below repeat the same three
                        // health values.
                        Name = Mineables.RockSmall,
                        Health = 28,
                        Resistance = 0f,
                        Reward = new List<SimpleItemChanceDto>()
                        {
                            new SimpleItemChanceDto()
                            {
                                // The stone chance rises with the tier: 0.5 for small, 0.6 for
                                // flat and 0.7 for pointy.
                                Chance = 0.5f,
                                ItemCount = 1,
                                ItemName = Items.Stone,
                            },
                        },
                    },
                    new MineableDto()
                    {
                        Name = Mineables.RockFlat,
                        Health = 52,
                        Resistance = 0f,
                        Reward = new List<SimpleItemChanceDto>()
                        {
                            new SimpleItemChanceDto()
                            {
                                Chance = 0.6f,
                                ItemCount = 1,
                                ItemName = Items.Stone,
                            },
                        },
                    },
                    new MineableDto()
                    {
                        Name = Mineables.RockPointy,
                        Health = 74,
                        Resistance = 0f,
                        Reward = new List<SimpleItemChanceDto>()
                        {
                            new SimpleItemChanceDto()
                            {
                                Chance = 0.7f,
                                ItemCount = 1,
                                ItemName = Items.Stone,
                            },
                        },
                    },
                    new MineableDto()
                    {
                        Name = Mineables.RockMetalSmall,
                        Health = 28,
                        Resistance = 0f,
                        Reward = new List<SimpleItemChanceDto>()
                        {
                            new SimpleItemChanceDto()
                            {
                                // Metal rocks add a second entry for metal ore, with chance 0.2 on
                                // the small tier, 0.25 on the flat tier and 0.3 on the pointy
                                // tier, alongside the stone entry.
                                Chance = 0.5f,
                                ItemCount = 1,
                                ItemName = Items.Stone,
                            },
                            new SimpleItemChanceDto()
                            {
                                Chance = 0.2f,
                                ItemCount = 1,
                                ItemName = Items.MetalOre,
                            },
                        },
                    },
                    new MineableDto()
                    {
                        Name = Mineables.RockMetalFlat,
                        Health = 52,
                        Resistance = 0f,
                        Reward = new List<SimpleItemChanceDto>()
                        {
                            new SimpleItemChanceDto()
                            {
                                Chance = 0.6f,
                                ItemCount = 1,
                                ItemName = Items.Stone,
                            },
                            new SimpleItemChanceDto()
                            {
                                Chance = 0.25f,
                                ItemCount = 1,
                                ItemName = Items.MetalOre,
                            },
                        },
                    },
                    new MineableDto()
                    {
                        Name = Mineables.RockMetalPointy,
                        Health = 74,
                        Resistance = 0f,
                        Reward = new List<SimpleItemChanceDto>()
                        {
                            new SimpleItemChanceDto()
                            {
                                // On the pointy metal rock the stone chance is 0.8, while the
                                // pointy plain and sulfur rocks use 0.7.
                                Chance = 0.8f,
                                ItemCount = 1,
                                ItemName = Items.Stone,
                            },
                            new SimpleItemChanceDto()
                            {
                                Chance = 0.3f,
                                ItemCount = 1,
                                ItemName = Items.MetalOre,
                            },
                        },
                    },
                    new MineableDto()
                    {
                        Name = Mineables.RockSulfurSmall,
                        Health = 28,
                        Resistance = 0f,
                        Reward = new List<SimpleItemChanceDto>()
                        {
                            new SimpleItemChanceDto()
                            {
                                // Sulfur rocks mirror the metal rocks but drop sulfur ore instead
                                // of metal ore: 0.2, 0.25 and 0.3 by tier.
                                Chance = 0.5f,
                                ItemCount = 1,
                                ItemName = Items.Stone,
                            },
                            new SimpleItemChanceDto()
                            {
                                Chance = 0.2f,
                                ItemCount = 1,
                                ItemName = Items.SulfurOre,
                            },
                        },
                    },
                    new MineableDto()
                    {
                        Name = Mineables.RockSulfurFlat,
                        Health = 52,
                        Resistance = 0f,
                        Reward = new List<SimpleItemChanceDto>()
                        {
                            new SimpleItemChanceDto()
                            {
                                Chance = 0.6f,
                                ItemCount = 1,
                                ItemName = Items.Stone,
                            },
                            new SimpleItemChanceDto()
                            {
                                Chance = 0.25f,
                                ItemCount = 1,
                                ItemName = Items.SulfurOre,
                            },
                        },
                    },
                    new MineableDto()
                    {
                        Name = Mineables.RockSulfurPointy,
                        Health = 74,
                        Resistance = 0f,
                        Reward = new List<SimpleItemChanceDto>()
                        {
                            new SimpleItemChanceDto()
                            {
                                Chance = 0.7f,
                                ItemCount = 1,
                                ItemName = Items.Stone,
                            },
                            new SimpleItemChanceDto()
                            {
                                Chance = 0.3f,
                                ItemCount = 1,
                                ItemName = Items.SulfurOre,
                            },
                        },
                    },
                    new MineableDto()
                    {
                        Name = Mineables.PalmTreeThin,
                        Health = 52,
                        Resistance = 0f,
                        Reward = new List<SimpleItemChanceDto>()
                        {
                            new SimpleItemChanceDto()
                            {
                                // The three palm trees are the only mineables that give logs, with
                                // health 52, 64 and 80 and log chances 0.5, 0.6 and 0.7.
                                Chance = 0.5f,
                                ItemCount = 1,
                                ItemName = Items.Log,
                            },
                        },
                    },
                    new MineableDto()
                    {
                        Name = Mineables.PalmTree,
                        Health = 64,
                        Resistance = 0f,
                        Reward = new List<SimpleItemChanceDto>()
                        {
                            new SimpleItemChanceDto()
                            {
                                Chance = 0.6f,
                                ItemCount = 1,
                                ItemName = Items.Log,
                            },
                        },
                    },
                    new MineableDto()
                    {
                        Name = Mineables.PalmTreeThick,
                        Health = 80,
                        Resistance = 0f,
                        Reward = new List<SimpleItemChanceDto>()
                        {
                            new SimpleItemChanceDto()
                            {
                                Chance = 0.7f,
                                ItemCount = 1,
                                ItemName = Items.Log,
                            },
                        },
                    },
                    new MineableDto()
                    {
                        Name = Mineables.BerrySeeds,
                        Reward = new List<SimpleItemChanceDto>()
                        {
                            new SimpleItemChanceDto()
                            {
                                // The last three mineables, berry seeds, plant fiber seeds and
                                // plant fiber, set no Health or Resistance, so those values are
                                // whatever MineableDto gives by default.
                                Chance = 0.5f,
                                ItemCount = 1,
                                ItemName = Items.Seeds,
                            },
                            new SimpleItemChanceDto()
                            {
                                Chance = 0.8f,
                                ItemCount = 1,
                                ItemName = Items.Berry,
                            },
                        },
                    },
                    new MineableDto()
                    {
                        Name = Mineables.PlantFiberSeeds,
                        Reward = new List<SimpleItemChanceDto>()
                        {
                            new SimpleItemChanceDto()
                            {
                                // This is the only mineable entry with an ItemCount above 1: two
                                // seeds at chance 0.3, next to one plant fiber at chance 0.75.
                                Chance = 0.3f,
                                ItemCount = 2,
                                ItemName = Items.Seeds,
                            },
                            new SimpleItemChanceDto()
                            {
                                Chance = 0.75f,
                                ItemCount = 1,
                                ItemName = Items.PlantFiber,
                            },
                        },
                    },
                    new MineableDto()
                    {
                        Name = Mineables.PlantFiber,
                        Reward = new List<SimpleItemChanceDto>()
                        {
                            new SimpleItemChanceDto()
                            {
                                // A Chance of 1f, the only value of 1 among the mineable rewards.
                                Chance = 1f,
                                ItemCount = 1,
                                ItemName = Items.PlantFiber,
                            },
                        },
                    },
                },
            };
        }

        /// <summary>
        /// Builds six animal entries. Resistance is 0f on all of them, and the first reward entry
        /// of each is raw meat with Chance 1f; only the counts differ.
        /// </summary>
        private static AnimalsConfigDto generateAnimalsConfigDto()
        {
            return new AnimalsConfigDto()
            {
                Animals = new List<AnimalDto>()
                {
                    new AnimalDto()
                    {
                        // Diplodocus and Stegosaurus have HitDamage 0f. Their health values, 270
                        // and 240, are second only to the TRex's 350.
                        Name = Animals.Diplodocus,
                        MaxHealth = 270,
                        Resistance = 0f,
                        HitDamage = 0f,
                        MaxAttackDistance = 4f,
                        Reward = new List<SimpleItemChanceDto>()
                        {
                            new SimpleItemChanceDto()
                            {
                                // Ten raw meat, the largest meat count among the animals. The
                                // other entries give rope, bone, rawhide and an empty bottle at
                                // chances from 0.5 to 0.8.
                                ItemName = Items.RawMeat,
                                ItemCount = 10,
                                Chance = 1f,
                            },
                            new SimpleItemChanceDto()
                            {
                                ItemName = Items.Rope,
                                ItemCount = 3,
                                Chance = 0.5f,
                            },
                            new SimpleItemChanceDto()
                            {
                                ItemName = Items.Bone,
                                ItemCount = 3,
                                Chance = 0.75f,
                            },
                            new SimpleItemChanceDto()
                            {
                                ItemName = Items.AnimalRawhide,
                                ItemCount = 4,
                                Chance = 0.8f,
                            },
                            new SimpleItemChanceDto()
                            {
                                ItemName = Items.EmptyBottle,
                                ItemCount = 1,
                                Chance = 0.5f,
                            },
                        },
                    },
                    new AnimalDto()
                    {
                        Name = Animals.Stegosaurus,
                        MaxHealth = 240,
                        Resistance = 0f,
                        HitDamage = 0f,
                        MaxAttackDistance = 4f,
                        Reward = new List<SimpleItemChanceDto>()
                        {
                            new SimpleItemChanceDto()
                            {
                                ItemName = Items.RawMeat,
                                ItemCount = 8,
                                Chance = 1f,
                            },
                            new SimpleItemChanceDto()
                            {
                                ItemName = Items.Rope,
                                ItemCount = 2,
                                Chance = 0.4f,
                            },
                            new SimpleItemChanceDto()
                            {
                                ItemName = Items.Bone,
                                ItemCount = 2,
                                Chance = 0.5f,
                            },
                            new SimpleItemChanceDto()
                            {
                                ItemName = Items.AnimalRawhide,
                                ItemCount = 3,
                                Chance = 0.8f,
                            },
                            new SimpleItemChanceDto()
                            {
                                ItemName = Items.EmptyBottle,
                                ItemCount = 1,
                                Chance = 0.5f,
                            },
                        },
                    },
                    new AnimalDto()
                    {
                        Name = Animals.Compsognathus,
                        MaxHealth = 60,
                        Resistance = 0f,
                        HitDamage = 5f,
                        MaxAttackDistance = 5.5f,
                        Reward = new List<SimpleItemChanceDto>()
                        {
                            new SimpleItemChanceDto()
                            {
                                // The Compsognathus is the weakest animal, with 60 health and
                                // HitDamage 5. Its reward entries have no bone and the lowest
                                // chances: 0.2 for rope and rawhide and 0.1 for a bottle.
                                ItemName = Items.RawMeat,
                                ItemCount = 1,
                                Chance = 1f,
                            },
                            new SimpleItemChanceDto()
                            {
                                ItemName = Items.Rope,
                                ItemCount = 1,
                                Chance = 0.2f,
                            },
                            new SimpleItemChanceDto()
                            {
                                ItemName = Items.AnimalRawhide,
                                ItemCount = 1,
                                Chance = 0.2f,
                            },
                            new SimpleItemChanceDto()
                            {
                                ItemName = Items.EmptyBottle,
                                ItemCount = 1,
                                Chance = 0.1f,
                            },
                        },
                    },
                    new AnimalDto()
                    {
                        Name = Animals.Parazaurolof,
                        MaxHealth = 140,
                        Resistance = 0f,
                        HitDamage = 10f,
                        MaxAttackDistance = 8.5f,
                        Reward = new List<SimpleItemChanceDto>()
                        {
                            new SimpleItemChanceDto()
                            {
                                // The Parazaurolof has 140 health, 10 damage and 8.5 reach, and
                                // every reward entry, meat included, has a count of 1.
                                ItemName = Items.RawMeat,
                                ItemCount = 1,
                                Chance = 1f,
                            },
                            new SimpleItemChanceDto()
                            {
                                ItemName = Items.Rope,
                                ItemCount = 1,
                                Chance = 0.4f,
                            },
                            new SimpleItemChanceDto()
                            {
                                ItemName = Items.Bone,
                                ItemCount = 1,
                                Chance = 0.5f,
                            },
                            new SimpleItemChanceDto()
                            {
                                ItemName = Items.AnimalRawhide,
                                ItemCount = 1,
                                Chance = 0.6f,
                            },
                            new SimpleItemChanceDto()
                            {
                                ItemName = Items.EmptyBottle,
                                ItemCount = 1,
                                Chance = 0.5f,
                            },
                        },
                    },
                    new AnimalDto()
                    {
                        Name = Animals.Velociraptor,
                        MaxHealth = 240,
                        Resistance = 0f,
                        HitDamage = 14f,
                        MaxAttackDistance = 8.5f,
                        Reward = new List<SimpleItemChanceDto>()
                        {
                            new SimpleItemChanceDto()
                            {
                                // The Velociraptor has the same 240 health as the Stegosaurus but
                                // deals 14 damage at 8.5 reach, the same reach as the
                                // Parazaurolof.
                                ItemName = Items.RawMeat,
                                ItemCount = 4,
                                Chance = 1f,
                            },
                            new SimpleItemChanceDto()
                            {
                                ItemName = Items.Rope,
                                ItemCount = 2,
                                Chance = 0.5f,
                            },
                            new SimpleItemChanceDto()
                            {
                                ItemName = Items.Bone,
                                ItemCount = 2,
                                Chance = 0.75f,
                            },
                            new SimpleItemChanceDto()
                            {
                                ItemName = Items.AnimalRawhide,
                                ItemCount = 2,
                                Chance = 0.8f,
                            },
                            new SimpleItemChanceDto()
                            {
                                ItemName = Items.EmptyBottle,
                                ItemCount = 1,
                                Chance = 0.6f,
                            },
                        },
                    },
                    new AnimalDto()
                    {
                        Name = Animals.TRex,
                        MaxHealth = 350,
                        Resistance = 0f,
                        HitDamage = 17f,
                        MaxAttackDistance = 14f,
                        Reward = new List<SimpleItemChanceDto>()
                        {
                            new SimpleItemChanceDto()
                            {
                                // The TRex has the highest values in the list: 350 health, 17
                                // damage and 14 reach, with rope, bone, rawhide and bottle chances
                                // from 0.7 to 0.8.
                                ItemName = Items.RawMeat,
                                ItemCount = 6,
                                Chance = 1f,
                            },
                            new SimpleItemChanceDto()
                            {
                                ItemName = Items.Rope,
                                ItemCount = 2,
                                Chance = 0.7f,
                            },
                            new SimpleItemChanceDto()
                            {
                                ItemName = Items.Bone,
                                ItemCount = 3,
                                Chance = 0.8f,
                            },
                            new SimpleItemChanceDto()
                            {
                                ItemName = Items.AnimalRawhide,
                                ItemCount = 3,
                                Chance = 0.8f,
                            },
                            new SimpleItemChanceDto()
                            {
                                ItemName = Items.EmptyBottle,
                                ItemCount = 1,
                                Chance = 0.7f,
                            },
                        },
                    },
                },
                
            };
        }

        /// <summary>
        /// Builds seventeen melee entries. ImpactForce is 1f on every one, and MaxReach is 2.0f
        /// except 1.7f on the stone hatchet, axe and pickaxe.
        /// </summary>
        private static MeleeConfigDto generateMeleeConfigDto()
        {
            var melees = new List<MeleeSetupDto>()
            {
                new MeleeSetupDto()
                {
                    // DamagePerHit divided by TimeBetweenAttacks gives a rough rate for comparing
                    // entries. Bare hands score 6 / 0.7 ≈ 8.6, the axe 12 / 0.9 ≈ 13.3 and the
                    // machete 26 / 0.8 = 32.5.
                    Name = Melees.BareHands,
                    MaxReach = 2f,
                    TimeBetweenAttacks = 0.7f,
                    DamagePerHit = 6,
                    ImpactForce = 1f,
                },
                new MeleeSetupDto()
                {
                    Name = Melees.StoneHatchet,
                    MaxReach = 1.7f,
                    TimeBetweenAttacks = 1.1f,
                    DamagePerHit = 9,
                    ImpactForce = 1f,
                },
                new MeleeSetupDto()
                {
                    Name = Melees.Axe,
                    MaxReach = 1.7f,
                    TimeBetweenAttacks = 0.9f,
                    DamagePerHit = 12,
                    ImpactForce = 1f,
                },
                new MeleeSetupDto()
                {
                    Name = Melees.Pickaxe,
                    MaxReach = 1.7f,
                    TimeBetweenAttacks = 0.9f,
                    DamagePerHit = 9,
                    ImpactForce = 1f,
                },
                new MeleeSetupDto()
                {
                    Name = Melees.BoneClub,
                    MaxReach = 2.0f,
                    TimeBetweenAttacks = 1.0f,
                    DamagePerHit = 7,
                    ImpactForce = 1f,
                },
                new MeleeSetupDto()
                {
                    Name = Melees.BaseballBat1,
                    MaxReach = 2.0f,
                    TimeBetweenAttacks = 1f,
                    DamagePerHit = 18,
                    ImpactForce = 1f,
                },
                new MeleeSetupDto()
                {
                    Name = Melees.BaseballBat2,
                    MaxReach = 2.0f,
                    TimeBetweenAttacks = 1f,
                    DamagePerHit = 22,
                    ImpactForce = 1f,
                },
                new MeleeSetupDto()
                {
                    Name = Melees.BaseballBat3,
                    MaxReach = 2.0f,
                    TimeBetweenAttacks = 1f,
                    DamagePerHit = 25,
                    ImpactForce = 1f,
                },
                new MeleeSetupDto()
                {
                    Name = Melees.FireAxe,
                    MaxReach = 2.0f,
                    TimeBetweenAttacks = 0.9f,
                    DamagePerHit = 19,
                    ImpactForce = 1f,
                },
                new MeleeSetupDto()
                {
                    Name = Melees.Hammer,
                    MaxReach = 2.0f,
                    TimeBetweenAttacks = 0.8f,
                    DamagePerHit = 8,
                    ImpactForce = 1f,
                },
                new MeleeSetupDto()
                {
                    Name = Melees.Knife,
                    MaxReach = 2.0f,
                    TimeBetweenAttacks = 0.7f,
                    DamagePerHit = 11,
                    ImpactForce = 1f,
                },
                new MeleeSetupDto()
                {
                    Name = Melees.Machete,
                    MaxReach = 2.0f,
                    TimeBetweenAttacks = 0.8f,
                    DamagePerHit = 26,
                    ImpactForce = 1f,
                },
                new MeleeSetupDto()
                {
                    Name = Melees.IronHatchet,
                    MaxReach = 2.0f,
                    TimeBetweenAttacks = 1.1f,
                    DamagePerHit = 16,
                    ImpactForce = 1f,
                },
                new MeleeSetupDto()
                {
                    Name = Melees.IronPickaxe,
                    MaxReach = 2.0f,
                    TimeBetweenAttacks = 1.1f,
                    DamagePerHit = 16,
                    ImpactForce = 1f,
                },
                new MeleeSetupDto()
                {
                    Name = Melees.Rowing,
                    MaxReach = 2.0f,
                    TimeBetweenAttacks = 1.3f,
                    DamagePerHit = 24,
                    ImpactForce = 1f,
                },
                new MeleeSetupDto()
                {
                    Name = Melees.Shovel,
                    MaxReach = 2.0f,
                    TimeBetweenAttacks = 1f,
                    DamagePerHit = 15,
                    ImpactForce = 1f,
                },
                new MeleeSetupDto()
                {
                    Name = Melees.Cleaver,
                    MaxReach = 2.0f,
                    TimeBetweenAttacks = 0.7f,
                    DamagePerHit = 14,
                    ImpactForce = 1f,
                },
            };

            // The list is returned as it was built, with no sorting or de-duplication by name.
            return new MeleeConfigDto()
            {
                Melees = melees,
            };
        }

        /// <summary>
        /// Builds three launch-weapon entries under SpearSetupDto, including the wooden bow, with
        /// reach 16, 19 and 23 and launch speed 40, 50 and 70.
        /// </summary>
        private static SpearConfigDto generateSpearsConfigDto()
        {
            var spears = new List<SpearSetupDto>()
            {
                new SpearSetupDto()
                {
                    // MaxMasterity is 350 times MasterityPerLaunch here (0.35 / 0.001). On the
                    // iron spear and bow it is 500 times (0.5 / 0.001).
                    Name = Spears.WoodenSpear,
                    MaxReach = 16f,
                    SpawnDelay = 1.3f,
                    DamagePerLaunch = 14f,
                    MaxMasterity = 0.35f,
                    MasterityPerLaunch = 0.001f,
                    LaunchSpeed = 40f,
                },
                new SpearSetupDto()
                {
                    Name = Spears.IronSpear,
                    MaxReach = 19f,
                    SpawnDelay = 1.5f,
                    DamagePerLaunch = 18f,
                    MaxMasterity = 0.5f,
                    MasterityPerLaunch = 0.001f,
                    LaunchSpeed = 50f,
                },
                new SpearSetupDto()
                {
                    Name = Spears.WoodenBow,
                    MaxReach = 23f,
                    SpawnDelay = 1f,
                    DamagePerLaunch = 12f,
                    MaxMasterity = 0.5f,
                    MasterityPerLaunch = 0.001f,
                    LaunchSpeed = 70f,
                },
            };

            return new SpearConfigDto()
            {
                Spears = spears,
            };
        }

        /// <summary>
        /// Builds four hitscan entries. AimSpread is smaller than NormalSpread on each; on the
        /// hunting rifle, for example, 0.5 against 2 is one quarter.
        /// </summary>
        private static HitscanConfigDto generateHitscansConfigDto()
        {
            var hitscans = new List<HitscanSetupDto>()
            {
                new HitscanSetupDto()
                {
                    // MaxMasterity divided by MasterityPerShot is 500 shots' worth for the
                    // revolver, both rifles and 0.5 / 0.0005 = 1000 for the shotgun.
                    Name = Weapons.Revolver,
                    MaxReach = 45,
                    MasterityPerShot = 0.001f,
                    MaxMasterity = 0.5f,
                    DamagePerShot = 33,
                    NormalSpread = 3f,
                    AimSpread = 1f,
                },
                new HitscanSetupDto()
                {
                    Name = Weapons.Shotgun,
                    MaxReach = 40,
                    MasterityPerShot = 0.0005f,
                    MaxMasterity = 0.5f,
                    DamagePerShot = 28,
                    NormalSpread = 6f,
                    AimSpread = 2.5f,
                },
                new HitscanSetupDto()
                {
                    Name = Weapons.HuntingRifle,
                    MaxReach = 80,
                    MasterityPerShot = 0.001f,
                    MaxMasterity = 0.5f,
                    DamagePerShot = 45,
                    NormalSpread = 2f,
                    AimSpread = 0.5f,
                },
                new HitscanSetupDto()
                {
                    Name = Weapons.AssaultRifle,
                    MaxReach = 70,
                    MasterityPerShot = 0.001f,
                    MaxMasterity = 0.5f,
                    DamagePerShot = 30,
                    NormalSpread = 3f,
                    AimSpread = 0.8f,
                },
            };

            // The same wrapper pattern as the melee and spear configs: the list goes into a single
            // property.
            return new HitscanConfigDto()
            {
                Hitscans = hitscans,
            };
        }
        
        /// <summary>
        /// BundleId is read from Application.identifier when this runs, so the JSON holds the
        /// identifier of whichever build produced it.
        /// </summary>
        private static OutGameConfigDto generateOutGameConfigDto()
        {
            return new OutGameConfigDto
            {
                ApiServer = "config-api.example",
                AppleId = "123456789",
                BundleId = Application.identifier
            };
        }

        /// <summary>
        /// XpPerLevel and LearningPoints each have five entries. The XP values step by exactly 120:
        /// 19, 139, 259, 379, 499.
        /// </summary>
        private static InGameConfigDto generateInGameConfigDto()
        {
            return new InGameConfigDto
            {
                PointsPerLevel = 1,
                XpPerLevel = new List<int> {19, 139, 259, 379, 499},
                LearningPoints = new List<int> { 3, 2, 1, 2, 1 },
                PriceToSkipCrafting = 8,
                IsShowMoreApps = false,
                RateUsLevel = 5,
                MagicRespawnPrice = 30,
            };
        }

        /// <summary>
        /// Builds the player's base values from two RegenerationDto and two DepletionDto objects
        /// created just above the return.
        /// </summary>
        private static PlayerConfigDto GeneratePlayerConfigDto()
        {
            // Health regeneration is switched off by IsEnabled = false; its Pause and Speed are
            // still filled in.
            var healthRegeneration = new RegenerationDto()
            {
                IsEnabled = false,
                Pause = 10f,
                Speed = 1f,
            };
            
            // Stamina regeneration is enabled with the same Pause of 10 as health but twice the
            // Speed, 2 against 1.
            var staminaRegeneration = new RegenerationDto()
            {
                IsEnabled = true,
                Pause = 10f,
                Speed = 2f,
            };

            // Thirst applies Damage 1 every DamagePeriod 8, compared with hunger's 1 every 5, and
            // has a lower DepletionRate, 0.07 against 0.1.
            var thirstDepletion = new DepletionDto()
            {
                DepletionRate = 0.07f,
                Damage = 1f,
                DamagePeriod = 8f,
            };

            var hungerDepletion = new DepletionDto()
            {
                DepletionRate = 0.1f,
                Damage = 1f,
                DamagePeriod = 5f,
            };
            
            // MaxHealth is 100, and StaminaDepletionSpeed of 3.5 sits beside the stamina
            // regeneration Speed of 2 defined above.
            return new PlayerConfigDto()
            {
                MaxHealth = 100,
                StaminaDepletionSpeed = 3.5f,
                HealthRegeneration = healthRegeneration,
                StaminaRegeneration = staminaRegeneration,
                HungerDepletion = hungerDepletion,
                ThirstDepletion = thirstDepletion,
            };
        }

        /// <summary>
        /// Builds an Android-only analytics setup with one Firebase provider; no iOS provider
        /// fields are set here.
        /// </summary>
        private static AnalyticsConfigDto generateAnalyticsConfigDto()
        {
            var firebase = new AnalyticsProviderDto
            {
                Key = "Key1",
                Name = "FirebaseProvider",
                Value = "key to push analytics to servers"
            };

            var firebaseProvidersAndroid = new List<AnalyticsProviderDto>
            {
                firebase
            };

            // CurrentProviderAndroid is the same literal as the provider's Name,
            // "FirebaseProvider". If either string is changed, the current provider no longer
            // names an entry in the list.
            var analyticsManager = new AnalyticsManagerDto
            {
                CurrentProviderAndroid = "FirebaseProvider",

                AnProvidersAndroid = firebaseProvidersAndroid,
            };

            return new AnalyticsConfigDto
            {
                ProvidersManager = analyticsManager
            };
        }

        /// <summary>
        /// Builds the ad tags and per-platform ad providers. Android selects the AdMob provider and
        /// iOS the dummy provider; each platform's two providers share one identifier list
        /// instance.
        /// </summary>
        private static AdConfigDto generateAdsConfigDto()
        {
            // Each tag's name is the AdTags enum value as text, so renaming an enum member changes
            // the name written to the config. Time is 1 for free coins, player death and the daily
            // reward, 10 for building and crafting, and 8 for settings.
            var freeCoins = new TagDto
            {
                TagName = AdTags.FreeCoins.ToString(),
                Time = 1,
            };

            var playerDie = new TagDto
            {
                TagName = AdTags.PlayerDie.ToString(),
                Time = 1,
            };
            
            var buildingOpen = new TagDto
            {
                TagName = AdTags.BuildingOpen.ToString(),
                Time = 10,
            };
            
            var craftingOpen = new TagDto
            {
                TagName = AdTags.CraftingOpen.ToString(),
                Time = 10,
            };
            
            var settingsOpen = new TagDto
            {
                TagName = AdTags.SettingsOpen.ToString(),
                Time = 8,
            };
            
            var dailyReward = new TagDto
            {
                TagName = AdTags.DailyReward.ToString(),
                Time = 1,
            };

            // The list order differs from the order of declaration: playerDie, declared second, is
            // added fifth.
            var tags = new List<TagDto>
            {
                freeCoins,
                buildingOpen,
                craftingOpen,
                settingsOpen,
                playerDie,
                dailyReward,
            };

            // The Android AdMob entry fills all four fields: name, app identifier, interstitial
            // unit and rewarded unit.
            var admobAdsProviderIdAndroid = new AdIdentifierDto
            {
                Name = AdIdentifiersConst.AdmobAdsProviderId,
                Identifier = "YOUR_ADMOB_APP_ID",
                InterstitialUnitId = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID",
                RewardedUnitId = "YOUR_ADMOB_REWARDED_UNIT_ID",
            };

            var providerIdentAndroid = new List<AdIdentifierDto>
            {
                admobAdsProviderIdAndroid,
            };

            // The iOS entry sets only Name and Identifier, so its interstitial and rewarded unit
            // ids keep AdIdentifierDto's defaults.
            var dummyAdsProviderIdIos = new AdIdentifierDto
            {
                Name = AdIdentifiersConst.DummyAdsProviderIdIOS,
                Identifier = "test_9846546asd56eqw6546asd_test",
            };

            var providerIdentIos = new List<AdIdentifierDto>
            {
                dummyAdsProviderIdIos,
            };

            // The Android dummy and AdMob providers both point at providerIdentAndroid, the same
            // list instance, so the dummy provider carries the AdMob identifiers. In the
            // serialized JSON each provider gets its own copy.
            var dummyAdProviderAndroid = new AdProviderDto
            {
                Name = AdProviderConst.DummyAdsProvider,
                Identifiers = providerIdentAndroid,
            };

            var admobAdsProviderAndroid = new AdProviderDto
            {
                Name = AdProviderConst.AdmobAdsProvider,
                Identifiers = providerIdentAndroid,
            };

            var adProvidersListAndroid = new List<AdProviderDto>
            {
                dummyAdProviderAndroid,
                admobAdsProviderAndroid,
            };

            // Both iOS providers share providerIdentIos in the same way, so each holds the single
            // dummy identifier.
            var dummyAdProviderIos = new AdProviderDto
            {
                Name = AdProviderConst.DummyAdsProvider,
                Identifiers = providerIdentIos,
            };
            
            var dummyAdProvider1Ios = new AdProviderDto
            {
                Name = AdProviderConst.DummyAdsProvider1IOS,
                Identifiers = providerIdentIos,
            };

            var adProvidersListIos = new List<AdProviderDto>
            {
                dummyAdProviderIos,
                dummyAdProvider1Ios,
            };

            // CurrentProviderAndroid and CurrentProvideriOS are taken from the same constants used
            // as provider Names above, so each one matches an entry in its platform's list.
            var adsProvidersManagerDto = new AdProvidersManagerDto
            {
                CurrentProviderAndroid = AdProviderConst.AdmobAdsProvider,
                CurrentProvideriOS = AdProviderConst.DummyAdsProvider,
                AdProvidersAndroid = adProvidersListAndroid, 
                AdProvidersiOs = adProvidersListIos
            };

            return new AdConfigDto
            {
                EnabledAdTags = tags,
                ProvidersManager = adsProvidersManagerDto,
            };
        }

        /// <summary>
        /// Builds nine pack definitions. Each has common, rare, very rare and extremely rare item
        /// lists, and all nine use the same chances: 0.3, 0.1 and 0.05.
        /// </summary>
        private static PackConfigDto generatePacksConfigDto()
        {
            var packSimple = new PackDto()
            {
                Name = Packs.SimplePack,
                CommonItems = new List<SimpleItemDto>()
                {
                    new SimpleItemDto()
                    {
                        // Unity's integer Random.Range excludes its upper bound, so each of these
                        // counts is between 1 and 9. The number is rolled once when this method
                        // runs and then stays fixed in the returned config; it is not rolled again
                        // each time a pack is opened.
                        ItemCount = Random.Range(1, 10),
                        ItemName = Items.Log,
                    },
                    new SimpleItemDto()
                    {
                        ItemCount = Random.Range(1, 10),
                        ItemName = Items.Plank,
                    },
                    new SimpleItemDto()
                    {
                        ItemCount = Random.Range(1, 10),
                        ItemName = Items.Stone,
                    },
                    new SimpleItemDto()
                    {
                        ItemCount = Random.Range(1, 10),
                        ItemName = Items.Coal,
                    },
                    new SimpleItemDto()
                    {
                        ItemCount = Random.Range(1, 10),
                        ItemName = Items.Sulfur,
                    },
                    new SimpleItemDto()
                    {
                        ItemCount = Random.Range(1, 10),
                        ItemName = Items.Cloth,
                    },
                    new SimpleItemDto()
                    {
                        ItemCount = Random.Range(1, 10),
                        ItemName = Items.PlantFiber,
                    },
                    
                    new SimpleItemDto()
                    {
                        ItemCount = Random.Range(1, 10),
                        ItemName = Items.Rope,
                    },
                    new SimpleItemDto()
                    {
                        ItemCount = Random.Range(1, 10),
                        ItemName = Items.RawMeat,
                    },
                    new SimpleItemDto()
                    {
                        ItemCount = Random.Range(1, 10),
                        ItemName = Items.Jerky,
                    },
                },
                RareItems = new List<SimpleItemDto>()
                {
                    new SimpleItemDto()
                    {
                        // The simple pack's rare tier is the leather helmet, chestplate and
                        // leggings, one of each.
                        ItemName = Items.LeatherHelmet,
                        ItemCount = 1,
                    },
                    new SimpleItemDto()
                    {
                        ItemName = Items.LeatherChestplate,
                        ItemCount = 1,
                    },
                    new SimpleItemDto()
                    {
                        ItemName = Items.LeatherLeggings,
                        ItemCount = 1,
                    },
                },
                VeryRareItems = new List<SimpleItemDto>()
                {
                    new SimpleItemDto()
                    {
                        // The axe and pickaxe appear in both the very rare and the extremely rare
                        // lists of the simple pack; the extremely rare list adds the fire axe and
                        // wooden bow.
                        ItemName = Items.Axe,
                        ItemCount = 1,
                    },
                    new SimpleItemDto()
                    {
                        ItemName = Items.StoneHatchet,
                        ItemCount = 1,
                    },
                    new SimpleItemDto()
                    {
                        ItemName = Items.Pickaxe,
                        ItemCount = 1,
                    },
                },
                ExtremelyRareItems = new List<SimpleItemDto>()
                {
                    new SimpleItemDto()
                    {
                        ItemCount = 1,
                        ItemName = Items.Axe,
                    },
                    new SimpleItemDto()
                    {
                        ItemCount = 1,
                        ItemName = Items.FireAxe,
                    },
                    new SimpleItemDto()
                    {
                        ItemCount = 1,
                        ItemName = Items.Pickaxe,
                    },
                    new SimpleItemDto()
                    {
                        ItemCount = 1,
                        ItemName = Items.WoodenBow,
                    },
                },
                RareChance = 0.3f,
                VeryRareChance = 0.1f,
                ExtremelyRareChance = 0.05f,
            };
            
            // The inventory pack's common list repeats the hatchet, pickaxe and torch three times.
            // Each repeat is a separate entry with its own rolled count of 1 to 9.
            var packInventory = new PackDto()
            {
                Name = Packs.InventoryPack,
                CommonItems = new List<SimpleItemDto>()
                {
                    new SimpleItemDto()
                    {
                        ItemCount = Random.Range(1, 10),
                        ItemName = Items.StoneHatchet,
                    },
                    new SimpleItemDto()
                    {
                        ItemCount = Random.Range(1, 10),
                        ItemName = Items.Pickaxe,
                    },
                    new SimpleItemDto()
                    {
                        ItemCount = Random.Range(1, 10),
                        ItemName = Items.Torch,
                    },
                    
                    new SimpleItemDto()
                    {
                        ItemCount = Random.Range(1, 10),
                        ItemName = Items.StoneHatchet,
                    },
                    new SimpleItemDto()
                    {
                        ItemCount = Random.Range(1, 10),
                        ItemName = Items.Pickaxe,
                    },
                    new SimpleItemDto()
                    {
                        ItemCount = Random.Range(1, 10),
                        ItemName = Items.Torch,
                    },

                    new SimpleItemDto()
                    {
                        ItemCount = Random.Range(1, 10),
                        ItemName = Items.StoneHatchet,
                    },
                    new SimpleItemDto()
                    {
                        ItemCount = Random.Range(1, 10),
                        ItemName = Items.Pickaxe,
                    },
                    new SimpleItemDto()
                    {
                        ItemCount = Random.Range(1, 10),
                        ItemName = Items.Torch,
                    },
                },
                RareItems = new List<SimpleItemDto>()
                {
                    new SimpleItemDto()
                    {
                        // Rare is an iron or stone hatchet, and very rare is an axe or a single
                        // rope.
                        ItemName = Items.IronHatchet,
                        ItemCount = 1,
                    },
                    new SimpleItemDto()
                    {
                        ItemName = Items.StoneHatchet,
                        ItemCount = 1,
                    },
                },
                VeryRareItems = new List<SimpleItemDto>()
                {
                    new SimpleItemDto()
                    {
                        ItemName = Items.Axe,
                        ItemCount = 1,
                    },
                    new SimpleItemDto()
                    {
                        ItemName = Items.Rope,
                        ItemCount = 1,
                    },
                },
                ExtremelyRareItems = new List<SimpleItemDto>()
                {
                    new SimpleItemDto()
                    {
                        ItemName = Items.BaseballBat2,
                        ItemCount = 1,
                    },
                    new SimpleItemDto()
                    {
                        ItemName = Items.Cleaver,
                        ItemCount = 1,
                    },
                },
                RareChance = 0.3f,
                VeryRareChance = 0.1f,
                ExtremelyRareChance = 0.05f,
            };
            
            // The some-food pack's common list has seven entries: raw meat twice, water bottle
            // three times and carrot twice, each with a count of 1 to 9.
            var packSomeFood = new PackDto()
            {
                Name = Packs.SomeFoodPack,
                CommonItems = new List<SimpleItemDto>()
                {
                    new SimpleItemDto()
                    {
                        ItemCount = Random.Range(1, 10),
                        ItemName = Items.RawMeat,
                    },
                    new SimpleItemDto()
                    {
                        ItemCount = Random.Range(1, 10),
                        ItemName = Items.WaterBottle,
                    },
                    new SimpleItemDto()
                    {
                        ItemCount = Random.Range(1, 10),
                        ItemName = Items.Carrot,
                    },
                    
                    new SimpleItemDto()
                    {
                        ItemCount = Random.Range(1, 10),
                        ItemName = Items.WaterBottle,
                    },
                    new SimpleItemDto()
                    {
                        ItemCount = Random.Range(1, 10),
                        ItemName = Items.Carrot,
                    },
                    new SimpleItemDto()
                    {
                        ItemCount = Random.Range(1, 10),
                        ItemName = Items.RawMeat,
                    },
                    
                    new SimpleItemDto()
                    {
                        ItemCount = Random.Range(1, 10),
                        ItemName = Items.WaterBottle,
                    },
                },
                RareItems = new List<SimpleItemDto>()
                {
                    new SimpleItemDto()
                    {
                        ItemName = Items.BerryTea,
                        ItemCount = 1,
                    },
                },
                VeryRareItems = new List<SimpleItemDto>()
                {
                    new SimpleItemDto()
                    {
                        // Very rare gives 3 carrot stew or 5 cooked meat, and extremely rare gives
                        // 3 jerky or 3 alcohol.
                        ItemName = Items.CarrotStew,
                        ItemCount = 3,
                    },
                    new SimpleItemDto()
                    {
                        ItemName = Items.CookedMeat,
                        ItemCount = 5,
                    },
                },
                ExtremelyRareItems = new List<SimpleItemDto>()
                {
                    new SimpleItemDto()
                    {
                        ItemName = Items.Jerky,
                        ItemCount = 3,
                    },
                    new SimpleItemDto()
                    {
                        ItemName = Items.Alcohol,
                        ItemCount = 3,
                    },
                },
                RareChance = 0.3f,
                VeryRareChance = 0.1f,
                ExtremelyRareChance = 0.05f,
            };
            
            // Same items as the some-food pack, but Random.Range(10, 20) gives 10 to 19 of each,
            // and the fixed tier counts are larger (5, 8 and 10 against 1, 3 to 5 and 3).
            var packLotOfFood = new PackDto()
            {
                Name = Packs.LotOfFoodPack,
                CommonItems = new List<SimpleItemDto>()
                {
                    new SimpleItemDto()
                    {
                        ItemCount = Random.Range(10, 20),
                        ItemName = Items.RawMeat,
                    },
                    new SimpleItemDto()
                    {
                        ItemCount = Random.Range(10, 20),
                        ItemName = Items.WaterBottle,
                    },
                    new SimpleItemDto()
                    {
                        ItemCount = Random.Range(10, 20),
                        ItemName = Items.Carrot,
                    },
                    
                    new SimpleItemDto()
                    {
                        ItemCount = Random.Range(10, 20),
                        ItemName = Items.WaterBottle,
                    },
                    new SimpleItemDto()
                    {
                        ItemCount = Random.Range(10, 20),
                        ItemName = Items.Carrot,
                    },
                    new SimpleItemDto()
                    {
                        ItemCount = Random.Range(10, 20),
                        ItemName = Items.RawMeat,
                    },
                    
                    new SimpleItemDto()
                    {
                        ItemCount = Random.Range(10, 20),
                        ItemName = Items.WaterBottle,
                    },
                },
                RareItems = new List<SimpleItemDto>()
                {
                    new SimpleItemDto()
                    {
                        ItemName = Items.BerryTea,
                        ItemCount = 5,
                    },
                },
                VeryRareItems = new List<SimpleItemDto>()
                {
                    new SimpleItemDto()
                    {
                        ItemName = Items.CarrotStew,
                        ItemCount = 8,
                    },
                    new SimpleItemDto()
                    {
                        ItemName = Items.CookedMeat,
                        ItemCount = 8,
                    },
                },
                ExtremelyRareItems = new List<SimpleItemDto>()
                {
                    new SimpleItemDto()
                    {
                        ItemName = Items.Jerky,
                        ItemCount = 10,
                    },
                    new SimpleItemDto()
                    {
                        ItemName = Items.Alcohol,
                        ItemCount = 10,
                    },
                },
                RareChance = 0.3f,
                VeryRareChance = 0.1f,
                ExtremelyRareChance = 0.05f,
            };
            
            // Every count in the hand-weapon pack is fixed at 1; this pack makes no random draws.
            // Knife, rowing and shovel each appear twice in its common list.
            var packHandWeapon = new PackDto()
            {
                Name = Packs.HandWeaponPack,
                CommonItems = new List<SimpleItemDto>()
                {
                    new SimpleItemDto()
                    {
                        ItemName = Items.BoneClub,
                        ItemCount = 1,
                    },
                    new SimpleItemDto()
                    {
                        ItemName = Items.Knife,
                        ItemCount = 1,
                    },
                    new SimpleItemDto()
                    {
                        ItemName = Items.BaseballBat1,
                        ItemCount = 1,
                    },
                    new SimpleItemDto()
                    {
                        ItemName = Items.Rowing,
                        ItemCount = 1,
                    },
                    new SimpleItemDto()
                    {
                        ItemName = Items.Shovel,
                        ItemCount = 1,
                    },
                    
                    new SimpleItemDto()
                    {
                        ItemCount = 1,
                        ItemName = Items.StoneHatchet,
                    },
                    new SimpleItemDto()
                    {
                        ItemName = Items.Knife,
                        ItemCount = 1,
                    },
                    new SimpleItemDto()
                    {
                        ItemName = Items.Rowing,
                        ItemCount = 1,
                    },
                    new SimpleItemDto()
                    {
                        ItemName = Items.Shovel,
                        ItemCount = 1,
                    },
                    new SimpleItemDto()
                    {
                        ItemCount = 1,
                        ItemName = Items.WoodenSpear,
                    },
                    new SimpleItemDto()
                    {
                        ItemName = Items.WoodenBow,
                        ItemCount = 1,
                    },
                },
                RareItems = new List<SimpleItemDto>()
                {
                    new SimpleItemDto()
                    {
                        ItemName = Items.Hammer,
                        ItemCount = 1,
                    },
                    new SimpleItemDto()
                    {
                        ItemName = Items.FireAxe,
                        ItemCount = 1,
                    },
                },
                VeryRareItems = new List<SimpleItemDto>()
                {
                    new SimpleItemDto()
                    {
                        ItemName = Items.WoodenSpear,
                        ItemCount = 1,
                    },
                    new SimpleItemDto()
                    {
                        ItemName = Items.BaseballBat2,
                        ItemCount = 1,
                    },
                },
                ExtremelyRareItems = new List<SimpleItemDto>()
                {
                    new SimpleItemDto()
                    {
                        // The extremely rare tier is baseball bat 3, cleaver or machete. The
                        // machete is the highest-damage melee entry in generateMeleeConfigDto at
                        // 26.
                        ItemName = Items.BaseballBat3,
                        ItemCount = 1,
                    },
                    new SimpleItemDto()
                    {
                        ItemName = Items.Cleaver,
                        ItemCount = 1,
                    },
                    new SimpleItemDto()
                    {
                        ItemName = Items.Machete,
                        ItemCount = 1,
                    },
                },
                RareChance = 0.3f,
                VeryRareChance = 0.1f,
                ExtremelyRareChance = 0.05f,
            };
            
            // The guns pack names its items through Weapons constants. Revolver and shotgun
            // alternate three times each, with counts from Random.Range(1, 5), that is 1 to 4.
            var packGuns = new PackDto()
            {
                Name = Packs.GunsPack,
                CommonItems = new List<SimpleItemDto>()
                {
                    new SimpleItemDto()
                    {
                        ItemName = Weapons.Revolver,
                        ItemCount = UnityEngine.Random.Range(1, 5),
                    },
                    new SimpleItemDto()
                    {
                        ItemName = Weapons.Shotgun,
                        ItemCount = UnityEngine.Random.Range(1, 5),
                    },
                    new SimpleItemDto()
                    {
                        ItemName = Weapons.Revolver,
                        ItemCount = UnityEngine.Random.Range(1, 5),
                    },
                    new SimpleItemDto()
                    {
                        ItemName = Weapons.Shotgun,
                        ItemCount = UnityEngine.Random.Range(1, 5),
                    },
                    new SimpleItemDto()
                    {
                        ItemName = Weapons.Revolver,
                        ItemCount = UnityEngine.Random.Range(1, 5),
                    },
                    new SimpleItemDto()
                    {
                        ItemName = Weapons.Shotgun,
                        ItemCount = UnityEngine.Random.Range(1, 5),
                    },
                },
                RareItems = new List<SimpleItemDto>()
                {
                    new SimpleItemDto()
                    {
                        // Rare is a hunting rifle, and both the very rare and extremely rare lists
                        // hold a single assault rifle.
                        ItemName = Weapons.HuntingRifle,
                        ItemCount = 1,
                    },
                },
                VeryRareItems = new List<SimpleItemDto>()
                {
                    new SimpleItemDto()
                    {
                        ItemName = Weapons.AssaultRifle,
                        ItemCount = 1,
                    },
                },
                ExtremelyRareItems = new List<SimpleItemDto>()
                {
                    new SimpleItemDto()
                    {
                        ItemName = Weapons.AssaultRifle,
                        ItemCount = 1,
                    },
                },
                RareChance = 0.3f,
                VeryRareChance = 0.1f,
                ExtremelyRareChance = 0.05f,
            };
            
            // The weapons pack combines the hand-weapon common list with a revolver and a shotgun
            // at the front, all at count 1, for thirteen common entries.
            var packWeapons = new PackDto()
            {
                Name = Packs.WeaponsPack,
                CommonItems = new List<SimpleItemDto>()
                {
                    new SimpleItemDto()
                    {
                        ItemName = Weapons.Revolver,
                        ItemCount = 1,
                    },
                    new SimpleItemDto()
                    {
                        ItemName = Weapons.Shotgun,
                        ItemCount = 1,
                    },
                    new SimpleItemDto()
                    {
                        ItemName = Items.BoneClub,
                        ItemCount = 1,
                    },
                    new SimpleItemDto()
                    {
                        ItemName = Items.Knife,
                        ItemCount = 1,
                    },
                    new SimpleItemDto()
                    {
                        ItemName = Items.BaseballBat1,
                        ItemCount = 1,
                    },
                    new SimpleItemDto()
                    {
                        ItemName = Items.Rowing,
                        ItemCount = 1,
                    },
                    new SimpleItemDto()
                    {
                        ItemName = Items.Shovel,
                        ItemCount = 1,
                    },
                    
                    new SimpleItemDto()
                    {
                        ItemCount = 1,
                        ItemName = Items.StoneHatchet,
                    },
                    new SimpleItemDto()
                    {
                        ItemName = Items.Knife,
                        ItemCount = 1,
                    },
                    new SimpleItemDto()
                    {
                        ItemName = Items.Rowing,
                        ItemCount = 1,
                    },
                    new SimpleItemDto()
                    {
                        ItemName = Items.Shovel,
                        ItemCount = 1,
                    },
                    new SimpleItemDto()
                    {
                        ItemCount = 1,
                        ItemName = Items.WoodenSpear,
                    },
                    new SimpleItemDto()
                    {
                        ItemName = Items.WoodenBow,
                        ItemCount = 1,
                    },
                },
                RareItems = new List<SimpleItemDto>()
                {
                    new SimpleItemDto()
                    {
                        ItemName = Items.HuntingRifle,
                        ItemCount = 1,
                    },
                    new SimpleItemDto()
                    {
                        ItemName = Items.Hammer,
                        ItemCount = 1,
                    },
                    new SimpleItemDto()
                    {
                        ItemName = Items.FireAxe,
                        ItemCount = 1,
                    },
                },
                VeryRareItems = new List<SimpleItemDto>()
                {
                    new SimpleItemDto()
                    {
                        ItemName = Weapons.AssaultRifle,
                        ItemCount = 1,
                    },
                    new SimpleItemDto()
                    {
                        ItemName = Items.WoodenSpear,
                        ItemCount = 1,
                    },
                    new SimpleItemDto()
                    {
                        ItemName = Items.BaseballBat2,
                        ItemCount = 1,
                    },
                },
                ExtremelyRareItems = new List<SimpleItemDto>()
                {
                    new SimpleItemDto()
                    {
                        ItemName = Weapons.AssaultRifle,
                        ItemCount = 1,
                    },
                    new SimpleItemDto()
                    {
                        ItemName = Items.BaseballBat3,
                        ItemCount = 1,
                    },
                    new SimpleItemDto()
                    {
                        ItemName = Items.Cleaver,
                        ItemCount = 1,
                    },
                    new SimpleItemDto()
                    {
                        ItemName = Items.Machete,
                        ItemCount = 1,
                    },
                },
                RareChance = 0.3f,
                VeryRareChance = 0.1f,
                ExtremelyRareChance = 0.05f,
            };
            
            // The tools pack matches the inventory pack entry for entry, except that its very rare
            // rope count is 8 instead of 1.
            var packTools = new PackDto()
            {
                Name = Packs.ToolsPack,
                CommonItems = new List<SimpleItemDto>()
                {
                    new SimpleItemDto()
                    {
                        ItemCount = Random.Range(1, 10),
                        ItemName = Items.StoneHatchet,
                    },
                    new SimpleItemDto()
                    {
                        ItemCount = Random.Range(1, 10),
                        ItemName = Items.Pickaxe,
                    },
                    new SimpleItemDto()
                    {
                        ItemCount = Random.Range(1, 10),
                        ItemName = Items.Torch,
                    },
                    
                    new SimpleItemDto()
                    {
                        ItemCount = Random.Range(1, 10),
                        ItemName = Items.StoneHatchet,
                    },
                    new SimpleItemDto()
                    {
                        ItemCount = Random.Range(1, 10),
                        ItemName = Items.Pickaxe,
                    },
                    new SimpleItemDto()
                    {
                        ItemCount = Random.Range(1, 10),
                        ItemName = Items.Torch,
                    },

                    new SimpleItemDto()
                    {
                        ItemCount = Random.Range(1, 10),
                        ItemName = Items.StoneHatchet,
                    },
                    new SimpleItemDto()
                    {
                        ItemCount = Random.Range(1, 10),
                        ItemName = Items.Pickaxe,
                    },
                    new SimpleItemDto()
                    {
                        ItemCount = Random.Range(1, 10),
                        ItemName = Items.Torch,
                    },
                },
                RareItems = new List<SimpleItemDto>()
                {
                    new SimpleItemDto()
                    {
                        ItemName = Items.IronHatchet,
                        ItemCount = 1,
                    },
                    new SimpleItemDto()
                    {
                        ItemName = Items.StoneHatchet,
                        ItemCount = 1,
                    },
                },
                VeryRareItems = new List<SimpleItemDto>()
                {
                    new SimpleItemDto()
                    {
                        ItemName = Items.Axe,
                        ItemCount = 1,
                    },
                    new SimpleItemDto()
                    {
                        ItemName = Items.Rope,
                        ItemCount = 8,
                    },
                },
                ExtremelyRareItems = new List<SimpleItemDto>()
                {
                    new SimpleItemDto()
                    {
                        ItemName = Items.BaseballBat2,
                        ItemCount = 1,
                    },
                    new SimpleItemDto()
                    {
                        ItemName = Items.Cleaver,
                        ItemCount = 1,
                    },
                },
                RareChance = 0.3f,
                VeryRareChance = 0.1f,
                ExtremelyRareChance = 0.05f,
            };
            
            // The cloth-and-weapon pack starts its common list with four leather armor pieces and
            // then repeats the hand-weapon pack's eleven common entries, fifteen in all.
            var packClothAndWeapon = new PackDto()
            {
                Name = Packs.ClothAndWeaponPack,
                CommonItems = new List<SimpleItemDto>()
                {
                    new SimpleItemDto()
                    {
                        ItemName = Items.LeatherHelmet,
                        ItemCount = 1,
                    },
                    new SimpleItemDto()
                    {
                        ItemName = Items.LeatherChestplate,
                        ItemCount = 1,
                    },
                    new SimpleItemDto()
                    {
                        ItemName = Items.LeatherLeggings,
                        ItemCount = 1,
                    },
                    new SimpleItemDto()
                    {
                        ItemName = Items.LeatherBoots,
                        ItemCount = 1,
                    },
                    new SimpleItemDto()
                    {
                        ItemName = Items.BoneClub,
                        ItemCount = 1,
                    },
                    new SimpleItemDto()
                    {
                        ItemName = Items.Knife,
                        ItemCount = 1,
                    },
                    new SimpleItemDto()
                    {
                        ItemName = Items.BaseballBat1,
                        ItemCount = 1,
                    },
                    new SimpleItemDto()
                    {
                        ItemName = Items.Rowing,
                        ItemCount = 1,
                    },
                    new SimpleItemDto()
                    {
                        ItemName = Items.Shovel,
                        ItemCount = 1,
                    },
                    
                    new SimpleItemDto()
                    {
                        ItemCount = 1,
                        ItemName = Items.StoneHatchet,
                    },
                    new SimpleItemDto()
                    {
                        ItemName = Items.Knife,
                        ItemCount = 1,
                    },
                    new SimpleItemDto()
                    {
                        ItemName = Items.Rowing,
                        ItemCount = 1,
                    },
                    new SimpleItemDto()
                    {
                        ItemName = Items.Shovel,
                        ItemCount = 1,
                    },
                    new SimpleItemDto()
                    {
                        ItemCount = 1,
                        ItemName = Items.WoodenSpear,
                    },
                    new SimpleItemDto()
                    {
                        ItemName = Items.WoodenBow,
                        ItemCount = 1,
                    },
                },
                RareItems = new List<SimpleItemDto>()
                {
                    new SimpleItemDto()
                    {
                        // Each of its upper tiers adds one wooden armor piece or firearm to the
                        // tools-style items: a wooden helmet, wooden leggings, and then a revolver
                        // or shotgun.
                        ItemName = Items.IronHatchet,
                        ItemCount = 1,
                    },
                    new SimpleItemDto()
                    {
                        ItemName = Items.StoneHatchet,
                        ItemCount = 1,
                    },
                    new SimpleItemDto()
                    {
                        ItemName = Items.WoodenHelmet,
                        ItemCount = 1,
                    },
                },
                VeryRareItems = new List<SimpleItemDto>()
                {
                    new SimpleItemDto()
                    {
                        ItemName = Items.Axe,
                        ItemCount = 1,
                    },
                    new SimpleItemDto()
                    {
                        ItemName = Items.Rope,
                        ItemCount = 1,
                    },
                    new SimpleItemDto()
                    {
                        ItemName = Items.WoodenLeggings,
                        ItemCount = 1,
                    },
                },
                ExtremelyRareItems = new List<SimpleItemDto>()
                {
                    new SimpleItemDto()
                    {
                        ItemName = Items.BaseballBat2,
                        ItemCount = 1,
                    },
                    new SimpleItemDto()
                    {
                        ItemName = Items.Cleaver,
                        ItemCount = 1,
                    },
                    new SimpleItemDto()
                    {
                        ItemName = Weapons.Revolver,
                        ItemCount = 1,
                    },
                    new SimpleItemDto()
                    {
                        ItemName = Weapons.Shotgun,
                        ItemCount = 1,
                    },
                },
                RareChance = 0.3f,
                VeryRareChance = 0.1f,
                ExtremelyRareChance = 0.05f,
            };

            
            
            
            // The nine packs in fixed order. Store rewards refer to packs by name; BuildingPack
            // and FoodPack, used only as store icon names, have no entry in this list.
            return new PackConfigDto()
            {
                Packs = new List<PackDto>()
                {
                    packSimple,
                    packInventory,
                    packSomeFood,
                    packLotOfFood,
                    packHandWeapon,
                    packGuns,
                    packWeapons,
                    packTools,
                    packClothAndWeapon,
                },
            };
        }

        /// <summary>
        /// Builds the full store catalog: 39 consumable items in eight groups of Best, Building,
        /// Food, Equipment, Experience, Weapon, Cloth and Money, with 33 active and 6 inactive. The
        /// shared rules of every item are given at the first item below. It finishes by logging
        /// each item's localized title.
        /// </summary>
        private static StoreDto generateStoreDto()
        {
            var storeDto = new StoreDto();

            storeDto.PauseSeconds = 900; // 15 min
            storeDto.IsObfuscation = true;
            

            // Each SKU string is the IAPSKU enum member's name, for example "Best1".
            // UpdateDtoCount later compares GameSku against literals of exactly these names.
            var best1Sku = IAPSKU.Best1.ToString();
            var best1Reward = new RewardDto
            {
                IsResources = true,
                ResourceItems = new List<SimpleItemDto>(
                    new []
                    {
                        new SimpleItemDto
                        {
                            // A reward entry may name a pack instead of an item: this one grants
                            // one SimplePack.
                            ItemName = Packs.SimplePack,
                            ItemCount = 1,
                        },
                    })
            };

            // Every item follows this pattern. GameSku and AppStoreSku are the enum name,
            // AndroidStoreSku is its lower-case form ("Best1" becomes "best1"), and TitleKey and
            // DescKey append "TitleKey" and "DescKey" ("Best1TitleKey"). The loop at the end of
            // the method looks up TitleKey with Localizer.Localize.
            var best1StoreItem = new StoreItemDto()
            {
                GameSku = best1Sku,
                ProductType = ProductType.Consumable,
                IsActive = true,
                IconName = Packs.SimplePack,
                AndroidStoreSku = best1Sku.ToLower(),
                AppStoreSku = best1Sku,
                Reward = best1Reward,
                TitleKey = $"{best1Sku}TitleKey",
                DescKey = $"{best1Sku}DescKey",
            };
            
            // Items are added to the list StoreDto already holds, so the catalog order is the
            // order of these Add calls.
            storeDto.Items.Add(best1StoreItem);
            
            
            
            
            var best2Sku = IAPSKU.Best2.ToString();
            
            var best2Reward = new RewardDto
            {
                IsResources = true,
                ResourceItems = new List<SimpleItemDto>(
                    new []
                    {
                        new SimpleItemDto
                        {
                            // Best2 gives 20 cooked meat, 20 water bottles, a cleaver and a
                            // backpack, but its IconName is raw meat.
                            ItemName = Items.CookedMeat,
                            ItemCount = 20,
                        },
                        new SimpleItemDto
                        {
                            ItemName = Items.WaterBottle,
                            ItemCount = 20,
                        },
                        new SimpleItemDto
                        {
                            ItemName = Items.Cleaver,
                            ItemCount = 1,
                        },
                        new SimpleItemDto
                        {
                            ItemName = Items.Backpack,
                            ItemCount = 1,
                        },
                    })
            };

            var best2StoreItem = new StoreItemDto()
            {
                GameSku = best2Sku,
                ProductType = ProductType.Consumable,
                IsActive = true,
                IconName = Items.RawMeat,
                AndroidStoreSku = best2Sku.ToLower(),
                AppStoreSku = best2Sku,
                Reward = best2Reward,
                TitleKey = $"{best2Sku}TitleKey",
                DescKey = $"{best2Sku}DescKey",
            };
            
            storeDto.Items.Add(best2StoreItem);
            
            
            
            var best3Sku = IAPSKU.Best3.ToString();
            
            var best3Reward = new RewardDto
            {
                IsResources = true,
                ResourceItems = new List<SimpleItemDto>(
                    new []
                    {
                        new SimpleItemDto
                        {
                            // Best3 gives 100 each of log, stone, metal fragment and plant fiber.
                            ItemName = Items.Log,
                            ItemCount = 100,
                        },
                        new SimpleItemDto
                        {
                            ItemName = Items.Stone,
                            ItemCount = 100,
                        },
                        new SimpleItemDto
                        {
                            ItemName = Items.MetalFragment,
                            ItemCount = 100,
                        },
                        new SimpleItemDto
                        {
                            ItemName = Items.PlantFiber,
                            ItemCount = 100,
                        }
                    })
            };

            var best3StoreItem = new StoreItemDto()
            {
                GameSku = best3Sku,
                ProductType = ProductType.Consumable,
                IsActive = true,
                IconName = Packs.BuildingPack,
                AndroidStoreSku = best3Sku.ToLower(),
                AppStoreSku = best3Sku,
                Reward = best3Reward,
                TitleKey = $"{best3Sku}TitleKey",
                DescKey = $"{best3Sku}DescKey",
            };
            
            storeDto.Items.Add(best3StoreItem);
            
            
            var best4Sku = IAPSKU.Best4.ToString();
            var best4Reward = new RewardDto
            {
                IsResources = true,
                ResourceItems = new List<SimpleItemDto>(
                    new []
                    {
                        new SimpleItemDto
                        {
                            // Best4's reward, one HandWeaponPack, is the same as Weapon1's further
                            // down.
                            ItemName = Packs.HandWeaponPack,
                            ItemCount = 1,
                        }
                    })
            };

            var best4StoreItem = new StoreItemDto()
            {
                GameSku = best4Sku,
                ProductType = ProductType.Consumable,
                IsActive = true,
                IconName = Packs.HandWeaponPack,
                AndroidStoreSku = best4Sku.ToLower(),
                AppStoreSku = best4Sku,
                Reward = best4Reward,
                TitleKey = $"{best4Sku}TitleKey",
                DescKey = $"{best4Sku}DescKey",
            };
            
            storeDto.Items.Add(best4StoreItem);
            
            
            
            
            var building1Sku = IAPSKU.Building1.ToString();
            
            var building1Reward = new RewardDto
            {
                IsResources = true,
                ResourceItems = new List<SimpleItemDto>(
                    new []
                    {
                        new SimpleItemDto
                        {
                            // Building1 gives 300 stone and Building2 300 logs. After each load
                            // UpdateDtoCount sets both counts to 10.
                            ItemName = Items.Stone,
                            ItemCount = 300,
                        }
                    })
            };

            var building1StoreItem = new StoreItemDto()
            {
                GameSku = building1Sku,
                ProductType = ProductType.Consumable,
                IsActive = true,
                IconName = Items.Stone,
                AndroidStoreSku = building1Sku.ToLower(),
                AppStoreSku = building1Sku,
                Reward = building1Reward,
                TitleKey = $"{building1Sku}TitleKey",
                DescKey = $"{building1Sku}DescKey",
            };
            
            storeDto.Items.Add(building1StoreItem);
            
            
            
            
            var building2Sku = IAPSKU.Building2.ToString();
            
            var building2Reward = new RewardDto
            {
                IsResources = true,
                ResourceItems = new List<SimpleItemDto>(
                    new []
                    {
                        new SimpleItemDto
                        {
                            ItemName = Items.Log,
                            ItemCount = 300,
                        }
                    })
            };

            var building2StoreItem = new StoreItemDto()
            {
                GameSku = building2Sku,
                ProductType = ProductType.Consumable,
                IsActive = true,
                IconName = Items.Log,
                AndroidStoreSku = building2Sku.ToLower(),
                AppStoreSku = building2Sku,
                Reward = building2Reward,
                TitleKey = $"{building2Sku}TitleKey",
                DescKey = $"{building2Sku}DescKey",
            };
            
            storeDto.Items.Add(building2StoreItem);
            
            
            
            
            var building3Sku = IAPSKU.Building3.ToString();
            
            var building3Reward = new RewardDto
            {
                IsResources = true,
                ResourceItems = new List<SimpleItemDto>(
                    new []
                    {
                        new SimpleItemDto
                        {
                            // Building3 gives 100 log, 100 stone, 20 metal fragments and 100
                            // planks; Building5 gives three times each amount (300, 300, 60, 300).
                            ItemName = Items.Log,
                            ItemCount = 100,
                        },
                        new SimpleItemDto
                        {
                            ItemName = Items.Stone,
                            ItemCount = 100,
                        },
                        new SimpleItemDto
                        {
                            ItemName = Items.MetalFragment,
                            ItemCount = 20,
                        },
                        new SimpleItemDto
                        {
                            ItemName = Items.Plank,
                            ItemCount = 100,
                        }
                    })
            };

            var building3StoreItem = new StoreItemDto()
            {
                GameSku = building3Sku,
                ProductType = ProductType.Consumable,
                IsActive = true,
                IconName = Packs.BuildingPack,
                AndroidStoreSku = building3Sku.ToLower(),
                AppStoreSku = building3Sku,
                Reward = building3Reward,
                TitleKey = $"{building3Sku}TitleKey",
                DescKey = $"{building3Sku}DescKey",
            };
            
            storeDto.Items.Add(building3StoreItem);
            
            
            var building4Sku = IAPSKU.Building4.ToString();
            var building4Reward = new RewardDto
            {
                IsResources = true,
                ResourceItems = new List<SimpleItemDto>(
                    new []
                    {
                        new SimpleItemDto
                        {
                            // Building4 grants an InventoryPack, while its IconName is
                            // HandWeaponPack.
                            ItemName = Packs.InventoryPack,
                            ItemCount = 1,
                        }
                    })
            };

            var building4StoreItem = new StoreItemDto()
            {
                GameSku = building4Sku,
                ProductType = ProductType.Consumable,
                IsActive = true,
                IconName = Packs.HandWeaponPack,
                AndroidStoreSku = building4Sku.ToLower(),
                AppStoreSku = building4Sku,
                Reward = building4Reward,
                TitleKey = $"{building4Sku}TitleKey",
                DescKey = $"{building4Sku}DescKey",
            };
            
            storeDto.Items.Add(building4StoreItem);
            
            
            
            
            var building5Sku = IAPSKU.Building5.ToString();
            
            var building5Reward = new RewardDto
            {
                IsResources = true,
                ResourceItems = new List<SimpleItemDto>(
                    new []
                    {
                        new SimpleItemDto
                        {
                            ItemName = Items.Log,
                            ItemCount = 300,
                        },
                        new SimpleItemDto
                        {
                            ItemName = Items.Stone,
                            ItemCount = 300,
                        },
                        new SimpleItemDto
                        {
                            ItemName = Items.MetalFragment,
                            ItemCount = 60,
                        },
                        new SimpleItemDto
                        {
                            ItemName = Items.Plank,
                            ItemCount = 300,
                        }
                    })
            };

            var building5StoreItem = new StoreItemDto()
            {
                GameSku = building5Sku,
                ProductType = ProductType.Consumable,
                IsActive = true,
                IconName = Packs.BuildingPack,
                AndroidStoreSku = building5Sku.ToLower(),
                AppStoreSku = building5Sku,
                Reward = building5Reward,
                TitleKey = $"{building5Sku}TitleKey",
                DescKey = $"{building5Sku}DescKey",
            };
            
            storeDto.Items.Add(building5StoreItem);
            
            
            
            
            var food1Sku = IAPSKU.Food1.ToString();
            
            var food1Reward = new RewardDto
            {
                IsResources = true,
                ResourceItems = new List<SimpleItemDto>(
                    new []
                    {
                        new SimpleItemDto
                        {
                            // Food1 gives 40 cooked meat and Food2 40 water bottles. After each
                            // load UpdateDtoCount sets both counts to 2.
                            ItemCount = 40,
                            ItemName = Items.CookedMeat,
                        },
                    })
            };

            var food1StoreItem = new StoreItemDto()
            {
                GameSku = food1Sku,
                ProductType = ProductType.Consumable,
                IsActive = true,
                IconName = Items.CookedMeat,
                AndroidStoreSku = food1Sku.ToLower(),
                AppStoreSku = food1Sku,
                Reward = food1Reward,
                TitleKey = $"{food1Sku}TitleKey",
                DescKey = $"{food1Sku}DescKey",
            };
            
            storeDto.Items.Add(food1StoreItem);
            
            
            
            
            var food2Sku = IAPSKU.Food2.ToString();
            
            var food2Reward = new RewardDto
            {
                IsResources = true,
                ResourceItems = new List<SimpleItemDto>(
                    new []
                    {
                        new SimpleItemDto
                        {
                            ItemCount = 40,
                            ItemName = Items.WaterBottle,
                        },
                    })
            };

            var food2StoreItem = new StoreItemDto()
            {
                GameSku = food2Sku,
                ProductType = ProductType.Consumable,
                IsActive = true,
                IconName = Items.WaterBottle,
                AndroidStoreSku = food2Sku.ToLower(),
                AppStoreSku = food2Sku,
                Reward = food2Reward,
                TitleKey = $"{food2Sku}TitleKey",
                DescKey = $"{food2Sku}DescKey",
            };
            
            storeDto.Items.Add(food2StoreItem);
            
            
            var food3Sku = IAPSKU.Food3.ToString();
            
            var food3Reward = new RewardDto
            {
                IsResources = true,
                ResourceItems = new List<SimpleItemDto>(
                    new []
                    {
                        new SimpleItemDto
                        {
                            // Food3 gives 10 each of water, raw meat, berry and carrot.
                            ItemCount = 10,
                            ItemName = Items.WaterBottle,
                        },
                        new SimpleItemDto
                        {
                            ItemCount = 10,
                            ItemName = Items.RawMeat,
                        },
                        new SimpleItemDto
                        {
                            ItemCount = 10,
                            ItemName = Items.Berry,
                        },
                        new SimpleItemDto
                        {
                            ItemCount = 10,
                            ItemName = Items.Carrot,
                        },
                    })
            };

            var food3StoreItem = new StoreItemDto()
            {
                GameSku = food3Sku,
                ProductType = ProductType.Consumable,
                IsActive = true,
                IconName = Packs.FoodPack,
                AndroidStoreSku = food3Sku.ToLower(),
                AppStoreSku = food3Sku,
                Reward = food3Reward,
                TitleKey = $"{food3Sku}TitleKey",
                DescKey = $"{food3Sku}DescKey",
            };
            
            storeDto.Items.Add(food3StoreItem);
            
            
            
            
            var food4Sku = IAPSKU.Food4.ToString();
            
            var food4Reward = new RewardDto
            {
                IsResources = true,
                ResourceItems = new List<SimpleItemDto>(
                    new []
                    {
                        new SimpleItemDto
                        {
                            // Food4 gives 10 each of water, cooked meat, berry tea, carrot stew
                            // and jerky, and Food5 gives 30 of each of the same five.
                            ItemCount = 10,
                            ItemName = Items.WaterBottle,
                        },
                        new SimpleItemDto
                        {
                            ItemCount = 10,
                            ItemName = Items.CookedMeat,
                        },
                        new SimpleItemDto
                        {
                            ItemCount = 10,
                            ItemName = Items.BerryTea,
                        },
                        new SimpleItemDto
                        {
                            ItemCount = 10,
                            ItemName = Items.CarrotStew,
                        },
                        new SimpleItemDto
                        {
                            ItemCount = 10,
                            ItemName = Items.Jerky,
                        },
                    })
            };

            var food4StoreItem = new StoreItemDto()
            {
                GameSku = food4Sku,
                ProductType = ProductType.Consumable,
                IsActive = true,
                IconName = Packs.FoodPack,
                AndroidStoreSku = food4Sku.ToLower(),
                AppStoreSku = food4Sku,
                Reward = food4Reward,
                TitleKey = $"{food4Sku}TitleKey",
                DescKey = $"{food4Sku}DescKey",
            };
            
            storeDto.Items.Add(food4StoreItem);
            
            
            var food5Sku = IAPSKU.Food5.ToString();
            
            var food5Reward = new RewardDto
            {
                IsResources = true,
                ResourceItems = new List<SimpleItemDto>(
                    new []
                    {
                        new SimpleItemDto
                        {
                            ItemCount = 30,
                            ItemName = Items.WaterBottle,
                        },
                        new SimpleItemDto
                        {
                            ItemCount = 30,
                            ItemName = Items.CookedMeat,
                        },
                        new SimpleItemDto
                        {
                            ItemCount = 30,
                            ItemName = Items.BerryTea,
                        },
                        new SimpleItemDto
                        {
                            ItemCount = 30,
                            ItemName = Items.CarrotStew,
                        },
                        new SimpleItemDto
                        {
                            ItemCount = 30,
                            ItemName = Items.Jerky,
                        },
                    })
            };

            var food5StoreItem = new StoreItemDto()
            {
                GameSku = food5Sku,
                ProductType = ProductType.Consumable,
                IsActive = true,
                IconName = Packs.FoodPack,
                AndroidStoreSku = food5Sku.ToLower(),
                AppStoreSku = food5Sku,
                Reward = food5Reward,
                TitleKey = $"{food5Sku}TitleKey",
                DescKey = $"{food5Sku}DescKey",
            };
            
            storeDto.Items.Add(food5StoreItem);
            
            
            
            
            var equipment1Sku = IAPSKU.Equipment1.ToString();

            // Random.Range(2, 5) gives 2 to 4 axes, fixed when this method runs; after each load
            // UpdateDtoCount sets Equipment1's count to 1.
            var equip1Item = new SimpleItemDto
            {
                ItemCount = UnityEngine.Random.Range(2, 5),
                ItemName = Items.Axe,
            };
            
            // No ResourceItems is given here, so the Add below relies on RewardDto creating that
            // list itself; a null list would throw at the Add.
            var equipment1Reward = new RewardDto
            {
                IsResources = true,
            };

            equipment1Reward.ResourceItems.Add(equip1Item);
            
            var equipment1StoreItem = new StoreItemDto()
            {
                GameSku = equipment1Sku,
                ProductType = ProductType.Consumable,
                IsActive = true,
                IconName = Items.Axe,
                AndroidStoreSku = equipment1Sku.ToLower(),
                AppStoreSku = equipment1Sku,
                Reward = equipment1Reward,
                TitleKey = $"{equipment1Sku}TitleKey",
                DescKey = $"{equipment1Sku}DescKey",
            };
            
            storeDto.Items.Add(equipment1StoreItem);
            
            
            
            
            var equipment2Sku = IAPSKU.Equipment2.ToString();

            var equip2Item = new SimpleItemDto
            {
                ItemCount = UnityEngine.Random.Range(2, 5),
                ItemName = Items.Pickaxe,
            };
            
            var equipment2Reward = new RewardDto
            {
                IsResources = true,
            };

            equipment2Reward.ResourceItems.Add(equip2Item);
            
            var equipment2StoreItem = new StoreItemDto()
            {
                GameSku = equipment2Sku,
                ProductType = ProductType.Consumable,
                IsActive = true,
                IconName = Items.Pickaxe,
                AndroidStoreSku = equipment2Sku.ToLower(),
                AppStoreSku = equipment2Sku,
                Reward = equipment2Reward,
                TitleKey = $"{equipment2Sku}TitleKey",
                DescKey = $"{equipment2Sku}DescKey",
            };
            
            storeDto.Items.Add(equipment2StoreItem);
            
            
            
            
            var equipment3Sku = IAPSKU.Equipment3.ToString();

            var equip3Item1 = new SimpleItemDto
            {
                ItemCount = UnityEngine.Random.Range(2, 5),
                ItemName = Items.StoneHatchet,
            };
            
            var equip3Item2 = new SimpleItemDto
            {
                ItemCount = UnityEngine.Random.Range(2, 5),
                ItemName = Items.Torch,
            };
            
            var equipment3Reward = new RewardDto
            {
                IsResources = true,
            };

            // Equipment3 adds the same equip1Item and equip2Item objects that Equipment1 and
            // Equipment2 hold, so in memory one count change shows in both rewards. Serialization
            // writes them as separate copies. The result is four entries: axe, pickaxe, stone
            // hatchet and torch, 2 to 4 of each.
            equipment3Reward.ResourceItems.Add(equip1Item);
            equipment3Reward.ResourceItems.Add(equip2Item);
            equipment3Reward.ResourceItems.Add(equip3Item1);
            equipment3Reward.ResourceItems.Add(equip3Item2);
            
            var equipment3StoreItem = new StoreItemDto()
            {
                GameSku = equipment3Sku,
                ProductType = ProductType.Consumable,
                IsActive = true,
                IconName = Packs.BuildingPack,
                AndroidStoreSku = equipment3Sku.ToLower(),
                AppStoreSku = equipment3Sku,
                Reward = equipment3Reward,
                TitleKey = $"{equipment3Sku}TitleKey",
                DescKey = $"{equipment3Sku}DescKey",
            };
            
            storeDto.Items.Add(equipment3StoreItem);
            
            
            

            var equipment4Sku = IAPSKU.Equipment4.ToString();

            // Equipment4 and Equipment5 are inactive and use the same equipment3Reward object as
            // Equipment3.
            var equipment4StoreItem = new StoreItemDto()
            {
                GameSku = equipment4Sku,
                ProductType = ProductType.Consumable,
                IsActive = false,
                IconName = Items.Torch,
                AndroidStoreSku = equipment4Sku.ToLower(),
                AppStoreSku = equipment4Sku,
                Reward = equipment3Reward,
                TitleKey = $"{equipment4Sku}TitleKey",
                DescKey = $"{equipment4Sku}DescKey",
            };
            
            storeDto.Items.Add(equipment4StoreItem);


            
            var equipment5Sku = IAPSKU.Equipment5.ToString();

            var equipment5StoreItem = new StoreItemDto()
            {
                GameSku = equipment5Sku,
                ProductType = ProductType.Consumable,
                IsActive = false,
                IconName = Packs.SimplePack,
                AndroidStoreSku = equipment5Sku.ToLower(),
                AppStoreSku = equipment5Sku,
                Reward = equipment3Reward,
                TitleKey = $"{equipment5Sku}TitleKey",
                DescKey = $"{equipment5Sku}DescKey",
            };
            
            storeDto.Items.Add(equipment5StoreItem);
            
            
            
            var experience1Sku = IAPSKU.Experience1.ToString();
            // Each experience item doubles experience (factor 2). The lengths are 86400 s for one
            // day here, then 3, 7, 14 and 30 days.
            var experience1Reward = new RewardDto
            {
                IsExperieceBoost = true,
                ExperieceBoostFactor = 2f,
                ExperieceBoostSeconds = 86400,
            };

            var experience1StoreItem = new StoreItemDto()
            {
                GameSku = experience1Sku,
                ProductType = ProductType.Consumable,
                IsActive = true,
                IconName = "Booster1",
                AndroidStoreSku = experience1Sku.ToLower(),
                AppStoreSku = experience1Sku,
                Reward = experience1Reward,
                TitleKey = $"{experience1Sku}TitleKey",
                DescKey = $"{experience1Sku}DescKey",
            };
            
            storeDto.Items.Add(experience1StoreItem);
            

            
            
            var experience2Sku = IAPSKU.Experience2.ToString();
            // 259200 seconds is 3 × 86400, three days.
            var experience2Reward = new RewardDto
            {
                IsExperieceBoost = true,
                ExperieceBoostFactor = 2f,
                ExperieceBoostSeconds = 259200,
            };

            var experience2StoreItem = new StoreItemDto()
            {
                GameSku = experience2Sku,
                ProductType = ProductType.Consumable,
                IsActive = true,
                IconName = "Booster2",
                AndroidStoreSku = experience2Sku.ToLower(),
                AppStoreSku = experience2Sku,
                Reward = experience2Reward,
                TitleKey = $"{experience2Sku}TitleKey",
                DescKey = $"{experience2Sku}DescKey",
            };
            
            storeDto.Items.Add(experience2StoreItem);
            


            
            var experience3Sku = IAPSKU.Experience3.ToString();
            // 604800 seconds is 7 × 86400, seven days.
            var experience3Reward = new RewardDto
            {
                IsExperieceBoost = true,
                ExperieceBoostFactor = 2f,
                ExperieceBoostSeconds = 604800,
            };

            var experience3StoreItem = new StoreItemDto()
            {
                GameSku = experience3Sku,
                ProductType = ProductType.Consumable,
                IsActive = true,
                IconName = "Booster3",
                AndroidStoreSku = experience3Sku.ToLower(),
                AppStoreSku = experience3Sku,
                Reward = experience3Reward,
                TitleKey = $"{experience3Sku}TitleKey",
                DescKey = $"{experience3Sku}DescKey",
            };
            
            storeDto.Items.Add(experience3StoreItem);
            
            
            
            var experience4Sku = IAPSKU.Experience4.ToString();
            // 1209600 seconds is 14 × 86400, fourteen days.
            var experience4Reward = new RewardDto
            {
                IsExperieceBoost = true,
                ExperieceBoostFactor = 2f,
                ExperieceBoostSeconds = 1209600,
            };

            var experience4StoreItem = new StoreItemDto()
            {
                GameSku = experience4Sku,
                ProductType = ProductType.Consumable,
                IsActive = true,
                IconName = "Booster4",
                AndroidStoreSku = experience4Sku.ToLower(),
                AppStoreSku = experience4Sku,
                Reward = experience4Reward,
                TitleKey = $"{experience4Sku}TitleKey",
                DescKey = $"{experience4Sku}DescKey",
            };
            
            storeDto.Items.Add(experience4StoreItem);
            
            
            
            var experience5Sku = IAPSKU.Experience5.ToString();
            // 2592000 seconds is 30 × 86400, thirty days; this item also uses the Booster4 icon
            // name, like Experience4.
            var experience5Reward = new RewardDto
            {
                IsExperieceBoost = true,
                ExperieceBoostFactor = 2f,
                ExperieceBoostSeconds = 2592000,
            };

            var experience5StoreItem = new StoreItemDto()
            {
                GameSku = experience5Sku,
                ProductType = ProductType.Consumable,
                IsActive = true,
                IconName = "Booster4",
                AndroidStoreSku = experience5Sku.ToLower(),
                AppStoreSku = experience5Sku,
                Reward = experience5Reward,
                TitleKey = $"{experience5Sku}TitleKey",
                DescKey = $"{experience5Sku}DescKey",
            };
            
            storeDto.Items.Add(experience5StoreItem);



            
            var weapon1Sku = IAPSKU.Weapon1.ToString();
            // Weapon1 to Weapon5 each grant a single pack: HandWeaponPack, then GunsPack, then
            // WeaponsPack for Weapon3, 4 and 5.
            var weapon1Reward = new RewardDto
            {
                IsResources = true,
                ResourceItems = new List<SimpleItemDto>(
                    new []
                    {
                        new SimpleItemDto
                        {
                            ItemCount = 1,
                            ItemName = Packs.HandWeaponPack,
                        },
                    })
            };

            var weapon1StoreItem = new StoreItemDto()
            {
                GameSku = weapon1Sku,
                ProductType = ProductType.Consumable,
                IsActive = true,
                IconName = Packs.HandWeaponPack,
                AndroidStoreSku = weapon1Sku.ToLower(),
                AppStoreSku = weapon1Sku,
                Reward = weapon1Reward,
                TitleKey = $"{weapon1Sku}TitleKey",
                DescKey = $"{weapon1Sku}DescKey",
            };
            
            storeDto.Items.Add(weapon1StoreItem);
            
            
            var weapon2Sku = IAPSKU.Weapon2.ToString();
            var weapon2Reward = new RewardDto
            {
                IsResources = true,
                ResourceItems = new List<SimpleItemDto>(
                    new []
                    {
                        new SimpleItemDto
                        {
                            ItemCount = 1,
                            ItemName = Packs.GunsPack,
                        },
                    })
            };

            var weapon2StoreItem = new StoreItemDto()
            {
                GameSku = weapon2Sku,
                ProductType = ProductType.Consumable,
                IsActive = true,
                IconName = Packs.GunsPack,
                AndroidStoreSku = weapon2Sku.ToLower(),
                AppStoreSku = weapon2Sku,
                Reward = weapon2Reward,
                TitleKey = $"{weapon2Sku}TitleKey",
                DescKey = $"{weapon2Sku}DescKey",
            };
            
            storeDto.Items.Add(weapon2StoreItem);
            
            
            var weapon3Sku = IAPSKU.Weapon3.ToString();
            var weapon3Reward = new RewardDto
            {
                IsResources = true,
                ResourceItems = new List<SimpleItemDto>(
                    new []
                    {
                        new SimpleItemDto
                        {
                            ItemCount = 1,
                            ItemName = Packs.WeaponsPack,
                        },
                    })
            };

            var weapon3StoreItem = new StoreItemDto()
            {
                GameSku = weapon3Sku,
                ProductType = ProductType.Consumable,
                IsActive = true,
                IconName = Packs.WeaponsPack,
                AndroidStoreSku = weapon3Sku.ToLower(),
                AppStoreSku = weapon3Sku,
                Reward = weapon3Reward,
                TitleKey = $"{weapon3Sku}TitleKey",
                DescKey = $"{weapon3Sku}DescKey",
            };
            
            storeDto.Items.Add(weapon3StoreItem);
            
            
            
            var weapon4Sku = IAPSKU.Weapon4.ToString();
            var weapon4Reward = new RewardDto
            {
                IsResources = true,
                ResourceItems = new List<SimpleItemDto>(
                    new []
                    {
                        new SimpleItemDto
                        {
                            ItemCount = 1,
                            ItemName = Packs.WeaponsPack,
                        },
                    })
            };

            // Weapon4 and Weapon5 are inactive; Weapon5 shows the SimplePack icon but grants a
            // WeaponsPack.
            var weapon4StoreItem = new StoreItemDto()
            {
                GameSku = weapon4Sku,
                ProductType = ProductType.Consumable,
                IsActive = false,
                IconName = Packs.WeaponsPack,
                AndroidStoreSku = weapon4Sku.ToLower(),
                AppStoreSku = weapon4Sku,
                Reward = weapon4Reward,
                TitleKey = $"{weapon4Sku}TitleKey",
                DescKey = $"{weapon4Sku}DescKey",
            };
            
            storeDto.Items.Add(weapon4StoreItem);
            
            
            
            
            
            var weapon5Sku = IAPSKU.Weapon5.ToString();
            var weapon5Reward = new RewardDto
            {
                IsResources = true,
                ResourceItems = new List<SimpleItemDto>(
                    new []
                    {
                        new SimpleItemDto
                        {
                            ItemCount = 1,
                            ItemName = Packs.WeaponsPack,
                        },
                    })
            };

            var weapon5StoreItem = new StoreItemDto()
            {
                GameSku = weapon5Sku,
                ProductType = ProductType.Consumable,
                IsActive = false,
                IconName = Packs.SimplePack,
                AndroidStoreSku = weapon5Sku.ToLower(),
                AppStoreSku = weapon5Sku,
                Reward = weapon5Reward,
                TitleKey = $"{weapon5Sku}TitleKey",
                DescKey = $"{weapon5Sku}DescKey",
            };
            
            storeDto.Items.Add(weapon5StoreItem);



            
            var cloth1Sku = IAPSKU.Cloth1.ToString();
            // Cloth1 is the full leather set of helmet, chestplate, leggings and boots, one each.
            var cloth1Reward = new RewardDto
            {
                IsResources = true,
                ResourceItems = new List<SimpleItemDto>(
                    new []
                    {
                        new SimpleItemDto
                        {
                            ItemCount = 1,
                            ItemName = Items.LeatherHelmet,
                        },
                        new SimpleItemDto
                        {
                            ItemCount = 1,
                            ItemName = Items.LeatherChestplate,
                        },
                        new SimpleItemDto
                        {
                            ItemCount = 1,
                            ItemName = Items.LeatherLeggings,
                        },
                        new SimpleItemDto
                        {
                            ItemCount = 1,
                            ItemName = Items.LeatherBoots,
                        },
                    })
            };

            var cloth1StoreItem = new StoreItemDto()
            {
                GameSku = cloth1Sku,
                ProductType = ProductType.Consumable,
                IsActive = true,
                IconName = "ClothPack",
                AndroidStoreSku = cloth1Sku.ToLower(),
                AppStoreSku = cloth1Sku,
                Reward = cloth1Reward,
                TitleKey = $"{cloth1Sku}TitleKey",
                DescKey = $"{cloth1Sku}DescKey",
            };
            
            storeDto.Items.Add(cloth1StoreItem);
            
            
            
            var cloth2Sku = IAPSKU.Cloth2.ToString();
            var cloth2Reward = new RewardDto
            {
                IsResources = true,
                ResourceItems = new List<SimpleItemDto>(
                    new []
                    {
                        new SimpleItemDto
                        {
                            // Cloth2 gives bone helmet, chestplate and leggings, with leather
                            // boots for the feet.
                            ItemCount = 1,
                            ItemName = Items.BoneHelmet,
                        },
                        new SimpleItemDto
                        {
                            ItemCount = 1,
                            ItemName = Items.BoneChestplate,
                        },
                        new SimpleItemDto
                        {
                            ItemCount = 1,
                            ItemName = Items.BoneLeggings,
                        },
                        new SimpleItemDto
                        {
                            ItemCount = 1,
                            ItemName = Items.LeatherBoots,
                        },
                    })
            };

            var cloth2StoreItem = new StoreItemDto()
            {
                GameSku = cloth2Sku,
                ProductType = ProductType.Consumable,
                IsActive = true,
                IconName = "ClothPack",
                AndroidStoreSku = cloth2Sku.ToLower(),
                AppStoreSku = cloth2Sku,
                Reward = cloth2Reward,
                TitleKey = $"{cloth2Sku}TitleKey",
                DescKey = $"{cloth2Sku}DescKey",
            };
            
            storeDto.Items.Add(cloth2StoreItem);
            
            
            var cloth3Sku = IAPSKU.Cloth3.ToString();
            var cloth3Reward = new RewardDto
            {
                IsResources = true,
                ResourceItems = new List<SimpleItemDto>(
                    new []
                    {
                        new SimpleItemDto
                        {
                            // Cloth3 is the wooden set, with wooden sandals for the feet.
                            ItemCount = 1,
                            ItemName = Items.WoodenHelmet,
                        },
                        new SimpleItemDto
                        {
                            ItemCount = 1,
                            ItemName = Items.WoodChestplate,
                        },
                        new SimpleItemDto
                        {
                            ItemCount = 1,
                            ItemName = Items.WoodenLeggings,
                        },
                        new SimpleItemDto
                        {
                            ItemCount = 1,
                            ItemName = Items.WoodenSandals,
                        },
                    })
            };

            var cloth3StoreItem = new StoreItemDto()
            {
                GameSku = cloth3Sku,
                ProductType = ProductType.Consumable,
                IsActive = true,
                IconName = "ClothPack",
                AndroidStoreSku = cloth3Sku.ToLower(),
                AppStoreSku = cloth3Sku,
                Reward = cloth3Reward,
                TitleKey = $"{cloth3Sku}TitleKey",
                DescKey = $"{cloth3Sku}DescKey",
            };
            
            storeDto.Items.Add(cloth3StoreItem);
            
            
            var cloth4Sku = IAPSKU.Cloth4.ToString();
            var cloth4Reward = new RewardDto
            {
                IsResources = true,
                ResourceItems = new List<SimpleItemDto>(
                    new []
                    {
                        new SimpleItemDto
                        {
                            // Cloth4 and Cloth5 both grant one ClothAndWeaponPack; Cloth5 is
                            // inactive and uses the literal "SimplePack" as its icon name.
                            ItemCount = 1,
                            ItemName = Packs.ClothAndWeaponPack,
                        },
                    })
            };

            var cloth4StoreItem = new StoreItemDto()
            {
                GameSku = cloth4Sku,
                ProductType = ProductType.Consumable,
                IsActive = true,
                IconName = "ClothPackRandom",
                AndroidStoreSku = cloth4Sku.ToLower(),
                AppStoreSku = cloth4Sku,
                Reward = cloth4Reward,
                TitleKey = $"{cloth4Sku}TitleKey",
                DescKey = $"{cloth4Sku}DescKey",
            };
            
            storeDto.Items.Add(cloth4StoreItem);
            
            
            

            
                        
            var cloth5Sku = IAPSKU.Cloth5.ToString();
            var cloth5Reward = new RewardDto
            {
                IsResources = true,
                ResourceItems = new List<SimpleItemDto>(
                    new []
                    {
                        new SimpleItemDto
                        {
                            ItemCount = 1,
                            ItemName = Packs.ClothAndWeaponPack,
                        },
                    })
            };

            var cloth5StoreItem = new StoreItemDto()
            {
                GameSku = cloth5Sku,
                ProductType = ProductType.Consumable,
                IsActive = false,
                IconName = "SimplePack",
                AndroidStoreSku = cloth5Sku.ToLower(),
                AppStoreSku = cloth5Sku,
                Reward = cloth5Reward,
                TitleKey = $"{cloth5Sku}TitleKey",
                DescKey = $"{cloth5Sku}DescKey",
            };
            
            storeDto.Items.Add(cloth5StoreItem);



            var money1Sku = IAPSKU.Money1.ToString();
            // Money1 to Money5 give coins instead of items: 50, 250, 375, 750 and 1200. After each
            // load UpdateDtoCount sets Money1's coins to 100.
            var money1Reward = new RewardDto
            {
                IsCoins = true,
                Coins = 50,
            };

            var money1StoreItem = new StoreItemDto()
            {
                GameSku = money1Sku,
                ProductType = ProductType.Consumable,
                IsActive = true,
                IconName = "Coin",
                AndroidStoreSku = money1Sku.ToLower(),
                AppStoreSku = money1Sku,
                Reward = money1Reward,
                TitleKey = $"{money1Sku}TitleKey",
                DescKey = $"{money1Sku}DescKey",
            };
            
            storeDto.Items.Add(money1StoreItem);
            

            
            var money2Sku = IAPSKU.Money2.ToString();
            var money2Reward = new RewardDto
            {
                IsCoins = true,
                Coins = 250,
            };

            var money2StoreItem = new StoreItemDto()
            {
                GameSku = money2Sku,
                ProductType = ProductType.Consumable,
                IsActive = true,
                IconName = "Coin",
                AndroidStoreSku = money2Sku.ToLower(),
                AppStoreSku = money2Sku,
                Reward = money2Reward,
                TitleKey = $"{money2Sku}TitleKey",
                DescKey = $"{money2Sku}DescKey",
            };
            
            storeDto.Items.Add(money2StoreItem);
            
            
            var money3Sku = IAPSKU.Money3.ToString();
            var money3Reward = new RewardDto
            {
                IsCoins = true,
                Coins = 375,
            };

            var money3StoreItem = new StoreItemDto()
            {
                GameSku = money3Sku,
                ProductType = ProductType.Consumable,
                IsActive = true,
                IconName = "Coin",
                AndroidStoreSku = money3Sku.ToLower(),
                AppStoreSku = money3Sku,
                Reward = money3Reward,
                TitleKey = $"{money3Sku}TitleKey",
                DescKey = $"{money3Sku}DescKey",
            };
            
            storeDto.Items.Add(money3StoreItem);
            
            
            var money4Sku = IAPSKU.Money4.ToString();
            var money4Reward = new RewardDto
            {
                IsCoins = true,
                Coins = 750,
            };

            var money4StoreItem = new StoreItemDto()
            {
                GameSku = money4Sku,
                ProductType = ProductType.Consumable,
                IsActive = true,
                IconName = "Coin",
                AndroidStoreSku = money4Sku.ToLower(),
                AppStoreSku = money4Sku,
                Reward = money4Reward,
                TitleKey = $"{money4Sku}TitleKey",
                DescKey = $"{money4Sku}DescKey",
            };
            
            storeDto.Items.Add(money4StoreItem);
            
            
            
            var money5Sku = IAPSKU.Money5.ToString();
            var money5Reward = new RewardDto
            {
                IsCoins = true,
                Coins = 1200,
            };

            // Money5, with 1200 coins, is the last inactive item of the six.
            var money5StoreItem = new StoreItemDto()
            {
                GameSku = money5Sku,
                ProductType = ProductType.Consumable,
                IsActive = false,
                IconName = "Coin",
                AndroidStoreSku = money5Sku.ToLower(),
                AppStoreSku = money5Sku,
                Reward = money5Reward,
                TitleKey = $"{money5Sku}TitleKey",
                DescKey = $"{money5Sku}DescKey",
            };
            
            storeDto.Items.Add(money5StoreItem);
            
            
            // Writes one Debug.Log line per item, 39 in all, pairing each GameSku with its
            // localized title; this goes through Debug, not the AppModel logger.
            for (var index = 0; index < storeDto.Items.Count; index++)
            {
                var str = Localizer.Localize(storeDto.Items[index].TitleKey);
                Debug.Log($"#ID: {storeDto.Items[index].GameSku}, {str}");
            }
            
            
            return storeDto;
        }

        /// <summary>
        /// Overwrites fixed reward amounts in the loaded store, matched by GameSku. It runs after
        /// every populate, so these values replace whatever the cache or bundled JSON held. For
        /// example, Food1's 40 cooked meat becomes 2. Only the first ResourceItems entry is
        /// changed, so the matched items must have at least one entry or the indexer throws.
        /// </summary>
        public static void UpdateDtoCount()
        {
            for (var index = 0; index < GameState.StoreDto.Items.Count; index++)
            {
                var itemDto = GameState.StoreDto.Items[index];
                
                // An exact, case-sensitive comparison with the enum names, which are also what
                // GameSku holds.
                if (itemDto.GameSku == "Food1" || itemDto.GameSku == "Food2")
                {
                    itemDto.Reward.ResourceItems[0].ItemCount = 2;
                }
                else if (itemDto.GameSku == "Building1" || itemDto.GameSku == "Building2")
                {
                    // Building1 and Building2 drop from 300 to 10.
                    itemDto.Reward.ResourceItems[0].ItemCount = 10;
                }
                else if (itemDto.GameSku == "Equipment1" || itemDto.GameSku == "Equipment2")
                {
                    // Equipment1 and Equipment2 get a count of 1 on their only entry. After a JSON
                    // load, Equipment3's copies of these entries are separate objects and keep
                    // their own counts.
                    itemDto.Reward.ResourceItems[0].ItemCount = 1;
                }
                else if(itemDto.GameSku == "Money1")
                {
                    // Only the coin amount changes; Money1 goes from 50 to 100.
                    itemDto.Reward.Coins = 100;
                }
            }
        }
    }
}
