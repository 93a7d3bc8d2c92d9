/*
 * Drives a data-bound daily reward window. The constructor builds one RewardItemContext per reward
 * in the DailyRewardData resource. Unless the tutorial is showing, it also schedules a check two
 * seconds later that compares the stored last claim time and index with now; if a reward is due,
 * that check marks earlier days claimed, flags today's slot and opens the window. Both a plain
 * claim and a successful rewarded video, which doubles the count, end in ItemClaimed. ItemClaimed
 * saves the time and index, raises OnDailyRewardClaimed and closes the window two seconds later.
 */
namespace Assets.Scripts.MVVM.Contexts
{
    using static Velnotia.Core.AppModel;
    using Velnotia.Core.Ads;
    using Velnotia.Storage;
    using DailyReward;
    using MEC;
    using Slash.Unity.DataBind.Core.Data;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using Sirenix.OdinInspector;
    using UnityEngine;
    using UnityLogger;

    public class DailyRewardContext : Context
    {
        private static ILog Log = LogManager.GetLogger("DailyRewardContext");

        private readonly Property<bool> showErrorProperty = new Property<bool>();

        private readonly Property<bool> isEnabledProperty = new Property<bool>();

        /// <summary>
        /// Open state the view animates on; closing clears only this, so the close can play out
        /// before IsEnabled is cleared in OnAnimOver.
        /// </summary>
        private readonly Property<bool> isOpenedProperty = new Property<bool>();

        /// <summary>
        /// One entry per configured reward in the same order, so index i is day i + 1 and matches
        /// _items.
        /// </summary>
        private readonly Property<Collection<RewardItemContext>> rewardItemsProperty =
            new Property<Collection<RewardItemContext>>(new Collection<RewardItemContext>());

        /// <summary>
        /// Static event raised once per claim with the reward Id and the final count, doubled on
        /// the video path.
        /// </summary>
        public static Action<string, int> OnDailyRewardClaimed;

        private int _currentIndex;

        /// <summary>
        /// True only from a due check until the first claim; it guards every claim path so one
        /// reward is granted per check.
        /// </summary>
        private bool _isActive;

        private readonly List<DailyRewardItem> _items;

        private bool _doubled;

        /// <summary>
        /// Kept so a new failure restarts the hide timer instead of an older timer hiding the
        /// message early.
        /// </summary>
        private CoroutineHandle _errorMsgRoutineHandle;


        public DailyRewardContext()
        {
            _items = GetRewardItems();
            for (int i = 0; i < _items.Count; i++)
            {
                var item = _items[i];
                RewardItems.Add(new RewardItemContext()
                {
                    Count = string.Format("x{0}", item.Count),
                    DayKey = string.Format("Day{0}", i + 1),
                    Icon = item.Icon,
                    Id = item.Id
                });
            }

            // Check if already shown today:
            if (!RpgData.ShowTutorial)
            {
                // With the tutorial showing, no check is scheduled, so this instance never opens
                // the window by itself.
                Timing.RunCoroutine(_CheckIfActiveRoutine());
            }
        }

        private IEnumerator<float> _CheckIfActiveRoutine()
        {
            yield return Timing.WaitForSeconds(2.0f);

            CheckIfActive();
        }

        private void CheckIfActive()
        {
            int itemCount = RewardItems.Count;
            var lastClaimTime = LastClaimedTime;
            int lastIndex = LastClaimedIndex;
            // TimeSpan.Days counts whole 24-hour spans, not calendar dates: a claim at 23:00
            // checked at 08:00 the next day gives 0 and is skipped. An unset claim time is tick 0,
            // so the first check sees a very large gap.
            int days = (DateTime.Now - lastClaimTime).Days;
            if (days == 0)
            {
                // So same day, skipping
                return;
            }
            else if (days > 1 || lastIndex >= (itemCount - 1))
            {
                // If olde then yesterday, show from 0
                LastClaimedIndex = -1;
                // A gap over one day or a finished cycle restarts at the first day; e.g. with 7
                // rewards and lastIndex 6 the next is index 0. The local is reset too because
                // _currentIndex derives from it.
                lastIndex = -1;
            }

            // Exactly one day later the streak continues: lastIndex 2 gives index 3 and marks
            // slots 0 to 2 claimed.
            _currentIndex = lastIndex + 1;
            for (int i = 0; i < _currentIndex; i++)
            {
                RewardItems[i].IsClaimed = true;
            }

            RewardItems[_currentIndex].IsCurrent = true;
            _isActive = true;

            ShowWindow();
        }

        public void ShowWindow()
        {
            IsEnabled = true;
            IsOpened = true;

            AnController.RewardShow();
        }

        public void CloseWindow()
        {
            IsOpened = false;
        }

        /// <summary>
        /// Disables only a closed window, so an animation finishing while the window is open keeps
        /// it enabled.
        /// </summary>
        public void OnAnimOver()
        {
            if (!IsOpened)
            {
                IsEnabled = false;
            }
        }

        /// <summary>
        /// Grants the reward at once; the interstitial request does not delay or gate the claim.
        /// </summary>
        public void ClaimCmd()
        {
            if (!_isActive)
            {
                return;
            }
            MyAdsManager.Instance.ShowAdsWithArg(eMyAdsTypes.Interstitial, "icu0_2");
            AnController.Reward();
            ItemClaimed();
        }

