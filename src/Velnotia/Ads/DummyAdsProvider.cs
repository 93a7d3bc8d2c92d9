/*
 * An ad provider that shows no ads. It logs each call through a cyan logger set to Info level, and
 * it treats every rewarded video as watched by calling onSuccess through TryInvoke.
 */
using Velnotia.Core.Ads;
using System;
using UnityEngine;

namespace Velnotia.Ads
{
    public class DummyAdsProvider : IAdProvider
    {
        private static UnityLogger.ILog Log = UnityLogger.LogManager.GetLogger("DummyAdsProvider");
        static DummyAdsProvider()
        {
            Log.Color = Color.cyan;
            Log.Level = UnityLogger.LogLevel.Info;
        }

        public void Init()
        {
            Log.Info("Init");
        }

        public void ShowInterstitial(string tag)
        {
            Log.InfoF("ShowInterstitial {0}", tag);
        }

        public void ShowRewardedVideo(string tag, System.Action onSuccess, System.Action<string> onFail)
        {
            Log.InfoF("ShowRewardedVideo tag: {0}", tag);
            onSuccess.TryInvoke();
        }
    }
}
