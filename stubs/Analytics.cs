/*
 * Stand-in for the analytics SDK (UnityEngine.Cloud.Analytics), not the SDK: starting it and each
 * custom event print one line with the event name and its parameters; nothing is sent.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Cloud.Analytics
{
    public static class UnityAnalytics
    {
        public static void StartSDK(string appId) => Console.WriteLine("Analytics: started " + appId);

        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData) =>
            Console.WriteLine("Analytics: " + customEventName + " " + string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value)));
    }
}
