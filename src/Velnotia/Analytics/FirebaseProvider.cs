/*
 * Sends analytics to Firebase Analytics and keeps collection in step with the player's consent.
 * Init applies the current consent and subscribes to changes, and ClearPreviousProvider
 * unsubscribes. Event names passed to the single-argument TrackEvent are cleaned up first. Level
 * and tutorial tracking build their events on top of it.
 */
using Velnotia.Core.Analytics;
using static Velnotia.Storage.RpgData;
using Firebase.Analytics;
using System;
using System.Collections.Generic;

namespace Velnotia.Analytics
{
    public class FirebaseProvider : IAnalyticsProvider
    {
        private static readonly int MAX_LENGTH = 35; 

        public void Init()
        {
            On_ConsentChanged();
            Consent.AddChangeListener(On_ConsentChanged);
        }

        public void ClearPreviousProvider()
        {
            Consent.RemoveChangeListener(On_ConsentChanged);
        }

        public void TrackEvent(string eventName)
        {
            // Spaces are removed, and hyphens and parentheses become underscores. Example: "Buy
            // Item (Gold)-x" becomes "BuyItem(Gold)-x", then "BuyItem(Gold)_x", then
            // "BuyItem(Gold__x", and finally "BuyItem_Gold__x". Names longer than 35 characters
            // are cut to 35.
            var validName = eventName.Replace(" ", string.Empty).Replace("-", "_").Replace(")", "_").Replace("(", "_");
            if (validName.Length > MAX_LENGTH)
            {
                validName = validName.Remove(MAX_LENGTH);
            }
            FirebaseAnalytics.LogEvent(validName);
        }

        public void TrackEvent(string eventName, Dictionary<string, object> vals)
        {
            var parameters = new List<Parameter>();
            // Only string, int (widened to long), float or double (sent as double) and long values
            // become parameters. Null values or values of other types are dropped silently. This
            // overload does not clean up eventName.
            foreach (var keyPair in vals)
            {
                if (keyPair.Value is string)
                {
                    parameters.Add(new Parameter(keyPair.Key, (string)keyPair.Value));
                    continue;
                }
                if (keyPair.Value is int)
                {
                    parameters.Add(new Parameter(keyPair.Key, (long)(int)keyPair.Value));
                    continue;
                }
                if (keyPair.Value is float || keyPair.Value is double)
                {
                    parameters.Add(new Parameter(keyPair.Key, Convert.ToDouble(keyPair.Value)));
                    continue;
                }
                if (keyPair.Value is long)
                {
                    parameters.Add(new Parameter(keyPair.Key, (long)keyPair.Value));
                    continue;
                }
            }
            FirebaseAnalytics.LogEvent(eventName, parameters.ToArray());
        }

        public void TrackUserLevel(int level)
        {
            // Logs two events: one with the level in its name, for example "CurrentLevel_5", sent
            // without clean-up, and the standard level-up event carrying the level as a parameter.
            FirebaseAnalytics.LogEvent("CurrentLevel_" + level);
            FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventLevelUp, FirebaseAnalytics.ParameterLevel, level);
        }

        public void TrackTutorialEvent(int stepId, string name)
        {
            // Step -1 also logs tutorial begin and step -2 logs tutorial complete. The
            // "tutorial_{step}_{name}" event is logged for every step, for example
            // "tutorial_3_Move".
            if (stepId == -1)
            {
                TrackEvent(FirebaseAnalytics.EventTutorialBegin);
            }

            if (stepId == -2)
            {
                TrackEvent(FirebaseAnalytics.EventTutorialComplete);
            }

            TrackEvent(string.Format("tutorial_{0}_{1}", stepId, name));
        }

        public void TrackRealPurchase(string transactionId, float inAppPrice, string inAppName, string inAppCurrencyISOCode)
        {

        }

        private void On_ConsentChanged()
        {
            // When consent is withdrawn, stored analytics data is reset before collection is
            // turned off.
            if(!Consent.Get())
            {
                FirebaseAnalytics.ResetAnalyticsData();
            }
            FirebaseAnalytics.SetAnalyticsCollectionEnabled(Consent.Get());
        }
    }
}
