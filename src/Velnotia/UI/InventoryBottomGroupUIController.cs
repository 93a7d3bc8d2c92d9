using UltimateSurvival;
using UltimateSurvival.GUISystem;
using UnityEngine;

namespace Velnotia.UI
{
    /// <summary>
    /// Action buttons under the inventory; shows the ones that apply to the selected item.
    /// </summary>
    public class InventoryBottomGroupUIController : MonoBehaviour
    {
        [SerializeField] private GameObject _useButton;
        [SerializeField] private GameObject _splitButton;
        [SerializeField] private GameObject _buildButton;

        public void OnItemSelected(Slot slot)
        {
            var item = slot.CurrentItem;
            _useButton.SetActive(item.HasProperty("Can Consume"));
            _splitButton.SetActive(item.CurrentInStack > 1);
            _buildButton.SetActive(item.HasProperty("Is Placeable"));
        }
    }
}
