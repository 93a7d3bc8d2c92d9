/*
 * Builds the cross-promotion address by joining a fixed server base, the fixed platform "android"
 * and the app's bundle ID, as server/crossPromo/android/bundleId.
 */
using Velnotia.Core.Utils;
using UnityEngine;

namespace Velnotia
{
    public static class Api
    {
        private static string ServerUrl
        {
            get
            {
                return "http://www.crosspromo.example";
            }
        }

        private static string RuntimePlatform
        {
            get
            {
                return "android";
            }
        }

        public static string CrossPromoUrl {
            get
            {
                return string.Format("{0}/crossPromo/{1}/{2}", ServerUrl, RuntimePlatform, NetworkUtils.BundleId);
            }
        }
    }
}
