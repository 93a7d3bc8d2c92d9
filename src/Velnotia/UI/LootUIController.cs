using UltimateSurvival;
using UltimateSurvival.GUISystem;
using UnityEngine;

namespace Velnotia.UI {
    /// <summary>
    /// Shows the items of an opened loot object (a storage box or a carcass).
    /// </summary>
    public class LootUIController : AbstractUIController {

        public static LootUIController I;

        [SerializeField]
        private ItemContainer _itemContainer = null;

        private void Awake() {
            if (I != null && I != this) {
                Destroy(this);
                return;
            }
            I = this;
        }

        public void Open(LootObject lootObject) {
            base.Open();
            _itemContainer.Setup(lootObject.ItemHolders);
        }
    }
}
