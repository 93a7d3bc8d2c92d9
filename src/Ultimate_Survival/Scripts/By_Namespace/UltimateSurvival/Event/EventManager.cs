/*
 * Keeps one multicast Action per event name in a static dictionary shared by the whole game;
 * listeners run synchronously when their name is triggered.
 */
using System;
using System.Collections.Generic;

namespace Ultimate_Survival.Scripts.By_Namespace.UltimateSurvival.Event
{
    /// <summary>
    /// Named events: listeners subscribe by key and run when that key is triggered.
    /// </summary>
    public static class EventManager
    {
        private static readonly Dictionary<string, Action> _events = new Dictionary<string, Action>();

        public static void StartListening(string eventName, Action listener)
        {
            _events.TryGetValue(eventName, out var current);
            // A missing key reads as null, and null plus the listener is just the listener; adding
            // the same listener twice makes it run twice.
            _events[eventName] = current + listener;
        }

        public static void StopListening(string eventName, Action listener)
        {
            if (_events.TryGetValue(eventName, out var current))
            {
                // Removing the last listener leaves the key holding null, which TriggerEvent
                // skips.
                _events[eventName] = current - listener;
            }
        }

        public static void TriggerEvent(string eventName)
        {
            if (_events.TryGetValue(eventName, out var listeners) && listeners != null)
            {
                listeners();
            }
        }
    }
}
