/*
 * Manages the shop's category buttons: it collects them in Start and reacts to clicks by showing
 * an ad and sliding a highlighter under the clicked button. It then raises OnButtonClicked and
 * refreshes that button's new-item count. Init must receive the page container before any count
 * refresh, because counts are read through the container's page for each category.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Velnotia.Shop;
using UnityEngine;

namespace Velnotia.UI.Shop
{
	// настраивается на ShopMainUIContainerController
	public class ShopNavigationUIController : MonoBehaviour
	{
		private ShopMainUIContainerController _categoryContentController;
		
		public Action<NavigationCategoryItem> OnButtonClicked;
		
		private List<NavigationCategoryItem> _navigationButtons = new List<NavigationCategoryItem>();

		[SerializeField] private GameObject _higlighter;
		
		private void Start()
		{
			_navigationButtons = GetComponentsInChildren<NavigationCategoryItem>(includeInactive: true).ToList();
			// Subscriptions are made in Start, so buttons found later get no click handler.
			_navigationButtons.ForEach(x => x.OnClick += OnNavigationBtnClicked);
		}

		public void Init(ShopMainUIContainerController categoryContainerController)
		{
			_categoryContentController = categoryContainerController;
			UpdateView();
			// The Best button is optional, but when present it must carry the decorator component.
			var bestItemButton = _navigationButtons.FirstOrDefault(x => x.ShopCategory == ShopCategory.Best);
			
			if (bestItemButton != null)
			{
				bestItemButton.GetComponent<BestItemCategoryItemViewDecorator>()
					.Init(_categoryContentController.GetContent(ShopCategory.Best));
			}
		}

		public void UpdateView()
		{
			foreach (NavigationCategoryItem navigationButton in _navigationButtons)
			{
				UpdateCountView(navigationButton);
			}
		}

		public NavigationCategoryItem GetButton(ShopCategory category)
		{
			return _navigationButtons.FirstOrDefault(x => x.ShopCategory == category);
		}

		private void OnNavigationBtnClicked(NavigationCategoryItem clickedItem)
		{
			MyAdsManager.Instance.ShowAdsWithArg(eMyAdsTypes.VIDEO, "4");
			
			// Stopping earlier coroutines cancels a highlighter move that is still running, so
			// only the newest target is followed.
			StopAllCoroutines();
			
			if (clickedItem.ShopCategory == ShopCategory.Inbox)
			{
				_higlighter.SetActive(false);
			}
			else
			{
				_higlighter.SetActive(true);
				StartCoroutine(Higlight(clickedItem.transform.localPosition, 1f));
			}
			
			OnButtonClicked?.Invoke(clickedItem);
			UpdateCountView(clickedItem);
		}

		private void UpdateCountView(NavigationCategoryItem item)
		{
			ShopCategory shopCategory = item.ShopCategory;
			CategoryContent content = _categoryContentController.GetContent(shopCategory);
			// Every button's category needs a page in the container, or content is null here.
			item.UpdateView(ShopController.I.GetNewItemsAmount(content.ShopCategory));
		}

		private IEnumerator Higlight(Vector3 pos, float moveSpeed)
		{
			float time = 0;
			// The step is fixed from the first frame's delta time. At about 0.016 seconds per
			// frame and speed 1, lerpTime grows by 0.016 each frame and reaches about 1 as the
			// one-second loop ends, snapping onto the target. Because each step lerps from the
			// current position, the motion eases out.
			float speed = moveSpeed * Time.deltaTime;
			float lerpTime = 0f;
			
			while (time <= 1f)
			{
				lerpTime += speed;
				_higlighter.transform.localPosition = Vector3.Lerp(_higlighter.transform.localPosition, pos, lerpTime);
				time += Time.deltaTime;

				yield return null;
			}
		}
	}
}
