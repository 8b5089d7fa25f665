/*
 * Stand-in for Unity Analytics: each custom event prints one line.
 */
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        /// <summary>
        /// Prints the name instead of sending it; Unity's returns an AnalyticsResult.
        /// </summary>
        public static void CustomEvent(string customEventName)
        {
            System.Console.WriteLine("Analytics: " + customEventName);
        }

        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            List<string> pairs = new List<string>();
            foreach (KeyValuePair<string, object> pair in eventData) pairs.Add(pair.Key + "=" + pair.Value);
            System.Console.WriteLine("Analytics: " + customEventName + " (" + string.Join(", ", pairs) + ")");
        }
    }
}
