/*
 * LocalStorage is a static facade that forwards every typed get and set to a single IStorage, an
 * ObscuredPrefsStorage backed by ObscuredPrefs from CodeStage AntiCheat. It adds JSON object
 * helpers built on Newtonsoft and the generic GetPOD and SetPOD, which pick the typed call
 * matching the type argument and are what PersistedValue uses. Encodings are fixed by
 * ObscuredPrefsStorage and these helpers: bools as ints 0 or 1, longs as decimal strings, chars as
 * their int codes, DateTime as epoch seconds in a double.
 */
using Newtonsoft.Json;
using UnityEngine;
using UnityLogger;
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using Velnotia.Core.Utils;


namespace Velnotia.Storage {

    public static class LocalStorage {
        private static ILog Log;
        /// <summary>
        /// Chosen once in the static constructor; every call in this class goes through this one
        /// instance.
        /// </summary>
        private static readonly IStorage _storageImpl;

        static LocalStorage() {
            _storageImpl = new ObscuredPrefsStorage();
            Log = LogManager.GetLogger("LocalStorage");
            // Only warnings and errors from this logger are output.
            Log.Level = LogLevel.WARN;
        }

        public static int GetInt(string key, int defaultValue = 0) {
            return _storageImpl.GetInt(key, defaultValue);
        }

        public static void SetInt(string key, int value) {
            _storageImpl.SetInt(key, value);
        }

        public static void DeleteAll() {
            _storageImpl.DeleteAll();
        }

        public static void DeleteKey(string key) {
            _storageImpl.DeleteKey(key);
        }

        public static void Save() {
            _storageImpl.Save();
        }

        public static string GetString(string key, string defaultValue = "") {
            return _storageImpl.GetString(key, defaultValue);
        }

        public static void SetString(string key, string value) {
            _storageImpl.SetString(key, value);
        }

        public static float GetFloat(string key, float defaultValue = 0f) {
            return _storageImpl.GetFloat(key, defaultValue);
        }

        public static void SetFloat(string key, float value) {
            _storageImpl.SetFloat(key, value);
        }

        public static double GetDouble(string key, double defaultValue = 0) {
            return _storageImpl.GetDouble(key, defaultValue);
        }

        public static void SetDouble(string key, double value = 0) {
            _storageImpl.SetDouble(key, value);
        }

        public static bool GetBool(string key, bool defaultValue = false) {
            return _storageImpl.GetBool(key, defaultValue);
        }

        public static void SetBool(string key, bool value) {
            _storageImpl.SetBool(key, value);
        }

        public static T GetObject<T>(string key) {
            // These object helpers use Newtonsoft over the plain string methods; they never call
            // the storage's own GetObject and SetObject, which use JsonUtility.
            return JsonConvert.DeserializeObject<T>(GetString(key, string.Empty));
        }

        public static void SetObject<T>(string key, T obj) {
            string jsonObject = JsonConvert.SerializeObject(obj);
            SetString(key, jsonObject);
        }

        public static long GetLong(string key, long defaultvalue = 0) {
            return _storageImpl.GetLong(key, defaultvalue);
        }

        public static void SetLong(string key, long value) {
            _storageImpl.SetLong(key, value);
        }

        public static bool HasKey(string key) {
            return _storageImpl.HasKey(key);
        }

        public static T GetPOD<T>(string key) {
            // The typeof checks pick a branch, and the cast through object converts between T and
            // the concrete type; an unsupported T logs an error and returns default(T).
            if (typeof(T) == typeof(int)) {            
                return (T) (object) GetInt(key, 0);
            } else if (typeof(T) == typeof(double)) {  
                return (T) (object) GetDouble(key, 0);
            } else if (typeof(T) == typeof(bool)) {    
                return (T) (object) GetBool(key, false);
            } else if (typeof(T) == typeof(float)) {   
                return (T) (object) GetFloat(key, 0);
            } else if (typeof(T) == typeof(char)) {    
                // A char is stored as its code, so 'A' reads back from 65.
                return (T) (object) (char) GetInt(key, 0);
            } else if (typeof(T) == typeof(long)) {    
                return (T) (object) GetLong(key);
            } else if (typeof(T) == typeof(string)) {  
                return (T) (object) GetString(key);
            } else if (typeof(T) == typeof(DateTime)) {
                // Dates come back from epoch seconds as converted by TimeUtils; a missing key
                // reads 0 seconds.
                return (T) (object) TimeUtils.FromEpochSeconds(GetDouble(key));
            } else {
                Log.ErrF("Type: {0} is not POD use GetObject instead", 
                         typeof(T));
            }

            return default(T);           
        }

