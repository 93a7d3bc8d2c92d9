/*
 * Gives static access to the player's progress and settings, each stored under a fixed key with
 * the "velnotia_" prefix. Flags and dates read and write LocalStorage on every access. Counters
 * and stats are PersistedValue instances built by static field initializers; they load their
 * stored values when the class is first used and save themselves on each change. Health, stamina,
 * hunger and thirst use ImprecisePersistedValue, so small drifts are not written. Learned
 * blueprints are stored as one bool key per blueprint name.
 */
using System;
using Velnotia.Analytics;
using static Velnotia.Core.AppModel;
using Velnotia.Core.Utils;
using UltimateSurvival;
using UnityEngine;
using UnityLogger;
using Random = UnityEngine.Random;

namespace Velnotia.Storage {
    
    public static class RpgData {
        
        
        public static bool IsLanguageSetted {
            get { return LocalStorage.GetBool("velnotia_is_language_setted"); }
            set { LocalStorage.SetBool("velnotia_is_language_setted", value); }
        }
        
        public static PersistedValue<string> Name {
            get { return _name; }
        }
        
        public static bool IsFirstTime {
            // Defaults to true, so a missing key means the first launch; StartConfigController
            // sets it to false after the initial setup.
            get {return LocalStorage.GetBool("velnotia_is_first_time_in_game", true); }
            set {LocalStorage.SetBool("velnotia_is_first_time_in_game", value); }
        }
        
        public static bool ShowTutorial {
            get {return LocalStorage.GetBool("velnotia_show_tutorial", true); }
            set {LocalStorage.SetBool("velnotia_show_tutorial", value); }
        }
        
        public static bool IsPlayerMale {
            get {
                // Read from storage once and then cached; a missing key gives false, and the
                // setter updates both storage and the cache.
                if (_isPlayerMale == null) {
                    _isPlayerMale = LocalStorage.GetBool("velnotia_is_player_male");
                }
                return _isPlayerMale.Value;
            }
            set {
                LocalStorage.SetBool("velnotia_is_player_male", value);
                _isPlayerMale = value;
            }
        }
        
        public static bool IsGameRated {
            get { return LocalStorage.GetBool("velnotia_is_rated"); }
            set { LocalStorage.SetBool("velnotia_is_rated", value); }
        }

        public static PersistedValue<int> XP {
            get { return _xp; }
        }
        
        public static DateTime XpBoostExpiredDate {
            get {
                // A missing expiry date reads as the current UTC time.
                double epochSeconds = LocalStorage.GetDouble("velnotia_player_xp_boost_expired_date", 
                                                             TimeUtils.ToEpochSeconds(DateTime.UtcNow));
                return TimeUtils.FromEpochSeconds(epochSeconds);
            }
            set {
                // Stored as epoch seconds in a double through TimeUtils.
                double epochSeconds = TimeUtils.ToEpochSeconds(value);
                LocalStorage.SetDouble("velnotia_player_xp_boost_expired_date", epochSeconds);      
            }
        }
        
        public static PersistedValue<System.DateTime> LastDead {
            get { return _lastDead; }
        }

        public static PersistedValue<float> BoostFactor {
            get { return _boostFactor; }
        }

        public static PersistedValue<float> HitscanMasterity {
            get { return _hitscanMasterity; }
        }

        public static PersistedValue<float> ProjectileMasterity {
            get { return _projectileMasterity; }
        }

        public static PersistedValue<float> ControlsSensitivity {
            get { return _controlsSensitivity; }
        }

        public static PersistedValue<bool> Consent {
            get { return _isConsentConfirmed; }
        }        

        public static PersistedValue<int> Coins {
            get { return _coins; }
        }
        
        public static PersistedValue<float> Health {
            get { return _health; }
        }
        
        public static PersistedValue<float> Stamina {
            get { return _stamina; }
        }
        
        public static PersistedValue<float> Hunger {
            get { return _hunger; }
        }
        
        public static PersistedValue<float> Thirst {
            get { return _thirst; }
        }

        public static PersistedValue<bool> IsWearingBackPack {
            get { return _isWearingBackPack; }
        }

        public static PersistedValue<bool> UseAimAssist {
            get { return _useAimAssist; }
        }
        
        public static PersistedValue<int> PlayerLevel {
            get { return _playerLevel; }
        }
        
        public static PersistedValue<int> LearnPoints {
            get { return _learnPoints; }
        }
        
