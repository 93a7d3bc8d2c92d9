/*
 * Base panel that tracks a progress item's fill, remaining time and skip offer. Open binds to the
 * item's skip and progress events, refreshes once, asks the subclass for the skip price and then
 * runs its specific setup; Close unbinds them. Pressing skip tries the item's skip action with the
 * price fixed at open.
 */
using TMPro;
using UltimateSurvival;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Velnotia.UI
{
    public abstract class SkipableProgressUIController<T> : AbstractUIController where T : ProgressInteractableObject
    {
        [SerializeField] private Image m_ProgressBar;
        [SerializeField] private TextMeshProUGUI m_timer;
        [SerializeField] private SkipButtonController m_SkipButton;
        [SerializeField] protected AudioClip m_OnSkippedSound;
        [SerializeField] protected float m_OnSkippededVolume = 0.5f;

        protected T m_CurrentItem;
        protected int _skipPrice;

        protected virtual void Awake()
        {
            m_SkipButton.Button.onClick.AddListener(On_SkipPressed);
        }

        public virtual void Open(T item)
        {
            // When already open the passed item is ignored and only the base Open runs, so
            // listeners are never added twice.
            if (!m_Opened)
            {
                m_CurrentItem = item;
                m_CurrentItem.Skip.AddListener(On_SkipSucceded);
                m_CurrentItem.Progress.AddChangeListener(OnChanged_RepairProgress);

                OnChanged_RepairProgress();
                // The price is read once per open; progress updates do not recompute it.
                _skipPrice = GetSkipPrice();
                m_SkipButton.GetComponent<SkipButtonController>().Init(_skipPrice);
                OpenSpecific();
            }
            base.Open();
        }

        public override void Close()
        {
            if (m_Opened)
            {
                if(m_CurrentItem != null)
                {
                    m_CurrentItem.Skip.RemoveListener(On_SkipSucceded);
                    m_CurrentItem.Progress.RemoveChangeListener(OnChanged_RepairProgress);
                }
            }
            base.Close();
        }

        protected abstract void OpenSpecific();
        protected abstract int GetSkipPrice();

        protected void OnChanged_RepairProgress()
        {
            m_ProgressBar.fillAmount = m_CurrentItem.Progress.Get();
            if (m_CurrentItem.TimeToFinish.Get() > 0)
            {
                // Whole minutes and seconds go into the text, hours counted as minutes: 3725
                // seconds shows as 62 minutes 5 seconds.
                var time = System.TimeSpan.FromSeconds(m_CurrentItem.TimeToFinish.Get());
				var key = Velnotia.Localization.Localizer.Localize("TimerViewMinKey");
				m_timer.text = string.Format (key, (int)time.TotalMinutes, time.Seconds);
            }

            // Timer and skip button show only while time remains and some progress exists; at zero
            // time the old text is left in place but hidden.
            var isVisible = m_CurrentItem.TimeToFinish.Get() > 0 && m_CurrentItem.Progress.Get() > 0;
            m_timer.gameObject.SetActive(isVisible);
            m_SkipButton.gameObject.SetActive(isVisible);
        }

        public void On_SkipPressed()
        {
            m_CurrentItem.Skip.Try(_skipPrice);
        }

        /// <summary>
        /// Subscribed to the item's Skip event between Open and Close; plays the sound only if one
        /// is assigned.
        /// </summary>
        void On_SkipSucceded(int amount)
        {
            if (m_OnSkippedSound)
            {
                GameController.Audio.Play2D(m_OnSkippedSound, m_OnSkippededVolume);
            }
        }
    }
}
