// Stand-in for the analytics service (UnityEngine.Analytics), written for this project: nothing is
// sent; each event prints one line.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            Console.WriteLine($"event: \"{customEventName}\" " + string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value)));
        }
    }
}
