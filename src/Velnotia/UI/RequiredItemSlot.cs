/*
 * A button that shows one ingredient of a recipe as an icon and held/required counts. Pressing it
 * opens the item inspector for that ingredient, and releasing it closes the inspector.
 */
using System;
using Velnotia.Localization;
using Velnotia.Shop;
using TMPro;
using UltimateSurvival;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityLogger;
using Object = UnityEngine.Object;

namespace Velnotia.UI {
	/// <summary>
	/// Required Item Item slot
	/// </summary>
	public class RequiredItemSlot : UnityEngine.UI.Button
	{
        /// <summary>
        /// {0} is the held count and {1} the required amount. Only the held count is wrapped in
        /// red.
        /// </summary>
        private const string NeedMoreText = "<color=\"red\">{0}</color>/{1}";
        private const string NormalText = "{0}/{1}";
        
        private static ILog Log = LogManager.GetLogger("RequiredItemSlot");

        [SerializeField] protected Image _image;
        [SerializeField] protected TextMeshProUGUI _text;

		protected string _name;
		private RequiredItem _requiredItem;

		private RectTransform _rectTransform;

		/// <summary>
		/// Only caches the RectTransform, which OnPointerDown passes to the inspector as the
		/// anchor.
		/// </summary>
		protected override void Awake()
		{
			_rectTransform = GetComponent<RectTransform>();
		}

        public static Action<RectTransform, PointerEventData, string> OnPointerDownAction;

        public void Init(RequiredItem reqItem, ItemData itemData, int heldCount)
		{
			_requiredItem = reqItem;
			_name = _requiredItem.Name;
            _image.sprite = itemData.Icon;
            // Example: holding 3 of 5 renders the 3 in red as 3/5, and holding 5 or more renders a
            // plain 5/5.
            _text.text = string.Format(heldCount < reqItem.Amount ? NeedMoreText : NormalText, heldCount, reqItem.Amount);
        }

		public override void OnPointerDown(PointerEventData eventData)
		{
			base.OnPointerDown(eventData);
			// The inspector is looked up by the ingredient name stored in Init.
			ItemInspectorUIController.I.Show(_rectTransform, eventData, _name);
		}

		public override void OnPointerUp(PointerEventData eventData)
		{
			base.OnPointerUp(eventData);
			// Releasing the press always closes the inspector.
			ItemInspectorUIController.I.Close();
		}
	}
}
