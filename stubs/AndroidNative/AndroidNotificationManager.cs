// Stands in for the Android Native plug-in's local notifications (AndroidNotificationManager): kept in a list, never fired.
using System.Collections.Generic;

public class LocalNotificationTemplate
{
    public int Id { get; private set; }
    public string Message { get; private set; }

    public LocalNotificationTemplate(int _id, string _title, string _message)
    {
        Id = _id;
        Message = _message;
    }
}

public class AndroidNotificationManager : SA.Common.Pattern.Singleton<AndroidNotificationManager>
{
    int m_lastId;

    /// <summary>The scheduled notifications.</summary>
    public List<LocalNotificationTemplate> LocalNotifications { get; private set; } = new List<LocalNotificationTemplate>();

    /// <summary>
    /// _seconds is ignored here, while the plug-in posts the notification once that many seconds
    /// have passed.
    /// </summary>
    public int ScheduleLocalNotification(string _title, string _message, int _seconds)
    {
        m_lastId++;
        LocalNotifications.Add(new LocalNotificationTemplate(m_lastId, _title, _message));
        return m_lastId;
    }

    public void CancelLocalNotification(int _id, bool _clearFromPrefs)
    {
        LocalNotifications.RemoveAll((LocalNotificationTemplate _find) => _find.Id == _id);
    }

    public void CancelAllLocalNotifications()
    {
        LocalNotifications.Clear();
    }
}
