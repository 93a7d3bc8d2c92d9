/*
 * Looks up the local player's PlayerEventHandler once at startup and stores it in a field.
 */
using UnityEngine;
using UnityEngine.UI;


namespace UltimateSurvival.Debugging
{
    public class PlayerInfo : MonoBehaviour
    {
        private PlayerEventHandler m_Player;


        private bool m_Toggle;


        private void Start()
        {
            m_Player = GameController.LocalPlayer.GetComponent<PlayerEventHandler>();
        }
    }
}
