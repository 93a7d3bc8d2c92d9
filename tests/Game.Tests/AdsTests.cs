using System;
using System.Linq;
using Example;
using Firebase.Analytics;
using GoogleMobileAds.Api;
using GoogleMobileAds.Api.Mediation.UnityAds;
using UnityEngine;
using UnityEngine.UI;
using Velnotia.Ads;
using Velnotia.Analytics;
using Velnotia.Core;
using Velnotia.Core.Analytics;
using Velnotia.Core.Utils;
using Velnotia.Shop;
using Velnotia.Storage;
using Velnotia.UI.Notification;
using Velnotia.UI.Shop.Offers;
using Xunit;
using static Game.Tests.ShopScene;
using static Game.Tests.Play;

namespace Game.Tests
{
    public class AdsTests
    {
        // The program keeps the dummy analytics provider; the Firebase one is put in its place so
        // the event names can be read.
        internal static void RecordAnalytics()
        {
            var provider = new FirebaseProvider();
            provider.Init();
            typeof(AnalyticsController).GetField("_anProvider", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .SetValue(AppModel.AnController, provider);
        }

        static Button Ok => Get<Button>(NotificationWindowUIController.I, "_okButton");

        static string[] Events => FirebaseAnalytics.Events.Select(e => e.Name).ToArray();

        static (ShopScene, Button) Start()
        {
            var x = ShopScene.Start();
            RecordAnalytics();
            return (x, x.Offers[IAPSKU.Money1].GetComponent<Button>());
        }

        [Fact]
        public void FreeVideoGrantsTheOfferRewardThenCoolsDown()
        {
            if (Sandbox.Rerun()) return;
            var (x, offer) = Start();
            var badge = x.Button(ShopCategory.Best);
            var before = int.Parse(Label(badge));
            offer.onClick.Invoke();
            Assert.Equal("Coins 1: A bag of coins.", Dialog);
            Ok.onClick.Invoke();
            var coins = RpgData.Coins.Get();
            Assert.Equal(100 + AppModel.GameState.StoreDto.GetItem("Money1").Reward.Coins, coins);
            Assert.Equal(new[] { "shopStartVideo", "shopProceedVideo", "shopPurchaseVideo" }, Events);

            EngineHost.Run(1f);
            Assert.StartsWith("00:02:5", Label(offer, "_timerView"));
            Assert.True(Get<GameObject>(offer.GetComponent<TimedVideoOffer>(), "_timerGO").activeSelf);
            Assert.Equal((before - 1).ToString(), Label(badge));
            Assert.InRange(LocalStorage.GetDouble("velnotia_timed_action_video") - DateTime.UtcNow.ToEpochSeconds(), 170, 180);
            // Another ad (a shop category tap shows one) grants nothing more.
            x.Button(ShopCategory.Best).Button.onClick.Invoke();
            Assert.Equal(coins, RpgData.Coins.Get());
            offer.onClick.Invoke();
            Assert.False(NotificationWindowUIController.I.Root.activeSelf);
            Assert.Equal("shopFailVideo_Timer", Events.Last());
        }

        [Fact]
        public void DailyLimitAndFailedVideo()
        {
            if (Sandbox.Rerun()) return;
            var (x, offer) = Start();
            // Two claims on an earlier day do not count today.
            PlayerPrefs.SetInt("Money1_day", DateTime.Now.DayOfYear - 1);
            PlayerPrefs.SetInt("Money1_times", 2);
            MyAdsManager.FailNextAd = true;
            offer.onClick.Invoke();
            Ok.onClick.Invoke();
            Assert.Equal("Coins 1: The video is not available. Try later.", Dialog);
            Assert.Equal(100, RpgData.Coins.Get());
            Assert.Equal(new[] { "shopStartVideo", "shopProceedVideo" }, Events);

            PlayerPrefs.SetInt("Money1_day", DateTime.Now.DayOfYear);
            PlayerPrefs.SetInt("Money1_times", 2);
            offer.onClick.Invoke();
            Assert.Equal("提示: 今日获取次数已用完", Dialog);
            Assert.Equal(2, Events.Length);
        }

        [Fact]
        public void ProvidersReportAndNameAsWritten()
        {
            if (Sandbox.Rerun()) return;
            GameScene.Build();
            EngineHost.Run(0.1f);
            var results = new System.Collections.Generic.List<string>();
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
            AppModel.AnController.FailedBuyShopItem("Gem", "_Cancel");
            AppModel.AnController.CraftItem("Axe", true);
            AppModel.AnController.RetryBuyShopItem("Gem");
            AppModel.AnController.CrossPromoShown("Spring Sale (2-for-1) and a very long campaign name");
            Assert.Equal(new[] { "shopFail_Cancel", "shopFailGem_Cancel", "craftL_Axe", "shopRerty", "shopRertyGem", "CrossPromoshown:SpringSale_2_for_1_" }, Events);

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
