/*
 * Turns the shared normalized time into a day or night state that other code can follow through
 * State.
 */
using UltimateSurvival;
using UnityEngine;

namespace Menu
{
    /// <summary>
    /// Day or night by the game's normalized time of day: sun from sunrise until sunset.
    /// </summary>
    public class TimeOfDay : MonoBehaviour
    {
        public static TimeOfDay Instance;

        [SerializeField, Range(0f, 1f)] private float m_Sunrise = 0.25f;
        [SerializeField, Range(0f, 1f)] private float m_Sunset = 0.75f;

        public Value<DayState> State = new Value<DayState>(DayState.SUN);

        private void Awake()
        {
            Instance = this;
            GameController.NormalizedTime.AddChangeListener(OnTimeChanged);
            // Run once on Awake so State matches the current time before any change arrives.
            OnTimeChanged();
        }

        private void OnDestroy()
        {
            GameController.NormalizedTime.RemoveChangeListener(OnTimeChanged);
        }

        private void OnTimeChanged()
        {
            var time = GameController.NormalizedTime.Get();
            // Sunrise is inclusive and sunset exclusive: with 0.25 and 0.75, time 0.25 is SUN and
            // 0.75 is MOON; if sunrise is not below sunset, the state is always MOON.
            State.Set(time >= m_Sunrise && time < m_Sunset ? DayState.SUN : DayState.MOON);
        }
    }
}
