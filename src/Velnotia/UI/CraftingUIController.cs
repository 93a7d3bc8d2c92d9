using System.Collections.Generic;
using System.Linq;
using UltimateSurvival;
using UltimateSurvival.GUISystem;
using UnityEngine;
using Velnotia.Core;
using Velnotia.Storage;

namespace Velnotia.UI {
    /// <summary>
    /// The crafting window: lists the database's craftable items; a tapped one shows in the details
    /// panel, whose buttons learn or craft it.
    /// </summary>
    public class CraftingUIController : AbstractUIController {

        public static CraftingUIController I;

        [SerializeField]
        private ItemContainer _recipes = null;
        [SerializeField]
        private CraftingDetailsUIController _details = null;

        private ItemData _selected;

        /// <summary>
        /// Craftable items of the database whose recipe is not learned yet.
        /// </summary>
        public int UnlearnedRecipesCount {
            get {
                return CraftableItems.Count(x => !RpgData.IsLearned(x.Name));
            }
        }

        private static IEnumerable<ItemData> CraftableItems {
            get {
                return MonoSingleton<InventoryController>.Instance.Database.Categories
                    .SelectMany(x => x.Items)
                    .Where(x => x.IsCraftable);
            }
        }

        private void Awake() {
            if (I != null && I != this) {
                Destroy(this);
                return;
            }
            I = this;
        }

        private void Start() {
            _recipes.Setup(CraftableItems.Select(x => {
                var holder = new ItemHolder();
                holder.SetItem(new SavableItem(x));
                return holder;
            }).ToList());
            _recipes.Slot_PointerUp += (data, slot) => Show(slot.CurrentItem.ItemData);
        }

        private void Show(ItemData item) {
            _selected = item;
            _details.ShowDetails(item);
        }

        /// <summary>
        /// The blueprint is stored before the points change, so the badge that recounts on that
        /// change no longer counts it.
        /// </summary>
        private void Learn() {
            int price = _selected.PropertyValues.First(x => x.Name.Equals("Learn Points")).Int.Current;
            if (RpgData.LearnPoints.Get() < price) {
                _details.ShowNotification("NotEnoughLearnPointsKey");
                return;
            }
            RpgData.LearnBlueprint(_selected.Name);
            RpgData.LearnPoints.Set(RpgData.LearnPoints.Get() - price);
            AppModel.AnController.CraftItem(_selected.Name, true);
            Show(_selected);
        }

        /// <summary>
        /// The required items are taken at once; the crafted item comes when the bar is full.
        /// </summary>
        private void Craft() {
            var item = _selected;
            if (!InventoryUIController.I.IsEnoughResourcesToCraft(item)) {
                _details.ShowNotification("NotEnoughItemsKey");
                return;
            }
            foreach (var required in item.Recipe.RequiredItems) {
                InventoryUIController.I.RemoveItem(required.Name, required.Amount, out _);
            }
            Show(item);
            _details.SetCraftHiglight(true);
            _details.ProgressBar.Init(0, item.Recipe.Duration, () => {
                _details.SetCraftHiglight(false);
                InventoryUIController.I.AddItem(item.Name, 1, out _);
                AppModel.AnController.CraftItem(item.Name);
                Show(_selected);
            });
            _details.ProgressBar.StartFill();
        }
    }
}
