// Stand-in for the AndroidNative plug-in's local notification manager: scheduled notifications are recorded.
using System.Collections.Generic;

public class AndroidNotificationManager
{
    public record ScheduledNotification(string Title, string Message, int Seconds);

    private static AndroidNotificationManager _instance;

    /// <summary>
    /// The notifications scheduled since the last CancelAllLocalNotifications, in order.
    /// </summary>
    public List<ScheduledNotification> Scheduled = new List<ScheduledNotification>();

    public static AndroidNotificationManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new AndroidNotificationManager();
            }
            return _instance;
        }
    }

    public void ScheduleLocalNotification(string title, string message, int seconds)
    {
        Scheduled.Add(new ScheduledNotification(title, message, seconds));
    }

    public void CancelAllLocalNotifications()
    {
        Scheduled.Clear();
    }
}
