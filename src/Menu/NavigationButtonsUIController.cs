using UnityEngine;

namespace Menu
{
    /// <summary>
    /// The buttons that open the game's windows (inventory, crafting, shop, building, settings).
    /// </summary>
    public class NavigationButtonsUIController : MonoBehaviour
    {
        public static NavigationButtonsUIController I;

        [SerializeField] private GameObject _buttons;

        private void Awake()
        {
            if (I != null && I != this)
            {
                Destroy(this);
                return;
            }
            I = this;
        }

        public void ButtonsOn()
        {
            _buttons.SetActive(true);
        }

        public void ButtonsOff()
        {
            _buttons.SetActive(false);
        }
    }
}
