/*
 * Plays the shop in the started scene: coin and badge counters, category switching, offer cards,
 * purchases that fail until Billing.Pays is set, and an offer whose icon the item database lacks.
 * ShopPlay gathers the lookups the tests share and is imported statically alongside Play. It finds
 * UI parts by field or object name, including inactive ones. Each test returns at once when
 * Sandbox.Rerun() is true.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Velnotia.Core;
using Velnotia.Core.Utils;
using Velnotia.Shop;
using Velnotia.Storage;
using Velnotia.UI;
using Velnotia.UI.Notification;
using Velnotia.UI.Shop;
using Velnotia.UI.Shop.Offers;
using Xunit;
using static Game.Tests.ShopPlay;
using static Game.Tests.Play;

namespace Game.Tests
{
    // The shop as the player sees it in the started scene.
    public static class ShopPlay
    {
        /// <summary>
        /// A fixed order that the alpha arrays below follow: Best, Money, Inbox.
        /// </summary>
        public static readonly ShopCategory[] Categories = { ShopCategory.Best, ShopCategory.Money, ShopCategory.Inbox };
        public static ShopUIController Shop => ShopUIController.I;
        public static CategoryContent Content(ShopCategory c) => Shop.ShopMainUiContainerController.GetContent(c);
        /// <summary>
        /// Returns the first offer, inactive ones included, whose private sku field equals the
        /// given SKU. First throws when none matches.
        /// </summary>
        public static BasicShopOffer Offer(IAPSKU sku) => Shop.GetComponentsInChildren<BasicShopOffer>(true).First(o => Get<IAPSKU>(o, "sku") == sku);
        public static InboxItemUIController Inbox => Shop.GetComponentInChildren<InboxItemUIController>(true);
        public static TextMeshProUGUI InboxEmpty => Get<TextMeshProUGUI>(Inbox, "_inboxEmptyLabel");
        public static BadgeController MenuBadge => Get<BadgeController>(Object.FindObjectOfType<ShopButtonController>(), "_badge");

        public static NavigationCategoryItem Button(ShopCategory c) => Shop.ShopNavigationUiController.GetButton(c);
        /// <summary>
        /// Matches TextMeshProUGUI children by object name, and First throws when no child has that
        /// name.
        /// </summary>
        public static TextMeshProUGUI Text(Component c, string name) => c.GetComponentsInChildren<TextMeshProUGUI>(true).First(x => x.name == name);
        public static string Label(Component c, string name = "_counter") => Text(c, name).text;
        public static Button Ok => Get<Button>(NotificationWindowUIController.I, "_okButton");
        public static void Tap(object c, string field = "_button") => Get<Button>(c, field).onClick.Invoke();
        public static List<InboxItemView> Rows => Inbox.GetComponentsInChildren<InboxItemView>(true).ToList();
        /// <summary>
        /// Joins the notification window's title and description as "Title: Description", the form
        /// the purchase checks match against.
        /// </summary>
        public static string Dialog => Label(NotificationWindowUIController.I, "Title") + ": " + Label(NotificationWindowUIController.I, "Description");
    }

    public class ShopTests
    {
        [Fact]
        public void ShopScreenShowsCoinsCategoriesBadgesAndOffers()
        {
            if (Sandbox.Rerun()) return;
            Example.Program.Start();
            // The shop starts at 100 coins, and setting 130 updates the label at once.
            Assert.Equal("100", Label(Shop, "_coins"));
            RpgData.Coins.Set(130);
            Assert.Equal("130", Label(Shop, "_coins"));
            var best = int.Parse(Label(Button(ShopCategory.Best)));
            // At start the menu badge is the Best counter plus 3. After the inbox is opened it
            // equals the Best count alone, so the 3 came from the inbox.
            Assert.Equal(3 + best + "", Label(MenuBadge));

            Tap(Shop, "_topCoinsButton");
            // The top coins button shows only the Money category; an alpha of 1 marks the shown
            // category.
            Assert.Equal(new[] { 0f, 1f, 0f }, Categories.Select(c => Content(c).CanvasGroup.alpha));
            Shop.Open(ShopCategory.Inbox);
            Assert.True(Shop.Root.activeSelf);
            Assert.Equal(new[] { 0f, 0f, 1f }, Categories.Select(c => Content(c).CanvasGroup.alpha));
            Assert.Equal(0, ShopController.I.GetNewItemsAmount(ShopCategory.Inbox));
            Assert.Equal(best + "", Label(MenuBadge));
            // One new inbox item makes the inbox button read 1 and raises the badge by one.
            ShopController.I.AddToInbox("Stone", 2, "");
            Assert.Equal("1", Label(Button(ShopCategory.Inbox)));
            Assert.Equal(1 + best + "", Label(MenuBadge));
            // The Money button under the inventory root opens the same Money category.
            Press(InventoryUIController.I.Root, "Money");
            Assert.Equal(new[] { 0f, 1f, 0f }, Categories.Select(c => Content(c).CanvasGroup.alpha));

            var money = Offer(IAPSKU.Money2);
            Assert.Equal("250", Label(money));
            Assert.Equal("Coin", Get<Image>(money, "_icon").sprite.name);
            Assert.Equal("Coins 2", Label(money, "_titleLocalize"));
            Assert.Equal("2", Label(Offer(IAPSKU.Experience1)));
            // Money5's card exists but is hidden.
            Assert.False(Offer(IAPSKU.Money5).gameObject.activeSelf);
            Assert.Equal(new[] { "20", "20", "1", "1" }, Get<GridController>(Offer(IAPSKU.Best2), "_gridController").Grid.Select(g => Label(g)));
            var cells = Get<GridController>(Offer(IAPSKU.Building1), "_gridController").Grid;
            // Building1 fills only its first cell. The empty cells get a black tint with an alpha
            // of 55 out of 255.
            Assert.Equal(new[] { "10", "", "", "" }, cells.Select(g => Label(g)));
            Assert.Equal((Color)new Color32(0, 0, 0, 55), Get<Image>(cells[3], "_image").color);
            Assert.Equal("+7", Label(Offer(IAPSKU.Best1).GetComponentsInChildren<GridElementController>(true).Last()));
        }

        [Fact]
        public void PurchaseFailsUnpaidThenRetryPaysAndGrants()
        {
            if (Sandbox.Rerun()) return;
            Example.Program.Start();
            var shown = new List<bool>();
            // Records, at each purchase start, whether the busy overlay is showing.
            AppModel.Store.OnProductPurchaseStart += () => shown.Add(Get<GameObject>(Shop, "_purchaseProcess").activeSelf);
            var window = NotificationWindowUIController.I;
            Buy(IAPSKU.Money2);
            // Cancel and then close on the confirmation dialog both back out without starting a
            // purchase, so nothing is recorded.
            Tap(window, "_cancelButton");
            Buy(IAPSKU.Money2);
            Tap(window, "_closeButton");
            Assert.False(window.Root.activeSelf);
            Assert.Empty(shown);
            Buy(IAPSKU.Money2);
            // The third try shows the offer's title and description for confirmation, and OK
            // starts the purchase with the overlay on.
            Assert.Equal("Coins 2: A bag of coins.", Dialog);
            Ok.onClick.Invoke();
            Assert.Equal(new[] { true }, shown);
            Assert.False(Get<GameObject>(Shop, "_purchaseProcess").activeSelf);
            // The failed purchase hides the overlay and leaves the coins at 100.
            Assert.StartsWith("Purchase failed: ", Dialog);
            Assert.Equal(100, RpgData.Coins.Get());

            Billing.Pays = true;
            // With Billing.Pays set, OK on the failure dialog retries. That gives a second
            // purchase start and 100 + 250 = 350 coins.
            Ok.onClick.Invoke();
            Assert.Equal(2, shown.Count);
            Assert.Equal(350, RpgData.Coins.Get());
            Assert.EndsWith(": You got 250 coins.", Dialog);

            Buy(IAPSKU.Experience1);
            Ok.onClick.Invoke();
            Assert.Equal(2f, RpgData.BoostFactor.Get());
            // The boost of 2 lasts 24 hours from now, allowing up to 0.1 hour less for the time
            // the test itself takes.
            Assert.InRange((RpgData.XpBoostExpiredDate - System.DateTime.UtcNow).TotalHours, 23.9, 24);
            Assert.EndsWith(": XP x2 for 1 d 0 h 0 min.", Dialog);

            Buy(IAPSKU.Best2);
            // Skip(3) passes over the three starting inbox items, so the four item rewards of
            // Best2 follow in order, each tagged with its SKU.
            Assert.Equal(new[] { "CookedMeat", "WaterBottle", "Cleaver", "Backpack" }, ShopController.I.InboxItems.Skip(3).Select(i => i.ItemName));
            Assert.All(ShopController.I.InboxItems.Skip(3), i => Assert.Equal("Best2", i.GameSku));
            Assert.EndsWith(": Your items are in the inbox.", Dialog);
        }

        // A config whose store entry names an icon the item database lacks.
        [Fact]
        public void AnOfferWithAnUnknownIconStillShowsItsTexts()
        {
            if (Sandbox.Rerun()) return;
            // The game's own GameState resource is edited and then written, encrypted, to the
            // model file under the persistent data path before the start.
            var state = JObject.Parse(Resources.Load<TextAsset>("GameState").text);
            state["StoreDto"]["Items"].First(i => (string)i["GameSku"] == "Money2")["IconName"] = "Gem";
            FileUtils.EncryptStringToFile(state.ToString(), Application.persistentDataPath + "/model");
            Example.Program.Start();
            var money = Offer(IAPSKU.Money2);
            Assert.Equal("250", Label(money));
            Assert.Equal("Coins 2", Label(money, "_titleLocalize"));
        }

        /// <summary>
        /// Clicks the Button on the offer card's own object.
        /// </summary>
        static void Buy(IAPSKU sku) => Offer(sku).GetComponent<Button>().onClick.Invoke();
    }
}
