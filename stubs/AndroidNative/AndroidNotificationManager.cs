// Stand-in for the Android Native plugin's local notifications (AndroidNotificationManager, AndroidNotificationBuilder):
// keeps the scheduled list and logs what is scheduled, posts nothing (see README).
using System.Collections.Generic;
using UnityEngine;

public class AndroidNotificationBuilder
{
    public AndroidNotificationBuilder(int id, string title, string message, int time)
    {
        Id = id;
        Title = title;
        Message = message;
        Time = time;
    }

    public int Id { get; internal set; }
    public string Title { get; private set; }
    public string Message { get; private set; }
    public int Time { get; private set; }
    public string Icon { get; private set; }
    public string Sound { get; private set; }

    public void SetIconName(string icon)
    {
        Icon = icon;
    }

    public void SetSoundName(string sound)
    {
        Sound = sound;
    }
}

public class AndroidNotificationManager
{
    static readonly AndroidNotificationManager single = new AndroidNotificationManager();
    readonly List<AndroidNotificationBuilder> scheduled = new List<AndroidNotificationBuilder>();
    int lastId;

    public static AndroidNotificationManager instance
    {
        get { return single; }
    }

    public int ScheduleLocalNotification(AndroidNotificationBuilder builder)
    {
        if (builder.Id <= 0)
        {
            builder.Id = ++lastId;
        }
        else if (builder.Id > lastId)
        {
            lastId = builder.Id;
        }
        scheduled.RemoveAll(b => b.Id == builder.Id);
        scheduled.Add(builder);
        Debug.Log("[Notifications] " + builder.Id + " in " + builder.Time + " s: " + builder.Title + ": " + builder.Message);
        return builder.Id;
    }

    public void CancelAllLocalNotifications()
    {
        scheduled.Clear();
    }
}
