/*
 * Forms the config address over plain HTTP from the configured API server host, followed by config
 * and the app identifier.
 */
using UnityEngine;

namespace Velnotia.Core.Utils
{
    public static class NetworkUtils
    {
        public static string BundleId
        {
            get { return Application.identifier; }
        }

        public static string GetConfigUrl()
        {
            return string.Format("http://{0}/config/{1}", AppModel.GameState.OutGameConfig.ApiServer, BundleId);
        }
    }
}
