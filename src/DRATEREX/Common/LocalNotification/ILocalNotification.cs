/*
 * Declares a local notification service. Topics are registered, then notifications are scheduled
 * under a name with a delay of timeAmount units of the given TimeType, and cancelled by that name
 * or all together.
 */
namespace DRATEREX.Common.LocalNotification
{
    public interface ILocalNotification
    {
        void RegisterForNotifications(params TopicType[] types);

        void Schedule(TopicType type, string notificationName, TimeType timeType, int timeAmount, string content,
            params System.Collections.Generic.KeyValuePair<string, string>[] info);

        void Cancel(string notificationName);

        void CancelAll();
    }

    public enum TimeType
    {
        None,
        Seconds,
        Minutes,
        Hours,
        Days
    }

    public enum TopicType
    {
        General,
        News,
        Alert,
        Tip,
        Reminder,
    }
}
