/*
 * Tests the ad and analytics paths of the running game: the shop's free-video offer with its
 * reward, cooldown and daily limit, when interstitials show for each tag, how ad providers report
 * results, and how analytics events are named and held back without consent. Each test returns at
 * once when Sandbox.Rerun gives true. Event assertions read FirebaseAnalytics.Events, which
 * RecordAnalytics empties.
 */
using System;
using System.Linq;
using Example;
using Firebase.Analytics;
using GoogleMobileAds.Api;
using GoogleMobileAds.Api.Mediation.UnityAds;
using UnityEngine;
using UnityEngine.UI;
using Velnotia.Ads;
using Velnotia.Core;
using Velnotia.Core.Ads;
using Velnotia.Core.Utils;
using Velnotia.Shop;
using Velnotia.Storage;
using Velnotia.UI.Notification;
using Velnotia.UI.Shop.Offers;
using Xunit;
using static Game.Tests.ShopPlay;
using static Game.Tests.Play;

namespace Game.Tests
{
    public class AdsTests
    {
        // The config's Firebase provider records from the start; a test reads only its own events.
        internal static void RecordAnalytics()
        {
            FirebaseAnalytics.Events.Clear();
        }

        static string[] Events => FirebaseAnalytics.Events.Select(e => e.Name).ToArray();

        /// <summary>
        /// Money1 is the free-video offer; the events from program start are cleared before its
        /// button is returned.
        /// </summary>
        static Button Start()
        {
            Program.Start();
            RecordAnalytics();
            return Offer(IAPSKU.Money1).GetComponent<Button>();
        }

        [Fact]
        public void FreeVideoGrantsTheOfferRewardThenCoolsDown()
        {
            if (Sandbox.Rerun()) return;
            var offer = Start();
            var badge = Button(ShopCategory.Best);
            // At start the available video counts on the Best tab and on the main screen's shop button.
            Assert.Equal("1", Label(badge));
            Assert.Equal("4", Label(MenuBadge));
            // The tap opens the offer's dialog with its title and description; Ok watches the
            // video and adds the offer's reward to the starting 100 coins.
            offer.onClick.Invoke();
            Assert.Equal("Coins 1: A bag of coins.", Dialog);
            Ok.onClick.Invoke();
            var coins = RpgData.Coins.Get();
            Assert.Equal(100 + AppModel.GameState.StoreDto.GetItem("Money1").Reward.Coins, coins);
            Assert.Equal(new[] { "shopStartVideo", "shopProceedVideo", "shopPurchaseVideo" }, Events);

            EngineHost.Run(1f);
            // The cooldown is three minutes: one second on, the timer reads 00:02:5x (about 179 s
            // left), and the stored end time lies 170 to 180 epoch seconds ahead.
            Assert.StartsWith("00:02:5", Label(offer, "_timerView"));
            Assert.True(Get<GameObject>(offer.GetComponent<TimedVideoOffer>(), "_timerGO").activeSelf);
            Assert.Equal("0", Label(badge));
            Assert.InRange(LocalStorage.GetDouble("velnotia_timed_action_video") - DateTime.UtcNow.ToEpochSeconds(), 170, 180);
            // Another ad (a shop category tap shows one) grants nothing more.
            Button(ShopCategory.Best).Button.onClick.Invoke();
            Assert.Equal(coins, RpgData.Coins.Get());
            // During the cooldown a tap opens no dialog and logs shopFailVideo_Timer.
            offer.onClick.Invoke();
            Assert.False(NotificationWindowUIController.I.Root.activeSelf);
            Assert.Equal("shopFailVideo_Timer", Events.Last());
        }

        [Fact]
        public void DailyLimitAndFailedVideo()
        {
            if (Sandbox.Rerun()) return;
            var offer = Start();
            // Two claims on an earlier day do not count today.
            PlayerPrefs.SetInt("Money1_day", DateTime.Now.DayOfYear - 1);
            PlayerPrefs.SetInt("Money1_times", 2);
            // This ad fails, so after Ok the dialog shows the failure text, the coins stay at 100
            // and no purchase event follows.
            MyAdsManager.FailNextAd = true;
            offer.onClick.Invoke();
            Ok.onClick.Invoke();
            Assert.Equal("Coins 1: The video is not available. Try later.", Dialog);
            Assert.Equal(100, RpgData.Coins.Get());
            Assert.Equal(new[] { "shopStartVideo", "shopProceedVideo" }, Events);

            // Two claims recorded for today make the offer refuse at once: the limit message shows
            // and no event is logged, so the count stays at 2.
            PlayerPrefs.SetInt("Money1_day", DateTime.Now.DayOfYear);
            PlayerPrefs.SetInt("Money1_times", 2);
            offer.onClick.Invoke();
            Assert.Equal("提示: 今日获取次数已用完", Dialog);
            Assert.Equal(2, Events.Length);
        }

