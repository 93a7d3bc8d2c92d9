using System.Linq;
using UltimateSurvival;
using Velnotia.Storage;

namespace Velnotia.UI {
    /// <summary>
    /// The crafting window.
    /// </summary>
    public class CraftingUIController : AbstractUIController {

        public static CraftingUIController I;

        /// <summary>
        /// Craftable items of the database whose recipe is not learned yet.
        /// </summary>
        public int UnlearnedRecipesCount {
            get {
                return MonoSingleton<InventoryController>.Instance.Database.Categories
                    .SelectMany(x => x.Items)
                    .Count(x => x.IsCraftable && !RpgData.IsLearned(x.Name));
            }
        }

        private void Awake() {
            if (I != null && I != this) {
                Destroy(this);
                return;
            }
            I = this;
        }
    }
}
