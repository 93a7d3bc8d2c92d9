using UnityEngine;

namespace Velnotia.Core.DevMode
{
    /// <summary>
    /// Developer features are switched on per feature by the PlayerPrefs int "devmode_" + feature
    /// name set to 1.
    /// </summary>
    public static class DevModeController
    {
        public static bool IsFeatureEnabled(DevModeFeature feature)
        {
            return PlayerPrefs.GetInt("devmode_" + feature, 0) == 1;
        }
    }
}
