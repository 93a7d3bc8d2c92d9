/*
 * Shows or hides one configured group of action buttons, reached through the static I.
 */
using UnityEngine;

namespace Menu
{
    /// <summary>
    /// The player's action buttons on the game screen.
    /// </summary>
    public class GameActionsUIController : MonoBehaviour
    {
        public static GameActionsUIController I;

        [SerializeField] private GameObject _actionButtons;

        private void Awake()
        {
            // A second instance destroys only this component, not its GameObject, and the first
            // instance stays in I.
            if (I != null && I != this)
            {
                Destroy(this);
                return;
            }
            I = this;
        }

        public void ActionButtonsOn()
        {
            _actionButtons.SetActive(true);
        }

        public void ActionButtonsOff()
        {
            _actionButtons.SetActive(false);
        }
    }
}
