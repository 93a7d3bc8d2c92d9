/*
 * Shows one inbox entry (its icon, count and localized text) plus a button that asks the shop to
 * take it. Init stores the DTO, looks the icon up in the inventory database and sets the count.
 * OnLocalize runs from Init and again on every language change. It picks the title or the
 * description, and the button term, depending on whether the pack config lists the item as a pack.
 * Because OnLocalize reads the stored DTO, Init has to run before any language change reaches it.
 */
using System.Linq;
using Velnotia.Core;
using Velnotia.Localization;
using Velnotia.Shop;
using I2.Loc;
using TMPro;
using UltimateSurvival;
using UnityEngine;
using UnityEngine.UI;
using UnityLogger;

namespace Velnotia.UI.Shop
{
    public class InboxItemView : ShopItem
    {
        private static ILog Log = LogManager.GetLogger("InboxItemView");

        static InboxItemView()
        {
            Log.Color = Color.cyan;
        }
        
        [SerializeField] private Image _icon;
        [SerializeField] private TextMeshProUGUI _count;
        [SerializeField] private TextMeshProUGUI _description;
        [SerializeField] private GameObject _inventoryFull;
        [SerializeField] private Button _button;
        [SerializeField] private Localize _buttonLocalize;
        
        private Animator _animator;
        
        private InboxItemDto _currentItem;
        /// <summary>
        /// InboxItemUIController matches take events against this value; it is valid only after
        /// Init.
        /// </summary>
        public int Id => _currentItem.Id;

        private void Start()
        {
            _button.onClick.AddListener(OnTakeAction);
            _animator = _inventoryFull.GetComponent<Animator>();
            LocalizationManager.OnLocalizeEvent += OnLocalize;
        }

        private void OnDestroy()
        {
            LocalizationManager.OnLocalizeEvent -= OnLocalize;
        }

        public void Init(InboxItemDto item)
        {
            // A null item is logged and ignored, leaving the previous DTO and visuals in place.
            if (item == null)
            {
                Log.Err("ItemData can't be null");
                return;
            }

            _currentItem = item;
            ItemData itemData;
            MonoSingleton<InventoryController>.Instance.Database.
                FindItemByName(_currentItem.ItemName, out itemData);
            _icon.sprite = itemData.Icon;
            _count.text = _currentItem.ItemCount.ToString();
            OnLocalize();
        }

        private void OnLocalize()
        {
            LocalizerUtils.TitleDesc data = LocalizerUtils.GetTitleAndDesc(_currentItem.ItemName);
            if (AppModel.GameState.PackConfig.IsPack(_currentItem.ItemName))
            {
                _description.text = data.Title;
                _buttonLocalize.SetTerm("OpenKey");
            }
            else
            {
                _description.text = data.Desc;
                _buttonLocalize.SetTerm("TakeKey");
            }
        }

        private void OnTakeAction()
        {
            // A false result from Take fires the Show trigger on the inventory-full object's
            // animator; on success nothing happens here.
            var success = ShopController.I.Take(_currentItem);
            if (!success)
            {
                Log.Info("OnTakeAction added false");
                _animator.SetTrigger("Show");
            }
        }
    }
}
