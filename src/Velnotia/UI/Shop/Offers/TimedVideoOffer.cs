/*
 * Free offer unlocked by watching a rewarded video, limited by a 180-second cooldown and a daily
 * count. The next allowed time is persisted in LocalStorage as epoch seconds, under a key built
 * from _id, and cached in memory. Update compares it with the UTC clock, and Available toggles the
 * timer and price objects, raising OnAvailable on each change. A successful video records the
 * day's count in PlayerPrefs, restarts the cooldown and calls StoreHelper.PurchaseProduct for the
 * sku as a consumable.
 */
using Velnotia.Analytics;
using Velnotia.Core;
using Velnotia.Core.Ads;
using Velnotia.Core.IAP;
using Velnotia.Core.Utils;
using Velnotia.Localization;
using Velnotia.Shop;
using Velnotia.Storage;
using Velnotia.UI.Notification;
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using UnityLogger;

namespace Velnotia.UI.Shop.Offers
{
    public class TimedVideoOffer : BasicShopOffer
    {
        private static ILog Log = LogManager.GetLogger("TimedVideoOffer");

        /// <summary>
        /// Raised with the new state whenever Available changes it, and also on the first call from
        /// Start.
        /// </summary>
        public System.Action<bool> OnAvailable;

        [SerializeField]
        private string _id;

        [SerializeField] private TMPro.TextMeshProUGUI _timerView;

        [SerializeField] private GameObject _priceGO;
        [SerializeField] private GameObject _timerGO;

        static TimedVideoOffer()
        {
            Log.Level = LogLevel.Debug;
        }

        private TimeSpan _pauseTimeSpan;
        private bool _isActionAvailable;
        /// <summary>
        /// A negative value means not loaded yet; the NextTimeAvailableAction getter fills it on
        /// first read.
        /// </summary>
        private double _nextDateTimeCached = -1;
        private bool _isInited;
        private int _updCounter;

        /// <summary>
        /// Starts a new cooldown of _pauseTimeSpan from now and persists it through the property
        /// setter.
        /// </summary>
        public void IncTimer()
        {
            NextTimeAvailableAction = DateTime.UtcNow.Add(_pauseTimeSpan);
        }

        public bool IsActionAvailable => _isActionAvailable;

        protected override void Start()
        {
            base.Start();
            _pauseTimeSpan = new System.TimeSpan(0, 0, 180);
            if (NextTimeAvailableAction > DateTime.UtcNow)
            {
                Available(false);
            }
            else
            {
                Available(true);
            }
            // This is set only after the first Available call, so that call always applies the
            // views, even when the state matches the default false.
            _isInited = true;
        }

        /// <summary>
        /// Only the label changes to the free term; _price, and so Price, stays unset.
        /// </summary>
        protected override void LocalizePrice(){
            _priceText.text = Localizer.Localize("FreeKey");
        }
        
        protected virtual void Update()
        {
            if (NextTimeAvailableAction > DateTime.UtcNow)
            {
                // During the cooldown the timer text refreshes on every 12th frame: frames 1 to 11
                // count up to 11, and the 12th formats hours, minutes and seconds and resets the
                // counter.
                if (_updCounter > 10)
                {
                    _updCounter = 0;
                    var format = Localizer.Localize("TimerViewKey");
                    _timerView.text = string.Format(format, 
                        SubtractTime.Hours, SubtractTime.Minutes, 
                        SubtractTime.Seconds);
                    Available(false);
                }
                else
                {
                    _updCounter++;
                }
            }
            else
            {
                // This runs every frame once the cooldown ends; Available returns early while the
                // state is unchanged.
                Available(true);
            }
        }