        [Fact]
        public void TheConfigsProviderRecordsFromTheStartAndStaysOnAModelUpdate()
        {
            if (Sandbox.Rerun()) return;
            Program.Start();
            Shop.Open();
            Assert.Equal("shopOpen", Events.Last());
            var provider = Get<object>(AppModel.AnController, "_anProvider");
            // A model update must keep the same provider object, read through the private
            // _anProvider field.
            AppModel.OnModelUpdated();
            Assert.Same(provider, Get<object>(AppModel.AnController, "_anProvider"));
        }

        [Fact]
        public void AListedTagShowsItsInterstitialAtItsTimeAnUnlistedOneNever()
        {
            if (Sandbox.Rerun()) return;
            Program.Start();
            var call = 0;
            var shows = new System.Collections.Generic.List<int>();
            MyAdsManager.Instance.SetCallback((type, shown) => shows.Add(call));
            for (call = 1; call <= 16; call++)
            {
                AppModel.AdController.ShowInterstitial(AdTags.SettingsOpen);
                AppModel.AdController.ShowInterstitial(AdTags.InventoryOpen);
            }
            // Only rounds 8 and 16 show, once each: one tag shows on every eighth call and the
            // other never, since both showing would add two entries per round.
            Assert.Equal(new[] { 8, 16 }, shows);
        }

        [Fact]
        public void ProvidersReportAndNameAsWritten()
        {
            if (Sandbox.Rerun()) return;
            Program.Start();
            var results = new System.Collections.Generic.List<string>();
            // Each call adds "ok" on success or its failure reason, so the expected list checks
            // both outcome and order across the providers.
            new DummyAdsProvider().ShowRewardedVideo("x", () => results.Add("ok"), results.Add);

            var admob = new AdmobAdsProvider();
            admob.Init();
            Assert.Equal("YOUR_ADMOB_APP_ID", MobileAds.AppId);
            admob.ShowRewardedVideo("x", () => results.Add("ok"), results.Add);
            RewardBasedVideoAd.SkipNextReward = RewardBasedVideoAd.NoFill = true;
            admob.ShowRewardedVideo("x", () => results.Add("ok"), results.Add);
            admob.ShowRewardedVideo("x", () => results.Add("ok"), results.Add);
            EngineHost.Step();
            Assert.Equal(new[] { "ok", "_NotLoaded", "ok", "_Close" }, results);

            RecordAnalytics();
            // A failed purchase logs a general and a per-item event; retry names are checked as
            // spelled, and the cross-promo name loses its spaces, has other symbols turned into
            // underscores and is cut short: "Spring Sale (2-for-1) and ..." becomes
            // SpringSale_2_for_1_.
            AppModel.AnController.FailedBuyShopItem("Gem", "_Cancel");
            AppModel.AnController.CraftItem("Axe", true);
            AppModel.AnController.RetryBuyShopItem("Gem");
            AppModel.AnController.CrossPromoShown("Spring Sale (2-for-1) and a very long campaign name");
            Assert.Equal(new[] { "shopFail_Cancel", "shopFailGem_Cancel", "craftL_Axe", "shopRerty", "shopRertyGem", "CrossPromoshown:SpringSale_2_for_1_" }, Events);

            // Without consent no event is logged and Unity Ads gets GDPR consent false; granting
            // consent again lets events through.
            RpgData.Consent.Set(false);
            AppModel.AnController.TutorialSkip();
            Assert.Empty(Events);
            Assert.False(UnityAds.GdprConsent);
            RpgData.Consent.Set(true);
            AppModel.AnController.TutorialSkip();
            Assert.Equal(new[] { "TutorialSkip" }, Events);
        }
    }
}
