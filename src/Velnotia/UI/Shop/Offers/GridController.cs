/*
 * Fills a fixed set of grid cells with item icons and counts. Grid gathers every
 * GridElementController below this object, inactive ones included, once and caches the list. Init
 * then fills the cells in order, and on overflow it swaps the last element for a numbered one.
 */
using System.Collections.Generic;
using System.Linq;
using Velnotia.Dto;
using Velnotia.Dto.Pack;
using Velnotia.Storage;
using UltimateSurvival;
using UnityEngine;
using UnityEngine.UI;
using UnityLogger;

namespace Velnotia.UI.Shop.Offers
{
    public class GridController : MonoBehaviour
    {
        private static ILog Log = LogManager.GetLogger("GridController");

        [SerializeField] private GridElementController _numberedElement;
        [SerializeField] private GridElementController _lastElement;
        private List<GridElementController> _grid;

        public List<GridElementController> Grid => _grid ?? (_grid = GetComponentsInChildren<GridElementController>(true).ToList());
        
        public void Init(List<SimpleItemDto> items)
        {
            for (int i = 0; i < Grid.Count; i++)
            {
                // Cell i gets item i while items remain: with 3 items and 8 cells, cells 0 to 2
                // are filled, and cells 3 to 7 get no sprite and empty text.
                if (items.Count - 1 >= i)
                {
                    ItemData itemData;
                    MonoSingleton<GameController>.Instance.ItemDatabase
                        .FindItemByName(items[i].ItemName, out itemData);
                    // An unknown item name is logged, but its cell is still filled, with no sprite
                    // and the count.
                    if (itemData == null)
                    {
                        Log.ErrF(">>>>>data null {0}", items[i].ItemName); 
                    }
                    Grid[i].Init(itemData != null ? itemData.Icon : null, items[i].ItemCount.ToString());
                }
                else
                {
                    Grid[i].Init(null, string.Empty);
                }
            }

            // With more items than cells, e.g. 11 items in 8 cells, the numbered element shows
            // "+4" in place of the last element, whose item it hides too.
            var itemsDiff = items.Count - Grid.Count;
            if (itemsDiff > 0)
            {
                _numberedElement.Init(null, $"+{itemsDiff + 1}");
                _lastElement.gameObject.SetActive(false);
                _numberedElement.gameObject.SetActive(true);
            }
        }
    }
}
