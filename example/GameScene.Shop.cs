using System;
using System.Linq;
using Assets.Scripts.MVVM.Contexts;
using I2.Loc;
using Slash.Unity.DataBind.Core.Presentation;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Velnotia.Shop;
using Velnotia.UI;
using Velnotia.UI.Shop;
using Velnotia.UI.Shop.Offers;
using Velnotia.UI.Shop.Pack;

namespace Example
{
    // The first scene's shop window, inbox, pack opener, shop button and daily reward.
    public partial class GameScene
    {
        // The store's SKUs whose reward is one pack: their offers preview the pack.
        static readonly IAPSKU[] PackOffers =
        {
            IAPSKU.Best1, IAPSKU.Best4, IAPSKU.Building4, IAPSKU.Weapon1, IAPSKU.Weapon2, IAPSKU.Weapon3,
            IAPSKU.Weapon4, IAPSKU.Weapon5, IAPSKU.Cloth4, IAPSKU.Cloth5,
        };

        void AddShop()
        {
            var prefabs = Child(Root.transform, "ShopPrefabs");
            prefabs.SetActive(false);
            var row = ShopTexts(Add<InboxItemView>(prefabs.transform, "InboxRow"), "_count", "_description");
            Set(row, "_icon", Add<Image>(row.transform, "Icon"));
            Set(row, "_inventoryFull", Add<Animator>(row.transform, "Full").gameObject);
            var take = Add<Button>(row.transform, "Take");
            Set(row, "_button", take);
            Set(row, "_buttonLocalize", Add<TextMeshProUGUI>(take.transform, "Label").gameObject.AddComponent<Localize>());

            // Navigation and contents sit beside the window's Root: their Starts must run at load.
            var shop = ShopTexts(Window<ShopUIController>(Gui, "Shop"), "_coins");
            var t = shop.transform;
            Set(shop, "_purchaseProcess", Child(t, "Process"));
            Set(shop, "_topCoinsButton", Add<Button>(t, "TopCoins"));
            Tap(shop.Root.transform, "Close", shop.Close);
            var nav = Add<ShopNavigationUIController>(t, "Navigation");
            Set(nav, "_higlighter", Child(nav.transform, "Highlighter"));
            var main = Add<ScrollRect>(t, "Main").gameObject.AddComponent<ShopMainUIContainerController>();
            foreach (ShopCategory c in Enum.GetValues(typeof(ShopCategory)))
            {
                var b = Add<Button>(nav.transform, c.ToString()).gameObject.AddComponent<NavigationCategoryItem>();
                Set(b, "_category", c);
                Set(b, "_badgeController", ShopTexts(Add<BadgeController>(b.transform, "Badge"), "_counter"));
                var content = Add<CanvasGroup>(main.transform, c.ToString()).gameObject.AddComponent<CategoryContent>();
                Set(content, "_category", c);
                foreach (IAPSKU sku in Enum.GetValues(typeof(IAPSKU)))
                    if (sku.ToString().StartsWith(c.ToString()) && sku != IAPSKU.Money1)
                        ShopOffer(content.transform, sku);
                if (c == ShopCategory.Best)
                {
                    b.gameObject.AddComponent<BestItemCategoryItemViewDecorator>();
                    // The free video offer: Money1's coins for a rewarded video.
                    var video = ShopOffer<TimedVideoOffer>(content.transform, IAPSKU.Money1, "_timerView");
                    Set(video, "_id", "video");
                    Set(video, "_priceGO", Child(video.transform, "PriceGO"));
                    Set(video, "_timerGO", Child(video.transform, "TimerGO"));
                }
                if (c == ShopCategory.Inbox)
                {
                    var inbox = Add<InboxItemUIController>(content.transform, "InboxList");
                    Set(inbox, "_inboxItemPrefab", row.gameObject);
                    Set(inbox, "_inboxEmptyLabel", Add<TextMeshProUGUI>(content.transform, "Empty"));
                }
            }

            var opener = ShopTexts(Window<PackOpenerUIController>(Gui, "PackOpener"), "_title", "_description", "_counter", "_image");
            var o = opener.transform;
            Set(opener, "_openButton", Add<Button>(o, "Open"));
            Set(opener, "_buyButton", Add<Button>(o, "Buy"));
            Tap(opener.Root.transform, "Close", opener.Close);
            var common = Child(o, "Common");
            for (var i = 0; i < 3; i++)
                OpenerSlot(common.transform);
            Set(opener, "_commonParent", common);
            foreach (var f in new[] { "_rareSlot", "_veryRareSlot", "_extremelyRareSlot" })
                Set(opener, f, OpenerSlot(o));
            var rewards = Add<RewardItemsController>(o, "Rewards");
            for (var i = 0; i < 4; i++)
                OpenerSlot(rewards.transform).gameObject.SetActive(false);
            Set(opener, "_rewardController", rewards);

            var shopButton = WindowButton("Shop").AddComponent<ShopButtonController>();
            Set(shopButton, "_badge", ShopTexts(Add<BadgeController>(shopButton.transform, "Badge"), "_counter"));

            var daily = Add<ContextHolder>(Gui, "DailyReward");
            daily.ContextType = typeof(DailyRewardContext).FullName;
            daily.CreateContext = true;
            // The window's buttons, bound to the context's commands.
            DailyRewardContext Daily() => (DailyRewardContext)daily.Context;
            Tap(daily.transform, "Claim", () => Daily().ClaimCmd());
            Tap(daily.transform, "Double", () => Daily().DoubleCmd());
            Tap(daily.transform, "Close", () => Daily().CloseWindow());
        }

