/*
 * Switches the shop's category pages: it shows only the page for the chosen category, points the
 * scroll view at it, and clears that category's new-item count. The lists are looked up lazily, so
 * callers can use them before Start runs.
 */
using System.Collections.Generic;
using System.Linq;
using Velnotia.Shop;
using UnityEngine;
using UnityEngine.UI;

namespace Velnotia.UI.Shop
{
	public class ShopMainUIContainerController : MonoBehaviour
	{
		private ScrollRect _scrollRect;
		
		/// <summary>
		/// Children are searched including inactive ones, since hidden pages must still be found.
		/// </summary>
		public List<CategoryContent> CategoryContents => _categoryContents ??= GetComponentsInChildren<CategoryContent>(includeInactive: true).ToList();
		public ScrollRect ScrollRect => _scrollRect ??= GetComponent<ScrollRect>();
		private List<CategoryContent> _categoryContents;
		
		private void Start()
		{
			_categoryContents = GetComponentsInChildren<CategoryContent>(includeInactive: true).ToList();
			_scrollRect = GetComponent<ScrollRect>();
		}

		public CategoryContent UpdateView(ShopCategory category)
		{
			CategoryContent contentToActivate = null;
			
			// If several pages share a category, the last one becomes the scroll content.
			foreach (CategoryContent content in CategoryContents)
			{
				content.Activate(content.ShopCategory == category);

				if (content.ShopCategory == category)
				{
					contentToActivate = content;
				}
			}
			
			// No page for the category leaves this null, so every category passed in needs a page.
			ScrollRect.content = contentToActivate.RectTransform;
			ShopController.I.SetNewItemsAmount(contentToActivate.ShopCategory, 0);
			return contentToActivate;
		}

		public CategoryContent GetContent(ShopCategory category)
		{
			return CategoryContents.FirstOrDefault(x => x.ShopCategory == category);
		}
	}
}
