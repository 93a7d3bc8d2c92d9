/*
 * Every action goes through Application.OpenURL, so the platform decides which app handles the
 * web, mail or market address.
 */
using UnityEngine;

namespace Velnotia.Core.Utils
{
    /// <summary>
    /// Opens the game's community pages, the support mail and store pages.
    /// </summary>
    public static class SocialUtils
    {
        private const string FacebookUrl = "https://www.facebook.com/velnotia";
        private const string VkUrl = "https://vk.com/velnotia";
        private const string SupportEmail = "support@velnotia.example";

        public static void OpenFb()
        {
            Application.OpenURL(FacebookUrl);
        }

        public static void OpenVk()
        {
            Application.OpenURL(VkUrl);
        }

        public static void SendEmail()
        {
            // The mail subject is the app identifier, inserted without escaping.
            Application.OpenURL("mailto:" + SupportEmail + "?subject=" + NetworkUtils.BundleId);
        }

        public static void OpenRateUs()
        {
            // Rating opens this app's own market page, found by its identifier.
            OpenAppInMarket(NetworkUtils.BundleId);
        }

        public static void OpenAppInMarket(string bundleId)
        {
            Application.OpenURL("market://details?id=" + bundleId);
        }
    }
}
