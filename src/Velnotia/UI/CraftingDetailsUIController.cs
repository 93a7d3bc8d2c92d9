/*
 * Fills a detail pane for one craftable item: its icon, localized name and description, one slot
 * per required item with the player's amount, and which of lock, craft or learn to show. Start
 * caches the item database, every RequiredItemSlot under this object and the notifier's animator,
 * so ShowDetails and ShowNotification must only run after Start. Slots are reused, and each
 * ShowDetails hides them all, then shows only as many as the recipe needs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UltimateSurvival;
using Velnotia.Storage;
using Velnotia.Core;
using Velnotia.Localization;
using Velnotia.UI.Notification;
using UTween = DG.Tweening;
using TMPro;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityLogger;

namespace Velnotia.UI {
    public class CraftingDetailsUIController : MonoBehaviour {

        private static readonly ILog Log = LogManager.GetLogger($"{nameof(CraftingDetailsUIController)}");

        static CraftingDetailsUIController() {
            Log.Color = Color.cyan;
        }


        //image
        [SerializeField]
        private Image _image = null;
        [SerializeField]
        private TextMeshProUGUI _name = null;
        [SerializeField]
        private TextMeshProUGUI _description = null;

        [SerializeField]
        private Button _craftBtn = null;
        [SerializeField]
        private GameObject _craftingBtnHighlight = null;

        [SerializeField]
        private Button _learnBtn = null;
        [SerializeField]
        private TextMeshProUGUI _pointsPrice = null;

        [SerializeField]
        private TextMeshProUGUI _notificator = null;

        [SerializeField]
        private TextMeshProUGUI _levelReq = null;
        [SerializeField]
        private Image _locked = null;

        private List<RequiredItemSlot> _slots = new List<RequiredItemSlot>();
        private ItemDatabase _database;
        private Animator _animator;

        [Header("Progress bar")]
        [SerializeField]
        private ProgressBar _progressBar = null;
        public ProgressBar ProgressBar {
            get {
                return _progressBar;
            }
        }

        void Start() {
            _database = InventoryController.Instance.Database;
            // Passing true also finds inactive slots, which matters because ClearSlots leaves the
            // unused ones inactive.
            _slots = GetComponentsInChildren<RequiredItemSlot>(true).ToList();

            _animator = _notificator.GetComponent<Animator>();
        }

        public void SetCraftHiglight(bool state) {
            _craftingBtnHighlight.SetActive(state);
        }

        public void ShowDetails(ItemData itemData) {
            var itemKeys = LocalizerUtils.GetItemKeys(itemData.Name);
            //Show details
            _image.sprite = itemData.Icon;
            LocalizerUtils.Localize(_name, itemKeys.NameKey);
            LocalizerUtils.Localize(_description, itemKeys.DescriptionKey);

            //get recipe for item
            Recipe recipe = itemData.Recipe;

            //show required items in slots
            ClearSlots();
            // More than six required items is only logged as an error, and the loop below still
            // runs over every one of them.
            if (recipe.RequiredItems.Length > 6) {
                Log.ErrF("Max slots number 6. item : {0} has {1}", itemData.Name, recipe.RequiredItems.Length);
            }
            for (int i = 0; i < recipe.RequiredItems.Length; i++) {
                var required = recipe.RequiredItems[i];
                // The lookup's return value is ignored. A null itemDataPrefab is only logged, and
                // Init receives it either way.
                _database.FindItemByName(required.Name, out ItemData itemDataPrefab);

                var slot = _slots[i];

                if (slot == null) {
                    Log.InfoF("Null i {0}, count {1}", i, _slots.Count);
                }
                if (itemDataPrefab == null) {
                    Log.InfoF("itemdata is null {0}", required.Name);
                }

                // The player's count for this item name is passed to the slot together with the
                // requirement.
                int amount = InventoryUIController.I.GetItemCount(required.Name);
                slot.Init(required, itemDataPrefab, amount);
                slot.gameObject.SetActive(true);
            }

            //show craft or learn button
            int unlockLevel = itemData.PropertyValues.FirstOrDefault(x => x.Name.Equals("Unlock Level")).Int.Current;
            // Both numbers are read by property name ("Unlock Level", "Learn Points") from each
            // property's Int.Current, so each craftable item is expected to carry both.
            int learnPoints = itemData.PropertyValues.FirstOrDefault(x => x.Name.Equals("Learn Points")).Int.Current;


            // One of three states is chosen, checked in this order: player level too low shows the
            // lock, a learned recipe shows only Craft, and otherwise only Learn is shown with its
            // price. For example, unlock level 5 at player level 3 is locked even if already
            // learned.
            if (unlockLevel > RpgData.PlayerLevel.Get()) {

                _levelReq.gameObject.SetActive(true);
                _locked.gameObject.SetActive(true);
                _levelReq.text = string.Format(LocalizerUtils.GetName("LevelRequired"), unlockLevel);

                _craftBtn.gameObject.SetActive(false);
                _learnBtn.gameObject.SetActive(false);

            } else if (RpgData.IsLearned(itemData.Name)) {

                _levelReq.gameObject.SetActive(false);
                _locked.gameObject.SetActive(false);

                _craftBtn.gameObject.SetActive(true);
                _learnBtn.gameObject.SetActive(false);

            } else {

                _levelReq.gameObject.SetActive(false);
                _locked.gameObject.SetActive(false);

                _craftBtn.gameObject.SetActive(false);
                _learnBtn.gameObject.SetActive(true);
                _pointsPrice.text = learnPoints.ToString();
            }

        }


        /// <summary>
        /// Localizes the term into the notifier text and fires the animator's Show trigger.
        /// </summary>
        public void ShowNotification(string term) {
            _notificator.text = Localizer.Localize(term);
            _animator.SetTrigger("Show");
        }

        private void ClearSlots() {
            _slots.ForEach(x => {
                x.gameObject.SetActive(false);
            });
        }

    }
}
