/*
 * Holds the ad settings as plain fields: the enabled tags, each with an integer time, and for each
 * platform the chosen provider name plus the list of providers with their identifiers and ad unit
 * ids.
 */
using System.Collections.Generic;

namespace Velnotia.Core.Dto.Ads
{
    public class AdConfigDto
    {
        public List<TagDto> EnabledAdTags;
        public AdProvidersManagerDto ProvidersManager;
    }

    public class TagDto
    {
        public string TagName;
        public int Time;
    }

    public class AdProvidersManagerDto
    {
        public string CurrentProviderAndroid;
        public string CurrentProvideriOS;
        public List<AdProviderDto> AdProvidersAndroid;
        public List<AdProviderDto> AdProvidersiOs;
    }

    public class AdProviderDto
    {
        public string Name;
        public List<AdIdentifierDto> Identifiers;
    }

    public class AdIdentifierDto
    {
        public string Name;
        public string Identifier;
        public string InterstitialUnitId;
        public string RewardedUnitId;
    }

    /// <summary>
    /// Provider names are the class names of the providers in Velnotia.Ads.
    /// </summary>
    public static class AdProviderConst
    {
        /// <summary>
        /// Each value equals its constant's name.
        /// </summary>
        public const string
            AdmobAdsProvider = "AdmobAdsProvider", DummyAdsProvider = "DummyAdsProvider",
            DummyAdsProvider1IOS = "DummyAdsProvider1IOS";
    }

    public static class AdIdentifiersConst
    {
        /// <summary>
        /// As above, each value equals its constant's name.
        /// </summary>
        public const string AdmobAdsProviderId = "AdmobAdsProviderId", DummyAdsProviderIdIOS = "DummyAdsProviderIdIOS";
    }
}
