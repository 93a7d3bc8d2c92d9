/*
 * Checks the daily reward window: which day is current, claiming, doubling through a rewarded
 * video, and when the window stays shut. The state lives in LocalStorage as the last claim time in
 * ticks and the last claimed index. Start writes both before starting the program, so the window
 * reads them at launch. The window is found through its ContextHolder, and Tap presses buttons
 * under that holder.
 */
using System;
using System.Linq;
using Assets.Scripts.MVVM.Contexts;
using Example;
using Slash.Unity.DataBind.Core.Presentation;
using UnityEngine;
using Velnotia.Shop;
using Velnotia.Storage;
using Xunit;

namespace Game.Tests
{
    public class DailyRewardTests
    {
        // The start, with lastIndex claimed daysAgo.
        static DailyRewardContext Start(double daysAgo = -1, int lastIndex = -1, bool tutorialDone = true)
        {
            RpgData.ShowTutorial = !tutorialDone;
            // The default negative daysAgo writes nothing, which gives a first launch with no
            // claim record.
            if (daysAgo >= 0)
            {
                // Stores the claim as local-time ticks daysAgo before now; 0.1 falls earlier the
                // same day.
                LocalStorage.SetLong("lastDailyRewardClaimTime", DateTime.Now.AddDays(-daysAgo).Ticks);
                LocalStorage.SetInt("lastDailyIndex", lastIndex);
            }
            // Single throws unless exactly one holder, inactive ones included, carries the daily
            // context.
            _window = Program.Start().Root.GetComponentsInChildren<ContextHolder>(true).Single(h => h.Context is DailyRewardContext);
            var daily = (DailyRewardContext)_window.Context;
            // The window opens between 0.9 and 1.1 seconds after start: still shut at 0.9, and
            // open for the caller after 0.2 more.
            EngineHost.Run(0.9f);
            Assert.False(daily.IsOpened);
            EngineHost.Run(0.2f);
            return daily;
        }

        /// <summary>
        /// Set by Start for Tap to use, and shared by every test in the class.
        /// </summary>
        static ContextHolder _window;

        static void Tap(string button) => Play.Press(_window.gameObject, button);

        /// <summary>
        /// Name and count of the newest inbox entry, for example Log x10.
        /// </summary>
        static string Last => ShopController.I.InboxItems.Last().ItemName + " x" + ShopController.I.InboxItems.Last().ItemCount;

        [Fact]
        public void ClaimGrantsTheDayRewardToTheInboxOnce()
        {
            if (Sandbox.Rerun()) return;
            var daily = Start();
            Assert.True(daily.IsOpened);
            Assert.True(daily.RewardItems[0].IsCurrent);
            var count = ShopController.I.InboxItems.Count;
            // A claim while the double's video still plays: the video's end grants nothing more.
            MyAdsManager.HoldNextAd = true;
            Tap("Double");
            Tap("Claim");
            MyAdsManager.FinishHeldAd();
            Assert.Equal("Log x10", Last);
            Assert.Equal(0, LocalStorage.GetInt("lastDailyIndex"));
            // The stored claim time is now, to within one second of ticks.
            Assert.InRange(DateTime.Now.Ticks - LocalStorage.GetLong("lastDailyRewardClaimTime"), 0, TimeSpan.TicksPerSecond);
            // A claim or double after a claim adds nothing, so the inbox grew by exactly one.
            Tap("Claim");
            Tap("Double");
            Assert.Equal(count + 1, ShopController.I.InboxItems.Count);
            // The window closes by itself within 2.1 seconds after the claim.
            EngineHost.Run(2.1f);
            Assert.False(daily.IsOpened);
        }

        [Fact]
        public void NextDayContinuesAndDoublesAfterAFailedVideo()
        {
            if (Sandbox.Rerun()) return;
            // Day 0 was claimed a day ago, so day 1 is current.
            var daily = Start(1, 0);
            Assert.Equal(new[] { true, false }, daily.RewardItems.Take(2).Select(r => r.IsClaimed));
            Assert.True(daily.RewardItems[1].IsCurrent);
            MyAdsManager.FailNextAd = true;
            Tap("Double");
            Assert.True(daily.ShowError);
            // The error flag stays up for 2.4 seconds and is gone by 2.6.
            EngineHost.Run(2.4f);
            Assert.True(daily.ShowError);
            EngineHost.Run(0.2f);
            Assert.False(daily.ShowError);
            // A successful double grants twice day 1's count, Stone x20, and the item's label
            // shows x20.
            Tap("Double");
            Assert.Equal("Stone x20", Last);
            Assert.Equal("x20", daily.RewardItems[1].Count);
            Assert.Equal(1, LocalStorage.GetInt("lastDailyIndex"));
            Tap("Close");
            Assert.False(daily.IsOpened);
        }

        [Fact]
        public void StreakRestartsAfterAGapOrTheLastDayAndNoWindowTheSameDayOrInTheTutorial()
        {
            // Each case runs in a new data directory, so stored claim state never carries over
            // between them.
            foreach (var run in new[] { nameof(Gap), nameof(LastDay), nameof(SameDay), nameof(Tutorial) })
                Sandbox.Run(GetType(), run, Sandbox.NewDataDir());
        }

        /// <summary>
        /// Two days after claiming index 3 the streak is broken, and index 6 claimed yesterday was
        /// the last day, so both start again at day 0.
        /// </summary>
        static void Gap() => Assert.True(Start(2, 3).RewardItems[0].IsCurrent);
        static void LastDay() => Assert.True(Start(1, 6).RewardItems[0].IsCurrent);
        static void SameDay() => Assert.False(Start(0.1, 0).IsOpened);
        static void Tutorial() => Assert.False(Start(tutorialDone: false).IsOpened);
    }
}
