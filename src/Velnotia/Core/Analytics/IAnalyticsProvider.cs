/*
 * An analytics backend: setup, clearing of a previous provider, and tracking of events with
 * optional values, player level, tutorial steps and real-money purchases.
 */
using System.Collections.Generic;

namespace Velnotia.Core.Analytics
{
    public interface IAnalyticsProvider
    {
        void Init();
        void ClearPreviousProvider();
        void TrackEvent(string eventName);
        void TrackEvent(string eventName, Dictionary<string, object> vals);
        void TrackUserLevel(int level);
        void TrackTutorialEvent(int stepId, string name);
        void TrackRealPurchase(string transactionId, float inAppPrice, string inAppName, string inAppCurrencyISOCode);
    }
}
