/*
 * Keeps the level label and the progress bar in step with the player's level and XP, redrawing
 * whenever either one changes and once at Start.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Velnotia.UI;

namespace Menu
{
    /// <summary>
    /// The player's level and the XP gathered towards the next one.
    /// </summary>
    public class LevelProgressUIController : AbstractUIController
    {
        public static LevelProgressUIController I;

        [SerializeField] private TextMeshProUGUI _level;
        [SerializeField] private Image _progress;

        protected override bool PausesGame
        {
            get { return false; }
        }

        private void Awake()
        {
            if (I != null && I != this)
            {
                Destroy(this);
                return;
            }
            I = this;
        }

        private void Start()
        {
            Player.Level.AddChangeListener(UpdateView);
            Player.XP.AddChangeListener(UpdateView);
            UpdateView();
        }

        private void UpdateView()
        {
            _level.text = Player.Level.Get().ToString();
            // The float cast keeps the fraction: 30 XP against an XpForCurrentLevel of 120 gives a
            // fill of 0.25, not the 0 of integer division.
            _progress.fillAmount = (float)Player.XP.Get() / Player.XpForCurrentLevel;
        }
    }
}
