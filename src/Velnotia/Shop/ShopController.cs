using System;
using System.Collections;
using System.Collections.Generic;
using Velnotia.Analytics;
using static Velnotia.Core.AppModel;
using Velnotia.Core.Utils;
using Velnotia.Dto;
using Velnotia.Dto.Pack;
using Velnotia.Storage;
using Velnotia.UI;
using Velnotia.UI.Notification;
using Velnotia.UI.Shop.Pack;
using Newtonsoft.Json;
using UnityEngine;
using UltimateSurvival;
using UnityLogger;

namespace Velnotia.Shop {
    public class ShopController : MonoBehaviour {
        private static ILog Log;
        private static readonly string IS_INBOX_INITED = "is_inbox_inited";
        private static readonly string INBOX_INVENTORY = "inbox_inventory";
        private static readonly string NEW_ITEMS_IN_CATEGORY = "velnotia_new_items_{0}";

        static ShopController() {
            Log = LogManager.GetLogger("ShopController");
            Log.Color = Color.cyan;
        }

        /// <summary>
        /// Set in Awake by the first instance; components that wake later remove themselves.
        /// </summary>
        public static ShopController I;

        public Action<InboxItemDto> OnAddedToInbox;
        public Action<InboxItemDto> OnTakeFromInbox;
        private readonly List<InboxItemDto> _inboxItems = new List<InboxItemDto>();
        public List<InboxItemDto> InboxItems { get { return _inboxItems; } }

        public int InboxNextId {
            get { return LocalStorage.GetInt("inboxItemOrder"); }
            set { LocalStorage.SetInt("inboxItemOrder", value); }
        }

        private void Awake() {
            if (I != null && I != this) {
                // Destroy(this) removes only this component, not its GameObject.
                Destroy(this);
                return;
            }

            I = this;
            Assets.Scripts.MVVM.Contexts.DailyRewardContext.OnDailyRewardClaimed += (id, count) => AddToInbox(id, count, string.Empty);
        }

        private IEnumerator Start() {
            // Load raises OnAddedToInbox for each item, so waiting a frame lets components that
            // subscribe in their own Start receive those calls.
            yield return new WaitForEndOfFrame();

            if(LocalStorage.GetBool(IS_INBOX_INITED)) {
                string inboxJson = LocalStorage.GetString(INBOX_INVENTORY);
                Load(JsonConvert.DeserializeObject<List<InboxItemDto>>(inboxJson));
            } else {
                // The inited flag is written only after the seed list is saved; if seeding stops
                // early, it runs again on the next start.
                var items = FileUtils.DeserializeFromResourcesFile<List<InboxItemDto>>("InitialInbox");
                Load(items, true);
                Save();
                    
                LocalStorage.SetBool(IS_INBOX_INITED, true);
            }
        }

        public void AddToInbox(SimpleItemDto simpleItemDto) {
            if (simpleItemDto == null)
                return;

            AddToInbox(simpleItemDto.ItemName, simpleItemDto.ItemCount, string.Empty);
        }

        public void AddToInbox(string itemName, int count, string gameSku) {
            // The counter lives in storage; if it is 5, this item gets id 5 and 6 is stored.
            var inboxItemDto = new InboxItemDto(InboxNextId++, itemName, count, gameSku);
            _inboxItems.Add(inboxItemDto);
            
            Save();
            IncNewItemsAmount(ShopCategory.Inbox);
            OnAddedToInbox.TryInvoke(inboxItemDto);
        }

        public bool Take(InboxItemDto dto) {
            // Matches by Id, so any copy of the dto with the same Id finds the entry.
            var foundIndex = _inboxItems.FindIndex(x => x.Id == dto.Id);
            if (foundIndex == -1)
                return false;

            AnController.TakeFromInbox();
            var candidate = _inboxItems[foundIndex];
            var gameSku = candidate.GameSku;
            // Packs return true at once; the entry changes only when the opener reports success,
            // and a failure leaves it untouched.
            if (GameState.PackConfig.IsPack(candidate.ItemName)) {
                //Open pack
                PackDto pack = GameState.PackConfig.GetPack(candidate.ItemName);
                PackOpenerUIController.I.Open(pack, gameSku, candidate.ItemCount, ()=>HandleOpenPackSuccess(ref candidate), HandleOpenPackFailed);
                return true;
            }

            var addedCount = 0;
            // The inventory may take fewer than offered: with 10 in the inbox and 6 added, 4
            // remain; if all 10 fit, the entry is removed.
            InventoryUIController.I.AddItem(candidate.ItemName, candidate.ItemCount, out addedCount);
            if (addedCount < candidate.ItemCount) {
                candidate.ItemCount = candidate.ItemCount - addedCount;
            } else {
                candidate.ItemCount = 0;
                _inboxItems.RemoveAt(foundIndex);
            }

            OnTakeFromInbox.TryInvoke(candidate);
            Save();
            // Returns false when nothing fit, and the entry then keeps its full count.
            return addedCount > 0;
        }

        public InboxItemDto GetLastItem() {
            // With an empty inbox the index is -1 and the list indexer throws.
            return _inboxItems[_inboxItems.Count - 1];
        }
        
        // for view-based categories
        public int GetNewItemsAmount(ShopCategory category) {
            // The enum name goes into the key, so Inbox reads "velnotia_new_items_Inbox".
            return LocalStorage.GetInt(string.Format(NEW_ITEMS_IN_CATEGORY, category));
        }

        // for view-based categories
        public void SetNewItemsAmount(ShopCategory category, int amount) {
            LocalStorage.SetInt(string.Format(NEW_ITEMS_IN_CATEGORY, category), amount);
        }
        
        // for view-based categories
        public void IncNewItemsAmount(ShopCategory category) {
            // Read-modify-write through storage; each call adds exactly one.
            LocalStorage.SetInt(string.Format(NEW_ITEMS_IN_CATEGORY, category), 
                                GetNewItemsAmount(category) + 1);
        }

        private void HandleOpenPackSuccess(ref InboxItemDto candidate) {
            // Each successful opening uses one pack: a count of 3 becomes 2, and at 1 the entry is
            // removed.
            if (candidate.ItemCount > 1) {
                candidate.ItemCount = candidate.ItemCount - 1;
            } else {
                candidate.ItemCount = 0;
                _inboxItems.Remove(candidate);
            }

            OnTakeFromInbox.TryInvoke(candidate);
            Save();             
        } 
        
        private void HandleOpenPackFailed() {

        }

        private void Save() {
            // The whole list is rewritten on every change.
            string jsonInbox = JsonConvert.SerializeObject(_inboxItems);
            LocalStorage.SetString(INBOX_INVENTORY, jsonInbox);
        }

        private void Load(List<InboxItemDto> items, bool isDefaultLoad = false) {
            // This clears every non-null entry; null entries stay in the list.
            _inboxItems.RemoveAll(x => x != null);
            if (items != null) {
                _inboxItems.AddRange(items);
                _inboxItems.ForEach(x => OnAddedToInbox.TryInvoke(x));

                if (isDefaultLoad) {
                    // After seeding, ids continue from the seed count (3 seeded items make the
                    // next id 3), and all seeded items count as new.
                    InboxNextId = items.Count;
                    SetNewItemsAmount(ShopCategory.Inbox, items.Count);
                }
            }
        }
    }
}
