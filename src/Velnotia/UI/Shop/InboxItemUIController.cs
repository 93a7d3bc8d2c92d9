/*
 * Mirrors the shop inbox as a list of instantiated item views. Start subscribes to
 * ShopController.I's add and take events, and OnDestroy unsubscribes from them. An add
 * instantiates a view under this transform. A take refreshes or destroys the view whose Id
 * matches. The empty label is re-checked after every change, so it shows only while no views
 * exist.
 */
using System.Collections.Generic;
using System.Linq;
using Velnotia.Shop;
using UnityEngine;
using UnityLogger;

namespace Velnotia.UI.Shop
{
    public class InboxItemUIController : MonoBehaviour
    {
        private static ILog Log = LogManager.GetLogger("InboxItemUIController");

        [SerializeField] private GameObject _inboxItemPrefab;
        [SerializeField] private TMPro.TextMeshProUGUI _inboxEmptyLabel;
        private readonly List<InboxItemView> _inboxItemViews = new List<InboxItemView>();

        private void Start()
        {
            ShopController.I.OnAddedToInbox += OnAddedToInbox;
            ShopController.I.OnTakeFromInbox += OnTakeFromInbox;
            // No add event can have arrived yet, so the label starts visible.
            _inboxEmptyLabel.gameObject.SetActive(_inboxItemViews.Count == 0);
        }

        private void OnDestroy()
        {
            ShopController.I.OnAddedToInbox -= OnAddedToInbox;
            ShopController.I.OnTakeFromInbox -= OnTakeFromInbox;
        }

        private void OnAddedToInbox(InboxItemDto itemDto)
        {
            var inboxItemView = CreateInboxItemView(itemDto);
            _inboxItemViews.Add(inboxItemView);
            _inboxEmptyLabel.gameObject.SetActive(_inboxItemViews.Count == 0);
        }

        private void OnTakeFromInbox(InboxItemDto itemDto)
        {
            var inboxItem = _inboxItemViews.FirstOrDefault(x => x.Id == itemDto.Id);
            if (inboxItem == null)
            {
                Log.ErrF("Try to get item with unknown id {0}", itemDto.Id);
                return;
            }

            // The DTO carries the count left after the take: from a stack of 3 it arrives as 2 and
            // only refreshes the view, while 0 removes the view and destroys it.
            if (itemDto.ItemCount == 0)
            {
                _inboxItemViews.Remove(inboxItem);
                Destroy(inboxItem.gameObject);
            }
            else
            {
                inboxItem.Init(itemDto);
            }

            _inboxEmptyLabel.gameObject.SetActive(_inboxItemViews.Count == 0);
        }

        /// <summary>
        /// Expects the prefab to carry an InboxItemView component, which gets the DTO before it is
        /// returned.
        /// </summary>
        private InboxItemView CreateInboxItemView(InboxItemDto itemDto)
        {
            var instance = Instantiate(_inboxItemPrefab, transform);
            var inboxItemView = instance.GetComponent<InboxItemView>();
            inboxItemView.Init(itemDto);
            return inboxItemView;
        }
    }
}
