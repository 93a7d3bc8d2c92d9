// Stand-in for Unity Analytics' DataPrivacy (UnityEngine.Analytics): the privacy page cannot be fetched here (engine stub; see README).
using System;

namespace UnityEngine.Analytics
{
    public static class DataPrivacy
    {
        public static void FetchPrivacyUrl(Action<string> success, Action<string> failure = null) => failure?.Invoke("Privacy URL not available: no analytics service here");
    }
}
