/*
 * An analytics provider whose methods are all empty. Events, user levels, tutorial steps and
 * purchases passed to it are accepted and discarded, and nothing is sent anywhere.
 */
using Velnotia.Core.Analytics;
using Velnotia.Core.Dto.Analytics;
using System.Collections.Generic;
using UnityEngine;

namespace Velnotia.Analytics
{
    public class DummyAnalyticsProvider : IAnalyticsProvider
    {
        private static UnityLogger.ILog Log;

        static DummyAnalyticsProvider()
        {
        }
        
        public void ClearPreviousProvider()
        {}

        public void Init()
        {
         
        }

        public void TrackEvent(string eventName)
        {
        }

        public void TrackEvent(string eventName, Dictionary<string, object> vals)
        {
            
        }

        public void TrackUserLevel(int level)
        {
        }

        public void TrackTutorialEvent(int stepId, string name)
        {
        }

        public void TrackRealPurchase(string transactionId, float inAppPrice, string inAppName, string inAppCurrencyISOCode)
        {

        }
    }
}
