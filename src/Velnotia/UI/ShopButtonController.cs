/*
 * Drives the main shop button's badge with the sum of the Inbox and Best navigation badges. For
 * example, 2 inbox items and 1 best item show 3. Start needs the shop singleton and its navigation
 * buttons to be ready, or GetButton returns null.
 */
using Velnotia.UI.Shop;
using UnityEngine;

namespace Velnotia.UI
{
    public class ShopButtonController : MonoBehaviour
    {
        [SerializeField] private BadgeController _badge;
        
        private static readonly UnityLogger.ILog Log;

        private int m_BestCount;
        private int m_InboxCount;

        static ShopButtonController()
        {
            Log = UnityLogger.LogManager.GetLogger(nameof(ShopButtonController));
        }
        
        private void Start()
        {
            NavigationCategoryItem inboxBtn = ShopUIController.I.ShopNavigationUiController.GetButton(Velnotia.Shop.ShopCategory.Inbox);
            inboxBtn.BadgeController.AddChangeListener(UpdateInboxCount);
            
            NavigationCategoryItem bestBtn = ShopUIController.I.ShopNavigationUiController.GetButton(Velnotia.Shop.ShopCategory.Best);
            bestBtn.BadgeController.AddChangeListener(UpdateBestCount);
        }

        private void UpdateInboxCount(int amount)
        {
            m_InboxCount = amount;
            UpdateBadge();
        }

        private void UpdateBestCount(int amount)
        {
            m_BestCount = amount;
            UpdateBadge();
        }

        private void UpdateBadge()
        {
            // Each listener stores only its own count, so a change on either badge recomputes the
            // total from both.
            _badge.UpdateValue(m_BestCount + m_InboxCount);
        }
    }
}