        static T ShopTexts<T>(T c, params string[] fields) where T : Component
        {
            foreach (var f in fields)
                Set(c, f, f == "_image" ? Add<Image>(c.transform, f) : Add<TextMeshProUGUI>(c.transform, f));
            return c;
        }

        static PackSlot OpenerSlot(Transform parent)
        {
            return ShopTexts(Add<Animator>(parent, "Slot").gameObject.AddComponent<PackSlot>(), "_text", "_image");
        }

        // Coins and boosts show one counter, resources a grid of four cells, a pack a preview of it.
        static void ShopOffer(Transform content, IAPSKU sku)
        {
            var name = sku.ToString();
            if (name.StartsWith("Money") || name.StartsWith("Experience"))
                ShopOffer<OneItemShopOffer>(content, sku, "_counter");
            else if (PackOffers.Contains(sku))
                OfferGrid(ShopOffer<PackItemShopOffer>(content, sku));
            else
                OfferGrid(ShopOffer<ManyItemsShopOffer>(content, sku));
        }

        static T ShopOffer<T>(Transform content, IAPSKU sku, params string[] texts) where T : BasicShopOffer
        {
            var o = ShopTexts(Add<Button>(content, sku.ToString()).gameObject.AddComponent<T>(), texts.Append("_priceText").ToArray());
            Set(o, "sku", sku);
            Set(o, "_icon", Add<Image>(o.transform, "Icon"));
            foreach (var f in new[] { "_titleLocalize", "_descriptionLocalize" })
                Set(o, f, Add<TextMeshProUGUI>(o.transform, f).gameObject.AddComponent<Localize>());
            return o;
        }

        static void OfferGrid(BasicShopOffer o)
        {
            var grid = Add<GridController>(o.transform, "Grid");
            for (var i = 0; i < 4; i++)
                ShopTexts(Add<GridElementController>(grid.transform, "Cell"), "_counter", "_image");
            Set(grid, "_lastElement", grid.Grid[3]);
            var more = ShopTexts(Add<GridElementController>(o.transform, "More"), "_counter", "_image");
            more.gameObject.SetActive(false);
            Set(grid, "_numberedElement", more);
            Set(o, "_gridController", grid);
        }
    }
}
