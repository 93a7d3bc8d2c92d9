/*
 * Base class for GUI components that need their GUIController and its player; the controller is
 * found lazily among the parent objects and the player is read through it.
 */
using UnityEngine;


namespace UltimateSurvival.GUISystem
{
    public class GUIBehaviour : MonoBehaviour
    {
        private GUIController m_Controller;


        public GUIController Controller
        {
            get
            {
                // A null result is not cached, so the parents are searched again on each access
                // until a controller is found.
                if (m_Controller == null)
                {
                    m_Controller = GetComponentInParent<GUIController>();
                }
                return m_Controller;
            }
        }


        public PlayerEventHandler Player
        {
            get
            {
                // Yields null instead of throwing when no GUIController exists among the parents.
                return !Controller ? null : Controller.Player;
            }
        }
    }
}
