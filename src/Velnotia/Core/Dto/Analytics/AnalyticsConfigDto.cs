/*
 * Analytics settings: the provider chosen for Android and a list of Android providers, each given
 * as key, name and value strings.
 */
using System.Collections.Generic;

namespace Velnotia.Core.Dto.Analytics
{
    public class AnalyticsConfigDto
    {
        public AnalyticsManagerDto ProvidersManager;
    }

    public class AnalyticsManagerDto
    {
        public string CurrentProviderAndroid;
        public List<AnalyticsProviderDto> AnProvidersAndroid;
    }

    public class AnalyticsProviderDto
    {
        public string Key;
        public string Name;
        public string Value;
    }
}
