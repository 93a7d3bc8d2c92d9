/*
 * On the first launch it waits a frame, puts the configured start items into the inventory, equips
 * the last configured item as the main tool and clears the first-time flag.
 */
using System.Collections;
using static Velnotia.Core.AppModel;
using Velnotia.Dto;
using Velnotia.Storage;
using Velnotia.UI;
using UltimateSurvival;
using UnityEngine;
using UnityLogger;

namespace Velnotia {
    public class StartConfigController : MonoBehaviour {
        private static ILog Log;

        static StartConfigController() {
            Log = LogManager.GetLogger("StartConfigController");
        }

        private IEnumerator Start() {
            yield return new WaitForEndOfFrame();
            
            if(RpgData.IsFirstTime) {
                Log.InfoF("Init first time items");
                // Every entry except the last goes to the inventory; with 4 entries, indices 0 to
                // 2 are added and index 3 becomes the tool.
                for(int i = 0; i < GameState.StartConfigDto.StartItems.Count - 1; i ++) {
                    SimpleItemDto item = GameState.StartConfigDto.StartItems[i];
                    InventoryUIController.I.AddItem(item.ItemName, item.ItemCount, out _);
                }

                // An empty start list makes this index -1 and the list indexer throws.
                SimpleItemDto firstTool = GameState.StartConfigDto.StartItems[GameState.StartConfigDto.StartItems.Count - 1];
                ItemData firstToolData;
                MonoSingleton<GameController>.Instance.ItemDatabase.FindItemByName(firstTool.ItemName, out firstToolData);
                SavableItem firstItem = new SavableItem(firstToolData, firstTool.ItemCount);
                CharacterUIController.I.UpdateMainTool(firstItem, true);

                // Cleared only after every step above has run, so an exception before this point
                // repeats the setup on the next launch.
                RpgData.IsFirstTime = false;
            }
        }
    }
}
