/*
 * Key-value storage contract with string keys: typed get/set pairs, generic object storage, key
 * checks, deletion and an explicit Save.
 */
namespace Velnotia.Storage {
    public interface IStorage {
        /// <summary>
        /// Each typed getter defaults to its type's zero value, or to an empty string for
        /// GetString.
        /// </summary>
        int GetInt(string key, int defaultValue = 0);
        void SetInt(string key, int value);
        string GetString(string key, string defaultValue = "");
        void SetString(string key, string value);
        float GetFloat(string key, float defaultValue = 0f);
        void SetFloat(string key, float value);
        double GetDouble(string key, double defaultValue = 0);
        void SetDouble(string key, double value);
        bool GetBool(string key, bool defaultValue = false);
        void SetBool(string key, bool value);
        long GetLong(string key, long defaultvalue = 0);
        void SetLong(string key, long value);
        /// <summary>
        /// GetObject takes no default value, unlike the typed getters.
        /// </summary>
        T GetObject<T>(string key);
        void SetObject<T>(string key, T obj);
        bool HasKey(string key);
        void DeleteKey(string key);
        void DeleteAll();
        void Save();
    }
}
