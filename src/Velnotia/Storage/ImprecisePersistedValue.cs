/*
 * A persisted float that writes to storage only when the value has moved more than 0.5 from the
 * last value it wrote.
 */
using System;
using UnityEngine;

namespace Velnotia.Storage {
    
    public class ImprecisePersistedValue : PersistedValue<float> {
        
        private float m_PersistedValue;
        private static float MIN_SAVE_DELTA = 0.5f;
        public ImprecisePersistedValue(string key) : base(key) { m_PersistedValue = Get(); }
        public ImprecisePersistedValue(string key, float defaultValue) : base(key, defaultValue) { m_PersistedValue = Get(); }

    
        protected override void OnChangeValue() {
            // If the last write was 100, then 99.6 is not written, while 99.4 is written and
            // becomes the new reference.
            if (Math.Abs(_value.Get() - m_PersistedValue) > MIN_SAVE_DELTA) {
                m_PersistedValue = _value.Get();
                base.OnChangeValue();
            }
        }

        public override void Set(float newValue) {
            // Setting an equal value does nothing; any other value goes through SetAndForceUpdate.
            if (_value.Get() != newValue) {
                _value.SetAndForceUpdate(newValue);
            }
        }
        
    }
}
