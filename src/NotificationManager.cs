/*
 * Schedules local notifications and clears all pending ones when the component awakes and whenever
 * the app resumes. On pause it books a daily repeating reminder with the localized Notification
 * text.
 */
using UnityEngine;
using System;

public class NotificationManager : MonoBehaviour {

    public static void NotificationMessage(string message, int hour, int  nextDay, bool isRepeatDay)
    {

        int hourNowYear = System.DateTime.Now.Year;
        int hourNowMonth = System.DateTime.Now.Month;
        int hourNowDay = System.DateTime.Now.Day;
        // Builds today's date at the given hour and moves it nextDay days ahead; if the result is
        // not later than now, it moves one more day, so hour 20 with nextDay 0 at 21:00 gives
        // 20:00 tomorrow.
        DateTime newDate = new DateTime(hourNowYear, hourNowMonth, hourNowDay, hour, 0, 0);
        newDate = newDate.AddDays(nextDay);

        if (newDate <= System.DateTime.Now)
        {
            newDate = newDate.AddDays(1);
        }
        NotificationMessage(message, newDate, isRepeatDay);
    }

    public static void NotificationMessage(string message, DateTime newDate , bool isRepeatDay)
    {
        // A date that is not in the future is dropped without scheduling anything.
        if (newDate > System.DateTime.Now)
        {
            LocalNotification notification = new LocalNotification();
            notification.fireDate = newDate;
            notification.alertBody = message;
            if (isRepeatDay)
            {
                // With a daily repeat interval, the notification fires again every day at the same
                // time after its first date.
                notification.repeatInterval = CalendarUnit.Day;
            }
            NotificationServices.ScheduleLocalNotification(notification);
        }
    }

    void Awake()
    {
        CleanNotification();
    }

    void OnApplicationPause(bool paused)
    {
        if (paused)
        {
            // On pause, a reminder is scheduled for 20:00 five days later; on resume pending ones
            // are cleared.
            NotificationMessage(LanguageManager.inst.GetValue("Notification"), 20, 5, true);
        }
        else {
            CleanNotification();
        }
    }


    void CleanNotification()
    {
        NotificationServices.CancelAllLocalNotifications();
    }


}
