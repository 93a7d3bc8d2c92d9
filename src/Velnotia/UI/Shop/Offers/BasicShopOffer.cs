/*
 * Base view for a store offer identified by its sku. Start wires the button, runs the virtual Init
 * and subscribes LocalizePrice to the store's successful initialization; OnDestroy unsubscribes
 * it. InitBase loads the StoreItemDto for the sku and then fills in the icon, title and
 * description, hides inactive offers and sets the price text. Subclasses override Init, call
 * InitBase first and then add their own reward display. Pressing the button reports the purchase
 * start and hands the sku and DTO to PurchaseViewHelper.
 */
using Velnotia.Core;
using Velnotia.Core.Dto.Store;
using Velnotia.Dto.Pack;
using Velnotia.Localization;
using Velnotia.Shop;
using System.Collections.Generic;
using UltimateSurvival;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityLogger;
using I2.Loc;
using TMPro;
using System;
using UnityEngine.Purchasing;

namespace Velnotia.UI.Shop.Offers
{
    public class BasicShopOffer : ShopItem
    {
        private static ILog Log = LogManager.GetLogger("BasicShopOffer");

        [SerializeField] protected Localize _titleLocalize;
        [SerializeField] protected Localize _descriptionLocalize;
        [SerializeField] protected Image _icon;
        [SerializeField] protected TextMeshProUGUI _priceText;
        protected string _price;

        [SerializeField] protected IAPSKU sku;
        protected StoreItemDto _storeItemDto;
        private Button _button;
        private TextMeshProUGUI _titleText;
        private TextMeshProUGUI _descText;
        public static List<string> validProducts;

        /// <summary>
        /// Returns whatever text the title Localize component currently displays, caching its
        /// TextMeshProUGUI on first use; subclasses use it as their dialog title.
        /// </summary>
        protected string Title
        {
            get{
                if(_titleText == null){
                    _titleText = _titleLocalize.GetComponent<TextMeshProUGUI>();
                }
                return _titleText.text;
            }
        }

        protected string Description
        {
            get{
                if(_descText == null){
                    _descText = _descriptionLocalize.GetComponent<TextMeshProUGUI>();
                }
                return _descText.text;
            }
        }

        public string Price
        {
            get { return _price; }
        }

        protected virtual void Start()
        {
            _button = GetComponent<Button>();
            _button.onClick.AddListener(OnBtnAction);
            Init();
            AppModel.Store.OnInitializedSuccessful += LocalizePrice;
        }

        protected virtual void OnDestroy()
        {
            AppModel.Store.OnInitializedSuccessful -= LocalizePrice;
        }

        protected virtual void Init()
        {
            InitBase();
        }

        protected void InitBase()
        {
            // InitReward must come first, because every following step reads _storeItemDto.
            InitReward();
            InitIcon();
            LocalizeTitleAndDesc();
            // disable items
            if (!_storeItemDto.IsActive)
            {
                // Deactivating does not stop the setup, so the price text is still set for hidden
                // offers.
                gameObject.SetActive(false);
            }

            LocalizePrice();
        }

        protected virtual void OnBtnAction()
        {
            var itemName = sku.ToString();
            AppModel.AnController.StartBuyShopItem(itemName);
            PurchaseViewHelper.HandleStorePurchase(itemName, _storeItemDto);
        }

        /// <summary>
        /// Base offers show the localized take term in place of a price, and it is set again
        /// whenever the store finishes initializing.
        /// </summary>
        protected virtual void LocalizePrice()
        {
            _priceText.text = Localizer.Localize("TakeKey");
            _price = Localizer.Localize("TakeKey");
        }

        protected void InitReward()
        {
            // The sku enum's name is the lookup key, the same string OnBtnAction passes on for the
            // purchase.
            _storeItemDto = AppModel.GameState.StoreDto.GetItem(sku.ToString());
        }

        protected void InitIcon()
        {
            // An empty icon name, or one the item database lacks, keeps the sprite assigned in the
            // prefab.
            if (!string.IsNullOrEmpty(_storeItemDto.IconName))
            {
                ItemData itemData;
                if (MonoSingleton<GameController>.Instance.ItemDatabase
                    .FindItemByName(_storeItemDto.IconName, out itemData))
                    _icon.sprite = itemData.Icon;
            }
        }

        protected void LocalizeTitleAndDesc()
        {
            try
            {
                _titleLocalize.SetTerm(_storeItemDto.TitleKey);
                _descriptionLocalize.SetTerm(_storeItemDto.DescKey);
            }
            catch (Exception)
            {
                // A failing SetTerm is caught and logged with the object and sku names, so
                // InitBase goes on to the active check and the price.
                Log.InfoF(">>>>>>>>> {0} {1}", this.name, sku.ToString());
            }
        }

        public void HideMe(){
            
        }

        public void OnEnable()
        {
            HideMe();
        }
    }
}
