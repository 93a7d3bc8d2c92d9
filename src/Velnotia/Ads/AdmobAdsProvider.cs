/*
 * Shows AdMob rewarded videos using settings from the game's Android ad configuration. Init reads
 * the app key and ad unit IDs, starts the Mobile Ads SDK, passes consent to the Unity Ads
 * mediation adapter and preloads one rewarded video and one interstitial. Each ad is requested
 * again after it closes. ShowRewardedVideo stores the caller's callbacks and clears _rewarded. The
 * reward event then sets the flag and queues the success callback. A close with no reward before
 * it queues the fail callback with "_Close". Init must run first, because it assigns
 * rewardBasedVideo.
 */
using Velnotia.Core;
using Velnotia.Core.Ads;
using static Velnotia.Core.AppModel;
using static Velnotia.Storage.RpgData;
using GoogleMobileAds.Api;
using GoogleMobileAds.Api.Mediation.UnityAds;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Velnotia.Ads
{
    public class AdmobAdsProvider : IAdProvider
    {
        string _appKey;
        string _rewardUnitId;
        string _interstitialUnitId;

        RewardBasedVideoAd rewardBasedVideo;
        InterstitialAd interstitial;


        System.Action _onRewardedVideoSuccess;
        Action<string> _onRewardedVideoFail;
        bool _rewarded;
        
        public void Init()
        {
            _appKey = string.Empty;
            var providerName = "AdmobAdsProvider";
            var androidProviders = GameState.AdConfig.ProvidersManager.AdProvidersAndroid;
            // First throws InvalidOperationException when no Android provider has this name, so
            // Init stops before the SDK is started.
            var targetProvider = androidProviders.First(s => s.Name == providerName);
            // Only identifiers named "AdmobAdsProviderId" fill the keys and unit IDs, and the last
            // such entry wins. Any other name is logged as an error.
            foreach (var item in targetProvider.Identifiers)
            {
                switch (item.Name)
                {
                    case "AdmobAdsProviderId":
                        _appKey = item.Identifier;
                        _interstitialUnitId = item.InterstitialUnitId;
                        _rewardUnitId = item.RewardedUnitId;
                        break;
                    default:
                        UnityLogger.Log.Err("WRONG ID NAME: " + item.Name); 
                        break;
                }
            }
            MobileAds.Initialize(_appKey);
            // Applies the current consent once, then again on every later change through the
            // listener.
            On_ConsentChanged();
            Consent.AddChangeListener(On_ConsentChanged);
            rewardBasedVideo = RewardBasedVideoAd.Instance;
            rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
            rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
            RequestRewardBasedVideo();
            RequestInterstitialVideo();
        }

        void On_ConsentChanged()
        {
            UnityAds.SetGDPRConsentMetaData(Consent.Get());
        }

        private void RequestRewardBasedVideo()
        {
            var request = new AdRequest.Builder().Build();
            rewardBasedVideo.LoadAd(request, _rewardUnitId);
        }

        private void RequestInterstitialVideo()
        {
            // The previous interstitial is destroyed before a new one is created and loaded, so
            // only one InterstitialAd is held at a time.
            if (interstitial != null) interstitial.Destroy();
            interstitial = new InterstitialAd(_interstitialUnitId);
            interstitial.OnAdClosed += HandleInterstitialVideoClosed;
            var request = new AdRequest.Builder().Build();
            interstitial.LoadAd(request);
        }
        
        public void HandleInterstitialVideoClosed(object sender, EventArgs args)
        {
            RequestInterstitialVideo();
        }

        public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
        {
            // Reports failure only if no reward event arrived during this showing.
            // ShowRewardedVideo resets _rewarded before each show.
            if(!_rewarded && _onRewardedVideoFail != null)
            {
                CoroutineLauncher.Instance.EnqueueToMainThread(ActionWrapper(_onRewardedVideoFail, "_Close"));
            }

            RequestRewardBasedVideo();
        }

        public void HandleRewardBasedVideoRewarded(object sender, Reward args)
        {
            _rewarded = true;
            CoroutineLauncher.Instance.EnqueueToMainThread(ActionWrapper(_onRewardedVideoSuccess));
        }

        public void ShowInterstitial(string tag)
        {
        }

        public void ShowRewardedVideo(string tag, Action onSuccess, Action<string> onFail)
        {
            _rewarded = false;
            _onRewardedVideoSuccess = onSuccess;
            _onRewardedVideoFail = onFail;
            if (rewardBasedVideo.IsLoaded())
            {
                rewardBasedVideo.Show();
            }
            else if (_onRewardedVideoFail != null)
            {
                // The not-loaded failure is invoked directly on the caller's thread, unlike the
                // queued reward and close callbacks. No new load is requested here.
                _onRewardedVideoFail.Invoke("_NotLoaded");
            }
        }

        /// <summary>
        /// Wraps a callback as a coroutine for CoroutineLauncher: the first step invokes it, then
        /// the coroutine yields once and ends.
        /// </summary>
        IEnumerator ActionWrapper(Action a)
        {
            a.Invoke();
            yield return null;
        }

        IEnumerator ActionWrapper(Action<string> a, string msg)
        {
            a.Invoke(msg);
            yield return null;
        }
    }
}
