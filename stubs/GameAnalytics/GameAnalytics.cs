// Stand-in for the GameAnalytics SDK: design events recorded in order in-process and printed, not sent anywhere.
using System;
using System.Collections.Generic;

namespace GameAnalyticsSDK
{
    public static class GameAnalytics
    {
        // Every design event so far, in order; Value is null for an event sent without one.
        public static readonly List<(string Name, float? Value)> DesignEvents = new List<(string Name, float? Value)>();

        public static void Initialize()
        {
            Console.WriteLine("GameAnalytics: initialized");
        }

        public static void NewDesignEvent(string eventName)
        {
            DesignEvents.Add((eventName, null));
            Console.WriteLine("GameAnalytics design event: " + eventName);
        }

        public static void NewDesignEvent(string eventName, float eventValue)
        {
            DesignEvents.Add((eventName, eventValue));
            Console.WriteLine("GameAnalytics design event: " + eventName + " = " + eventValue.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }
    }
}
