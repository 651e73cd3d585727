// Stand-in for Stan's Assets' Android local notifications (no phone here): scheduled and cancelled notifications are printed.
using SA.Common.Pattern;
using UnityEngine;

public class AndroidNotificationBuilder
{
    public int Id { get; private set; }
    public string Title { get; private set; }
    public string Message { get; private set; }
    public int Time { get; private set; }

    public AndroidNotificationBuilder(int id, string title, string message, int time)
    {
        Id = id;
        Title = title;
        Message = message;
        Time = time;
    }

    public void ShowIfAppIsForeground(bool show)
    {
    }

    public void SetIconName(string iconName)
    {
    }

    public void SetLargeIcon(string iconName)
    {
    }
}

public class AndroidNotificationManager : Singleton<AndroidNotificationManager>
{
    // The app was not opened from a notification here, so there is no id to load.
    public void LocadAppLaunchNotificationId()
    {
        Debug.Log("AndroidNotificationManager: LocadAppLaunchNotificationId, the app was not launched from a notification");
    }

    public void CancelAllLocalNotifications()
    {
        Debug.Log("AndroidNotificationManager: CancelAllLocalNotifications");
    }

    public void ScheduleLocalNotification(AndroidNotificationBuilder builder)
    {
        Debug.Log("AndroidNotificationManager: ScheduleLocalNotification " + builder.Id + " in " + builder.Time + " s: " + builder.Title + " / " + builder.Message);
    }
}
