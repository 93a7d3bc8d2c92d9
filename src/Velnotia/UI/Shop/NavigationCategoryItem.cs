/*
 * Ties a shop category to its navigation button and badge. Start caches the Button and forwards
 * its clicks to the OnClick callback, passing this item, so Button stays null until Start has run.
 * The badge methods pass straight through to the BadgeController.
 */
using System;
using Velnotia.Shop;
using UnityEngine;
using UnityEngine.UI;

namespace Velnotia.UI.Shop
{
    public class NavigationCategoryItem : MonoBehaviour
    {
        [SerializeField] private ShopCategory _category;
        [SerializeField] private BadgeController _badgeController;
        private Button _button;

        public ShopCategory ShopCategory => _category;

        public BadgeController BadgeController => _badgeController;

        public Button Button => _button;

        public Action<NavigationCategoryItem> OnClick;

        private void Start()
        {
            _button = GetComponent<Button>();
            _button.onClick.AddListener(OnBtnClicked);
        }

        private void OnBtnClicked()
        {
            // Passing this item lets one handler serve every category.
            OnClick.TryInvoke(this);
        }

        public void UpdateView(int badgeNumber)
        {
            _badgeController.UpdateValue(badgeNumber);
        }

        public void IncBadge()
        {
            _badgeController.IncValue();
        }

        public void DecBadge()
        {
            _badgeController.DecValue();
        }
    }
}
