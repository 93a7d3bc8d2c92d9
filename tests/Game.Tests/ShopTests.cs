using System.Collections.Generic;
using System.Linq;
using Example;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Velnotia.Core;
using Velnotia.Shop;
using Velnotia.Storage;
using Velnotia.UI;
using Velnotia.UI.Notification;
using Velnotia.UI.Shop;
using Velnotia.UI.Shop.Offers;
using Velnotia.UI.Shop.Pack;
using Xunit;
using static Example.GameScene;
using static Game.Tests.ShopScene;
using static Game.Tests.Play;

namespace Game.Tests
{
    // The shop window, its categories and offers, the inbox list, the pack opener and the menu's
    // shop button, as the scene holds them; then the start.
    public class ShopScene
    {
        public static readonly ShopCategory[] Categories = { ShopCategory.Best, ShopCategory.Money, ShopCategory.Inbox };
        public ShopUIController Shop;
        public Dictionary<ShopCategory, CategoryContent> Contents = new Dictionary<ShopCategory, CategoryContent>();
        public Dictionary<IAPSKU, BasicShopOffer> Offers = new Dictionary<IAPSKU, BasicShopOffer>();
        public InboxItemUIController Inbox;
        public TextMeshProUGUI InboxEmpty;
        public PackOpenerUIController Opener;
        public BadgeController MenuBadge;

        public static ShopScene Start()
        {
            var x = new ShopScene();
            GameScene.Build(x.Add);
            AppModel.Init();
            EngineHost.LoadScene("Game");
            EngineHost.Run(1f);
            return x;
        }

        public NavigationCategoryItem Button(ShopCategory c) => Shop.ShopNavigationUiController.GetButton(c);
        public static TextMeshProUGUI Text(Component c, string name) => c.GetComponentsInChildren<TextMeshProUGUI>(true).First(x => x.name == name);
        public static string Label(Component c, string name = "_counter") => Text(c, name).text;
        public static Button Ok => Get<Button>(NotificationWindowUIController.I, "_okButton");
        public static void Tap(object c, string field = "_button") => Get<Button>(c, field).onClick.Invoke();
        public List<InboxItemView> Rows => Inbox.GetComponentsInChildren<InboxItemView>(true).ToList();
        public static string Dialog => Label(NotificationWindowUIController.I, "Title") + ": " + Label(NotificationWindowUIController.I, "Description");

        static T Texts<T>(T c, params string[] fields) where T : Component
        {
            foreach (var f in fields)
                Set(c, f, f == "_image" ? Add<Image>(c.transform, f) : Add<TextMeshProUGUI>(c.transform, f));
            return c;
        }

        static PackSlot Slot(Transform parent) => Texts(Add<Animator>(parent, "Slot").gameObject.AddComponent<PackSlot>(), "_text", "_image");

        T Offer<T>(ShopCategory c, IAPSKU sku, params string[] texts) where T : BasicShopOffer
        {
            var o = Texts(Add<Button>(Contents[c].transform, sku.ToString()).gameObject.AddComponent<T>(), texts.Append("_priceText").ToArray());
            Set(o, "sku", sku);
            Set(o, "_icon", Add<Image>(o.transform, "Icon"));
            foreach (var f in new[] { "_titleLocalize", "_descriptionLocalize" })
                Set(o, f, Add<TextMeshProUGUI>(o.transform, f).gameObject.AddComponent<Localize>());
            return (T)(Offers[sku] = o);
        }

        void Grid(BasicShopOffer o)
        {
            var grid = Add<GridController>(o.transform, "Grid");
            for (var i = 0; i < 4; i++)
                Texts(Add<GridElementController>(grid.transform, "Cell"), "_counter", "_image");
            Set(grid, "_lastElement", grid.Grid[3]);
            var more = Texts(Add<GridElementController>(o.transform, "More"), "_counter", "_image");
            more.gameObject.SetActive(false);
            Set(grid, "_numberedElement", more);
            Set(o, "_gridController", grid);
        }

