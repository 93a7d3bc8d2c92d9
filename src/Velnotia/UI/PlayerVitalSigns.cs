/*
 * Shows or hides three warning objects as the player's health, thirst and hunger change, each one
 * driven by its own change listener registered in Start.
 */
using UnityEngine;
using UltimateSurvival;
using UltimateSurvival.GUISystem;
using UnityEngine.UI;
using Velnotia.Core;

namespace Velnotia.UI
{

    /// <summary>
    /// Visual queue for critically low vital signs
    /// </summary>
    public class PlayerVitalSigns : GUIBehaviour
    {
        [SerializeField] private GameObject _health;
        [SerializeField] private GameObject _hunger;
        [SerializeField] private GameObject _thirst;

        private void Start()
        {
            // Indicators update only when a stat changes, so until the first change each keeps the
            // active state it has in the scene.
            Player.Health.AddChangeListener(OnChanged_Health);
            Player.Thirst.AddChangeListener(OnChanged_Thirst);
            Player.Hunger.AddChangeListener(OnChanged_Hunger);
        }

        private void OnChanged_Hunger()
        {
            // Hunger and thirst use a fixed threshold of 10, while health uses a share of its
            // maximum.
            if(Player.Hunger.Get() < 10f)
            {
                _hunger.SetActive(true);
            }
            else
            {
                _hunger.SetActive(false);
            }
        }

        private void OnChanged_Thirst()
        {
            if(Player.Thirst.Get() < 10f)
            {
                _thirst.SetActive(true);
            }
            else
            {
                _thirst.SetActive(false);
            }
        }

        private void OnChanged_Health(float delta)
        {
            // Example: with MaxHealth 200, the warning shows below 20 health. The delta argument
            // is ignored and the current value is read instead.
            if(Player.Health.Current < AppModel.GameState.PlayerConfig.MaxHealth * 0.1f)
            {
                _health.SetActive(true);
            }
            else
            {
                _health.SetActive(false);
            }
        }
    }
}
