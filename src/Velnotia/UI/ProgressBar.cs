/*
 * Animates an Image fill toward full over a set time and then runs an optional callback. Init sets
 * the starting fill, duration and callback, StartFill launches the animation, and StopFill halts
 * it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UltimateSurvival;
using Velnotia.Core;
using Velnotia.UI;

namespace Velnotia.UI
{
    /// <summary>
    /// Simple progress filling over the time
    /// </summary>
	public class ProgressBar : MonoBehaviour
	{
        private System.Action _onFilled;
        [SerializeField]
        private Image _bg;
        [SerializeField]
        private Image _progress;
        private float _fillTime;
        private Coroutine _coroutine;

        public void Init(float startValue, float fillTime, System.Action onFilled = null)
        {
            // Only the displayed fill starts here. StartFill's animation still counts up from 0.
            _progress.fillAmount = Mathf.Clamp01(startValue);
            _fillTime = fillTime;
            _onFilled = onFilled;
        }

        public void SetProgress(float value)
        {
            _progress.fillAmount = Mathf.Clamp01(value);
        }

        public void StartFill()
        {
            // The coroutine runs on CoroutineLauncher, so it keeps going if this object is
            // deactivated. Only the latest handle is kept for StopFill.
            _coroutine = CoroutineLauncher.Instance.StartCoroutine(C_FillProgress(_fillTime));
        }

        public void StopFill()
        {
            CoroutineLauncher.Instance.StopCoroutine(_coroutine);
        }

        IEnumerator C_FillProgress(float fillTime)
        {
            // Example: fillTime 2 at a steady 0.5 s per frame sets 0.25, 0.5, 0.75, 1, then 1.25,
            // which the Image clamps to 1. The loop allows one more step when elapsed equals
            // fillTime, and then onFilled runs.
            float elapsed = 0;
            float progress = 0;
            while(elapsed <= fillTime)
            {
                progress += Time.deltaTime / fillTime;
                elapsed += Time.deltaTime;
                _progress.fillAmount = progress;
                yield return null;
            }
            _onFilled.TryInvoke();
        }
	}
}