        void Add(GameScene s)
        {
            var prefabs = Child(s.Root.transform, "Prefabs");
            prefabs.SetActive(false);
            var row = Texts(Add<InboxItemView>(prefabs.transform, "InboxRow"), "_count", "_description");
            Set(row, "_icon", Add<Image>(row.transform, "Icon"));
            Set(row, "_inventoryFull", Add<Animator>(row.transform, "Full").gameObject);
            var take = Add<Button>(row.transform, "Take");
            Set(row, "_button", take);
            Set(row, "_buttonLocalize", Add<TextMeshProUGUI>(take.transform, "Label").gameObject.AddComponent<Localize>());

            // Navigation and contents sit beside the window's Root: their Starts must run at load.
            Shop = Texts(Window<ShopUIController>(s.Gui, "Shop"), "_coins");
            var t = Shop.transform;
            Set(Shop, "_purchaseProcess", Child(t, "Process"));
            Set(Shop, "_topCoinsButton", Add<Button>(t, "TopCoins"));
            var nav = Add<ShopNavigationUIController>(t, "Navigation");
            Set(nav, "_higlighter", Child(nav.transform, "Highlighter"));
            var main = Add<ScrollRect>(t, "Main").gameObject.AddComponent<ShopMainUIContainerController>();
            foreach (var c in Categories)
            {
                var b = Add<Button>(nav.transform, c.ToString()).gameObject.AddComponent<NavigationCategoryItem>();
                Set(b, "_category", c);
                Set(b, "_badgeController", Texts(Add<BadgeController>(b.transform, "Badge"), "_counter"));
                Contents[c] = Add<CanvasGroup>(main.transform, c.ToString()).gameObject.AddComponent<CategoryContent>();
                Set(Contents[c], "_category", c);
                if (c == ShopCategory.Best)
                    b.gameObject.AddComponent<BestItemCategoryItemViewDecorator>();
            }
            var video = Offer<TimedVideoOffer>(ShopCategory.Best, IAPSKU.Money1, "_timerView");
            Set(video, "_id", "video");
            Set(video, "_priceGO", Child(video.transform, "PriceGO"));
            Set(video, "_timerGO", Child(video.transform, "TimerGO"));
            Grid(Offer<PackItemShopOffer>(ShopCategory.Best, IAPSKU.Best1));
            Grid(Offer<ManyItemsShopOffer>(ShopCategory.Best, IAPSKU.Best2));
            Grid(Offer<ManyItemsShopOffer>(ShopCategory.Best, IAPSKU.Building1));
            foreach (var sku in new[] { IAPSKU.Experience1, IAPSKU.Money2, IAPSKU.Money5 })
                Offer<OneItemShopOffer>(ShopCategory.Money, sku, "_counter");
            Inbox = Add<InboxItemUIController>(Contents[ShopCategory.Inbox].transform, "InboxList");
            Set(Inbox, "_inboxItemPrefab", row.gameObject);
            Set(Inbox, "_inboxEmptyLabel", InboxEmpty = Add<TextMeshProUGUI>(Contents[ShopCategory.Inbox].transform, "Empty"));

            Opener = Texts(Window<PackOpenerUIController>(s.Gui, "PackOpener"), "_title", "_description", "_counter", "_image");
            var o = Opener.transform;
            Set(Opener, "_openButton", Add<Button>(o, "Open"));
            Set(Opener, "_buyButton", Add<Button>(o, "Buy"));
            var common = Child(o, "Common");
            for (var i = 0; i < 3; i++)
                Slot(common.transform);
            Set(Opener, "_commonParent", common);
            foreach (var f in new[] { "_rareSlot", "_veryRareSlot", "_extremelyRareSlot" })
                Set(Opener, f, Slot(o));
            var rewards = Add<RewardItemsController>(o, "Rewards");
            for (var i = 0; i < 4; i++)
                Slot(rewards.transform).gameObject.SetActive(false);
            Set(Opener, "_rewardController", rewards);

            Set(Add<ShopButtonController>(s.Gui, "ShopButton"), "_badge", MenuBadge = Texts(Add<BadgeController>(s.Gui, "Badge"), "_counter"));
        }
    }