        public static void SetPOD<T>(string key, T podObj) {
            if (typeof(T) == typeof(int)) {
                SetInt(key, (int) (object) podObj);
            } else if (typeof(T) == typeof(double)) {
                SetDouble(key, (double) (object) podObj);
            } else if (typeof(T) == typeof(bool)) {
                SetBool(key, (bool) (object) podObj);
            } else if (typeof(T) == typeof(float)) {
                SetFloat(key, (float) (object) podObj);
            } else if (typeof(T) == typeof(char)) {
                // The char widens to its int code, matching the read in GetPOD.
                SetInt(key, (char) (object) podObj);
            } else if (typeof(T) == typeof(long)) {
                SetLong(key, (long) (object) podObj);
            } else if (typeof(T) == typeof(string)) {
                SetString(key, (string) (object) podObj);
            } else if (typeof(T) == typeof(DateTime)) {
                // Same epoch-seconds encoding that GetPOD reads back.
                SetDouble(key, TimeUtils.ToEpochSeconds((DateTime)(object)podObj));
            } else {
                Log.ErrF("Type: {0} is not POD use SetObject instead", 
                         typeof(T));
            }
        }     
    }
    
    /// <summary>
    /// Maps the IStorage calls onto ObscuredPrefs and adds the bool, long and object encodings on
    /// top of it.
    /// </summary>
    public class ObscuredPrefsStorage : IStorage {
        
        private static ILog Log;

        static ObscuredPrefsStorage() {
            Log = LogManager.GetLogger("ObscuredPrefsStorage");
        }

        public int GetInt(string key, int defaultValue = 0) {
            return ObscuredPrefs.GetInt(key, defaultValue);
        }

        public void SetInt(string key, int value) {
            ObscuredPrefs.SetInt(key, value);
        }

        public string GetString(string key, string defaultValue = "") {
            return ObscuredPrefs.GetString(key, defaultValue);
        }

        public void SetString(string key, string value) {
            ObscuredPrefs.SetString(key, value);
        }

        public float GetFloat(string key, float defaultValue = 0f) {
            return ObscuredPrefs.GetFloat(key, defaultValue);
        }

        public void SetFloat(string key, float value) {
            ObscuredPrefs.SetFloat(key, value);
        }

        public double GetDouble(string key, double defaultValue = 0) {
            return ObscuredPrefs.GetDouble(key, defaultValue);
        }

        public void SetDouble(string key, double value) {
            ObscuredPrefs.SetDouble(key, value);
        }

        public void DeleteAll() {
            ObscuredPrefs.DeleteAll();
        }

        public bool GetBool(string key, bool defaultValue = false) {
            // The default is used only when the key is missing; a stored int other than 1 reads as
            // false.
            if (ObscuredPrefs.HasKey(key)) {
                return ObscuredPrefs.GetInt(key) == 1;
            }
            return defaultValue;
        }

        public bool HasKey(string key) {
            return ObscuredPrefs.HasKey(key);
        }

        public void DeleteKey(string key) {
            ObscuredPrefs.DeleteKey(key);
        }

        public void Save() {
            ObscuredPrefs.Save();
        }

        public void SetBool(string key, bool value) {
            // true is stored as 1 and false as 0.
            ObscuredPrefs.SetInt(key, (value == false) ? 0 : 1);
        }

        public T GetObject<T>(string key) {
            // A missing key or text JsonUtility cannot parse returns default(T); a parse error is
            // logged.
            if (!ObscuredPrefs.HasKey(key)) {
                return default(T);
            }
            try {
                string jsonStr = ObscuredPrefs.GetString(key);
                return JsonUtility.FromJson<T>(jsonStr);    
            } catch (Exception e) {
                Log.Err(e.Message);
                return default(T);
            }
        }

        public void SetObject<T>(string key, T obj) {
            string jsonObject = JsonUtility.ToJson(obj);
            ObscuredPrefs.SetString(key, jsonObject);
        }

        public long GetLong(string key, long defaultvalue = 0) {
            // The default passes through its string form, so a missing key with default 0 gives
            // "0" and then 0; stored text that is not a number makes long.Parse throw.
            return long.Parse(ObscuredPrefs.GetString(key, defaultvalue.ToString()));
        }

        public void SetLong(string key, long value) {
            ObscuredPrefs.SetString(key, value.ToString());
        }
    }
}
