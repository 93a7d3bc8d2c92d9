/*
 * Binds a Value<T> to a storage key. The constructor loads the stored value if the key exists,
 * otherwise keeps the given default, and then attaches OnChangeValue so each later change is
 * written back through LocalStorage.SetPOD. Only types that GetPOD and SetPOD handle round-trip;
 * any other T logs an error on both read and write.
 */
using System;
using Sirenix.OdinInspector;
using UltimateSurvival;
using UnityLogger;

namespace Velnotia.Storage {
    public class PersistedValue<T> {
        private static ILog Log;

        protected readonly Value<T> _value;
        private readonly string _key;

        static PersistedValue() {
            Log = LogManager.GetLogger("PersistedValue");
        }
        
        public PersistedValue(string key) {
            _key = key;
            _value = new Value<T>(default(T));
            if (LocalStorage.HasKey(key)) {
                // The stored value is loaded before the listener is attached, so loading never
                // writes it straight back.
                _value.Set(CurrentValue);                
            }            
            // From here on every change to _value is saved; subclasses can override OnChangeValue
            // to filter these writes.
            _value.AddChangeListener(OnChangeValue);
        }

        public PersistedValue(string key, T defaultValue) {
            _key = key;
            _value = new Value<T>(defaultValue);
            if (LocalStorage.HasKey(key)) {
                _value.Set(CurrentValue);
                
            }            
            _value.AddChangeListener(OnChangeValue);
        }
        
        public void AddChangeListener(Action callback) {
            _value.AddChangeListener(callback);
        }
        
        public void RemoveChangeListener(Action callback) {
            _value.RemoveChangeListener(callback);
        }
        
        public T Get() {
            return _value.Get();
        }
        
        public T GetLastValue() {
            return _value.GetLastValue();
        }

        public virtual void Set(T newValue) {
            _value.Set(newValue);
        }

        private T CurrentValue {
            // Reads storage on every access; used only during construction.
            get { return LocalStorage.GetPOD<T>(_key); }
        }
        
        /// <summary>
        /// Writes the current value under the key; the default is not stored until a change
        /// happens.
        /// </summary>
        protected virtual void OnChangeValue() {
            LocalStorage.SetPOD(_key, _value.Get());
        }        
    }
}
