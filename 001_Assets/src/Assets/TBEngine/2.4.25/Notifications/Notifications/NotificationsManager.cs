/*
 * Schedules four weekly repeating notifications at 17:00, on Friday, Saturday, Sunday and
 * Wednesday, with ids 0 to 3. Init runs the base setup and then Set, which calls RemoveAll before
 * rescheduling. NearestDay finds this week's date for each weekday. CreateNotificationNextWeekday
 * moves that date a week ahead when it is under four hours away.
 */
using System;
using MIVEFEN.Notifications.Internal;
using UnityEngine;

///<summary>
/// Schedules notifications on app pause/start/enter foreground and set the current app icon badge to the count of the currently paused notifications.
///</summary>
public class NotificationsManager : NotificationsBase<NotificationsManager>
{
    private static readonly int targetHour = 17;
    
    private static readonly string defaultPopupStatus = "Kick-Off Time!";
    private static readonly string defaultLine1Title = "Lace Up Your Boots";
    private static readonly string defaultLine2Msg = "Become a World Champion!";
    
    public void Init()
    {
        InitInternal();
        Set();
    }

    public void Set()
    {
        RemoveAll (true);
        
        CreateNotificationNextWeekday(DayOfWeek.Friday, targetHour, 0);
        CreateNotificationNextWeekday(DayOfWeek.Saturday, targetHour, 1);
        CreateNotificationNextWeekday(DayOfWeek.Sunday, targetHour, 2);
        CreateNotificationNextWeekday(DayOfWeek.Wednesday, targetHour, 3);
    }

    private void CreateNotificationNextWeekday(DayOfWeek day, int hour, int id = 0)
    {
        DateTime targetTime = NearestDay(day, hour);

        // Adjust targetTime as needed.
        TimeSpan diff = targetTime - DateTime.Now;
        // A time already past gives a negative diff and is also moved a week ahead. For example,
        // on Friday at 15:00 the target is 2 hours away, so the first notification fires the
        // following Friday.
        if (diff.TotalHours < 4)
            targetTime = targetTime.AddDays(7);
        
        CreateNotification(targetTime, defaultLine1Title, defaultLine2Msg, id);
    }

    private void CreateNotification(DateTime date, string title, string message, int id = 0)
    {
        // 604800000 ms is seven days, the repeat interval.
        SetRepeatingNotification(id, date, 604800000L, defaultPopupStatus, title, message);
    }

    private DateTime NearestDay(DayOfWeek dayOfWeek, int hour) {
        DateTime today = DateTime.Now;
        // For example, target Friday (5) and today Wednesday (3): (5-3+7)%7 = 2 days. The same
        // weekday gives 0, so today is used.
        int distance = ((int)dayOfWeek - (int)today.DayOfWeek + 7) % 7;
        var inDays = today.AddDays(distance);
        // Keeps the date and Kind of the shifted day but sets the time to hour:00:00.
        return new DateTime(inDays.Year, inDays.Month, inDays.Day, hour, 0, 0, 0, inDays.Kind);
    }
    
}
