// Stand-in for Firebase Analytics (Firebase.Analytics): records and prints the events it gets.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Firebase.Analytics
{
    public class Parameter
    {
        public readonly string Name;
        public readonly object Value;

        public Parameter(string name, string value) : this(name, (object)value)
        {
        }

        public Parameter(string name, long value) : this(name, (object)value)
        {
        }

        public Parameter(string name, double value) : this(name, (object)value)
        {
        }

        private Parameter(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public override string ToString()
        {
            return Name + "=" + Value;
        }
    }

    public static class FirebaseAnalytics
    {
        public const string EventLevelUp = "level_up";
        public const string EventTutorialBegin = "tutorial_begin";
        public const string EventTutorialComplete = "tutorial_complete";
        public const string ParameterLevel = "level";

        // What was collected, for tests to read; events are dropped while collection is off.
        public static readonly List<(string Name, Parameter[] Parameters)> Events = new List<(string, Parameter[])>();
        public static bool CollectionEnabled { get; private set; } = true;

        /// <summary>
        /// Events are only kept in Events and printed, never sent, unlike Firebase Analytics, which
        /// uploads them.
        /// </summary>
        public static void LogEvent(string name, params Parameter[] parameters)
        {
            if (!CollectionEnabled)
            {
                return;
            }
            Events.Add((name, parameters));
            Debug.Log($"[Firebase] {name} {string.Join(", ", parameters.Select(p => p.ToString()))}");
        }

        public static void LogEvent(string name, string parameterName, long parameterValue)
        {
            LogEvent(name, new Parameter(parameterName, parameterValue));
        }

        public static void SetAnalyticsCollectionEnabled(bool enabled)
        {
            CollectionEnabled = enabled;
        }

        /// <summary>
        /// Only the in-memory list is cleared, unlike Firebase, which also resets the app instance
        /// id.
        /// </summary>
        public static void ResetAnalyticsData()
        {
            Events.Clear();
        }
    }
}
