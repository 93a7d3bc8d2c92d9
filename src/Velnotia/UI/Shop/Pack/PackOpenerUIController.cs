/*
 * Runs the pack-opening screen: Open stores the pack, the remaining pack count and the callbacks,
 * then fills the slots with randomly picked items after a short wait. Each press of the open
 * button rolls the common, rare, very rare and extremely rare rewards and sends all four to the
 * shop inbox. It then animates every slot in turn, waiting as long as each slot's animation
 * reports, and shows the won items in the reward panel. When packs remain it re-rolls the slots
 * after two seconds; when none remain it swaps the open button for a buy button that starts a
 * store purchase.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Velnotia.Core;
using Velnotia.Dto;
using Velnotia.Dto.Pack;
using Velnotia.Localization;
using Velnotia.Shop;
using Firebase.Analytics;
using TMPro;
using UltimateSurvival;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace Velnotia.UI.Shop.Pack
{
    public class PackOpenerUIController : AbstractUIController
    {
        public static PackOpenerUIController I;
        
        [SerializeField] private TextMeshProUGUI _title;
        [SerializeField] private TextMeshProUGUI _description;
        [SerializeField] private TextMeshProUGUI _counter;
        [SerializeField] private Image _image;
        [SerializeField] private Button _openButton;
        [SerializeField] private Button _buyButton;

        [Space(5)]
        [Header("Slots")]
        [SerializeField] private GameObject _commonParent;
        [SerializeField] private PackSlot _rareSlot;
        [SerializeField] private PackSlot _veryRareSlot;
        [SerializeField] private PackSlot _extremelyRareSlot;

        [SerializeField] private RewardItemsController _rewardController;

        private List<PackSlot> _commonSlots = new List<PackSlot>();

        private PackDto _packDto;
        private int _itemCount;
        private string _gameSku;
        private Action _onSuccessAction;
        private Action _onFailedAction;

        private void Awake()
        {
            // Only one instance is kept; a later one destroys just this component, leaving its
            // GameObject in place.
            if (I != null && I != this)
            {
                Destroy(this);
                return;
            }

            I = this;
        }

        private void Start()
        {
            // The slot list is read once here, so Open must come after Start for the slot fill to
            // see any slots.
            _commonSlots = _commonParent.GetComponentsInChildren<PackSlot>().ToList();
            _openButton.onClick.AddListener(OnOpen);
            _buyButton.onClick.AddListener(OnPurchaseMore);
        }

        public void Open(PackDto packDto, string gameSku, int itemCount, Action onSuccess, Action onFailed)
        {
            Open();
            _packDto = packDto;
            _itemCount = itemCount;
            _gameSku = gameSku;

            LocalizerUtils.TitleDesc titleDesc = LocalizerUtils.GetTitleAndDesc(_packDto.Name);
            _title.text = titleDesc.Title;
            _description.text = titleDesc.Desc;

            // Even with zero time the routine waits a frame before it fills the slots, and the
            // open button stays disabled until then.
            UpdateSlotsView(0f);
            UpdateView();

            _onSuccessAction = onSuccess;
            _onFailedAction = onFailed;
        }

        public override void Close()
        {
            base.Close();
            _rewardController.Close();
            // Close runs the failure callback whether or not any pack was opened.
            _onFailedAction.TryInvoke();
        }

        private void OnOpen()
        {
            _rewardController.Close();
            StartCoroutine(C_ShowSlotsInOrder());
        }

        /// <summary>
        /// Returns the wait that the show routine yields on, so each slot's animation finishes
        /// before the next one starts: 1 second for a win and 0.5 seconds for a loss.
        /// </summary>
        private WaitForSeconds TryShowItem(PackSlot slot, SimpleItemDto item)
        {
            float delay;
            
            if (item != null)
            {
                delay = slot.AnimateWin();
                _rewardController.Show(item);
            }
            else
            {
                delay = slot.AnimateLose();
            }

            return new WaitForSeconds(delay);
        }

        private void OnPurchaseMore()
        {
            // The purchase callbacks capture the SKU and the store item as they were before the
            // purchase starts, and the failure handler gets this method as its retry.
            AppModel.AnController.StartBuyShopItem(_gameSku, false);
            AppModel.AnController.ProceedBuyShopItem(_gameSku, false);
            
            AppModel.AnController.PurchaseMore(_gameSku);
            var storeItem = AppModel.GameState.StoreDto.GetItem(_gameSku);

            AppModel.Store.BuyProduct(_gameSku,
            () =>
            {
                AppModel.AnController.PurchasedShopItem(_gameSku, false);
                
                var item = ShopController.I.GetLastItem();
                ShopController.I.Take(item);
            },
            (reason) =>
            {
                PurchaseViewHelper.HandleFailedPurchase(_gameSku, storeItem, reason, OnPurchaseMore);
            });
            
            // The reward panel closes straight away without waiting for the purchase result.
            _rewardController.Close();
        }

        private void UpdateSlotsView(float time)
        {
            StartCoroutine(C_UpdateSlotsViewRoutine(time));
        }

        private IEnumerator C_UpdateSlotsViewRoutine(float time)
        {
            _openButton.interactable = false;
            yield return new WaitForSeconds(time);
            _openButton.interactable = true;

            GameController.Instance.ItemDatabase.FindItemByName(_packDto.Name, out ItemData itemData);
            _image.sprite = itemData.Icon;
            _counter.text = _itemCount.ToString();

            // With at least as many common items as slots, each slot gets an independent random
            // pick, so duplicates are possible. With fewer items, for example 5 slots and 3 items,
            // slots 0 to 2 get items 0 to 2 in order and slots 3 and 4 keep what they showed
            // before.
            if (_commonSlots.Count <= _packDto.CommonItems.Count)
            {
                for (int i = 0; i < _commonSlots.Count; i++)
                {
                    SimpleItemDto item = _packDto.CommonItems[Random.Range(0, _packDto.CommonItems.Count)];
                    _commonSlots[i].Init(item);
                }
            }
            else
            {
                for (int i = 0; i < _packDto.CommonItems.Count; i++)
                {
                    _commonSlots[i].Init(_packDto.CommonItems[i]);
                }
            }
            
            // Each rare list must hold at least one item: Random.Range(0, 0) returns 0, and index
            // 0 of an empty list throws.
            _rareSlot.Init(_packDto.RareItems[Random.Range(0, _packDto.RareItems.Count)]);
            _veryRareSlot.Init(_packDto.VeryRareItems[Random.Range(0, _packDto.VeryRareItems.Count)]);
            _extremelyRareSlot.Init(_packDto.ExtremelyRareItems[Random.Range(0, _packDto.ExtremelyRareItems.Count)]);
        }

        private IEnumerator C_ShowSlotsInOrder()
        {
            _openButton.interactable = false;
            // The common reward is the item shown in one random slot of those this pack filled, so
            // this depends on the slots having been initialised.
            int selectedIndex = Random.Range(0, Mathf.Min(_commonSlots.Count, _packDto.CommonItems.Count));

            // The rarer rewards are the items already shown in their slots, each kept or dropped
            // by its own roll.
            SimpleItemDto commonItem = _commonSlots[selectedIndex].SimpleItemDto;
            SimpleItemDto rareItem = GetWithChance(_rareSlot.SimpleItemDto, _packDto.RareChance);
            SimpleItemDto veryRareItem = GetWithChance(_veryRareSlot.SimpleItemDto, _packDto.VeryRareChance);
            SimpleItemDto extremelyRareItem =
                GetWithChance(_extremelyRareSlot.SimpleItemDto, _packDto.ExtremelyRareChance);

            // All rewards go to the inbox before any animation plays, so they are granted even if
            // the screen closes mid-sequence.
            ShopController.I.AddToInbox(commonItem);
            ShopController.I.AddToInbox(rareItem);
            ShopController.I.AddToInbox(veryRareItem);
            ShopController.I.AddToInbox(extremelyRareItem);

            // With 6 common slots the common pass lasts 5 × 0.5 + 1 = 3.5 seconds, and each rarer
            // slot then adds 1 or 0.5 seconds.
            for (int i = 0; i < _commonSlots.Count; i++)
            {
                yield return TryShowItem(_commonSlots[i], i == selectedIndex ? commonItem : null);
            }

            yield return TryShowItem(_rareSlot, rareItem);
            yield return TryShowItem(_veryRareSlot, veryRareItem);
            yield return TryShowItem(_extremelyRareSlot, extremelyRareItem);

            _itemCount--;

            if (_itemCount != 0)
            {
                // Re-rolling after 2 seconds leaves the win and loss animations on screen for that
                // time.
                UpdateSlotsView(2f);
            }

            UpdateView();
            _onSuccessAction.TryInvoke();
        }

        private void UpdateView()
        {
            // Exactly one of the two buttons is visible: open while packs remain, buy once the
            // count reaches zero.
            _openButton.gameObject.SetActive(_itemCount != 0);
            _buyButton.gameObject.SetActive(_itemCount == 0);
            _counter.text = _itemCount.ToString();
        }

        private SimpleItemDto GetWithChance(SimpleItemDto item, float chance)
        {
            // Unity's float Random.Range includes both ends. With chance 0.3, a roll of 0.2 keeps
            // the item and a roll of 0.7 returns null; any chance of 1 or more always keeps it.
            float rnd = Random.Range(0.0f, 1.0f);
            return rnd <= chance ? item : null;
        }
    }
}
