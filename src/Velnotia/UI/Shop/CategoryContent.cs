/*
 * A page of the shop scroll list tied to one serialized ShopCategory. It is shown or hidden
 * through its CanvasGroup, and its RectTransform and CanvasGroup are looked up on first use.
 */
using UnityEngine;
using Velnotia.Shop;
using UnityLogger;

namespace Velnotia.UI.Shop
{
    /// <summary>
    /// Item on the scroll list
    /// </summary>
    public class CategoryContent : MonoBehaviour
    {
        private static ILog Log = LogManager.GetLogger("CategoryContent");
        [SerializeField] private ShopCategory _category;

        private CanvasGroup _canvasGroup;
        private RectTransform _rectTransform;

        /// <summary>
        /// Hiding sets alpha to 0 and stops input and raycasts, but the GameObject stays active, so
        /// its scripts keep running.
        /// </summary>
        public void Activate(bool state)
        {
            if (state)
            {
                CanvasGroup.alpha = 1f;
                CanvasGroup.interactable = true;
                CanvasGroup.blocksRaycasts = true;
            }
            else
            {
                CanvasGroup.alpha = 0f;
                CanvasGroup.interactable = false;
                CanvasGroup.blocksRaycasts = false;
            }
        }

        public RectTransform RectTransform
        {
            // Looked up on first access and cached. The CanvasGroup below follows the same pattern
            // and needs a CanvasGroup on this object for Activate to work.
            get { return _rectTransform ?? (_rectTransform = GetComponent<RectTransform>()); }
        }

        public CanvasGroup CanvasGroup
        {
            get { return _canvasGroup ?? (_canvasGroup = GetComponent<CanvasGroup>()); }
        }

        public ShopCategory ShopCategory
        {
            get { return _category; }
        }
    }
}
