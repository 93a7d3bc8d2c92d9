/*
 * Top-level shop window. It shows a processing overlay during store purchases, mirrors the coin
 * balance, and routes navigation clicks to the category pages. It also keeps the Inbox button's
 * badge in step with items added to or taken from the inbox. Setup in Start waits until the end of
 * the first frame, so Open and the badge handlers rely on fields that Start assigns only after
 * that.
 */
using System.Collections;
using Velnotia.Core;
using Velnotia.Shop;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Velnotia.Storage;
using UnityLogger;

namespace Velnotia.UI.Shop
{
	public class ShopUIController : AbstractUIController
	{
		private static readonly ILog Log;
		
		/// <summary>
		/// Single instance; a duplicate destroys only its own component.
		/// </summary>
		public static ShopUIController I;

		[SerializeField] private GameObject _purchaseProcess;
		[SerializeField] private TextMeshProUGUI _coins;
		[SerializeField] private Button _topCoinsButton;
		
		private ShopMainUIContainerController _shopContentController;
		private ShopNavigationUIController _shopNavigationUiController;

		private ShopCategory m_ActiveCategory;

		/// <summary>
		/// The logger is created once for the type and tinted magenta.
		/// </summary>
		static ShopUIController()
		{
			Log = LogManager.GetLogger(nameof(ShopUIController));
			Log.Color = Color.magenta;
		}
		
		/// <summary>
		/// These lazy getters let other objects reach the child controllers before Start has stored
		/// them.
		/// </summary>
		public ShopMainUIContainerController ShopMainUiContainerController => _shopContentController ??=
			GetComponentInChildren<ShopMainUIContainerController>(includeInactive: true);
		public ShopNavigationUIController ShopNavigationUiController => _shopNavigationUiController ??=
			GetComponentInChildren<ShopNavigationUIController>(includeInactive: true);

		/// <summary>
		/// Purchase events are attached only while the window is enabled and detached symmetrically
		/// in OnDisable.
		/// </summary>
		private void OnEnable()
		{
			AppModel.Store.OnProductPurchaseStart += ShowProcessingWindow;
			AppModel.Store.OnProductPurchaseFail += HideProcessingWindow;
			AppModel.Store.OnProductPurchaseSuccess += HideProcessingWindow;
		}

		private void OnDisable()
		{
			AppModel.Store.OnProductPurchaseStart -= ShowProcessingWindow;
			AppModel.Store.OnProductPurchaseFail -= HideProcessingWindow;
			AppModel.Store.OnProductPurchaseSuccess -= HideProcessingWindow;
		}

		private void Awake()
		{
			if (I != null && I != this)
			{
				Destroy(this);
				return;
			}

			I = this;
		}

		private IEnumerator Start()
		{
			yield return new WaitForEndOfFrame();
			RpgData.Coins.AddChangeListener(OnMoneyChanged);
			OnMoneyChanged();

			_shopContentController = GetComponentInChildren<ShopMainUIContainerController>(includeInactive: true);
			_shopNavigationUiController = GetComponentInChildren<ShopNavigationUIController>(includeInactive: true);
			
			_shopNavigationUiController.OnButtonClicked += OnNavigationBtnClicked;
			_shopNavigationUiController.Init(_shopContentController);

			_topCoinsButton.onClick.AddListener(OnTopMoneyCkicked);

			ShopController.I.OnAddedToInbox += IncInboxBadge;
			ShopController.I.OnTakeFromInbox += DecInboxBadge;
		}
		
		public void Open(ShopCategory category)
		{
			Open();
			NavigationCategoryItem button = _shopNavigationUiController.GetButton(category);
			// Invoking the button's own click runs the navigation handler, which sets the active
			// category and switches the page. The category's button must exist.
			button.Button.onClick.Invoke();
		}

		public override void Open()
		{
			AppModel.AnController.Shop(true);
			// The last active category is shown first, which is the enum's default value before
			// any click.
			_shopContentController.UpdateView(m_ActiveCategory);
			
			base.Open();
		}

		public override void Close()
		{
			AppModel.AnController.Shop(false);
			
			base.Close();
		}

		private void IncInboxBadge(InboxItemDto obj)
		{
			NavigationCategoryItem button = _shopNavigationUiController.GetButton(ShopCategory.Inbox);
			button.IncBadge();
		}

		private void DecInboxBadge(InboxItemDto obj)
		{
			NavigationCategoryItem button = _shopNavigationUiController.GetButton(ShopCategory.Inbox);
			button.DecBadge();
		}
		
		private void OnNavigationBtnClicked(NavigationCategoryItem navItem)
		{
			m_ActiveCategory = navItem.ShopCategory;
			_shopContentController.UpdateView(navItem.ShopCategory);
		}
		
		private void HideProcessingWindow()
		{
			_purchaseProcess.SetActive(false);
		}

		/// <summary>
		/// This overload lets the failure event, whose handler takes a string, share the same hide
		/// logic.
		/// </summary>
		private void HideProcessingWindow(string a)
		{
			HideProcessingWindow();
		}
		
		private void ShowProcessingWindow()
		{
			_purchaseProcess.SetActive(true);
		}

		/// <summary>
		/// The coins button reuses the Money navigation button's click path rather than switching
		/// pages directly.
		/// </summary>
		private void OnTopMoneyCkicked()
		{
			NavigationCategoryItem button = _shopNavigationUiController.GetButton(ShopCategory.Money);
			button.Button.onClick.Invoke();
		}

		private void OnMoneyChanged()
		{
			_coins.text = Velnotia.Storage.RpgData.Coins.Get().ToString();
		}
	}
}
