using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Records analytics events in order (there is no analytics service to send them to).
/// </summary>
public static class DoumiAnalyticsManager
{
    public static readonly List<string> RecordedEvents = new List<string>();

    public static void RegisterUserLevelUp(int level)
    {
        Record("user_level_up:" + level);
    }

    private static void Record(string analyticsEvent)
    {
        RecordedEvents.Add(analyticsEvent);
        Debug.Log("Analytics " + analyticsEvent);
    }
}
