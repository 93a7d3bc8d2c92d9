/*
 * Saves three holder lists to LocalStorage under fixed keys, on pause and on quit, and restores
 * them one frame after Start. The lists are the pocket, the bag, and the equipment, which is the
 * cloth holders followed by the tool holders. Lists are written by position, so each saved entry
 * goes back into the holder at the same index. Only one instance is kept in the static I.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UltimateSurvival;
using UnityEngine;
using UnityLogger;
using Velnotia.Dto;
using Velnotia.Storage;

namespace Velnotia.UI {
    /// <summary>
    /// Saves the pocket, the bag and the worn equipment, one ItemDto per holder (null for an empty
    /// one), and puts them back at the next start.
    /// </summary>
    public class InventoryStorage : MonoBehaviour {
        private static readonly ILog Log = LogManager.GetLogger("InventoryStorage");

        private const string PocketKey = "velnotia_inventory_pocket";
        private const string BagKey = "velnotia_inventory_bag";
        private const string EquipmentKey = "velnotia_inventory_equipment";

        public static InventoryStorage I;

        private void Awake() {
            if (I != null && I != this) {
                // Destroy(this) removes only the duplicate component, not its GameObject.
                Destroy(this);
                return;
            }
            I = this;
        }

        /// <summary>
        /// Waits one frame, so the inventory and character screens have set up their holders.
        /// </summary>
        private IEnumerator Start() {
            yield return new WaitForEndOfFrame();

            Restore(PocketKey, InventoryUIController.I.PocketContainer.ItemHolders);
            Restore(BagKey, InventoryUIController.I.BagContainer.ItemHolders);
            Restore(EquipmentKey, EquipmentHolders);

            // A restored main tool is equipped again.
            var mainTool = CharacterUIController.I.MainTool.ItemHolders[0];
            if (mainTool.HasItem) {
                CharacterUIController.I.UpdateMainTool(mainTool.CurrentItem, false);
            }
        }

        public void Save() {
            Store(PocketKey, InventoryUIController.I.PocketContainer.ItemHolders);
            Store(BagKey, InventoryUIController.I.BagContainer.ItemHolders);
            Store(EquipmentKey, EquipmentHolders);
            Log.Info("Inventory saved");
        }

        private void OnApplicationPause(bool paused) {
            // Resuming, with paused false, saves nothing.
            if (paused) {
                Save();
            }
        }

        private void OnApplicationQuit() {
            Save();
        }

        /// <summary>
        /// Cloth holders come before tool holders. Changing this order, or the length of either
        /// list, moves saved equipment into different holders.
        /// </summary>
        private static List<ItemHolder> EquipmentHolders {
            get { return CharacterUIController.I.ClothHolders.Concat(CharacterUIController.I.ToolsHolders).ToList(); }
        }

        private static void Store(string key, List<ItemHolder> holders) {
            // Empty holders are stored as null to keep positions: holders [axe, empty, rope] store
            // [dto, null, dto].
            LocalStorage.SetObject(key, holders.Select(x => x.HasItem ? ItemDto.CreateFromItemHolder(x) : null).ToList());
        }

        private static void Restore(string key, List<ItemHolder> holders) {
            if (!LocalStorage.HasKey(key)) {
                return;
            }
            var items = LocalStorage.GetObject<List<ItemDto>>(key);
            var database = MonoSingleton<InventoryController>.Instance.Database;
            // Stops at the shorter list, so extra saved entries are dropped and extra holders are
            // left untouched. Null entries are skipped, so those holders keep their current item.
            for (int i = 0; i < items.Count && i < holders.Count; i++) {
                if (items[i] != null) {
                    database.TryRestoreSlot(items[i], holders[i]);
                }
            }
        }
    }
}
