/*
 * Skip button that displays the price passed to Init.
 */
using UnityEngine;
using TMPro;
using UnityEngine.Events;

namespace Velnotia.UI
{
    [RequireComponent(typeof(UnityEngine.UI.Button))]
    public class SkipButtonController : MonoBehaviour
    {
        [SerializeField] private TextMeshProUGUI _amount;

        private UnityEngine.UI.Button _button;
        /// <summary>
        /// Fetches the Button component on first access and caches it.
        /// </summary>
        public UnityEngine.UI.Button Button { get { return _button ?? (_button = GetComponent<UnityEngine.UI.Button>()); } }
        public void Init(int amount)
        {
            _amount.text = amount.ToString();
        }
    }
}
