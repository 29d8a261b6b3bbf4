// Stand-in for Unity Analytics (UnityEngine.Analytics): own code; prints each custom event instead of sending it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult
    {
        Ok
    }

    public static class Analytics
    {
        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData = null)
        {
            StringBuilder line = new StringBuilder("unity ").Append(customEventName);
            if (eventData != null)
            {
                foreach (KeyValuePair<string, object> pair in eventData)
                {
                    line.Append(' ').Append(pair.Key).Append('=').Append(Convert.ToString(pair.Value, CultureInfo.InvariantCulture));
                }
            }
            Host.Emit("analytics", line.ToString());
            // Always Ok here; Unity's can also report failures such as NotInitialized or
            // TooManyItems.
            return AnalyticsResult.Ok;
        }
    }
}