    public class ShopTests
    {
        [Fact]
        public void ShopScreenShowsCoinsCategoriesBadgesAndOffers()
        {
            if (Sandbox.Rerun()) return;
            var x = ShopScene.Start();
            Assert.Equal("100", Label(x.Shop, "_coins"));
            RpgData.Coins.Set(130);
            Assert.Equal("130", Label(x.Shop, "_coins"));
            var best = int.Parse(Label(x.Button(ShopCategory.Best)));
            Assert.Equal(3 + best + "", Label(x.MenuBadge));

            Tap(x.Shop, "_topCoinsButton");
            Assert.Equal(new[] { 0f, 1f, 0f }, Categories.Select(c => x.Contents[c].CanvasGroup.alpha));
            x.Shop.Open(ShopCategory.Inbox);
            Assert.True(x.Shop.Root.activeSelf);
            Assert.Equal(new[] { 0f, 0f, 1f }, Categories.Select(c => x.Contents[c].CanvasGroup.alpha));
            Assert.Equal(0, ShopController.I.GetNewItemsAmount(ShopCategory.Inbox));
            Assert.Equal(best + "", Label(x.MenuBadge));
            ShopController.I.AddToInbox("Stone", 2, "");
            Assert.Equal("1", Label(x.Button(ShopCategory.Inbox)));
            Assert.Equal(1 + best + "", Label(x.MenuBadge));

            var money = x.Offers[IAPSKU.Money2];
            Assert.Equal("250", Label(money));
            Assert.Equal("Coin", Get<Image>(money, "_icon").sprite.name);
            Assert.Equal("Coins 2", Label(money, "_titleLocalize"));
            Assert.Equal("2", Label(x.Offers[IAPSKU.Experience1]));
            Assert.False(x.Offers[IAPSKU.Money5].gameObject.activeSelf);
            Assert.Equal(new[] { "20", "20", "1", "1" }, Get<GridController>(x.Offers[IAPSKU.Best2], "_gridController").Grid.Select(g => Label(g)));
            var cells = Get<GridController>(x.Offers[IAPSKU.Building1], "_gridController").Grid;
            Assert.Equal(new[] { "10", "", "", "" }, cells.Select(g => Label(g)));
            Assert.Equal((Color)new Color32(0, 0, 0, 55), Get<Image>(cells[3], "_image").color);
            Assert.Equal("+6", Label(x.Offers[IAPSKU.Best1].GetComponentsInChildren<GridElementController>(true).Last()));
        }

        [Fact]
        public void PurchaseFailsUnpaidThenRetryPaysAndGrants()
        {
            if (Sandbox.Rerun()) return;
            var x = ShopScene.Start();
            var shown = new List<bool>();
            AppModel.Store.OnProductPurchaseStart += () => shown.Add(Get<GameObject>(x.Shop, "_purchaseProcess").activeSelf);
            var window = NotificationWindowUIController.I;
            Buy(x, IAPSKU.Money2);
            Tap(window, "_cancelButton");
            Buy(x, IAPSKU.Money2);
            Tap(window, "_closeButton");
            Assert.False(window.Root.activeSelf);
            Assert.Empty(shown);
            Buy(x, IAPSKU.Money2);
            Assert.Equal("Coins 2: A bag of coins.", Dialog);
            Ok.onClick.Invoke();
            Assert.Equal(new[] { true }, shown);
            Assert.False(Get<GameObject>(x.Shop, "_purchaseProcess").activeSelf);
            Assert.StartsWith("Purchase failed: ", Dialog);
            Assert.Equal(100, RpgData.Coins.Get());

            Billing.Pays = true;
            Ok.onClick.Invoke();
            Assert.Equal(2, shown.Count);
            Assert.Equal(350, RpgData.Coins.Get());
            Assert.EndsWith(": You got 250 coins.", Dialog);

            Buy(x, IAPSKU.Experience1);
            Ok.onClick.Invoke();
            Assert.Equal(2f, RpgData.BoostFactor.Get());
            Assert.InRange((RpgData.XpBoostExpiredDate - System.DateTime.UtcNow).TotalHours, 23.9, 24);
            Assert.EndsWith(": XP x2 for 1 d 0 h 0 min.", Dialog);

            Buy(x, IAPSKU.Best2);
            Assert.Equal(new[] { "CookedMeat", "WaterBottle", "Cleaver", "Backpack" }, ShopController.I.InboxItems.Skip(3).Select(i => i.ItemName));
            Assert.All(ShopController.I.InboxItems.Skip(3), i => Assert.Equal("Best2", i.GameSku));
            Assert.EndsWith(": Your items are in the inbox.", Dialog);
        }

        static void Buy(ShopScene x, IAPSKU sku) => x.Offers[sku].GetComponent<Button>().onClick.Invoke();
    }
}
