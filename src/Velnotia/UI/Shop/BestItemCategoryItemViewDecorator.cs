using Velnotia.UI.Shop.Offers;
using UnityEngine;
using UnityLogger;

namespace Velnotia.UI.Shop
{
    /// <summary>
    /// Adds a badge count to the shop category button while the category's timed video offer is
    /// available.
    /// </summary>
    public class BestItemCategoryItemViewDecorator : MonoBehaviour
    {
        private static ILog Log = LogManager.GetLogger("BestItemCategoryItemViewDecorator");

        static BestItemCategoryItemViewDecorator()
        {
            Log.Color = Color.green;
            Log.Level = UnityLogger.LogLevel.INFO;
        }

        private CategoryContent _bestCategory;
        private TimedVideoOffer _videoOffer;
        private NavigationCategoryItem _item;

        private void Start()
        {
            // The item is fetched in Start, so Init must not run before Start. Otherwise the badge
            // call in OnVideoOfferAvalable has no item.
            _item = GetComponent<NavigationCategoryItem>();
        }

        public void Init(CategoryContent category)
        {
            _bestCategory = category;
            _videoOffer = _bestCategory.GetComponentInChildren<TimedVideoOffer>(true);
            // Badge changes follow the offer's OnAvailable events. The direct call right after
            // counts the offer once if it is available now.
            _videoOffer.OnAvailable += OnVideoOfferAvalable;
            if (_videoOffer.IsActionAvailable)
            {
                OnVideoOfferAvalable(true);
            }
            // The offer object is shown only if the ads manager reports the ad type available.
            _videoOffer.gameObject.SetActive(MyAdsManager.Instance.IsAdsAvailableWithArg(eMyAdsTypes.STATIC, "2")); 
        }

        /// <summary>
        /// Visual state of the category (badge)
        /// </summary>
        /// <param name="state">If true, the video offer is available</param>
        private void OnVideoOfferAvalable(bool state)
        {
            // Each true call increments the badge and each false call decrements it, down to 0.
            if(state)
            {
                _item.IncBadge();
            }
            else
            {
                _item.DecBadge();
            }
        }
    }
}
