/*
 * Shows a panel for one constructable item. Opening it binds the item's holders to a single
 * container, puts each required item into a slot and sets the item's picture. Only one instance is
 * kept in the static field I, and any later copy removes its own component in Awake.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UltimateSurvival;
using UltimateSurvival.GUISystem;

namespace Velnotia.UI {
    public class ConstructableUIController : AbstractUIController {

        public static ConstructableUIController I;

        [SerializeField]
        private ItemContainer _itemContainer = null;
        [SerializeField]
        private Image _constructableImage = null;

        private ConstructableItem _constructable;

        public ItemContainer ItemContainer {
            get {
                return _itemContainer;
            }
        }

        private void Awake() {
            if (I != null && I != this) {
                Destroy(this);
                return;
            }
            I = this;
        }

        public void Open(ConstructableItem constructable) {
            base.Open();
            OpenConstructable(constructable);
        }

        private void OpenConstructable(ConstructableItem constructable) {
            _constructable = constructable;

            _itemContainer.Setup(_constructable.ItemHolders);

            // Required item i goes into slot i, so the holders passed to Setup above must give at
            // least as many slots as RequiredItems has.
            for (int i = 0; i < _constructable.RequiredItems.Length; i++) {
                _itemContainer.Slots[i].UpdateConstructable(_constructable.RequiredItems[i]);
            }

            _constructableImage.sprite = constructable.Sprite;
        }

    }
}
