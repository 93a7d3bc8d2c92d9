using System;
using TMPro;
using UnityEngine;

namespace Velnotia.UI
{
    /// <summary>
    /// Counter badge: shows its number while it is above zero and tells listeners every new value.
    /// </summary>
    public class BadgeController : MonoBehaviour
    {
        [SerializeField] private TextMeshProUGUI _counter;

        private int _value;
        private Action<int> _onChanged;

        public void AddChangeListener(Action<int> listener)
        {
            _onChanged += listener;
        }

        public void UpdateValue(int value)
        {
            _value = value;
            _counter.text = value.ToString();
            gameObject.SetActive(value > 0);
            _onChanged.TryInvoke(value);
        }

        public void IncValue()
        {
            UpdateValue(_value + 1);
        }

        public void DecValue()
        {
            UpdateValue(Math.Max(_value - 1, 0));
        }
    }
}
