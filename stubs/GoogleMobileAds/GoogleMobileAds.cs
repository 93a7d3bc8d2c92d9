// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api): every ad loads at once and a shown rewarded video pays out.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static string AppId { get; private set; }

        public static void Initialize(string appId)
        {
            AppId = appId;
            Debug.Log("[MobileAds] initialized " + appId);
        }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class Reward : EventArgs
    {
        public string Type;
        public double Amount;
    }

    public class RewardBasedVideoAd
    {
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();

        // Test hooks: no rewarded ad loads while NoFill is set; the next one shown is closed before its reward.
        public static bool NoFill, SkipNextReward;

        private bool _loaded;

        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            _loaded = !NoFill;
        }

        public bool IsLoaded()
        {
            return _loaded;
        }

        // A loaded ad plays once: it pays its reward and closes at once.
        public void Show()
        {
            if (!_loaded)
            {
                return;
            }
            _loaded = false;
            if (!SkipNextReward)
                OnAdRewarded?.Invoke(this, new Reward { Type = "coins", Amount = 1 });
            SkipNextReward = false;
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class InterstitialAd
    {
        private bool _loaded;

        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId)
        {
        }

        public void LoadAd(AdRequest request)
        {
            _loaded = true;
        }

        public void Destroy()
        {
            _loaded = false;
        }
    }
}

namespace GoogleMobileAds.Api.Mediation.UnityAds
{
    public static class UnityAds
    {
        public static bool GdprConsent { get; private set; }

        public static void SetGDPRConsentMetaData(bool consent)
        {
            GdprConsent = consent;
        }
    }
}