        public static PersistedValue<int> TotalLearnPoints {
            get { return _totalLearnPoints; }
        }
        
        public static DateTime NextTimeChangeName {
            get {
                // A missing date reads as now, so a name change counts as available at once.
                double epochSeconds = LocalStorage.GetDouble("velnotia_player_next_time_change_name",
                    TimeUtils.ToEpochSeconds(DateTime.UtcNow));
                return TimeUtils.FromEpochSeconds(epochSeconds);
            }
            set {
                double epochSeconds = TimeUtils.ToEpochSeconds(value);
                LocalStorage.SetDouble("velnotia_player_next_time_change_name", epochSeconds);      
            }
        }

        public static bool IsLearned(string blueprintName) {
            // One key per blueprint; a blueprint named "Axe" would use "velnotia_blueprints_Axe".
            string realName = "velnotia_blueprints_" + blueprintName;
            return LocalStorage.GetBool(realName, false);
        }
        public static void LearnBlueprint(string blueprintName) {
            string realName = "velnotia_blueprints_" + blueprintName;
            LocalStorage.SetBool(realName, true);
        }
        
        public static void UnlearnBlueprint(string blueprintName) {
            string realName = "velnotia_blueprints_" + blueprintName;
            // Unlearning writes false instead of deleting the key.
            LocalStorage.SetBool(realName, false);
        }

        /// <summary>
        /// Fields built without a default start at default(T), false or 0, until something is
        /// stored.
        /// </summary>
        private static readonly PersistedValue<bool> _isWearingBackPack = new PersistedValue<bool>("velnotia_isWearingBag");
        private static readonly PersistedValue<bool> _useAimAssist = new PersistedValue<bool>("velnotia_aim_assist", true);
        private static readonly PersistedValue<bool> _isConsentConfirmed = new PersistedValue<bool>("velnotia_consent", true);
        private static readonly PersistedValue<int> _playerLevel = new PersistedValue<int>("velnotia_playerLevel", 1);
        private static readonly PersistedValue<int> _learnPoints = new PersistedValue<int>("velnotia_Learn_points");
        private static readonly PersistedValue<int> _totalLearnPoints = new PersistedValue<int>("velnotia_Total_learn_points");
        /// <summary>
        /// Stats start at 100 and are written only after moving more than 0.5 from the last saved
        /// value.
        /// </summary>
        private static readonly PersistedValue<float> _health = new ImprecisePersistedValue("velnotia_player_health", 100f);
        private static readonly PersistedValue<float> _stamina = new ImprecisePersistedValue("velnotia_player_stamina", 100f);
        private static readonly PersistedValue<float> _hunger = new ImprecisePersistedValue("velnotia_player_hunger", 100f);
        private static readonly PersistedValue<float> _thirst = new ImprecisePersistedValue("velnotia_player_thirst", 100f);


        private static readonly PersistedValue<int> _xp = new PersistedValue<int>("velnotia_player_xp", 0);
        /// <summary>
        /// Starts at 1 until a value is stored.
        /// </summary>
        private static readonly PersistedValue<float> _boostFactor = new PersistedValue<float>("velnotia_player_xp_boost_factor", 1);
        private static readonly PersistedValue<float> _hitscanMasterity = new PersistedValue<float>("velnotia_player_hitscan_masterity", 0);
        private static readonly PersistedValue<float> _projectileMasterity = new PersistedValue<float>("velnotia_player_projectile_masterity", 0);

        private static readonly PersistedValue<float> _controlsSensitivity = new PersistedValue<float>("velnotia_player_controls_sens", 0.5f);

        private static readonly PersistedValue<int> _coins = new PersistedValue<int>("velnotia_player_coins", 100);
        /// <summary>
        /// Starts at TimeUtils.Epoch until a death time is stored.
        /// </summary>
        private static readonly PersistedValue<DateTime> _lastDead = new PersistedValue<DateTime>("velnotia_player_last_dead", TimeUtils.Epoch);
        /// <summary>
        /// The int Random.Range excludes its upper bound, so the default runs from "player123245"
        /// to "player1234566"; it is drawn again on each launch until a name is actually stored.
        /// </summary>
        private static readonly PersistedValue<string> _name = new PersistedValue<string>("velnotia_player_name", "player" + Random.Range(123245, 1234567));
        /// <summary>
        /// Cache for IsPlayerMale; null until the first read or write.
        /// </summary>
        private static bool? _isPlayerMale;
    }
}
