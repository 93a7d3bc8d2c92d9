/*
 * Gates ad requests and sends them through the MyAdsManager singleton, then hands each result to
 * the callbacks of the latest rewarded request. The constructor registers OnAdsResult as the
 * manager's callback, seeds a counter of 1 for every AdTags name and subscribes to
 * AppModel.OnModelUpdated. Interstitials must pass a per-tag frequency cap in CanBeShown. Rewarded
 * requests store their callbacks and choose a NATIVE or VIDEO ad by tag.
 */
using Velnotia.Core.Dto.Ads;
using UnityEngine;
using UnityLogger;

namespace Velnotia.Core.Ads
{
    public class AdController
    {
        private static readonly ILog Log = LogManager.GetLogger("AdController");

        private IAdProvider _adProvider;
        private readonly AdConfigDto _adConfig;
        private readonly System.Collections.Generic.Dictionary<string, int> _count = new System.Collections.Generic.Dictionary<string, int>();
        private string _providerName;

        public System.Action successCallback;
        public System.Action<string> failedCallback;

        public AdController(AdConfigDto adConfigDto)
        {
            _adConfig = adConfigDto;
            CreateAdProvider();
            InitCountDictionary();
            AppModel.OnModelUpdated += UpdateAdProvider;
        }

        private void CreateAdProvider()
        {
            MyAdsManager.Instance.SetCallback(OnAdsResult);
        }

        private string GetProviderForPlatform()
        {
            return _adConfig.ProvidersManager.CurrentProviderAndroid;
        }

        private void UpdateAdProvider()
        {
            // Re-registers the callback unless a provider exists whose full type name equals
            // "Velnotia.Ads." plus _providerName.
            if (_adProvider != null && _adProvider.GetType().ToString() == ModelProviderType)
            {
                return;
            }
            CreateAdProvider();
        }

        private string ModelProviderType
        {
            get { return "Velnotia.Ads." + _providerName; }
        }

        private void InitCountDictionary()
        {
            foreach (var tag in System.Enum.GetNames(typeof(AdTags)))
            {
                // Every enum name gets its own key starting at 1, which CanBeShown compares
                // against that tag's configured Time.
                _count.Add(tag, 1);
            }
        }

        public void ShowInterstitial(AdTags tag)
        {
            if (!CanBeShown(tag))
            {
                return;
            }

            MyAdsManager.Instance.ShowAds(eMyAdsTypes.VIDEO);
        }

        public void ShowRewardedVideo(AdTags tag, System.Action OnSuccess, System.Action<string> OnFailed = null)
        {
            // A new request replaces any pending callbacks, so an earlier unanswered request never
            // gets its result.
            successCallback = OnSuccess;
            failedCallback = OnFailed;

            // This is registered again here so that this request's result comes back to
            // OnAdsResult.
            MyAdsManager.Instance.SetCallback(OnAdsResult);

            if (tag == AdTags.FreeCoins)
            {
                Debug.Log($"enter tag == AdTags.FreeCoins job.........................");
                MyAdsManager.Instance.ShowAdsWithArg(eMyAdsTypes.NATIVE, "icu0_2");
            }
            else if (tag == AdTags.DailyReward)
            {
                Debug.Log($"enter tag == AdTags.DailyReward job.........................");
                MyAdsManager.Instance.ShowAdsWithArg(eMyAdsTypes.NATIVE, "icu0_2");
            }
            else
            {
                Debug.Log($"ready to call MyAdsManager.Instance.ShowAdsWithArg(eMyAdsTypes.VIDEO 100) job........");
                MyAdsManager.Instance.ShowAdsWithArg(eMyAdsTypes.VIDEO, "100");
            }
        }

        private bool CanBeShown(AdTags tag)
        {
            var enabledTag = _adConfig.EnabledAdTags.Find(x => x.TagName == tag.ToString());
            // The counter is read before it is incremented. With Time 3 the calls see 1, 2, then
            // 3, and only the third shows an ad before the count resets to 1. A Time of 1 or less
            // shows every time, and a tag missing from EnabledAdTags never shows.
            if (enabledTag == null || _count[enabledTag.TagName]++ < enabledTag.Time)
            {
                return false;
            }
            _count[enabledTag.TagName] = 1;
            return true;
        }

        /// <summary>
        /// VIDEO results and the NATIVE ones of the FreeCoins and DailyReward paths reach the
        /// callbacks.
        /// </summary>
        public void OnAdsResult(eMyAdsTypes adsType, bool result)
        {
            // Other ad types leave the pending callbacks in place.
            if (adsType == eMyAdsTypes.VIDEO || adsType == eMyAdsTypes.NATIVE)
            {
                // A request is answered once: a later ad (e.g. the shop's) must not grant it again.
                var success = successCallback;
                var failed = failedCallback;
                successCallback = null;
                failedCallback = null;
                if (result && success != null)
                {
                    success.Invoke();
                }
                else if (!result && failed != null)
                {
                    failed.Invoke(string.Empty);
                }
            }
        }
    }
}