        protected override void OnBtnAction()
        {
            Debug.Log("#####: " + sku);
            // The count resets whenever the stored day of year differs from today's local one.
            // With 2 successful views recorded today, a third press only opens the notice and
            // returns.
            var day = PlayerPrefs.GetInt(sku + "_day", -1);
            var today = DateTime.Now.DayOfYear;
            if(day != today){
                PlayerPrefs.SetInt(sku + "_times", 0);
            }
            if(PlayerPrefs.GetInt(sku + "_times", 0) >= 2){
                NotificationWindowUIController.I.OpenOk("提示", "今日获取次数已用完", ()=>{
                    NotificationWindowUIController.I.CloseCurrentWindow();
                }, null);
                return;
            }
            // Confirming shows a rewarded video with the FreeCoins tag, and cancelling reports a
            // cancel reason. A press during the cooldown only reports a timer reason.
            if (_isActionAvailable)
            {
                AppModel.AnController.StartBuyShopItem(IAPSKU.Video.ToString(), isFreeReward: true);
                NotificationWindowUIController.I.OpenOkCancel(
                    Title,
                    Description,
                    () => {
                        AppModel.AnController.ProceedBuyShopItem(IAPSKU.Video.ToString(), isFreeReward: true);
                        NotificationWindowUIController.I.CloseCurrentWindow();
                        AppModel.AdController.ShowRewardedVideo(AdTags.FreeCoins, HandleVideoSuccess, HandleVideoFailed);
                    },
                    () =>
                    {
                        NotificationWindowUIController.I.CloseCurrentWindow();
                        AppModel.AnController.FailedBuyShopItem(IAPSKU.Video.ToString(), "_Cancel", isFreeReward: true);
                    },
                    Localizer.Localize("WatchKey"), null,
                    () =>
                    {
                        AppModel.AnController.FailedBuyShopItem(IAPSKU.Video.ToString(), "_Cancel", isFreeReward: true);
                    }
                );
            }
            else
            {
                AppModel.AnController.FailedBuyShopItem(IAPSKU.Video.ToString(), "_Timer", isFreeReward: true);
            }
        }

        private void HandleVideoSuccess()
        {
            // The day and count are written only after a successful view; the count uses local
            // time while the cooldown uses UTC.
            var key = sku + "_day";
            var today = DateTime.Now.DayOfYear;
            PlayerPrefs.SetInt(key, today);
            PlayerPrefs.SetInt(sku + "_times", PlayerPrefs.GetInt(sku + "_times", 0) + 1);
            AppModel.AnController.PurchasedShopItem(IAPSKU.Video.ToString(), isFreeReward: true);
            IncTimer();
            StoreHelper.PurchaseProduct(sku.ToString(), ProductType.Consumable);
        }

        private void HandleVideoFailed(string msg)
        {
            var failText = Localizer.Localize("VideoFailedDescKey");
            NotificationWindowUIController.I.OpenOk(Title, failText, () =>
            {
                NotificationWindowUIController.I.CloseCurrentWindow();
            }, null);
            // An empty message skips the failure report, but the notice still opens.
            if (msg != string.Empty)
            {
                AppModel.AnController.FailedBuyShopItem(IAPSKU.Video.ToString(), msg, isFreeReward: true);
            }
        }

        /// <summary>
        /// Remaining cooldown; Update formats only its Hours, Minutes and Seconds components.
        /// </summary>
        private TimeSpan SubtractTime => NextTimeAvailableAction.Subtract(DateTime.UtcNow);

        private void Available(bool state)
        {
            if (_isInited && state == _isActionAvailable)
                return;
			
            if (state)
            {
                _isActionAvailable = true;
                _timerGO.SetActive(false);
                _priceGO.SetActive(true);
            }
            else
            {
                _isActionAvailable = false;
                _timerGO.SetActive(true);
                _priceGO.SetActive(false);
            }
            OnAvailable.TryInvoke(_isActionAvailable);
        }
        
        private DateTime NextTimeAvailableAction
        {
            get
            {
                if (_nextDateTimeCached < 0)
                {
                    // When nothing is stored the default is now, so an offer never used before is
                    // available at once.
                    var str = LocalStorage.GetDouble(string.Format("velnotia_timed_action_{0}", _id), DateTime.UtcNow.ToEpochSeconds());
                    _nextDateTimeCached = str;
                }
                return TimeUtils.FromEpochSeconds(_nextDateTimeCached);
            }
            set
            {
                var epoch = TimeUtils.ToEpochSeconds(value);
                _nextDateTimeCached = epoch;
                LocalStorage.SetDouble(string.Format("velnotia_timed_action_{0}", _id), _nextDateTimeCached);
            }
        }
    }
}