        /// <summary>
        /// Grants nothing itself; the reward comes only through OnDoubleClaimed when the video
        /// succeeds, and _isActive stays true until then.
        /// </summary>
        public void DoubleCmd()
        {
            if (!_isActive)
            {
                return;
            }            
            AnController.DoubleReward();
            ShowVideo();
        }

        private void ShowVideo()
        {
            // The failure callback ignores its string and only shows the error, so the player can
            // retry or claim normally.
            Velnotia.Core.AppModel.AdController.ShowRewardedVideo(AdTags.DailyReward, OnDoubleClaimed, s => NoVideo());
        }

        private void NoVideo()
        {
            Timing.KillCoroutines(_errorMsgRoutineHandle);
            ShowError = true;
            _errorMsgRoutineHandle = Timing.RunCoroutine(_HideErrorMsgRoutine());
        }

        private IEnumerator<float> _HideErrorMsgRoutine()
        {
            yield return Timing.WaitForSeconds(2.5f);

            ShowError = false;
        }

        /// <summary>
        /// Rechecked because the callback arrives later, and a plain claim made in between must not
        /// be granted again.
        /// </summary>
        private void OnDoubleClaimed()
        {
            if (!_isActive)
            {
                return;
            }
            _doubled = true;
            RewardItems[_currentIndex].Count = string.Format("x{0}", _items[_currentIndex].Count*2);
            ItemClaimed();
        }

        private void ItemClaimed()
        {
            // Cleared first so no other command grants this reward a second time; time and index
            // are saved before subscribers run.
            _isActive = false;
            RewardItems[_currentIndex].WasClaimed = true;
            LastClaimedTime = DateTime.Now;
            LastClaimedIndex = _currentIndex;

            var item = _items[_currentIndex];
            var count = item.Count;
            if (_doubled)
            {
                count *= 2;
            }

            if (OnDailyRewardClaimed != null)
            {
                OnDailyRewardClaimed(item.Id, count);
            }

            Timing.RunCoroutine(_HideAfterDelay());
        }

        private IEnumerator<float> _HideAfterDelay()
        {
            yield return Timing.WaitForSeconds(2);

            CloseWindow();
        }

        /// <summary>
        /// Stored as ticks; with the key absent the getter returns tick 0, far enough back to count
        /// as a missed day.
        /// </summary>
        private static DateTime LastClaimedTime
        {
            get { return new DateTime(LocalStorage.GetLong("lastDailyRewardClaimTime", 0)); }
            set { LocalStorage.SetLong("lastDailyRewardClaimTime", value.Ticks); }
        }

        // -1 means none were claimed
        private static int LastClaimedIndex
        {
            get { return LocalStorage.GetInt("lastDailyIndex", -1); }
            set { LocalStorage.SetInt("lastDailyIndex", value); }
        }

        private List<DailyRewardItem> GetRewardItems()
        {
            var dailyRewardData = Resources.Load<DailyRewardData>("DailyRewardData");
            return new List<DailyRewardItem>(dailyRewardData.DailyRewards);
        }
        
        public bool ShowError
        {
            get { return this.showErrorProperty.Value; }
            set { this.showErrorProperty.Value = value; }
        }

        public bool IsEnabled
        {
            get { return this.isEnabledProperty.Value; }
            set { this.isEnabledProperty.Value = value; }
        }

        public bool IsOpened
        {
            get { return this.isOpenedProperty.Value; }
            set { this.isOpenedProperty.Value = value; }
        }

        public Collection<RewardItemContext> RewardItems
        {
            get { return this.rewardItemsProperty.Value; }
            set { this.rewardItemsProperty.Value = value; }
        }

        /// <summary>
        /// One configured reward: its icon for the slot, the Id passed to OnDailyRewardClaimed, and
        /// the base Count.
        /// </summary>
        [Serializable]
        public class DailyRewardItem
        {
            public Sprite Icon;

            [ValueDropdown("GetIds")]
            public string Id;

            public int Count;
        }
    }

    /// <summary>
    /// View state for one day slot; DailyRewardContext sets IsClaimed on past days, IsCurrent on
    /// today's and WasClaimed once today's is taken.
    /// </summary>
    public class RewardItemContext : Context
    {
        private readonly Property<Sprite> iconProperty = new Property<Sprite>();

        private readonly Property<string> countProperty = new Property<string>();

        private readonly Property<string> dayKeyProperty = new Property<string>();

        private readonly Property<bool> isClaimedProperty = new Property<bool>();

        private readonly Property<bool> isCurrentProperty = new Property<bool>();

        private readonly Property<bool> wasClaimedProperty = new Property<bool>();

        public string Id;

        public RewardItemContext()
        {
        }

        public Sprite Icon
        {
            get { return this.iconProperty.Value; }
            set { this.iconProperty.Value = value; }
        }

        public string Count
        {
            get { return this.countProperty.Value; }
            set { this.countProperty.Value = value; }
        }

        public string DayKey
        {
            get { return this.dayKeyProperty.Value; }
            set { this.dayKeyProperty.Value = value; }
        }

        public bool IsClaimed
        {
            get { return this.isClaimedProperty.Value; }
            set { this.isClaimedProperty.Value = value; }
        }

        public bool IsCurrent
        {
            get { return this.isCurrentProperty.Value; }
            set { this.isCurrentProperty.Value = value; }
        }

        public bool WasClaimed
        {
            get { return this.wasClaimedProperty.Value; }
            set { this.wasClaimedProperty.Value = value; }
        }
    }
}
