/*
 * An ad backend: setup, interstitials, and rewarded videos with success or failure callbacks.
 */
using System;

namespace Velnotia.Core.Ads
{
    public interface IAdProvider
    {
        void Init();
        void ShowInterstitial(string tag);
        void ShowRewardedVideo(string tag, Action onSuccess, Action<string> onFail);
    }
}
