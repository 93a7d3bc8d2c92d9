// Stand-in for the MyAdsManager ad SDK: an ad asked to show completes at once and reports its result.
using System;
using UnityEngine;

public enum eMyAdsTypes
{
    VIDEO,
    NATIVE,
    Interstitial,
    STATIC,
    BANNER
}

public class MyAdsManager
{
    public static MyAdsManager Instance { get; } = new MyAdsManager();

    // Test hook: the next ad asked for fails (and none is available) until one has failed.
    public static bool FailNextAd;

    // Test hook: the next ad asked for keeps playing, and reports its result at FinishHeldAd.
    public static bool HoldNextAd;

    private Action<eMyAdsTypes, bool> _callback;
    private Action _held;

    public static void FinishHeldAd()
    {
        var held = Instance._held;
        Instance._held = null;
        held?.Invoke();
    }

    public void SetCallback(Action<eMyAdsTypes, bool> callback)
    {
        _callback = callback;
    }

    public bool IsAdsAvailableWithArg(eMyAdsTypes type, string arg)
    {
        return !FailNextAd;
    }

    public void ShowAds(eMyAdsTypes type)
    {
        Show(type, null);
    }

    public void ShowAdsWithArg(eMyAdsTypes type, string arg)
    {
        Show(type, arg);
    }

    public void ShowBannerAdsWithArg(eMyAdsTypes type, string arg)
    {
        Show(type, arg);
    }

    private void Show(eMyAdsTypes type, string arg)
    {
        bool result = !FailNextAd;
        FailNextAd = false;
        Debug.Log($"[MyAdsManager] {type} {arg}: {(result ? "shown" : "failed")}");
        if (HoldNextAd)
        {
            HoldNextAd = false;
            _held = () => _callback?.Invoke(type, result);
            return;
        }
        _callback?.Invoke(type, result);
    }
}
