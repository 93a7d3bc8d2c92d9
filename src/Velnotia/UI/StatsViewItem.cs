/*
 * Label that shows a number floored to an integer and fires the Animator's On trigger on each
 * update, either always, only past a change threshold, or through a format pattern.
 */
using UnityEngine;
using TMPro;
using UnityEngine.Events;
using System.Linq;
using System;
using UnityLogger;
namespace Velnotia.UI
{
    [RequireComponent(typeof(Animator))]
    public class StatsViewItem : MonoBehaviour
    {
        static ILog Log;
        static StatsViewItem()
        {
            Log = LogManager.GetLogger("StatsViewItem");
            Log.Color = Color.green;
        }
        const float delta = 1f;
        [SerializeField] private TextMeshProUGUI _label;
        private float _lastValue;

        private Animator _animator;
        public Animator Animator { get { return _animator ?? GetComponent<Animator>(); } }

        public bool UpdateValueCheckDelta(float value)
        {
            // Compares magnitudes against the last shown value: from 10, a value of 10.6 is
            // skipped while 11.2 is shown and stored.
            if(Mathf.Abs(Mathf.Abs(value) - Mathf.Abs(_lastValue)) < delta)
                return false;
            _lastValue = value;
            _label.text = Mathf.FloorToInt(value).ToString();
            Animator.SetTrigger("On");
            return true;
        }

        public bool UpdateValue(string pattern, float value)
        {
            // Accepts only patterns with exactly one opening and one closing brace, such as "{0}
            // HP"; otherwise it logs an error and returns false without touching the label.
            var formattingArgsCount = pattern.Count(x => x == '{');
            var closingArgsCount = pattern.Count(x => x == '}');
            if (formattingArgsCount == 1 && closingArgsCount == 1)
            {
                _label.text = string.Format(pattern, Mathf.FloorToInt(value));
                Animator.SetTrigger("On");
                return true;
            }else
            {
                Log.ErrF("Pattern {0} is invalid", pattern);
            }
            return false;
        }

        public void UpdateValue(float value)
        {
            _label.text = Mathf.FloorToInt(value).ToString();
            Animator.SetTrigger("On");
        }
    }
}
